/*
 * Fills a first-run intro panel with the current scenario's name and description. Pressing its
 * button starts the scenario and plays the fade and panel close animations. Once both animations
 * have run, the panel is hidden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class InitPanelHandlerFirstTime : MonoBehaviour {

    [SerializeField]
    private TextMeshProUGUI _headerText;
    [SerializeField]
    private TextMeshProUGUI _initText;
    [SerializeField]
    private Button _initButton;
    [SerializeField]
    private Animator _animPanel;
    private Animator _animAlpha;

    void Start()
    {
        _headerText.text = GameManager.Instance.CurrentScenario.Name;
        _initText.text = GameManager.Instance.CurrentScenario.Desc;
        _initButton.onClick.AddListener(() => { init(); });
        _animAlpha = GetComponent<Animator>();
    }

    private void init() {
        StartCoroutine(closePanel());
        // The scenario starts at once; only hiding the panel waits for the animations.
        ScenarioFirstTimeView.Instance.initScenario();
    }

    private IEnumerator closePanel() {
        _animAlpha.SetBool("AlphaDisappear", true);
        _animPanel.SetBool("PanelDisappear", true);

        float timeToWait;

        // Waits for the longer of the two current animator states, so panel 0.5 s and fade 0.3 s
        // give 0.5 s. Realtime is used so a zero timeScale does not stall the close.
        if (_animPanel.GetCurrentAnimatorStateInfo(0).length > _animAlpha.GetCurrentAnimatorStateInfo(0).length)
            timeToWait = _animPanel.GetCurrentAnimatorStateInfo(0).length;
        else
            timeToWait = _animAlpha.GetCurrentAnimatorStateInfo(0).length;

        yield return new WaitForSecondsRealtime(timeToWait);

        gameObject.SetActive(false);
    }
}
