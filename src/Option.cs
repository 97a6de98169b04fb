/*
 * Marks an answer button as selected and repaints it every frame: selected shows selectedColor
 * with black text, otherwise unselectedColor with white text.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class Option : MonoBehaviour {

    public Color selectedColor;
	public Color unselectedColor;

	private bool _selected;

	public bool selected{
		get { return _selected;}
		set { _selected = value;}
	}

	public int optionIndex;

	private void Update(){
		GetComponent<Button>().image.color = selected ? selectedColor : unselectedColor;
		GetComponentInChildren<TextMeshProUGUI>().color = selected ? Color.black : Color.white;
	}
	
}
