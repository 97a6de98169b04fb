/*
 * Builds the scenario selection scene on one canvas with a ScenarioSelectionController and a view.
 * The filter screen's buttons open the list with 0, 1 or 2 for all, sail or motor. The list screen
 * has Training (0), Practice (1) and Back buttons, and a hidden loading panel sits alongside. The
 * ScenarioItem template is built without a parent and turned into a prefab; it carries a
 * ScenarioPanel with its name text, result image, completion sprites and colours, plus a Lock
 * button that opens a full-version panel through LockedItem. The view receives the screens, the
 * content transform, the prefab and the two mode buttons last.
 */
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class SceneBuilders
{
    /// <summary>The scenario selection: the filter screen, the list screen (its Content gets one
    /// ScenarioItem copy per scenario; the item's Lock opens the full-version panel) with Training
    /// and Practice, and the loading panel.</summary>
    static void ScenarioSelection()
    {
        GameObject canvas = UI("Canvas", null, typeof(CanvasScaler), typeof(ScenarioSelectionController));
        var view = canvas.AddComponent<ScenarioSelectionView>();
        Text(canvas.transform, "Title", "SelectionTitle");

        GameObject filters = UI("FiltersPanel", canvas.transform);
        Button(filters.transform, "AllButton", "FilterAll", view, "goToScenariosList", 0);
        Button(filters.transform, "SailButton", "FilterSail", view, "goToScenariosList", 1);
        Button(filters.transform, "MotorButton", "FilterMotor", view, "goToScenariosList", 2);
        Button(filters.transform, "BackButton", "Back", view, "goToMainMenu");

        GameObject list = UI("ScenariosPanel", canvas.transform);
        GameObject content = UI("Content", list.transform);
        Button training = Button(list.transform, "TrainingButton", "Training", view, "loadScenario", 0);
        Button practice = Button(list.transform, "PracticeButton", "Practice", view, "loadScenario", 1);
        Button(list.transform, "BackButton", "Back", view, "goToFiltersScreen");

        GameObject loading = UI("LoadingPanel", canvas.transform);
        Text(loading.transform, "Text", "Loading");
        // The loading panel starts hidden.
        loading.SetActive(false);

        // The item is built with no parent and used only through the prefab taken from it below.
        GameObject item = UI("ScenarioItem", null, typeof(Image), typeof(Button));
        var panel = item.AddComponent<ScenarioPanel>();
        Set(panel, "_name", Text(item.transform, "Name", ""));
        Set(panel, "_resImage", Image(item.transform, "Result"));
        Set(panel, "_completed", Sprite("CompletedGood"));
        Set(panel, "_completedWithWarnings", Sprite("CompletedWarnings"));
        Set(panel, "_selectedColor", (Color)new Color32(255, 204, 0, 255));
        Set(panel, "_unselectedColor", Color.white);
        // The lock button has no label key. Its image shows the Lock sprite, and its click calls
        // LockedItem.Click.
        Button lockButton = Button(item.transform, "Lock", null);
        lockButton.image.sprite = Sprite("Lock");
        var locked = lockButton.gameObject.AddComponent<LockedItem>();
        locked.fullVersionPanel = FullVersionPanel();
        lockButton.onClick.AddPersistentListener(locked, "Click");
        // The ScenarioPanel receives the lock's GameObject, not the Button.
        Set(panel, "_lockPanel", lockButton.gameObject);

        Set(view, "_filtersPanel", filters);
        Set(view, "_scenariosPanel", list);
        Set(view, "_content", content.transform);
        Set(view, "_scenarioItemPrefab", Prefab(item));
        Set(view, "_loadingPanel", loading);
        Set(view, "_trainingButton", training);
        Set(view, "_practiceButton", practice);
    }
}
