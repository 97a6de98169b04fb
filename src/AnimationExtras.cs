/*
 * Plays queued animation states once to their end, stepping their time by real elapsed seconds so
 * playback ignores Time.timeScale; each Update forces full weight, enabled and normal speed, and
 * drops every state that has finished.
 */
using UnityEngine;
using System.Collections;

public class AnimationExtras : MonoBehaviour {

	private float lastRealTime;
	private ArrayList states = new ArrayList();

	void Start ()
	{
		lastRealTime = Time.realtimeSinceStartup;
	}
	
	public void PlayOnce(AnimationState state)
	{
		states.Add(state);
	}
	
	void Update () 
	{
		for (int i = states.Count - 1; i >= 0; i-- )
		{
			AnimationState state = (AnimationState)states[i];
			state.weight = 1.0f;
			state.enabled = true;
			state.speed = 1.0f;
			// Example: Updates at 10.00 s and 10.05 s of real time add 0.05 s to the state, even
			// when the game's time scale is zero.
			state.time += Time.realtimeSinceStartup - lastRealTime; 
			if (state.time >= state.length) 
			{
				// The loop runs backward, so removing this state skips none of the others.
				states.Remove(state);
			}
		}
		lastRealTime = Time.realtimeSinceStartup;
	}
}
