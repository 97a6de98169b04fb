/*
 * Presents the first-time tutorial: on Start it pauses time through the controller and shows the
 * init panel, and initScenario then walks the player through the controller's steps with a single
 * Next button. The button first calls nextStep, which frames UI elements with a shared outline
 * rect. When the 2D steps run out, the button is rewired to nextStep3D, which enables 3D outlines
 * and can fly the tutorial camera to a pose, and the last call finishes the scenario. The
 * tutorial's timed waits use real time because the scene runs at a time scale of zero.
 */
using MXM;
using cakeslice;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using Outline = cakeslice.Outline;

public class ScenarioFirstTimeView : View {
    [SerializeField]
    GameObject _initPanel;
    [SerializeField]
    GameObject _warningPanel;
    [SerializeField]
    GameObject _optionsPanel;
    [SerializeField]
    GameObject _confirmExitPanel;
    [SerializeField]
    GameObject _visualHelps;

    [SerializeField]
    NotificationHandler _notificationHandler;
    [SerializeField]
    CyvinorMessagesHandler _cyvinorMessageHandler;

    [SerializeField]
    List<RectTransform> _objectsToOutline;
    [SerializeField]
    List<Outline> _3dOutlines;
    [SerializeField]
    RectTransform _rtOutline;
    [SerializeField]
    Camera _cameraTutorial;
    [SerializeField]
    Button _nextStep;
    [SerializeField]
    GameObject _skyBall;

    AudioSource _yachtAudio;

    ScenarioFirstTimeController _scenarioController;

    List<Outline> _3dOutlinesAux = new List<Outline>();

    private static ScenarioFirstTimeView _instance;

    protected override void Start() {
        // Switching these objects on once runs Awake on their components before they are hidden
        // again below.
        _initPanel.SetActive(true);
        _warningPanel.SetActive(true);
        _optionsPanel.SetActive(true);
        _confirmExitPanel.SetActive(true);
        _cyvinorMessageHandler.gameObject.SetActive(true);
        base.Start();
        // The base controller must be a ScenarioFirstTimeController; any other type makes this
        // cast throw.
        _scenarioController = (ScenarioFirstTimeController)_controller;

        _initPanel.SetActive(false);
        _warningPanel.SetActive(false);
        _confirmExitPanel.SetActive(false);
        _optionsPanel.SetActive(false);
        _cyvinorMessageHandler.gameObject.SetActive(false);

        // A time scale of 0 freezes the scene from the start, which is why the tutorial's waits
        // use real time.
        _scenarioController.slowDown();

        _initPanel.SetActive(true);

        // Finds the single Player left active after the controller's Awake removed the others.
        _yachtAudio = GameObject.FindGameObjectWithTag("Player").GetComponent<AudioSource>();

        _nextStep.onClick.AddListener(() => nextStep());
    }

    public void initScenario() {
        _notificationHandler.push(_scenarioController.getLabel("ConfusingManeuver"), NotificationType.Warning, false);

        _scenarioController.initScenario();
        // The first step's text is set right away, while the message box appears 0.75 real seconds
        // later.
        StartCoroutine(waitASecCyvinor());
        nextStep();
    }

    IEnumerator waitASecCyvinor() {
        yield return new WaitForSecondsRealtime(0.75f);
        _cyvinorMessageHandler.show(true);
    }

    public void nextStep() {
        Step step = _scenarioController.nextStep();
        if (step != null) {
            if (step.ObjToOutline != null) {
                var target = step.ObjToOutline;

                // Every outlined target except HandPress gets the shared frame.
                if (target.gameObject.name != "HandPress") {
                    _rtOutline.gameObject.SetActive(true);
                    // Moved under the target's parent with the target's anchors and zero offsets,
                    // so the frame fills the target's anchor box.
                    _rtOutline.SetParent(target.parent);
                    _rtOutline.anchorMin = target.anchorMin;
                    _rtOutline.anchorMax = target.anchorMax;
                    _rtOutline.anchoredPosition = Vector2.zero;
                    _rtOutline.offsetMin = Vector2.zero;
                    _rtOutline.offsetMax = Vector2.zero;
                } else {
                    _rtOutline.gameObject.SetActive(false);
                    // HandPress is shown instead of framed, for four real seconds with Next
                    // blocked.
                    target.gameObject.SetActive(true);
                    StartCoroutine(waitASec(target.gameObject));
                }
            }

            _cyvinorMessageHandler.setText(step.Text);
        } else {
            // All 2D steps are done: hide the frame, clear notifications, rewire Next to the 3D
            // sequence, then show the first 3D step.
            _rtOutline.gameObject.SetActive(false);
            _notificationHandler.clear();
            // Removing the old listener stops Next from also calling nextStep, which would return
            // null again and re-enter this branch.
            _nextStep.onClick.RemoveAllListeners();
            _nextStep.onClick.AddListener(() => nextStep3D());
            nextStep3D();
        }
    }

    IEnumerator waitASec(GameObject go) {
        _nextStep.interactable = false;
        yield return new WaitForSecondsRealtime(4f);
        go.SetActive(false);
        _nextStep.interactable = true;
    }

    public void nextStep3D() {
        // Outlines from the previous step are switched off first; the list is replaced only when
        // the new step brings its own, so a text-only step leaves nothing lit.
        foreach (var item in _3dOutlinesAux) {
            item.enabled = false;
        }
        Step3D step3D = _scenarioController.nextStep3D();
        if (step3D != null) {
            if (step3D.Outlines != null) {
                _3dOutlinesAux.Clear();
                foreach (var item in step3D.Outlines) {
                    _3dOutlinesAux.Add(item);
                    item.enabled = true;
                }
            }

            _cyvinorMessageHandler.setText(step3D.Text);
            _cyvinorMessageHandler.show(true);
            // A zero vector means no camera move, so a pose with either part at zero is skipped.
            if (step3D.CameraPos != Vector3.zero && step3D.CameraRot != Vector3.zero) {
                Transform tf = _cameraTutorial.gameObject.GetComponent<Transform>();
                StartCoroutine(changeCameraPos(tf, step3D.CameraPos, step3D.CameraRot));
            }
        } else {
            finishScenario();
        }
    }

    IEnumerator changeCameraPos(Transform tf, Vector3 targetPos, Vector3 targetRot) {
        // Next stays disabled until the camera arrives, so steps cannot overlap a move.
        _nextStep.interactable = false;

        // The start pose is captured once, so the interpolation runs from a fixed origin rather
        // than from the moving camera.
        Vector3 originPos = tf.position;
        Quaternion originRot = tf.rotation;

        Quaternion targetRotQ = Quaternion.Euler(targetRot.x, targetRot.y, targetRot.z);

        float timeStartedLerping = Time.realtimeSinceStartup;
        while (tf.position != targetPos && tf.rotation != targetRotQ) {
            float timeSinceStarted = Time.realtimeSinceStartup - timeStartedLerping;
            // t grows by 0.75 per real second, so the move takes about 1.33 s. Lerp clamps t at 1.
            tf.position = Vector3.Lerp(originPos, targetPos, timeSinceStarted * 0.75f);
            tf.rotation = Quaternion.Lerp(originRot, targetRotQ, timeSinceStarted * 0.75f);
            yield return new WaitForSecondsRealtime(0.01f);
        }
        // The loop ends once either one counts as equal, so the camera is put on the target.
        tf.position = targetPos;
        tf.rotation = targetRotQ;

        _nextStep.interactable = true;
        // After a move, the outline effect is switched on and the sky ball is hidden.
        _cameraTutorial.gameObject.GetComponent<OutlineEffect>().enabled = true;
        _skyBall.SetActive(false);
    }


    public void addTimeLeft(int value) {
        _scenarioController.Timer.SecondsLeft += value;
    }

    public void showOptionsPanel(bool value) {
        if (value) {
            _optionsPanel.SetActive(true);
        }

        // Opening the options turns the outline effect off; passing false turns it back on but
        // does not deactivate the panel.
        _cameraTutorial.gameObject.GetComponent<OutlineEffect>().enabled = !value;
    }

    public static ScenarioFirstTimeView Instance {
        get {
            // Found by search on first use and then cached; the controller's createSteps reaches
            // the outline lists through it.
            if (_instance == null) {
                _instance = FindObjectOfType<ScenarioFirstTimeView>();
            }
            return _instance;
        }
    }

    public List<RectTransform> ObjectsToOutline {
        get { return _objectsToOutline; }
        set { _objectsToOutline = value; }
    }

    public List<Outline> Outlines3D {
        get { return _3dOutlines; }
        set { _3dOutlines = value; }
    }

    public void playAgain() {
        _scenarioController.playAgain();
    }

    public void switchToPracticeMode() {
        // The mode is stored in GameManager before the scene is reloaded.
        GameManager.Instance.CurrentScenarioMode = ScenarioMode.Practice;
        playAgain();
    }

    public void askConfirmation() {
        StartCoroutine(smoothPanelTransition(_confirmExitPanel, 0f, 1f, 0.1f));
    }

    public void finishScenario() {
        _scenarioController.finishScenario();
    }

    public void cancelExit() {
        StartCoroutine(smoothPanelTransition(_confirmExitPanel, 1f, 0f, 0.1f));
    }

    void setVisualHelpStatus(ScenarioMode scenarioMode) {
        GameObject[] visualHelps = GameObject.FindGameObjectsWithTag("VisualHelp");
        foreach (var item in visualHelps) {
            // Visual helps stay active only in training mode.
            item.SetActive(scenarioMode == ScenarioMode.Training);
        }
    }


    IEnumerator waitASec(float time) {
        yield return new WaitForSecondsRealtime(time);
        // After the delay, every camera found is disabled.
        Camera[] cameras = FindObjectsOfType<Camera>();
        foreach (var item in cameras) {
            item.enabled = false;
        }
    }

    IEnumerator smoothPanelTransition(GameObject panel, float initAlpha, float finalAlpha, float pace) {
        CanvasGroup cg = panel.GetComponent<CanvasGroup>();
        cg.alpha = initAlpha;
        panel.SetActive(true);
        // Turns the per-tick amount into a signed increment: 0.1 over 0 to 1 gives +0.1, and over
        // 1 to 0 gives -0.1, so a fade takes ten ticks either way.
        pace = pace / (finalAlpha - initAlpha);

        // The loop ends only when alpha equals the target exactly.
        while (cg.alpha != finalAlpha) {
            cg.alpha += pace;
            yield return new WaitForSecondsRealtime(0.001f);
        }

        // A fade that ends at zero also deactivates the panel.
        if (cg.alpha == 0f) {
            panel.SetActive(false);
        }
    }

    /// <summary>
    /// Pulses the warning panel without end: alpha rises in 0.01 steps to just under 1, falls back
    /// to about 0, and repeats, with each step waiting at least one frame.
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
