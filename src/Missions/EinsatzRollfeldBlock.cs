using UnityEngine;

// Auf jeder "location" der Crash-Missionen: welche Landebahn der Einsatz sperrt.
public class EinsatzRollfeldBlock : MonoBehaviour
{
	public enum Rollfeld
	{
		ROLLFELD_NONE,		// keine Bahn betroffen
		ROLLFELD_06_24,		// GameGlobals.sperreLandbahn06_24
		ROLLFELD_14L_32R,	// GameGlobals.sperreLandbahn32R_14L
		ROLLFELD_14R_32L	// GameGlobals.sperreLandbahn32L_14R
	}

	public Rollfeld RollfeldToBlock = Rollfeld.ROLLFELD_NONE;
}
