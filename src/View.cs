/*
 * Base for screens. Awake caches the Controller on the same object, and Start translates every
 * active TextMeshPro text in the scene by using its current text as a label key. Escape sends the
 * controller to the main menu.
 */
using TMPro;
using UnityEngine;

public abstract class View: MonoBehaviour
{
    protected Controller _controller;

    protected virtual void Awake()
    {
        _controller = GetComponent<Controller>();
    }

    protected virtual void Start()
    {
        replaceLabels();
    }

    protected virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            _controller.goToMainMenu();
        }
    }

    protected void replaceLabel(TextMeshProUGUI txt)
    {
        string label= _controller.getLabel(txt.text);
        if (label != null)
        {
            txt.text = label;
            // Turns literal backslash-n sequences in the label into line breaks.
            txt.text = txt.text.Replace("\\n", "\n");
        }else
            Debug.Log("======================== " + txt.gameObject.name + "LABEL NULO ===================== ");
    }

    void replaceLabels()
    {
        TextMeshProUGUI[] labels = FindObjectsOfType<TextMeshProUGUI>();

        foreach (TextMeshProUGUI txt in labels)
        {
            replaceLabel(txt);
        }
    }
}
