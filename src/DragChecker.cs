/*
 * Turns horizontal drags into yaw for the scene's CameraController camera and uses quick repeated
 * presses to hand rotation back to the controller's automatic follow. Each drag is measured from
 * the yaw at drag start, and every drag move switches automatic follow off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragChecker : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler
{
    Vector3 firstpoint;
    Vector3 secondpoint;

    public void OnBeginDrag(PointerEventData eventData)
    {
        firstpoint = eventData.position;
        xAngTemp = _tfCamera.eulerAngles.y;
        if (Time.time - _timerClick <= _clickThreshold)
            _camController.AutoFollowRotation = true;
        _timerClick = Time.time;
    }

    public void OnDrag(PointerEventData eventData)
    {
        _camController.AutoFollowRotation = false;
        secondpoint = eventData.position;
        // The full screen width maps to 180 degrees: on a 1080-pixel screen, a 540-pixel drag to
        // the right adds 90 to the starting yaw, and pitch is kept.
        xAngle = xAngTemp + (secondpoint.x - firstpoint.x) * 180 / Screen.width;
        _tfCamera.rotation = Quaternion.Euler(_tfCamera.eulerAngles.x, xAngle, 0.0f);
}

    public void OnEndDrag(PointerEventData eventData)
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Two presses within 0.35 seconds of each other turn automatic follow back on.
        if (Time.time - _timerClick <= _clickThreshold)
            _camController.AutoFollowRotation = true;
        _timerClick = Time.time;
    }

    float xAngle = 0.0f;
    float yAngle = 0.0f;
    float xAngTemp = 0.0f;
    float yAngTemp = 0.0f;
    double _timerClick;
    Transform _tfCamera;
    CameraController _camController;

    float _clickThreshold = 0.35f;
    /// <summary>
    /// Needs a CameraController in the scene; resets the camera to zero pitch and yaw.
    /// </summary>
    void Start()
    {
        _camController = FindObjectOfType<CameraController>();
        _tfCamera = _camController.gameObject.GetComponent<Transform>();
        xAngle = 0.0f;
        _tfCamera.rotation = Quaternion.Euler(yAngle, xAngle, 0.0f);
    }
}
