/*
 * Extends the base vehicle AI controller with a hecktuere and a schiebetuere, each animated by a
 * frame-driven state machine, plus walking-player interactions that change which object the player
 * holds, send out a robot, or use a computer. Awake caches child objects, sound templates and the
 * three camera scripts on MainCamera. Update runs the base logic and advances the state machines
 * in tuerenControl. Then, only when the AI driver is not driving, it reads keys near the doors and
 * writes the resulting angle and position onto the door objects. Input never moves a door
 * directly: it only sets the StartOpenAnim/StartCloseAnim flags, which tuerenControl consumes. The
 * robot swap toggles the shared GameGlobals.player_mode between LAUFEN and ROBOTER, and that mode
 * selects which input branch Update takes.
 */
using UnityEngine;

public class VehicleAIControllerEmf : VehicleAIController
{

	/// <summary>
	/// Becomes true only once the schiebetuere reaches its fully open mode 3, and false as soon as
	/// closing starts. Update reads it to choose between the open and close prompts and to offer
	/// the computer.
	/// </summary>
	public bool schiebetuereOffen = false;
	/// <summary>
	/// One-shot requests: input sets them, and tuerenControl clears them when it accepts them in
	/// the matching idle mode.
	/// </summary>
	public bool schiebetuereStartOpenAnim = false;
	public bool schiebetuereStartCloseAnim = false;
	public bool hecktuereOffen = false;
	public bool hecktuereStartOpenAnim = false;
	public bool hecktuereStartCloseAnim = false;

	/// <summary>
	/// hecktuere state: 0 closed and idle, 1 opening, 2 open and idle, any other value closing.
	/// </summary>
	private int hecktuereMode = 0;
	/// <summary>
	/// schiebetuere state: 0 closed, 1 moving out along X, 2 sliding along Z, 3 open, 4 sliding
	/// back along Z, any other value moving back along X.
	/// </summary>
	private int schiebetuereMode = 0;
	
	private GameObject position_hecktuere;
	private GameObject position_seitentuere;
	private GameObject hecktuereLinks;
	private GameObject hecktuereRechts;
	private GameObject schiebetuere;
	private GameObject positionRoboter;
	private GameObject computerPosition;
	private GameObject cockpit;
	/// <summary>
	/// Hinge angle in degrees, kept in 0..100, applied as +angle to the left part and -angle to the
	/// right part.
	/// </summary>
	private float hecktuerenAngle = 0.0f;
	/// <summary>
	/// Local X and Z of the schiebetuere. The closed pose is (0.78, 0.592) and the open pose is
	/// (0.85, -0.263).
	/// </summary>
	private float schiebetuereXPos;
	private float schiebetuereZPos;
	private Quaternion resetRotation;
	private Vector3 resetPosition;
	private SkinnedMeshRenderer fahrer;
	private GameObject soundVanDoorClose;
	private GameObject soundVanShiftdoorOpen;
	private GameObject soundVanShiftdoorClose;

	private GameObject roboter;
	private GameObject spielerFahrzeuge;
	private GameObject roboterImFahrzeug;
	private VehicleOutsideCamera vehicle_outside_camera_script;
	private ActionCamera vehicle_action_camera_script;
	private CameraCarFollow vehicle_follow_camera_script;

	/// <summary>
	/// Caches every child by path. transform.Find returns null for a missing path, so a renamed
	/// child makes the .gameObject access throw here. It starts with the inside robot model shown,
	/// the scene robot, cockpit and driver mesh hidden, and both doors closed.
	/// </summary>
	public override void Awake(){
		base.Awake();
		// All three camera scripts must sit on the object named MainCamera, because Update
		// switches between them by toggling enabled.
		vehicle_outside_camera_script = GameObject.Find("MainCamera").GetComponent<VehicleOutsideCamera>();
		vehicle_action_camera_script = GameObject.Find("MainCamera").GetComponent<ActionCamera>();
		vehicle_follow_camera_script = GameObject.Find("MainCamera").GetComponent<CameraCarFollow>();
		position_hecktuere = transform.Find("position_hecktuere").gameObject;
		position_seitentuere = transform.Find("position_seitentuere").gameObject;
		positionRoboter = transform.Find("position_roboter").gameObject;
		computerPosition = transform.Find("body_main/computerPosition").gameObject;
		hecktuereLinks = transform.Find("body_main/hecktuere_links").gameObject;
		hecktuereRechts = transform.Find("body_main/hecktuere_rechts").gameObject;
		schiebetuere = transform.Find("body_main/tuere_seite").gameObject;
		roboterImFahrzeug = transform.Find("body_main/roboter").gameObject;
		roboterImFahrzeug.SetActiveRecursively(true);
		fahrer = transform.Find("body_main/Fahrer/fman_mask_12_4_12_helm/jrig00").gameObject.GetComponent<SkinnedMeshRenderer>();
		fahrer.enabled = false;
		sfxMotorStart = DynamicSoundEffects.transform.Find("sfx_motorTransporterStart").gameObject;
		sfxMotorRun = DynamicSoundEffects.transform.Find("sfx_motorTransporterRun").gameObject;
		sfxMotorStop = DynamicSoundEffects.transform.Find("sfx_motorTransporterStop").gameObject;
		soundPosMotor = transform.Find("soundPosMotor").gameObject;
		cockpit = transform.Find("body_main/cockpit").gameObject;
		cockpit.SetActiveRecursively(false);
		schiebetuereOffen = false;
		schiebetuereStartOpenAnim = false;
		schiebetuereStartCloseAnim = false;
		hecktuereOffen = false;
		hecktuereStartOpenAnim = false;
		hecktuereStartCloseAnim = false;
		hecktuereMode = 0;
		schiebetuereMode = 0;
		hecktuerenAngle = 0.0f;
		// Closed pose of the schiebetuere. The same constants recur in tuerenControl and reset, so
		// all of them must change together.
		schiebetuereXPos = 0.78f;
		schiebetuereZPos = 0.592f;
		soundVanDoorClose = DynamicSoundEffects.transform.Find("sfx_van_door_close").gameObject;
		soundVanShiftdoorOpen = DynamicSoundEffects.transform.Find("sfx_van_shiftdoor_open").gameObject;
		soundVanShiftdoorClose = DynamicSoundEffects.transform.Find("sfx_van_shiftdoor_close").gameObject;
		spielerFahrzeuge = GameObject.Find("Fahrzeuge_Spieler");
		// Requires a Fahrzeuge_Spieler object with an ABC_Roboter child; that child stays inactive
		// until the player sends it out.
		roboter = spielerFahrzeuge.transform.Find("ABC_Roboter").gameObject;
		roboter.SetActiveRecursively(false);
	}


	/// <summary>
	/// Hides the cockpit again after the base initialisation.
	/// </summary>
	public override void initAICar(){
		base.initAICar();
		cockpit.SetActiveRecursively(false);
	}

	/// <summary>
	/// Advances both state machines by one frame, scaling every step by Time.deltaTime so speed
	/// does not depend on frame rate. Example: at 120 degrees per second the hecktuere reaches the
	/// 100 degree clamp in about 0.83 s.
	/// </summary>
	void tuerenControl(){
		if(hecktuereMode == 0){
			if(hecktuereStartOpenAnim){
				hecktuereStartOpenAnim = false;
				hecktuereMode = 1;
			}
		}else if(hecktuereMode == 1){
			hecktuerenAngle += Time.deltaTime*120.0f;
			// Clamping to exactly 100 keeps the end pose fixed even when the last step overshoots.
			if(hecktuerenAngle >= 100.0f){
				hecktuerenAngle = 100.0f;
				hecktuereOffen = true;
				hecktuereMode = 2;
			}
		}else if(hecktuereMode == 2){
			if(hecktuereStartCloseAnim){
				hecktuereStartCloseAnim = false;
				hecktuereOffen = false;
				hecktuereMode = 3;
			}
		}else{
			// Closing. The close sound is spawned only once, on the frame the angle reaches 0.
			hecktuerenAngle -= Time.deltaTime*120.0f;
			if(hecktuerenAngle <= 0.0f){
				// Each sound is a fresh copy of a template, parented under DynamicSoundEffects,
				// placed at the door position and then activated.
				GameObject tempSVDoorClose = (GameObject)Instantiate(soundVanDoorClose);
				tempSVDoorClose.transform.parent = DynamicSoundEffects.transform;
				tempSVDoorClose.transform.position = position_hecktuere.transform.position;
				tempSVDoorClose.active = true;
				hecktuerenAngle = 0.0f;
				hecktuereMode = 0;
			}
		}


		if(schiebetuereMode == 0){
			if(schiebetuereStartOpenAnim){
				// The schiebetuere sounds play when a motion starts, whereas the hecktuere sound
				// plays at the end of closing.
				GameObject tempSVShiftDoorOpen = (GameObject)Instantiate(soundVanShiftdoorOpen);
				tempSVShiftDoorOpen.transform.parent = DynamicSoundEffects.transform;
				tempSVShiftDoorOpen.transform.position = position_seitentuere.transform.position;
				tempSVShiftDoorOpen.active = true;
				schiebetuereMode = 1;
				schiebetuereStartOpenAnim = false;
				// Snaps to the closed pose so the motion always starts from the known values.
				schiebetuereXPos = 0.78f;
				schiebetuereZPos = 0.592f;
			}
		}else if(schiebetuereMode == 1){
			// Opening has two phases. X moves from 0.78 to 0.85 at 0.5 per second (about 0.14 s),
			// then Z moves from 0.592 to -0.263 at 0.5 per second (about 1.71 s).
			schiebetuereXPos += Time.deltaTime*0.5f;
			if(schiebetuereXPos >= 0.85f){
				schiebetuereXPos = 0.85f;
				schiebetuereMode = 2;
			}
		}else if(schiebetuereMode == 2){
			schiebetuereZPos -= Time.deltaTime*0.5f;
			if(schiebetuereZPos <= -0.263f){
				schiebetuereMode = 3;
				schiebetuereZPos = -0.263f;
				// Reported open only after both phases finish, so the computer prompt appears only
				// in the fully open pose.
				schiebetuereOffen = true;
			}
		}else if(schiebetuereMode == 3){
			if(schiebetuereStartCloseAnim){
				GameObject tempSVShiftDoorClose = (GameObject)Instantiate(soundVanShiftdoorClose);
				tempSVShiftDoorClose.transform.parent = DynamicSoundEffects.transform;
				tempSVShiftDoorClose.transform.position = position_seitentuere.transform.position;
				tempSVShiftDoorClose.active = true;
				schiebetuereOffen = false;
				schiebetuereMode = 4;
				schiebetuereStartCloseAnim = false;
				schiebetuereXPos = 0.85f;
				schiebetuereZPos = -0.263f;
			}
		}else if(schiebetuereMode == 4){
			// Closing reverses the phases: Z returns at 0.55 per second (about 1.55 s), then X
			// returns at 0.5 per second.
			schiebetuereZPos += Time.deltaTime*0.55f;
			if(schiebetuereZPos >= 0.592f){
				schiebetuereMode = 5;
				schiebetuereZPos = 0.592f;
			}
		}else{
			schiebetuereXPos -= Time.deltaTime*0.5f;
			if(schiebetuereXPos <= 0.78f){
				schiebetuereXPos = 0.78f;
				schiebetuereMode = 0;
			}
		}
	}

	/// <summary>
	/// Returns both doors to closed idle mode 0 and hides the driver. The StartCloseAnim flags are
	/// left true, but tuerenControl reads them only in the open idle modes, so they remain pending
	/// until a door reaches one of those modes.
	/// </summary>
	public override void reset(){
		base.reset();
		schiebetuereOffen = false;
		schiebetuereStartOpenAnim = false;
		schiebetuereStartCloseAnim = true;
		hecktuereOffen = false;
		hecktuereStartOpenAnim = false;
		hecktuereStartCloseAnim = true;
		hecktuereMode = 0;
		schiebetuereMode = 0;
		hecktuerenAngle = 0.0f;
		schiebetuereXPos = 0.78f;
		schiebetuereZPos = 0.592f;
		fahrer.enabled = false;
	}

	/// <summary>
	/// The state machines advance before the driving check, so door animation keeps running while
	/// driving. The early return then skips the pose writes at the end of this method.
	/// </summary>
	public override void Update(){
		base.Update();
		tuerenControl();
		// The driver mesh is visible only while the AI driver is driving, and in that case no
		// player input is read.
		if(!aiDriver.IsDriving()){
			fahrer.enabled = false;
		}else{
			fahrer.enabled = true;
			return;
		}
		// Walking branch: interactions are offered only while player interaction is enabled
		// globally.
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN && GameGlobals.playerInteractionEnabled){
			if(Distance(position_hecktuere.transform.position, player.transform.position,1.0f) ){
				// Requests are accepted only in the idle modes 0 and 2, so pressing E during a
				// swing does nothing.
				if(hecktuereMode == 0 | hecktuereMode == 2){
					if(Input.GetKeyDown(KeyCode.E)){
						if(hecktuereOffen){
							hecktuereStartCloseAnim = true;
						}else{
							hecktuereStartOpenAnim = true;
						}
					}else{
						// When E is not pressed, a HUD prompt flag is set for this frame instead.
						if(!hecktuereOffen){
							hudDisplay.interactionHecktuereOeffnen = true;
						}else{
							hudDisplay.interactionHecktuereSchliessen = true;
						}
					}
				}
				// Item and robot interactions need the hecktuere fully open and no message box
				// showing.
				if(hecktuereOffen && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey){
					if(Input.GetKeyDown(KeyCode.F)){
						// With nothing held, F hands over the FEUERLOESCHER with the fill level
						// stored in slot 6 of the shared array. When the player already holds it,
						// F writes the current level back to that slot.
						if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS){
							hudArmsObjects.putObjectsBackPlaySound();
							GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.FEUERLOESCHER;
							hudDisplay.loeschmittelanzeigeActive = true;
							GameGlobals.feuerloescherFuellstandHolding = GameGlobals.feuerloescherFuellstand[6];
						}else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.FEUERLOESCHER){
							hudArmsObjects.putObjectsBackPlaySound();
							GameGlobals.feuerloescherFuellstand[6] = GameGlobals.feuerloescherFuellstandHolding;
						}
					}else{
						hudDisplay.interactionFeuerloescher = true;
					}
					if(Input.GetKeyDown(KeyCode.G)){
						// G works the same way for the GEIGERZAEHLER, which has no fill level.
						if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS){
							hudArmsObjects.putObjectsBackPlaySound();
							GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.GEIGERZAEHLER;
						}else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.GEIGERZAEHLER){
							hudArmsObjects.putObjectsBackPlaySound();
						}
					}else{
						hudDisplay.interactionGeigerzaehler = true;
					}
					if(Input.GetKeyDown(KeyCode.H)){
						hudArmsObjects.putObjectsBackPlaySound();
						// H sends out the robot. It hides the inside model, places the scene robot
						// at position_roboter and switches player_mode to ROBOTER. It also
						// deactivates the player and leaves the follow camera as the only enabled
						// camera script, resetting all three.
						roboterImFahrzeug.SetActiveRecursively(false);
						roboter.SetActiveRecursively(true);
						roboter.transform.position = positionRoboter.transform.position;
						roboter.transform.rotation = positionRoboter.transform.rotation;
						GameGlobals.player_mode = GameGlobals.PLAYER_MODE.ROBOTER;
						player.SetActiveRecursively(false);
						vehicle_outside_camera_script.enabled = false;
						vehicle_action_camera_script.enabled = false;
						vehicle_follow_camera_script.enabled = true;
						this.vehicle_outside_camera_script.Reset();
						this.vehicle_action_camera_script.reset();
						this.vehicle_follow_camera_script.reset();
					}else{
						hudDisplay.interactionRoboter = true;
					}
				}
			}
			// Operator precedence groups this as Distance && (mode 0 | mode 3), so only the two
			// idle modes within the 0.5 radius accept E.
			if(Distance(position_seitentuere.transform.position,player.transform.position,0.5f) && schiebetuereMode == 0 | schiebetuereMode == 3){
				if(Input.GetKeyDown(KeyCode.E)){
					if(schiebetuereOffen){
						schiebetuereStartCloseAnim = true;
					}else{
						schiebetuereStartOpenAnim = true;
					}
				}else{
					if(!schiebetuereOffen){
						hudDisplay.interactionSchiebetuereOeffnen = true;
					}else{
						hudDisplay.interactionSchiebetuereSchliessen = true;
					}
				}
			}
			if(schiebetuereOffen && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey && Distance(player.transform.position, position_seitentuere.transform.position,1.0f) ){
				// Publishes this vehicle's computerPosition to GameGlobals on every frame the
				// player is near the open schiebetuere. F only raises playerUsesEMFComputer, and
				// nothing here clears that flag.
				GameGlobals.emfComputerPosition = this.computerPosition;
				if(Input.GetKeyDown(KeyCode.F)){
					GameGlobals.playerUsesEMFComputer = true;
				}else{
					hudDisplay.interactionComputer = true;
				}
			}
		}else if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.ROBOTER){

			// Records current camera state
			hudDisplay.showF6ButtonOn = vehicle_follow_camera_script.enabled;
			hudDisplay.showF6ButtonOff = !vehicle_follow_camera_script.enabled;
			hudDisplay.showF7ButtonOn = vehicle_outside_camera_script.enabled;
			hudDisplay.showF7ButtonOff = !vehicle_outside_camera_script.enabled;
			hudDisplay.showF8ButtonOn = vehicle_action_camera_script.enabled;
			hudDisplay.showF8ButtonOff = !vehicle_action_camera_script.enabled;

			// F6 and F8 always switch to and reset their camera. F7 acts only when the outside
			// camera is not already enabled, so pressing F7 again does not reset it.
			if(Input.GetKeyDown(KeyCode.F6)){
				vehicle_outside_camera_script.enabled = false;
				vehicle_action_camera_script.enabled = false;
				vehicle_follow_camera_script.enabled = true;
				this.vehicle_follow_camera_script.reset();
			}else if(Input.GetKeyDown(KeyCode.F7)){
				if(!vehicle_outside_camera_script.enabled){
					vehicle_outside_camera_script.enabled = true;
					this.vehicle_outside_camera_script.Reset();
					vehicle_action_camera_script.enabled = false;
					vehicle_follow_camera_script.enabled = false;
				}
			}else if(Input.GetKeyDown(KeyCode.F8)){
				vehicle_outside_camera_script.enabled = false;
				vehicle_action_camera_script.enabled = true;
				this.vehicle_action_camera_script.reset();
				vehicle_follow_camera_script.enabled = false;
			}
			// Returning requires the robot within 2.0 of position_hecktuere. It reverses the H
			// swap, turns off all three camera scripts and clears every F6-F8 button flag.
			if(Distance(this.roboter.transform.position, position_hecktuere.transform.position, 2.0f)){
				if(Input.GetKeyDown(KeyCode.H) && !hudDisplay.showMessageBoxAlarmbefehl  && !hudDisplay.showMessageBoxWaitKey){
					hudArmsObjects.putObjectsBackPlaySound();
					roboterImFahrzeug.SetActiveRecursively(true);
					roboter.SetActiveRecursively(false);
					GameGlobals.player_mode = GameGlobals.PLAYER_MODE.LAUFEN;
					player.SetActiveRecursively(true);
					vehicle_outside_camera_script.enabled = false;
					vehicle_action_camera_script.enabled = false;
					vehicle_follow_camera_script.enabled = false;
					hudDisplay.showF6ButtonOn = false;
					hudDisplay.showF6ButtonOff = false;
					hudDisplay.showF7ButtonOn = false;
					hudDisplay.showF7ButtonOff = false;
					hudDisplay.showF8ButtonOn = false;
					hudDisplay.showF8ButtonOff = false;
				}else{
					hudDisplay.interactionRoboter = true;
				}
			}
		}

		// Applies the state machine values to the door transforms; the schiebetuere keeps a fixed
		// local Y.
		hecktuereLinks.transform.localEulerAngles = new Vector3(0.0f, hecktuerenAngle, 0.0f);
		hecktuereRechts.transform.localEulerAngles = new Vector3(0.0f, -hecktuerenAngle, 0.0f);
		schiebetuere.transform.localPosition = new Vector3(schiebetuereXPos,1.039897f,schiebetuereZPos);
	}
}
