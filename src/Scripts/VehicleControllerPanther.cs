/*
 * Drives this vehicle type on top of VehicleController. Awake caches its child parts by path, and
 * the enter and exit methods switch between cockpit and exterior rendering. Each Update frame runs
 * several small state machines. angriffSystemMode gates the monitor, werferGross and werferKlein
 * machines and the dachwerfer arm, and it waits on soundmode_pumpenmotor, which soundcontroll
 * advances on timers. The two Rollklappen run their own open/close cycles, started from on-foot
 * interaction. Update writes all accumulated angles into the transforms at the end, then makes the
 * paired axles copy their twin's spin, height and steering.
 */
using UnityEngine;

public class VehicleControllerPanther : VehicleController {

	// Angriffssystem
	// 0 = inaktiv, 1 = pumpe starten, 2 = aktiv, 3 = pumpe stoppen
	public int angriffSystemMode;
	// Monitor
	// 0 = inaktiv, 1 = einschwenken, 2 = aktiv, 3 = ausschwenken
	public int monitorMode;
	/// <summary>
	/// Adjusted with O/P only while monitorMode is 2, at 0.5 per second, clamped to [0, 0.25];
	/// stowing the monitor does not reset it.
	/// </summary>
	public float monitor_werfer_angle;
	/// <summary>
	/// Set true on frames where K/L move the arm, or while mode 3 lowers an arm still above 1.5; it
	/// is cleared only at the start of each mode-2 frame without a stop request.
	/// </summary>
	public bool armMoves;
	// Werfer Gross
	// 0 = inaktiv, 1 = aktiv, 2 = einfahren
	public int werferGrossMode;
	// Werfer Klein
	// 0 = inaktiv, 1 = aktiv, 2 = einfahren
	public int werferKleinMode;
	/// <summary>
	/// These three flags are true only while their nozzle is in its working state: monitorMode 2,
	/// or werfer mode 1. Every other state of their machines clears them.
	/// </summary>
	public bool monitorWerferActive;
	public bool dachWerferGrossActive;
	public bool dachWerferKleinActive;
	
	/// <summary>
	/// The Offen flags change only when an animation has finished playing, so they lag the E key
	/// press by the length of the clip.
	/// </summary>
	public bool klappeLinksOffen;
	public bool klappeRechtsOffen;
	
	// Rollklappen
	public bool klappeLinksStartOpenAnim;
	/// <summary>
	/// Request flags, normally set by the E-key interaction in Update. rollklappenControll consumes
	/// an open request only in mode 0 and a close request only in mode 2; a request made in another
	/// state waits until that state is reached.
	/// </summary>
	public bool klappeRechtsStartOpenAnim;
	public bool klappeLinksStartCloseAnim;
	public bool klappeRechtsStartCloseAnim;

	/// <summary>
	/// Both flap modes cycle 0 → 1 → 2 → 3 → 0. Only 0 and 2 accept new requests and show the
	/// interaction prompt.
	/// </summary>
	private int klappeLinksMode;
	// 0 = closed, 1 = open, 2 = open done, 3 = close
	private int klappeRechtsMode;
	
	/// <summary>
	/// Toggled with M while driving. Drains the water level every frame it is on, and switches
	/// itself off when the level reaches 0.
	/// </summary>
	public bool bodenduesenActive;

	/// <summary>
	/// All part references are filled once in Awake by hierarchy path and are never reassigned
	/// afterwards.
	/// </summary>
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
	private GameObject dachwerferArm1;
	private GameObject dachwerferArm2;
	private GameObject werferGrossPart1;
	private GameObject werferGrossPart2;
	private GameObject werferKleinPart1;
	private GameObject werferKleinPart2;
	private GameObject monitorAchse1;
	private GameObject monitorAchse2;
	
	/// <summary>
	/// Angles are in degrees and go straight into localEulerAngles. The resting poses are monitor
	/// horizontal -90, every werfer axis 0 and arm 1.5, which are the values the retract branches
	/// return to.
	/// </summary>
	private float monitorHorizontalAngle;
	private float monitorVerticalAngle;
	private float werferGrossHorizontalAngle;
	private float werferGrossVerticalAngle;
	private float werferKleinHorizontalAngle;
	private float werferKleinVerticalAngle;
	private float dachwerferArmAngle;

	/// <summary>
	/// The first three are overwritten in Awake with the "duese" children of the moving parts, so
	/// sounds parented to them follow the aimed nozzle.
	/// </summary>
	public GameObject duesenPosMonitor;
	public GameObject duesenPosWerferGross;
	public GameObject duesenPosWerferKlein;
	public GameObject duesenPosNadel;
	
	/// <summary>
	/// Each sound object is created when its nozzle starts and destroyed when its retract branch
	/// first runs; null means none is playing.
	/// </summary>
	private GameObject monitorSound;
	private GameObject werferGrossSound;
	private GameObject werferKleinSound;
	private GameObject nadelSound;

	/// <summary>
	/// base.Awake runs first, then each part is looked up with transform.Find relative to this
	/// object. Find returns null for a missing path, so the following .gameObject access throws;
	/// the prefab hierarchy must match every path here. The nozzle lookups use the just-cached
	/// monitorAchse2 and werfer part2 objects, so those lines must stay after them.
	/// </summary>
	public override void  Awake (){
		base.Awake();
		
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
		dachwerferArm1 = transform.Find("body_main/dachwerfer_arm1").gameObject;
		dachwerferArm2 = transform.Find("body_main/dachwerfer_arm1/dachwerfer_arm2").gameObject;
		werferGrossPart1 = transform.Find("body_main/dachwerfer_arm1/dachwerfer_arm2/dachwerfer_gross_part1").gameObject;
		werferGrossPart2 = transform.Find("body_main/dachwerfer_arm1/dachwerfer_arm2/dachwerfer_gross_part1/dachwerfer_gross_part2").gameObject;
		werferKleinPart1 = transform.Find("body_main/dachwerfer_arm1/dachwerfer_arm2/dachwerfer_klein_part1").gameObject;
		werferKleinPart2 = transform.Find("body_main/dachwerfer_arm1/dachwerfer_arm2/dachwerfer_klein_part1/dachwerfer_klein_part2").gameObject;
		monitorAchse1 = transform.Find("body_main/monitorAchse1").gameObject;
		monitorAchse2 = transform.Find("body_main/monitorAchse1/monitorAchse2").gameObject;
		
		// The nozzle points sit under the innermost rotating parts, so they inherit both the
		// horizontal and the vertical rotation.
		duesenPosMonitor = monitorAchse2.transform.Find("frontwerfer/duese").gameObject;
		duesenPosWerferGross = werferGrossPart2.transform.Find("duese").gameObject;
		duesenPosWerferKlein = werferKleinPart2.transform.Find("duese").gameObject;
		
		
		tachoNadel = transform.Find("body_main/cockpit/tacho/nadel").gameObject;
		tankNadel = transform.Find("body_main/cockpit/tankanzeige/nadel").gameObject;
		drehzahlmesserNadel = transform.Find("body_main/cockpit/drehzahlmesser/nadel").gameObject;
		
		// Needs cockpit, body_main, the tires and the detail parts assigned above; the vehicle
		// starts in exterior view.
		vehicleSetInsideView(false);
		
		angriffSystemMode = 0;
		monitorMode = 0;
		armMoves = false;
		werferGrossMode = 0;
		werferKleinMode = 0;
		monitor_werfer_angle = 0;
		monitorWerferActive = false;
		dachWerferGrossActive = false;
		dachWerferKleinActive = false;
		
		// Sounds created for the pump are parented to this point and centred on it via
		// localPosition zero.
		soundPosPumpe = transform.Find("soundPosPumpe").gameObject;
		
		// -1 means no pump sound phase. soundcontroll times phases 0 (start sound, 3.8 s) and 2
		// (stop sound, 1 s); 1 means the run loop is playing.
		soundmode_pumpenmotor = -1;
		sound_counter_pumpenmotor = 0;
		
		bodenduesenActive = false;
		
		// These match the resting poses, so the first frame writes a stowed pose and the retract
		// branches have nothing left to do.
		monitorHorizontalAngle = -90;
		monitorVerticalAngle = 0;
		werferGrossHorizontalAngle = 0;
		werferGrossVerticalAngle = 0;
		werferKleinHorizontalAngle = 0;
		werferKleinVerticalAngle = 0;
		dachwerferArmAngle = 1.5f;
	}
	
	/// <summary>
	/// In inside view only the cockpit, its shadow_cast and lenkrad renderers draw; body_main's own
	/// renderer is turned off and the tires, details, suspensions and kasten objects are
	/// deactivated entirely. The wheel_ parents stay active in both views, so their transforms keep
	/// updating. Passing false reverses every step.
	/// </summary>
	public override void vehicleSetInsideView(bool insideview){
		// wenn fahrer im fahrzeug ist, verstecke das Auto
		if(insideview == true){
			cockpit.renderer.enabled = true;
			cockpit_shadow_cast.renderer.enabled = true;
			cockpit_lenkrad.renderer.enabled = true;
			body_main.renderer.enabled = false;
			tireVorne1Links.active = false;
			tireVorne1Rechts.active = false;
			tireVorne2Links.active = false;
			tireVorne2Rechts.active = false;
			tireHinten1Links.active = false;
			tireHinten1Rechts.active = false;
			tireHinten2Links.active = false;
			tireHinten2Rechts.active = false;
			kleinteile.active = false;
			radaufhaengungVorne.active = false;
			radaufhaengungHinten.active = false;
			kastenLinks.active = false;
			kastenRechts.active = false;
		}else{
			cockpit.renderer.enabled = false;
			cockpit_shadow_cast.renderer.enabled = false;
			cockpit_lenkrad.renderer.enabled = false;
			body_main.renderer.enabled = true;
			tireVorne1Links.active = true;
			tireVorne1Rechts.active = true;
			tireVorne2Links.active = true;
			tireVorne2Rechts.active = true;
			tireHinten1Links.active = true;
			tireHinten1Rechts.active = true;
			tireHinten2Links.active = true;
			tireHinten2Rechts.active = true;
			kleinteile.active = true;
			radaufhaengungVorne.active = true;
			radaufhaengungHinten.active = true;
			kastenLinks.active = true;
			kastenRechts.active = true;
		}
	}
	
	public override void enter_vehicle(){
		base.enter_vehicle();
		
		// Activates the cockpit hierarchy before switching the view, so its renderers exist to
		// enable; exit_vehicle deactivates it again.
		cockpit.SetActiveRecursively(true);
		
		vehicleSetInsideView(true);
		
		// When the player re-enters while the attack system is still running or winding down,
		// driving stays locked; Update restores input once angriffSystemMode returns to 0.
		if(angriffSystemMode != 0){
			vehicleInputScript.enabled = false;
		}
		
		hudDisplay.tachoActive = true;
		hudDisplay.tankanzeigeActive = true;
		hudDisplay.wasserstandanzeigeActive = true;
	}
	
	public override bool exit_vehicle(){
		// The cockpit and HUD cleanup runs only if the base exit succeeds, and the base result is
		// passed through unchanged.
		if(base.exit_vehicle()){
			cockpit.SetActiveRecursively(false);
			
			vehicleSetInsideView(false);
			
			hudDisplay.tachoActive = false;
			hudDisplay.tankanzeigeActive = false;
			hudDisplay.wasserstandanzeigeActive = false;
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Timer-driven pump sound phases, called once per Update. In phase 0 the counter adds
	/// deltaTime until it reaches 3.8 s (about 228 frames at 60 fps). It then spawns the run loop
	/// under soundPosPumpe, zeroes the counter and enters phase 1, which Update waits on to go from
	/// mode 1 to mode 2. Phases -1 and 1 are not touched here.
	/// </summary>
	private void soundcontroll(){
		if(soundmode_pumpenmotor == 0){
			sound_counter_pumpenmotor += Time.deltaTime*1;
			if(sound_counter_pumpenmotor >= 3.8f){
				pumpeSoundRun = Instantiate(sfxPumpeRun) as GameObject;
				pumpeSoundRun.transform.parent = soundPosPumpe.transform;
				pumpeSoundRun.transform.localPosition = Vector3.zero;
				pumpeSoundRun.active = true;
				sound_counter_pumpenmotor = 0;
				soundmode_pumpenmotor = 1;
			}
		}
		// The counter is still 0 from the phase-0 reset, so the stop phase always lasts a full
		// second before returning to -1. Update's mode 3 needs -1 before it can finish.
		if(soundmode_pumpenmotor == 2){
			sound_counter_pumpenmotor += Time.deltaTime*1;
			if(sound_counter_pumpenmotor >= 1f){
				sound_counter_pumpenmotor = 0;
				soundmode_pumpenmotor = -1;
			}
		}
	}
	
	/// <summary>
	/// Clamps currentSpeed itself to max_Speed from above. Each needle maps linearly and uses the
	/// speed's magnitude. Example with max_Speed 100 and speed 50: tacho -125 + 1.7 * 50 = -40. The
	/// tacho spans -125 to +45, the rev needle -87 to +15, and the tank needle -90 (empty) to +90
	/// (full), so a half tank reads 0.
	/// </summary>
	private void tachoDisplay(){
		if(currentSpeed >= max_Speed){
			currentSpeed = max_Speed;
		}
		float anglezaehler = (-125+(170f/max_Speed)*Mathf.Abs(currentSpeed));
		tachoNadel.transform.localEulerAngles = new Vector3(0f,0f,anglezaehler);
		anglezaehler = (-90+(180f/fahrzeug_tankstand_max)*fahrzeug_tankstand);
		tankNadel.transform.localEulerAngles = new Vector3(0f,0f,anglezaehler);
		anglezaehler = (-87+(102f/max_Speed)*Mathf.Abs(currentSpeed));
		drehzahlmesserNadel.transform.localEulerAngles = new Vector3(0f,0f,anglezaehler);
	}

	/// <summary>
	/// Runs the same four-state cycle for each flap, independently. A Play starts the clip, and the
	/// next states poll isPlaying to detect when the clip ends. The Offen flag is updated only at
	/// that point, so the interaction code never reverses a flap mid-animation.
	/// </summary>
	private void rollklappenControll(){
		
		if(klappeLinksMode == 0){
			if(klappeLinksStartOpenAnim){
				rollklappenAnimLinks.Play("open");
				klappeLinksStartOpenAnim = false;
				klappeLinksMode = 1;
			}
		}else if(klappeLinksMode == 1){
			if(!rollklappenAnimLinks.isPlaying){
				klappeLinksMode = 2;
				klappeLinksOffen = true;
			}
		}else if(klappeLinksMode == 2){
			if(klappeLinksStartCloseAnim){
				rollklappenAnimLinks.Play("close");
				klappeLinksStartCloseAnim = false;
				klappeLinksMode = 3;
			}
		}else if(klappeLinksMode == 3){
			if(!rollklappenAnimLinks.isPlaying){
				klappeLinksMode = 0;
				klappeLinksOffen = false;
			}
		}
		
		
		// Right flap: same cycle as the left, with its own fields and animation.
		if(klappeRechtsMode == 0){
			if(klappeRechtsStartOpenAnim){
				rollklappenAnimRechts.Play("open");
				klappeRechtsStartOpenAnim = false;
				klappeRechtsMode = 1;
			}
		}else if(klappeRechtsMode == 1){
			if(!rollklappenAnimRechts.isPlaying){
				klappeRechtsMode = 2;
				klappeRechtsOffen = true;
			}
		}else if(klappeRechtsMode == 2){
			if(klappeRechtsStartCloseAnim){
				rollklappenAnimRechts.Play("close");
				klappeRechtsStartCloseAnim = false;
				klappeRechtsMode = 3;
			}
		}else if(klappeRechtsMode == 3){
			if(!rollklappenAnimRechts.isPlaying){
				klappeRechtsMode = 0;
				klappeRechtsOffen = false;
			}
		}
		
	}

	/// <summary>
	/// The order matters. The tank state is computed first so the attack system sees it. The state
	/// machines run next, then sounds and flaps, then on-foot and driving inputs, the gauges and
	/// the water drain. Transforms are written last, so they show this frame's values.
	/// </summary>
	public override void Update(){
		base.Update();
		
		// Recomputed every frame from the global level array, indexed by
		// GameGlobals.player_vehicle.
		if(GameGlobals.wasserfuellstand[GameGlobals.player_vehicle] <= 0){
			wassertank_leer = true;
		}else{
			wassertank_leer = false;
		}

		// The pump starts only while driving, on R, at under 0.5 speed in either direction, with
		// water left. An empty tank shows a message instead; R at higher speed does nothing.
		if(angriffSystemMode == 0){
			
			if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN){
				if( get_input(KeyCode.R) ){
					if( Mathf.Abs(currentSpeed)<0.5f ){
						if(!wassertank_leer){
							pumpeSoundStart = Instantiate(sfxPumpeStart) as GameObject;
							pumpeSoundStart.transform.parent = soundPosPumpe.transform;
							pumpeSoundStart.transform.localPosition = Vector3.zero;
							pumpeSoundStart.active = true;
							
							soundmode_pumpenmotor = 0;
							angriffSystemMode = 1;
							// Driving input is locked from the moment the pump starts and stays
							// locked through modes 1 to 3.
							vehicleInputScript.enabled = false;
						}else{
							hudDisplay.messageBoxTextID = "ID_WASSERTANK_LEER";
							hudDisplay.showMessageBoxWaitKey = true;
						}
					}
				}
			}
			
		// Pumpe Starten
		}else if(angriffSystemMode == 1){
			// Waits for soundcontroll to finish the 3.8 s start phase, then clears the three
			// nozzle machines so they begin idle.
			if(soundmode_pumpenmotor == 1){
				angriffSystemMode = 2;
				monitorMode = 0;
				werferGrossMode = 0;
				werferKleinMode = 0;
			}
			
		// Angriffssystem aktiv
		}else if(angriffSystemMode == 2){
			
			// A second R, or the tank running dry, stops the pump. The run loop is replaced with
			// the stop sound, and all three nozzle machines are forced into their retract states.
			// A machine that was idle simply finds its angles already at rest and returns to 0 on
			// the next frame.
			if ( get_input(KeyCode.R) || wassertank_leer == true ) {
				pumpeSoundStop = Instantiate(sfxPumpeStop) as GameObject;
				pumpeSoundStop.transform.parent = soundPosPumpe.transform;
				pumpeSoundStop.transform.localPosition = Vector3.zero;
				pumpeSoundStop.active = true;
				Destroy(pumpeSoundRun);
				pumpeSoundRun = null;
				soundmode_pumpenmotor = 2;
				
				angriffSystemMode = 3;
				monitorMode = 3;
				werferGrossMode = 2;
				werferKleinMode = 2;
			}else{
				armMoves = false;
				
				// K raises the arm at 20 degrees per second up to 170, and L lowers it to 1.5. The
				// full travel of 168.5 degrees takes about 8.4 s.
				if( get_input_hold(KeyCode.K) ){
					armMoves = true;
					dachwerferArmAngle += Time.deltaTime*20;
					
					if(dachwerferArmAngle >= 170){
						dachwerferArmAngle = 170;
					}
				}else if( get_input_hold(KeyCode.L) ){
					armMoves = true;
					dachwerferArmAngle -= Time.deltaTime*20;
					
					if(dachwerferArmAngle <= 1.5f){
						dachwerferArmAngle = 1.5f;
					}
				}
			}
		// Probscheinwerfer wegklappen
		}else{
			// Mode 3 always lowers the arm at 20 degrees per second and stays until four
			// conditions hold together: the stop sound has finished, all three nozzle machines are
			// back at 0, and the arm is at 1.5. Input is re-enabled only if the player is still
			// driving.
			if(dachwerferArmAngle > 1.5f){
				armMoves = true;
			}
			
			dachwerferArmAngle -= Time.deltaTime*20;
			if(dachwerferArmAngle <= 1.5f){
				dachwerferArmAngle = 1.5f;
			}
			
			
			if((soundmode_pumpenmotor == -1)
				&& (monitorMode == 0)
				&& (werferGrossMode == 0)
				&& (werferKleinMode == 0)
				&& (dachwerferArmAngle <= 1.5f)){
				angriffSystemMode = 0;
				if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN){
					vehicleInputScript.enabled = true;
				}
			}
		}
		
		
		// Wenn AngSys aktiviert
		if(angriffSystemMode >= 2){
			
			// Monitor Controll
			if(monitorMode == 0){
				// A nozzle can start only while the other two machines are at 0, so at most one
				// nozzle is ever deployed or retracting at a time.
				monitorWerferActive = false;
				if( (werferGrossMode == 0) & (werferKleinMode == 0) ){
					if( get_input(KeyCode.Alpha1) ){
						monitorMode = 1;
					}
				}
			}else if(monitorMode == 1){
				// Swings out from -90 to 0 at 20 degrees per second (4.5 s). The monitor becomes
				// active and its sound starts only on arrival.
				monitorHorizontalAngle += Time.deltaTime*20;
				if(monitorHorizontalAngle >= 0){
					monitorHorizontalAngle = 0;
					monitorWerferActive = true;
					monitorMode = 2;
					monitorSound = Instantiate(sfxMonitor) as GameObject;
					monitorSound.transform.parent = duesenPosMonitor.transform;
					monitorSound.transform.localPosition = Vector3.zero;
					monitorSound.active = true;
				}
			}else if(monitorMode == 2){
				// Pressing 1 again starts stowing, but the aiming below still runs for this frame.
				// Horizontal aim is clamped to ±45 degrees at 10 per second; Up decreases the
				// vertical angle, clamped to ±45.
				if( get_input(KeyCode.Alpha1) ){
					monitorWerferActive = false;
					monitorMode = 3;
				}
				if( get_input_hold(KeyCode.LeftArrow) ){
					monitorHorizontalAngle -= Time.deltaTime*10;
					
					if(monitorHorizontalAngle <= -45){
						monitorHorizontalAngle = -45;
					}
				}else if( get_input_hold(KeyCode.RightArrow) ){
					monitorHorizontalAngle += Time.deltaTime*10;
					
					if(monitorHorizontalAngle >= 45){
						monitorHorizontalAngle = 45;
					}
				}
				
				if( get_input_hold(KeyCode.UpArrow) ){
					monitorVerticalAngle -= Time.deltaTime*10;
					
					if(monitorVerticalAngle <= -45){
						monitorVerticalAngle = -45;
					}
				}else if( get_input_hold(KeyCode.DownArrow) ){
					monitorVerticalAngle += Time.deltaTime*10;
					
					if(monitorVerticalAngle >= 45){
						monitorVerticalAngle = 45;
					}
				}
				
				if( get_input_hold(KeyCode.O) ){
					monitor_werfer_angle -= Time.deltaTime*0.5f;
					
					if(monitor_werfer_angle <= 0){
						monitor_werfer_angle = 0;
					}
				}else if( get_input_hold(KeyCode.P) ){
					monitor_werfer_angle += Time.deltaTime*0.5f;
					
					if(monitor_werfer_angle >= 0.25f){
						monitor_werfer_angle = 0.25f;
					}
				}
			}else{
				// Each axis moves toward its rest value at 20 degrees per second and is clamped to
				// the exact value, so the equality test below can succeed. The sound is destroyed
				// on the first retract frame.
				if(monitorSound != null){
					Destroy(monitorSound);
					monitorSound = null;
				}
				
				monitorWerferActive = false;
				monitorHorizontalAngle -= Time.deltaTime*20;
				if(monitorHorizontalAngle <= -90){
					monitorHorizontalAngle = -90;
				}
				if(monitorVerticalAngle > 0){
					monitorVerticalAngle -= Time.deltaTime*20;
					if(monitorVerticalAngle <= 0){
						monitorVerticalAngle = 0;
					}
				}else if(monitorVerticalAngle < 0){
					monitorVerticalAngle += Time.deltaTime*20;
					if(monitorVerticalAngle >= 0){
						monitorVerticalAngle = 0;
					}
				}
				
				if((monitorVerticalAngle == 0) && (monitorHorizontalAngle == -90)){
					monitorMode = 0;
				}
			}
			
			
			// Werfer gross Controll
			if(werferGrossMode == 0){
				// Unlike the monitor, the large werfer has no swing-out phase: 2 sets it active on
				// the next frame, and its sound starts immediately at the nozzle.
				dachWerferGrossActive = false;
				if( (monitorMode == 0) && (werferKleinMode == 0) ){
					if( get_input(KeyCode.Alpha2) ){
						werferGrossMode = 1;
						werferGrossSound = Instantiate(sfxWerferGross) as GameObject;
						werferGrossSound.transform.parent = duesenPosWerferGross.transform;
						werferGrossSound.transform.localPosition = Vector3.zero;
						werferGrossSound.active = true;
					}
				}
			}else if(werferGrossMode == 1){

				// Pressing 2 again starts retracting; aiming still applies for this frame. Both
				// axes are clamped to ±35 degrees at 10 per second.
				dachWerferGrossActive = true;
				if( get_input(KeyCode.Alpha2) ){
					dachWerferGrossActive = false;
					werferGrossMode = 2;
				}
				if( get_input_hold(KeyCode.LeftArrow) ){
					werferGrossHorizontalAngle -= Time.deltaTime*10;
					
					if(werferGrossHorizontalAngle <= -35){
						werferGrossHorizontalAngle = -35;
					}
				}else if( get_input_hold(KeyCode.RightArrow) ){
					werferGrossHorizontalAngle += Time.deltaTime*10;
					
					if(werferGrossHorizontalAngle >= 35){
						werferGrossHorizontalAngle = 35;
					}
				}
				
				if( get_input_hold(KeyCode.UpArrow) ){
					werferGrossVerticalAngle -= Time.deltaTime*10;
					
					if(werferGrossVerticalAngle <= -35){
						werferGrossVerticalAngle = -35;
					}
				}else if( get_input_hold(KeyCode.DownArrow) ){
					werferGrossVerticalAngle += Time.deltaTime*10;
					
					if(werferGrossVerticalAngle >= 35){
						werferGrossVerticalAngle = 35;
					}
				}
			}else{
				// Returns both axes to exactly 0 at 20 degrees per second from either side; only
				// then does the machine go back to 0 and allow another nozzle.
				if(werferGrossSound != null){
					Destroy(werferGrossSound);
					werferGrossSound = null;
				}
				dachWerferGrossActive = false;
				if(werferGrossHorizontalAngle > 0){
					werferGrossHorizontalAngle -= Time.deltaTime*20;
					if(werferGrossHorizontalAngle <= 0){
						werferGrossHorizontalAngle = 0;
					}
				}else if(werferGrossHorizontalAngle < 0){
					werferGrossHorizontalAngle += Time.deltaTime*20;
					if(werferGrossHorizontalAngle >= 0){
						werferGrossHorizontalAngle = 0;
					}
				}
				if(werferGrossVerticalAngle > 0){
					werferGrossVerticalAngle -= Time.deltaTime*20;
					if(werferGrossVerticalAngle <= 0){
						werferGrossVerticalAngle = 0;
					}
				}else if(werferGrossVerticalAngle < 0){
					werferGrossVerticalAngle += Time.deltaTime*20;
					if(werferGrossVerticalAngle >= 0){
						werferGrossVerticalAngle = 0;
					}
				}
				
				if((werferGrossVerticalAngle == 0) && (werferGrossHorizontalAngle == 0)){
					werferGrossMode = 0;
				}
			}
			// Werfer klein Controll
			if(werferKleinMode == 0){
				// Same behaviour as the large werfer, but started with key 3 and with a ±45 degree
				// aiming range.
				dachWerferKleinActive = false;
				if( (monitorMode == 0) && (werferGrossMode == 0) ){
					if( get_input(KeyCode.Alpha3) ){
						werferKleinMode = 1;
						werferKleinSound = Instantiate(sfxWerferKlein) as GameObject;
						werferKleinSound.transform.parent = duesenPosWerferKlein.transform;
						werferKleinSound.transform.localPosition = Vector3.zero;
						werferKleinSound.active = true;
					}
				}
			}else if(werferKleinMode == 1){
				dachWerferKleinActive = true;
				if( get_input(KeyCode.Alpha3) ){
					dachWerferKleinActive = false;
					werferKleinMode = 2;
				}
				if( get_input_hold(KeyCode.LeftArrow) ){
					werferKleinHorizontalAngle -= Time.deltaTime*10;
					
					if(werferKleinHorizontalAngle <= -45){
						werferKleinHorizontalAngle = -45;
					}
				}else if( get_input_hold(KeyCode.RightArrow) ){
					werferKleinHorizontalAngle += Time.deltaTime*10;
					
					if(werferKleinHorizontalAngle >= 45){
						werferKleinHorizontalAngle = 45;
					}
				}
				
				if( get_input_hold(KeyCode.UpArrow) ){
					werferKleinVerticalAngle -= Time.deltaTime*10;
					
					if(werferKleinVerticalAngle <= -45){
						werferKleinVerticalAngle = -45;
					}
				}else if( get_input_hold(KeyCode.DownArrow) ){
					werferKleinVerticalAngle += Time.deltaTime*10;
					
					if(werferKleinVerticalAngle >= 45){
						werferKleinVerticalAngle = 45;
					}
				}
			}else{
				// Same retract as the large werfer: both axes go to exactly 0 before the machine
				// returns to 0.
				if(werferKleinSound != null){
					Destroy(werferKleinSound);
					werferKleinSound = null;
				}
				dachWerferKleinActive = false;
				if(werferKleinHorizontalAngle > 0){
					werferKleinHorizontalAngle -= Time.deltaTime*20;
					if(werferKleinHorizontalAngle <= 0){
						werferKleinHorizontalAngle = 0;
					}
				}else if(werferKleinHorizontalAngle < 0){
					werferKleinHorizontalAngle += Time.deltaTime*20;
					if(werferKleinHorizontalAngle >= 0){
						werferKleinHorizontalAngle = 0;
					}
				}
				if(werferKleinVerticalAngle > 0){
					werferKleinVerticalAngle -= Time.deltaTime*20;
					if(werferKleinVerticalAngle <= 0){
						werferKleinVerticalAngle = 0;
					}
				}else if(werferKleinVerticalAngle < 0){
					werferKleinVerticalAngle += Time.deltaTime*20;
					if(werferKleinVerticalAngle >= 0){
						werferKleinVerticalAngle = 0;
					}
				}
				
				if((werferKleinVerticalAngle == 0) && (werferKleinHorizontalAngle == 0)){
					werferKleinMode = 0;
				}
			}
		}
		
		// Runs after the attack machine, so a phase change made here, such as reaching 1, is acted
		// on during the next frame's Update.
		soundcontroll();
		rollklappenControll();
		
		// Interaction mit Rollklappen
		if((GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN) && (GameGlobals.playerInteractionEnabled == true)){
			
			// Only on foot with interaction enabled, within the 1.5 Distance check of a flap's
			// position, and only while that flap is idle (mode 0 or 2). E requests the opposite of
			// its current Offen state; without E the matching HUD prompt is set. Both flaps write
			// the same two HUD flags.
			if(Distance(position_klappe_links.transform.position, player.transform.position, 1.5f) && ((klappeLinksMode == 0)||(klappeLinksMode == 2))){
				if(Input.GetKeyDown(KeyCode.E)) {
					if(klappeLinksOffen){
						klappeLinksStartCloseAnim = true;
					}else{
						klappeLinksStartOpenAnim = true;
					}
				}else{
					if(!klappeLinksOffen){
						hudDisplay.interactionRollklappeOeffnen = true;
					}else{
						hudDisplay.interactionRollklappeSchliessen = true;
					}
				}
			}
			if(Distance(position_klappe_rechts.transform.position, player.transform.position, 1.5f) && ((klappeRechtsMode == 0)||(klappeRechtsMode == 2))){
				if(Input.GetKeyDown(KeyCode.E)) {
					if(klappeRechtsOffen){
						klappeRechtsStartCloseAnim = true;
					}else{
						klappeRechtsStartOpenAnim = true;
					}
				}else{
					if(!klappeRechtsOffen){
						hudDisplay.interactionRollklappeOeffnen = true;
					}else{
						hudDisplay.interactionRollklappeSchliessen = true;
					}
				}
			}
		}
		

		// Input Dachscheinwerfer
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN){
			// N toggles the dachscheinwerfer on fahrzeugBeleuchtung while driving, with a key
			// sound.
			if( Input.GetKeyDown(KeyCode.N) ){
				playTastenSound();
				fahrzeugBeleuchtung.dachscheinwerferActive = !fahrzeugBeleuchtung.dachscheinwerferActive;
			}
		}
		
		// Input Bodendüsen
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN){
			// M toggles the bodenduesen while driving. The toggle can switch them on with an empty
			// tank; the drain below then switches them off again in the same frame.
			if( Input.GetKeyDown(KeyCode.M) ){
				playTastenSound();
				bodenduesenActive = !bodenduesenActive;
			}
		}
		
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN){
			// The gauge needles update only while driving, so they freeze at their last values
			// when the player exits.
			tachoDisplay();
		}
		
		// Bodendüsen verbrauchen Wasser
		if(bodenduesenActive == true){
			// Drains 10 units per second from the same global level the pump checks; 100 units
			// last 10 s. At zero the level is clamped and the bodenduesen switch off;
			// wassertank_leer picks this up on the next frame, which also stops an active pump.
			GameGlobals.wasserfuellstand[GameGlobals.player_vehicle] -= Time.deltaTime*10;
			if(GameGlobals.wasserfuellstand[GameGlobals.player_vehicle] <= 0){
				GameGlobals.wasserfuellstand[GameGlobals.player_vehicle] = 0;
				bodenduesenActive = false;
			}
		}
		bodenduesen.active = bodenduesenActive;
		
		// monitorAchse2 is a child of monitorAchse1, and each werfer part2 is a child of its
		// part1. The vertical rotation is therefore applied inside the horizontal one.
		monitorAchse1.transform.localEulerAngles = new Vector3(0,monitorHorizontalAngle,0);
		monitorAchse2.transform.localEulerAngles = new Vector3(monitorVerticalAngle,0,0);
		werferGrossPart1.transform.localEulerAngles = new Vector3(0,werferGrossHorizontalAngle,0);
		werferGrossPart2.transform.localEulerAngles = new Vector3(werferGrossVerticalAngle,0,0);
		werferKleinPart1.transform.localEulerAngles = new Vector3(0,werferKleinHorizontalAngle,0);
		werferKleinPart2.transform.localEulerAngles = new Vector3(werferKleinVerticalAngle,0,0);
		
		dachwerferArm1.transform.localEulerAngles = new Vector3(dachwerferArmAngle,0,0);
		// arm2 is a child of arm1 and gets 1.5 minus arm1's angle, so the two pitches always add
		// up to 1.5. At 170, arm2 is -168.5, and the werfer mount keeps the same tilt relative to
		// body_main at every arm position.
		dachwerferArm2.transform.localEulerAngles = new Vector3(1.5f - dachwerferArmAngle,0,0);
		
		// Reifendreh- und Achsverschiebungssynchronisierung
		tireHinten1Links.transform.localEulerAngles = tireHinten2Links.transform.localEulerAngles;
		// The first rear axle takes the second rear axle's tire rotation and wheel height; its own
		// x and z positions are kept.
		wheelHinten1Links.transform.localPosition = new Vector3(wheelHinten1Links.transform.localPosition.x,
																wheelHinten2Links.transform.localPosition.y,
																wheelHinten1Links.transform.localPosition.z);
		
		tireHinten1Rechts.transform.localEulerAngles = tireHinten2Rechts.transform.localEulerAngles;
		wheelHinten1Rechts.transform.localPosition = new Vector3(wheelHinten1Rechts.transform.localPosition.x,
																wheelHinten2Rechts.transform.localPosition.y,
																wheelHinten1Rechts.transform.localPosition.z);
		
		// On the front, the second axle follows the first: it copies the tire spin and wheel
		// height on each side.
		tireVorne2Links.transform.localEulerAngles = tireVorne1Links.transform.localEulerAngles;
		wheelVorne2Links.transform.localPosition = new Vector3(wheelVorne2Links.transform.localPosition.x,
																wheelVorne1Links.transform.localPosition.y,
																wheelVorne2Links.transform.localPosition.z);
		
		tireVorne2Rechts.transform.localEulerAngles = tireVorne1Rechts.transform.localEulerAngles;
		wheelVorne2Rechts.transform.localPosition = new Vector3(wheelVorne2Rechts.transform.localPosition.x,
																wheelVorne1Rechts.transform.localPosition.y,
																wheelVorne2Rechts.transform.localPosition.z);
		
		// The second front wheels also copy the first front wheels' rotation, so both front axles
		// show the same steering angle.
		wheelVorne2Links.transform.localEulerAngles = wheelVorne1Links.transform.localEulerAngles;
		wheelVorne2Rechts.transform.localEulerAngles = wheelVorne1Rechts.transform.localEulerAngles;
		
	}
}
