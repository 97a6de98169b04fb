/*
 * Builds the end-of-scenario results panel. ScenarioView sets the outcome flags, then BadMans,
 * then Warnings, and finally calls fillData. Each flag setter immediately sets one summary row's
 * icon and localized label through setSummaryStatus. Each list setter adds one sub-message row per
 * entry. fillData then picks the header text, colors and character sprite from the stored state
 * and connects the four buttons to ScenarioView.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ContentHandler : MonoBehaviour
{
    /// <summary>
    /// Keys passed to GameManager.getLabel; the rows and header show the returned text, never these
    /// keys themselves.
    /// </summary>
    private const string _badManeuvered = "BadManeuvered";
    private const string _wellManeuvered = "WellManeuvered";
    private const string _collided = "Collided";
    private const string _notCollided = "NotCollided";
    private const string _leftRB = "LeftRecommendedBounds";
    private const string _notLeftRB = "NotLeftRecommendedBounds";
    private const string _outOfTime = "OutOfTime";
    private const string _noOutOfTime = "NoOutOfTime";
    private const string _goodResult = "GoodResult";
    private const string _regularResult = "RegularResult";
    private const string _badResult = "BadResult";

    /// <summary>
    /// Inspector references: the four summary rows, the container that receives per-message rows,
    /// status icons, row prefabs, header, buttons, character sprites and colors.
    /// </summary>
    [SerializeField]
    private Image _panel;
    [SerializeField]
    private GameObject _hasCollidedGO;
    [SerializeField]
    private GameObject _hasManeuveredBadGO;
    [SerializeField]
    private GameObject _hasLeftRecommendedBoundsGO;
    [SerializeField]
    private GameObject _isOutOfTimeGO;
    [SerializeField]
    private GameObject _panelSubMessages;
    [SerializeField]
    private Sprite _correctIcon;
    [SerializeField]
    private Sprite _warningIcon;
    [SerializeField]
    private Sprite _seriousFailIcon;
    [SerializeField]
    private GameObject _summaryPrefab;
    [SerializeField]
    private GameObject _summarySubMessagePrefab;
    [SerializeField]
    private TextMeshProUGUI _headerMessage;
    [SerializeField]
    private Button _moreAboutButton;
    [SerializeField]
    private Button _endButton;
    [SerializeField]
    private Button _playAgainButton;
    [SerializeField]
    private Button _switchToPracticeModeButton;
    [SerializeField]
    private Sprite _cyvinorGood;
    [SerializeField]
    private Sprite _cyvinorRegular;
    [SerializeField]
    private Sprite _cyvinorBad;
    [SerializeField]
    private Image _cyvinor;
    [SerializeField]
    private Color _goodPanelColor;
    [SerializeField]
    private Color _wrongPanelColor;
    [SerializeField]
    private Color _goodTitleColor;
    [SerializeField]
    private Color _wrongTitleColor;

    /// <summary>
    /// Outcome state copied in by ScenarioView; updateTitle uses the four failure flags and
    /// Warnings to choose the header.
    /// </summary>
    private bool _hasCollided;
    private bool _hasManeuveredBad;
    private bool _hasLeftRecommendedBounds;
    private bool _isOutOfTime;
    private bool _hasFinished;
    private List<string> _warnings;
    private List<string> _badMans;

    /// <summary>
    /// Must run after every outcome property is set, because updateTitle reads them; each call adds
    /// one more listener to every button.
    /// </summary>
    public void fillData() {
        updateTitle();
        _moreAboutButton.onClick.AddListener(() => {
            showExplanation();
        });
        _endButton.onClick.AddListener(() => {
            ScenarioView.Instance.finishScenario();
        });
        _playAgainButton.onClick.AddListener(() => {
            ScenarioView.Instance.playAgain();
        });
        _switchToPracticeModeButton.onClick.AddListener(() => {
            ScenarioView.Instance.switchToPracticeMode();
        });
    }
    

    public bool HasCollided {
        get => _hasCollided; 
        set {
            _hasCollided = value;
            // A failure hides the out-of-time row. ScenarioView sets IsOutOfTime before this flag,
            // so the hide wins. Setting false does not show the row again.
            if (_hasCollided) {
                setSummaryStatus(_hasCollidedGO, Status.Bad, GameManager.Instance.getLabel(_collided));
                _isOutOfTimeGO.SetActive(false);
            }   
            else {
                setSummaryStatus(_hasCollidedGO, Status.Good, GameManager.Instance.getLabel(_notCollided));
            }
        }
    }
    /// <summary>
    /// Follows the same pattern as HasCollided for the maneuver row; the Warnings setter can later
    /// change this row's icon to a warning.
    /// </summary>
    public bool HasManeuveredBad {
        get => _hasManeuveredBad; set {
            _hasManeuveredBad = value;
            if (_hasManeuveredBad) {
                setSummaryStatus(_hasManeuveredBadGO, Status.Bad, GameManager.Instance.getLabel(_badManeuvered));
                _isOutOfTimeGO.SetActive(false);
            }
            else {
                setSummaryStatus(_hasManeuveredBadGO, Status.Good, GameManager.Instance.getLabel(_wellManeuvered));
            }
        }
    }
    public bool HasLeftRecommendedBounds {
        get => _hasLeftRecommendedBounds; set {
            _hasLeftRecommendedBounds = value;
            if (_hasLeftRecommendedBounds) {
                setSummaryStatus(_hasLeftRecommendedBoundsGO, Status.Bad, GameManager.Instance.getLabel(_leftRB));
                _isOutOfTimeGO.SetActive(false);
            }   
            else {
                setSummaryStatus(_hasLeftRecommendedBoundsGO, Status.Good, GameManager.Instance.getLabel(_notLeftRB));
            }
        }
    }
    /// <summary>
    /// Unlike the other flags, setting this never hides another row.
    /// </summary>
    public bool IsOutOfTime {
        get => _isOutOfTime; 
        set {
            _isOutOfTime = value;
            if (_isOutOfTime) {
                setSummaryStatus(_isOutOfTimeGO, Status.Bad, GameManager.Instance.getLabel(_outOfTime));
            }
            else {
                setSummaryStatus(_isOutOfTimeGO, Status.Good, GameManager.Instance.getLabel(_noOutOfTime));
            }
        }
    }
    public bool HasFinished { get => _hasFinished; set => _hasFinished = value; }
    /// <summary>
    /// BadMans must be set first, since this reads _badMans.Count. An empty list adds no rows and
    /// leaves the padding alone.
    /// </summary>
    public List<string> Warnings {
        get => _warnings;
        set {
            _warnings = value;
            if (_warnings.Count > 0) {
                VerticalLayoutGroup panelMessageLayout = _panelSubMessages.GetComponent<VerticalLayoutGroup>();
                // RectOffset takes left, right, top, bottom, giving padding 100, 0, 20, 20; the
                // top check skips this when BadMans already applied it.
                if(panelMessageLayout.padding.top != 20)
                    panelMessageLayout.padding = new RectOffset(100, 0, 20, 20);
                // With warnings but no serious maneuvers, the maneuver row shows the warning icon
                // while keeping the bad-maneuver label.
                if (_badMans.Count == 0) {
                    setSummaryStatus(_hasManeuveredBadGO, Status.Warning, GameManager.Instance.getLabel(_badManeuvered));
                }
                RectTransform panelSubMessagesRectTransform = _panelSubMessages.GetComponent<RectTransform>();
                // Adds one row per key; for example, two warning keys produce two children named
                // "Warning" with the warning icon. Scale is reset to one after parenting.
                foreach (string warning in _warnings) {
                    GameObject newSummary = Instantiate(_summarySubMessagePrefab, panelSubMessagesRectTransform);
                    newSummary.name = "Warning";
                    newSummary.GetComponent<RectTransform>().localScale = Vector3.one;
                    newSummary.GetComponentInChildren<Image>().sprite = _warningIcon;
                    newSummary.GetComponentInChildren<TextMeshProUGUI>().text = GameManager.Instance.getLabel(warning);
                }
            }
        }
    }
    public List<string> BadMans {
        get => _badMans; set {
            _badMans = value;
            if (_badMans.Count > 0) {
                VerticalLayoutGroup panelMessageLayout = _panelSubMessages.GetComponent<VerticalLayoutGroup>();
                if (panelMessageLayout.padding.top != 20)
                    panelMessageLayout.padding = new RectOffset(100,0,20,20);
                
                // Any serious maneuver marks the row Bad, whatever HasManeuveredBad was set to
                // just before.
                setSummaryStatus(_hasManeuveredBadGO, Status.Bad, GameManager.Instance.getLabel(_badManeuvered));
                RectTransform panelSubMessagesRectTransform = _panelSubMessages.GetComponent<RectTransform>();
                foreach (string badMan in _badMans) {
                    GameObject newSummary = Instantiate(_summarySubMessagePrefab, panelSubMessagesRectTransform);
                    newSummary.name = "BadMan";
                    newSummary.GetComponent<RectTransform>().localScale = Vector3.one;
                    newSummary.GetComponentInChildren<Image>().sprite = _seriousFailIcon;
                    newSummary.GetComponentInChildren<TextMeshProUGUI>().text = GameManager.Instance.getLabel(badMan);
                }
            }
        }
    }
    /// <summary>
    /// Takes the first Image and first TextMeshProUGUI found on the row or its children, inactive
    /// ones included, so the icon must precede any other Image in that hierarchy.
    /// </summary>
    private void setSummaryStatus(GameObject summary, Status status, string message) {
        Image keyObject = summary.GetComponentInChildren<Image>(true);
        keyObject.preserveAspect = true;
        TextMeshProUGUI messageObject = summary.GetComponentInChildren<TextMeshProUGUI>(true);
        switch (status) {
            case Status.Bad:
                keyObject.sprite = _seriousFailIcon;
                break;
            case Status.Warning:
                keyObject.sprite = _warningIcon;
                break;
            case Status.Good:
                keyObject.sprite = _correctIcon;
                break;
        }
        messageObject.text = message;
    }


    /// <summary>
    /// Chooses one of three outcomes: any failure flag gives the bad header; otherwise a non-empty
    /// Warnings gives the regular one; otherwise the good one. Warnings must not be null here.
    /// </summary>
    private void updateTitle() {
        _switchToPracticeModeButton.gameObject.SetActive(false);
        // Example: a run that is only out of time with no warnings lands here, because IsOutOfTime
        // counts in this check even though Result.Failed ignores it.
        if (HasCollided || HasManeuveredBad || HasLeftRecommendedBounds || IsOutOfTime) {
            _headerMessage.text = GameManager.Instance.getLabel(_badResult);
            _headerMessage.color = _wrongTitleColor;
            _panel.color = _wrongPanelColor;
            _cyvinor.sprite = _cyvinorBad;
        }
        else if (Warnings.Count > 0) {
            _headerMessage.text = GameManager.Instance.getLabel(_regularResult);
            _headerMessage.color = Color.white;
            // Fully transparent white, so the panel background disappears for the regular outcome.
            _panel.color = new Color(1f, 1f, 1f, 0f);
            _cyvinor.sprite = _cyvinorRegular;

        }
        else {
            _headerMessage.text = GameManager.Instance.getLabel(_goodResult);
            _headerMessage.color = _goodTitleColor;
            _panel.color = _goodPanelColor;
            _cyvinor.sprite = _cyvinorGood;
            // A clean run hides Play again. The practice-mode switch, hidden by the first line,
            // comes back only when the current mode is Free.
            _playAgainButton.gameObject.SetActive(false);
            if(GameManager.Instance.CurrentScenarioMode == ScenarioMode.Free)
                _switchToPracticeModeButton.gameObject.SetActive(true);
        }
        _cyvinor.preserveAspect = true;
    }
    private void showExplanation()
    {
        ScenarioView.Instance.showScenarioInfo(true);
    }
}
