/*
 * Builds a trigger capsule under the detector's transform, so that detection comes from physics
 * trigger events rather than casts. Anything entering the capsule reports a bad maneuver through
 * the detector's delegate. The capsule is kinematic and has no gravity, so it follows its parent
 * without physics moving it. Its renderer uses the detector's material when one is set, casts no
 * shadows and is shown only when the detector asks for it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CapsuleStrategy : CastStrategy
{
	public CapsuleStrategy (BadManeuverDetecter detecter)
	{
		_detecter = detecter;
		GameObject go = GameObject.CreatePrimitive(PrimitiveType.Capsule);
		go.name = "CapsuleRendererBadMan";
		go.layer = 19;
		go.GetComponent<CapsuleCollider> ().isTrigger = true;
		Rigidbody rb = go.AddComponent<Rigidbody> ();
		rb.useGravity = false;
		rb.isKinematic = true;
		ColliderTrigger trigger = go.AddComponent<ColliderTriggerNPC> ();
		trigger.delEnter = new ColliderTrigger.Delegate (checkBadManeuver);
		MeshRenderer mr = go.GetComponent<MeshRenderer> ();
		mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		mr.receiveShadows = false;
		mr.motionVectorGenerationMode = MotionVectorGenerationMode.ForceNoMotion;
		if (_detecter.Material != null) {
			mr.sharedMaterial = _detecter.Material;
		}
		mr.enabled = _detecter.ShowCastInGame;
		Transform tf = go.GetComponent<Transform> ();
		tf.SetParent(_detecter.Tf);
		// Dividing by the parent's scale makes the world diameter twice Radius whatever the parent
		// scale is: Radius 3 under a parent scaled 2 gives a local scale of 3 and a world size of
		// 6.
		tf.localScale = new Vector3(_detecter.Radius / detecter.Tf.localScale.x * 2, _detecter.Radius / detecter.Tf.localScale.y * 2,_detecter.Radius / detecter.Tf.localScale.z * 2);
		tf.localPosition = Vector3.zero;
		// Turning 90 degrees on X lays the capsule's long Y axis along the parent's forward
		// direction.
		tf.localEulerAngles = new Vector3(90,0,0);
	}

	public void checkBadManeuver()
	{
		if(_detecter.badManDel != null)
			_detecter.badManDel(_detecter);
	}

	/// <summary>
	/// Detection happens in the trigger callback, so this coroutine only yields once and ends.
	/// </summary>
	public override IEnumerator checkBadManeuvers()
	{
		yield return null;
	}

	public override void debugCast()
	{
		//Nothing here.
	}
}
