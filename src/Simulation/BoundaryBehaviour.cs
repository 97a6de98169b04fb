/*
 * When an object leaves the trigger, turns it back toward origin over several frames, pausing a
 * player's water trails during the turn. _blocking lets only one turn run per boundary at a time,
 * so any exit during a turn is ignored.
 */
using System.Collections;
using System.Collections.Generic;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.UI;

namespace Simulation
{
    public class BoundaryBehaviour : MonoBehaviour
    {
        public Transform origin;

        protected bool _blocking = false;
        protected List<Trail> _trails;
        protected float lookOffset = 0.0f;

        private void OnTriggerExit(Collider other)
        {
            if (!_blocking)
                StartCoroutine(rotatePlayer(other.gameObject));
        }

        protected IEnumerator rotatePlayer(GameObject otherGameObject)
        {
            _blocking = true;

            if (otherGameObject.CompareTag("Player"))
            {
                _trails = otherGameObject.GetComponent<TrailsController>().waterTrails;
            }
            else
            {
                _trails = new List<Trail>();
            }

            foreach (Trail trail in _trails)
            {
                trail.Emit = false;
            }

            Transform tf = otherGameObject.GetComponent<Transform>();
            // Raising origin to y = 1 changes the origin Transform itself, and that change holds
            // for every later turn.
            origin.position = new Vector3(origin.position.x, 1, origin.position.z);
            Vector3 direction = (origin.position - tf.position).normalized;
            Quaternion lookRotation = Quaternion.LookRotation(direction);
            // lookOffset, zero in this class, is added to the target yaw.
            lookRotation = Quaternion.Euler(lookRotation.eulerAngles.x, lookRotation.eulerAngles.y + lookOffset, lookRotation.eulerAngles.z);

            float diff = Mathf.Abs(tf.rotation.eulerAngles.y - lookRotation.eulerAngles.y);
            // The turn stops once the yaw is within 10 degrees either way, including across the
            // 0/360 wrap. For example, 355 against 2 gives 353 and ends the loop, while 90 against
            // 270 gives 180 and keeps turning. Slerp by deltaTime × 3 covers a share of the
            // remaining angle each frame.
            while (350 > diff && diff > 10)
            {
                tf.rotation = Quaternion.Slerp(tf.rotation, lookRotation, Time.deltaTime * 3);
                diff = Mathf.Abs(tf.rotation.eulerAngles.y - lookRotation.eulerAngles.y);
                yield return null;
            }
            Navigation playerNavigation = otherGameObject.GetComponent<Navigation>();

            // A boat in reverse gets its throttle lever set forward to 0.7 so it sails back into
            // the area; a boat without Navigation (an NPC) has no lever.
            bool goingBackward = playerNavigation != null && playerNavigation.currentSpeed < 0f;
            if (goingBackward)
            {
                Slider lever = GameObject.FindGameObjectWithTag("leverSprite").GetComponent<Slider>();
                lever.normalizedValue = 0.7f;
            }

            foreach (Trail trail in _trails)
            {
                trail.Emit = true;
            }

            _blocking = false;
        }
    }
}
