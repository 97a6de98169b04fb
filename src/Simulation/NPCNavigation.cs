/*
 * Moves an NPC boat forward at constant speed on every physics step. It steers the boat at a
 * limited turn rate toward the next waypoint, and moves on to the next one once within 5 units. A
 * LineRenderer draws the remaining path; its first point follows the boat and reached points are
 * dropped. The line is hidden in practice mode outside the first-time view. A box collider made
 * from a prefab under the boat is stretched on each step to span the distance to the next
 * waypoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
    public class NPCNavigation: MonoBehaviour
    {
        public AudioSource yachtAudio;
        public float yachtAudioMinPitch                         = 0.4f;
        public float yachtAudioMaxPitch                         = 0.96f;

        public delegate GameObject DLGGetNewRoute();
        public DLGGetNewRoute onGetNewRoute;

        public float speed                                      = 20f;
        /// <summary>
        /// The knots-to-metres-per-second factor, so speed is given in knots.
        /// </summary>
        private float _mettersFactor                            = 0.514444f;
        protected GameObject nextWaypoint;
        [SerializeField]
        private List<GameObject> waypoints;
        protected int waypointidx                               = 0;

        [SerializeField]
        private float _rotationSpeed                            = 6f;
        protected Quaternion targetRotation;

        private Transform _tf;
        private Rigidbody _rb;

        private Coroutine _backAndChangeRoute;
        private TrailsController _trailsController;
        private float _savedSpeed;

        [SerializeField]
        private LineRenderer _lineRenderer;
	    [SerializeField]
	    private GameObject  _colliderPrefab;
	    private float _boatYPos;
	    private BoxCollider _collider; 
	    private int indexPoint;

        void Start ()
        {
            _trailsController = GetComponent<TrailsController>();
            _tf = GetComponent<Transform>();
			_boatYPos = _tf.position.y;
            _rb = gameObject.GetComponent<Rigidbody>();
            if (waypoints.Count > 0)
            {
	            // Index 0 is kept for the boat's own position, which FixedUpdate sets; waypoints
	            // fill indices 1 to n.
	            _lineRenderer.numPositions = waypoints.Count + 1;
                for (int i = 0; i < waypoints.Count; ++i)
                {
	                Transform tfPoint = waypoints[i].GetComponent<Transform>();
					// Waypoints are moved to the boat's starting height so that distance checks
					// measure horizontal distance; the line is drawn at height 1.
					tfPoint.position = new Vector3(tfPoint.position.x, _boatYPos, tfPoint.position.z);
					_lineRenderer.SetPosition(i+1, new Vector3(tfPoint.position.x, 1, tfPoint.position.z));
				}
                nextWaypoint = waypoints[0];
            }
			if(GameManager.Instance.CurrentScenario.Resource != "FirstTimeView" && GameManager.Instance.CurrentScenarioMode == ScenarioMode.Practice)
				_lineRenderer.enabled = false;
			// Identity local position, rotation and scale put the collider's center and size in
			// the boat's local space, pointing forward.
			GameObject arrowCollider = Instantiate(_colliderPrefab, _tf);
			arrowCollider.name = "DirectionCollider";
			Transform arrowColliderTF = arrowCollider.GetComponent<Transform>();
			arrowColliderTF.localPosition = Vector3.zero;
			arrowColliderTF.localEulerAngles = Vector3.zero;
			arrowColliderTF.localScale = Vector3.one;
			_collider = arrowCollider.GetComponent<BoxCollider>();
			Rigidbody rb = arrowCollider.AddComponent<Rigidbody>();
			rb.isKinematic = true;
			rb.useGravity = false;
        }

		private void FixedUpdate()
        {
            if (waypoints.Count > 0)
            {
                // On the last waypoint the index stops advancing, and the boat keeps steering
                // toward that point.
                if (Vector3.Distance(_tf.position, nextWaypoint.transform.position) <= 5.0f)
                {
	                if(_lineRenderer.enabled)
						updateLineRenderer();
                    if (waypoints.Count > waypointidx + 1)
                    {
                        waypointidx++;
                        nextWaypoint = waypoints[waypointidx];
                    }
                }
	            Vector3 targetDir = nextWaypoint.GetComponent<Transform>().position - _tf.position;
                // Quaternion.RotateTowards caps the turn at _rotationSpeed degrees per second;
                // inside FixedUpdate, Time.deltaTime returns the fixed step, so 6 degrees per
                // second gives 0.12 degrees per 0.02-second step.
                Vector3 newDir = Vector3.RotateTowards(_tf.forward, targetDir, 1f, 0.0f);
                Quaternion targetRotation = Quaternion.LookRotation(newDir);
                _tf.rotation = Quaternion.RotateTowards(_tf.rotation, targetRotation, _rotationSpeed * Time.deltaTime);
            }
	        // At 20 knots: 20 × 0.514444 × 0.02 ≈ 0.206 units per step.
	        _tf.Translate(Vector3.forward * speed * _mettersFactor * Time.fixedDeltaTime);
	        
            if (yachtAudio != null && yachtAudio.enabled)
            {
                // Pitch eases toward the maximum by deltaTime × 0.5 of the remaining gap each
                // step, about 1% at a 0.02 step.
                yachtAudio.pitch = NPCNavigation.Lerp(yachtAudio.pitch, yachtAudioMaxPitch, Time.deltaTime * 0.5f);
            }
            if (_lineRenderer != null && _lineRenderer.enabled)
                _lineRenderer.SetPosition(0, new Vector3(_tf.position.x, 1, _tf.position.z));
            
            // nextWaypoint is only set when waypoints exist; without one the direction collider stays.
            if (nextWaypoint == null)
                return;
            // Measured at the boat's starting height to match the flattened waypoints.
            float newDistance = Mathf.Abs(Vector3.Distance(nextWaypoint.GetComponent<Transform>().position,
	            new Vector3(_tf.position.x, _boatYPos, _tf.position.z)));
			//Cast new collider for direction line
			_collider.center = new Vector3(0,0,(newDistance/2)/0.05f);
			_collider.size = new Vector3(80f,80f,newDistance/0.05f);
        }
		
		private void updateLineRenderer()
		{
			// Shifts entries 2 and later down by one, which drops the reached waypoint at index 1
			// and keeps the boat entry at 0: [boat, A, B, C] becomes [boat, B, C]. At two points
			// or fewer, the line is cleared and disabled.
			if(_lineRenderer.numPositions > 2)
			{
				for(int i = 1; i < _lineRenderer.numPositions-1; i++)
				{
					_lineRenderer.SetPosition(i, _lineRenderer.GetPosition(i+1));
				}
				_lineRenderer.numPositions--;
			}
			else
			{
				_lineRenderer.numPositions = 0;
				_lineRenderer.enabled = false;
			}
		}

        /// <summary>
        /// Clamps the blend factor to 0..1 before interpolating.
        /// </summary>
        private static float Lerp(float from, float to, float value)
        {
            if (value < 0.0f)
                return from;
            else if (value > 1.0f)
                return to;
            return (to - from) * value + from;
        }

        /// <summary>
        /// Sphere-casts a radius of 2.5 forward for up to 50 units and returns whether anything was
        /// hit.
        /// </summary>
        private bool checkObstacles()
        {
            Vector3 fwd = _tf.TransformDirection(Vector3.forward);
            RaycastHit hit;
            return Physics.SphereCast(_tf.position, 2.5f, fwd, out hit, 50);
        }

		/// <summary>
		/// Every half second, moves the line's first point to the boat's position.
		/// </summary>
		private IEnumerator updateDirectionArrow()
		{
			while(true)
			{
				_lineRenderer.SetPosition(0, _tf.position);
				yield return new WaitForSeconds(0.5f);
			}
		}
    }
}
