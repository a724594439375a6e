/*
 * Runs one randomly placed spill mission as a per-frame state machine. Awake caches scene objects
 * and hides every location. initMission must be called next: it picks a location and a substance
 * and raises the global active flag. Update then moves missionState from 0 to 9 while that flag is
 * set, reading shared GameGlobals values (alarm state, player mode, held object, EMF computer use)
 * and writing HUDDisplay fields. A HOCHGEFAEHRLICH substance harms unprotected players near the
 * liquid and ends the mission right after analysis; every other substance has to be pumped away
 * first.
 */
using UnityEngine;

public class MissionAuslaufendeContainer : MonoBehaviour
{
	/// <summary>
	/// Awake looks up one child per index under MissionenAuslaufendeContainer, so each index from 0
	/// to MAX_LOCATIONS-1 needs a matching child or that lookup throws.
	/// </summary>
	public int MAX_LOCATIONS;
	
	private GameObject spielerfahrzeuge;
	private GameObject roboterHand;

	private GameObject[] locations;
	

		
	private GameObject markierung;
	private GameObject pumpe_fass;
	private GameObject location;
	private GameObject fluessigkeit;
	private GameObject schlauch;
	private GameObject player;
	/// <summary>
	/// Uniform liquid scale: it starts at 2.5, shrinks to 0 while pumping, and is written to the
	/// liquid at the end of every active Update.
	/// </summary>
	private float scale;
	
	/// <summary>
	/// Mission step from 0 to 9; each branch in Update waits for one condition and then advances.
	/// </summary>
	private int missionState;
	
	private HUDDisplay hudDisplay;
	private HUDArmsObjects hudArmsObjects;
	
	private enum SUBSTANZ
	{
		ALTOEL = 0,
		FARBRESTE,
		VERDUENNER,
		MIXTUR,
		HOCHGEFAEHRLICH
	};
	
	private SUBSTANZ substanz;
	/// <summary>
	/// Localization key for the analysis result message, chosen together with substanz in
	/// initMission.
	/// </summary>
	private string substanzTextID;
	
	private float angle;
	
	/// <summary>
	/// Player pose saved before the move to the EMF computer, so step 4 can put the player back.
	/// </summary>
	private Vector3 lastPlayerPosition;
	private Quaternion lastPlayerRotation;
	
	private GameObject mainCamera;
	
	
	/// <summary>
	/// Finds objects by name and path, so they must exist when this component wakes; initMission
	/// relies on locations and mainCamera set here.
	/// </summary>
	void Awake()
	{
		spielerfahrzeuge = GameObject.Find ("Fahrzeuge_Spieler").gameObject;
		roboterHand = spielerfahrzeuge.transform.Find("ABC_Roboter/body_main/hauptachse/arm1/arm2/hand/hand_pos").gameObject;

		hudDisplay = GameObject.Find ("HUD").GetComponent<HUDDisplay>();
		hudArmsObjects = GameObject.Find ("HUD_objects").GetComponent<HUDArmsObjects>();
		mainCamera = GameObject.Find ("MainCamera");
		player = GameObject.Find ("Player");

		locations = new GameObject[MAX_LOCATIONS];
		for(int i=0;i<MAX_LOCATIONS;i++)
		{
			// Two-digit names: i = 0 finds location_01 and i = 11 finds location_12. Each one
			// stays inactive until a mission picks it.
			locations[i] = transform.Find ("MissionenAuslaufendeContainer/location_" + (i+1).ToString("00")).gameObject;
			locations[i].SetActiveRecursively(false);
		}

		angle = 0.0f;
	}

	/// <summary>
	/// Must run after Awake. Raising the flag lets Update act from then on, using the location,
	/// substance and step 0 prepared below.
	/// </summary>
	public void initMission()
	{
		GameGlobals.missionAuslaufendeContainerActive = true;

		// Find one of the spawn locations that is not too close to the camera
		Vector3 location0Position = new Vector3(0,0,0);
		int locationIndex = -1;
		bool found = false;
		bool anyFarEnough = false;
		// If no location is more than 150 units from the camera, the loop below accepts its first
		// random pick. Otherwise it keeps drawing until it hits one of the far locations.
		for(int i=0;i<MAX_LOCATIONS;i++)
		{
			if(Vector3.Distance (mainCamera.transform.position, locations[i].transform.position) > 150.0f)
			{
				anyFarEnough = true;
			}
		}
		
		while(!found)
		{
			locationIndex = Random.Range(0, MAX_LOCATIONS);
			location0Position = locations[locationIndex].transform.position;
			if(!anyFarEnough || Vector3.Distance (mainCamera.transform.position, location0Position) > 150.0f)
			{
				found = true;
			}
		}
		
		GameGlobals.einsatzPositionInSzene = location0Position;

		location = locations[locationIndex];
		location.SetActiveRecursively(true);
		
		markierung = location.transform.Find("markierung").gameObject;
		fluessigkeit = location.transform.Find("fluessigkeit").gameObject;
		pumpe_fass = location.transform.Find("pumpe_fass").gameObject;
		schlauch = location.transform.Find("pumpe_fass/schlauch").gameObject;
		
		// The marker, pump and hose stay hidden until steps 4 and 5 reveal them.
		markierung.active = false;
		pumpe_fass.active = false;
		schlauch.active = false;
		
		// 2.5 is also the full value that step 6 measures progress against.
		scale = 2.5f;
		fluessigkeit.transform.localScale = new Vector3(scale, scale, scale);

		// The integer Random.Range excludes 5, so each case from 0 to 4 has a one-in-five chance.
		// Cases do not follow enum order: case 2 picks HOCHGEFAEHRLICH.
		switch(Random.Range(0,5))
		{
		case 0:
			substanz = SUBSTANZ.ALTOEL;
			substanzTextID = "ID_AUSLAUFENDE_CONTAINER_SUBSTANZ_ALTOEL";
			break;
		case 1:
			substanz = SUBSTANZ.FARBRESTE;
			substanzTextID = "ID_AUSLAUFENDE_CONTAINER_SUBSTANZ_FARBRESTE";
			break;
		case 2:
			substanz = SUBSTANZ.HOCHGEFAEHRLICH;
			substanzTextID = "ID_AUSLAUFENDE_CONTAINER_SUBSTANZ_HOCHGEFAEHRLICH";
			break;
		case 3:
			substanz = SUBSTANZ.MIXTUR;
			substanzTextID = "ID_AUSLAUFENDE_CONTAINER_SUBSTANZ_MIXTUR";
			break;
		case 4:
			substanz = SUBSTANZ.VERDUENNER;
			substanzTextID = "ID_AUSLAUFENDE_CONTAINER_SUBSTANZ_VERDUENNER";
			break;
		}

		missionState = 0;
	}
	
	
	void Update()
	{
		// Both finishing paths clear this flag, so Update does nothing before initMission and
		// after the mission ends.
		if(GameGlobals.missionAuslaufendeContainerActive == false)
		{
			return;
		}

		// Player taking damage
		if(substanz == SUBSTANZ.HOCHGEFAEHRLICH)
		{
			if(!GameGlobals.abcschutz)
			{
				if(GameGlobals.player_mode != GameGlobals.PLAYER_MODE.FAHREN)
				{
					if(GameGlobals.player_mode != GameGlobals.PLAYER_MODE.FREEFLIGHT)
					{
						if(GameGlobals.player_mode != GameGlobals.PLAYER_MODE.ROBOTER)
						{
							if(GameGlobals.player_mode != GameGlobals.PLAYER_MODE.SCHLAFEN)
							{
								// Damage grows linearly inside 10 units of the camera when there
								// is no protection and the player is in none of the four excluded
								// modes. At distance 4, fac = 0.6, adding about 0.6 damage per
								// second.
								float dist = Vector3.Distance(mainCamera.transform.position, fluessigkeit.transform.position);
								if(dist < 10.0f)
								{
									float fac = (10.0f - dist) / 10.0f;
									
									GameGlobals.playerDamage += Time.deltaTime * fac;
									// Once damage is capped at 1, the return skips the mission
									// steps, the marker spin and the liquid scaling for this
									// frame.
									if(GameGlobals.playerDamage >= 1.0f)
									{
										GameGlobals.playerDamage = 1.0f;
										return;
									}
								}
							}
						}
					}
				}
			}
		}

		// Mission
		if(missionState == 0)
		{
			// Wait until ALARM_EINSATZ
			if(GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_EINSATZ) 
			{
				// Step 0 is a separate if, not part of the else-if chain, so step 1's check also
				// runs in the same frame the alarm is seen.
				missionState = 1;
				hudDisplay.helpText = "ID_HELP_AUSLAUFENDE_CONTAINER_01";
				hudDisplay.showF1Button = true;
			}
		}
		
		if (missionState == 1)
		{
			// Wait until sample is taken
			if(Vector3.Distance(roboterHand.transform.position, fluessigkeit.transform.position) < 0.4f)
			{
				// The sample counts as taken once the robot hand is within 0.4 units of the
				// liquid.
				hudDisplay.messageBoxTextID = "ID_AUSLAUFENDE_CONTAINER_PROBE_ENTNOMMEN";
				hudDisplay.showMessageBox = true;
				hudDisplay.showF1Button = false;
				missionState = 2;
			}
		}
		else if(missionState == 2)
		{
			// Click message box button
			if(Input.GetKeyDown(KeyCode.F))
			{
				hudDisplay.showMessageBox = false;
				
				// Clearing the flag here means only an EMF computer use after this confirmation
				// advances step 3.
				GameGlobals.playerUsesEMFComputer = false;
				hudDisplay.helpText = "ID_HELP_AUSLAUFENDE_CONTAINER_02";
				hudDisplay.showF1Button = true;
				
				missionState = 3;
			}
		}
		else if (missionState == 3)
		{
			// Wait until playerUsesEMFComputer
			if(GameGlobals.playerUsesEMFComputer == true)
			{
				hudDisplay.messageBoxTextID = substanzTextID;
				hudDisplay.showMessageBox = true;
				hudDisplay.showF1Button = false;
				
				// Place player at emf comp pos
				lastPlayerPosition = player.transform.position;
				lastPlayerRotation = player.transform.rotation;
				// Controller, input and motor are switched off below so they cannot move the
				// player away from the computer position.
				GameGlobals.player_mode = GameGlobals.PLAYER_MODE.AM_COMPUTER;
				
				player.transform.position = GameGlobals.emfComputerPosition.transform.position;
				player.transform.rotation = GameGlobals.emfComputerPosition.transform.rotation;
				
				player.GetComponent<CharacterController>().enabled = false;
				player.GetComponent<FPSInputController>().enabled = false;
				player.GetComponent<CharacterMotor>().enabled = false;
				player.GetComponent<CharacterMotor>().jumping.enabled = false;
				
				missionState = 4;
			}
		}
		else if (missionState == 4)
		{
			// Click message box button
			if(Input.GetKeyDown(KeyCode.F))
			{
				// Undoes step 3: restores the saved pose and re-enables movement.
				GameGlobals.player_mode = GameGlobals.PLAYER_MODE.LAUFEN;
				
				player.transform.position = lastPlayerPosition;
				player.transform.rotation = lastPlayerRotation;
				
				player.GetComponent<CharacterController>().enabled = true;
				player.GetComponent<FPSInputController>().enabled = true;
				player.GetComponent<CharacterMotor>().enabled = true;
				player.GetComponent<CharacterMotor>().jumping.enabled = true;
				
				hudDisplay.showMessageBox = false;
				
				GameGlobals.playerUsesEMFComputer = false;
				
				// A HOCHGEFAEHRLICH sample ends the mission without pumping. missionState stays at
				// 4, but Update stops at the flag check.
				if(substanz == SUBSTANZ.HOCHGEFAEHRLICH)
				{
					GameGlobals.missionAuslaufendeContainerActive = false;
					location.SetActiveRecursively(false);
					
					hudDisplay.messageBoxTextID = "ID_AUSLAUFENDE_CONTAINER_MISSION_DONE";
					hudDisplay.showMessageBox = true;
				}
				else
				{
					hudDisplay.helpText = "ID_HELP_AUSLAUFENDE_CONTAINER_03";
					hudDisplay.showF1Button = true;

					missionState = 5;
					markierung.active = true;
				}
			}
		}
		else if (missionState == 5)
		{
			// Wait until objective is reached with Pumpe in Hand
			if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.PUMPE)
			{
				// Needs the pump in hand and the player within 2.5 units of the marker. F places
				// the pump and empties the hands.
				if(Vector3.Distance(player.transform.position, markierung.transform.position) < 2.5f)
				{
					// When F is pressed, set up the pump
					if(Input.GetKeyDown(KeyCode.F))
					{
						GameGlobals.pumpe_aufgestellt = true;
						hudArmsObjects.putObjectsBackPlaySound();
						
						GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
						
						pumpe_fass.active = true;
						schlauch.active = true;
						markierung.active = false;
						
						missionState = 6;
						hudDisplay.showF1Button = false;
					}
					else
					{
						// Raised on every frame the player is in range but has not pressed F.
						hudDisplay.interactionPumpe = true;
					}
				}
			}
		}
		else if (missionState == 6)
		{
			// Show progress, reduce scale
			hudDisplay.showProgressBar = true;
			// Fraction pumped so far: at scale 1.5 it shows (2.5 - 1.5) / 2.5 = 0.4.
			hudDisplay.progressValue = (2.5f-scale) / 2.5f;
			
			// Shrinks 0.2 per second, so emptying from 2.5 takes about 12.5 seconds at any frame
			// rate.
			scale = scale - Time.deltaTime * 0.2f;

			if(scale <= 0.0f)
			{
				hudDisplay.showProgressBar = false;
				fluessigkeit.active = false;
				// Clamps the overshoot so the final localScale write is not negative.
				scale = 0.0f;
				
				hudDisplay.messageBoxTextID = "ID_AUSLAUFENDE_CONTAINER_ABPUMPEN_FERTIG";
				hudDisplay.showMessageBox = true;
				
				missionState = 7;
			}
		}
		else if (missionState == 7)
		{
			// Wait for confirmation, then show F1 button again
			
			if(Input.GetKeyDown(KeyCode.F))
			{
				hudDisplay.showMessageBox = false;
				
				hudDisplay.helpText = "ID_HELP_AUSLAUFENDE_CONTAINER_04";
				hudDisplay.showF1Button = true;
				
				missionState = 8;
			}
		}
		else if (missionState == 8)
		{
			// Wait until pumpe back on hook
			if(Vector3.Distance(mainCamera.transform.position, pumpe_fass.transform.position) < 2.5f)
			{
				// Range is measured from the camera, not the player. F with empty hands hides the
				// placed pump and hose and puts the pump back in the hands.
				if(Input.GetKeyDown(KeyCode.F))
				{
					if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
					{
						GameGlobals.pumpe_aufgestellt = false;
						hudArmsObjects.putObjectsBackPlaySound();
						
						GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.PUMPE;
						
						pumpe_fass.active = false;
						schlauch.active = false;
						
						missionState = 9;
					}
				}
				else
				{
					hudDisplay.interactionPumpe = true;
				}
			}
		}
		else if (missionState == 9)
		{
			// Wait until arms empty, finish mission
			if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
			{
				// Reached once playerHoldsObject is NICHTS again, which no step here sets after
				// step 8. Then the mission clears its flag and hides its location.
				hudDisplay.messageBoxTextID = "ID_AUSLAUFENDE_CONTAINER_MISSION_DONE";
				hudDisplay.showMessageBox = true;
				
				GameGlobals.missionAuslaufendeContainerActive = false;
				location.SetActiveRecursively(false);
				
				hudDisplay.showF1Button = false;
			}
		}
		
		// Marker
		markierung.transform.localEulerAngles = new Vector3(0.0f, angle, 0.0f);
		// Turns 40 degrees per second, one full turn every 9 seconds; the modulo keeps angle below
		// 360.
		angle = (angle + Time.deltaTime * 40.0f) % 360.0f;
		
		// Finally scale liquid
		fluessigkeit.transform.localScale = new Vector3(scale, scale, scale);
	}
}
