/*
 * Lets the walking player pick up this cone with H while within 1.5 units and holding nothing. A
 * pickup sets the held object, destroys the cone and lowers the global cone count, which is
 * clamped at zero. Otherwise the code flags the HUD to show the interaction hint.
 */
using UnityEngine;

public class Absperrhut : MonoBehaviour {


	private GameObject player;
	private HUDDisplay hudDisplay;
	
	void Awake()
    {
		player = GameObject.Find("Player");
		hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
    }
	
	bool Distance(Vector3 pos1, Vector3 pos2, float maxDist)
	{
		float dist = (pos1.x-pos2.x)*(pos1.x-pos2.x)+
					(pos1.y-pos2.y)*(pos1.y-pos2.y)+
					(pos1.z-pos2.z)*(pos1.z-pos2.z);
		return dist < maxDist*maxDist;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Pickup is possible only in walking mode.
		if(GameGlobals.player_mode != GameGlobals.PLAYER_MODE.LAUFEN)
		{
			return ;
		}
		
		if(Distance(this.gameObject.transform.position, player.transform.position, 1.5f)
			&& GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
		{
			if(Input.GetKeyDown(KeyCode.H))
			{
				GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.ABSPERRHUT;
				Destroy(this.gameObject);
				GameGlobals.countAbsperrhuete--;
				if(GameGlobals.countAbsperrhuete < 0)
				{
					GameGlobals.countAbsperrhuete = 0;
				}
			}
			else
			{
				// The flag is only set here; this class never clears it.
				hudDisplay.interactionAbsperrhut = true;
			}
		}
	}
}
