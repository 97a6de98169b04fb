/*
 * Checks the boat's speed once a second. While the speed is below a set percentage of top forward
 * speed, or negative, it reports a bad maneuver each tick. Once enough slow ticks add up, it
 * reports a time penalty, takes seconds off the scenario clock and stops checking.
 */
using System.Collections;
using UnityEngine;

public class BadManeuverLowSpeed : BadManeuver
{
	private Simulation.Navigation _navigation;
	private int _currentTime;
	
	[SerializeField]
	private float 		_minPercentageSpeed = 20f;
	[SerializeField]
	private int 		_penalization = 10;
	
	protected override void Start ()
	{
		base.Start ();

		_showInSummary = false;
		_navigation = GetComponent<Simulation.Navigation>();
		StartCoroutine("checkSpeed");
	}
	
	private IEnumerator checkSpeed()
	{
		while (true) {
			// With topForwardSpeed 25 and 20%, forward speeds from 0 up to but not including 5
			// count as slow, as does any reverse speed.
			if ((_navigation.currentSpeed >= 0) && (_navigation.currentSpeed / _navigation.topForwardSpeed) < (_minPercentageSpeed / 100)
				|| (_navigation.currentSpeed < 0)) {
				if (badManDel != null)
					badManDel (this);
				if(_currentTime >= _timeToTrigger)
				{
					_message = "TimePenalization";
					_notificationDuration = 5;
					if (badManDel != null)
						badManDel (this);
					ScenarioView.Instance.addTimeLeft(-_penalization);
					// Stopping by name ends this loop, so the penalty is applied once.
					StopCoroutine("checkSpeed");
				}
				else
				{
					_currentTime++;
				}
			}
			yield return new WaitForSeconds (1);
		}
	}
}
