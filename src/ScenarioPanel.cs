/*
 * Drives one entry in the scenario list. It waits until the view assigns its Scenario, adds a
 * click listener only for ids below 3, and sets the result icon from the stored result. Selecting
 * the entry first notifies the view through updateDelegate, which clears any previous selection,
 * then recolors this entry.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScenarioPanel : MonoBehaviour {
    [SerializeField]
    private TextMeshProUGUI _name;
    [SerializeField]
    private Image _resImage;
    [SerializeField]
    private Sprite _completed;
    [SerializeField]
    private Sprite _completedWithWarnings;

    [SerializeField]
    private Color _selectedColor;
    [SerializeField]
    private Color _unselectedColor;

    [SerializeField]
    private GameObject _lockPanel;

    private Image _panelColor;
    private Button _button;
    private bool _selected;

    private Scenario _scenario;

    public delegate void UpdateSelection(ScenarioPanel panel);
    public UpdateSelection updateDelegate;

    public GameObject lockPanel
    {
        get
        {
            return _lockPanel;
        }
    }

    public bool Selected
    {
        get
        {
            return _selected;
        }

        set
        {
            _selected = value;
        }
    }

    public Scenario Scenario
    {
        get
        {
            return _scenario;
        }

        set
        {
            _scenario = value;
        }
    }

    private IEnumerator Start() {
        _button = GetComponent<Button>();
        _panelColor = GetComponent<Image>();

        // Start runs as a coroutine and polls once per frame, because the view sets Scenario only
        // after instantiating the prefab.
        while (_scenario == null) { yield return null; }

        if (_scenario.Id < 3) {
            _button.onClick.AddListener(delegate { select(true); });
        }

        switch (_scenario.Result)
        {
            case ScenarioResult.Good:
                _resImage.sprite = _completed;
                break;
            case ScenarioResult.Warnings:
                _resImage.sprite = _completedWithWarnings;
                break;
            case ScenarioResult.Bad:
                // Bad and any other result hide the icon; only Good and Warnings show one.
                _resImage.gameObject.SetActive(false);
                break;
            default:
                _resImage.gameObject.SetActive(false);
                break;
        }
        _resImage.preserveAspect = true;
    }
	
	public void setName(string name) {
		this._name.text = name;
	}

	public void select(bool value) {
		if(value) {
            // updateDelegate must be assigned before this call. The view's handler unselects the
            // previous entry first, so this one ends up the only one selected.
            updateDelegate(this);
			this._panelColor.color = _selectedColor;
			this._selected = true;
		} else {
			this._panelColor.color = _unselectedColor;
			this._selected = false;
		}
	}
}
