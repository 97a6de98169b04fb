/// <summary>
/// Scene names: the menus, the tutorial and one scene per scenario resource in the database.
/// </summary>
public enum Scenes
{
    MainMenu,
    Content,
    Evaluation,
    ScenarioSelection,
    FirstTimeView,
    Crossing,
    Overtaking,
    HeadOn
}
