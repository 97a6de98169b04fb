/*
 * Holds a longitude and a latitude as two doubles with no range checks.
 */
namespace FyberPlugin
{
  public class Location
  {
    public double Long { get; set; }
    public double Lat { get; set; }
  }
}
