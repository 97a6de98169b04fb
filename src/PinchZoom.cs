using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PinchZoom : MonoBehaviour {

	//How sensitive the mouse drag to screen turn is
	private const float pinchTurnRatio = Mathf.PI / 2;
	//How much it must drag before we rotate
	private const float minTurnAngle = 0;

	private const float minPinchDistance = 0;

	//this is how much you have to move the pan, in relation to the move of your fingers. 
	//1 will pan by 1 pixel for every pixel your fingers move
	private const float panRatio = 1f;
	//this is the min distance that touch points must move before we pan
	private const float minPanDistance = 0f;

	private float pinchDistanceDelta;
	private float pinchDistance;

    public LessonController lessonController;

    [SerializeField]
	private float pinchRatio = 0.0075f;

	void LateUpdate () {
		pinchDistance = pinchDistanceDelta = 0;

		// The scroll view is off while two fingers are down so dragging does not fight the pinch.
		// With three or more touches neither branch runs, and the scroll view keeps whatever state
		// it last had.
		if(Input.touchCount == 2)
		{
			lessonController.scrollRectLesson.enabled = false;
            Touch t0 = Input.touches[0];
			Touch t1 = Input.touches[1];

			if(t0.phase == TouchPhase.Moved || t1.phase == TouchPhase.Moved){
				pinchDistance = Vector2.Distance (t0.position, t1.position);
				// Rebuilds last frame's finger positions from deltaPosition to get the previous
				// spread.
				float prevPinchDistance = Vector2.Distance (t0.position - t0.deltaPosition, t1.position - t1.deltaPosition);
				pinchDistanceDelta = pinchDistance - prevPinchDistance;

				if(Mathf.Abs(pinchDistanceDelta) > minPinchDistance)
				{
					// Converts pixels to scale: fingers moving 40 px further apart add 40 × 0.0075
					// = 0.3 to the scale.
					pinchDistanceDelta *= pinchRatio;
					lessonController.zoom(pinchDistanceDelta);
				}
				else{
                    pinchDistance = pinchDistanceDelta = 0;
                }
			}
		}
		
        if(Input.touchCount < 2)
        {
            lessonController.scrollRectLesson.enabled = true;
		}        
	}
}
