/*
 * Lets other code set the message text, swap the character's expression sprite and show or hide
 * the whole message object.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CyvinorMessagesHandler : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI _text;
    [SerializeField]
    private Image _cyvinorExpression;

    public void setText(string message) {
        _text.text = message;
    }
    public void setCyvinor(Sprite sprite) {
        _cyvinorExpression.sprite = sprite;
    }
    public void show(bool value) {
        gameObject.SetActive(value);
    }
}
