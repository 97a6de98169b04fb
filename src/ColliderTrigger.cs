/*
 * Calls delEnter or delExit when a collider on layer layerToCheck enters or leaves this trigger; a
 * null delegate is skipped.
 */
using UnityEngine;

public class ColliderTrigger : MonoBehaviour {

	public int layerToCheck = 8;

	public Delegate delEnter;
	public Delegate delExit;
	
	protected virtual void OnTriggerEnter(Collider other) {
		if (delEnter != null && other.gameObject.layer == layerToCheck)
            delEnter();
	}

	protected virtual void OnTriggerExit(Collider other) {
		if (delExit != null && other.gameObject.layer == layerToCheck)
            delExit();
	}

	public delegate void Delegate();
}
