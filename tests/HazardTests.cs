/*
 * Runs the scenarios through the host and checks, from the printed positions, notices and results
 * panel, each hazard that ends or marks a run. It also checks the rules beneath them: trail bands,
 * trail quality, water, the NPC's distance behaviour and the FPS counter. Every run uses the data
 * folder from Player() and starts with either the Crossing or the Overtaking prefix. At parses a
 * printed boat position into x, z and heading. Row builds the path of one line of the results
 * panel.
 */
using System.Globalization;
using System.Linq;
using Xunit;
using static ScenarioTests;

/// <summary>
/// The rest of job 8 through the host: one test per hazard that ends or marks a run, then the
/// rules under them (trail bands and quality, water, the NPC's distance, the FPS counter).
/// Overtaking's NPC sails north at x = 25 ahead of the player's motorboat; Crossing's NPC crosses
/// far ahead of the yacht, whose straight run stays clear of every hazard.
/// </summary>
public class HazardTests
{
    /// <summary>
    /// Scenario 3 of the full list in training mode. The lever is left where it starts.
    /// </summary>
    const string Crossing = "tap ScenariosButton;tap AllButton;tap ScenarioItem(Clone) 3;tap TrainingButton;tap StartButton;";
    /// <summary>
    /// The motorboat scenario 2 in training mode, at full lever, with half a second for it to move
    /// off.
    /// </summary>
    const string Overtaking = "tap ScenariosButton;tap MotorButton;tap ScenarioItem(Clone) 2;tap TrainingButton;tap StartButton;slide Lever 1;wait 0.5;";
    // A quarter turn of the wheel to starboard or port; two taps centre it.
    const string Starboard = "drag Wheel 1650 350 1550 250;", Port = "drag Wheel 1650 350 1750 250;", Centre = "tap Wheel;tap Wheel;";
    /// <summary>
    /// Path prefixes of the results header and of the HUD notifications.
    /// </summary>
    const string Header = "Canvas/ResultsPanel/Panel/Header:", Notice = "Canvas/HUD/NotificationPanel/";
    const string GiveWay = "\"You must give way: alter course or slow down in good time.\"";

    static string Run(string commands) => HostRun.Run(Player(), commands);

    /// <summary>Where show put a boat: x, z and heading.</summary>
    static float[] At(string seen) => seen.Replace("(", "").Replace(")", "").Replace(",", "").Replace("heading ", "")
        .Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();

    /// <summary>
    /// For example, Row("Time", "Icon") gives "Canvas/ResultsPanel/Panel/TimeRow/Icon:".
    /// </summary>
    static string Row(string row, string part) => "Canvas/ResultsPanel/Panel/" + row + "Row/" + part + ":";

    [Fact]
    public void AWarningDetectorNotifiesAndIsListedOnceWithoutEndingTheRun()
    {
        // Passing the NPC some 18 m off: the sphere warns each second while the boat is within 20 m.
        string output = Run(Overtaking + Starboard + "wait 1;" + Centre + "wait 12;show;wait 30;show");

        // The warning repeats while the boat stays close, but its notification is seen once.
        Assert.Equal(GiveWay, Seen(output, Notice + "You must give way: alter course or slow down in good time./Text:").Single());
        // The run ends with warnings rather than failing, and the time row is still correct.
        Assert.Equal("\"Finished, with warnings\"", Seen(output, Header).Single());
        Assert.Equal("[WarningIcon]", Seen(output, Row("Maneuver", "Icon")).Single());
        Assert.Equal(GiveWay, Seen(output, "Canvas/ResultsPanel/Panel/SubMessages/Warning/Text:").Single());
        Assert.Equal("[CorrectIcon]", Seen(output, Row("Time", "Icon")).Single());
    }

    [Fact]
    public void ABadManeuverEndsTheRunWithItsRowOnlyAfterTwoSecondsInTheWayAndNothingCountsAfterIt()
    {
        // Overtaken, then turning across the NPC's bow and stopping 35 m ahead of it.
        string output = Run(Overtaking + "wait 13;" + Starboard + "wait 0.5;" + Starboard + "wait 2;slide Lever 0.5;wait 2;show;wait 2;show;"
            + "tap KeepPlayingButton;wait 12;show");

        // The first show: the player lies within 9 m of the NPC's x and 20 to 60 m ahead of it in
        // z.
        float[] player = At(Seen(output, "player Motorboat at")[0]), npc = At(Seen(output, "npc NPC at")[0]);
        Assert.InRange(player[0], npc[0] - 9, npc[0] + 9);
        Assert.InRange(player[1] - npc[1], 20, 60);
        Assert.Equal("\"Scenario failed\"", Seen(output, Header).Single());
        Assert.Equal("[SeriousFailIcon]", Seen(output, Row("Maneuver", "Icon")).Single());
        Assert.Equal("\"You did not give way to the stand-on vessel.\"", Seen(output, "Canvas/ResultsPanel/Panel/SubMessages/BadMan/Text:").Single());
        Assert.Equal("[CorrectIcon]", Seen(output, Row("Collision", "Icon")).Single());
        // Kept sailing: the beam still finds the boat and the NPC runs through it, unheeded.
        Assert.Single(Seen(output, Notice + "You did not give way to the stand-on vessel./Text:"));
        Assert.DoesNotContain("You collided", output);
        // In the third show, the NPC's z is greater than the player's: it has gone past.
        Assert.True(At(Seen(output, "npc NPC at")[2])[1] > At(Seen(output, "player Motorboat at")[2])[1]);
    }

    [Fact]
    public void ACollisionWithTheNpcEndsTheRun()
    {
        // Three and a half seconds turning to starboard put the motorboat into the NPC's path.
        string output = Run(Overtaking + Starboard + "wait 3.5;" + Centre + "wait 8;show");

        Assert.Equal("\"You collided with the other vessel.\"", Seen(output, Notice + "You collided with the other vessel./Text:").Single());
        Assert.Equal("\"Scenario failed\"", Seen(output, Header).Single());
        Assert.Equal("[SeriousFailIcon]", Seen(output, Row("Collision", "Icon")).Single());
        Assert.Equal("\"You collided with the other vessel.\"", Seen(output, Row("Collision", "Message")).Single());
    }

    [Fact]
    public void LeavingTheWarningAreaPulsesTheWarningPanelUntilTheBoatIsBackIn()
    {
        // Turning to port for 5 s takes the boat out of the warning area. The two later quarter
        // turns to starboard bring it back in.
        string output = Run(Overtaking + Port + "wait 5;" + Centre + "wait 8;show;wait 0.5;show;" + Starboard + "wait 0.5;" + Starboard + "wait 5;show");

        string[] alpha = Seen(output, "Canvas/WarningPanel:");
        // The panel is printed at the two shows taken outside the area, with different values half
        // a second apart, and not after the return.
        Assert.Equal(2, alpha.Length);
        Assert.NotEqual(alpha[0], alpha[1]);
        Assert.Equal(2, Seen(output, "Canvas/WarningPanel/Text:").Count(t => t == "\"You are leaving the recommended area!\""));
        Assert.NotEmpty(Seen(output, Notice + "Careful: you are close to the edge of the recommended area./Text:"));
        // At the last show, the boat's x is back between -44 and 0, and no results header has
        // appeared.
        Assert.InRange(At(Seen(output, "player Motorboat at")[2])[0], -44, 0);
        Assert.Empty(Seen(output, Header));
    }

    [Fact]
    public void LeavingTheRecommendedAreaEndsTheRun()
    {
        // At full lever, 14 s of turning to port carry the yacht past x = -60.
        string output = Run(Crossing + "slide Lever 1;wait 0.5;" + Port + "wait 14;show");

        Assert.Equal("\"Scenario failed\"", Seen(output, Header).Single());
        Assert.Equal("[SeriousFailIcon]", Seen(output, Row("Area", "Icon")).Single());
        Assert.Equal("\"You left the recommended area.\"", Seen(output, Row("Area", "Message")).Single());
        Assert.True(At(Seen(output, "player Yacht at").Single())[0] < -60);
    }

    [Fact]
    public void LowSpeedWarnsAndPastItsLimitTakesTenSecondsOffTheTimer()
    {
        string output = Run(Crossing + "wait 2;show;wait 9;show");

        // Between the shows, 9 s pass but the timer drops 19 s, from 1:59 to 1:40. The extra 10 s
        // is the penalty.
        Assert.Equal(new[] { "\"1:59\"", "\"1:40\"" }, Seen(output, "Canvas/HUD/TimerText:"));
        // The low-speed notice is seen at both shows, the penalty notice once.
        Assert.Equal(2, Seen(output, Notice + "Your speed is too low./Text:").Length);
        Assert.Single(Seen(output, Notice + "Too slow for too long: 10 seconds lost./Text:"));
        Assert.Empty(Seen(output, Header));
    }

    [Fact]
    public void ReversingOutOfTheNavigableAreaWarnsOfShallowsAndTheLimitThenTurnsBackWithTheLeverForward()
    {
        // With the lever at 0, the yacht reverses while turning to port. Shows follow at 5, 11, 17
        // and 21 s.
        string output = Run(Crossing + "slide Lever 0;wait 0.5;" + Port + "wait 5;show;wait 6;show;wait 6;show;wait 4;show");

        // The signs shown at each show (each ends with the radar's line); their alpha pulses.
        string[] shows = output.Split("\nradar ");
        // Which signs are printed fully opaque at each of the four shows: shallows, then both,
        // then the limit only, then both.
        Assert.Equal(new[] { "S", "SL", "L", "SL" }, shows.Take(4).Select(v => (v.Contains("ShallowsSign: [ShallowsSign] colour #FFFFFF") ? "S" : "")
            + (v.Contains("LimitSign: [LimitSign] colour #FFFFFF") ? "L" : "")));
        Assert.Equal(3, Seen(output, "Canvas/HUD/LimitSign:").Distinct().Count());
        // The lever is printed at 0 for two shows, then at 0.70 without any slide command.
        Assert.Equal(new[] { "slider 0.00", "slider 0.00", "slider 0.70", "slider 0.70" }, Seen(output, "Canvas/HUD/Lever:"));
        float[][] yacht = Seen(output, "player Yacht at").Select(At).ToArray();
        // At the third show, z is below -46 and the heading has decreased; by the fourth, z has
        // risen again.
        Assert.True(yacht[2][1] < -46 && yacht[2][2] < yacht[1][2] && yacht[3][1] > yacht[2][1]);
        Assert.Empty(Seen(output, Header));
    }

    [Fact]
    public void TrailsFollowTheSpeedBands()
    {
        // The five shows fall in the stopped, fast, top, slow and reverse bands, in that order,
        // driven by lever settings 0.7, 1, 0.6 and 0.
        string output = Run(Crossing + "wait 0.5;show;slide Lever 0.7;wait 5;show;slide Lever 1;wait 4;show;slide Lever 0.6;wait 7;show;slide Lever 0;wait 6;show");

        // Lifetimes per band (stopped, fast, top, slow, reverse) of the back, inner and outer trails; 0: idle.
        float[][] bands = { new[] { 0f, 0, 0 }, new[] { 2f, 0.5f, 1 }, new[] { 3f, 1, 2 }, new[] { 1f, 0, 0 }, new[] { 0.5f, 0, 0 } };
        string[] names = { "WaterTrailBack", "WaterTrailFrontInner", "WaterTrailFrontOuter" };
        for (int t = 0; t < 3; t++)
        {
            string[] seen = Seen(output, "Yacht/WaterTrails/" + names[t] + ":");
            for (int b = 0; b < bands.Length; b++)
            {
                // A trail emits exactly where its band's lifetime is above 0. The lifetime is
                // printed with one decimal, so 2f reads "2.0".
                Assert.StartsWith(bands[b][t] > 0 ? "trail emitting" : "trail idle", seen[b]);
                if (bands[b][t] > 0) Assert.EndsWith("lifetime " + bands[b][t].ToString("0.0", CultureInfo.InvariantCulture), seen[b]);
            }
        }
        // At every show the direction arrows are a 9-point line.
        Assert.All(Seen(output, "VisualHelps/DirectionArrows:"), l => Assert.Equal("line of 9 points", l));
    }

    [Fact]
    public void TrailQualityLowKeepsTheBackTrailMediumDropsTheInnerOneAndTheWaterFollows()
    {
        // {0} is filled with Low or Medium. The wait after saving precedes starting the scenario.
        const string settings = "tap SettingsButton;tap {0}Button;tap SaveButton;wait 1;";
        // A full-lever run of 5 s, shown once, after which Escape leaves the scenario.
        string run = Crossing + "slide Lever 1;wait 5;show;key Escape;wait 0.1;";
        string output = Run(string.Format(settings, "Low") + run + string.Format(settings, "Medium") + run);

        // Low quality gives simple water with texture size 8, and Medium gives reflective water at
        // 512.
        Assert.Equal(new[] { "water Simple 8", "water Reflective 512" }, Seen(output, "Water:"));
        Assert.All(Seen(output, "Yacht/WaterTrails/WaterTrailBack:"), s => Assert.StartsWith("trail emitting", s));
        Assert.Equal(new[] { "trail [off]", "trail [off]" }, Seen(output, "Yacht/WaterTrails/WaterTrailFrontInner:"));
        string[] outer = Seen(output, "Yacht/WaterTrails/WaterTrailFrontOuter:");
        // The outer front trail is off at Low but emits at Medium, while the inner one is off at
        // both.
        Assert.Equal("trail [off]", outer[0]);
        Assert.StartsWith("trail emitting", outer[1]);
    }

    [Fact]
    public void TheNpcIsHiddenAndSilentWhenFarAndTheFpsCounterShows()
    {
        // Practice mode instead of training, with a show before the start so the first NPC and FPS
        // lines come from before it.
        string output = Run(Crossing.Replace("TrainingButton", "PracticeButton").Replace("tap StartButton;", "show;tap StartButton;") + "slide Lever 1;wait 14;show");

        // The NPC far away has its mesh off. After 14 s at full lever, its mesh and audio are on
        // and its sound plays.
        Assert.Equal(new[] { "mesh off", "mesh on audio on" }, Seen(output, "NPC:"));
        Assert.Contains("sound NPC", output);
        // The FPS text reads 0 before the start and 60 after it.
        Assert.Equal(new[] { "\"0\"", "\"60\"" }, Seen(output, "Canvas/HUD/FPSText:"));
    }
}
