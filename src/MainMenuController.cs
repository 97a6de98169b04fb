using System.Collections.Generic;

public class MainMenuController : Controller
{
    public void goToContent()
    {
        changeScene(Scenes.Content);
    }

    public void goToEvaluation()
    {
        changeScene(Scenes.Evaluation);
    }

    /// <summary>
    /// Si se requiere la primera vez el escenario de intro, lo obtiene de la DB y va a ese escenario, en caso contrario muestra la pantalla de selección de escenario.
    /// </summary>
    public void goToScenario()
    {
        if (GameManager.Instance.UserSettings.FirstTimeView)
        {
            changeScene(Scenes.ScenarioSelection);
        }
        else
        {
            GameManager.Instance.CurrentScenario = getTutoScenario();
            GameManager.Instance.CurrentScenarioMode = ScenarioMode.Training;
            changeScene(Scenes.FirstTimeView);
        }
    }

    private Scenario getTutoScenario()
    {
        List<Parameter> parameters = new List<Parameter>();
        parameters.Add(new Parameter("IDLANGUAGE", ((int)GameManager.Instance.UserSettings.Language).ToString()));
        // Scenario id 0 is the tutorial scenario.
        parameters.Add(new Parameter("IDSCENARIO", 0.ToString()));

        List<object[]> rows = GameDBM.Instance.executeReadQuery("QueryGetScenarioById", parameters);

        // Esta query te devuelve solo un dato (el que quieras... en este caso es el escenario pedido.
        object[] row = rows[0];

        int idScenario = (int)(long)row[0];
        string name = row[1].ToString();
        string desc = row[2].ToString();
        string ruleExplanation = row[3].ToString();
        string resource = row[4].ToString();
        ScenarioResult result = (ScenarioResult)(long)row[5];
        ScenarioType type = (ScenarioType)(long)row[6];
        int windAngle = 999;

        // A null or empty wind angle column falls back to 999.
        if (row[7] != null && row[7].ToString() != string.Empty)
        {
            windAngle = (int)(long)row[7];
        }

        int boatId = (int)(long)row[8];
        string modelName = row[9].ToString();
        // Stored as 0/1, and only 1 reads as true.
        bool backLever = (long)row[10] == 1;
        int time = (int)(long)row[11];

        Boat boat = new Boat(boatId, modelName, backLever);

        return new Scenario(idScenario, name, desc, ruleExplanation, resource, modelName, windAngle, result, type, boat, time);
    }
}
