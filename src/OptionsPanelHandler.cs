/*
 * Closes the options panel. Its close button tells ScenarioView the options panel is hidden, then
 * sets the fade and panel disappear flags. The object is deactivated after the longer of the two
 * animators' current state lengths, measured in real time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OptionsPanelHandler : MonoBehaviour {
    [SerializeField]
    private Button _closeButton;

    [SerializeField]
    private Animator _animPanel;
    private Animator _animAlpha;

    void Start() {
        _closeButton.onClick.AddListener(delegate { close(); });
        _animAlpha = GetComponent<Animator>();
    }

    void close() {
        ScenarioView.Instance.showOptionsPanel(false);
        StartCoroutine(closePanel());
    }

    IEnumerator closePanel() {
        _animAlpha.SetBool("AlphaDisappear", true);
        _animPanel.SetBool("PanelDisappear", true);

        float timeToWait = (_animPanel.GetCurrentAnimatorStateInfo(0).length > _animAlpha.GetCurrentAnimatorStateInfo(0).length) ? _animPanel.GetCurrentAnimatorStateInfo(0).length : _animAlpha.GetCurrentAnimatorStateInfo(0).length;
        yield return new WaitForSecondsRealtime(timeToWait);

        gameObject.SetActive(false);
    }
}
