/// <summary>
/// The stored COMPLETED value of a scenario.
/// </summary>
public enum ScenarioResult
{
    NotCompleted = 0,
    Good,
    Warnings,
    Bad
}
