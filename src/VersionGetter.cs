/*
 * Shows the application version with a v prefix, for example v1.2.
 */
using TMPro;
using UnityEngine;

public class VersionGetter : MonoBehaviour {

	void Start() {
		GetComponent<TextMeshProUGUI>().text = "v" + Application.version;
	}
}
