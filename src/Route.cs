/*
 * Holds the ordered list of waypoint objects that make up a route.
 */
using System.Collections.Generic;
using UnityEngine;

public class Route : MonoBehaviour 
{	
	public List<GameObject> waypoints;
}
