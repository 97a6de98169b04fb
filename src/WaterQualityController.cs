/*
 * Applies the user's water quality to the Water component on this object at start. Low uses simple
 * mode with texture size 8, medium uses reflective mode and high uses refractive mode, both with
 * 512. Half a second later it clears both the reflection and refraction layer masks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Water;

public class WaterQualityController : MonoBehaviour {
    private Water _water;

    public Water Water
    {
        get
        {
            return this._water;
        }

        set
        {
            this._water = value;
        }
    }

    // Use this for initialization
    void Start () {
        Water = GetComponent<Water>();
        setQuality(GameManager.Instance.UserSettings.Quality.WaterQuality);
    }

    private void setQuality(WaterQuality quality)
    {
        switch (quality)
        {
            case WaterQuality.Low:
                Water.waterMode = Water.WaterMode.Simple;
                Water.textureSize = 8;
                break;
            case WaterQuality.Medium:
                Water.waterMode = Water.WaterMode.Reflective;
                Water.textureSize = 512;
                break;
            case WaterQuality.High:
                Water.waterMode = Water.WaterMode.Refractive;
                Water.textureSize = 512;
                break;

            default:
                // Any other quality value leaves the component's mode and texture size as they
                // were.
                break;
        }

        StartCoroutine(waitASec(0.5f));
    }

    IEnumerator waitASec(float time)
    {
        yield return new WaitForSeconds(time);
        // A mask of 0 selects no layers.
        Water.refractLayers = 0;
        Water.reflectLayers = 0;
    }
}
