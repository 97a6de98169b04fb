/*
 * Exercises the database manager, Result and Question directly in the test process, with no host
 * and no scene. GameDBM is pointed at a new data folder through Application.persistentDataPath
 * before its Instance is read.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules under the jobs that need no scene: the database manager, Result and Question.</summary>
public class DataTests
{
    [Fact]
    public void GameDBMCopiesTheBundledDatabaseOnANewInstallAndRunsNamedQueries()
    {
        string data = HostRun.NewDataFolder();
        // Set before Instance is read; the test then finds the bundled database copied into this
        // folder.
        Application.persistentDataPath = data;

        GameDBM db = GameDBM.Instance;

        Assert.True(File.Exists(Path.Combine(data, "ManiobrasRIPAFREE.db")));
        // Rows come back as object arrays, key then text. Language 2 yields the Spanish text.
        List<object[]> labels = db.executeReadQuery("QueryLabels", new List<Parameter> { new Parameter("IDLANGUAGE", "2") });
        Assert.Contains(labels, row => (string)row[0] == "Save" && (string)row[1] == "Guardar");
        Assert.True(db.executeModificationQuery("QueryUpdateLanguage", new List<Parameter> { new Parameter("IDLANGUAGE", "1") }));
        var noSuchScenario = new List<Parameter> {
            new Parameter("COMPLETED", "1"), new Parameter("IDSCENARIO", "99"),
            new Parameter("IDSCENARIOTYPE", "1"), new Parameter("IDBOAT", "1") };
        // A modification reports false when it changes nothing, as for the missing scenario 99.
        Assert.False(db.executeModificationQuery("QueryUpdateScenario", noSuchScenario));
    }

    [Fact]
    public void ResultFailsOnACollisionABadManeuverOrLeavingTheAreaButNotOnTime()
    {
        var none = new List<string>();
        Assert.True(new Result(true, false, false, false, true, none, none).Failed);
        Assert.True(new Result(false, true, false, false, true, none, none).Failed);
        Assert.True(new Result(false, false, true, false, true, none, none).Failed);
        // Only the fourth flag is set here. Unlike the first three, it does not make the result
        // fail on its own.
        Assert.False(new Result(false, false, false, true, true, none, none).Failed);
    }

    [Fact]
    public void QuestionGivesItsFirstCorrectAnswer()
    {
        var q = new Question { ListAnswers = new List<Answer> {
            new Answer { IdAnswer = 1 }, new Answer { IdAnswer = 2, IsCorrect = true }, new Answer { IdAnswer = 3, IsCorrect = true } } };
        // Two answers are correct, and the first in list order (id 2) is returned.
        Assert.Equal(2, q.getCorrectAnswer().IdAnswer);
        q.ListAnswers[1].IsCorrect = q.ListAnswers[2].IsCorrect = false;
        // With no correct answer, the call throws instead of returning null.
        Assert.Throws<System.ArgumentOutOfRangeException>(() => q.getCorrectAnswer());
    }
}
