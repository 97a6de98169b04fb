/*
 * Launches the host to check the launch, settings, info panel and database upgrade, reading
 * UserSettings directly after each run. Setting returns one column of that table as a long. Most
 * tests make more than one run on the same folder, so what one run saves is checked in the next.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Jobs 1, 2, 3 and 10 through the host: launch, settings, info panel, database upgrade.</summary>
public class MainMenuTests
{
    /// <summary>
    /// SQLite returns integer columns as Int64, hence the cast to long.
    /// </summary>
    static long Setting(string data, string column) => (long)HostRun.Query(data, "SELECT " + column + " FROM UserSettings");

    [Fact]
    public void LaunchCopiesTheDatabaseCountsTheRunAndShowsTheDeviceLanguage()
    {
        string data = HostRun.NewDataFolder();
        // A new install on a Spanish device.
        var (output, log) = HostRun.RunWithLog(data, "show;wait 2;show;key Escape;show", "es");

        Assert.Contains("NUEVA INSTALACION", log);
        Assert.Equal(1, Setting(data, "RUNQTY"));
        Assert.Equal(2, Setting(data, "IDLANGUAGE"));
        // The main title is printed twice after "ads started", giving three pieces. The second
        // piece, from the first title, still holds the splash, and the third, after 2 s, does not.
        string[] shows = output.Split("ads started")[1].Split("Canvas/MainScreen/Title");
        Assert.Equal(3, shows.Length);
        Assert.Contains("LessonsButton/Text: \"Lecciones\"", shows[1]);
        Assert.Contains("MainScreen/LogoImage: [LogoES]", shows[1]);
        Assert.Contains("SplashPanel/Logo: [LogoES]", shows[1]);
        Assert.DoesNotContain("SplashPanel", shows[2]);

        (output, log) = HostRun.RunWithLog(data, "quit", "en");
        Assert.DoesNotContain("NUEVA INSTALACION", log);
        Assert.Equal(2, Setting(data, "RUNQTY"));
        Assert.Equal(2, Setting(data, "IDLANGUAGE"));
    }

    [Fact]
    public void SettingsAreSavedAndTheMenuComesBackInTheNewLanguage()
    {
        string data = HostRun.NewDataFolder();
        // Medium and Spanish are chosen and shown before saving, then the menu is shown after the
        // save.
        string output = HostRun.Run(data, "tap SettingsButton;tap MediumButton;tap SpanishButton;show;tap SaveButton;wait 1;show");

        Assert.Contains("MediumButton: colour #FFCC00", output);
        // Spanish moves the language selector to x 150, and English puts it at -150.
        Assert.Contains("LanguageSelector: at (150, -100)", output);
        Assert.Contains("LessonsButton/Text: \"Lecciones\"", output);
        Assert.DoesNotContain("ConfigurationPanel", output.Substring(output.LastIndexOf("SaveButton")));
        // Medium is saved as 2, where High, the new-install value, is 0.
        Assert.Equal(2, Setting(data, "IDQUALITY"));
        Assert.Equal(2, Setting(data, "IDLANGUAGE"));
        // A fresh launch on the same folder still shows Spanish.
        Assert.Contains("LessonsButton/Text: \"Lecciones\"", HostRun.Run(data, "show"));
    }

    [Fact]
    public void ANewInstallMeansHighQualityAndChoosingTheCurrentValuesSavesNothing()
    {
        string data = HostRun.NewDataFolder();
        string output = HostRun.Run(data, "tap SettingsButton;show;tap HighButton;tap EnglishButton;tap SaveButton;wait 1;show");

        Assert.Contains("HighButton: colour #FFCC00", output);
        Assert.Contains("LanguageSelector: at (-150, -100)", output);
        Assert.Equal(0, Setting(data, "IDQUALITY"));
        Assert.Equal(1, Setting(data, "IDLANGUAGE"));
        // Choosing the current values still closes the panel.
        Assert.DoesNotContain("ConfigurationPanel", output.Substring(output.LastIndexOf("SaveButton")));
    }

    [Fact]
    public void InfoPanelOpensOverTheMenuWithTheLogoAndClosesBack()
    {
        string data = HostRun.NewDataFolder();
        // The lookahead keeps each title at the start of its piece. The first piece is the info
        // panel show, in which no MainScreen line is printed.
        string[] shows = Regex.Split(HostRun.Run(data, "wait 2;tap InfoButton;show;tap CloseButton;show"), "(?=Canvas/MainScreen/Title)");

        Assert.Contains("InfoPanel/LogoImage: [LogoEN]", shows[0]);
        Assert.Contains("InfoPanel/Version: \"v1.0\"", shows[0]);
        Assert.DoesNotContain("MainScreen", shows[0]);
        Assert.DoesNotContain("InfoPanel", shows[1]);
    }

    [Fact]
    public void AnOlderDatabaseIsReplacedKeepingTheSettingsAndTheScenarioResults()
    {
        string data = HostRun.NewDataFolder();
        HostRun.Run(data, "quit");
        // The database is marked as version 1, with its settings, a scenario result and one label
        // changed.
        HostRun.Query(data, "UPDATE DBVersion SET VERSION = 1; UPDATE UserSettings SET IDLANGUAGE = 2, RUNQTY = 7, IDQUALITY = 1;"
            + "UPDATE Results SET COMPLETED = 2 WHERE IDSCENARIO = 1; UPDATE Labels SET TEXT = 'old' WHERE KEYNAME = 'MenuLessons'");

        string output = HostRun.Run(data, "show");

        // The database is replaced by version 2. RUNQTY counts this launch (7 + 1 = 8), and
        // quality, language and the result survive. The label comes back as the new text rather
        // than 'old'.
        Assert.Equal(2L, HostRun.Query(data, "SELECT VERSION FROM DBVersion"));
        Assert.Equal(8, Setting(data, "RUNQTY"));
        Assert.Equal(1, Setting(data, "IDQUALITY"));
        Assert.Equal(2L, HostRun.Query(data, "SELECT COMPLETED FROM Results WHERE IDSCENARIO = 1"));
        Assert.Contains("LessonsButton/Text: \"Lecciones\"", output);
    }
}
