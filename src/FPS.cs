/*
 * Averages frame time every frame and writes the resulting frame rate to the TextMeshPro label on
 * this object once per real-time second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class FPS : MonoBehaviour {
    private float deltaTime;
    private float fps;
    private TextMeshProUGUI text;

    // Use this for initialization
    void Start () {
        text = GetComponent<TextMeshProUGUI>();
        StartCoroutine("show");
    }
	
	// Update is called once per frame
	void Update () {
        // Moves a tenth of the way toward the latest frame time, so steady 0.02 s frames settle at
        // 50 fps.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        fps = 1.0f / deltaTime;
    }

    private IEnumerator show() {
        while (true) {
            text.text = fps.ToString();
            yield return new WaitForSecondsRealtime(1f);
        }
    }
}
