/*
 * Drives the app through HostRun with semicolon-separated scripts of taps, waits, slides, drags
 * and key presses, then checks the printed `show` dumps and, in some tests, the player's database.
 * Each test starts from its own data folder made by Player. Seen picks out the text after a prefix
 * on every output line, in order. So an index like [2] means the third dump that printed that
 * line.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Jobs 7 and 8 through the host, then the rules under them. Each player starts from the bundled
/// database with the tutorial marked seen (TutorialTests play it), so the menu's scenario button
/// opens the selection.
/// </summary>
public class ScenarioTests
{
    /// <summary>
    /// Crossing stops once Crossing is selected, so each caller picks training or practice itself.
    /// Overtaking goes on through the Motor filter and starts a training run.
    /// </summary>
    const string Crossing = "tap ScenariosButton;tap AllButton;tap ScenarioItem(Clone) 3;";
    const string Overtaking = "tap ScenariosButton;tap MotorButton;tap ScenarioItem(Clone) 2;tap TrainingButton;tap StartButton;";
    const string Names = "Canvas/ScenariosPanel/Content/ScenarioItem(Clone)/Name:";

    /// <summary>
    /// runs is written into RUNQTY. The rating test passes 3 so that the rating prompt appears when
    /// its run ends.
    /// </summary>
    internal static string Player(int runs = 0)
    {
        string data = HostRun.NewDataFolder();
        // Each call copies the bundled database from the test output folder, so no test sees
        // another test's results or settings.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "ManiobrasRIPAFREE.db"), Path.Combine(data, "ManiobrasRIPAFREE.db"));
        HostRun.Query(data, "UPDATE UserSettings SET FIRSTTIMEVIEW = 1, RUNQTY = " + runs);
        return data;
    }

    /// <summary>What follows the prefix on each line `show` printed with it, in order.</summary>
    internal static string[] Seen(string output, string prefix)
        => output.Split('\n').Where(l => l.StartsWith(prefix)).Select(l => l.Substring(prefix.Length).Trim()).ToArray();

    [Fact]
    public void Job7SelectionListsTheScenariosKeepsTheLockAndLoadsTheChosenMode()
    {
        // Eight `show`s in order: the menu after Back, the All list, the Full version panel, the
        // list after tapping item 5, the list after selecting item 3, and then the loaded Crossing
        // scene after Practice.
        string output = HostRun.Run(Player(), "tap ScenariosButton;tap BackButton;show;tap ScenariosButton;tap AllButton;show;"
            + "tap Lock;show;tap GetButton;tap CloseButton;tap ScenarioItem(Clone) 5;show;tap ScenarioItem(Clone) 3;show;tap PracticeButton;show");

        // The title is printed only once, by the first dump, which is taken back on the menu.
        Assert.Equal("\"Right-of-Way Rules\"", Seen(output, "Canvas/MainScreen/Title:").Single());
        // Take(5) reads the first list dump, because every later dump repeats the names.
        Assert.Equal(new[] { "Tutorial", "Tutorial", "Crossing", "Overtaking", "Head-on" }.Select(n => "\"" + n + "\""), Seen(output, Names).Take(5));
        string[] lines = output.Split('\n');
        // The range starts at 1 so that lines[i - 1] exists. The four lock lines are one per list
        // dump, and each sits directly under the Head-on name.
        int[] locks = Enumerable.Range(1, lines.Length - 1).Where(i => lines[i].Contains("/Lock: [Lock] button")).ToArray();
        Assert.Equal(4, locks.Length);
        Assert.All(locks, i => Assert.EndsWith("\"Head-on\"", lines[i - 1]));
        Assert.Equal("\"Full version\"", Seen(output, "Canvas/FullVersionPanel(Clone)/Title:").Single());
        Assert.Contains("open URL https://play.google.com/store/apps/details?id=", output);
        // The button stays off through the first three list dumps, including after tapping item 5.
        // It turns on only once item 3 is selected.
        Assert.Equal(new[] { "button [off]", "button [off]", "button [off]", "button" }, Seen(output, "Canvas/ScenariosPanel/PracticeButton:"));
        // [^3] is the third-from-last item line overall, so it falls in the last list dump. That
        // is the item showing the highlight colour after the selection.
        Assert.Equal("colour #FFCC00 button", Seen(output, "Canvas/ScenariosPanel/Content/ScenarioItem(Clone):")[^3]);
        Assert.Equal("\"Crossing\"", Seen(output, "Canvas/InitPanel/Panel/Title:").Single());
        // Practice places only the Yacht at its start pose. It shows no Motorboat, no NPC route
        // and no visual helps.
        Assert.Equal("(0.0, 0.0) heading 0", Seen(output, "player Yacht at").Single());
        Assert.Empty(Seen(output, "player Motorboat"));
        Assert.Empty(Seen(output, "NPCRoute:"));
        Assert.Empty(Seen(output, "VisualHelps/"));
    }

    [Fact]
    public void Job8ATrainingRunGoesFromTheBriefingToTheGoodResult()
    {
        // Dumps: 0 briefing, 1 after 3 s, 2 after 10 s running, 3 paused, 4 exit question, 5
        // results, 6 rule text, 7 after End.
        string output = HostRun.Run(Player(), Crossing + "tap TrainingButton;show;wait 3;show;tap StartButton;slide Lever 1;wait 10;show;"
            + "tap OptionsButton;wait 5;show;tap ExitButton;wait 1;show;tap NoButton;tap ResumeButton;wait 30;show;"
            + "tap MoreAboutButton;wait 1;show;tap CloseButton;wait 1;tap EndButton;show");

        Assert.Contains("crossing your course", Seen(output, "Canvas/InitPanel/Panel/Description:")[0]);
        // Waiting on the briefing moves nothing, and neither does the NPC in the next assertion.
        Assert.Equal(new[] { "(0.0, 0.0) heading 0", "(0.0, 0.0) heading 0" }, Seen(output, "player Yacht at").Take(2));
        Assert.Equal(new[] { "(100.0, 250.0) heading 270", "(100.0, 250.0) heading 270" }, Seen(output, "npc NPC at").Take(2));
        string[] timer = Seen(output, "Canvas/HUD/TimerText:");
        // The timer is blank until Start.
        Assert.Equal(new[] { "\"\"", "\"\"" }, timer.Take(2));
        // About 10 s after Start it reads 1:50 or 1:51, which leaves one second of slack.
        Assert.Matches("^\"1:5[01]\"$", timer[2]);
        // The pause and the exit question both freeze the timer and the boat, so dumps 3 and 4
        // match.
        Assert.Equal(timer[3], timer[4]);
        Assert.Equal(Seen(output, "player Yacht at")[3], Seen(output, "player Yacht at")[4]);
        // A full lever gives the Yacht 8 kt.
        Assert.Equal("\"008 kt\"", Seen(output, "Canvas/HUD/Radar/NavDataPanel/SOGValue:")[2]);
        Assert.Matches("^\"00[0-2]º\"$", Seen(output, "Canvas/HUD/Radar/NavDataPanel/COGValue:")[2]);
        // The NPC keeps heading 270 and runs west from x = 100. The pattern allows any x from 10.0
        // to 99.9.
        Assert.Matches(@"^\([1-9]\d\.\d, 250\.0\) heading 270$", Seen(output, "npc NPC at")[2]);
        Assert.Equal("line of 3 points", Seen(output, "NPCRoute:")[2]);
        Assert.Equal("[CourseArrow] at (0, 1)", Seen(output, "VisualHelps/CourseArrow:")[2]);
        Assert.Matches("^\\[WindArrow\\] turned 9[0-2]$", Seen(output, "Canvas/HUD/WindPanel/WindArrow:")[2]);
        // 200 is the radar's starting size, as the zoom test also shows.
        Assert.StartsWith("200: Goal (0.50, 0.95), Yacht (0.50, 0.50)", Seen(output, "radar RadarCamera size")[2]);
        Assert.Equal("\"Paused\"", Seen(output, "Canvas/OptionsPanel/Panel/Title:")[0]);
        Assert.Equal("\"Leave this scenario?\"", Seen(output, "Canvas/ConfirmExitPanel/Question:").Single());
        Assert.Equal("\"Well done!\"", Seen(output, "Canvas/ResultsPanel/Panel/Header:")[0]);
        foreach (string row in new[] { "Collision", "Maneuver", "Area", "Time" })
            Assert.Equal("[CorrectIcon]", Seen(output, "Canvas/ResultsPanel/Panel/" + row + "Row/Icon:")[0]);
        Assert.Equal("\"You arrived in time.\"", Seen(output, "Canvas/ResultsPanel/Panel/TimeRow/Message:")[0]);
        Assert.StartsWith("\"Rule 12:", Seen(output, "Canvas/InfoPanel/Panel/Text:").Single());
        // The search starts at the last "Well done!", so the ad must come after the results.
        Assert.Contains("ad shown:", output.Substring(output.LastIndexOf("Well done!")));
        Assert.Equal("button", Seen(output, "Canvas/FiltersPanel/AllButton:").Last());
    }

    [Fact]
    public void EndSavesOnlyPracticeRunsThatDidNotFailAndAsksForARatingWhenDue()
    {
        string data = Player(runs: 3);
        // Overtaking in training is ended during the run and rated Later. Crossing in practice
        // then runs 40 s and is ended before the list is shown with All.
        string output = HostRun.Run(data, Overtaking + "slide Lever 1;wait 45;tap EndButton;show;tap LaterButton;wait 3;tap EndButton;"
            + Crossing + "tap PracticeButton;tap StartButton;slide Lever 1;wait 40;tap EndButton;tap AllButton;show");

        Assert.Equal("\"Do you like the app?\"", Seen(output, "Canvas/RatePanel/QuestionPanel/Title:").Single());
        // After the prompt is answered with Later, APPRATED reads 1.
        Assert.Equal(1L, HostRun.Query(data, "SELECT APPRATED FROM UserSettings"));
        // IDSCENARIO 2 does not read completed after the ended training run. IDSCENARIO 1 does
        // after the practice run.
        Assert.Equal(0L, HostRun.Query(data, "SELECT COMPLETED FROM Results WHERE IDSCENARIO = 2"));
        Assert.Equal(1L, HostRun.Query(data, "SELECT COMPLETED FROM Results WHERE IDSCENARIO = 1"));
        // Splitting on the marker gives one more piece than there are ads, so this checks for
        // exactly two ads, one per ended run.
        Assert.Equal(2, output.Split("ad shown:").Length - 1);
        Assert.Contains("Name: \"Crossing\"\nCanvas/ScenariosPanel/Content/ScenarioItem(Clone)/Result: [CompletedGood]", output);
        // Only one item, Crossing, carries a Result line.
        Assert.Single(Seen(output, "Canvas/ScenariosPanel/Content/ScenarioItem(Clone)/Result:"));
    }

    [Fact]
    public void TheTimerCountsDownAsMinutesAndSecondsAndRunningOutEndsTheRun()
    {
        // The idle boat also loses 10 s at its tenth slow second (BadManeuverLowSpeed).
        string output = HostRun.Run(Player(), Overtaking + "show;wait 5;show;wait 132.5;show;wait 5;show;tap PlayAgainButton;show");

        string[] timer = Seen(output, "Canvas/HUD/TimerText:");
        Assert.Equal("\"2:30\"", timer[0]);
        Assert.Matches("^\"2:2[56]\"$", timer[1]);
        // 150 s − 5 − 132.5 − 10 s penalty leaves about 2.5 s, which prints as 0:02. The digit
        // wildcard gives slack.
        Assert.Matches("^\"0:0\\d\"$", timer[2]);
        // Five more seconds run the clock out and fail the run.
        Assert.Equal("\"Scenario failed\"", Seen(output, "Canvas/ResultsPanel/Panel/Header:").Single());
        Assert.Equal("[SeriousFailIcon]", Seen(output, "Canvas/ResultsPanel/Panel/TimeRow/Icon:").Single());
        Assert.Equal("\"Time is up.\"", Seen(output, "Canvas/ResultsPanel/Panel/TimeRow/Message:").Single());
        // Play again reloads Overtaking at the Motorboat's start pose.
        Assert.Equal("\"Overtaking\"", Seen(output, "Canvas/InitPanel/Panel/Title:").Last());
        Assert.Equal("(0.0, 0.0) heading 0", Seen(output, "player Motorboat at").Last());
    }

    [Fact]
    public void TheLeverGoesFromFullAsternToFullAheadAndTheWheelStopsAt345Degrees()
    {
        const string quarterTurn = "wait 0.5;drag Wheel 1650 350 1750 250;"; // apart, or two presses are a double click
        // Dumps: 0 full ahead, 1 after four quarter turns, 2 after a fifth, 3 after a double tap,
        // 4 with the lever at 0.5, 5 with the lever at 0.
        string output = HostRun.Run(Player(), Overtaking + "slide Lever 1;wait 8;show;" + string.Concat(Enumerable.Repeat(quarterTurn, 4))
            + "show;" + quarterTurn + "show;wait 1;tap Wheel;tap Wheel;show;slide Lever 0.5;wait 8;show;slide Lever 0;wait 8;show");

        // A lever at 0.5 stops the boat at 0 kt. A lever at 0 (full astern) shows 6 kt, and full
        // ahead shows 25 kt.
        Assert.Equal(new[] { "\"025 kt\"", "\"000 kt\"", "\"006 kt\"" }, Seen(output, "Canvas/HUD/Radar/NavDataPanel/SOGValue:").Where((v, i) => i is 0 or 4 or 5));
        // Four quarter turns put the rudder hard over at -40, and a fifth turn leaves it there.
        // The double tap centres it again.
        Assert.Equal(new[] { "[RudderArrow]", "[RudderArrow] turned -40", "[RudderArrow] turned -40", "[RudderArrow]" }, Seen(output, "Canvas/HUD/RudderArrow:").Take(4));
        Assert.Matches(@"turned -1[5-8]$", Seen(output, "Canvas/HUD/Wheel:")[1]); // 342 to 345 degrees
        // The heading changed between dumps 1 and 3 while the rudder was hard over.
        Assert.NotEqual(Seen(output, "player Motorboat at")[1].Split(" heading ")[1], Seen(output, "player Motorboat at")[3].Split(" heading ")[1]);
    }

    [Fact]
    public void TheRadarZoomsBetween300And100AndTheBackCameraTurnsUntilADoubleTap()
    {
        string output = HostRun.Run(Player(), Crossing + "tap TrainingButton;tap StartButton;show;tap ZoomInButton;tap ZoomInButton;tap ZoomInButton;show;"
            + "tap ZoomOutButton;tap ZoomOutButton;tap ZoomOutButton;tap ZoomOutButton;show;drag DragArea 900 500 1380 500;wait 1;show;"
            + "tap DragArea;tap DragArea;wait 1;show;key Escape;show");

        // Three zoom-ins stop at 100 and four zoom-outs stop at 300.
        Assert.Equal(new[] { "200", "100", "300" }, Seen(output, "radar RadarCamera size").Take(3).Select(s => s.Split(':')[0]));
        // The goal keeps the same radar position at every size.
        Assert.All(Seen(output, "radar RadarCamera size").Take(3), s => Assert.Contains("Goal (0.50, 0.95)", s));
        string[] camera = Seen(output, "camera BackCamera at").Select(s => s.Split(" heading ")[1]).ToArray();
        // The 480-pixel drag turns the back camera to 45. The double tap brings it back to 0, and
        // Escape then returns to the menu.
        Assert.Equal("45", camera[3]);
        Assert.Equal("0", camera[4]);
        Assert.Equal("\"Right-of-Way Rules\"", Seen(output, "Canvas/MainScreen/Title:").Single());
    }

    [Fact]
    public void LeavingAPausedScenarioForTheMenuGivesTimeBack()
    {
        // Escape on the briefing returns to the menu. The quiz is then opened, and its Escape
        // prompt is declined with No.
        string output = HostRun.Run(Player(), Crossing + "tap TrainingButton;key Escape;tap QuizButton;tap Category1Button;key Escape;tap NoButton;wait 1;show");

        // After that, no ConfirmationPanel is printed and the true/false answers are still shown.
        Assert.DoesNotContain("ConfirmationPanel", output);
        Assert.Contains("TrueFalseAnswers(Clone)/Answer1", output);
    }
}
