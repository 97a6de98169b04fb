/*
 * Settings panel that passes quality and language button presses to the ConfigurationController on
 * the same object. It recolours or moves the selection markers from
 * GameManager.Instance.UserSettings, and on exit saves and fades itself out. Start must run after
 * the base View has cached the controller, because both the cast and the first marker refresh
 * depend on it. Markers are redrawn only when the controller reports that a value actually
 * changed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ConfigurationView : View
{
    [SerializeField]
    Image _btnHQ;
    [SerializeField]
    Image _btnMQ;
    [SerializeField]
    Image _btnLQ;

    [SerializeField]
    Image _btnEN;
    [SerializeField]
    Image _btnES;
    [SerializeField]
    Image _imgLanSelector;
    [SerializeField]
    Color32 _selectedColor;
    [SerializeField]
    Color32 _unselectedColor;

    [SerializeField]
    Animator _panelAnim;
    Animator _alphaAnim;

    ConfigurationController _confController;

    protected override void Start()
    {
        base.Start();
        _alphaAnim = GetComponent<Animator>();
        _confController = (ConfigurationController)_controller;
        loadValues();
    }

    /// <summary>
    /// The controller casts value to QualitySetting and returns false when that level is already
    /// selected, so pressing the current button plays no tap and redraws nothing.
    /// </summary>
    public void setQuality(int value)
    {
        if (_confController.setQuality(value))
        {
            GameManager.Instance.playTap();
            updateQualityButtons();
        }
    }

    public void setLanguage(int value)
    {
        if (_confController.setLanguage(value))
        {
            GameManager.Instance.playTap();
            updateLanguageButtons();
        }
    }

    /// <summary>
    /// The panel closes whether or not the save query succeeded, since saveValues only logs a
    /// failure; after a language change, saveValues also sends the controller back to the main
    /// menu.
    /// </summary>
    public void saveAndExit()
    {
        _confController.saveValues();
        StartCoroutine(closePanel());
    }

    /// <summary>
    /// Starts both fade-out animations and waits the longer of the two animators' current state
    /// lengths in unscaled time, then deactivates the panel. For example, a 0.5 s panel and a 0.3 s
    /// alpha give a 0.5 s wait.
    /// </summary>
    IEnumerator closePanel()
    {
        _alphaAnim.SetBool("AlphaDisappear", true);
        _panelAnim.SetBool("PanelDisappear", true);
        float timeToWait = _panelAnim.GetCurrentAnimatorStateInfo(0).length > _alphaAnim.GetCurrentAnimatorStateInfo(0).length
            ? _panelAnim.GetCurrentAnimatorStateInfo(0).length
            : _alphaAnim.GetCurrentAnimatorStateInfo(0).length;
        yield return new WaitForSecondsRealtime(timeToWait);
        gameObject.SetActive(false);
    }

    void loadValues()
    {
        updateQualityButtons();
        updateLanguageButtons();
    }

    /// <summary>
    /// Highlights the one button that matches the stored quality; None leaves all three unselected.
    /// </summary>
    void updateQualityButtons()
    {
        switch (GameManager.Instance.UserSettings.Quality.Setting)
        {
            case QualitySetting.None:
                _btnLQ.color = _unselectedColor;
                _btnMQ.color = _unselectedColor;
                _btnHQ.color = _unselectedColor;
                break;
            case QualitySetting.Low:
                _btnLQ.color = _selectedColor;
                _btnMQ.color = _unselectedColor;
                _btnHQ.color = _unselectedColor;
                break;
            case QualitySetting.Medium:
                _btnLQ.color = _unselectedColor;
                _btnMQ.color = _selectedColor;
                _btnHQ.color = _unselectedColor;
                break;
            case QualitySetting.High:
                _btnLQ.color = _unselectedColor;
                _btnMQ.color = _unselectedColor;
                _btnHQ.color = _selectedColor;
                break;
        }
    }

    /// <summary>
    /// Moves the selector image onto the chosen language's button; any other value leaves the
    /// selector where it was.
    /// </summary>
    void updateLanguageButtons()
    {
        switch (GameManager.Instance.UserSettings.Language)
        {
            case Languages.English:
                _imgLanSelector.GetComponent<RectTransform>().position = _btnEN.GetComponent<RectTransform>().position;
                break;
            case Languages.Español:
                _imgLanSelector.GetComponent<RectTransform>().position = _btnES.GetComponent<RectTransform>().position;
                break;
        }
    }
}
