/*
 * Runs a fire engine with a front-mounted water monitor on top of the shared VehicleController
 * logic. Awake caches the child objects by hierarchy path. Each Update then steps the attack state
 * machine (pump start, pressure build, spraying, shutdown), the monitor aiming state machine, the
 * pump sound timer and the three roller-shutter animations. Update and soundcontroll share
 * angriffSystemMode, monitor_mode and soundmode_pumpenmotor, and attack mode 1 only advances once
 * soundcontroll has moved the sound mode to 1. While walking, the player works the shutters and
 * takes equipment from them; while driving, the player toggles the roof lights and the gauges are
 * updated.
 */
using UnityEngine;

public class VehicleControllerTlfFrontwerfer : VehicleController
{
	/// <summary>
	/// Attack state: 0 idle, 1 building pressure, 2 spraying, 3 shutting down; vehicleInputScript
	/// stays disabled in every nonzero state.
	/// </summary>
	public int angriffSystemMode = 0;
	/// <summary>
	/// Monitor yaw in degrees: -90 when parked, 0 once swung out, then kept between -45 and 45
	/// while aiming.
	/// </summary>
	float monitor_rot_horizonal;
	float monitor_rot_vertical;
	/// <summary>
	/// Monitor state: 0 parked, 1 swinging out, 2 aiming, 3 returning to park.
	/// </summary>
	public int monitor_mode;
	GameObject monitor_vertical_axis;
	GameObject monitor_horizontal_axis;
	/// <summary>
	/// Set true only in monitor state 2 while slot 4 of GameGlobals.wasserfuellstand still holds
	/// water; cleared in state 3.
	/// </summary>
	public bool monitor_active;
	public GameObject duesenPosMonitor;
	/// <summary>
	/// Changed by O and P at 0.5 per second and clamped to 0..0.25, so the full range takes 0.5 s.
	/// </summary>
	public float monitor_werfer_angle;
	
	/// <summary>
	/// Becomes true only after the open animation has finished and stays true until the close
	/// animation has finished.
	/// </summary>
	public bool klappeLinksOffen = false;
	public bool klappeRechtsOffen = false;
	public bool klappeHintenOffen = false;
	
	/// <summary>
	/// One-shot requests, set by the E key and consumed by rollklappenControll; an open request is
	/// only acted on in shutter state 0 and a close request only in state 2.
	/// </summary>
	public bool klappeLinksStartOpenAnim = false;
	public bool klappeRechtsStartOpenAnim = false;
	public bool klappeHintenStartOpenAnim = false;
	
	public bool klappeLinksStartCloseAnim = false;
	public bool klappeRechtsStartCloseAnim = false;
	public bool klappeHintenStartCloseAnim = false;
	
	/// <summary>
	/// Shutter state: 0 closed, 1 opening, 2 open, 3 closing.
	/// </summary>
	int klappeLinksMode = 0;
	int klappeRechtsMode = 0;
	int klappeHintenMode = 0;

	GameObject cockpit;
	GameObject cockpit_shadow_cast;
	GameObject cockpit_lenkrad;
	
	GameObject body_main;
	GameObject reifen_vorne_links;
	GameObject reifen_vorne_rechts;
	GameObject reifen_hinten_links;
	GameObject reifen_hinten_rechts;
	GameObject kleinteile1;
	GameObject kleinteile2;
	GameObject radaufhaengung;
	
	GameObject beifahrer;
	
	GameObject position_klappe_links;
	GameObject position_klappe_rechts;
	GameObject position_klappe_hinten;
	GameObject position_klappe_links_absperrhut;
	GameObject position_klappe_links_besen_bindemittel;
	
	/// <summary>
	/// Each Animation is played with clip names "open" and "close", so those clips must exist on
	/// these components.
	/// </summary>
	Animation rollklappenAnimLinks;
	Animation rollklappenAnimRechts;
	Animation rollklappenAnimHinten;
	
	// Tacho-Anzeige
	GameObject tachoNadel;
	GameObject tankNadel;
	GameObject drehzahlmesserNadel;
	GameObject wassertankNadel;
	GameObject monitorSound;
	
	public override void Awake(){
			
		base.Awake(); // Wichtig, da System in VehicleController.cs eingehängt wird
		
		// Transform.Find returns null for a missing path and the following .gameObject then
		// throws, so the prefab hierarchy must match every path used here.
		cockpit = transform.Find ("body_main/cockpit").gameObject;
		cockpit_shadow_cast = transform.Find ("body_main/cockpit/cockpit_shadow_cast").gameObject;
		cockpit_lenkrad = transform.Find ("body_main/cockpit/lenkrad").gameObject;
		
		body_main = transform.Find ("body_main").gameObject;
		reifen_vorne_links = transform.Find ("wheel_front_left/tire_front_left").gameObject;
		reifen_vorne_rechts = transform.Find ("wheel_front_right/tire_front_right").gameObject;
		reifen_hinten_links = transform.Find ("wheel_back_left/tire_back_left").gameObject;
		reifen_hinten_rechts = transform.Find ("wheel_back_right/tire_back_right").gameObject;
		
		beifahrer = transform.Find ("body_main/Feuerwehrmann_Beifahrer").gameObject;
		
		position_klappe_links = transform.Find ("position_klappe_links_absperrhut").gameObject;
		position_klappe_rechts = transform.Find ("position_klappe_rechts").gameObject;
		position_klappe_hinten = transform.Find ("position_klappe_hinten").gameObject;
		
		position_klappe_links_absperrhut = transform.Find ("position_klappe_links_absperrhut").gameObject;
		position_klappe_links_besen_bindemittel = transform.Find ("position_klappe_links_besen_bindemittel").gameObject;
		
		rollklappenAnimLinks = transform.Find("body_main/anim_klappe_links").gameObject.GetComponent<Animation>();
		rollklappenAnimRechts = transform.Find("body_main/anim_klappe_rechts").gameObject.GetComponent<Animation>();
		rollklappenAnimHinten = transform.Find("body_main/anim_klappe_hinten").gameObject.GetComponent<Animation>();
		
		kleinteile1 = transform.Find ("body_main/kleinteile1").gameObject;
		kleinteile2 = transform.Find ("body_main/kleinteile2").gameObject;
		radaufhaengung = transform.Find ("body_main/radaufhaengung").gameObject;
		
		tachoNadel = transform.Find ("body_main/cockpit/tacho/nadel").gameObject;
		tankNadel = transform.Find ("body_main/cockpit/tankanzeige/nadel").gameObject;
		drehzahlmesserNadel = transform.Find ("body_main/cockpit/drehzahlmesser/nadel").gameObject;
		wassertankNadel = transform.Find ("body_main/cockpit/wassertankanzeige/nadel").gameObject;
		
		// Must come after the cockpit, body, wheel and part lookups above, because it touches all
		// of those references.
		vehicleSetInsideView(false);
		
		// Monitor
		monitor_horizontal_axis = transform.Find ("body_main/monitor_horizontal_axis").gameObject;
		monitor_vertical_axis = transform.Find ("body_main/monitor_horizontal_axis/monitor_vertical_axis").gameObject;
		// Start in the parked pose; monitor state 3 steers back to exactly these values and only
		// then returns to state 0.
		monitor_rot_horizonal = -90;
		monitor_rot_vertical = 0;
		monitor_mode = 0;
		monitor_active = false;
		monitor_werfer_angle = 0;
		duesenPosMonitor = monitor_vertical_axis.transform.Find ("frontwerfer/duese").gameObject;
		
		angriffSystemMode = 0;
		
		soundPosPumpe = transform.Find ("soundPosPumpe").gameObject;
		// Pump sound state: -1 silent, 0 start sound playing, 1 run loop playing, 2 stop sound
		// playing.
		soundmode_pumpenmotor = -1;
		sound_counter_pumpenmotor = 0;
	}
	
	/// <summary>
	/// Shows the cockpit and hides the exterior when insideview is true, and the reverse when
	/// false. body_main only has its renderer switched, not its active flag, because the cockpit is
	/// a child of body_main and would be deactivated along with it.
	/// </summary>
	public override void vehicleSetInsideView(bool insideview){
		
		if(insideview){
	
			cockpit.renderer.enabled = true;
			cockpit_shadow_cast.renderer.enabled = true;
			cockpit_lenkrad.renderer.enabled = true;
			
			body_main.renderer.enabled = false;
			reifen_vorne_links.active = false;
			reifen_vorne_rechts.active = false;
			reifen_hinten_links.active = false;
			reifen_hinten_rechts.active = false;
			kleinteile1.active = false;
			kleinteile2.active = false;
			radaufhaengung.active = false;
			
		}else{
			
			cockpit.renderer.enabled = false;
			cockpit_shadow_cast.renderer.enabled = false;
			cockpit_lenkrad.renderer.enabled = false;
			
			body_main.renderer.enabled = true;
			reifen_vorne_links.active = true;
			reifen_vorne_rechts.active = true;
			reifen_hinten_links.active = true;
			reifen_hinten_rechts.active = true;
			kleinteile1.active = true;
			kleinteile2.active = true;
			radaufhaengung.active = true;	
		}

	}
	
	public override void enter_vehicle(){
		
		// Wichtig: erst einsteigen, dann anderes einblenden, da sonst der Eingang
		// unsichtbar ist und ein- und aussteigen nicht funktioniert
		base.enter_vehicle();
		
		// Activates the cockpit and passenger including all children before vehicleSetInsideView
		// switches their renderers.
		cockpit.SetActiveRecursively(true);
		beifahrer.SetActiveRecursively(true);
		vehicleSetInsideView(true); // Body ausblenden
		
		if(angriffSystemMode != 0){ // damit Fahrzeugsteuerung im
									// Angriffsmodus nicht weitergeschaltet wird
			vehicleInputScript.enabled = false;
		}
		
		// Tacho-Anzeigen einblenden
		hudDisplay.tachoActive = true;
		hudDisplay.tankanzeigeActive = true;
		hudDisplay.wasserstandanzeigeActive = true;
	}
	
	/// <summary>
	/// If the base refuses the exit, returns false and leaves the cockpit, passenger and HUD
	/// unchanged.
	/// </summary>
	public override bool exit_vehicle(){
		
		if(base.exit_vehicle()){ // Wichtig: erst ausstiegn, dann anderes abnblenden, 
								 // da sonst der Ausgang unsichtbar ist
								 //  und sonst ein- und aussteigen nicht funktioniert
			cockpit.SetActiveRecursively(false);
			beifahrer.SetActiveRecursively(false);
			vehicleSetInsideView(false); // Body einblenden
			
			// Tacho-Anzeigen ausblenden
			hudDisplay.tachoActive = false;
			hudDisplay.tankanzeigeActive = false;
			hudDisplay.wasserstandanzeigeActive = false;
			
			return true;
	
		}
		return false;
	}
	
	/// <summary>
	/// Advances the pump sound phases by frame time. In state 0 it waits 3.8 s, then spawns the run
	/// loop at the pump position and moves to state 1. In state 2 it waits 1 s, then returns to -1.
	/// The counter is reset on each transition so the next phase times from zero.
	/// </summary>
	void soundcontroll(){
		if(soundmode_pumpenmotor == 0){
			sound_counter_pumpenmotor += Time.deltaTime * 1;
			if(sound_counter_pumpenmotor >= 3.8f){
				// The run loop is parented to soundPosPumpe so it follows the vehicle; Update
				// destroys it when the attack stops.
				pumpeSoundRun = (GameObject) Instantiate(sfxPumpeRun);
				pumpeSoundRun.transform.parent = soundPosPumpe.transform;
				pumpeSoundRun.transform.localPosition = Vector3.zero;
				pumpeSoundRun.active = true;
				sound_counter_pumpenmotor = 0;
				soundmode_pumpenmotor = 1;
			}
		}
		if(soundmode_pumpenmotor == 2){
			sound_counter_pumpenmotor += Time.deltaTime * 1;
			if(sound_counter_pumpenmotor >= 1.0f){
				sound_counter_pumpenmotor = 0;
				soundmode_pumpenmotor = -1;
			}	
		}
	}
	
	void tachoDisplay(){
		// Clamps the shared currentSpeed from above only; reverse speeds stay negative and the
		// needles below use Mathf.Abs.
		if(currentSpeed >= max_Speed){
			currentSpeed = max_Speed;
		}
		// Linear mapping from -89 degrees at standstill. For example, with max_Speed 23 and speed
		// 23: -89 + (161/23)*23 = -89 + 7*23 = 72. max_Speed must be nonzero.
		float tachoDreh = -89f + (161/max_Speed) * Mathf.Abs(currentSpeed);
		tachoNadel.transform.localEulerAngles = new Vector3 (0, 0, tachoDreh );
		
		// Fuel needle starts at -85 degrees. With fahrzeug_tankstand_max 85 and a full tank: -85 +
		// 2*85 = 85.
		tachoDreh = -85f + (170/fahrzeug_tankstand_max) * fahrzeug_tankstand;
		tankNadel.transform.localEulerAngles = new Vector3 (0, 0, tachoDreh );
		
		// The rev needle is driven by speed, not by a separate engine-speed value.
		tachoDreh = -93f + (108/max_Speed) * Mathf.Abs(currentSpeed); //-93 bis 15
		drehzahlmesserNadel.transform.localEulerAngles = new Vector3 (0, 0, tachoDreh );
		
		tachoDreh = -88f + (168/fahrzeug_wasserfuellstand_max) * fahrzeug_wasserfuellstand; //-88 bis 80
		wassertankNadel.transform.localEulerAngles = new Vector3 (0, 0, tachoDreh );
	}
	
	
	/// <summary>
	/// Runs the same four-state cycle for each shutter. Completion is detected when the Animation
	/// stops playing, so the Offen flag changes only at the end of each animation. E presses during
	/// states 1 and 3 are not turned into requests by Update.
	/// </summary>
	void rollklappenControll(){
		
		if(klappeLinksMode == 0){ // geschlossen
			if(klappeLinksStartOpenAnim == true){
				rollklappenAnimLinks.Play("open");
				klappeLinksStartOpenAnim = false;
				klappeLinksMode = 1;
			}
		}else if(klappeLinksMode == 1){ // oeffnet
			if(!rollklappenAnimLinks.isPlaying){
				klappeLinksMode = 2;
				klappeLinksOffen = true;
			}
		}else if(klappeLinksMode == 2){ // offen
			if(klappeLinksStartCloseAnim == true){
				rollklappenAnimLinks.Play("close");
				klappeLinksStartCloseAnim = false;
				klappeLinksMode = 3;
			}
		}else if(klappeLinksMode == 3){ // schliesst
			if(!rollklappenAnimLinks.isPlaying){
				klappeLinksMode = 0;
				klappeLinksOffen = false;
			}
		}
		
		if(klappeRechtsMode == 0){ // geschlossen
			if(klappeRechtsStartOpenAnim == true){
				rollklappenAnimRechts.Play("open");
				klappeRechtsStartOpenAnim = false;
				klappeRechtsMode = 1;
			}
		}else if(klappeRechtsMode == 1){ // oeffnet
			if(!rollklappenAnimRechts.isPlaying){
				klappeRechtsMode = 2;
				klappeRechtsOffen = true;
			}
		}else if(klappeRechtsMode == 2){ // offen
			if(klappeRechtsStartCloseAnim == true){
				rollklappenAnimRechts.Play("close");
				klappeRechtsStartCloseAnim = false;
				klappeRechtsMode = 3;
			}
		}else if(klappeRechtsMode == 3){ // schliesst
			if(!rollklappenAnimRechts.isPlaying){
				klappeRechtsMode = 0;
				klappeRechtsOffen = false;
			}
		}
		
		if(klappeHintenMode == 0){ // geschlossen
			if(klappeHintenStartOpenAnim == true){
				rollklappenAnimHinten.Play("open");
				klappeHintenStartOpenAnim = false;
				klappeHintenMode = 1;
			}
		}else if(klappeHintenMode == 1){ // oeffnet
			if(!rollklappenAnimHinten.isPlaying){
				klappeHintenMode = 2;
				klappeHintenOffen = true;
			}
		}else if(klappeHintenMode == 2){ // offen
			if(klappeHintenStartCloseAnim == true){
				rollklappenAnimHinten.Play("close");
				klappeHintenStartCloseAnim = false;
				klappeHintenMode = 3;
			}
		}else if(klappeHintenMode == 3){ // schliesst
			if(!rollklappenAnimHinten.isPlaying){
				klappeHintenMode = 0;
				klappeHintenOffen = false;
			}
		}
		
	}
	
	/// <summary>
	/// Runs the base vehicle update first, then the attack and monitor state machines. It sets the
	/// monitor pose and runs the sound and shutter updates every frame. Finally it handles walking
	/// interaction or driving controls, depending on GameGlobals.player_mode.
	/// </summary>
	public override void Update(){
		
		base.Update();
				
		// Angriff-Modus
		if(angriffSystemMode == 0){
			// The pump can only start in driving mode, with R pressed, while nearly stationary
			// (|speed| below 0.5).
			if((GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN) && get_input(KeyCode.R) && (Mathf.Abs (currentSpeed)<0.5f)){
				// With an empty tank it shows a message instead and stays in state 0.
				if(!wassertank_leer){
					pumpeSoundStart = (GameObject) Instantiate(sfxPumpeStart);
					pumpeSoundStart.transform.parent = soundPosPumpe.transform;
					pumpeSoundStart.transform.localPosition = Vector3.zero;
					pumpeSoundStart.active = true;
					
					soundmode_pumpenmotor = 0;
					angriffSystemMode = 1;
					// Driving input is disabled for the whole attack; it is re-enabled only when
					// state 3 finishes.
					vehicleInputScript.enabled = false;
				} else {
					hudDisplay.messageBoxTextID = "ID_WASSERTANK_LEER";
					hudDisplay.showMessageBoxWaitKey = true;
					
				}
			}
		}else if(angriffSystemMode == 1){ // Druck aufbauen
			// Moves on once soundcontroll has started the run loop, which is 3.8 s after the start
			// sound.
			if(soundmode_pumpenmotor ==1){ // start sound im Hintergrund sollte fertig sein
				angriffSystemMode = 2;
				monitor_mode = 0;
			}
		}else if(angriffSystemMode == 2){ // Angriff
			// Either R or an empty tank (set by monitor state 2) ends spraying. It plays the stop
			// sound, destroys the run loop, starts the 1 s stop timer and forces the monitor back
			// to park via monitor state 3.
			if(get_input(KeyCode.R)||(wassertank_leer == true)){
				
				pumpeSoundStop = (GameObject) Instantiate(sfxPumpeStop);
				pumpeSoundStop.transform.parent = soundPosPumpe.transform;
				pumpeSoundStop.transform.localPosition = Vector3.zero;
				pumpeSoundStop.active = true;
				
				Destroy(pumpeSoundRun);
				pumpeSoundRun = null;
				
				soundmode_pumpenmotor = 2;
				angriffSystemMode = 3;
				monitor_mode = 3;
				if(monitorSound != null){
					Destroy(monitorSound);
					monitorSound = null;
				}
			}
		}else{
			// Returns to idle only when both the stop timer has finished and the monitor is parked
			// again. Input is restored only if the player is still driving.
			if((soundmode_pumpenmotor == -1) && (monitor_mode == 0)){ // stop sound im Hintergrund sollte fertig sein
				angriffSystemMode = 0;
				if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN){
					vehicleInputScript.enabled = true;
				}
			}
		}
		
		// Pumpe muss laufen
		if(((angriffSystemMode == 2)||(angriffSystemMode == 3))){
			
			// Alpha1 swings the monitor out.
			if(monitor_mode == 0){
				if(get_input(KeyCode.Alpha1)){
					monitor_mode = 1;
				}
			}else if(monitor_mode == 1){
				// Swinging out at 20 degrees per second takes 4.5 s from -90 to 0; the monitor
				// sound then starts at the nozzle.
				monitor_rot_horizonal += Time.deltaTime * 20;
				if(monitor_rot_horizonal >= 0){
					monitor_rot_horizonal = 0;
					monitor_mode = 2;
					monitorSound = (GameObject) Instantiate(sfxMonitor);
					monitorSound.transform.parent = duesenPosMonitor.transform;
					monitorSound.transform.localPosition = Vector3.zero;
					monitorSound.active = true;
				}
			}else if(monitor_mode == 2){
				
				// Reads slot 4 of GameGlobals.wasserfuellstand, the same slot used elsewhere in
				// this class. An empty slot sets wassertank_leer, which stops the attack on the
				// next frame.
				if(GameGlobals.wasserfuellstand[4] <= 0){
					monitor_active = false;
					wassertank_leer = true;
				}else{
					monitor_active = true;
					wassertank_leer = false;
				}
				
				// Left takes precedence over right when both are held; yaw moves at 12 degrees per
				// second, so -45 to 45 takes 7.5 s.
				if(get_input_hold(KeyCode.LeftArrow)){
					monitor_rot_horizonal -= Time.deltaTime * 12;
					if(monitor_rot_horizonal <= -45){
						monitor_rot_horizonal = -45;
					}
				}else if(get_input_hold(KeyCode.RightArrow)){
					monitor_rot_horizonal += Time.deltaTime * 12;
					if(monitor_rot_horizonal >= 45){
						monitor_rot_horizonal = 45;
					}
				}
				
				// Up lowers the pitch value and takes precedence over down; both directions are
				// clamped to ±45.
				if(get_input_hold(KeyCode.UpArrow)){
					monitor_rot_vertical -= Time.deltaTime * 12;
					if(monitor_rot_vertical <= -45){
						monitor_rot_vertical = -45;
					}
				}else if(get_input_hold(KeyCode.DownArrow)){
					monitor_rot_vertical += Time.deltaTime * 12;
					if(monitor_rot_vertical >= 45){
						monitor_rot_vertical = 45;
					}
				}
				
				if(get_input_hold(KeyCode.O)){
					monitor_werfer_angle -= Time.deltaTime * 0.5f;
					if(monitor_werfer_angle <=0 ){
						monitor_werfer_angle = 0f;
					}
				}else if(get_input_hold(KeyCode.P)){
					monitor_werfer_angle += Time.deltaTime * 0.5f;
					if(monitor_werfer_angle >= 0.25f){
						monitor_werfer_angle = 0.25f;
					}
				}
				
				// Alpha1 again stops spraying and sends the monitor back to park.
				if(get_input(KeyCode.Alpha1)){
					if(monitorSound != null){
						Destroy(monitorSound);
						monitorSound = null;
					}
					monitor_mode = 3;
				}
				
			}else if(monitor_mode == 3){
				
				// The null check makes the repeated destroy each frame in this state harmless.
				if(monitorSound != null){
					Destroy(monitorSound);
					monitorSound = null;
				}
				
				monitor_active = false;
				// Returning yaw runs at 20 degrees per second; from 45 the return to -90 takes
				// 6.75 s.
				monitor_rot_horizonal -= Time.deltaTime * 20;
				if(monitor_rot_horizonal <= -90){
					monitor_rot_horizonal = -90;
				}
				
				// Pitch is moved toward 0 from either side and snapped to exactly 0, so the
				// equality test below can succeed.
				if(monitor_rot_vertical > 0){
					monitor_rot_vertical -= Time.deltaTime * 20;
					if(monitor_rot_vertical <= 0){
						monitor_rot_vertical = 0;
					}
				}else if(monitor_rot_vertical < 0){
					monitor_rot_vertical += Time.deltaTime * 20;
					if(monitor_rot_vertical >= 0){
						monitor_rot_vertical = 0;
					}
				}
				
				// Exact float equality works only because both values are clamped to exactly -90
				// and 0.
				if(monitor_rot_vertical == 0 && monitor_rot_horizonal == -90){
					monitor_mode = 0;
				}
			}
			
		}
		// Applied every frame in every state, so the parked pose is held. The vertical axis is a
		// child of the horizontal axis, so pitch acts inside the yaw frame.
		monitor_vertical_axis.transform.localEulerAngles = new Vector3(monitor_rot_vertical,0,0); 
		monitor_horizontal_axis.transform.localEulerAngles = new Vector3(0,monitor_rot_horizonal,0); 
		
		// The sound timer and shutter animations advance in every player mode.
		soundcontroll();
		rollklappenControll();
		
		
		// Walking interaction is limited to this block and only runs while player interaction is
		// enabled.
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN){
			
			if(GameGlobals.playerInteractionEnabled == true){
				// Rollklappe links
				if(Distance(position_klappe_links.transform.position, player.transform.position, 1.5f)){
					
					// E and its prompts act only while the shutter is at rest; during animation
					// neither a request nor a prompt is produced.
					if(klappeLinksMode == 0 || klappeLinksMode == 2){
						if(Input.GetKeyDown(KeyCode.E)){
							if(klappeLinksOffen == false){
								klappeLinksStartOpenAnim = true;
							}else{
								klappeLinksStartCloseAnim = true;
							}
						}else{
							if(klappeLinksOffen == false){
								hudDisplay.interactionRollklappeOeffnen = true;
							}else{
								hudDisplay.interactionRollklappeSchliessen = true;
							}
						}
					}
					
					if(klappeLinksOffen == true){ // die eigenen Möglichkeiten anzeigen
					
						// Equipment choices are suppressed while the alarm or wait-key message box
						// is shown.
						if(!hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey){
						
							// Absperrhut
							if(Distance(player.transform.position, position_klappe_links_absperrhut.transform.position, 1)){
								// H takes the cone only with empty hands. If the player already
								// holds the cone, only putObjectsBackPlaySound is called, and
								// playerHoldsObject is not changed here. Holding any other object
								// does nothing.
								if(Input.GetKeyDown(KeyCode.H)){
									if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS){
										hudArmsObjects.putObjectsBackPlaySound();
										GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.ABSPERRHUT;	
									}else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ABSPERRHUT){
										hudArmsObjects.putObjectsBackPlaySound();		
									}
								}else{
									hudDisplay.interactionAbsperrhut = true;
								}
							}
							// Besen
							if(Distance(player.transform.position, position_klappe_links_besen_bindemittel.transform.position, 1)){
								// G is the broom; it works the same way as the cone.
								if(Input.GetKeyDown(KeyCode.G)){
									if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS){
										hudArmsObjects.putObjectsBackPlaySound();
										GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.BESEN;	
									}else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BESEN){
										hudArmsObjects.putObjectsBackPlaySound();		
									}
								}else{
									hudDisplay.interactionBesen = true;
								}
							
								// Bindemittel
								if(Input.GetKeyDown(KeyCode.F)){
									if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS){
										hudArmsObjects.putObjectsBackPlaySound();
										GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.BINDEMITTEL;	
									}else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BINDEMITTEL){
										hudArmsObjects.putObjectsBackPlaySound();		
									}
								}else{
									hudDisplay.interactionBindemittel = true;
								}
							}
						
						}
				
					}
				}
				
				//Rollklappe rechts
				if(Distance(position_klappe_rechts.transform.position, player.transform.position, 1.5f)){
					
					if(klappeRechtsMode == 0 || klappeRechtsMode == 2){
						if(Input.GetKeyDown(KeyCode.E)){
							if(klappeRechtsOffen == false){
								klappeRechtsStartOpenAnim = true;
							}else{
								klappeRechtsStartCloseAnim = true;
							}
						}else{
							if(klappeRechtsOffen == false){
								hudDisplay.interactionRollklappeOeffnen = true;
							}else{
								hudDisplay.interactionRollklappeSchliessen = true;
							}
						}
					}
					
					if(klappeRechtsOffen == true){ // die eigenen Möglichkeiten anzeigen
						
						if(!hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey){
							
							// Hohlstrahlrohr
							if(Input.GetKeyDown(KeyCode.F)){
								if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS){
									hudArmsObjects.putObjectsBackPlaySound();
									GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.HOLSTRAHLROHR;
									hudDisplay.wasserstandanzeigeActive = true; // Wasserstand auf linke Wassertank (Strahlrohr) umsetzen
									// Links the HUD water gauge to slot 4, the slot this vehicle
									// reads in monitor state 2.
									GameGlobals.hohlstrahlrohrVehicle = 4; // wir an Anzeige angeschlossen, welches Fahrzeug Anzeigt
								}else{
									hudArmsObjects.putObjectsBackPlaySound();		
								}
							}else{
								hudDisplay.interactionHohlstrahlrohr = true;
							}
							
						}
						
					}
				}
				
				//Rollklappe hinten
				if(Distance(position_klappe_hinten.transform.position, player.transform.position, 1.5f)){
					
					if(klappeHintenMode == 0 || klappeHintenMode == 2){
						if(Input.GetKeyDown(KeyCode.E)){
							if(klappeHintenOffen == false){
								klappeHintenStartOpenAnim = true;
							}else{
								klappeHintenStartCloseAnim = true;
							}
						}else{
							if(klappeHintenOffen == false){
								hudDisplay.interactionRollklappeOeffnen = true;
							}else{
								hudDisplay.interactionRollklappeSchliessen = true;
							}
						}
					}
					
					if(klappeHintenOffen == true){ // die eigenen Möglichkeiten anzeigen
						
						if(!hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey){
							
							// Atemschutz
							if(Input.GetKeyDown(KeyCode.F)){
								// F puts breathing protection on only if neither atemschutz nor
								// abcschutz is active and no air bottle is held. Any other case
								// takes it off, copies atemluftFuellstandHolding back into slot 4
								// and drops a held bottle.
								if(!GameGlobals.atemschutz && !GameGlobals.abcschutz && (GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE)){
									GameGlobals.atemschutz = true;
									// The air level in slot 4 is copied out while worn and written
									// back when taken off.
									GameGlobals.atemluftFuellstandHolding = GameGlobals.atemluftFuellstand[4];
								}else{
									GameGlobals.atemschutz = false;
									GameGlobals.atemluftFuellstand[4] = GameGlobals.atemluftFuellstandHolding;
									if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE){
										GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
									}
								}
							}else{
								hudDisplay.interactionAtemschutz = true;
							}
							
							// Druckluefter
							if(Input.GetKeyDown(KeyCode.G)){
								if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS){
									hudArmsObjects.putObjectsBackPlaySound();
									GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.DRUCKLUEFTER;	
								}else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.DRUCKLUEFTER){
									hudArmsObjects.putObjectsBackPlaySound();		
								}
							}else{
								hudDisplay.interactionDruckluefter = true;
							}
							
						}
						
					}
					
					
				}
				
				
			}
			
			
		// Fahren aktiv
		}else if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN){
			
			// While driving, N toggles the roof lights and plays the key sound.
			if(Input.GetKeyDown(KeyCode.N)){
				playTastenSound();
				fahrzeugBeleuchtung.dachscheinwerferActive = !fahrzeugBeleuchtung.dachscheinwerferActive;
			}
			
			// Tachoanzeige
			tachoDisplay();
		}
	}
	
}
