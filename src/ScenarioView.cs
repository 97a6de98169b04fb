/*
 * Ties colliders and detectors to ScenarioController and drives the scenario's panels. A
 * collision, leaving the bounds, a serious bad maneuver or a timeout each checks HasFinished,
 * reports to the controller, pushes a notification where one applies, and calls
 * handleScenarioCompletion. That method fades in the results panel, disables the cameras a second
 * later and fills ContentHandler from the controller's Result. Crossing the warning band around
 * the bounds only blinks a panel and never ends the run.
 */
using System.Collections;
using UnityEngine;

public class ScenarioView : View
{
    private static ScenarioView _instance;
    private ScenarioController _scenarioController;
    [SerializeField]
    private GameObject _initPanel;
    [SerializeField]
    private GameObject _infoPanel;
    [SerializeField]
    private GameObject _resultsPanel;
    [SerializeField]
    private GameObject _warningPanel;
    [SerializeField]
    private GameObject _optionsPanel;
    [SerializeField]
    private GameObject _confirmExitPanel;
    [SerializeField]
    private GameObject _visualHelps;
    [SerializeField]
    private NotificationHandler _notificationHandler;
    [SerializeField]
    private ColliderTrigger _scenarioEndingCollider;
    [SerializeField]
    private ColliderTrigger _recommendedBoundsCollider;
    [SerializeField]
    private ColliderTrigger _recommendedBoundsWarningCollider;
    [SerializeField]
    private bool finishOnMistake;
    private AudioSource _yachtAudio;
    private bool _showRealSpeed;
    private RateApp _rateApp;

    /// <summary>
    /// Each panel is switched on and back off around base.Start, so components on it get their
    /// first Awake and OnEnable while hidden; afterwards only the intro panel stays shown.
    /// </summary>
    protected override void Start()
    {
        _rateApp = FindObjectOfType<RateApp>();
        _rateApp.gameObject.SetActive(true);
        _initPanel.SetActive(true);
        _resultsPanel.SetActive(true);
        _warningPanel.SetActive(true);
        _optionsPanel.SetActive(true);
        _infoPanel.SetActive(true);
        _confirmExitPanel.SetActive(true);
        base.Start();
        setVisualHelpStatus(GameManager.Instance.CurrentScenarioMode);
        // Reads _controller after base.Start has run; the cast requires it to be a
        // ScenarioController.
        _scenarioController = (ScenarioController)_controller;
        _scenarioEndingCollider.delEnter = handleScenarioCompletion;
        _recommendedBoundsWarningCollider.delExit  = handleRecommendedBoundsWarningExit;
        _recommendedBoundsWarningCollider.delEnter = handleRecommendedBoundsWarningEnter;
        _recommendedBoundsCollider.delExit = handleRecommendedBoundsExit;
        _initPanel.SetActive(false);
        _resultsPanel.SetActive(false);
        _warningPanel.SetActive(false);
        _confirmExitPanel.SetActive(false);
        _optionsPanel.SetActive(false);
        _infoPanel.SetActive(false);
        _rateApp.gameObject.SetActive(false);
        _scenarioController.slowDown();
        _initPanel.SetActive(true);
        _yachtAudio = GameObject.FindGameObjectWithTag("Player").GetComponent<AudioSource>();
        // Real speed is shown for every scenario type except SportSail.
        _showRealSpeed = GameManager.Instance.CurrentScenario.Type != ScenarioType.SportSail;
    }

    public void initScenario()
    {
        _scenarioController.initScenario();
    }
    public void addTimeLeft(int value) {
        _scenarioController.Timer.SecondsLeft += value;
    }
    /// <summary>
    /// Passing false does nothing here; InfoPanelHandler's close hides the panel.
    /// </summary>
    public void showScenarioInfo(bool value)
    {
        if (value)
            _infoPanel.SetActive(true);
    }
    /// <summary>
    /// The timer and slow-down are changed only while a run is in progress; with false, this method
    /// leaves the panel's visibility as it is.
    /// </summary>
    public void showOptionsPanel(bool value)
    {
        if (value) {
            _optionsPanel.SetActive(true);
            if (_scenarioController.IsRunning) {
                _scenarioController.Timer.stopTimer();
                _scenarioController.slowDown();
            }
        }
        else
        {
            if (_scenarioController.IsRunning)
            {
                _scenarioController.Timer.resumeTimer();
                _scenarioController.revertSlowDown();
            }
            
        }
    }
    /// <summary>
    /// Searches the scene once and caches the result; returns null if no ScenarioView exists.
    /// </summary>
    public static ScenarioView Instance { get {
            if (_instance == null) {
                _instance = FindObjectOfType<ScenarioView>();
            }
            return _instance;
        }
    }
    public RateApp RateApp { get => _rateApp; set => _rateApp = value; }
    public bool ShowRealSpeed { get => _showRealSpeed; set => _showRealSpeed = value; }

    public void playAgain() {
        _scenarioController.playAgain();
    }
    public void switchToPracticeMode() {
        GameManager.Instance.CurrentScenarioMode = ScenarioMode.Practice;
        playAgain();
    }
    /// <summary>
    /// Lets the player continue freely after a run ends: the ending collider, the timer text and
    /// the object named "SuccessDirectionArrow" are hidden, and Free mode turns visual helps off.
    /// </summary>
    public void keepPlaying() {
        _resultsPanel.SetActive(false);
        _scenarioEndingCollider.gameObject.SetActive(false);
        setVisualHelpStatus(ScenarioMode.Free);
        GameObject.Find("SuccessDirectionArrow").SetActive(false);
        _scenarioController.keepPlaying();
        _scenarioController.Timer.timerText.gameObject.SetActive(false);
    }

    public void addCollisionDetecter(CollisionDetecter detecter) {
        detecter.collisionDel = handleCollision;
    }
    public void addBadManDetecter(BadManeuver detecter) {
        detecter.badManDel = handleBadManeuver;
    }
    public void askConfirmation()
    {
        StartCoroutine(smoothPanelTransition(_confirmExitPanel, 0f, 1f, 0.1f));
    }

    public void finishScenario()
    {
        // The rating prompt replaces finishing only when the app is not yet rated, at least four
        // runs have happened, and the run finished without failing and without warnings. An
        // out-of-time run can pass, because Failed ignores it.
        if (!GameManager.Instance.UserSettings.AppRated 
            && GameManager.Instance.UserSettings.RunQty >=4
            && _scenarioController.HasFinished
            && !_scenarioController.Result.Failed
            && _scenarioController.Result.WarningMessages.Count == 0)
        {
            _rateApp.gameObject.SetActive(true);
            _rateApp.init();
        }
        else
            _scenarioController.finishScenario();
    }
    public void cancelExit()
    {
        StartCoroutine(smoothPanelTransition(_confirmExitPanel, 1f, 0f, 0.1f));
    }

    
    private void handleBadManeuver(BadManeuver detecter) {
        if(_scenarioController != null && !_scenarioController.HasFinished) {
            _scenarioController.handleBadManeuver(detecter);
            // A warning only shows a notification; a serious maneuver shows one and ends the run.
            if (detecter.IsWarning) {
                _notificationHandler.push(_controller.getLabel(detecter.Message), NotificationType.Warning, detecter.NotificationDuration);
            }
            else {
                _notificationHandler.push(_controller.getLabel(detecter.Message), NotificationType.SeriousFail, detecter.NotificationDuration);
                handleScenarioCompletion();
            }
        }
    }
    /// <summary>
    /// Helps are on only in Training. FindGameObjectsWithTag finds active objects only, so helps
    /// hidden by one call are not reached by a later one.
    /// </summary>
    private void setVisualHelpStatus(ScenarioMode scenarioMode) {
        foreach (GameObject visualHelp in GameObject.FindGameObjectsWithTag("VisualHelp")) {
            visualHelp.SetActive(scenarioMode == ScenarioMode.Training);
        }
    }
    private void handleCollision() {
        if (!_scenarioController.HasFinished) {
            _scenarioController.handleCollision();
            _notificationHandler.push(_controller.getLabel("Collided"), NotificationType.SeriousFail);
            handleScenarioCompletion();
        }
    }
    private void handleRecommendedBoundsExit() {
        if (!_scenarioController.HasFinished) {
            _scenarioController.handleRecommendedBoundsExit();
            _notificationHandler.push(_controller.getLabel("LeftRecommendedBounds"), NotificationType.SeriousFail);
            handleScenarioCompletion();
        }
    }
    private void handleRecommendedBoundsWarningExit() {
        if (!_scenarioController.HasFinished) {
            _notificationHandler.push(_controller.getLabel("WarningRecommendedBounds"), NotificationType.Warning);
            // Started by name so StopCoroutine("animateWarning") can stop it; name-based stops do
            // not affect coroutines started from an IEnumerator.
            StartCoroutine("animateWarning");
        }
    }
    private void handleRecommendedBoundsWarningEnter() {
        if (!_scenarioController.HasFinished) {
            StopCoroutine("animateWarning");
            _warningPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Has no HasFinished guard of its own: every caller here checks it first, except the ending
    /// collider, which calls this directly.
    /// </summary>
    void handleScenarioCompletion() {
        StopCoroutine("animateWarning");
        _warningPanel.SetActive(false);
        GetComponent<AudioSource>().Play();
        _yachtAudio.volume = 0.005f;
        StartCoroutine(smoothPanelTransition(_resultsPanel, 0f, 1f, 0.1f));
        StartCoroutine(waitASec(1f));

        Result result = _scenarioController.handleScenarioCompletion();
        ContentHandler resultPanelContent = _resultsPanel.GetComponent<ContentHandler>();
        // Order matters: IsOutOfTime goes before the failure flags so a failure hides the
        // out-of-time row, BadMans before Warnings because that setter reads the bad-maneuver
        // list, and fillData last because it reads all of them.
        resultPanelContent.HasFinished = result.HasFinished;
        resultPanelContent.IsOutOfTime = result.IsOutOfTime;
        resultPanelContent.HasCollided = result.HasCollided;
        resultPanelContent.HasManeuveredBad = result.HasManeuveredBad;
        resultPanelContent.HasLeftRecommendedBounds = result.HasLeftRecommendedBounds;
        resultPanelContent.BadMans = result.BadManMessages;
        resultPanelContent.Warnings = result.WarningMessages;
        resultPanelContent.fillData();
    }

    public void handleScenarioOutOfTime() {
        if (!_scenarioController.HasFinished) {
            _scenarioController.handleOutOfTime();
            handleScenarioCompletion();
        }
    }
    IEnumerator waitASec(float time) {
        yield return new WaitForSecondsRealtime(time);
        // One real second after completion, every camera in the scene stops rendering.
        foreach (Camera camera in FindObjectsOfType<Camera>())
            camera.enabled = false;
    }

    IEnumerator smoothPanelTransition(GameObject panel, float initAlpha, float finalAlpha, float pace) {
        CanvasGroup cg = panel.GetComponent<CanvasGroup>();
        cg.alpha = initAlpha;
        panel.SetActive(true);
        // Turns pace into a signed step: 0 to 1 with 0.1 gives +0.1 per step and 1 to 0 gives
        // -0.1, about ten steps either way.
        pace /= (finalAlpha - initAlpha);
        while (cg.alpha != finalAlpha) {
            cg.alpha += pace;
            yield return new WaitForSecondsRealtime(0.001f);
        }
        // Only a fade that ends at zero deactivates the panel, as cancelExit does for the exit
        // dialog.
        if (cg.alpha == 0f)
            panel.SetActive(false);
    }

    /// <summary>
    /// Blinks the warning panel without end, from 0 to 1 and back in 0.01 steps with one step per
    /// yield; only StopCoroutine("animateWarning") stops it.
    /// </summary>
    IEnumerator animateWarning() {
        _warningPanel.SetActive(true);
        CanvasGroup cg = _warningPanel.GetComponent<CanvasGroup>();
        while (true) {
            for (float f = 0f; f < 1f; f += 0.01f) {
                cg.alpha = f;
                yield return new WaitForSeconds(0.001f);
            }
            for (float f = 1f; f >= 0f; f -= 0.01f) {
                cg.alpha = f;
                yield return new WaitForSeconds(0.001f);
            }
        }
    }
    
}
