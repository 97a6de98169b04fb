/// <summary>
/// Plain data holder for one scenario: the text shown to the player, the scene resource to load,
/// the wind angle, the stored result and type, the boat and the available time, each behind a
/// get/set property.
/// </summary>
public class Scenario {
    private int _id;
    private string _name;
    private string _desc;
    private string _ruleExplanation;
    /// <summary>
    /// Scene name, which the selection controller parses case-insensitively into the Scenes enum
    /// when the scenario is loaded.
    /// </summary>
    private string _resource;
    /// <summary>
    /// The loader passes the same model name it gives the Boat.
    /// </summary>
    private string _modelName;
    /// <summary>
    /// Degrees. The loader stores 999 when no angle is stored, and the wind arrow hides itself for
    /// any value outside 0 to 360.
    /// </summary>
    private int _windAngle;
    private Boat _boat;
    private int _availableTime;
    /// <summary>
    /// Picks the completion icon shown on the scenario's list entry.
    /// </summary>
    private ScenarioResult _result;
    private ScenarioType _type;

    /// <summary>
    /// Parameters run in a different order from the fields: windAngle comes before result and type,
    /// and time, stored as AvailableTime, comes last after boat.
    /// </summary>
    public Scenario(int id, string name, string desc, string ruleExplanation, string resource, string modelName, int windAngle, ScenarioResult result, ScenarioType type, Boat boat, int time)
    {
        this._id = id;
        this._name = name;
        this._desc = desc;
        this._ruleExplanation = ruleExplanation;
        this._resource = resource;
        this._modelName = modelName;
        this._result = result;
        this._type = type;
        this._windAngle = windAngle;
        this._boat = boat;
        this._availableTime = time;
    }

    public int Id
    {
        get
        {
            return this._id;
        }

        set
        {
            this._id = value;
        }
    }

    public string Name
    {
        get
        {
            return this._name;
        }

        set
        {
            this._name = value;
        }
    }

    public string Desc
    {
        get
        {
            return this._desc;
        }

        set
        {
            this._desc = value;
        }
    }

    public string RuleExplanation
    {
        get
        {
            return this._ruleExplanation;
        }

        set
        {
            this._ruleExplanation = value;
        }
    }

    public string Resource
    {
        get
        {
            return this._resource;
        }

        set
        {
            this._resource = value;
        }
    }

    public ScenarioResult Result
    {
        get
        {
            return this._result;
        }

        set
        {
            this._result = value;
        }
    }

    public ScenarioType Type
    {
        get
        {
            return this._type;
        }

        set
        {
            this._type = value;
        }
    }

    public int WindAngle
    {
        get
        {
            return this._windAngle;
        }

        set
        {
            this._windAngle = value;
        }
    }

    public string ModelName
    {
        get
        {
            return this._modelName;
        }

        set
        {
            this._modelName = value;
        }
    }

    public Boat Boat
    {
        get
        {
            return this._boat;
        }

        set
        {
            this._boat = value;
        }
    }

    public int AvailableTime
    {
        get
        {
            return this._availableTime;
        }

        set
        {
            this._availableTime = value;
        }
    }
}
