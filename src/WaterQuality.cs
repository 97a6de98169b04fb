/// <summary>
/// Three quality levels for water, ordered from low to high.
/// </summary>
public enum WaterQuality
{
    Low,
    Medium,
    High
}
