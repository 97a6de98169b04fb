/// <summary>
/// The stored IDQUALITY value; None is a new install, which falls back to High.
/// </summary>
public enum QualitySetting
{
    None = 0,
    Low,
    Medium,
    High
}
