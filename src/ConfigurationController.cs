using UnityEngine;

public class ConfigurationController : Controller
{
    /// <summary>
    /// reset marks a language change, which needs the labels reloaded; changed marks that anything
    /// needs persisting.
    /// </summary>
    bool reset = false;
    bool changed = false;

    /// <summary>
    /// Guarda el estado actual de la configuración en la DB
    /// </summary>
    public void saveValues()
    {
        // si cambio realizó el update
        if (changed)
        {
            System.Collections.Generic.List<Parameter> parameters = new System.Collections.Generic.List<Parameter>();
            Parameter value = new Parameter("IDLANGUAGE", ((int)GameManager.Instance.UserSettings.Language).ToString());
            parameters.Add(value);
            value = new Parameter("IDQUALITY", ((int)GameManager.Instance.UserSettings.Quality.Setting).ToString());
            parameters.Add(value);

            if (!GameDBM.Instance.executeModificationQuery("QueryUpdateConfSettings", parameters))
            {
                Debug.LogError("Fallo update de UserSettings");
            }

            // si cambió el leguaje solo actualizo lo que hace falta
            if (reset)
            {
                GameManager.Instance.loadLabels();
                reset = false;
                changed = false;
                goToMainMenu();
            }
        }
    }

    /// <summary>
    /// Establece la calidad de la aplicación
    /// </summary>
    /// <param name="value"></param>
    public bool setQuality(int value)
    {
        QualitySetting newQuality = (QualitySetting)value;
        Quality currentQuality = GameManager.Instance.UserSettings.Quality;

        if (currentQuality.Setting != newQuality)
        {
            currentQuality.setQuality(newQuality);
            changed = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Establece el lenguaje de la aplicación
    /// </summary>
    /// <param name="value"></param>
    public bool setLanguage(int value)
    {
        Languages newLanguage = (Languages)value;

        if (GameManager.Instance.UserSettings.Language != newLanguage)
        {
            GameManager.Instance.UserSettings.Language = newLanguage;
            reset = true;
            changed = true;
            return true;
        }
        return false;
    }
}
