/*
 * Main menu screen that passes button presses to MainMenuController and toggles the configuration
 * and info panels. It also sets the logo sprite for the current language and, once per run, shows
 * the splash and any pending ad; both one-shot flags live on the persistent GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuView : View
{
    [SerializeField]
    GameObject confPanel;
    [SerializeField]
    GameObject mainScreen;
    [SerializeField]
    GameObject infoPanel;
    [SerializeField]
    GameObject splashPanel;

    [SerializeField]
    Sprite logoES;
    [SerializeField]
    Sprite logoEN;

    MainMenuController _mainMenuController;
    bool splashActivated;

    /// <summary>
    /// All panels are switched on before base.Start because label replacement and GameObject.Find
    /// only see active objects. The configuration and info panels are hidden again further down.
    /// </summary>
    protected override void Start()
    {
        splashPanel.SetActive(true);
        mainScreen.SetActive(true);
        infoPanel.SetActive(true);
        base.Start();
        _mainMenuController = (MainMenuController)_controller;
        setLogo("LogoImage");

        splashActivated = false;

        Splash s = splashPanel.GetComponent<Splash>();
        if (s != null)
        {
            splashActivated = true;
            // The splash shows only while ShowSplash is true, and clearing the flag keeps later
            // returns to this scene from replaying it.
            s.gameObject.SetActive(GameManager.Instance.ShowSplash);
            if (s.gameObject.activeSelf)
            {
                GameManager.Instance.ShowSplash = false;
                setLogo("Logo");
                s.Init();
            }
        }

        confPanel.SetActive(false);
        infoPanel.SetActive(false);


        if (GameManager.Instance.showAd)
        {
            Debug.Log("MainMenu muestra Ad");
            AdsHandler.instance.ShowVideo();
            GameManager.Instance.showAd = false;
        }
    }

    /// <summary>
    /// Replaces the base behaviour: Escape quits the application instead of going back to the main
    /// menu.
    /// </summary>
    protected override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void goToContent()
    {
        GameManager.Instance.playTap();
        _mainMenuController.goToContent();
    }

    public void goToEvaluation()
    {
        GameManager.Instance.playTap();
        _mainMenuController.goToEvaluation();
    }

    public void goToScenario()
    {
        GameManager.Instance.playTap();
        _mainMenuController.goToScenario();
    }

    public void openConfigurationPanel()
    {
        confPanel.SetActive(true);
    }

    public void closeConfigurationPanel()
    {
        confPanel.SetActive(false);
    }

    public void setInfoPanelStatus(bool value)
    {
        mainScreen.SetActive(!value);
        infoPanel.SetActive(value);
        if (value)
            setLogo("LogoImage");
    }

    /// <summary>
    /// The named object must be active, or Find returns null. Languages other than Español and
    /// English leave the sprite unchanged.
    /// </summary>
    protected void setLogo(string logoName)
    {
        Image logoElement = GameObject.Find(logoName).GetComponent<Image>();
        switch (GameManager.Instance.UserSettings.Language)
        {
            case (Languages.Español):
                logoElement.sprite = logoES;
                break;
            case (Languages.English):
                logoElement.sprite = logoEN;
                break;
        }
    }
}
