/*
 * Runs the scenario selection screen. A filters panel picks a scenario type, the controller
 * reloads matching scenarios, and one ScenarioPanel is instantiated per scenario under the scroll
 * content. Panels report clicks back through updateSelection, which unselects the previously
 * selected panel and records the new one in CurrentSelected. The training and practice buttons are
 * interactable only while a selection exists. Loading stores the mode and scenario in GameManager
 * before asking the controller to change scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScenarioSelectionView : View {
    [SerializeField]
    private GameObject _filtersPanel;

    [SerializeField]
    private GameObject _scenariosPanel;
    [SerializeField]
    private RectTransform _content;
    [SerializeField]
    private GameObject _scenarioItemPrefab;

    [SerializeField]
    private GameObject _loadingPanel;

    [SerializeField]
    private Button _trainingButton;
    [SerializeField]
    private Button _practiceButton;

    private ScenarioPanel _currentSelected;
    public ScenarioPanel CurrentSelected
    {
        get
        {
            return _currentSelected;
        }

        // Setting null disables both buttons; assigning any panel enables them.
        set
        {
            _currentSelected = value;
            _trainingButton.interactable = value != null;
            _practiceButton.interactable = value != null;
        }
    }

    private ScenarioSelectionController _scenarioSelectionController;

    protected override void Start () {
        _filtersPanel.SetActive(true);
        _scenariosPanel.SetActive(true);

        _trainingButton.interactable = true;
        _practiceButton.interactable = true;

        // base.Start runs with both panels active and both buttons interactable. Afterwards the
        // buttons are disabled and the list panel is hidden, which leaves the filters panel
        // showing.
        base.Start();

        _trainingButton.interactable = false;
        _practiceButton.interactable = false;

        _scenariosPanel.SetActive(false);

        // The base class supplies _controller; this screen expects a ScenarioSelectionController,
        // and the cast throws otherwise.
        _scenarioSelectionController = (ScenarioSelectionController)_controller;

        // The flag is cleared after showing, so the video plays once each time the flag is set.
        if (GameManager.Instance.showAd)
        {
            Debug.Log("Scenario Selection muestra Ad");
            AdsHandler.instance.ShowVideo();
            GameManager.Instance.showAd = false;
        }

    }

    public void goToMainMenu() {
        _controller.goToMainMenu();
    }

    public void goToFiltersScreen() {
        CurrentSelected = null;
        _filtersPanel.SetActive(true);
        _scenariosPanel.SetActive(false);
    }

    public void goToScenariosList(int selection) {

        ScenarioType type = (ScenarioType)selection;
        _scenarioSelectionController.applyFilters(type);
        refreshScenarioList();

        _scenariosPanel.SetActive(true);
        _filtersPanel.SetActive(false);

        _trainingButton.interactable = false;
        _practiceButton.interactable = false;
    }

    public void loadScenario(int mode) {
        if (CurrentSelected != null) {
            _loadingPanel.SetActive(true);
            // GameManager is filled before the scene change so the next scene's panels, such as
            // InitPanelHandler, can read this scenario and mode.
            GameManager.Instance.CurrentScenarioMode = (ScenarioMode)mode;
            GameManager.Instance.CurrentScenario = CurrentSelected.Scenario;
            _scenarioSelectionController.loadScenario(CurrentSelected.Scenario.Resource);
        }
    }

    public void refreshScenarioList() {
        clearScenarioList();
        foreach (Scenario scenario in _scenarioSelectionController.ScenarioList) {
            GameObject go = Instantiate(_scenarioItemPrefab, _content);
            ScenarioPanel panel = go.GetComponent<ScenarioPanel>();
            go.GetComponent<RectTransform>().localScale = Vector3.one;

            // Ids below 3 get no lock overlay, matching the ids for which ScenarioPanel adds a
            // click listener.
            if (scenario.Id < 3) {
                panel.lockPanel.SetActive(false);
            }

            panel.updateDelegate = new ScenarioPanel.UpdateSelection(updateSelection);
            panel.setName(scenario.Name);
            // En vez de pasarle una y dos imagenes, paso el escenario y dependiendo del estado de este elige una u otra
            panel.Scenario = scenario;
        }
    }

    /// <summary>
    /// Called by a panel's select(true) before that panel recolors itself.
    /// </summary>
    void updateSelection(ScenarioPanel panel) {
        unselectPrevious();
        CurrentSelected = panel;
    }

    void unselectPrevious() {
        foreach (RectTransform rt in _content) {
            if (rt != _content) { // Se salta el content que esta vacío porque lo usamos como contenedor, solo estan los scenariopanel.
                ScenarioPanel panel = rt.GetComponent<ScenarioPanel>();
                if (panel.Selected) {
                    panel.select(false);
                    CurrentSelected = null;
                    break;
                }
            }
        }
    }

    void clearScenarioList() {
        foreach (RectTransform rt in _content) {
            if (rt != _content) {
                Destroy(rt.gameObject);
            }
        }
        // Resets the scroll content to its origin for the new list.
        _content.anchoredPosition = Vector2.zero;
    }
}
