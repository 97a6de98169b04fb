/*
 * Fills a question panel with text and a sprite loaded by name from Resources/EvaluationResources;
 * an unknown name sets the sprite to null.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GraphicTextQuestion : MonoBehaviour {

	[SerializeField]
	private GameObject questionText;

	[SerializeField]
	private GameObject image;

	public void setPanel(string txt, string imageName){
		questionText.GetComponent<TextMeshProUGUI>().text = txt;
		image.GetComponent<Image>().sprite = (Sprite) Resources.Load("EvaluationResources/"+ imageName, typeof(Sprite));
	}
	
}
