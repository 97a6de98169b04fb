/// <summary>
/// The stored scenario type; All is the selection filter for every type.
/// </summary>
public enum ScenarioType
{
    All = 0,
    SportSail = 1,
    SportMotor = 2
}
