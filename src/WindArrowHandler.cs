/*
 * Points a UI arrow along the scenario's wind direction relative to the player's boat, adding the
 * boat's yaw every frame. It hides itself when the wind angle is outside 0 to 360, such as the
 * loader's 999.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WindArrowHandler : MonoBehaviour {
    [SerializeField]
    private RectTransform _arrow;

    private Transform _tfShip;

    private float initRotation;

	// Use this for initialization
	void Start () {
        _tfShip = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();

        int windAngle = GameManager.Instance.CurrentScenario.WindAngle;

        if (windAngle >= 0 && windAngle <= 360)
        {
            _arrow.eulerAngles = new Vector3(0, 0, windAngle);
            initRotation = _arrow.eulerAngles.z;
            StartCoroutine(rotate());
        }
        else
        {
            gameObject.SetActive(false);
        }
	}

    private IEnumerator rotate()
    {
        while (true)
        {
            // Wind 90 and a boat yaw of 30 give an arrow angle of 120.
            _arrow.eulerAngles = new Vector3(0, 0, initRotation + _tfShip.eulerAngles.y);
            yield return null;
        }
    }
}
