/*
 * Abstract base for scene controllers that routes scene changes, the tap sound and label lookups
 * through the GameManager singleton.
 */
using UnityEngine;

public abstract class Controller : MonoBehaviour {
    protected virtual void Awake() {
    }




    public void changeScene(Scenes scene) {
		GameManager.Instance.changeScene(scene.ToString());
	}

	public virtual void goToMainMenu() {
		GameManager.Instance.playTap();
		changeScene(Scenes.MainMenu);
	}

    public string getLabel(string name) {
        string label = string.Empty;
        // TryGetValue must assign its out argument, so the empty initial value never survives; a
        // missing name returns whatever the lookup assigns on failure.
        GameManager.Instance.Labels.TryGetValue(name, out label);

        return label;
    }
}
