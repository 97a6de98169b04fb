/*
 * Turns an on-screen wheel by pointer drag and limits its total rotation to plus or minus maxSteer
 * degrees. The rotation is reported to the delegate as a level from −1 to 1 with the sign
 * inverted. A second click within _clickThreshold seconds of the previous recorded click spins the
 * wheel back to centre. A direction arrow turns in proportion to the wheel and reaches
 * maxStickSteer degrees at full lock.
 */
using UnityEngine;

namespace Simulation
{
	public class ShipWheelController : MonoBehaviour
	{
		public delegate void DLGNotifyValue(float value);
		public DLGNotifyValue notifyDLG;
		public GameObject directionArrow;

		public float speed				= -1f;
		public float maxSteer			= 345f;
		public float maxStickSteer		= 40f;
		private float _clickThreshold			= 0.35f;
		
		private Transform _tf;
		private Transform _tfArrow;
		private float _startAngle;
		private float _currentRotation;
		private float _arrowKeyRotation;
		public bool isResponding		= true;
		private double _timerClick;
		
		public void Start()
		{
			_tf = GetComponent<Transform>();
			_tfArrow = directionArrow.GetComponent<Transform>();
			_currentRotation = 0;
			_arrowKeyRotation = maxSteer * 0.005f;
		}

		private void OnMouseDown()
		{
            
            if ((Time.time - _timerClick) <= _clickThreshold)
            {
                // Rotating by the negative of the current rotation brings the total back to 0, and
                // rotate then reports level 0.
                rotate(-_currentRotation);
            }
            else
            {
				_timerClick = Time.time;
				// Records the pointer's starting angle around the wheel's position, which drags
				// then compare against.
				Vector3 diff = Input.mousePosition - _tf.position;
				_startAngle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            }
		}

		private void OnMouseDrag()
		{
			Vector3 difference = Input.mousePosition - _tf.position;
			float currentAngle = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
			// speed multiplies the angle change, so −1 reverses its sign.
			float rotation = (currentAngle - _startAngle) * speed;

			// Catches the atan2 wraparound at +/-180 degrees. Because speed is -1, a raw jump of
			// -350 becomes 350, and subtracting 360 gives -10; a raw 350 gives 10 the other way.
			if (Mathf.Abs(rotation) >= 100)
				rotation -= 360f * Mathf.Sign(rotation);

			rotate(rotation);
			// Storing the current angle makes each drag event apply only the change since the
			// previous event.
			_startAngle = currentAngle;
		}

		/// <summary>
		/// These public wrappers let other components trigger the same click and drag handling.
		/// </summary>
		public void mouseDown()
		{
			OnMouseDown();
		}

		public void mouseDrag()
		{
			OnMouseDrag();
		}

	    public void reset()
	    {
		    _currentRotation = 0;
		    // Zeroes only the Z angle of the wheel and the arrow, keeping X and Y, and sends no
		    // notification.
		    _tf.rotation = Quaternion.Euler(_tf.rotation.eulerAngles.x, _tf.rotation.eulerAngles.y, _currentRotation);
		    _tfArrow.rotation = Quaternion.Euler(_tfArrow.rotation.eulerAngles.x, _tfArrow.rotation.eulerAngles.y, _currentRotation);
	    }

		public void rotate(float value)
		{
			// A step that would pass the limit is dropped entirely rather than clamped, so at 340
			// a step of +10 is ignored. The current level is still reported either way.
			if (Mathf.Abs(_currentRotation + value) <= maxSteer)
			{
				_currentRotation += value;
				_tf.Rotate(Vector3.forward * value);
                if (directionArrow != null)
				{
					// At full lock of 345 degrees the arrow has turned 40 degrees in total.
					float arrowRotation = ((value / maxSteer) * maxStickSteer);
                    directionArrow.transform.Rotate(Vector3.forward * arrowRotation * speed);

                }
					
			}
            if (notifyDLG != null && isResponding)
            {
                float newLevel = _currentRotation / maxSteer;
                notifyDLG.Invoke(-newLevel);
            }
		}
	}
}
