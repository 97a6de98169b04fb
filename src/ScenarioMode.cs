/// <summary>
/// The selection screen passes 0 for Training and 1 for Practice.
/// </summary>
public enum ScenarioMode
{
    Training,
    Practice,
    Free
}
