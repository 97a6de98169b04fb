/*
 * Shows the current scenario's name and description on an intro panel. Pressing its button starts
 * the scenario through ScenarioView, fades the panel out, and deactivates it once both close
 * animations have had time to play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InitPanelHandler : MonoBehaviour {
    [SerializeField]
    private TextMeshProUGUI _headerText;
    [SerializeField]
    private TextMeshProUGUI _initText;

    [SerializeField]
    private Button _initButton;

    [SerializeField]
    private Animator _animPanel;
    private Animator _animAlpha;

    void Start() {
        _headerText.text = GameManager.Instance.CurrentScenario.Name;
        _initText.text = GameManager.Instance.CurrentScenario.Desc;

        _initButton.onClick.AddListener(delegate { init(); });

        _animAlpha = GetComponent<Animator>();
    }

    void init()
    {
        // StartCoroutine runs closePanel up to its first yield right away, so both disappear flags
        // are set before initScenario is called.
        StartCoroutine(closePanel());
        ScenarioView.Instance.initScenario();
    }

    IEnumerator closePanel()
    {
        _animAlpha.SetBool("AlphaDisappear", true);
        _animPanel.SetBool("PanelDisappear", true);
        
        // Waits for the longer of the two animators' current state lengths: 0.5 s and 0.8 s give a
        // 0.8 s wait.
        float timeToWait = (_animPanel.GetCurrentAnimatorStateInfo(0).length > _animAlpha.GetCurrentAnimatorStateInfo(0).length) ? _animPanel.GetCurrentAnimatorStateInfo(0).length : _animAlpha.GetCurrentAnimatorStateInfo(0).length;
        yield return new WaitForSecondsRealtime(timeToWait);

        gameObject.SetActive(false);
    }
}
