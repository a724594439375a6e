/*
 * A scene node in a singly linked chain of waypoints that holds place text, a voice clip and an
 * approach radius. In the editor it draws a black line to its successor.
 */
using UnityEngine;

public class AIWaypoint : MonoBehaviour {

	public AIWaypoint next;
	public string textEinsatzort;
	public AudioClip vocalEinsatzort;
	public float anfahrtRadiusEinsatzort = 50.0f;


	/// <summary>
	/// The node's forward axis serves as its normal.
	/// </summary>
	public Vector3 GetNormal()
	{
		return transform.forward;
	}
	
	public Vector3 GetPosition()
	{
		return transform.position;
	}
	
	void OnDrawGizmos()
	{
		if( next != null )
		{
			Gizmos.color = Color.black;
			Gizmos.DrawLine(transform.position, next.transform.position);
		}
	}
}
