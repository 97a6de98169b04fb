/*
 * Checks the first-run tutorial from data folders that start without the bundled copy. xUnit
 * builds the Walk fixture once and shares it with every test in the class. Walk runs one scripted
 * pass and splits its output into Screens, which the tests index to compare texts, highlight
 * frames, outlines and camera poses against the Labels table. Two tests make their own runs: one
 * from briefing to selection, one leaving with Escape.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>The tutorial (job 9) through the host from a new install, then the rules under it, read
/// from one walk that shows the screen after every step.</summary>
public class TutorialTests : IClassFixture<TutorialTests.Walk>
{
    /// <summary>
    /// These ten and eight keys, in this order, are the labels the walk must show (the Labels keys
    /// are prefixed with FirstTime).
    /// </summary>
    static readonly string[] Steps2D = { "Intro", "Radar", "Bounds", "Zoom", "Wheel", "Lever", "Notifications", "Timer", "Wind", "HandPress" };
    static readonly string[] Steps3D = { "FromAbove", "Player", "NPC", "Buoys", "VisualHelps", "DirectionArrows", "NPCDirection", "End" };
    /// <summary>
    /// On a new install the scenario button opens the tutorial briefing rather than the selection.
    /// </summary>
    const string Start = "tap ScenariosButton;tap StartButton;wait 1;";

    /// <summary>Start, then each step's screen (the hand hint waited out, the camera move shown before
    /// and after), then the selection.</summary>
    public class Walk
    {
        /// <summary>
        /// The folder is kept so that tests can query the database after the walk.
        /// </summary>
        public readonly string Data = HostRun.NewDataFolder();
        public readonly string[] Screens;
        public Walk()
        {
            // Nine Next taps reach HandPress. wait 4 lets the hand hint expire so Next works
            // again. The next tap starts the camera move, and the tap after it falls on a disabled
            // Next while wait 1.5 lets the move finish. Eight more taps go through the 3D steps to
            // the selection.
            string steps = Start + "show;" + string.Concat(Enumerable.Repeat("tap NextButton;show;", 9)) + "wait 4;tap NextButton;show;tap NextButton;wait 1.5;show;"
                + string.Concat(Enumerable.Repeat("tap NextButton;show;", 8));
            // Cutting on the radar camera line gives the per-screen chunks the tests index.
            Screens = HostRun.Run(Data, steps).Split("\nradar RadarCamera");
        }
    }

    readonly Walk walk;
    public TutorialTests(Walk walk) => this.walk = walk;

    static string[] Seen(string output, string prefix)
        => output.Split('\n').Where(l => l.StartsWith(prefix)).Select(l => l.Substring(prefix.Length).Trim()).ToArray();

    /// <summary>
    /// Keeps only the text from "anchors" on, so a frame and its panel compare by rectangle alone.
    /// A line without "anchors" makes Substring throw.
    /// </summary>
    static string Anchors(string line) => line.Substring(line.IndexOf("anchors"));

    [Fact]
    public void Job9TheTutorialRunsOnceFromBriefingToSelectionAndIsThenSkipped()
    {
        string data = HostRun.NewDataFolder();
        string o = HostRun.Run(data, "tap ScenariosButton;show;" + Start + "show;tap NextButton;show;" + string.Concat(Enumerable.Repeat("tap NextButton;", 8))
            + "show;wait 4;tap NextButton;wait 1.5;tap NextButton;show;tap OptionsButton;show;tap ResumeButton;wait 1;show;"
            + string.Concat(Enumerable.Repeat("tap NextButton;", 7)) + "tap AllButton;show;tap BackButton;tap BackButton;tap ScenariosButton;show");

        Assert.Equal("\"Tutorial\"", Seen(o, "Canvas/InitPanel/Panel/Title:").Single());
        Assert.StartsWith("\"Get to know your yacht", Seen(o, "Canvas/InitPanel/Panel/Description:").Single());
        // A "Confusing maneuver" notification appears during the tutorial.
        Assert.Contains(Seen(o, "Canvas/HUD/NotificationPanel/"), l => l.Contains("/Text: \"Confusing maneuver:"));
        Assert.Equal(new[] { "\"Hi! I will show you how the simulator works.\"", "\"This is the radar. It shows your boat, the vessels around you and the goal.\"" },
            Seen(o, "Canvas/Cyvinor/Text:").Take(2));
        Assert.Equal("[Frame] anchors (0.72, 0.50)-(1.00, 1.00)", Seen(o, "Canvas/HUD/Frame:")[0]);
        Assert.Equal("[HandPress] anchors (0.60, 0.02)-(0.66, 0.12)", Seen(o, "Canvas/HandPress:").Single());
        Assert.Equal("button [off]", Seen(o, "Canvas/Cyvinor/NextButton:")[2]);
        Assert.Equal(new[] { "Yacht", "Yacht", "Yacht" }, Seen(o, "outlines on:").Skip(4));
        // The outline effect goes off while the Options pause is open and comes back on after
        // Resume.
        Assert.Equal(new[] { "on", "off", "on" }, Seen(o, "camera BackCamera at").Skip(4).Select(c => c.Split(' ').Last()));
        Assert.Equal(new[] { "[CompletedGood]", "[CompletedGood]" }, Seen(o, "Canvas/ScenariosPanel/Content/ScenarioItem(Clone)/Result:"));
        Assert.Equal(1L, HostRun.Query(data, "SELECT FIRSTTIMEVIEW FROM UserSettings"));
        // Finishing the tutorial records two completed results for scenario 0, one of type 1 and
        // one of type 2.
        Assert.Equal(2L, HostRun.Query(data, "SELECT COUNT(*) FROM Results WHERE IDSCENARIO = 0 AND IDSCENARIOTYPE IN (1, 2) AND COMPLETED = 1"));
        Assert.Equal("\"Choose a scenario\"", Seen(o, "Canvas/Title:").Last());
        Assert.Equal("button", Seen(o, "Canvas/FiltersPanel/AllButton:").Last());
    }

    [Fact]
    public void StepsComeInOrderAndTheNextTapAfterEachListsLastStepMovesOn()
    {
        var texts = Steps2D.Concat(Steps3D).Select(k => "\"" + HostRun.Query(walk.Data, "SELECT TEXT FROM Labels WHERE IDLANGUAGE = 1 AND KEYNAME = 'FirstTime" + k + "'") + "\"");
        // SingleOrDefault gives null on a screen without tutorial text, such as the final
        // selection.
        string[] shown = walk.Screens.Select(s => Seen(s, "Canvas/Cyvinor/Text:").SingleOrDefault()).ToArray();

        Assert.Equal(texts, shown.Take(19).Where((t, i) => i != 11)); // screen 11: the camera move's end, same step
        // The notification panel is shown on the HandPress screen and gone once the 3D part
        // begins.
        Assert.Contains("Canvas/HUD/NotificationPanel/", walk.Screens[9]);
        Assert.DoesNotContain("Canvas/HUD/NotificationPanel/", walk.Screens[10]);
        Assert.Contains("\"Choose a scenario\"", walk.Screens[^1]);
        Assert.Equal(1L, HostRun.Query(walk.Data, "SELECT FIRSTTIMEVIEW FROM UserSettings"));
    }

    [Fact]
    public void EachHighlightFramesItsPanelOrLightsItsOutlinesAndAStepWithoutOneShowsOnlyItsText()
    {
        // null marks Intro and HandPress, which highlight nothing and so must print no Frame line.
        string[] panels = { null, "HUD/RadarPanel", "HUD/RadarPanel", "HUD/RadarPanel/RadarPanelButtons", "HUD/BackWheel", "HUD/BackLever",
            "HUD/NotificationPanel", "HUD/TimerPanel", "HUD/WindPanel", null };
        for (int i = 0; i < panels.Length; i++)
        {
            string frame = walk.Screens[i].Split('\n').SingleOrDefault(l => l.Contains("/Frame: [Frame]"));
            if (panels[i] == null) { Assert.Null(frame); continue; }
            string panel = Seen(walk.Screens[i], "Canvas/" + panels[i] + ":").Single();
            // The frame sits in the panel's parent. For example, HUD/RadarPanel is framed by
            // Canvas/HUD/Frame.
            Assert.StartsWith("Canvas/" + panels[i].Substring(0, panels[i].LastIndexOf('/')) + "/Frame:", frame);
            Assert.Equal(Anchors(panel), Anchors(frame));
        }
        Assert.Single(Seen(walk.Screens[9], "Canvas/HandPress:"));
        Assert.Equal("button [off]", Seen(walk.Screens[9], "Canvas/Cyvinor/NextButton:").Single());

        // Outlines for screens 10 to 18, from the camera move to End.
        Assert.Equal(new[] { "none", "none", "Yacht", "IndianaSailBoat", "BuoyCustom1, BuoyCustom2, BuoyCustom3, BuoyCustom4", "none", "VisualHelps", "LineRenderer", "none" },
            walk.Screens.Skip(10).Take(9).Select(s => Seen(s, "outlines on:").Single()));
    }

    [Fact]
    public void OnlyTheStepWithAPoseMovesTheCameraAboveTheSceneAndTurnsTheOutlineEffectOn()
    {
        string[] camera = walk.Screens.Take(19).Select(s => Seen(s, "camera BackCamera at").Single()).ToArray();

        Assert.All(camera.Take(10), c => Assert.Equal("(0.0, -20.0) heading 0 outline effect off", c));
        // While the camera is still moving, the effect stays off and Next is disabled.
        Assert.EndsWith("outline effect off", camera[10]);
        Assert.Equal("button [off]", Seen(walk.Screens[10], "Canvas/Cyvinor/NextButton:").Single());
        // Every step after the move keeps the same pose above the scene, with the outline effect
        // on.
        Assert.All(camera.Skip(11), c => Assert.Equal("(0.0, -94.0) heading 0 height 520 pitch 72 outline effect on", c));
    }

    [Fact]
    public void EscapeLeavesForTheMenuAndTheTutorialStaysUnseen()
    {
        string o = HostRun.Run(HostRun.NewDataFolder(), Start + "key Escape;show;tap ScenariosButton;show");

        Assert.Equal("\"Right-of-Way Rules\"", Seen(o, "Canvas/MainScreen/Title:").Single());
        // The briefing shows again on the next visit, so leaving with Escape did not mark the
        // tutorial seen.
        Assert.Equal("\"Tutorial\"", Seen(o, "Canvas/InitPanel/Panel/Title:").Single());
    }
}
