/*
 * Persistent singleton that loads user settings and localized labels from the game database at
 * startup. It also holds cross-scene state: the current scene, scenario and scenario mode, the
 * splash and ad flags, and the tap sound. Awake keeps the first instance, marks it to survive
 * scene loads and destroys later copies; Instance falls back to searching the scene. Order matters
 * at startup: the run counter query and frame setup come first, and loadUserSettings must come
 * before loadLabels, which reads UserSettings.Language. UserSettings wraps the settings row, and
 * its Language setter resolves an unset language from the system language and writes it back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    //Para modificar la version desde unity si revisar el codigo
    public int versionToCheck;
    static GameManager _instance;
    Dictionary<string, string> _labels;
    AudioSource _tap;
    UserSettings _userSettings;
    Scenes _currentScene;
    Scenario _currentScenario;
    ScenarioMode _currentScenarioMode;
    public bool showAd;
    bool _showSplash = true;

    public bool ShowSplash {
        get {
            return _showSplash;
        }

        set {
            _showSplash = value;
        }
    }
    /// <summary>
    /// Returns the cached instance or, before any Awake has stored one, the first GameManager found
    /// in the loaded scenes. A GameManager must exist in a loaded scene for this to work.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (GameManager)FindObjectOfType(typeof(GameManager));
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
    
    public Dictionary<string, string> Labels
    {
        get
        {
            return _labels;
        }

        set
        {
            _labels = value;
        }
    }
    public UserSettings UserSettings
    {
        get
        {
            return _userSettings;
        }

        set
        {
            _userSettings = value;
        }
    }
    public Scenes CurrentScene
    {
        get
        {
            return _currentScene;
        }

        set
        {
            _currentScene = value;
        }
    }
    public ScenarioMode CurrentScenarioMode
    {
        get
        {
            return _currentScenarioMode;
        }

        set
        {
            _currentScenarioMode = value;
        }
    }
    public Scenario CurrentScenario
    {
        get
        {
            return _currentScenario;
        }

        set
        {
            _currentScenario = value;
        }
    }

    void Awake()
    {
        if (_instance == null || _instance == this)
        {
            _instance = this;
            DontDestroyOnLoad(this);
            Application.runInBackground = false;
            GameDBM.Instance.executeModificationQuery("QueryUpdateRunQty", null);
            _tap = GetComponent<AudioSource>();
            setQuality();

            loadUserSettings();
            loadLabels();
        }
        else if (this != _instance)
            Destroy(gameObject);
    }

    /// <summary>
    /// Rebuilds the label table for the current language: each row of QueryLabels maps column 0 to
    /// the text in column 1. A repeated key among the rows makes Dictionary.Add throw.
    /// ConfigurationController calls this again after a language change.
    /// </summary>
    public void loadLabels()
    {
        Debug.Log("GameManager loadLabels()");
        _labels = new Dictionary<string, string>();
        Parameter paramToGet = new Parameter("IDLANGUAGE", ((int)UserSettings.Language).ToString());
        List<Parameter> parameters = new List<Parameter>();
        parameters.Add(paramToGet);

        List<object[]> rows = GameDBM.Instance.executeReadQuery("QueryLabels", parameters);
        foreach(object[] row in rows)
        {
            _labels.Add(row[0].ToString(), row[1].ToString());
            Debug.Log("inserted label => " + row[0].ToString() + " | " + row[1].ToString());
        }
    }

    /// <summary>
    /// When name is absent, TryGetValue overwrites result with null, so an unknown name returns
    /// null rather than string.Empty.
    /// </summary>
    public string getLabel(string name)
    {
        Debug.Log("GameManager getLabel");
        Debug.Log("name " + name);
        string result = string.Empty;
        Labels.TryGetValue(name, out result);

        Debug.Log("returned value => " + result);
        return result;
    }

    void setQuality()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        Application.targetFrameRate = -1;
    }

    /// <summary>
    /// Reads only the first row of QueryUserSettings, so at least one row must exist. Integer
    /// columns arrive boxed as long, so each one is unboxed to long before it is narrowed to int or
    /// compared with 1 for a flag.
    /// </summary>
    void loadUserSettings()
    {
        List<object[]> rows = GameDBM.Instance.executeReadQuery("QueryUserSettings", null);

        UserSettings myUserSettings = new UserSettings();
        myUserSettings.IdUser = (int)(long)rows[0][0];
        // Because this goes through the Language setter, a stored none is replaced by the
        // system-based choice and saved back.
        myUserSettings.Language = (Languages)(long)rows[0][1];
        myUserSettings.RecommendedByCentre = (long)rows[0][2] == 1;
        myUserSettings.AppRated = (long)rows[0][3] == 1;
        myUserSettings.RunQty = (int)(long)rows[0][4];
        myUserSettings.Quality = new Quality((int)(long)rows[0][5]);
        myUserSettings.FirstTimeView = (long)rows[0][6] == 1;

        UserSettings = myUserSettings;
    }

    /// <summary>
    /// Requests the scene load, then frees assets that are no longer referenced.
    /// </summary>
    public void changeScene(string sceneToGo)
    {
        SceneManager.LoadScene(sceneToGo);
        Resources.UnloadUnusedAssets();
    }

    public void playTap()
    {
        _tap.Play();
    }
}

/// <summary>
/// Plain holder for one settings row; every property except Language stores its value unchanged.
/// </summary>
public class UserSettings
{
    int _idUser;
    Languages _language;
    bool _recommendedByCentre;
    bool _appRated;
    int _runQty;
    Quality _quality;
    bool _firstTimeView;
    
    public int IdUser
    {
        get
        {
            return _idUser;
        }

        set
        {
            _idUser = value;
        }
    }
    public Languages Language
    {
        get
        {
            return _language;
        }

        // Setting none picks Español when the device's system language is Spanish and English
        // otherwise, then saves that choice with QueryUpdateLanguage. Any other value is stored
        // without a database write.
        set
        {
            if (value == Languages.none)
            {
                if (Application.systemLanguage == SystemLanguage.Spanish)
                    _language = Languages.Español;
                else
                    _language = Languages.English;
                saveLanguageToBD((int)_language);
            }
            else
                _language = value;
        }
    }

    private void saveLanguageToBD(int language)
    {
        List<Parameter> parameters = new List<Parameter>();
        Parameter param = new Parameter("IDLANGUAGE", language.ToString());
        parameters.Add(param);
        if (!GameDBM.Instance.executeModificationQuery("QueryUpdateLanguage", parameters))
        {
            Debug.LogError("Fallo update de Lenguaje");
        }
    }

    public bool RecommendedByCentre
    {
        get
        {
            return _recommendedByCentre;
        }

        set
        {
            _recommendedByCentre = value;
        }
    }
    public bool AppRated
    {
        get
        {
            return _appRated;
        }

        set
        {
            _appRated = value;
        }
    }
    public int RunQty
    {
        get
        {
            return _runQty;
        }

        set
        {
            _runQty = value;
        }
    }
    public Quality Quality
    {
        get
        {
            return _quality;
        }

        set
        {
            _quality = value;
        }
    }
    public bool FirstTimeView
    {
        get
        {
            return _firstTimeView;
        }

        set
        {
            _firstTimeView = value;
        }
    }
}
