/*
 * Runs the extra equipment of one vehicle type on top of VehicleController. Awake caches child
 * objects by fixed hierarchy paths. Each Update then steps several state machines and writes their
 * results to transforms, lights and sounds: angriffSystemMode gates the monitor, dachwerfer and
 * lichtmast machines, while the two klappe machines and the gauges run alongside. Stopping works
 * in one direction: angriffSystemMode 2 puts monitorMode, dachwerfer_mode and lichtmastMode into
 * their return states. Mode 3 then waits until all of them and soundmode_pumpenmotor are back at
 * rest. enter_vehicle and exit_vehicle swap between cockpit and outside views and switch the HUD
 * gauges on or off.
 */
using UnityEngine;

/// <summary>
/// Overrides Awake, Update, enter_vehicle, exit_vehicle and vehicleSetInsideView, and calls the
/// base version first in each of those except vehicleSetInsideView.
/// </summary>
public class VehicleControllerPanther7 : VehicleController {

	/// <summary>
	/// Public state shared with enter_vehicle, which keeps driving input disabled whenever this is
	/// not 0. Update only re-enables driving input when mode 3 ends.
	/// </summary>
	public int angriffSystemMode;
	/// <summary>
	/// 0 parked, 1 swinging out to the front, 2 aimable, 3 swinging back to the parked pose; it
	/// never leaves 0 while dachwerfer_mode is not 0.
	/// </summary>
	public int monitorMode;
	
	/// <summary>
	/// Changed only in monitorMode 2 with O/P and kept between 0 and 0.25; it is not reset when the
	/// monitor parks.
	/// </summary>
	public float monitor_werfer_angle;

	/// <summary>
	/// True only while monitorMode is 2; every other monitor state clears it.
	/// </summary>
	public bool monitorWerferActive = false;

	/// <summary>
	/// Becomes true or false only once the open or close animation has finished, not when the
	/// request is made.
	/// </summary>
	public bool klappeLinksOffen = false;
	public bool klappeRechtsOffen = false;
	
	/// <summary>
	/// One-shot requests read by rollklappenControll, which clears each one only in the mode that
	/// can act on it. A request made in another mode stays set until that mode is reached.
	/// </summary>
	public bool klappeLinksStartOpenAnim = false;
	public bool klappeRechtsStartOpenAnim = false;
	public bool klappeLinksStartCloseAnim = false;
	public bool klappeRechtsStartCloseAnim = false;
	/// <summary>
	/// Per-flap state: 0 closed, 1 opening, 2 open, 3 closing. Awake does not set it, so it starts
	/// at the int default of 0.
	/// </summary>
	private int klappeLinksMode;
	private int klappeRechtsMode;
	
	/// <summary>
	/// Toggled with M while driving; while true, Update drains wasserfuellstand by 10 per second
	/// and clears this flag when the level reaches 0.
	/// </summary>
	public bool bodenduesenActive = false;
	
	public bool lichtmastLightsActive = false;
	/// <summary>
	/// Toggled with Alpha3. While true, the arrow keys and O/P go to the lichtmast instead of the
	/// monitor and dachwerfer, whose aiming code skips input then.
	/// </summary>
	public bool lichtmastControllsActive = false;
	/// <summary>
	/// 0 stowed, 1 rising to height 0.2, 2 player-controlled, 3 turning the mast and kopf back to
	/// 0, 4 lowering to height 0.
	/// </summary>
	public int lichtmastMode = 0;
	/// <summary>
	/// These three flags are recomputed each frame in lichtmastMode 2 to 4 and are true only while
	/// that axis is actually moving; hitting a limit clears them.
	/// </summary>
	public bool lichtmastRotationActive = false;
	public bool lichtmastMotionActive = false;
	public bool lichtmastKopfMotionActive = false;


	
	/// <summary>
	/// Normalized extension from 0 (stowed) to 1 (fully up); Update maps it linearly onto each
	/// arm's local Y between the _unten and _oben values.
	/// </summary>
	private	float lichtmastHeight;
	// body parts:
	private GameObject cockpit;
	private GameObject cockpit_shadow_cast;
	private GameObject cockpit_lenkrad;
	private GameObject body_main;
	
	private GameObject wheelVorne1Links;
	private GameObject wheelVorne1Rechts;
	private GameObject wheelVorne2Links;
	private GameObject wheelVorne2Rechts;
	private GameObject wheelHinten1Links;
	private GameObject wheelHinten1Rechts;
	private GameObject wheelHinten2Links;
	private GameObject wheelHinten2Rechts;
	
	private GameObject tireVorne1Links;
	private GameObject tireVorne1Rechts;
	private GameObject tireVorne2Links;
	private GameObject tireVorne2Rechts;
	private GameObject tireHinten1Links;
	private GameObject tireHinten1Rechts;
	private GameObject tireHinten2Links;
	private GameObject tireHinten2Rechts;
	
	private GameObject lichtmast;
	private GameObject lichtmast_arm1;
	private GameObject lichtmast_arm2;
	private GameObject lichtmast_arm3;
	private GameObject lichtmast_arm4;
	private GameObject lichtmast_kopf;
	
	private Light lichtmast_light1;
	private Light lichtmast_light2;
	
	// position objects:
	private GameObject position_klappe_links;
	private GameObject position_klappe_rechts;
	
	private Animation rollklappenAnimLinks;
	private Animation rollklappenAnimRechts;
	
	private GameObject kleinteile;
	
	private GameObject radaufhaengungVorne;
	private GameObject radaufhaengungHinten;
	
	private GameObject kastenLinks;
	private GameObject kastenRechts;
	
	private GameObject tachoNadel;
	private GameObject tankNadel;
	private GameObject drehzahlmesserNadel;
	
	private GameObject bodenduesen;

	/// <summary>
	/// Horizontal stays in -45..45 and vertical in -40..0 while aiming; mode 2 drives both back to
	/// exactly 0.
	/// </summary>
	private float dachwerfer_rot_horizonal;
	private float dachwerfer_rot_vertical;
	/// <summary>
	/// 0 idle, 1 spraying and aimable, 2 stopping its sound and turning back to 0,0; it only leaves
	/// 0 while monitorMode is 0.
	/// </summary>
	public int dachwerfer_mode;
	private GameObject dachwerfer_vertical_axis;
	private GameObject dachwerfer_horizontal_axis;
	public bool dachwerfer_active = false;
	
	/// <summary>
	/// Public, but Awake overwrites any assigned value with the nozzle found under
	/// dachwerfer_horizontal_axis.
	/// </summary>
	public GameObject duesenPosDachwerfer; // for sfx
	
	private GameObject monitorAchse1;
	private GameObject monitorAchse2;
	
	/// <summary>
	/// -90 is the parked pose and 0 the deployed front pose. In monitorMode 2 the player can move
	/// it within -45..45.
	/// </summary>
	private float monitorHorizontalAngle;
	private float monitorVerticalAngle;
	
	public GameObject duesenPosMonitor; // for sfx
	
	/// <summary>
	/// Both hold sound instances created when their system starts spraying; they are destroyed and
	/// set back to null when it stops, so a null value means no sound is playing.
	/// </summary>
	private GameObject monitorSound;
	private GameObject dachwerferSound;
	
	/// <summary>
	/// lichtmast_angle turns arm1 about Y within -180..180; lichtmast_kopf_angle tilts the kopf
	/// about Z within 0..90.
	/// </summary>
	private float lichtmast_angle;
	private float lichtmast_kopf_angle;
	
	/// <summary>
	/// Local Y of each arm at lichtmastHeight 0. The _oben values below are the positions at height
	/// 1.
	/// </summary>
	private float lichtmast_arm1_unten;
	private float lichtmast_arm2_unten;
	private float lichtmast_arm3_unten;
	private float lichtmast_arm4_unten;
	
	private float lichtmast_arm1_oben;
	private float lichtmast_arm2_oben;
	private float lichtmast_arm3_oben;
	private float lichtmast_arm4_oben;
	
	/// <summary>
	/// Located by name in Awake; Update reads its position every frame when shadow quality is high
	/// or medium, so an object named MainCamera must exist then.
	/// </summary>
	private GameObject mainCamera;
	
	



	/// <summary>
	/// Each transform.Find path must exist under this object; a missing child makes the chained
	/// .gameObject throw during Awake and leaves later fields unassigned.
	/// </summary>
	public override void Awake () {
		base.Awake();
		
		mainCamera = GameObject.Find("MainCamera");
		
		cockpit = transform.Find("body_main/cockpit").gameObject;
		cockpit_shadow_cast = transform.Find("body_main/cockpit/shadow_cast").gameObject;
		cockpit_lenkrad = transform.Find("body_main/cockpit/lenkrad").gameObject;
		body_main = transform.Find("body_main").gameObject;
		
		tireVorne1Links = transform.Find("wheel_front1_left/tire_front1_left").gameObject;
		tireVorne1Rechts = transform.Find("wheel_front1_right/tire_front1_right").gameObject;
		tireVorne2Links = transform.Find("wheel_front2_left/tire_front2_left").gameObject;
		tireVorne2Rechts = transform.Find("wheel_front2_right/tire_front2_right").gameObject;
		tireHinten1Links = transform.Find("wheel_back1_left/tire_back1_left").gameObject;
		tireHinten1Rechts = transform.Find("wheel_back1_right/tire_back1_right").gameObject;
		tireHinten2Links = transform.Find("wheel_back2_left/tire_back2_left").gameObject;
		tireHinten2Rechts = transform.Find("wheel_back2_right/tire_back2_right").gameObject;
		
		wheelVorne1Links = transform.Find("wheel_front1_left").gameObject;
		wheelVorne1Rechts = transform.Find("wheel_front1_right").gameObject;
		wheelVorne2Links = transform.Find("wheel_front2_left").gameObject;
		wheelVorne2Rechts = transform.Find("wheel_front2_right").gameObject;
		wheelHinten1Links = transform.Find("wheel_back1_left").gameObject;
		wheelHinten1Rechts = transform.Find("wheel_back1_right").gameObject;
		wheelHinten2Links = transform.Find("wheel_back2_left").gameObject;
		wheelHinten2Rechts = transform.Find("wheel_back2_right").gameObject;

		
		lichtmast = transform.Find("body_main/lichtmast").gameObject;
		// The arms are nested, so rotating arm1 turns the whole chain and each arm's local Y
		// offset is measured from its parent arm.
		lichtmast_arm1 = lichtmast.transform.Find("arm1").gameObject;
		lichtmast_arm2 = lichtmast.transform.Find("arm1/arm2").gameObject;
		lichtmast_arm3 = lichtmast.transform.Find("arm1/arm2/arm3").gameObject;
		lichtmast_arm4 = lichtmast.transform.Find("arm1/arm2/arm3/arm4").gameObject;
		lichtmast_kopf = lichtmast.transform.Find("arm1/arm2/arm3/arm4/kopf").gameObject;
		lichtmast_light1 = lichtmast.transform.Find("arm1/arm2/arm3/arm4/kopf/light1").gameObject.GetComponent<Light>();
		lichtmast_light2 = lichtmast.transform.Find("arm1/arm2/arm3/arm4/kopf/light2").gameObject.GetComponent<Light>();
 
		
		position_klappe_links = transform.Find("position_klappe_links").gameObject;
		position_klappe_rechts = transform.Find("position_klappe_rechts").gameObject;
		

		rollklappenAnimLinks = transform.Find("body_main/klappe_links_setup").gameObject.GetComponent<Animation>();
		rollklappenAnimRechts = transform.Find("body_main/klappe_rechts_setup").gameObject.GetComponent<Animation>();
		
		kleinteile = transform.Find("body_main/details").gameObject;
		radaufhaengungVorne = transform.Find("body_main/radaufhaengung_vorne").gameObject;
		radaufhaengungHinten = transform.Find("body_main/radaufhaengung_hinten").gameObject;
		
		bodenduesen = transform.Find("body_main/bodenduesen").gameObject;
		
		kastenLinks = transform.Find("body_main/kasten_links").gameObject;
		kastenRechts = transform.Find("body_main/kasten_rechts").gameObject;
		
		monitorAchse1 = transform.Find("body_main/monitorAchse1").gameObject;
		monitorAchse2 = transform.Find("body_main/monitorAchse1/monitorAchse2").gameObject;
		
		// Parented under monitorAchse2, so the monitor sound spawned here follows both monitor
		// axes while aiming.
		duesenPosMonitor = monitorAchse2.transform.Find("frontwerfer/duese").gameObject;
		duesenPosDachwerfer = transform.Find("body_main/dachwerfer_horizontal_axis/dachwerfer/duese").gameObject;
		
		// tacho, drehzahl und tankanzeige
		tachoNadel = transform.Find("body_main/cockpit/tacho/nadel").gameObject;
		tankNadel = transform.Find("body_main/cockpit/tankanzeige/nadel").gameObject;
		drehzahlmesserNadel = transform.Find("body_main/cockpit/drehzahlmesser/nadel").gameObject;
		
		
		// Must come after the cockpit, tire and detail lookups above, because vehicleSetInsideView
		// touches those objects.
		vehicleSetInsideView(false);

		angriffSystemMode = 0;
		monitorMode = 0;
		monitor_werfer_angle = 0f;
		monitorWerferActive = false;

		
		// soundPosPumpe and the pump sound fields belong to the base class; every pump start, run
		// and stop sound is parented here.
		soundPosPumpe = transform.Find("soundPosPumpe").gameObject;
		
		// -1 means idle for soundcontroll, which only counts time in states 0 and 2.
		soundmode_pumpenmotor = -1;
		sound_counter_pumpenmotor = 0f;
		
		bodenduesenActive = false;

		// Starts parked; Update writes this angle to monitorAchse1 every frame, so this value is
		// the initial pose.
		monitorHorizontalAngle = -90.0f;
		monitorVerticalAngle = 0f;
		
		dachwerfer_horizontal_axis = transform.Find("body_main/dachwerfer_horizontal_axis").gameObject;
		dachwerfer_vertical_axis = transform.Find("body_main/dachwerfer_horizontal_axis/dachwerfer").gameObject;
		dachwerfer_rot_horizonal = 0f;
		dachwerfer_rot_vertical = 0f;
		dachwerfer_mode = 0;
		dachwerfer_active = false;
		
		
		
		// Example at lichtmastHeight 0.5: arm1 Y = (0.6394 - -0.70884) * 0.5 + -0.70884 = 0.67412
		// - 0.70884 = -0.03472.
		lichtmast_arm1_unten = -0.70884f;
		lichtmast_arm2_unten = -0.00255f;
		lichtmast_arm3_unten = 0.06684f;
		lichtmast_arm4_unten = 0.10839f;
		
		lichtmast_arm1_oben = 0.6394f;
		lichtmast_arm2_oben = 1.1518f;
		lichtmast_arm3_oben = 1.2254f;
		lichtmast_arm4_oben = 1.2729f;
		
				
		lichtmast_angle = 0.0f;
		lichtmast_kopf_angle = 0f;
		
		lichtmastControllsActive = false;
		lichtmastLightsActive = false; 
		
		lichtmastMode = 0;
		lichtmastRotationActive = false;
		lichtmastMotionActive = false;
		lichtmastKopfMotionActive = false;
		lichtmastHeight = 0f;
	}
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// true shows the cockpit renderers and hides the body renderer together with the tires,
	/// details, suspension and side boxes; false does the reverse. The wheel objects stay active in
	/// both cases, so Update can keep syncing their transforms.
	/// </summary>
	public override void vehicleSetInsideView(bool insideview) {
		if(insideview == true) {
			cockpit.renderer.enabled = true;
			cockpit_shadow_cast.renderer.enabled = true;
			cockpit_lenkrad.renderer.enabled = true;
			body_main.renderer.enabled = false;
			tireVorne1Links.SetActive(false);
			tireVorne1Rechts.SetActive(false);
			tireVorne2Links.SetActive(false);
			tireVorne2Rechts.SetActive(false);
			tireHinten1Links.SetActive(false);
			tireHinten1Rechts.SetActive(false);
			tireHinten2Links.SetActive(false);
			tireHinten2Rechts.SetActive(false);
			kleinteile.SetActive(false);
			radaufhaengungVorne.SetActive(false);
			radaufhaengungHinten.SetActive(false);
			kastenLinks.SetActive(false);
			kastenRechts.SetActive(false);
		}
		else {
			// ausserhalb des Fahrzeugs
			cockpit.renderer.enabled = false;
			cockpit_shadow_cast.renderer.enabled = false;
			cockpit_lenkrad.renderer.enabled = false;
			body_main.renderer.enabled = true;
			tireVorne1Links.SetActive(true);
			tireVorne1Rechts.SetActive(true);
			tireVorne2Links.SetActive(true);
			tireVorne2Rechts.SetActive(true);
			tireHinten1Links.SetActive(true);
			tireHinten1Rechts.SetActive(true);
			tireHinten2Links.SetActive(true);
			tireHinten2Rechts.SetActive(true);
			kleinteile.SetActive(true);
			radaufhaengungVorne.SetActive(true);
			radaufhaengungHinten.SetActive(true);
			kastenLinks.SetActive(true);
			kastenRechts.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// The cockpit hierarchy is activated before the view switch so the renderers enabled there
	/// belong to active objects.
	/// </summary>
	public override void enter_vehicle() {
		base.enter_vehicle();
		cockpit.SetActiveRecursively(true);
		vehicleSetInsideView(true);
		
		if(angriffSystemMode != 0) {
			// If the player gets in while the system is running or stopping, driving stays blocked
			// until angriffSystemMode is back at 0.
			vehicleInputScript.enabled = false;
		}

		// Initializing HUD Components
		hudDisplay.tachoActive = true;
		hudDisplay.tankanzeigeActive = true;
		hudDisplay.wasserstandanzeigeActive = true;

	}
	
	
	
	
	/// <summary>
	/// Only tears down the cockpit and HUD gauges when the base class accepts the exit, and passes
	/// its result on.
	/// </summary>
	public override bool exit_vehicle() {
		if (base.exit_vehicle()) {
			cockpit.SetActiveRecursively(false);
			vehicleSetInsideView(false);

			// Deactivating HUD Components
			hudDisplay.tachoActive = false;
			hudDisplay.tankanzeigeActive = false;
			hudDisplay.wasserstandanzeigeActive = false;
			
			return true;
		}
		return false;
	}
	
	
	
	
	
	
	/// <summary>
	/// Timer between Update's pump state changes. State 0 counts 3.8 seconds, then spawns the run
	/// sound and moves to 1, which angriffSystemMode 1 waits for. State 2 counts 1 second and
	/// returns to -1, which angriffSystemMode 3 waits for. The counter is reset at each switch.
	/// </summary>
	void soundcontroll() {
		if(soundmode_pumpenmotor == 0) {
			sound_counter_pumpenmotor += Time.deltaTime * 1f;
			if(sound_counter_pumpenmotor >= 3.8f) {
				// This instance is destroyed by Update when the system stops, not by this method.
				pumpeSoundRun = (GameObject) Instantiate(sfxPumpeRun);
				pumpeSoundRun.transform.parent = soundPosPumpe.transform;
				pumpeSoundRun.transform.localPosition = Vector3.zero;
				pumpeSoundRun.SetActive(true);
				sound_counter_pumpenmotor = 0f;
				soundmode_pumpenmotor = 1;
			}
		}
		if(soundmode_pumpenmotor == 2) {
			sound_counter_pumpenmotor += Time.deltaTime * 1f;
			if(sound_counter_pumpenmotor >= 1f) {
				sound_counter_pumpenmotor = 0f;
				soundmode_pumpenmotor = -1;
			}
		}
	}
	
	
	
	

	/// <summary>
	/// Maps speed and tank level onto needle angles about Z. Example with max_Speed 100 and speed
	/// 50: tacho = -125 + 1.7 * 50 = -40, drehzahlmesser = -87 + 1.02 * 50 = -36. A half-full tank
	/// gives -90 + 180 * 0.5 = 0.
	/// </summary>
	private void tachoDisplay() {
                                                                                                      
		// Writes the clamp back into currentSpeed. Only the upper bound is applied; reverse speed
		// reaches the needles through Mathf.Abs.
		if (currentSpeed >= max_Speed) {
			currentSpeed = max_Speed;
		}
		float angle_tacho;
		angle_tacho = -125f + (170f / max_Speed) * Mathf.Abs(currentSpeed);
		
		// Nadel:
		tachoNadel.transform.localEulerAngles = new Vector3(0, 0, angle_tacho);	
		
		float angle_tank;
		// Needle range runs from -90 when fahrzeug_tankstand is 0 to +90 when it equals
		// fahrzeug_tankstand_max.
		angle_tank = -90 + (180f / fahrzeug_tankstand_max) * fahrzeug_tankstand;
		tankNadel.transform.localEulerAngles = new Vector3(0, 0, angle_tank);
		
		float angle_drehzahlmesser;
		angle_drehzahlmesser = -87f + (102f / max_Speed) * Mathf.Abs(currentSpeed);
		drehzahlmesserNadel.transform.localEulerAngles = new Vector3(0, 0, angle_drehzahlmesser);
	}
	
	
	/// <summary>
	/// Runs the same four-state machine for each flap independently. Play names the clips "open"
	/// and "close", so both must exist on each Animation component; isPlaying turning false marks
	/// the end of a clip.
	/// </summary>
	private void rollklappenControll() {
		// linke Rollklappe:
		if(klappeLinksMode == 0) {
			if(klappeLinksStartOpenAnim == true) {
					rollklappenAnimLinks.Play("open");
					klappeLinksStartOpenAnim = false;
		 			klappeLinksMode = 1;
			}	
		}
		else if(klappeLinksMode == 1) {
			// Offen changes only here and in mode 3. The interaction code in Update offers E only
			// in modes 0 and 2, so the player cannot re-trigger a flap mid-animation.
			if(rollklappenAnimLinks.isPlaying == false) {
				klappeLinksMode = 2;
				klappeLinksOffen = true;
			}
		}
		else if(klappeLinksMode == 2) {
			if(klappeLinksStartCloseAnim == true) {
					rollklappenAnimLinks.Play("close");
					klappeLinksStartCloseAnim = false;
		 			klappeLinksMode = 3;
			}	
		}
		else if(klappeLinksMode == 3) {
			if(rollklappenAnimLinks.isPlaying == false) {
				klappeLinksMode = 0;
				klappeLinksOffen = false;
			}
		}
		
		// rechte Rollklappe:
		if(klappeRechtsMode == 0) {
			if(klappeRechtsStartOpenAnim == true) {
					rollklappenAnimRechts.Play("open");
					klappeRechtsStartOpenAnim = false;
		 			klappeRechtsMode = 1;
			}	
		}
		else if(klappeRechtsMode == 1) {
			if(rollklappenAnimRechts.isPlaying == false) {
				klappeRechtsMode = 2;
				klappeRechtsOffen = true;
			}
		}
		else if(klappeRechtsMode == 2) {
			if(klappeRechtsStartCloseAnim == true) {
					rollklappenAnimRechts.Play("close");
					klappeRechtsStartCloseAnim = false;
		 			klappeRechtsMode = 3;
			}	
		}
		else if(klappeRechtsMode == 3) {
			if(rollklappenAnimRechts.isPlaying == false) {
				klappeRechtsMode = 0;
				klappeRechtsOffen = false;
			}
		}

	}
	
	
	
	
	/// <summary>
	/// Order matters: mode transitions run first, then soundcontroll and rollklappenControll, then
	/// all transforms, lights and shadows are written from the resulting state.
	/// </summary>
	public override void Update () {
		base.Update();
		
		// Never changes, so comparisons with run below just test for true.
		bool run = true;
		
		
		// Reads the level for GameGlobals.player_vehicle; a level of 0 or less counts as empty.
		if(GameGlobals.wasserfuellstand[GameGlobals.player_vehicle] <= 0f) {
			wassertank_leer = true;
		}
		else {
			wassertank_leer = false;
		}
		
		
		// ANGRIFFSSYSTEM:
		// -------------------------------------------------------------------------

		/// 0 = off
		/// 1 = init pump motor
		/// 2 = ready to run
		/// 3 = stopping	
		
		if(angriffSystemMode == 0) {
			// Starting requires driving mode, an R press and a speed below 0.5 in either
			// direction.
			if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN && get_input(KeyCode.R) == true && Mathf.Abs(currentSpeed) < 0.5f) {
				if(!wassertank_leer) {
					pumpeSoundStart = (GameObject) Instantiate(sfxPumpeStart);
					pumpeSoundStart.transform.parent = soundPosPumpe.transform;
					pumpeSoundStart.transform.localPosition = Vector3.zero;
					pumpeSoundStart.SetActive(true);
					soundmode_pumpenmotor = 0;
					
					angriffSystemMode = 1;
					// Driving input stays disabled from here until mode 3 completes.
					vehicleInputScript.enabled = false; // input for driving deactivated
				}
				else {
					// With an empty tank the system does not start; a HUD message box is requested
					// instead.
					hudDisplay.messageBoxTextID = "ID_WASSERTANK_LEER";
					hudDisplay.showMessageBoxWaitKey = true;
				}
			}
		}
		else if(angriffSystemMode == 1) {
			// Waits for soundcontroll to finish the 3.8 second start phase; both nozzle systems
			// are then forced to their idle state.
			if(soundmode_pumpenmotor == 1) {
				angriffSystemMode = 2;
				
				monitorMode = 0;
				dachwerfer_mode = 0;
			}
		}
		else if(angriffSystemMode == 2) {
			// The non-short-circuit | evaluates both operands; either an R press or an empty tank
			// stops the system.
			if(get_input(KeyCode.R) == true | wassertank_leer == run) {
				pumpeSoundStop = (GameObject) Instantiate(sfxPumpeStop);
				pumpeSoundStop.transform.parent = soundPosPumpe.transform;
				pumpeSoundStop.transform.localPosition = Vector3.zero;
				pumpeSoundStop.SetActive(true);
				// The run sound is removed here, and soundmode 2 lets soundcontroll time the 1
				// second stop phase.
				Destroy(pumpeSoundRun);
				pumpeSoundRun = null;
				soundmode_pumpenmotor = 2;
				
				angriffSystemMode = 3;
				
				// All three subsystems enter their return states even when already idle. Parked
				// ones settle within a frame or two: an already parked monitor clamps to -90 and
				// returns to 0 at once.
				monitorMode = 3;
				dachwerfer_mode = 2;
				
				lichtmastMode = 3;
			}
		} 
		else { // angriffsSytemMode = 3 
			// Exact comparisons work because each subsystem reaches 0 through a clamp that assigns
			// the value exactly.
			if(soundmode_pumpenmotor == -1 && monitorMode == 0 && dachwerfer_mode == 0 && lichtmastMode == 0) {
				angriffSystemMode = 0;

				// If the player is no longer driving, input is left off here; enter_vehicle then
				// applies its own check.
				if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN) {
					vehicleInputScript.enabled = true; // input for driving activated
				}
			}
		}
		
		// ----------------------------------------------------------------------------
		
		// Monitor
		if(angriffSystemMode >= 2) {
			if(monitorMode == 0) {
				monitorWerferActive = false;
				
				// The monitor and dachwerfer exclude each other: each one can only start while the
				// other's mode is 0.
				if(dachwerfer_mode == 0 && get_input(KeyCode.Alpha1) == true) {
					monitorMode = 1;
				}
				
			}
			else if(monitorMode == 1) {
				// Swings out at 20 degrees per second, so moving from -90 to 0 takes 4.5 seconds
				// before spraying starts.
				monitorHorizontalAngle += Time.deltaTime * 20f;
				if(monitorHorizontalAngle >= 0.0f){
					monitorHorizontalAngle = 0.0f;
					monitorWerferActive = true;
					monitorMode = 2;
					monitorSound = (GameObject) Instantiate(sfxMonitor);
					monitorSound.transform.parent = duesenPosMonitor.transform;
					monitorSound.transform.localPosition = Vector3.zero;
					monitorSound.SetActive(true);
				}
			}
			else if(monitorMode == 2) {
				if(get_input(KeyCode.Alpha1) == true) {
					monitorWerferActive = false;
					monitorMode = 3;
				}
				
				// Aiming at 10 degrees per second. Up lowers the X angle and Down raises it, both
				// kept within -45..45.
				if(!lichtmastControllsActive) {
					if(get_input_hold(KeyCode.LeftArrow) == true) {
						monitorHorizontalAngle -= Time.deltaTime * 10f;
						if(monitorHorizontalAngle <= -45f) { monitorHorizontalAngle = -45f; }
					}
					else if(get_input_hold(KeyCode.RightArrow) == true) {
						monitorHorizontalAngle += Time.deltaTime * 10f;
						if(monitorHorizontalAngle >= 45f) { monitorHorizontalAngle = 45f; }
					}
					if(get_input_hold(KeyCode.UpArrow) == true) {
						monitorVerticalAngle -= Time.deltaTime * 10f;
						if(monitorVerticalAngle <= -45f) { monitorVerticalAngle = -45f; }
					}
					else if(get_input_hold(KeyCode.DownArrow) == true) {
						monitorVerticalAngle += Time.deltaTime * 10f;
						if(monitorVerticalAngle >= 45f) { monitorVerticalAngle = 45f; }
					}
					// O/P share keys with the lichtmast kopf, but that code runs only while
					// lichtmastControllsActive is true and this code only while it is false.
					if(get_input_hold(KeyCode.O) == true) {
						monitor_werfer_angle -= Time.deltaTime * 0.5f;
						if(monitor_werfer_angle <= 0f) { monitor_werfer_angle = 0f; }
					}
					else if(get_input_hold(KeyCode.P) == true) {
						monitor_werfer_angle += Time.deltaTime * 0.5f;
						if(monitor_werfer_angle >= 0.25f) { monitor_werfer_angle = 0.25f; }
					}
				}
				
			}
			else if(monitorMode == 3) {
				// Null-checked because a stop can push a parked monitor into this mode, where no
				// sound exists.
				if(monitorSound != null) {
					Destroy(monitorSound);
					monitorSound = null;
				}
				monitorWerferActive = false;
				// Returns to the parked pose at 20 degrees per second; the vertical angle
				// approaches 0 from either side and is clamped to avoid overshoot.
				monitorHorizontalAngle -= Time.deltaTime * 20f;
				if(monitorHorizontalAngle <= -90.0f){
					monitorHorizontalAngle = -90.0f;
				}
				if(monitorVerticalAngle > 0f) {
					monitorVerticalAngle -= Time.deltaTime * 20f;
					if(monitorVerticalAngle <= 0f) { monitorVerticalAngle = 0f; }
				}
				else if(monitorVerticalAngle < 0f) {
					monitorVerticalAngle += Time.deltaTime * 20f;
					if(monitorVerticalAngle >= 0f) { monitorVerticalAngle = 0f; }
				}
				if(monitorVerticalAngle == 0f && monitorHorizontalAngle == -90.0f) {
					monitorMode = 0;
				}
			}
			
			
			
			
			
			// DACHWERFER
			// -----------------------------------------------------------------
			if(dachwerfer_mode == 0) {
				dachwerfer_active = false;
				
				// Unlike the monitor there is no swing-out phase: the sound starts immediately and
				// mode 1 sets dachwerfer_active on the next frame.
				if(monitorMode == 0 && get_input(KeyCode.Alpha2) == true) {
					dachwerfer_mode = 1;
					dachwerferSound = (GameObject) Instantiate(sfxWerferGross);
					dachwerferSound.transform.parent = duesenPosDachwerfer.transform;
					dachwerferSound.transform.localPosition = Vector3.zero;
					dachwerferSound.SetActive(true);
				}
				
			}
			else if(dachwerfer_mode == 1) {
				dachwerfer_active = true;
				// Because the modes use else-if, the press that started mode 1 cannot also stop it
				// in the same frame.
				if(get_input(KeyCode.Alpha2) == true) {
					dachwerfer_active = false;
					dachwerfer_mode = 2;
				}
				
				if(!lichtmastControllsActive) {
					if(get_input_hold(KeyCode.LeftArrow) == true) {
						// Aims at 12 degrees per second, horizontally within -45..45 and
						// vertically only between -40 and 0.
						dachwerfer_rot_horizonal -= Time.deltaTime * 12f;
						if(dachwerfer_rot_horizonal <= -45f) { dachwerfer_rot_horizonal = -45f; }
					}
					else if(get_input_hold(KeyCode.RightArrow) == true) {
						dachwerfer_rot_horizonal += Time.deltaTime * 12f;
						if(dachwerfer_rot_horizonal >= 45f) { dachwerfer_rot_horizonal = 45f; }
					}
					
					if(get_input_hold(KeyCode.UpArrow) == true) {
						dachwerfer_rot_vertical -= Time.deltaTime * 12f;
						if(dachwerfer_rot_vertical <= -40f) { dachwerfer_rot_vertical = -40f; }
					}
					else if(get_input_hold(KeyCode.DownArrow) == true) {
						dachwerfer_rot_vertical += Time.deltaTime * 12f;
						if(dachwerfer_rot_vertical >= 0f) { dachwerfer_rot_vertical = 0f; }
					}
				}
				
				
				
			}
			else if(dachwerfer_mode == 2) {
				if(dachwerferSound != null) {
					// Assumes the sound prefab carries an AudioSource, which is stopped before the
					// instance is destroyed.
					dachwerferSound.GetComponent<AudioSource>().Stop();
					Destroy(dachwerferSound);
					dachwerferSound = null;
				}
				dachwerfer_active = false;
				
				if(dachwerfer_rot_horizonal > 0f) {
					dachwerfer_rot_horizonal -= Time.deltaTime * 20f;
					if(dachwerfer_rot_horizonal <= 0f) { dachwerfer_rot_horizonal = 0f; }
				}
				else if(dachwerfer_rot_horizonal < 0f) {
					dachwerfer_rot_horizonal += Time.deltaTime * 20f;
					if(dachwerfer_rot_horizonal >= 0f) { dachwerfer_rot_horizonal = 0f; }
				}
				
				if(dachwerfer_rot_vertical > 0f) {
					dachwerfer_rot_vertical -= Time.deltaTime * 20f;
					if(dachwerfer_rot_vertical <= 0f) { dachwerfer_rot_vertical = 0f; }
				}
				else if(dachwerfer_rot_vertical < 0f) {
					dachwerfer_rot_vertical += Time.deltaTime * 20f;
					if(dachwerfer_rot_vertical >= 0f) { dachwerfer_rot_vertical = 0f; }
				}
				// Mode 0 is reached only when both angles have been clamped to exactly 0.
				if(dachwerfer_rot_vertical == 0f && dachwerfer_rot_horizonal == 0f) {
					dachwerfer_mode = 0;
				}
				
			}
			// -----------------------------------------------------------------------
			
			
			
			
			
			
			
			// Lichtmast:
			if(Input.GetKeyDown(KeyCode.Alpha3) == true) {
				// Reads Input directly rather than get_input, like the rest of the lichtmast code.
				lichtmastControllsActive = !lichtmastControllsActive;
			}
			
			// The | lets modes 3 and 4 keep running after the controls are toggled off or after a
			// stop forces mode 3, so the mast always completes stowing.
			if(lichtmastControllsActive == run | lichtmastMode >= 3) {
				if(lichtmastMode == 0) {
					if(Input.GetKeyDown(KeyCode.Alpha4) == true) {
						lichtmastMode = 1;
					}
				}
				else if(lichtmastMode == 1) {
					// Rises at 0.1 per second, so reaching 0.2 takes 2 seconds; the lights switch
					// on at that point.
					lichtmastHeight += Time.deltaTime * 0.1f;
					lichtmastMotionActive = true;
					if(lichtmastHeight >= 0.2f) {
						lichtmastMode = 2;
						lichtmastMotionActive = false;
						lichtmastLightsActive = true;
					}
				}
				else if(lichtmastMode == 2) {
					if(Input.GetKeyDown(KeyCode.Alpha4) == true) {
						lichtmastMode = 3;
					}
					
					// Each motion flag is cleared first and set again only while its key moves
					// that axis.
					lichtmastRotationActive = false;
					if(Input.GetKey(KeyCode.LeftArrow) == true) {
						lichtmastRotationActive = true;
						lichtmast_angle -= Time.deltaTime * 20f;
						// Rotation is limited to a half turn each way, -180..180 degrees.
						if(lichtmast_angle <= -180f) { lichtmast_angle = -180f; lichtmastRotationActive = false; }
					}
					else if(Input.GetKey(KeyCode.RightArrow) == true) {
						lichtmastRotationActive = true;
						lichtmast_angle += Time.deltaTime * 20f;
						if(lichtmast_angle >= 180f) { lichtmast_angle = 180f; lichtmastRotationActive = false; }
					}
					
					lichtmastMotionActive = false;
					if(Input.GetKey(KeyCode.UpArrow) == true) {
						lichtmastMotionActive = true;
						lichtmastHeight += Time.deltaTime * 0.1f;
						// In this mode the height stays between 0.2 and 1.
						if(lichtmastHeight >= 1.0f) { lichtmastHeight = 1.0f; lichtmastMotionActive = false; }
					}
					else if(Input.GetKey(KeyCode.DownArrow) == true) {
						lichtmastMotionActive = true;
						lichtmastHeight -= Time.deltaTime * 0.1f;
						if(lichtmastHeight <= 0.2f) { lichtmastHeight = 0.2f; lichtmastMotionActive = false; }
					}
					
					lichtmastKopfMotionActive = false;
					if(Input.GetKey(KeyCode.O) == true) {
						lichtmastKopfMotionActive = true;
						lichtmast_kopf_angle += Time.deltaTime * 20f;
						if(lichtmast_kopf_angle >= 90f) { lichtmast_kopf_angle = 90f; lichtmastKopfMotionActive = false; } 
					}
					else if(Input.GetKey(KeyCode.P) == true) {
						lichtmastKopfMotionActive = true;
						lichtmast_kopf_angle -= Time.deltaTime * 20f;
						if(lichtmast_kopf_angle <= 0f) { lichtmast_kopf_angle = 0f; lichtmastKopfMotionActive = false; } 
					}
					
				}
				else if(lichtmastMode == 3) {
					// Lights go off as soon as stowing starts; the mast and kopf turn back to 0 at
					// 20 degrees per second before lowering begins.
					lichtmastLightsActive = false;
					if(lichtmast_angle > 0f) {
						lichtmastRotationActive = true;
						lichtmast_angle -= Time.deltaTime * 20f;
						if(lichtmast_angle <= 0f) { lichtmast_angle = 0f; lichtmastRotationActive = false; }
					}
					if(lichtmast_angle < 0f) {
						lichtmastRotationActive = true;
						lichtmast_angle += Time.deltaTime * 20f;
						if(lichtmast_angle >= 0f) { lichtmast_angle = 0f; lichtmastRotationActive = false; }
					}
					
					if(lichtmast_kopf_angle > 0f) {
						lichtmastKopfMotionActive = true;
						lichtmast_kopf_angle -= Time.deltaTime * 20f;
						if(lichtmast_kopf_angle <= 0f) { lichtmast_kopf_angle = 0f; lichtmastKopfMotionActive = false; } 
					}
					
					// Both angles are clamped to exactly 0, so this equality check is reliable.
					if(lichtmast_kopf_angle == 0f && lichtmast_angle == 0f) {
						lichtmastMode = 4;
					}
					
				}
				else if(lichtmastMode == 4) {
					lichtmastMotionActive = true; 
					lichtmastHeight -= Time.deltaTime * 0.1f;
						// Lowering at 0.1 per second takes 10 seconds from full height 1.0.
						if(lichtmastHeight <= 0.0f) { lichtmastHeight = 0.0f; lichtmastMotionActive = false; lichtmastMode = 0; }
				}
			}
			
			
		}// end angriff.
		
		
		
		
		// Sound:
		soundcontroll();
		
		// Kippklappenschalter:
		rollklappenControll();
		
		
		// Flap interaction is only available on foot with interaction enabled; a flap is offered
		// only when its mode is 0 or 2.
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN && GameGlobals.playerInteractionEnabled == true) {
			
			/// INTERAKTIONEN 
			/// -----------------------------------------------------------------------------------------

			
			/// Rollklappen:		
			if(Distance(position_klappe_links.transform.position, player.transform.position, 1.5f) == true && (klappeLinksMode == 0 | klappeLinksMode == 2)) {

				// E raises an open or close request for rollklappenControll; without E, the
				// matching HUD prompt flag is set.
				if(Input.GetKeyDown(KeyCode.E) == true) {
					if(klappeLinksOffen == true) {
						klappeLinksStartCloseAnim = true;
					}
					else {
						klappeLinksStartOpenAnim = true;
					}
				}
				else {
					if(klappeLinksOffen == false) {
						hudDisplay.interactionRollklappeOeffnen = true;
					}
					else {
						hudDisplay.interactionRollklappeSchliessen = true;
					}
				}
			}
			// Same logic for the right flap, which sets the same HUD prompt flags as the left one.
			if(Distance(position_klappe_rechts.transform.position, player.transform.position, 1.5f) == true && (klappeRechtsMode == 0 | klappeRechtsMode == 2)) {
				
				if(Input.GetKeyDown(KeyCode.E) == true) {
					if(klappeRechtsOffen == true) {
						klappeRechtsStartCloseAnim = true;
					}
					else {
						klappeRechtsStartOpenAnim = true;
					}
				}
				else {
					if(klappeRechtsOffen == false) {
						hudDisplay.interactionRollklappeOeffnen = true;
					}
					else {
						hudDisplay.interactionRollklappeSchliessen = true;
					}
				}
			}

		}

		
		// The N and M toggles and the gauge update only happen while driving.
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN) {
			
			// Dachscheinwerfer:
			if(Input.GetKeyDown(KeyCode.N) == true) {
				playTastenSound();
				fahrzeugBeleuchtung.dachscheinwerferActive = !fahrzeugBeleuchtung.dachscheinwerferActive;
			}
			
			// Bodenduesen:
			if(Input.GetKeyDown(KeyCode.M) == true) {
				playTastenSound();
				bodenduesenActive = !bodenduesenActive;
			}
			
			

			
			
			// Gauges are updated only while driving, so they keep their last angles after the
			// player leaves.
			tachoDisplay();
		}
		
		// Bodenduesen
		if(bodenduesenActive) {
			// Drains 10 units per second; reaching 0 also makes wassertank_leer true on the next
			// frame, which stops a running system in mode 2.
			GameGlobals.wasserfuellstand[GameGlobals.player_vehicle] -= Time.deltaTime * 10;
			if(GameGlobals.wasserfuellstand[GameGlobals.player_vehicle] <= 0) {
				GameGlobals.wasserfuellstand[GameGlobals.player_vehicle] = 0;
				bodenduesenActive = false;
			}
		}
		
		// Applied every frame, so clearing the flag anywhere hides the object on the same frame.
		bodenduesen.SetActive(bodenduesenActive);
		
		
		// Monitor:
		monitorAchse1.transform.localEulerAngles = new Vector3(0, monitorHorizontalAngle, 0);
		// Both axes are written every frame from the stored angles, whatever the mode;
		// monitorAchse1 turns about Y and its child monitorAchse2 about X.
		monitorAchse2.transform.localEulerAngles = new Vector3(monitorVerticalAngle, 0, 0);
		
		// Dachwerfer:
		dachwerfer_vertical_axis.transform.localEulerAngles = new Vector3(dachwerfer_rot_vertical, 0, 0);
		// The dachwerfer uses the same split: the horizontal axis turns about Y and its child
		// about X.
		dachwerfer_horizontal_axis.transform.localEulerAngles = new Vector3(0, dachwerfer_rot_horizonal, 0);
		
		// Animation der Reifen, Räder und der Radaufhängung:
		tireHinten1Links.transform.localEulerAngles = tireHinten2Links.transform.localEulerAngles;
		// Each second axle copies its pair: rear 1 takes rear 2's tire spin and wheel height,
		// front 2 takes front 1's. The front wheels' steering angle is copied too.
		wheelHinten1Links.transform.localPosition = new Vector3(wheelHinten1Links.transform.localPosition.x, wheelHinten2Links.transform.localPosition.y, wheelHinten1Links.transform.localPosition.z);
		
		tireHinten1Rechts.transform.localEulerAngles = tireHinten2Rechts.transform.localEulerAngles;
		wheelHinten1Rechts.transform.localPosition = new Vector3(wheelHinten1Rechts.transform.localPosition.x, wheelHinten2Rechts.transform.localPosition.y, wheelHinten1Rechts.transform.localPosition.z);
			
		tireVorne2Links.transform.localEulerAngles = tireVorne1Links.transform.localEulerAngles;
		wheelVorne2Links.transform.localPosition = new Vector3(wheelVorne2Links.transform.localPosition.x, wheelVorne1Links.transform.localPosition.y, wheelVorne2Links.transform.localPosition.z);
		
		tireVorne2Rechts.transform.localEulerAngles = tireVorne1Rechts.transform.localEulerAngles;
		wheelVorne2Rechts.transform.localPosition = new Vector3(wheelVorne2Rechts.transform.localPosition.x, wheelVorne1Rechts.transform.localPosition.y, wheelVorne2Rechts.transform.localPosition.z);
		
		wheelVorne2Links.transform.localEulerAngles = wheelVorne1Links.transform.localEulerAngles;
		wheelVorne2Rechts.transform.localEulerAngles = wheelVorne1Rechts.transform.localEulerAngles;
		
		
		// Lichtmast:
		lichtmast_kopf.transform.localEulerAngles = new Vector3(0, 0, lichtmast_kopf_angle);
		// Turning arm1 rotates the whole nested mast, including the kopf and both lights.
		lichtmast_arm1.transform.localEulerAngles = new Vector3(0, lichtmast_angle, 0);
		
		float z;
		float y;
		float h;
		float g;
		
		// Linear interpolation per arm: height 0 gives the _unten value and height 1 gives the
		// _oben value.
		z = (lichtmast_arm1_oben - lichtmast_arm1_unten) * lichtmastHeight + lichtmast_arm1_unten;
		y = (lichtmast_arm2_oben - lichtmast_arm2_unten) * lichtmastHeight + lichtmast_arm2_unten;
		h = (lichtmast_arm3_oben - lichtmast_arm3_unten) * lichtmastHeight + lichtmast_arm3_unten;
		g = (lichtmast_arm4_oben - lichtmast_arm4_unten) * lichtmastHeight + lichtmast_arm4_unten;
		lichtmast_arm1.transform.localPosition = new Vector3(lichtmast_arm1.transform.localPosition.x, z, lichtmast_arm1.transform.localPosition.z);
		lichtmast_arm2.transform.localPosition = new Vector3(lichtmast_arm2.transform.localPosition.x, y, lichtmast_arm2.transform.localPosition.z);
		lichtmast_arm3.transform.localPosition = new Vector3(lichtmast_arm3.transform.localPosition.x, h, lichtmast_arm3.transform.localPosition.z);
		lichtmast_arm4.transform.localPosition = new Vector3(lichtmast_arm4.transform.localPosition.x, g, lichtmast_arm4.transform.localPosition.z);
		 
		
		// Both lights share the single lichtmastLightsActive flag.
		lichtmast_light1.enabled = lichtmastLightsActive;
		lichtmast_light2.enabled = lichtmastLightsActive;
		
		// Lichtschatten:
		if(GameGlobals.shadowQuality == GameGlobals.shadowQualityHigh) {
			// Hard shadows only within a camera distance of 100 at high quality or 50 at medium;
			// any other quality turns them off. This is evaluated every frame.
			if(Distance(mainCamera.transform.position, gameObject.transform.position, 100f) == true) {
				lichtmast_light1.shadows = LightShadows.Hard;
				lichtmast_light2.shadows = LightShadows.Hard;
			}
			else {
				lichtmast_light1.shadows = LightShadows.None;
				lichtmast_light2.shadows = LightShadows.None;
			}
		}
		else if(GameGlobals.shadowQuality == GameGlobals.shadowQualityMed) {
			if(Distance(mainCamera.transform.position, gameObject.transform.position, 50f) == true) {
				lichtmast_light1.shadows = LightShadows.Hard;
				lichtmast_light2.shadows = LightShadows.Hard;
			}
			else {
				lichtmast_light1.shadows = LightShadows.None;
				lichtmast_light2.shadows = LightShadows.None;
			}
		}
		else {
			lichtmast_light1.shadows = LightShadows.None;
			lichtmast_light2.shadows = LightShadows.None;
		}

		

		// testweise lichtmast auf und ab bewegen mit T und Z
		if(Input.GetKey(KeyCode.T) == true) {
			// Changes lichtmastHeight at 0.25 per second within 0..1, whatever the lichtmastMode
			// and without touching the lights. It runs after the arm positions were written, so
			// the result shows on the next frame.
			lichtmastHeight += Time.deltaTime * 0.25f;
			if(lichtmastHeight >= 1.0f) { lichtmastHeight = 1.0f; }
		}
		if(Input.GetKey(KeyCode.Z) == true) {
			lichtmastHeight -= Time.deltaTime * 0.25f;
			if(lichtmastHeight < 0.0f) { lichtmastHeight = 0.0f; }
		}
		
	}
}
