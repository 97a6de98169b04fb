/*
 * Applies a quality level to Unity's QualitySettings and records the matching trail and water
 * levels for other code to read. On non-mobile platforms the constructor also switches to the last
 * entry of Screen.resolutions in full screen. It then applies the stored level, with None mapping
 * to High.
 */
using UnityEngine;

public class Quality{

    QualitySetting setting;
    Resolution resolution;
    TrailsQuality trailsQuality;
    WaterQuality waterQuality;

    public Quality(int qualitySetting)
    {
        if (!Application.isMobilePlatform)
        {
            Resolution resolution = Screen.resolutions[Screen.resolutions.Length-1];
            Screen.SetResolution(resolution.width, resolution.height, true);
        }

        QualitySetting qs = (QualitySetting)qualitySetting;
        if (qs == QualitySetting.None)
            setDefault();
        else
            setQuality(qs);
    }

    public QualitySetting Setting
    {
        get{ return setting; }

        set{ setting = value; }
    }

    public Resolution Resolution
    {
        get{ return resolution; }
       set{ resolution = value; }
    }

    public TrailsQuality TrailsQuality
    {
        get{ return trailsQuality; }
      set{ trailsQuality = value; }
    }

    public WaterQuality WaterQuality
    {
        get{ return waterQuality; }
       set{ waterQuality = value; }
    }

    /// <summary>
    /// Returns false without touching engine settings when the level is unchanged. A level with no
    /// case, such as None, only updates Setting.
    /// </summary>
    public bool setQuality(QualitySetting setting)
    {
       if (Setting != setting)
       {
            Setting = setting;

            switch (setting)
            {
                case QualitySetting.Low:
                    setLow();
                    break;
                case QualitySetting.Medium:
                    setMedium();
                    break;
                case QualitySetting.High:
                    setHigh();
                    break;
            }
            return true;
        }
       return false;
    }

    /// <summary>
    /// A stored None therefore starts on High.
    /// </summary>
    void setDefault()
    {
        setQuality(QualitySetting.High);
    }
    
    /// <summary>
    /// Low and Medium set the same engine values and differ only in the trail and water levels.
    /// </summary>
    void setLow()
    {
        QualitySettings.masterTextureLimit = 0;
        QualitySettings.antiAliasing = 0;
        QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;

        TrailsQuality = TrailsQuality.Low;
        WaterQuality = WaterQuality.Low;
    }

    void setMedium()
    {
        QualitySettings.masterTextureLimit = 0;
        QualitySettings.antiAliasing = 0;
        QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;

        TrailsQuality = TrailsQuality.Medium;
        WaterQuality = WaterQuality.Medium;
    }

    /// <summary>
    /// A masterTextureLimit of 0 keeps textures at full resolution; 2x antialiasing is used only
    /// off mobile.
    /// </summary>
    void setHigh()
    {
        QualitySettings.masterTextureLimit = 0;

        QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;

        TrailsQuality = TrailsQuality.High;
        WaterQuality = WaterQuality.High;

        if (!Application.isMobilePlatform)
            QualitySettings.antiAliasing = 2;
        else
            QualitySettings.antiAliasing = 0;

    }
}
