/// <summary>
/// The icon a results summary row shows.
/// </summary>
public enum Status
{
    Good,
    Warning,
    Bad
}
