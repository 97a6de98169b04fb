/*
 * Every two seconds, measures the distance from this object to a reference object. The mesh shows
 * only within distance and the water trails only within a quarter of it. The audio plays within
 * audioDistance and is stopped beyond it.
 */
using System.Collections;
using UnityEngine;

public class HideAtDistance : MonoBehaviour 
{
	public GameObject refObject;
	public float distance;
	public float audioDistance;
	private Transform _tf;
	private Transform _refTf;
	private MeshRenderer _meshRenderer;
	private GameObject _waterTrails;
	private AudioSource _yachtAudio;

	void Start ()
	{
		_tf = GetComponent<Transform>();
		_refTf = refObject.GetComponent<Transform>();
		_meshRenderer = GetComponent<MeshRenderer>();
		_waterTrails = _tf.FindChild("WaterTrails").gameObject;
		_yachtAudio = GetComponent<AudioSource>();
		StartCoroutine(checkDistance());
	}

	private IEnumerator checkDistance() 
	{
		while(true)
		{
			float dis = Mathf.Abs((_tf.position - _refTf.position).magnitude);
			_meshRenderer.enabled = dis < distance;
			_waterTrails.SetActive(dis < (distance/4));
			if(dis < audioDistance)
			{
				// The isPlaying check keeps the clip from restarting from the beginning on every
				// two-second tick.
				if(!_yachtAudio.isPlaying)
				{
					_yachtAudio.Play();
				}
			}
			else
			{
				_yachtAudio.Stop();
			}
			yield return new WaitForSeconds(2);
		}
	}
}
