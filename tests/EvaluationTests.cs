/*
 * Drives the quiz and the rate prompt through the host, then checks the rules beneath them: which
 * questions get marked, how grades follow the count of right answers, and when the rate prompt
 * appears. Quiz builds the command string for one five-question quiz. Launches runs the host
 * repeatedly on one folder to raise its run count. Count counts occurrences in the output. Some
 * tests copy a database between folders, so several runs start from the same saved state.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xunit;

/// <summary>The quiz (job 5) and the rate prompt (job 6) through the host, then the rules under them:
/// marking and refilling the pool, the grade thresholds with unanswered questions wrong, and the rate
/// prompt's three conditions.</summary>
public class EvaluationTests
{
    // The right answer buttons of the first five questions drawn from each topic of a new install.
    const string Topic1 = "11212", Topic2 = "11122";

    /// <summary>Opens the quiz, picks a topic and answers its five questions: the first `right` with
    /// the right answer, the others checked with nothing selected.</summary>
    static string Quiz(string topicButton, string answers, int right)
    {
        // For each of the five questions, one of the first `right` taps the button named by the
        // matching digit of answers. For example, Topic1 with right = 3 taps Answer1, Answer1 and
        // Answer2. Every question ends with Check and the validation button.
        var c = new StringBuilder("tap QuizButton;wait 0.1;tap " + topicButton + ";");
        for (int i = 0; i < 5; i++)
            c.Append(i < right ? "tap Answer" + answers[i] + ";" : "").Append("tap CheckButton;tap ValidationPanelButton;");
        return c.ToString();
    }

    /// <summary>
    /// Each "quit" run is one launch on the same folder, so the database's run count rises by one
    /// per launch.
    /// </summary>
    static string Launches(int times)
    {
        string data = HostRun.NewDataFolder();
        for (int i = 0; i < times; i++) HostRun.Run(data, "quit");
        return data;
    }

    /// <summary>
    /// Splitting on part gives one more piece than there are occurrences. For example, "a,b,c"
    /// split on "," gives 3 pieces, so the count is 2.
    /// </summary>
    static int Count(string text, string part) => text.Split(part).Length - 1;

    [Fact]
    public void Job5QuizAsksFeedsBackGradesAndLeaves()
    {
        string data = HostRun.NewDataFolder();
        // The first question is answered Answer2, then Answer1, so Answer1 is the selection
        // checked. Retry returns to the topics. Exit asks for confirmation: No stays, Escape asks
        // again, and Yes leaves.
        string o = HostRun.Run(data, "tap QuizButton;wait 0.1;show;tap Category1Button;tap Answer2;tap Answer1;show;"
            + "tap CheckButton;show;tap ValidationPanelButton;show;"
            + "tap Answer1;tap CheckButton;tap ValidationPanelButton;tap Answer2;tap CheckButton;tap ValidationPanelButton;"
            + "tap Answer1;tap CheckButton;tap ValidationPanelButton;tap Answer2;tap CheckButton;tap ValidationPanelButton;show;"
            + "tap RetryButton;wait 0.1;show;tap Category2Button;tap ExitButton;show;tap NoButton;wait 0.3;show;key Escape;show;tap YesButton;wait 0.1;show");

        Assert.Contains("FilterPanel/Title: \"Choose a topic\"", o);
        Assert.Contains("TextQuestionPanel(Clone)/QuestionText: \"When two power-driven vessels are crossing", o);
        // After changing the selection, only Answer1 is highlighted.
        Assert.Contains("TrueFalseAnswers(Clone)/Answer1: colour #FFCC00 button\n"
            + "Canvas/EvaluationPanel/AnswersPanel/TrueFalseAnswers(Clone)/Answer1/Text: \"True\"\n"
            + "Canvas/EvaluationPanel/AnswersPanel/TrueFalseAnswers(Clone)/Answer2: button", o);
        Assert.Contains("sound CorrectSound", o);
        // After the first check, the first ball is green and the next one is still plain.
        Assert.Contains("ProgressPanel/QuestionBall(Clone): [Ball] colour #33CC33\nCanvas/ProgressPanel/QuestionBall(Clone): [Ball]\n", o);
        Assert.Contains("ValidationPanel/AnswerIcon: [CorrectIcon]", o);
        Assert.Contains("ValidationPanel/CorrectIncorrectText: \"Correct!\"", o);
        Assert.Contains("ValidationPanel/ExplanationText: \"Rule 15:", o);
        Assert.Contains("GraphicTextQuestionPanel(Clone)/QuestionImage: [HeadOnSituation]", o);
        Assert.Contains("SelectionAnswers(Clone)/Answer3/Text: \"The smaller one gives way", o);
        Assert.Contains(string.Concat(Enumerable.Repeat("Canvas/ProgressPanel/QuestionBall(Clone): [Ball] colour #33CC33\n", 5))
            + "Canvas/CalificationPanel/Title: \"Your result\"", o);
        // The grade sound is immediately followed by the ad.
        Assert.Contains("sound GoodGradeSound\nad shown: rewarded video", o);
        Assert.Contains("CalificationPanel/Icon: [ExcellentIcon]\nCanvas/CalificationPanel/AdviceText: \"Well done! You know the rules.\"", o);
        // The topic screen appears at the start and again after Retry. The leave confirmation
        // appears once for ExitButton and once for Escape.
        Assert.Equal(2, Count(o, "FilterPanel/Title: \"Choose a topic\""));
        Assert.Equal(2, Count(o, "ConfirmationPanel/Panel/Text: \"Leave the quiz?\\nYour answers will be lost.\""));
        Assert.Contains("MainScreen/Title: \"Right-of-Way Rules\"", o);
    }

    [Fact]
    public void Job6RatePromptOpensEachChoiceAndIsSavedAsRated()
    {
        // Three launches, so the quiz run in each copied folder is the fourth.
        string launched = Launches(3);
        var choices = new[] {
            ("StoreButton", "open URL https://play.google.com/store/apps/details?id=", "Elección=Store"),
            ("EmailButton", "open URL mailto:feedback%40example.com?subject=Boating%20rules%3a%20my%20opinion&body=Hello%2c%20here%20is", "Elección=Email"),
            ("LaterButton", null, "Elección=No lo realizó") };
        foreach (var (button, url, choice) in choices)
        {
            string data = HostRun.NewDataFolder();
            // Each choice starts from its own copy of the same three-launch database.
            File.Copy(Path.Combine(launched, "ManiobrasRIPAFREE.db"), Path.Combine(data, "ManiobrasRIPAFREE.db"));
            // Four right out of five is 80 percent. Leaving through the menu then brings up the
            // prompt.
            string o = HostRun.Run(data, Quiz("Category1Button", Topic1, 4) + "tap MenuButton;show;tap " + button + ";show;wait 3;show;tap MenuButton;wait 0.1;show");

            // The analytics line splits the output: screens[0] holds what was printed before the
            // choice, and screens[1] holds what came after it.
            string[] screens = o.Split("analytics App Rate: ");
            Assert.Contains("RatePanel/QuestionPanel/Title: \"Do you like the app?\"", screens[0]);
            Assert.DoesNotContain("ThankYouPanel", screens[0]);
            Assert.StartsWith(choice, screens[1]);
            if (url != null) Assert.Contains(url, o);
            else Assert.DoesNotContain("open URL", o);
            Assert.Contains("RatePanel/ThankYouPanel/Text: \"Thank you!\"", screens[1]);
            // After the choice, RatePanel is printed once (the thank-you), so it is gone by the
            // later shows.
            Assert.Equal(1, Count(screens[1], "RatePanel"));
            Assert.Contains("MainScreen/Title: \"Right-of-Way Rules\"", screens[1]);
            // Every choice, Later included, is saved as rated.
            Assert.Equal(1L, HostRun.Query(data, "SELECT APPRATED FROM UserSettings"));
        }
    }

    [Fact]
    public void DrawnQuestionsAreMarkedAndAShortPoolIsClearedAndToppedUpFromTheOthers()
    {
        string data = HostRun.NewDataFolder();
        const string marked = "SELECT group_concat(IDQUESTION) FROM (SELECT IDQUESTION FROM Questions WHERE MARKED = 1 ORDER BY IDQUESTION)";
        // On a new install, drawing topic 1 marks questions 1 to 5.
        HostRun.Run(data, "tap QuizButton;wait 0.1;tap Category1Button");
        Assert.Equal("1,2,3,4,5", HostRun.Query(data, marked));

        // The second draw changes the marked set to 1, 2, 3, 6, 7. Its first question is the
        // stand-on vessel one.
        string o = HostRun.Run(data, "tap QuizButton;wait 0.1;tap Category1Button;show");
        Assert.Contains("QuestionText: \"The stand-on vessel keeps her course", o);
        Assert.Equal("1,2,3,6,7", HostRun.Query(data, marked));
    }

    [Fact]
    public async Task GradesAreBadUpToOneRightRegularUpToThreeGoodFromFourWithUnansweredWrong()
    {
        var expected = new[] { ("Bad", "BadIcon", "Keep studying", false), ("Bad", "RegularIcon", "Not bad", true),
            ("Good", "RegularIcon", "Not bad", true), ("Good", "ExcellentIcon", "Well done", true) };
        // Each count of right answers from 1 to 4 runs its own host on its own folder,
        // concurrently.
        string[] outputs = await Task.WhenAll(Enumerable.Range(1, 4).Select(right =>
            Task.Run(() => HostRun.Run(HostRun.NewDataFolder(), Quiz("Category1Button", Topic1, right) + "show"))));
        for (int i = 0; i < 4; i++)
        {
            var (sound, icon, advice, ad) = expected[i];
            // Unanswered questions count as wrong: with right = i + 1, there are 4 - i incorrect
            // sounds. For example, 2 right gives 3.
            Assert.Equal(4 - i, Count(outputs[i], "sound IncorrectSound"));
            Assert.Contains("sound " + sound + "GradeSound", outputs[i]);
            Assert.Contains("CalificationPanel/Icon: [" + icon + "]\nCanvas/CalificationPanel/AdviceText: \"" + advice, outputs[i]);
            // Only the worst grade, at one right answer, shows no ad.
            Assert.Equal(ad, outputs[i].Contains("ad shown"));
        }
    }

    [Fact]
    public void RatePromptNeedsFourRunsSeventyPercentAndNoRatingYet()
    {
        // Two launches, so the quiz run is the third, and it has all five right.
        string data = Launches(2);
        string third = HostRun.Run(data, Quiz("Category1Button", Topic1, 5) + "tap MenuButton;wait 0.1;show");
        string rated = HostRun.NewDataFolder();
        // The copy taken after the third run gives the rated folder the same run count. It differs
        // only in APPRATED.
        File.Copy(Path.Combine(data, "ManiobrasRIPAFREE.db"), Path.Combine(rated, "ManiobrasRIPAFREE.db"));
        HostRun.Query(rated, "UPDATE UserSettings SET APPRATED = 1");
        // The fourth run with 3 right out of 5 (60 percent), below the threshold.
        string fourthSixtyPercent = HostRun.Run(data, Quiz("Category2Button", Topic2, 3) + "tap MenuButton;wait 0.1;show");
        string fourthRated = HostRun.Run(rated, Quiz("Category2Button", Topic2, 5) + "tap MenuButton;wait 0.1;show");

        foreach (string o in new[] { third, fourthSixtyPercent, fourthRated })
        {
            Assert.DoesNotContain("RatePanel", o);
            Assert.Contains("MainScreen/Title: \"Right-of-Way Rules\"", o);
        }
    }
}
