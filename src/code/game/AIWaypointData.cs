/*
 * A plain data form of a waypoint: its position, the next node, and the place text and voice clip.
 */
using UnityEngine;



public class AIWaypointData {

	public Vector3 position;
	public AIWaypointData next;
	public string textEinsatzort;
	public AudioClip vocalEinsatzort;
}
