/*
 * Keeps this object at the target's position plus a fixed offset on every frame.
 */
using UnityEngine;

public class NPCLabelFollowTarget : MonoBehaviour {

	public Transform target;

	[SerializeField]
	public Vector3 offset;

	private void Update(){
		transform.position = target.position + offset;
	}
}
