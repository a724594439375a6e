/*
 * Lets the player start a timed exercise with the F key at one of four stations: Laufband1,
 * Laufband2, Hantelbank1 or Hantelbank2. Update runs a state machine on sportMode: 0 waits near a
 * station, 1 animates a Laufband session and 2 a Hantelbank session. Starting a session hides the
 * player, disables the camera scripts, sets the global game state and parents the main camera to
 * the station's CameraRefPos child. A session ends when the HUD progress value reaches 1, or when
 * the alarm state is anything other than KEIN_ALARM or ALARM_WAIT_FOR_EVENT. On ending it
 * unparents the camera, restores the station visuals and increments a GameGlobals vitality
 * counter.
 */
using UnityEngine;

public class Sport : MonoBehaviour {
	
	private HUDDisplay hudDisplay;
	
	public bool sportActive = false;
	public int sportMode = 0;
	public GameObject Laufband1;
	public GameObject Laufband2;
	public GameObject Hantelbank1;
	public GameObject Hantelbank2;
	private GameObject laufband1CameraRefPos;
	private GameObject laufband2CameraRefPos;
	private GameObject hantelbank1CameraRefPos;
	private GameObject hantelbank2CameraRefPos;
	
	private GameObject laufband1Arme;
	private GameObject laufband2Arme;
	private GameObject hantelstange1Animiert;
	private GameObject hantelstange2Animiert;
	private GameObject hantelstange1Static;
	private GameObject hantelstange2Static;
	
	private GameObject armeLaufband;
	private GameObject kopfLaufband;
	private GameObject hantelstangeAnimiert;
	private GameObject hantelstangeStatic;
	
	private GameObject mainCamera;
	private GameObject player;
	private FreeflightCamera freeflight_camera_script;
	private VehicleInsideCamera vehicle_inside_camera_script;
	private VehicleOutsideCamera vehicle_outside_camera_script;
	private ActionCamera vehicle_action_camera_script;
	private CameraCarFollow vehicle_follow_camera_script;
	
	private int hantelMode;
	private float hantelPos;
	private float counter;
	
	private float laufbandPos;
	private int laufbandMode;
	
	
	void Awake () {
		sportMode = 0;
		sportActive = false;
		// The scene must contain MainCamera, Player and HUD, because each GetComponent call right
		// after a Find would throw on a null result.
		mainCamera = GameObject.Find("MainCamera");
		player = GameObject.Find("Player");
		hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
		freeflight_camera_script = mainCamera.GetComponent<FreeflightCamera>();
		vehicle_inside_camera_script = mainCamera.GetComponent<VehicleInsideCamera>();
		vehicle_outside_camera_script = mainCamera.GetComponent<VehicleOutsideCamera>();
		vehicle_action_camera_script = mainCamera.GetComponent<ActionCamera>();
		vehicle_follow_camera_script = mainCamera.GetComponent<CameraCarFollow>();
		
		laufband1CameraRefPos = Laufband1.transform.Find("CameraRefPos").gameObject;
		laufband2CameraRefPos = Laufband2.transform.Find("CameraRefPos").gameObject;
		hantelbank1CameraRefPos = Hantelbank1.transform.Find("CameraRefPos").gameObject;
		hantelbank2CameraRefPos = Hantelbank2.transform.Find("CameraRefPos").gameObject;
		
		laufband1Arme = Laufband1.transform.Find("arm_links").gameObject;
		laufband2Arme = Laufband2.transform.Find("arm_links").gameObject;
		hantelstange1Animiert = Hantelbank1.transform.Find("hantelstange_animiert").gameObject;
		hantelstange2Animiert = Hantelbank2.transform.Find("hantelstange_animiert").gameObject;
		hantelstange1Static = Hantelbank1.transform.Find("hantelstange").gameObject;
		hantelstange2Static = Hantelbank2.transform.Find("hantelstange").gameObject;
		
		// The animated parts start hidden and the static bars shown; entering a session swaps them
		// and ending it swaps them back.
		laufband1Arme.SetActiveRecursively(false);
		laufband2Arme.SetActiveRecursively(false);
		hantelstange1Animiert.SetActiveRecursively(false);
		hantelstange2Animiert.SetActiveRecursively(false);
		hantelstange1Static.SetActiveRecursively(true);
		hantelstange2Static.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Compares the squared distance with maxDist squared, so no square root is needed; for maxDist
	/// 1.3 the squared threshold is 1.69. The bound is strict, so a point exactly maxDist away
	/// counts as out of range.
	/// </summary>
	bool Distance(Vector3 pos1, Vector3 pos2, float maxDist) {
		float dist = (pos1.x - pos2.x) * (pos1.x - pos2.x) +
					 (pos1.y - pos2.y) * (pos1.y - pos2.y) +
					 (pos1.z - pos2.z) * (pos1.z - pos2.z);
		return dist < maxDist * maxDist;
	}
	
	
	void Update () {
		if (sportMode == 0) {
			// While idle, no station reacts during an active alarm, while the player holds an
			// object, or in the tutorial state.
			if (GameGlobals.alarmState != GameGlobals.AlarmState.KEIN_ALARM && GameGlobals.alarmState != GameGlobals.AlarmState.ALARM_WAIT_FOR_EVENT) return;
			if (GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.NICHTS) return;
			if (GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.TUTORIAL_MAIN) return;
			
			// The stations are tested in a fixed else-if order, so a player within range of
			// several only reaches the first. Laufband stations use radius 1.3 and Hantelbank
			// stations 2.0.
			if (Distance(player.transform.position, laufband1CameraRefPos.transform.position, 1.3f)) {
				// Returning here when interaction is disabled also skips the interaction hand
				// hint.
				if (!GameGlobals.playerInteractionEnabled) return;
				if (Input.GetKeyDown(KeyCode.F)) {
					hudDisplay.showProgressBar = true;
					hudDisplay.progressValue = 0.0f;
					
					freeflight_camera_script.enabled = false;
					vehicle_inside_camera_script.enabled = false;
					vehicle_outside_camera_script.enabled = false;
					vehicle_action_camera_script.enabled = false;
					vehicle_follow_camera_script.enabled = false;
					player.SetActiveRecursively(false);
					
					GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SPORT;
					GameGlobals.player_mode = GameGlobals.PLAYER_MODE.SPORT;
					
					// Zeroing the local position and rotation after reparenting puts the camera
					// exactly on the station's CameraRefPos.
					mainCamera.transform.parent = laufband1CameraRefPos.transform;
					mainCamera.transform.localPosition = Vector3.zero;
					mainCamera.transform.localEulerAngles = Vector3.zero;
					
					armeLaufband = laufband1Arme;
					// kopfLaufband is the CameraRefPos itself, so moving it in mode 1 moves the
					// parented camera up and down.
					kopfLaufband = laufband1CameraRefPos;
					
					armeLaufband.SetActiveRecursively(true);
					
					// Starts at the bottom of the bob range; mode 1 swings laufbandPos between
					// this value and 1.9.
					laufbandPos = 1.807217f;
					laufbandMode = 0;
					
					sportActive = true;
					sportMode = 1;
				} else {
					hudDisplay.interactionHand = true;
				}
				
			} else if (Distance(player.transform.position, laufband2CameraRefPos.transform.position, 1.3f)) {
				if (!GameGlobals.playerInteractionEnabled) return;
				if (Input.GetKeyDown(KeyCode.F)) {
					hudDisplay.showProgressBar = true;
					hudDisplay.progressValue = 0.0f;
					
					freeflight_camera_script.enabled = false;
					vehicle_inside_camera_script.enabled = false;
					vehicle_outside_camera_script.enabled = false;
					vehicle_action_camera_script.enabled = false;
					vehicle_follow_camera_script.enabled = false;
					player.SetActiveRecursively(false);
					
					GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SPORT;
					GameGlobals.player_mode = GameGlobals.PLAYER_MODE.SPORT;
					
					mainCamera.transform.parent = laufband2CameraRefPos.transform;
					mainCamera.transform.localPosition = Vector3.zero;
					mainCamera.transform.localEulerAngles = Vector3.zero;
					
					armeLaufband = laufband2Arme;
					kopfLaufband = laufband2CameraRefPos;
					
					armeLaufband.SetActiveRecursively(true);
					
					laufbandPos = 1.807217f;
					laufbandMode = 0;
					
					sportActive = true;
					sportMode = 1;
				} else {
					hudDisplay.interactionHand = true;
				}
				
			} else if (Distance(player.transform.position, hantelbank1CameraRefPos.transform.position, 2.0f)) {
				if (!GameGlobals.playerInteractionEnabled) return;
				if (Input.GetKeyDown(KeyCode.F)) {
					hudDisplay.showProgressBar = true;
					hudDisplay.progressValue = 0.0f;
					
					freeflight_camera_script.enabled = false;
					vehicle_inside_camera_script.enabled = false;
					vehicle_outside_camera_script.enabled = false;
					vehicle_action_camera_script.enabled = false;
					vehicle_follow_camera_script.enabled = false;
					player.SetActiveRecursively(false);
					
					GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SPORT;
					GameGlobals.player_mode = GameGlobals.PLAYER_MODE.SPORT;
					
					mainCamera.transform.parent = hantelbank1CameraRefPos.transform;
					mainCamera.transform.localPosition = Vector3.zero;
					mainCamera.transform.localEulerAngles = Vector3.zero;
					
					hantelstangeStatic = hantelstange1Static;
					hantelstangeAnimiert = hantelstange1Animiert;
					
					hantelstangeStatic.SetActiveRecursively(false);
					// The chosen bar pair is kept in the shared fields so that the ending branch
					// restores the same bench.
					hantelstangeAnimiert.SetActiveRecursively(true);
					hantelMode = 0;
					hantelPos = 0.770f;
					
					sportActive = true;
					sportMode = 2;
				} else {
					hudDisplay.interactionHand = true;
				}
				
			} else if (Distance(player.transform.position, hantelbank2CameraRefPos.transform.position, 2.0f)) {
				if (!GameGlobals.playerInteractionEnabled) return;
				if (Input.GetKeyDown(KeyCode.F)) {
					hudDisplay.showProgressBar = true;
					hudDisplay.progressValue = 0.0f;
					
					freeflight_camera_script.enabled = false;
					vehicle_inside_camera_script.enabled = false;
					vehicle_outside_camera_script.enabled = false;
					vehicle_action_camera_script.enabled = false;
					vehicle_follow_camera_script.enabled = false;
					player.SetActiveRecursively(false);
					
					GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SPORT;
					GameGlobals.player_mode = GameGlobals.PLAYER_MODE.SPORT;
					
					mainCamera.transform.parent = hantelbank2CameraRefPos.transform;
					mainCamera.transform.localPosition = Vector3.zero;
					mainCamera.transform.localEulerAngles = Vector3.zero;
					
					hantelstangeStatic = hantelstange2Static;
					hantelstangeAnimiert = hantelstange2Animiert;
					
					hantelstangeStatic.SetActiveRecursively(false);
					hantelstangeAnimiert.SetActiveRecursively(true);
					hantelMode = 0;
					hantelPos = 0.770f;
					
					sportActive = true;
					sportMode = 2;
				} else {
					hudDisplay.interactionHand = true;
				}
			}
		} else if (sportMode == 1) {
			// Laufband
			
			// Auf- und Abbewegung
			if (laufbandMode == 0) {
				// Rises at 0.2 per second, so going from 1.807217 to 1.9 takes about 0.46 s.
				laufbandPos += Time.deltaTime * 0.2f;
				if (laufbandPos >= 1.9f) {
					laufbandMode = 1;
				}
			}
			// This is not an else-if, so on the frame mode 0 reaches 1.9 this block also runs and
			// starts descending at once. A full up-and-down cycle takes about 0.93 s.
			if (laufbandMode == 1) {
				laufbandPos -= Time.deltaTime * 0.2f;
				if (laufbandPos < 1.807217f) {
					laufbandMode = 0;
				}
			}
			kopfLaufband.transform.localPosition = new Vector3(0.0f, laufbandPos, 0.2734797f);
			
			
			// At 0.2 per second a Laufband session lasts 5 s. Either the full bar or an alarm ends
			// it, and an alarm that ends it early still increments the counter below.
			hudDisplay.progressValue += Time.deltaTime * 0.2f;
			if (hudDisplay.progressValue >= 1.0f | (GameGlobals.alarmState != GameGlobals.AlarmState.KEIN_ALARM && GameGlobals.alarmState != GameGlobals.AlarmState.ALARM_WAIT_FOR_EVENT)) {
				hudDisplay.progressValue = 1.0f;
				hudDisplay.showProgressBar = false;
				
				mainCamera.transform.parent = null;
				
				armeLaufband.SetActiveRecursively(false);
				
				sportMode = 0;
				sportActive = false;
				
				GameGlobals.vitalityKonditionstraining += 1;
			}
		} else if (sportMode == 2) {
			// Hantelstange
			
			// Auf- und Abbewegung
			if (hantelMode == 0) {
				// One lift cycle goes up from 0.770 to 1.150 at 0.7 per second (about 0.54 s) and
				// holds 0.3 s. It then goes down at 0.9 per second (about 0.42 s) and holds 0.4 s,
				// about 1.66 s in all. Modes 1 and 3 count counter down for the holds.
				hantelPos += Time.deltaTime * 0.7f;
				if (hantelPos >= 1.150f) {
					hantelMode = 1;
					counter = 0.3f;
				}
			} else if (hantelMode == 1) {
				counter -= Time.deltaTime;
				if (counter <= 0.0f) {
					hantelMode = 2;
				}
			} else if (hantelMode == 2) {
				hantelPos -= Time.deltaTime * 0.9f;
				if (hantelPos < 0.770f) {
					hantelMode = 3;
					counter = 0.4f;
				}
			} else if (hantelMode == 3) {
				counter -= Time.deltaTime;
				if (counter <= 0.0f) {
					hantelMode = 0;
				}
			}
			hantelstangeAnimiert.transform.localPosition = new Vector3(0.0f, hantelPos, -0.2669554f);
			
			
			// At 0.05 per second a bench session lasts 20 s, four times a Laufband session; an
			// alarm ends it early as in mode 1.
			hudDisplay.progressValue += Time.deltaTime * 0.05f;
			if (hudDisplay.progressValue >= 1.0f | (GameGlobals.alarmState != GameGlobals.AlarmState.KEIN_ALARM && GameGlobals.alarmState != GameGlobals.AlarmState.ALARM_WAIT_FOR_EVENT)) {
				hudDisplay.progressValue = 1.0f;
				hudDisplay.showProgressBar = false;
				
				mainCamera.transform.parent = null;
				
				// Shows the static bar again and hides the animated one, undoing the swap made on
				// entry.
				hantelstangeStatic.SetActiveRecursively(true);
				hantelstangeAnimiert.SetActiveRecursively(false);
				
				sportMode = 0;
				sportActive = false;
				
				GameGlobals.vitalityKrafttraining += 1;
			}
		}
	}
	
}
