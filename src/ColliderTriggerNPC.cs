/*
 * Also calls delEnter on every physics step that a matching collider stays inside.
 */
using UnityEngine;

public class ColliderTriggerNPC : ColliderTrigger {
  
	void OnTriggerStay(Collider other) {
        if (delEnter != null && other.gameObject.layer == layerToCheck)
            delEnter();
    }
}
