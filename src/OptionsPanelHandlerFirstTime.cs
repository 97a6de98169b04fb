/*
 * Its close button tells ScenarioFirstTimeView to hide the options panel. It then plays the fade
 * and panel animations and deactivates this object after the longer one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class OptionsPanelHandlerFirstTime : MonoBehaviour
{

    [SerializeField]
    private Button _closeButton;
    [SerializeField]
    private Animator _animPanel;
    private Animator _animAlpha;

    void Start()
    {
        _closeButton.onClick.AddListener(() => { close(); });
        _animAlpha = GetComponent<Animator>();
    }

    private void close()
    {
        ScenarioFirstTimeView.Instance.showOptionsPanel(false);
        StartCoroutine(closePanel());
    }

    private IEnumerator closePanel()
    {
        _animAlpha.SetBool("AlphaDisappear", true);
        _animPanel.SetBool("PanelDisappear", true);

        float timeToWait;

        // Uses the longer current state length, counted in unscaled time.
        if (_animPanel.GetCurrentAnimatorStateInfo(0).length > _animAlpha.GetCurrentAnimatorStateInfo(0).length)
            timeToWait = _animPanel.GetCurrentAnimatorStateInfo(0).length;
        else
            timeToWait = _animAlpha.GetCurrentAnimatorStateInfo(0).length;

        yield return new WaitForSecondsRealtime(timeToWait);

        gameObject.SetActive(false);
    }
}
