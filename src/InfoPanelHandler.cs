/*
 * Fills the info panel with the current scenario's name and rule explanation and closes it with an
 * animation. Closing sets two animator flags and deactivates the object after the longer of the
 * two current state lengths.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InfoPanelHandler : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI _headerText;
    [SerializeField]
    private TextMeshProUGUI _infoText;
    [SerializeField]
    private Button _closeButton;
    [SerializeField]
    private Animator _animatorPanel;

    private Animator _animAlpha;

    void Start()
    {
        _headerText.text = GameManager.Instance.CurrentScenario.Name;
        _infoText.text = GameManager.Instance.CurrentScenario.RuleExplanation;
        _closeButton.onClick.AddListener(() => {
            close();
        });
        _animAlpha = GetComponent<Animator>();
    }

    void close()
    {
        StartCoroutine(closePanel());
    }

    IEnumerator closePanel()
    {
        _animAlpha.SetBool("AlphaDisappear", true);
        _animatorPanel.SetBool("PanelDisappear", true);
        float timeToWait = _animatorPanel.GetCurrentAnimatorStateInfo(0).length > _animAlpha.GetCurrentAnimatorStateInfo(0).length ? _animatorPanel.GetCurrentAnimatorStateInfo(0).length : _animAlpha.GetCurrentAnimatorStateInfo(0).length;
        // Waits in real time, so Time.timeScale neither stretches nor stalls the close.
        yield return new WaitForSecondsRealtime(timeToWait);
        gameObject.SetActive(false);
    }
}
