/*
 * Turns a camera around its vertical axis from horizontal single-finger drags each time rotate is
 * called. A drag switches off the camera controller's auto-follow, and a quick double tap switches
 * it back on.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
    private Vector3 firstpoint;
    private Vector3 secondpoint;
    private float xAngle;
    private float yAngle;
    private float xAngTemp;
    private float yAngTemp;

    private double _timerClick;

    [SerializeField]
    private Transform _tfCamera;
    private CameraController _camController;

    private float _clickThreshold = 0.35f; 

	// Use this for initialization
	void Start () {
        this._camController = this._tfCamera.GetComponent<CameraController>();
        xAngle = 0;
        // yAngle is still 0 here, so the camera starts at rotation (0, 0, 0).
        this._tfCamera.rotation = Quaternion.Euler(yAngle, xAngle, 0);
	}

    void OnMouseDown()
    {
        Debug.Log("TOCANDO");
    }

    void OnMouseDrag()
    {
        Debug.Log("TOCANDO");
    }

    public void rotate()
    {
        Debug.Log("TOCANDO");
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                firstpoint = Input.GetTouch(0).position;
                xAngTemp = _tfCamera.eulerAngles.y;
            }
            // A touch in its Began phase fails this test and falls to the double-tap check in the
            // else branch.
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                _camController.AutoFollowRotation = false;
                secondpoint = Input.GetTouch(0).position;
                // A drag across the full screen width turns 180 degrees: on a 1080-pixel screen,
                // moving 540 pixels right adds 90 to the yaw the touch began with.
                xAngle = xAngTemp + (secondpoint.x - firstpoint.x) * 180 / Screen.width;
                _tfCamera.rotation = Quaternion.Euler(_tfCamera.eulerAngles.x, xAngle, 0);
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // Two touches that begin within 0.35 s act as a double tap and turn auto-follow
                // back on.
                if (Time.time - _timerClick <= _clickThreshold)
                {
                    _camController.AutoFollowRotation = true;
                }

                _timerClick = Time.time;
            }
        }
    }
}
