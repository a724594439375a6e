/*
 * Runs one leaking-case mission as a per-frame state machine. Awake gathers scene references and
 * hides every numbered location. initMission must run before Update does anything: it picks one
 * location, resets the liquid scale, rolls a substance and sets the global active flag that Update
 * checks. Update then moves missionState from 0 to 9 through the alarm, the robot-hand probe, the
 * EMF computer visit, pump placement, pumping and pump return, reading and writing shared
 * GameGlobals and HUDDisplay fields. A HOCHGEFAEHRLICH substance ends the mission after the
 * computer step and hurts a player on foot without ABC protection who stands near the liquid.
 */
using UnityEngine;

public class MissionAuslaufendeKoffer : MonoBehaviour {
			
	/// <summary>
	/// Must equal the number of location_NN children under MissionenAuslaufendeKoffer, because
	/// Awake looks up each one by index and dereferences the result.
	/// </summary>
	public int						MAX_LOCATIONS;		

	private GameObject			spielerfahrzeuge;
	private GameObject			roboterHand;

	private GameObject[]			locations;
	private GameObject			markierung;
	private GameObject			pumpe_fass;
	private GameObject			location;
	private GameObject			fluessigkeit;
	private GameObject			schlauch;
	private GameObject			player;

	/// <summary>
	/// Uniform scale of the liquid, from 1 down to 0; it is applied every frame and also drives the
	/// pumping progress bar.
	/// </summary>
	private float				scale;
	/// <summary>
	/// Step of the state machine in Update, from 0 (waiting for alarm) to 9 (waiting for the pump
	/// to be stowed).
	/// </summary>
	private int					missionState;
	private HUDDisplay			hudDisplay;
	private HUDArmsObjects		hudArmsObjects;
	private enum SUBSTANZ {
		KOSMETIK,
		WASCHMITTEL,
		ALKOHOL,
		MIXTUR,
		HOCHGEFAEHRLICH
	}
	private SUBSTANZ			substanz;
	private string				substanzTextID;
	private float				angle;
	/// <summary>
	/// Where the player stood before being moved to the EMF computer, so state 4 can put them back.
	/// </summary>
	private Vector3				lastPlayerPosition;
	private Quaternion			lastPlayerRotation;
	private GameObject			mainCamera;
		
	/// <summary>
	/// Caches lookups once so initMission and Update can use them; MAX_LOCATIONS must already be
	/// set in the inspector, since the array is sized from it.
	/// </summary>
	void Awake () {
		spielerfahrzeuge = GameObject.Find("Fahrzeuge_Spieler").gameObject;
		roboterHand = spielerfahrzeuge.transform.Find("ABC_Roboter/body_main/hauptachse/arm1/arm2/hand/hand_pos").gameObject;
		hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
		hudArmsObjects = GameObject.Find("HUD_objects").GetComponent<HUDArmsObjects>();
		mainCamera	= GameObject.Find("MainCamera");
		player 		= GameObject.Find("Player");

		// mission locations
		locations = new GameObject[MAX_LOCATIONS];
		for(int i = 0; i < MAX_LOCATIONS; i++)	{
			// Child names are one-based with two digits, so i = 0 finds location_01 and i = 9
			// finds location_10.
			locations[i] = (transform.Find("MissionenAuslaufendeKoffer/location_" + (i + 1).ToString("00"))).gameObject;
			// Every location starts hidden; only the one chosen in initMission is switched on.
			locations[i].SetActiveRecursively(false);
		}
	
		angle = 0;
	}
	
	/// <summary>
	/// Starts a new run of the mission, and may be called again for a later run since it resets the
	/// state, the scale and the part visibility.
	/// </summary>
	public void initMission() {
		GameGlobals.missionAuslaufendeKofferActive = true;

		Vector3 pos = new Vector3(0,0,0);
		bool	found = false;
		int 	index = -1;
		// If no location lies more than 150 units from the camera, the distance rule below is
		// dropped so the loop can still end.
		bool	anyFar = false;
		for(int i = 0; i < MAX_LOCATIONS; i++) {
			if (Vector3.Distance(mainCamera.transform.position, locations[i].transform.position) > 150) {
				anyFar = true;
			}
		}

		// Draws random indices until one is far from the camera, or accepts the first draw when
		// anyFar is false.
		while(!found) {
			index = Random.Range(0, MAX_LOCATIONS);
			pos = locations[index].transform.position;
			
			if (!anyFar || Vector3.Distance(mainCamera.transform.position, pos) > 150) {
				found = true;
			}
		}
		// Shared with other code as the position of the current operation.
		GameGlobals.einsatzPositionInSzene = pos;
		
		location = locations[index];
		location.SetActiveRecursively(true);
		
		markierung 	= location.transform.Find("markierung").gameObject;
		fluessigkeit = location.transform.Find("fluessigkeit").gameObject;
		pumpe_fass 	= location.transform.Find("pumpe_fass").gameObject;
		schlauch 	= location.transform.Find("pumpe_fass/schlauch").gameObject;		
		
		// The marker, pump and hose stay hidden until their mission steps switch them on.
		markierung.active = false;
		pumpe_fass.active = false;
		schlauch.active = false;
		
		scale = 1.0f;
		fluessigkeit.transform.localScale = new Vector3(scale, scale, scale);
				
		// Range(0, 5) returns 0 to 4, so each of the five substances has a one-in-five chance.
		switch(Random.Range(0, 5)) {
			case 0: {
				substanz = SUBSTANZ.KOSMETIK;
				substanzTextID = "ID_AUSLAUFENDE_KOFFER_SUBSTANZ_KOSMETIK";
			} break;
			
			case 1: {
				substanz = SUBSTANZ.WASCHMITTEL;
				substanzTextID = "ID_AUSLAUFENDE_KOFFER_SUBSTANZ_WASCHMITTEL";
			} break;

			case 2: {
				substanz = SUBSTANZ.HOCHGEFAEHRLICH;
				substanzTextID = "ID_AUSLAUFENDE_KOFFER_SUBSTANZ_HOCHGEFAEHRLICH";
			} break;

			case 3: {
				substanz = SUBSTANZ.MIXTUR;
				substanzTextID = "ID_AUSLAUFENDE_KOFFER_SUBSTANZ_MIXTUR";
			} break;
			
			case 4: {
				substanz = SUBSTANZ.ALKOHOL;
				substanzTextID = "ID_AUSLAUFENDE_KOFFER_SUBSTANZ_ALKOHOL";
			} break;
		}
				
		missionState = 0;
	}

	void Update() {
		// Nothing runs, not even the marker spin, until initMission sets this flag or after the
		// mission has cleared it.
		if(GameGlobals.missionAuslaufendeKofferActive == false)	return;
		
		// Damage applies only for the dangerous substance, without ABC protection, and while the
		// player is not driving, flying freely, using the robot or sleeping.
		if(substanz == SUBSTANZ.HOCHGEFAEHRLICH && 
			GameGlobals.abcschutz == false && 
			GameGlobals.player_mode != GameGlobals.PLAYER_MODE.FAHREN && 
			GameGlobals.player_mode != GameGlobals.PLAYER_MODE.FREEFLIGHT &&
			GameGlobals.player_mode != GameGlobals.PLAYER_MODE.ROBOTER &&
			GameGlobals.player_mode != GameGlobals.PLAYER_MODE.SCHLAFEN)	{
			float dist = Vector3.Distance(mainCamera.transform.position, fluessigkeit.transform.position);
			if(dist < 10.0f) {
				// Damage grows as the player gets closer: at 4 units percent is 0.6, so damage
				// rises by 0.6 per second; at 10 units or more there is none.
				float percent = (10.0f - dist) / 10.0f;
				GameGlobals.playerDamage += Time.deltaTime * percent;
				if(GameGlobals.playerDamage >= 1.0f)	{
					GameGlobals.playerDamage = 1.0f;
					// At full damage the value is capped and the rest of the frame, state steps
					// and marker spin included, is skipped.
					return;
				}
			}
		}
					
		// mission is active
		// wait for alarm
		if(missionState == 0) {
			if(GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_EINSATZ) {
				missionState = 1;
				hudDisplay.helpText = "ID_HELP_AUSLAUFENDE_KOFFER_01";
				hudDisplay.showF1Button = true;
			}	
		}
		// source located! wait for taking the probe
		if(missionState == 1) {
			// This step is a plain if, not else if, so the frame that leaves state 0 also checks
			// the hand distance.
			if(Vector3.Distance(roboterHand.transform.position, fluessigkeit.transform.position) < 0.4f) {				
				hudDisplay.messageBoxTextID = "ID_AUSLAUFENDE_KOFFER_PROBE_ENTNOMMEN";
				hudDisplay.showMessageBox = true;
				hudDisplay.showF1Button = false;
				missionState = 2;
			}
		}
		// wait for click - and then go to emf computer
		else if(missionState == 2) {
			// F only closes the box on the frame it goes down, so holding the key does not skip
			// later steps.
			if(Input.GetKeyDown(KeyCode.F)) {
				hudDisplay.showMessageBox = false;
				// set the trigger to false
				GameGlobals.playerUsesEMFComputer = false;
				hudDisplay.helpText = "ID_HELP_AUSLAUFENDE_KOFFER_02";
				hudDisplay.showF1Button = true;
				missionState = 3;
			}
		}
		// go to EMFComputer
		else if(missionState == 3) {
			if(GameGlobals.playerUsesEMFComputer) {
				hudDisplay.messageBoxTextID = substanzTextID;
				hudDisplay.showMessageBox = true;
				hudDisplay.showF1Button = false;
				// The pose is saved before teleporting so that state 4 can restore it exactly.
				lastPlayerPosition = player.transform.position;
				lastPlayerRotation = player.transform.rotation;
				GameGlobals.player_mode = GameGlobals.PLAYER_MODE.AM_COMPUTER;
				player.transform.position = GameGlobals.emfComputerPosition.transform.position;
				player.transform.rotation = GameGlobals.emfComputerPosition.transform.rotation;
				// Movement components are turned off so the player stays fixed at the computer
				// until F is pressed.
				player.GetComponent<CharacterController>().enabled = false;
				player.GetComponent<FPSInputController>().enabled = false;
				player.GetComponent<CharacterMotor>().enabled = false;
				player.GetComponent<CharacterMotor>().jumping.enabled = false;
				missionState = 4;
			}
		}
		// wait for click and get back to scene
		else if(missionState == 4) {
			if(Input.GetKeyDown(KeyCode.F)) {
				// Undoes everything state 3 changed, in reverse: mode, pose and movement
				// components.
				GameGlobals.player_mode = GameGlobals.PLAYER_MODE.LAUFEN;
				player.transform.position = lastPlayerPosition;
				player.transform.rotation = lastPlayerRotation;
				player.GetComponent<CharacterController>().enabled = true;
				player.GetComponent<FPSInputController>().enabled = true;
				player.GetComponent<CharacterMotor>().enabled = true;
				player.GetComponent<CharacterMotor>().jumping.enabled = true;
				hudDisplay.showMessageBox = false;
				GameGlobals.playerUsesEMFComputer = false;
				// For the dangerous substance the mission ends here with no pumping; every other
				// substance goes on to the marker step.
				if(substanz == SUBSTANZ.HOCHGEFAEHRLICH) {
					GameGlobals.missionAuslaufendeKofferActive = false;
					location.SetActiveRecursively(false);
					hudDisplay.messageBoxTextID = "ID_AUSLAUFENDE_KOFFER_MISSION_DONE";
					hudDisplay.showMessageBox = true;
				}
				else {
					hudDisplay.helpText = "ID_HELP_AUSLAUFENDE_KOFFER_03";
					hudDisplay.showF1Button = true;
					missionState = 5;
					markierung.active = true;
				}
			}
		}
		// wait for correct object in hand and click on target
		else if(missionState == 5) {
			// All three conditions are needed: the pump in hand, standing within 2.5 units of the
			// marker, and F on that frame.
			if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.PUMPE) {
				if(Vector3.Distance(player.transform.position, markierung.transform.position) < 2.5f) {
					if(Input.GetKeyDown(KeyCode.F)) {
						GameGlobals.pumpe_aufgestellt = true;
						hudArmsObjects.putObjectsBackPlaySound();
						GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
						pumpe_fass.active = true;
						schlauch.active = true;
						markierung.active = false;
						missionState = 6;
						hudDisplay.showF1Button = false;
					}
					else {
						// In range with the pump but before F, the HUD shows the pump interaction
						// hint.
						hudDisplay.interactionPumpe = true;
					}
				}
			}	
		}
		// pump away
		else if(missionState == 6) {
			hudDisplay.showProgressBar = true;
			// Progress is computed before the scale shrinks, so it lags one frame; with scale at
			// 0.6 the bar shows 0.4.
			hudDisplay.progressValue = (1.0f - scale) / 1.0f;
			// Shrinks by 0.1 per second, so pumping out the full liquid takes about ten seconds.
			scale -= Time.deltaTime * 0.1f;
			// The scale can drop a little below zero in the last frame, so it is clamped to zero
			// for the scale set at the end of Update.
			if(scale <= 0.0f) {
				hudDisplay.showProgressBar = false;
				fluessigkeit.active = false;
				scale = 0.0f;
				hudDisplay.messageBoxTextID = "ID_AUSLAUFENDE_KOFFER_ABPUMPEN_FERTIG";
				hudDisplay.showMessageBox = true;
				missionState = 7;
			}
		}
		// wait for key
		else if(missionState == 7) {
			if(Input.GetKeyDown(KeyCode.F)) {
				hudDisplay.showMessageBox = false;
				hudDisplay.helpText = "ID_HELP_AUSLAUFENDE_KOFFER_04";
				hudDisplay.showF1Button = true;
				missionState = 8;
			}
		}
		// pickup the pump and put it back to the armored vehicle
		else if(missionState == 8) {
			// Pickup range is measured from the camera, not from the player object as in state 5.
			if(Vector3.Distance(mainCamera.transform.position, pumpe_fass.transform.position) < 2.5f) {
				if(Input.GetKeyDown(KeyCode.F)) {
					// Pickup works only with empty hands; F while holding something else does
					// nothing.
					if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) {
						GameGlobals.pumpe_aufgestellt = false;
						hudArmsObjects.putObjectsBackPlaySound();
						GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.PUMPE;
						pumpe_fass.active = false;
						schlauch.active = false;
						missionState = 9;
					}
				}
				else {
					hudDisplay.interactionPumpe = true;
				}
			}
		}
		// wait till pump is put back in the container
		else if(missionState == 9) {
			// The mission ends once other code stores the pump and sets the held object back to
			// NICHTS.
			if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) {
				hudDisplay.messageBoxTextID = "ID_AUSLAUFENDE_KOFFER_MISSION_DONE";
				hudDisplay.showMessageBox = true;
				
				GameGlobals.missionAuslaufendeKofferActive = false;
				location.SetActiveRecursively(false);
				hudDisplay.showF1Button = false;
			}
		}

		// rotate the marker sign
		markierung.transform.localEulerAngles = new Vector3(0, angle, 0);
		// Turns the marker 40 degrees per second, a full turn in nine seconds, and wraps at 360 so
		// the angle stays small.
		angle = (angle + Time.deltaTime * 40.0f) % 360.0f;
		
		// Applied every frame so that the shrink in state 6 shows at once.
		fluessigkeit.transform.localScale = new Vector3(scale, scale, scale);
	}

}
