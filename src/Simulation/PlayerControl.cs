/*
 * Turns the player's throttle lever and steering wheel into boat motion. LeverController maps its
 * slider's 0..1 value to a level from -1 to 1 and passes it to a delegate. Navigation attaches
 * ChangeSpeed to that delegate and ChangeSteer to the wheel's delegate, which turns levels into
 * target speed and target steer. On each physics step, Navigation moves current speed and steer
 * toward those targets in fixed increments, moves and turns the boat, tilts the water trails,
 * changes trail mode by speed band and sets engine pitch. Touching an NPC or container stops the
 * boat; leaving it restores the saved targets unless new ones were set in the meantime.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// Reports the slider's position as a level: -1 with the slider at 0, 0 at the middle, and 1 at
    /// the top.
    /// </summary>
    public class LeverController: MonoBehaviour
    {
        public delegate void DLGNotifyValue(float value);
        public DLGNotifyValue notifyDLG;

        private UnityEngine.UI.Slider _backLever;
        private float _minRotation              = 0f;
        private float _maxRotation              = 1f;
        private float _leverLevel               = 0f;
        private float _levelOffset              = 0f;
        private float _rotationFromBase         = 0f;
        private float _totalRange               = 0f;
		private float _arrowLeverRotation		= 0f;
        [HideInInspector]
        private float initSpeed = 0.5f;

        /// <summary>
        /// Moves the slider to the given normalized value; the default 0.5 puts it at the middle,
        /// which is level 0.
        /// </summary>
        public float InitSpeed { 
            get
            {
                return initSpeed;
            } 
            set
            {
                initSpeed = value;
                _backLever.normalizedValue = initSpeed;
            }
        }

        /// <summary>
        /// The slider is fetched in Awake, so Navigation.Start can set InitSpeed before this
        /// component's Start runs.
        /// </summary>
        private void Awake()
        {            
            _backLever = GetComponent<UnityEngine.UI.Slider>();
        }

        void Start()
        {
            // With min 0 and max 1, the offset and the half-range are both 0.5.
            _levelOffset = (_maxRotation + _minRotation) / 2;
            _rotationFromBase = (_maxRotation - _minRotation) / 2;
            _totalRange = _maxRotation - _minRotation;
	        _arrowLeverRotation = _totalRange*0.01f;
            move();
        }

        public void move()
        {
            if (notifyDLG != null)
            {
                // A slider at 0.8 gives (0.8 − 0.5) / 0.5 = 0.6, and a slider at 0.2 gives −0.6.
                // No level is computed when no delegate is attached.
                _leverLevel = ((_backLever.normalizedValue - _levelOffset) / _rotationFromBase);
                notifyDLG.Invoke(_leverLevel);
            }
            
        }

        public void reset()
        {
            // Puts the slider back at the middle, which is level 0.
            _backLever.normalizedValue = 0.5f;
        }
    }

    public class Navigation : MonoBehaviour
    {
        public AudioSource yachtAudio;
        private LeverController lever;
        private ShipWheelController wheel;
        public Transform waterTrailsParent;
        public float yachtAudioMinPitch             = 0.4f;
        public float yachtAudioMaxPitch             = 1.2f;
        public float maxTrailRotation               = 10.0f;
        public float initSpeedFactor                = 0.5f;
        /// <summary>
        /// Speeds are in knots, and _mettersFactor converts them to metres per second when the boat
        /// moves.
        /// </summary>
        public float topForwardSpeed                = 25.0f;
        public float topReverseSpeed                = 6.0f;
        public float acceleration                   = 0.1f;
        public float steerFactor                    = 0.15f;
        public float topSteer                       = 25.0f;

        private float _mettersFactor                = 0.514444f;

        public float targetSpeed;
        public float currentSpeed;
        public float targetSteer;
        public float currentSteer;

        private Transform _tf;
        private Rigidbody _rb;

        /// <summary>
        /// Lower bounds for the trail bands, used by setSpeed.
        /// </summary>
        private Dictionary<System.Enum, float> dicSpeeds;
        private Velocity currentVelocity;
        private TrailsControllerPlayer _trailsController;
        private float _savedSpeed;
        private float _savedSteer;

        void Start ()
        {
            lever = FindObjectOfType<LeverController>();
            // Boats without a back lever hide it, so no speed delegate is attached and targetSpeed
            // is not set by a lever.
            if(!GameManager.Instance.CurrentScenario.Boat.BackLever)
                lever.gameObject.SetActive(false);
            else
            {
                lever.notifyDLG = new LeverController.DLGNotifyValue(ChangeSpeed);
                lever.InitSpeed = initSpeedFactor;
            }
            wheel = FindObjectOfType<ShipWheelController>();
            _tf = GetComponent<Transform>();
            _rb = gameObject.GetComponent<Rigidbody>();
            _trailsController = GetComponent<TrailsControllerPlayer>();
            wheel.notifyDLG = new ShipWheelController.DLGNotifyValue(ChangeSteer);
            dicSpeeds = new Dictionary<System.Enum, float>();
            // With topForwardSpeed 25 and topReverseSpeed 6 the values are Reverse −6, Stopped
            // 1.25, Slow 7.5, Fast 15 and Top 25.
            dicSpeeds.Add(Velocity.Reverse, -topReverseSpeed);
            dicSpeeds.Add(Velocity.Stopped, topForwardSpeed * 0.05f);
            dicSpeeds.Add(Velocity.Slow, topForwardSpeed * 0.3f);
            dicSpeeds.Add(Velocity.Fast, topForwardSpeed * 0.6f);
            dicSpeeds.Add(Velocity.Top, topForwardSpeed);
        }

		private void FixedUpdate()
        {
            // Speed changes by acceleration per physics step and snaps to the target within 0.1,
            // so it does not oscillate around the target. Steering works the same way, snapping
            // within half a steerFactor step.
            currentSpeed = currentSpeed > targetSpeed ? currentSpeed - acceleration : currentSpeed + acceleration ;
            // With acceleration 0.1, going from 0 to 12.5 takes 125 steps.
            if (Mathf.Abs(currentSpeed - targetSpeed) < 0.1f)
            {
                currentSpeed = targetSpeed;
            }
            // At 25 knots: 25 × 0.514444 × 0.02 ≈ 0.257 units per step.
            _tf.Translate(Vector3.forward * currentSpeed * _mettersFactor *  Time.fixedDeltaTime);
            if (_trailsController != null)
            {
                setSpeed(currentSpeed);
            }
            currentSteer = currentSteer > targetSteer ? currentSteer - steerFactor : currentSteer + steerFactor;
            if (Mathf.Abs(currentSteer - targetSteer) < steerFactor / 2)
            {
                currentSteer = targetSteer;
            }

            // Turn rate scales with the signed speed fraction, so a stopped boat does not turn and
            // a reversing boat turns the other way. A steer of 25 at half of top speed turns 12.5
            // degrees per second.
            Vector3 newSteer = Vector3.up * currentSteer * (currentSpeed / topForwardSpeed) * Time.fixedDeltaTime;
            _tf.Rotate(newSteer);
            // The trails tilt up to 5 degrees at full steer.
            waterTrailsParent.localRotation = Quaternion.Euler(new Vector3(0,(currentSteer / topSteer)*5,0));

            if (yachtAudio != null && yachtAudio.enabled)
            {
                float speedProgress = 0;
                // Reverse speed is measured against topReverseSpeed and then reduced to 70%, and
                // the pitch never drops below the minimum. For example, −3 of 6 gives 1.2 × 0.5 ×
                // 0.7 = 0.42.
                if (currentSpeed >= 0)
                    speedProgress = currentSpeed / topForwardSpeed;
                else
                    speedProgress = currentSpeed / topReverseSpeed;
                float speedRange = yachtAudioMaxPitch * Mathf.Abs(speedProgress);
                if (speedProgress < 0)
                    speedRange *= 0.7f;
                if (speedRange < yachtAudioMinPitch)
                    speedRange = yachtAudioMinPitch;
                yachtAudio.pitch = Navigation.Lerp(yachtAudio.pitch, speedRange, Time.deltaTime * 0.5f);
            }
        }

        private static float Lerp(float from, float to, float value)
        {
            if (value < 0.0f)
                return from;
            else if (value > 1.0f)
                return to;
            return (to - from) * value + from;
        }

        /// <summary>
        /// Rounds the speed, then switches the trail mode only when it enters a new band; each
        /// branch skips the band it is already in.
        /// </summary>
        void setSpeed(float currentSpeed)
        {
            // With the defaults, the bands are Reverse [−6, −1.25), Stopped [−1.25, 1.25), Slow
            // [1.25, 7.5), Fast [7.5, 15) and Top [15, 25]; a rounded speed of 3 is Slow.
            currentSpeed = Mathf.Round(currentSpeed);
            if (currentVelocity != Velocity.Reverse &&
                dicSpeeds[Velocity.Reverse] <= currentSpeed && currentSpeed < dicSpeeds[Velocity.Stopped] * -1)
            {
                currentVelocity = Velocity.Reverse;
                _trailsController.setTrailsBehaviour(currentVelocity);
            }


            else if (currentVelocity != Velocity.Stopped
                     && dicSpeeds[Velocity.Stopped]* -1 <= currentSpeed && currentSpeed < dicSpeeds[Velocity.Stopped])
            {
                currentVelocity = Velocity.Stopped;
                _trailsController.setTrailsBehaviour(currentVelocity);
            }
            else if (currentVelocity != Velocity.Slow
                     && dicSpeeds[Velocity.Stopped] <= currentSpeed && currentSpeed < dicSpeeds[Velocity.Slow])
            {
                currentVelocity = Velocity.Slow;
                _trailsController.setTrailsBehaviour(currentVelocity);
            }
            else if (currentVelocity != Velocity.Fast
                     && dicSpeeds[Velocity.Slow] <= currentSpeed && currentSpeed < dicSpeeds[Velocity.Fast])
            {
                currentVelocity = Velocity.Fast;
                _trailsController.setTrailsBehaviour(currentVelocity);
            }
            else if (currentVelocity != Velocity.Top
                     && dicSpeeds[Velocity.Fast] <= currentSpeed && currentSpeed <= dicSpeeds[Velocity.Top])
            {
                currentVelocity = Velocity.Top;
                _trailsController.setTrailsBehaviour(currentVelocity);
            }
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag("NPC") || other.gameObject.CompareTag("Container"))
            {
                // Targets are saved before both target and current values are zeroed, so the boat
                // stops at once rather than slowing down.
                _savedSpeed = targetSpeed;
                _savedSteer = targetSteer;
                targetSpeed = 0.0f;
                currentSpeed = 0.0f;
                targetSteer = 0.0f;
                currentSteer = 0.0f;
                _trailsController.setTrailsStatus(false);
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (other.gameObject.CompareTag("NPC") || other.gameObject.CompareTag("Container"))
            {
                // A saved value is restored only if the target is still zero, so input given
                // during the contact takes priority.
                targetSpeed = targetSpeed != 0 ? targetSpeed : _savedSpeed;
                targetSteer = targetSteer != 0 ? targetSteer : _savedSteer;
                _trailsController.setTrailsStatus(true);
            }
        }

	    public void setTrailsStatus(bool status)
	    {
		    _trailsController.setTrailsStatus(status);
	    }
	    /// <summary>
	    /// Centers both controls and stops the boat at once.
	    /// </summary>
	    public void resetNavigation()
	    {
		    lever.reset();
		    wheel.reset();
		    targetSpeed = 0.0f;
		    currentSpeed = 0.0f;
		    targetSteer = 0.0f;
		    currentSteer = 0.0f;
	    }

        public void ChangeSteer(float value)
        {
            // Maps a level of −1..1 to degrees per second at top speed, so level 1 gives topSteer.
            targetSteer = value * topSteer;
        }

        public void ChangeSpeed(float value)
        {
            // Forward and reverse are scaled separately: 0.6 gives 15 and −0.5 gives −3 with the
            // defaults.
            if (value >= 0)
                targetSpeed = value * topForwardSpeed;
            else
                targetSpeed = value * topReverseSpeed;
        }
    }
}
