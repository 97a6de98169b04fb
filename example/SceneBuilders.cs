using System;
using UnityEngine;

/// <summary>
/// Registers a builder for every scene the scripts load (the Scenes enum); a scene without its own
/// builder yet is empty.
/// </summary>
static partial class SceneBuilders
{
    public static void Register()
    {
        foreach (string name in Enum.GetNames(typeof(Scenes))) Engine.RegisterScene(name, () => { });
        Engine.RegisterScene(Scenes.MainMenu.ToString(), MainMenu);
        Engine.RegisterScene(Scenes.Content.ToString(), Content);
        Engine.RegisterScene(Scenes.Evaluation.ToString(), Evaluation);
        Engine.RegisterScene(Scenes.ScenarioSelection.ToString(), ScenarioSelection);
        Engine.RegisterScene(Scenes.FirstTimeView.ToString(), FirstTimeView);
        foreach (var scenario in ScenarioLayouts) Engine.RegisterScene(scenario.Key.ToString(), () => Scenario(scenario.Value));
    }
}
