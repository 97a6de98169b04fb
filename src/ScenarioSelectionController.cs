/*
 * Loads the scenario list for the selection screen from a named read query, filtered by the user's
 * language and, for the two sport types, by scenario type. Each result row becomes a Scenario with
 * its Boat. It also switches to the scene named by a scenario's resource.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ScenarioSelectionController : Controller {
    private ScenarioType _typeFilter;
    private List<Scenario> _scenarioList = new List<Scenario>();

    public ScenarioSelectionController()
    {
    }
    public List<Scenario> ScenarioList
    {
        get
        {
            return _scenarioList;
        }
    }

    public void applyFilters(ScenarioType type) {
        _typeFilter = type;
        loadScenarios();
    }

    public void loadScenario(String resource) {
        // Matching ignores case; a resource that names no Scenes member makes Enum.Parse throw
        // ArgumentException.
        Scenes scene = (Scenes)Enum.Parse(typeof(Scenes), resource, true);
        changeScene(scene);
    }

    private void loadScenarios() {
        _scenarioList.Clear();
        List<Parameter> paramList = new List<Parameter>();
        Parameter param = new Parameter("IDLANGUAGE", ((int)GameManager.Instance.UserSettings.Language).ToString());
        paramList.Add(param);
        string type = string.Empty;
        string query = string.Empty;


        // SportSail and SportMotor add a TYPE parameter holding the enum's integer value; any
        // other filter uses the unfiltered query.
        switch (_typeFilter)
        {
            case ScenarioType.SportSail:
            case ScenarioType.SportMotor:
                type = ((int)_typeFilter).ToString();
                param = new Parameter("TYPE", type);
                paramList.Add(param);
                query = "QueryGetScenariosByType";
                break;
            default:
                query = "QueryGetAllScenarios";
                break;
        }

        List<object[]> queryResult = GameDBM.Instance.executeReadQuery(query, paramList);
        foreach (object[] row in queryResult) {
            // Integer columns arrive boxed as long, so each is unboxed to long before narrowing;
            // unboxing straight to int would throw InvalidCastException.
            int id = (int)(long)row[0];
            string name = row[1].ToString();
            string desc = row[2].ToString();
            string ruleExpl = row[3].ToString();
            string resource = row[4].ToString();
            ScenarioResult res = (ScenarioResult)(long)row[5];
            ScenarioType typ = (ScenarioType)(long)row[6];

            // 999 marks a missing angle and lies outside 0 to 360, so the wind arrow hides itself.
            int windAngle = 999;
            if (row[7] != null && row[7].ToString() != string.Empty) {
                windAngle = (int)(long)row[7];
            }

            int boatId = (int)(long)row[8];
            string modelName = row[9].ToString();
            bool backLever = (long)row[10] == 1;
            int time = (int)(long)row[11];
            Boat boat = new Boat(boatId, modelName, backLever);

            Scenario scenario = new Scenario(id, name, desc, ruleExpl, resource, modelName, windAngle, res, typ, boat, time);
            _scenarioList.Add(scenario);
        }
    }
}
