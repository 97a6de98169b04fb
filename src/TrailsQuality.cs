/// <summary>
/// Three quality levels for trails, ordered from low to high.
/// </summary>
public enum TrailsQuality
{
    Low,
    Medium,
    High
}
