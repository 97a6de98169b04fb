/*
 * Unity component holding inspector-assigned answer labels and buttons; fillText writes text into
 * the label at a given index, which must lie within the label list.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AnswerPanel : MonoBehaviour
{
    [SerializeField]
    private List<TextMeshProUGUI> _listAnswerTexts;
    [SerializeField]
    private List<Button> _listButtons;
    public List<Button> ListButtons { get => _listButtons; set => _listButtons = value; }

    public void fillText(string txt, int index)
    {
        _listAnswerTexts[index].text = txt;
    }
}
