// Stand-in for the MXM package: the scripts only name its namespace in a using line.
namespace MXM { }
