/*
 * Narrows the base trigger events to the player. The enter and exit callbacks fire only for
 * objects tagged "Player", and only when a callback is assigned.
 */
using UnityEngine;

public class PlayerTriggerCollider : ColliderTrigger
{
    protected override void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (delEnter != null)
                delEnter();
        }

    }

    protected override void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (delExit != null)
                delExit();
        }

    }
}
