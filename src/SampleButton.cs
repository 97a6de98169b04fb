/*
 * Inspector-assigned references to a button and its text label.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SampleButton : MonoBehaviour
{
    public Button button;
    public TextMeshProUGUI nameLabel;
}
