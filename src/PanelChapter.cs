/*
 * Inspector-assigned references to a chapter card's title, description, enter and index buttons,
 * index text and lock overlay.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PanelChapter : MonoBehaviour
{
    public TextMeshProUGUI chapterTitle;
    public TextMeshProUGUI description;
    public Button enterButton;
    public Button indexButton;
    public TextMeshProUGUI indexText;
    public GameObject lockPanel;
}
