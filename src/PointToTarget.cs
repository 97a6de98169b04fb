/*
 * On every frame, turns this object about the vertical axis to face the target, while keeping
 * fixed 90-degree X and Z angles.
 */
using UnityEngine;

public class PointToTarget : MonoBehaviour 
{
	[SerializeField]
	private Transform 	_targetTF;
	private Transform 	_tf;
	[SerializeField]
	private float 		_speed 			= 10f;

	void Start () 
	{
		_tf = GetComponent<Transform>();
	}

	void Update ()
	{
		Vector3 targetDir = _targetTF.position - _tf.position;
		// Only the Y angle of the look rotation is used, and that angle comes from the x and z
		// parts of this vector.
		targetDir.y = 5.35f;
		_tf.eulerAngles = new Vector3(90, Quaternion.LookRotation(targetDir).eulerAngles.y, 90);
	}
}
