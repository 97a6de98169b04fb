/*
 * Drives the first-time tutorial scenario. It trims the scene to the current scenario's model,
 * builds two ordered lists of tutorial steps and hands them out one at a time. It also manages the
 * time scale and the save at the end of the tutorial. ScenarioFirstTimeView calls initScenario,
 * then nextStep until it returns null, then nextStep3D until that returns null, and finally
 * finishScenario. Steps are matched by the names of the UI rects and 3D outlines the view exposes,
 * so renaming one of those objects changes what its step highlights.
 */
using MXM;
using cakeslice;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenarioFirstTimeController : Controller {
    [SerializeField]
    int _availableTime = 60;

    bool _hasFinished = false;
    /// <summary>
    /// Fraction of speed removed by the last slowDown call: 1 after a full pause, 0 after
    /// revertSlowDown.
    /// </summary>
    float currentSlowScale;
    Timer _timer;

    Dictionary<string, RectTransform> _gameObjectsToOutline;
    Dictionary<string, Outline> _outlines3D;

    List<Step> _steps;
    List<Step3D> _steps3D;

    /// <summary>
    /// Both indexes start at -1 because the next-step methods increment before reading, so the
    /// first call returns element 0.
    /// </summary>
    int _index = -1;
    int _index3D = -1;

    public bool HasFinished {
        get { return _hasFinished; }
        set { _hasFinished = value; }
    }
    public float CurrentSlowScale {
        get { return currentSlowScale; }
        set { currentSlowScale = value; }
    }
    public Timer Timer {
        get { return _timer; }
        set { _timer = value; }
    }

    protected override void Awake() {
        _timer = GetComponent<Timer>();

        var objects = GameObject.FindGameObjectsWithTag("Player");
        foreach (var item in objects) {
            if (item.name != GameManager.Instance.CurrentScenario.ModelName) {
                // Deactivated before Destroy, which only takes effect at the end of the frame, so
                // later tag lookups such as the view's Player search in Start find only the kept
                // model.
                item.SetActive(false);
                Destroy(item);
            }
        }
    }

    #region Tutorial
    public void initScenario() {
        createSteps();
    }

    /// <summary>
    /// Needs the view's lists to be filled; Dictionary.Add throws if two objects share a name.
    /// </summary>
    void createSteps() {
        _gameObjectsToOutline = new Dictionary<string, RectTransform>();
        foreach (var item in ScenarioFirstTimeView.Instance.ObjectsToOutline) {
            _gameObjectsToOutline.Add(item.name, item);
        }

        _outlines3D = new Dictionary<string, Outline>();
        foreach (var item in ScenarioFirstTimeView.Instance.Outlines3D) {
            _outlines3D.Add(item.name, item);
        }

        RectTransform rt;
        _steps = new List<Step>();
        _steps.Add(
            new Step(getLabel("FirstTimeIntro"))
        );
        // A name missing from the dictionary leaves rt null, and the view then shows that step's
        // text without moving the outline frame.
        _gameObjectsToOutline.TryGetValue("RadarPanel", out rt);
        _steps.Add(
            new Step(getLabel("FirstTimeRadar"), rt)
        );
        // The radar panel is outlined for two consecutive steps.
        _gameObjectsToOutline.TryGetValue("RadarPanel", out rt);
        _steps.Add(
            new Step(getLabel("FirstTimeBounds"), rt)
        );
        _gameObjectsToOutline.TryGetValue("RadarPanelButtons", out rt);
        _steps.Add(
            new Step(getLabel("FirstTimeZoom"), rt)
        );
        _gameObjectsToOutline.TryGetValue("BackWheel", out rt);
        _steps.Add(
            new Step(getLabel("FirstTimeWheel"), rt)
        );
        _gameObjectsToOutline.TryGetValue("BackLever", out rt);
        _steps.Add(
            new Step(getLabel("FirstTimeLever"), rt)
        );
        _gameObjectsToOutline.TryGetValue("NotificationPanel", out rt);
        _steps.Add(
            new Step(getLabel("FirstTimeNotifications"), rt)
        );
        _gameObjectsToOutline.TryGetValue("TimerPanel", out rt);
        _steps.Add(
            new Step(getLabel("FirstTimeTimer"), rt)
        );
        _gameObjectsToOutline.TryGetValue("WindPanel", out rt);
        _steps.Add(
            new Step(getLabel("FirstTimeWind"), rt)
        );
        _gameObjectsToOutline.TryGetValue("HandPress", out rt);
        _steps.Add(
            new Step(getLabel("FirstTimeHandPress"), rt)
        );

        // Only this first 3D step has a camera pose; the others keep zero vectors, which the view
        // treats as no camera move.
        _steps3D = new List<Step3D>();
        _steps3D.Add(
            new Step3D(getLabel("FirstTimeFromAbove"), new Vector3(0f, 520f, -94f), new Vector3(72f, 0f, -0.5f))
        );

        // Each 3D step gets a freshly built list; the view enables that list's entries and
        // disables them again at the next step.
        List<Outline> outlines = new List<Outline>();
        Outline outl;
        _outlines3D.TryGetValue("Yacht", out outl);
        outlines.Add(outl);
        _steps3D.Add(
            new Step3D(getLabel("FirstTimePlayer"), outlines)
        );

        outlines = new List<Outline>();
        _outlines3D.TryGetValue("IndianaSailBoat", out outl);
        outlines.Add(outl);
        _steps3D.Add(
            new Step3D(getLabel("FirstTimeNPC"), outlines)
        );

        // This step highlights all four buoys at once.
        outlines = new List<Outline>();
        _outlines3D.TryGetValue("BuoyCustom1", out outl);
        outlines.Add(outl);
        _outlines3D.TryGetValue("BuoyCustom2", out outl);
        outlines.Add(outl);
        _outlines3D.TryGetValue("BuoyCustom3", out outl);
        outlines.Add(outl);
        _outlines3D.TryGetValue("BuoyCustom4", out outl);
        outlines.Add(outl);
        _steps3D.Add(
            new Step3D(getLabel("FirstTimeBuoys"), outlines)
        );

        _steps3D.Add(
            new Step3D(getLabel("FirstTimeVisualHelps"))
        );

        outlines = new List<Outline>();
        _outlines3D.TryGetValue("VisualHelps", out outl);
        outlines.Add(outl);
        _steps3D.Add(
            new Step3D(getLabel("FirstTimeDirectionArrows"), outlines)
        );

        outlines = new List<Outline>();
        _outlines3D.TryGetValue("LineRenderer", out outl);
        outlines.Add(outl);
        _steps3D.Add(
            new Step3D(getLabel("FirstTimeNPCDirection"), outlines)
        );

        _steps3D.Add(
            new Step3D(getLabel("FirstTimeEnd"))
        );
    }

    /// <summary>
    /// There are ten 2D steps, so the eleventh call reaches index 10 and returns null; every later
    /// call also returns null because the index keeps rising.
    /// </summary>
    public Step nextStep() {
        _index++;
        if (_index > _steps.Count - 1) {
            return null;
        }

        return _steps[_index];
    }

    /// <summary>
    /// Same scheme over the eight 3D steps.
    /// </summary>
    public Step3D nextStep3D() {
        _index3D++;
        if (_index3D > _steps3D.Count - 1) {
            return null;
        }

        return _steps3D[_index3D];
    }
    #endregion

    public void playAgain() {
        Scene scene = SceneManager.GetActiveScene();
        string sceneName = scene.name;
        // The scene name must match a Scenes member, ignoring case; Enum.Parse throws otherwise.
        changeScene((Scenes)System.Enum.Parse(typeof(Scenes), sceneName, true));
    }

    public override void goToMainMenu() {
        // Time.timeScale is global, so the pause is undone before leaving the scene.
        revertSlowDown();
        base.goToMainMenu();
    }

    public void finishScenario() {
        // Order: restore time, save the result, mark the tutorial as seen in the database and in
        // the in-memory settings, then change scene.
        revertSlowDown();
        saveScenarioStatus(ScenarioResult.Good);
        GameDBM.Instance.executeModificationQuery("QueryUpdateFirstTimeView", null);
        GameManager.Instance.UserSettings.FirstTimeView = true;
        changeScene(Scenes.ScenarioSelection);
    }

    public void slowDown() {
        // Full pause: fixedDeltaTime also becomes 0, and the slow scale records that all of the
        // speed was removed.
        currentSlowScale = 1f;
        Time.timeScale = 0f;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }
    public void slowDown(float percentage) {
        currentSlowScale = percentage;
        // Converts the amount to remove into a factor and multiplies it into the current scale, so
        // calls compound: removing 0.25 from 1 gives 0.75 with fixedDeltaTime 0.015, and removing
        // 0.25 again gives 0.5625.
        percentage = 1f - percentage;

        Time.timeScale *= percentage;
        // Keeping fixedDeltaTime proportional to the time scale keeps the number of physics steps
        // per scaled second unchanged.
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }
    public void revertSlowDown() {
        Time.timeScale = 1f;
        // 0.02 is the base step that both slowDown methods scale.
        Time.fixedDeltaTime = 0.02f;
        currentSlowScale = 0f;
    }

    void saveScenarioStatus(ScenarioResult res) {
        List<Parameter> parameters = new List<Parameter>();
        Parameter par = new Parameter("COMPLETED", ((int)res).ToString());
        parameters.Add(par);
        par = new Parameter("IDSCENARIO", GameManager.Instance.CurrentScenario.Id.ToString());
        parameters.Add(par);

        par = new Parameter("IDBOAT", GameManager.Instance.CurrentScenario.Boat.Id.ToString());
        parameters.Add(par);

        // The same result is written twice, once for each scenario type.
        par = new Parameter("IDSCENARIOTYPE", ((int)ScenarioType.SportSail).ToString());
        parameters.Add(par);
        GameDBM.Instance.executeModificationQuery("QueryUpdateScenario", parameters);
        // Removes the sail type's parameter instance so the second query carries only one
        // IDSCENARIOTYPE.
        parameters.Remove(par);

        par = new Parameter("IDSCENARIOTYPE", ((int)ScenarioType.SportMotor).ToString());
        parameters.Add(par);
        GameDBM.Instance.executeModificationQuery("QueryUpdateScenario", parameters);
    }
}

/// <summary>
/// Text for one 2D tutorial step plus an optional UI rect to frame; the one-argument constructor
/// leaves the rect null.
/// </summary>
public class Step {
    string _text;
    RectTransform _objToOutline;

    public Step(string text) {
        _text = text;
    }

    public Step(string text, RectTransform go) {
        _text = text;
        _objToOutline = go;
    }

    public string Text {
        get { return _text; }
        set { _text = value; }
    }

    public RectTransform ObjToOutline {
        get { return _objToOutline; }
        set { _objToOutline = value; }
    }
}

/// <summary>
/// Text for one 3D step with optional outlines and camera pose. Constructors that omit the pose
/// leave both vectors at zero, constructors that omit the outlines leave the list null, and the
/// view skips each part in that case.
/// </summary>
public class Step3D {
    string _text;
    List<Outline> _objectsToOutline;

    Vector3 _cameraPos;
    Vector3 _cameraRot;

    public Step3D(string text) {
        _text = text;
    }

    public Step3D(string text, List<Outline> go) {
        _text = text;
        _objectsToOutline = go;
    }

    public Step3D(string text, Vector3 cameraPos, Vector3 cameraRot) {
        _text = text;
        _cameraPos = cameraPos;
        _cameraRot = cameraRot;
    }

    public Step3D(string text, List<Outline> go, Vector3 cameraPos, Vector3 cameraRot) {
        _text = text;
        _objectsToOutline = go;
        _cameraPos = cameraPos;
        _cameraRot = cameraRot;
    }

    public string Text {
        get { return _text; }
        set { _text = value; }
    }

    public List<Outline> Outlines {
        get { return _objectsToOutline; }
        set { _objectsToOutline = value; }
    }

    public Vector3 CameraPos {
        get { return _cameraPos; }
        set { _cameraPos = value; }
    }

    public Vector3 CameraRot {
        get { return _cameraRot; }
        set { _cameraRot = value; }
    }
}
