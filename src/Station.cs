/*
 * On every physics step, records the boat's heading as its Y angle and a speed value taken from
 * Navigation. Outside the first-time view, the speed is divided by three unless ScenarioView asks
 * for the real speed.
 */
using UnityEngine;

public class Station : MonoBehaviour 
{
	private Simulation.Navigation _navigation;
	private Transform _tf;
	private float _heading;
	private float _speed;

	public float Heading
	{
		get { return _heading; }
		set { _heading = value; }
	}
	public float Speed
	{
		get { return _speed; }
		set { _speed = value; }
	}

	void Awake ()
	{
		_tf = GetComponent<Transform>();
		_navigation = GetComponent<Simulation.Navigation>();
	}

	void FixedUpdate ()
	{
		_heading = _tf.eulerAngles.y;
		if(GameManager.Instance.CurrentScenario.Resource != "FirstTimeView")
			_speed = ScenarioView.Instance.ShowRealSpeed ? _navigation.currentSpeed : _navigation.currentSpeed/3;
		else
			_speed = _navigation.currentSpeed;
	}
}
