using UnityEngine;

// Ergebnis von AIPath.MapPointToPath / MapPointToPathFast: wo ein Punkt auf dem Pfad liegt.
public struct AIPathInfo
{
	public int segment;		// Index des naechsten Segments (-1 = keins)
	public Vector3 tangent;	// Richtung dieses Segments
	public float outside;	// Abstand ausserhalb der Pfadbreite (radius), negativ = innerhalb
}
