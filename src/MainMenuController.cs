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
        parameters.Add(new Parameter("IDSCENARIO", ((int)0).ToString()));

        List<object[]> rtn = GameDBM.Instance.executeReadQuery("QueryGetScenarioById", parameters);

        // Esta query te devuelve solo un dato (el que quieras... en este caso es el escenario pedido.
        object[] y = rtn[0];

        int idScenario = (int)(System.Int64)y[0];
        string name = y[1].ToString();
        string storyLine = y[2].ToString();
        string situation = y[3].ToString();
        string challenge = y[4].ToString();
        ScenarioResult result = (ScenarioResult)(int)(System.Int64)y[5];
        ScenarioType type = (ScenarioType)(int)(System.Int64)y[6];
        int score = 999;

        // A null or empty score column falls back to 999.
        if (y[7] != null && y[7].ToString() != string.Empty)
        {
            score = (int)(System.Int64)y[7];
        }

        int boatId = (int)(System.Int64)y[8];
        string boatName = y[9].ToString();
        // Stored as 0/1, and only 1 reads as true.
        bool isMultipassenger = (int)(System.Int64)y[10] == 1 ? true : false;
        int boatIdScenario = (int)(System.Int64)y[11];

        Boat boat = new Boat(boatId, boatName, isMultipassenger);

        return new Scenario(idScenario, name, storyLine, situation, challenge, boatName, score, result, type, boat, boatIdScenario);
    }
}
