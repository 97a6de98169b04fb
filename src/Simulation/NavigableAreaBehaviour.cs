/*
 * Turns only objects tagged Player back toward origin when they leave the navigable area.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Simulation
{
    public class NavigableAreaBehaviour : BoundaryBehaviour
    {
        private void OnTriggerExit(Collider other)
        {
            if (other.gameObject.CompareTag("Player") && !_blocking)
                StartCoroutine(rotatePlayer(other.gameObject));
        }
    }
}
