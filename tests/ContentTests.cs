/*
 * Drives the host through the lessons screens and the ads shown after reading, then checks what it
 * printed. Each test starts the host on a new data folder and sends the Lessons prefix first, so
 * its own commands begin on the chapter panel. Commands are joined with semicolons, and each show
 * prints the scene as "path: value" lines. At collects the values for one path in the order they
 * were printed across the whole run. Balls turns the progress-ball colours into a string of o and
 * - characters.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The lessons (job 4) and the ads after reading (job 11), run through the host from the
/// main menu; then the rules under them.</summary>
public class ContentTests
{
    const string Lessons = "tap LessonsButton;wait 0.1;";
    /// <summary>
    /// A swipe from x 1500 to x 300 at the same height, which brings the next chapter's page into
    /// view. After it, EnterButton opens chapter 2.
    /// </summary>
    const string NextPage = "drag ScrollSnap 1500 500 300 500;";
    /// <summary>
    /// The prefix shared by the objects on every chapter page, so At(o, Page + "Title") yields the
    /// titles of all pages in order.
    /// </summary>
    const string Page = "Canvas/ChapterPanel/ScrollSnap/Chapters/PanelChapter(Clone)/";

    /// <summary>
    /// A new data folder per run means every test starts from a new install. The language is
    /// English unless a test passes another.
    /// </summary>
    static string Run(string commands, string lang = "en") => HostRun.Run(HostRun.NewDataFolder(), Lessons + commands, lang);

    /// <summary>What show printed for the objects at path, in order, across the whole run.</summary>
    static string[] At(string output, string path)
        => output.Split('\n').Where(l => l.StartsWith(path + ": ")).Select(l => l.Substring(path.Length + 2).TrimEnd('\r')).ToArray();

    /// <summary>
    /// Yellow (#FFCC00) balls become "o" and all others "-", concatenated over every show of the
    /// chapter panel. For example, three shows reading yellow/plain/plain give "o--o--o--".
    /// </summary>
    static string Balls(string output)
        => string.Concat(At(output, "Canvas/ChapterPanel/ProgressBalls/Ball(Clone)").Select(c => c == "colour #FFCC00" ? "o" : "-"));

    [Fact]
    public void LessonsShowTheChaptersTheLockedFullVersionAPageChangeALessonAndEscapeBack()
    {
        // The third EnterButton is the locked chapter, so the tap is refused. The lock panel then
        // opens the full-version offer. After the swipe, the run enters chapter 2 and escapes
        // twice back to the main menu, all in Spanish.
        string o = Run("show;tap EnterButton 3;tap LockPanel;wait 0.1;show;tap GetButton;tap CloseButton;" + NextPage + "show;"
            + "tap EnterButton;show;key Escape;show;key Escape;wait 0.1;show", "es");

        // Each show of the chapter panel prints every title again, so only the first three, from
        // the first show, are compared.
        Assert.Equal(new[] { "\"Conceptos básicos\"", "\"Encuentros entre buques de motor\"", "\"Vela y prioridades\"" }, At(o, Page + "Title").Take(3));
        Assert.Equal("\"Índice\"", At(o, Page + "IndexButton/Text")[0]);
        Assert.Equal("\"Entrar\"", At(o, Page + "EnterButton/Text")[0]);
        // Everything printed before the first ProgressBalls line. Exactly one LockPanel must
        // appear in it, after the third chapter's title.
        string firstScreen = o.Substring(0, o.IndexOf("ProgressBalls"));
        Assert.Single(Regex.Matches(firstScreen, "LockPanel"));
        Assert.True(firstScreen.IndexOf("LockPanel") > firstScreen.IndexOf("Vela y prioridades"));
        Assert.Contains("EnterButton is covered by LockPanel", o);

        Assert.Equal(new[] { "\"Versión completa\"" }, At(o, "Canvas/FullVersionPanel(Clone)/Title"));
        Assert.Contains("Canvas/FullVersionPanel(Clone)/GetButton/Text: \"Obtener la versión completa\"", o);
        Assert.Contains("open URL https://play.google.com/store/apps/details?id=", o);

        // Each group of three is one show of the chapter panel: "o--" twice on the first page,
        // then "oo-" after the swipe and again after leaving the lesson. Shows taken inside the
        // lesson print no balls.
        Assert.Equal("o--o--oo-oo-", Balls(o));
        Assert.Equal(new[] { "\"Capítulo 2\\nLección 1\"" }, At(o, "Canvas/LessonPanel/Title"));
        Assert.Contains("Canvas/LessonPanel/Viewport/Page/Crossing(Clone)", o);
        // The second Escape lands on the main menu, which is still in Spanish.
        Assert.Contains("Canvas/MainScreen/LessonsButton/Text: \"Lecciones\"", o);
    }

    [Fact]
    public void EachReturnFromALessonShowsOneAdARewardedVideoFirstThenTwoInterstitials()
    {
        // One reading: open the lessons, enter a lesson and escape twice back to the menu.
        string read = Lessons + "tap EnterButton;key Escape;key Escape;wait 0.1;";
        // Three readings, with a visit to the lessons that reads nothing between the first and
        // second. That visit adds no ad, so three ads are expected.
        string o = HostRun.Run(HostRun.NewDataFolder(), read + Lessons + "key Escape;wait 0.1;" + read + read);

        // Every "ad shown:" line is captured in order, with a trailing carriage return removed.
        Assert.Equal(new[] { "rewarded video", "interstitial", "interstitial" },
            Regex.Matches(o, "ad shown: (.*)").Select(m => m.Groups[1].Value.TrimEnd('\r')));
    }

    [Fact]
    public void ChapterRowsAreGroupedIntoChaptersInOrderAndEachIndexListsOnlyItsOwn()
    {
        // The index of chapter 1 is shown, then closed, and the run swipes to chapter 2 and shows
        // that chapter's index.
        string o = Run("tap IndexButton;show;tap CloseButton;wait 0.6;" + NextPage + "tap IndexButton;show");

        // Both shows are collected together: three rows for chapter 1, then three for chapter 2,
        // with numbering restarting at 1.
        Assert.Equal(new[] {
                "\"<b>1 -</b> Definitions\"", "\"<b>2 -</b> Stand-on and give-way vessels\"", "\"<b>3 -</b> Lookout and safe speed\"",
                "\"<b>1 -</b> Crossing\"", "\"<b>2 -</b> Head-on\"", "\"<b>3 -</b> Overtaking\"" },
            At(o, "Canvas/IndexPanel/Panel/List/LessonButton(Clone)/Text"));
    }

    [Fact]
    public void IndexLessonNOpensListPositionNMinusOne()
    {
        // Tapping the first and then the third index row opens Lesson 1 and Lesson 3 of chapter 1.
        string o = Run("tap IndexButton;tap LessonButton(Clone) 1;show;tap BackButton;tap IndexButton;tap LessonButton(Clone) 3;show");

        Assert.Equal(new[] { "\"Chapter 1\\nLesson 1\"", "\"Chapter 1\\nLesson 3\"" }, At(o, "Canvas/LessonPanel/Title"));
        Assert.Contains("Page/Definitions(Clone)", o);
        Assert.Contains("Page/LookoutSafeSpeed(Clone)", o);
    }

    [Fact]
    public void NextAndPreviousCrossIntoTheNeighbourChapterAndAreOffAtTheEndsOfTheOpenChapters()
    {
        string next = "tap NextButton;";
        // Three Next taps move from chapter 1 lesson 1 into chapter 2, and two more reach its
        // third lesson. One further tap is refused. After Back, entering chapter 2 and tapping
        // Previous crosses back to chapter 1's last lesson.
        string o = Run("tap EnterButton;show;" + next + next + next + "show;" + next + next + "show;" + next
            + "tap BackButton;show;tap EnterButton;tap PreviousButton;show");

        Assert.Equal(new[] { "\"Chapter 1\\nLesson 1\"", "\"Chapter 2\\nLesson 1\"", "\"Chapter 2\\nLesson 3\"", "\"Chapter 1\\nLesson 3\"" },
            At(o, "Canvas/LessonPanel/Title"));
        // Previous is off only on the first lesson of chapter 1, and Next only on chapter 2's
        // third lesson, past which lies the locked chapter.
        Assert.Equal(new[] { "button [off]", "button", "button", "button" }, At(o, "Canvas/LessonPanel/PreviousButton"));
        Assert.Equal(new[] { "button", "button", "button [off]", "button" }, At(o, "Canvas/LessonPanel/NextButton"));
        Assert.Contains("NextButton is off", o);
        Assert.Equal("oo-", Balls(o));
    }

    [Fact]
    public void ZoomButtonsStopAt2Point3And1AndPinchZoomKeepsAtLeast1()
    {
        // Thirteen taps each way are enough to reach both ends. No scale is printed at 1, so "at
        // (0, -100)" alone means unzoomed.
        string zoomIn = string.Concat(Enumerable.Repeat("tap ZoomInButton;", 13));
        string zoomOut = string.Concat(Enumerable.Repeat("tap ZoomOutButton;", 13));
        string o = Run("tap EnterButton;" + zoomIn + "show;" + zoomOut + "show;pinch 40;show;pinch -100;show");

        string page = "Canvas/LessonPanel/Viewport/Page/Definitions(Clone)";
        // A pinch of 40 gives scale 1.3 and moves the page to (50, -50). A pinch of -100 leaves it
        // at scale 1 and (0, -100) rather than below.
        Assert.Equal(new[] { "at (0, -100) scale 2.3", "at (0, -100)", "at (50, -50) scale 1.3", "at (0, -100)" }, At(o, page));
        Assert.Equal(new[] { "button [off]", "button", "button", "button" }, At(o, "Canvas/LessonPanel/ZoomInButton"));
        // The zoom-out button stays off in the shows after pinching.
        Assert.Equal(new[] { "button", "button [off]", "button [off]", "button [off]" }, At(o, "Canvas/LessonPanel/ZoomOutButton"));
    }
}
