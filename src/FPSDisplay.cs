/*
 * In debug builds, smooths frame time the same way and shows the frame rate on this object's
 * TextMeshPro label once per second; in other builds the component disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class FPSDisplay : MonoBehaviour {
    private float _deltaTime = 0.0f;
    TextMeshProUGUI _text;
    float _msec;
    float _fps;

    private void Start()
    {
        _text = GetComponent<TextMeshProUGUI>();

        if (Debug.isDebugBuild)
        {
            StartCoroutine(updateFPS());
        }
        else
        {
            this.enabled = false;
        }
    }

    void Update()
    {
        _deltaTime += (Time.deltaTime - _deltaTime) * 0.1f;

        _msec = _deltaTime * 1000.0f;
        _fps = 1.0f / _deltaTime;
    }

    private IEnumerator updateFPS()
    {
        while (true)
        {
            // Only argument 1, the frame rate, is formatted, with no decimal digits.
            _text.text = string.Format("{1:0.}", _msec, _fps);
            yield return new WaitForSeconds(1f);
        }
    }
}
