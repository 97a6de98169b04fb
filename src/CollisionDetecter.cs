/*
 * Registers itself with the scenario view on start and calls its delegate when an object tagged
 * Player enters its trigger.
 */
using UnityEngine;

public class CollisionDetecter : MonoBehaviour 
{
	public CollisionDelegate collisionDel;
	public delegate void CollisionDelegate();

	void Start () 
	{
		ScenarioView.Instance.addCollisionDetecter(this);
	}

	protected virtual void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.CompareTag ("Player")) 
		{
			if(collisionDel != null)
				collisionDel();
		}
	}
}
