/*
 * Question panel that sets its text component to the given string.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TextQuestion : MonoBehaviour {

	[SerializeField]
	private GameObject questionText;

	public void setPanel(string txt){
		questionText.GetComponent<TextMeshProUGUI>().text = txt;
	}
	
}
