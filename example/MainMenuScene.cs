/*
 * Builds the main menu scene. A GameManager object holds the bundled database version and the ads
 * handler, and a single canvas holds the MainMenuView. Each menu button is bound by method name to
 * that view, or to the ConfigurationView for the configuration panel, and some bindings pass a
 * number or a flag along. The configuration view receives its button images, its selector and its
 * two colours only after those buttons exist. The main view receives the four screens and the two
 * logos last, once every panel has been created.
 */
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class SceneBuilders
{
    /// <summary>The main menu: GameManager with its tap sound and ads, the menu canvas with its
    /// main screen, info panel, configuration panel and splash.</summary>
    static void MainMenu()
    {
        GameObject manager = Obj("GameManager", null, typeof(AudioSource));
        // The version the GameManager checks against comes from one constant in Program, the
        // database version shipped with the program.
        Set(manager.AddComponent<GameManager>(), "versionToCheck", Program.BundledDatabaseVersion);
        manager.AddComponent<AdsHandler>();

        GameObject canvas = UI("Canvas", null, typeof(CanvasScaler), typeof(MainMenuController));
        var view = canvas.AddComponent<MainMenuView>();

        GameObject main = UI("MainScreen", canvas.transform);
        Text(main.transform, "Title", "MenuTitle");
        Image(main.transform, "LogoImage");
        Button(main.transform, "LessonsButton", "MenuLessons", view, "goToContent");
        Button(main.transform, "QuizButton", "MenuQuiz", view, "goToEvaluation");
        Button(main.transform, "ScenariosButton", "MenuScenarios", view, "goToScenario");
        Button(main.transform, "SettingsButton", "MenuSettings", view, "openConfigurationPanel");
        // Info opens the panel by passing true; the info panel's close button calls the same
        // method with false.
        Button(main.transform, "InfoButton", "MenuInfo", view, "setInfoPanelStatus", true);

        GameObject info = UI("InfoPanel", canvas.transform);
        Text(info.transform, "Title", "InfoTitle");
        Image(info.transform, "LogoImage");
        Text(info.transform, "Text", "InfoText");
        UI("Version", info.transform, typeof(TMPro.TextMeshProUGUI), typeof(VersionGetter));
        Button(info.transform, "CloseButton", "Close", view, "setInfoPanelStatus", false);

        var (conf, confPanel) = FadingPanel("ConfigurationPanel", canvas.transform, typeof(ConfigurationController));
        var confView = conf.AddComponent<ConfigurationView>();
        Transform c = confPanel.transform;
        Text(c, "Title", "ConfTitle");
        Text(c, "QualityLabel", "ConfQuality");
        // Quality levels go to setQuality as 1 for low, 2 for medium and 3 for high; languages
        // below go to setLanguage as 1 for English and 2 for Spanish.
        Button low = Button(c, "LowButton", "QualityLow", confView, "setQuality", 1);
        Button medium = Button(c, "MediumButton", "QualityMedium", confView, "setQuality", 2);
        Button high = Button(c, "HighButton", "QualityHigh", confView, "setQuality", 3);
        Text(c, "LanguageLabel", "ConfLanguage");
        Button english = Button(c, "EnglishButton", "LanguageEnglish", confView, "setLanguage", 1);
        Button spanish = Button(c, "SpanishButton", "LanguageSpanish", confView, "setLanguage", 2);
        // The two language buttons sit side by side, 300 units apart (x -150 and 150) and 100
        // units below the panel's centre.
        english.transform.localPosition = new Vector3(-150, -100, 0);
        spanish.transform.localPosition = new Vector3(150, -100, 0);
        Image selector = Image(c, "LanguageSelector");
        Button(c, "SaveButton", "Save", confView, "saveAndExit");
        // The view receives the buttons' Image components rather than the buttons, so it can tint
        // them with the selected and unselected colours set below.
        Set(confView, "_btnLQ", low.image);
        Set(confView, "_btnMQ", medium.image);
        Set(confView, "_btnHQ", high.image);
        Set(confView, "_btnEN", english.image);
        Set(confView, "_btnES", spanish.image);
        Set(confView, "_imgLanSelector", selector);
        Set(confView, "_selectedColor", new Color32(255, 204, 0, 255));
        Set(confView, "_unselectedColor", new Color32(255, 255, 255, 255));
        Set(confView, "_panelAnim", confPanel);
        // The panel is deactivated only after it is filled in, so the scene opens on the main
        // screen; the view receives this root object below.
        conf.SetActive(false);

        GameObject splash = UI("SplashPanel", canvas.transform, typeof(Splash));
        Animator(splash, "Splash", 1.5f, "Hide");
        Image(splash.transform, "Logo");

        // These references are set last because every panel they point to is only created above.
        Set(view, "confPanel", conf);
        Set(view, "mainScreen", main);
        Set(view, "infoPanel", info);
        Set(view, "splashPanel", splash);
        // The view holds one logo sprite per language, LogoES and LogoEN.
        Set(view, "logoES", Sprite("LogoES"));
        Set(view, "logoEN", Sprite("LogoEN"));
    }
}
