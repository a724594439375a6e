/*
 * Adds pump, nozzle, hatch and walk-up behaviour on top of VehicleController. Each Update runs a
 * pump state machine (angriffSystemMode) that locks driving input, and a nozzle state machine
 * (dachwerfer_mode) that aims two nested axes. It also runs three hatch animation state machines
 * and handles walk-up keys that hand the player objects from open hatches. The pump machine and
 * soundcontroll share soundmode_pumpenmotor and sound_counter_pumpenmotor, so the pump reaches its
 * working state only after soundcontroll has timed the start sound. Hatch requests raised by the
 * proximity code are consumed by rollklappenControll on the next Update, and item pickup waits for
 * the open flags that only a finished animation sets.
 */
using UnityEngine;

public class VehicleControllerTlfDachwerfer : VehicleController
{
	/// <summary>
	/// Pump state: 0 idle, 1 waiting for the start sound, 2 working, 3 winding down until the stop
	/// sound has elapsed and the nozzle is back at rest. vehicleInputScript is disabled whenever
	/// this leaves 0.
	/// </summary>
	public int angriffSystemMode = 0;
	/// <summary>
	/// Yaw of the horizontal axis in degrees, held within -45..45 while aiming and driven back to 0
	/// in dachwerfer_mode 2.
	/// </summary>
	private float dachwerfer_rot_horizonal;
	
	/// <summary>
	/// Pitch of the nested vertical axis in degrees, held within -40..0; the up arrow makes it more
	/// negative.
	/// </summary>
	private float dachwerfer_rot_vertical;
	
	/// <summary>
	/// Nozzle state: 0 at rest, 1 aiming, 2 returning to zero. Reset to 0 when the pump reaches
	/// mode 2.
	/// </summary>
	public int dachwerfer_mode = 0;
	
	/// <summary>
	/// Child of the horizontal axis (see Awake), so its pitch is applied on top of the yaw.
	/// </summary>
	private GameObject dachwerfer_vertical_axis;
	
	private GameObject dachwerfer_horizontal_axis;
	
	/// <summary>
	/// Set true in dachwerfer_mode 1 while GameGlobals.wasserfuellstand[5] is above zero, false
	/// when it is empty or the nozzle returns.
	/// </summary>
	public bool dachwerfer_active = false;
	
	/// <summary>
	/// Awake replaces any assigned value with the "duese" child of the vertical axis; the spray
	/// sound is parented here.
	/// </summary>
	public GameObject duesenPosDachwerfer;
	
	/// <summary>
	/// rollklappenControll sets each Offen flag true when an opening clip has finished and false
	/// when a closing clip has, and Update offers items only while it is true.
	/// </summary>
	public bool klappeLinksOffen = false;
	public bool klappeRechtsOffen = false;
	public bool klappeHintenOffen = false;
	/// <summary>
	/// One-shot requests: Update sets them near a hatch and rollklappenControll clears them when it
	/// plays the clip. A request stays pending until the hatch reaches the mode that consumes it, 0
	/// for open and 2 for close.
	/// </summary>
	public bool klappeLinksStartOpenAnim = false;
	public bool klappeRechtsStartOpenAnim = false;
	public bool klappeHintenStartOpenAnim = false;
	public bool klappeLinksStartCloseAnim = false;
	public bool klappeRechtsStartCloseAnim = false;
	public bool klappeHintenStartCloseAnim = false;
	//mode:0=geschlossen;1=animOpen;2=offen;3=animClose
	private int klappeLinksMode = 0;
	private int klappeRechtsMode = 0;
	private int klappeHintenMode = 0;
	

	//cockpit
	private GameObject cockpit;
	private GameObject cockpit_shadow_cast;
	private GameObject cockpit_lenkrad;

	//body;
	private GameObject body_main;
	
	//reifen
	private GameObject reifen_vorne_links;
	private GameObject reifen_vorne_rechts;
	private GameObject reifen_hinten_links;
	private GameObject reifen_hinten_rechts;

	//beifahrer
	private GameObject beifahrer;

	//Klappenpositionen
	private GameObject position_klappe_links;
	private GameObject position_klappe_rechts;
	private GameObject position_klappe_hinten;
	private GameObject position_klappe_links_absperrhut;
	private GameObject position_klappe_links_besen_bindemittel;
	
	//rollklappen animation
	private Animation rollklappenAnimLinks;
	private Animation rollklappenAnimRechts;
	private Animation rollklappenAnimHinten;

	//kleinteile
	private GameObject kleinteile;
	
	//radaufhaengung
	private GameObject radaufhaengung;
	
	//Tacho
	private GameObject tachoNadel;
	private GameObject tankNadel;
	private GameObject drehzahlmesserNadel;
	private GameObject wassertankNadel;
	
	//Sounds
	private GameObject dachwerferSound;


	/// <summary>
	/// Transform.Find returns null for a missing path, so each lookup throws if the prefab lacks
	/// that child. The dachwerfer and pump fields start at rest and idle.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		
		//cockpit
		this.cockpit = this.transform.Find ("body_main/cockpit").gameObject;
		this.cockpit_shadow_cast = this.transform.Find ("body_main/cockpit/cockpit_shadow_cast").gameObject;
		this.cockpit_lenkrad = this.transform.Find ("body_main/cockpit/lenkrad").gameObject;
		
		//body_main
		this.body_main = this.transform.Find ("body_main").gameObject;

		//reifen
		this.reifen_vorne_links = this.transform.Find ("wheel_front_left/tire_front_left").gameObject;
		this.reifen_vorne_rechts = this.transform.Find ("wheel_front_right/tire_front_right").gameObject;
		this.reifen_hinten_links = this.transform.Find ("wheel_back_left/tire_back_left").gameObject;
		this.reifen_hinten_rechts = this.transform.Find ("wheel_back_right/tire_back_right").gameObject;
		
		//beifahrer
		this.beifahrer = this.transform.Find ("body_main/Feuerwehrmann_Beifahrer").gameObject;
		this.position_klappe_links = this.transform.Find ("position_klappe_links_absperrhut").gameObject;
		this.position_klappe_rechts = this.transform.Find ("position_klappe_rechts").gameObject;
		this.position_klappe_hinten = this.transform.Find ("position_klappe_hinten").gameObject;
		this.position_klappe_links_absperrhut = this.transform.Find ("position_klappe_links_absperrhut").gameObject;
		this.position_klappe_links_besen_bindemittel = this.transform.Find ("position_klappe_links_besen_bindemittel").gameObject;
		
		//	animation
		this.rollklappenAnimLinks = this.transform.Find ("body_main/anim_klappe_links").gameObject.GetComponent<Animation>();
		this.rollklappenAnimRechts = this.transform.Find ("body_main/anim_klappe_rechts").gameObject.GetComponent<Animation>();
		this.rollklappenAnimHinten = this.transform.Find ("body_main/anim_klappe_hinten").gameObject.GetComponent<Animation>();
		
		//kleinteile
		this.kleinteile = this.transform.Find ("body_main/kleinteile").gameObject;
		
		//radaufahengung
		this.radaufhaengung = this.transform.Find ("body_main/radaufhaengung").gameObject;
		
		//tacho
		this.tachoNadel = this.transform.Find ("body_main/cockpit/tacho/nadel").gameObject;
		this.tankNadel = this.transform.Find ("body_main/cockpit/tankanzeige/nadel").gameObject;
		this.drehzahlmesserNadel = this.transform.Find ("body_main/cockpit/drehzahlmesser/nadel").gameObject;
		this.wassertankNadel = this.transform.Find ("body_main/cockpit/wassertankanzeige/nadel").gameObject;

		// Must follow the cockpit, body, tire, kleinteile and radaufhaengung lookups above, since
		// it dereferences all of them; false starts the vehicle in exterior view.
		vehicleSetInsideView(false);
		
		this.dachwerfer_horizontal_axis = this.transform.Find ("body_main/dachwerfer_horizontal_axis").gameObject;
		this.dachwerfer_vertical_axis = this.transform.Find ("body_main/dachwerfer_horizontal_axis/dachwerfer").gameObject;
		
		this.dachwerfer_rot_horizonal = 0.0f;
		this.dachwerfer_rot_vertical = 0.0f;
		
		this.dachwerfer_mode = 0;
		this.dachwerfer_active = false;
		
		this.duesenPosDachwerfer = this.dachwerfer_vertical_axis.transform.Find ("duese").gameObject;

		this.angriffSystemMode = 0;
		this.soundPosPumpe = this.transform.Find ("soundPosPumpe").gameObject;
		// -1 marks the pump sound timing as idle; soundcontroll acts only on 0 and 2.
		this.soundmode_pumpenmotor = -1;
		this.sound_counter_pumpenmotor = 0.0f;
	}
	

	
	/// <summary>
	/// True shows the cockpit renderers and hides the body renderer, tires, kleinteile and
	/// radaufhaengung; false does the exact reverse. Only body_main's own renderer is switched, not
	/// those of its children.
	/// </summary>
	public override void vehicleSetInsideView (bool insideview)
	{
		if(insideview){
			//cockpit
			cockpit.renderer.enabled = true;
			cockpit_shadow_cast.renderer.enabled = true;
			cockpit_lenkrad.renderer.enabled = true;
			//body
			body_main.renderer.enabled = false;
			//reifen
			reifen_vorne_links.active = false;
			reifen_vorne_rechts.active = false;
			reifen_hinten_links.active = false;
			reifen_hinten_rechts.active = false;

			//kleinteile
			kleinteile.active = false;
			
			//radaufhaengung
			radaufhaengung.active = false;
			
		}else{
			//cockpit
			cockpit.renderer.enabled = false;
			cockpit_shadow_cast.renderer.enabled = false;
			cockpit_lenkrad.renderer.enabled = false;
			//body
			body_main.renderer.enabled = true;
			//reifen
			reifen_vorne_links.active = true;
			reifen_vorne_rechts.active = true;
			reifen_hinten_links.active = true;
			reifen_hinten_rechts.active = true;

			//kleinteile
			kleinteile.active = true;
			
			//radaufhaengung
			radaufhaengung.active = true;
		}
	}
	
	public override void enter_vehicle(){
		base.enter_vehicle();
		//cockpit
		cockpit.SetActiveRecursively(true);
		//beifahrer
		beifahrer.SetActiveRecursively(true);
		
		vehicleSetInsideView(true);
		
		// If the pump is working or winding down, driving input stays locked; Update re-enables it
		// only when the pump returns to mode 0.
		if(this.angriffSystemMode != 0){
			vehicleInputScript.enabled=false;
		}
		
		//hud
		hudDisplay.tachoActive = true;
		hudDisplay.tankanzeigeActive = true;
		hudDisplay.wasserstandanzeigeActive = true;
	}
	
	public override bool exit_vehicle(){
		// Teardown runs only when the base exit succeeds; on false the vehicle keeps its inside
		// view and HUD gauges.
		if(base.exit_vehicle()){
			//cockpit
			cockpit.SetActiveRecursively(false);
			//beifahrer
			beifahrer.SetActiveRecursively(false);
			
			vehicleSetInsideView(false);
			
			//hud
			hudDisplay.tachoActive = false;
			hudDisplay.tankanzeigeActive = false;
			hudDisplay.wasserstandanzeigeActive = false;
			return true;
		}
		return false;
	}
		
	
	/// <summary>
	/// Each needle angle about Z is an offset plus a linear scale. With max_Speed 100 and speed 50
	/// the speed needle sits at -89 + 1.61*50 = -8.5, and at 72 at full speed. The fuel needle
	/// spans -85..85, the second speed needle -93..15 and the water needle -88..80.
	/// </summary>
	private void tachoDisplay(){
		// The clamp is written back into currentSpeed itself, not only the needle; Mathf.Abs below
		// makes reverse speed read on the same scale.
		if(this.currentSpeed >= this.max_Speed){
			this.currentSpeed = this.max_Speed;
		}
		float winkel_Tacho = -89.0f + (161.0f/ this.max_Speed)*Mathf.Abs(this.currentSpeed);
		this.tachoNadel.transform.localEulerAngles = new Vector3(0.0f,0.0f,winkel_Tacho);
		
		
		float winkel_Tank = -85.0f + (170.0f/fahrzeug_tankstand_max)*fahrzeug_tankstand;
		this.tankNadel.transform.localEulerAngles = new Vector3(0.0f,0.0f,winkel_Tank);
		
		
		float winkel_Drehzahl = -93.0f + (108.0f/this.max_Speed)*Mathf.Abs(this.currentSpeed);
		this.drehzahlmesserNadel.transform.localEulerAngles = new Vector3(0.0f,0.0f,winkel_Drehzahl);
		
		float winkel_Wassertank = -88.0f + (168.0f/this.fahrzeug_wasserfuellstand_max)*fahrzeug_wasserfuellstand;
		this.wassertankNadel.transform.localEulerAngles = new Vector3(0.0f,0.0f,winkel_Wassertank);
	}
	
	/// <summary>
	/// In mode 0 it waits 3.8 s of the start sound, then spawns the looping run sound under
	/// soundPosPumpe and moves to 1, which Update waits for. In mode 2 it waits 1 s of the stop
	/// sound and returns to -1, which Update needs before the pump can go idle.
	/// </summary>
	private void soundcontroll(){
		if(this.soundmode_pumpenmotor == 0){
			this.sound_counter_pumpenmotor += Time.deltaTime*1.0f;
			if(this.sound_counter_pumpenmotor >= 3.8f){
				pumpeSoundRun = (GameObject) Instantiate(sfxPumpeRun);
				pumpeSoundRun.transform.parent = soundPosPumpe.transform;
				pumpeSoundRun.transform.localPosition = Vector3.zero;
				pumpeSoundRun.active = true;
				
				// Counter resets on each transition so the next timed phase starts from zero.
				this.sound_counter_pumpenmotor = 0.0f;
				this.soundmode_pumpenmotor = 1;
			}
		}
		
		if(this.soundmode_pumpenmotor == 2){
			this.sound_counter_pumpenmotor += Time.deltaTime*1.0f;
			if(this.sound_counter_pumpenmotor >= 1.0f){
				
				this.sound_counter_pumpenmotor = 0.0f;
				this.soundmode_pumpenmotor = -1;
			}
		}
	}
	
	/// <summary>
	/// Runs the same four-state cycle for each hatch: a request in 0 plays "open" and enters 1, and
	/// 1 becomes 2 with the open flag set once the clip stops. In 2 a close request plays "close"
	/// and enters 3, and 3 returns to 0 with the flag cleared. isPlaying is polled, so each change
	/// lands on the first Update after the clip ends.
	/// </summary>
	private void rollklappenControll(){
		
		//LINKS
		if(this.klappeLinksMode == 0){
			if(this.klappeLinksStartOpenAnim){
				rollklappenAnimLinks.Play ("open");
				this.klappeLinksStartOpenAnim = false;
				this.klappeLinksMode = 1;
			}
		}else if(this.klappeLinksMode == 1){
			if(!rollklappenAnimLinks.isPlaying){
				this.klappeLinksMode = 2;
				this.klappeLinksOffen = true;
			}
		}else if(this.klappeLinksMode == 2){
			if(this.klappeLinksStartCloseAnim){
				rollklappenAnimLinks.Play ("close");
				this.klappeLinksStartCloseAnim = false;
				this.klappeLinksMode = 3;
			}
		}else if(this.klappeLinksMode == 3){
			if(!rollklappenAnimLinks.isPlaying){
				this.klappeLinksMode = 0;
				this.klappeLinksOffen = false;
			}
		}
		
		//RECHTS
		if(this.klappeRechtsMode == 0){
			if(this.klappeRechtsStartOpenAnim){
				rollklappenAnimRechts.Play ("open");
				this.klappeRechtsStartOpenAnim = false;
				this.klappeRechtsMode = 1;
			}
		}else if(this.klappeRechtsMode == 1){
			if(!rollklappenAnimRechts.isPlaying){
				this.klappeRechtsMode = 2;
				this.klappeRechtsOffen = true;
			}
		}else if(this.klappeRechtsMode == 2){
			if(this.klappeRechtsStartCloseAnim){
				rollklappenAnimRechts.Play ("close");
				this.klappeRechtsStartCloseAnim = false;
				this.klappeRechtsMode = 3;
			}
		}else if(this.klappeRechtsMode == 3){
			if(!rollklappenAnimRechts.isPlaying){
				this.klappeRechtsMode = 0;
				this.klappeRechtsOffen = false;
			}
		}
		
		//HINTEN
		if(this.klappeHintenMode == 0){
			if(this.klappeHintenStartOpenAnim){
				rollklappenAnimHinten.Play ("open");
				this.klappeHintenStartOpenAnim = false;
				this.klappeHintenMode = 1;
			}
		}else if(this.klappeHintenMode == 1){
			if(!rollklappenAnimHinten.isPlaying){
				this.klappeHintenMode = 2;
				this.klappeHintenOffen = true;
			}
		}else if(this.klappeHintenMode == 2){
			if(this.klappeHintenStartCloseAnim){
				rollklappenAnimHinten.Play ("close");
				this.klappeHintenStartCloseAnim = false;
				this.klappeHintenMode = 3;
			}
		}else if(this.klappeHintenMode == 3){
			if(!rollklappenAnimHinten.isPlaying){
				this.klappeHintenMode = 0;
				this.klappeHintenOffen = false;
			}
		}
	}
	
	/// <summary>
	/// Pump and nozzle states are updated first, then the axes are posed, sounds timed and hatches
	/// advanced, and walk-up and driving input come last. Hatch requests raised near the end are
	/// therefore picked up on the next frame.
	/// </summary>
	public override void Update(){
		bool tempBool = true;
		base.Update ();
		//Steuerung
		if(this.angriffSystemMode == 0){
			if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN){
				// The pump starts only while driving and nearly stationary (|speed| < 0.5) and
				// only if the tank is not flagged empty; otherwise the HUD shows a wait-for-key
				// message.
				if(get_input(KeyCode.R) && Mathf.Abs(this.currentSpeed) < 0.5f){
					//Ist Wasserort im TLF noch gefüllt?
					if(!this.wassertank_leer){
						//Pumpensound an
						pumpeSoundStart = (GameObject) Instantiate(sfxPumpeStart);
						pumpeSoundStart.transform.parent = soundPosPumpe.transform;
						pumpeSoundStart.transform.localPosition = Vector3.zero;
						pumpeSoundStart.active = true;
						
						// Hands timing to soundcontroll; this mode stays 1 until that method
						// reaches soundmode 1 after 3.8 s.
						this.soundmode_pumpenmotor = 0;
						
						this.angriffSystemMode = 1;
						vehicleInputScript.enabled=false;
					}else{
						hudDisplay.messageBoxTextID = "ID_WASSERTANK_LEER";
						hudDisplay.showMessageBoxWaitKey = true;
					}
				}
			}
		}else if(this.angriffSystemMode == 1){
			
			if(this.soundmode_pumpenmotor == 1){
				this.angriffSystemMode = 2;
				this.dachwerfer_mode = 0;
			}
			
		}else if(this.angriffSystemMode == 2){
			// tempBool is always true here, so the test is R or wassertank_leer. Nozzle mode 1
			// sets that flag once GameGlobals.wasserfuellstand[5] reaches zero.
			if(get_input(KeyCode.R) | wassertank_leer == tempBool){
				//Pumpensound aus
				pumpeSoundStop = (GameObject) Instantiate(sfxPumpeStop);
				pumpeSoundStop.transform.parent = soundPosPumpe.transform;
				pumpeSoundStop.transform.localPosition = Vector3.zero;
				pumpeSoundStop.active = true;
				
				Destroy(pumpeSoundRun);
				pumpeSoundRun = null;
				
				// Starts the 1 s stop phase and sends the nozzle home (mode 2) so mode 3 can
				// finish.
				this.soundmode_pumpenmotor = 2;
				
				this.angriffSystemMode = 3;
				
				this.dachwerfer_mode = 2;
				
				//destroy sound dachwerfer
				if(dachwerferSound != null){
					Destroy(dachwerferSound);
					dachwerferSound = null;
				}
			}
		}else if(this.soundmode_pumpenmotor == -1 && this.dachwerfer_mode == 0){
			this.angriffSystemMode = 0;
			if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN){
				vehicleInputScript.enabled=true;
			}
		}
		
		//actiavte
		if(this.angriffSystemMode == 2 | this.angriffSystemMode == 3){
			if(this.dachwerfer_mode == 0){
				if(this.get_input(KeyCode.Alpha2)){
					this.dachwerfer_mode = 1;
					
					//Sound
					dachwerferSound = (GameObject) Instantiate(sfxWerferGross);
					dachwerferSound.transform.parent = duesenPosDachwerfer.transform;
					dachwerferSound.transform.localPosition = Vector3.zero;
					dachwerferSound.active = true;
				}
			}else if(this.dachwerfer_mode == 1){
				
				// Refreshed each frame; an empty tank sets wassertank_leer, which shuts the pump
				// down on the next frame through the mode 2 branch.
				if(GameGlobals.wasserfuellstand[5] <= 0.0f){
					this.dachwerfer_active = false;
					this.wassertank_leer = true;
				}else{
					this.dachwerfer_active = true;
					this.wassertank_leer = false;
				}
				
				//rotate
				//......horizonal
				if(this.get_input_hold(KeyCode.LeftArrow)){
					// 12 degrees per second, clamped: from 0, 3.75 s of left arrow reaches the -45
					// limit.
					this.dachwerfer_rot_horizonal -= Time.deltaTime*12.0f;
					if(this.dachwerfer_rot_horizonal <= -45.0f){
						this.dachwerfer_rot_horizonal = -45.0f;
					}
				}else if(this.get_input_hold(KeyCode.RightArrow)){
					this.dachwerfer_rot_horizonal += Time.deltaTime*12.0f;
					if(this.dachwerfer_rot_horizonal >= +45.0f){
						this.dachwerfer_rot_horizonal = 45.0f;
					}
				}
				
				//......vertical
				if(this.get_input_hold(KeyCode.UpArrow)){
					this.dachwerfer_rot_vertical -= Time.deltaTime*12.0f;
					if(this.dachwerfer_rot_vertical <= -40.0f){
						this.dachwerfer_rot_vertical = -40.0f;
					}
				}else if(this.get_input_hold(KeyCode.DownArrow)){
					this.dachwerfer_rot_vertical += Time.deltaTime*12.0f;
					if(this.dachwerfer_rot_vertical >= +0.0f){
						this.dachwerfer_rot_vertical = 0.0f;
					}
				}
				
				//deactivate
				if(this.get_input(KeyCode.Alpha2)){
					this.dachwerfer_mode = 2;
					//destroy sound dachwerfer
					if(dachwerferSound != null){
						Destroy(dachwerferSound);
						dachwerferSound = null;
					}
				}
				
			}else if(this.dachwerfer_mode == 2){
				
				// Destroyed here as well so every route into mode 2 leaves no spray sound behind.
				if(dachwerferSound != null){
					Destroy(dachwerferSound);
					dachwerferSound = null;
				}
				
				this.dachwerfer_active = false;
				
				// Each angle returns toward 0 at 20 degrees per second and snaps to exactly 0 on
				// overshoot, so the equality test below can succeed. For example, yaw 30 and pitch
				// -40 take 1.5 s and 2 s, so rest is reached after 2 s.
				if(this.dachwerfer_rot_horizonal > 0.0f){
					this.dachwerfer_rot_horizonal -= Time.deltaTime*20.0f;
					if(this.dachwerfer_rot_horizonal <= 0.0f){
						this.dachwerfer_rot_horizonal = 0.0f;
					}
				}else if(this.dachwerfer_rot_horizonal < 0.0f){
					this.dachwerfer_rot_horizonal += Time.deltaTime*20.0f;
					if(this.dachwerfer_rot_horizonal >= 0.0f){
						this.dachwerfer_rot_horizonal = 0.0f;
					}
				}
				
				// -0.0f equals 0.0f, so this is a plain greater-than-zero test; with pitch kept in
				// -40..0 the second branch does the work.
				if(this.dachwerfer_rot_vertical > -0.0f){
					this.dachwerfer_rot_vertical -= Time.deltaTime*20.0f;
					if(this.dachwerfer_rot_vertical <= 0.0f){
						this.dachwerfer_rot_vertical = 0.0f;
					}
				}else if(this.dachwerfer_rot_vertical < 0.0f){
					this.dachwerfer_rot_vertical += Time.deltaTime*20.0f;
					if(this.dachwerfer_rot_vertical >= 0.0f){
						this.dachwerfer_rot_vertical = 0.0f;
					}
				}
				
				if(this.dachwerfer_rot_vertical == 0.0f && this.dachwerfer_rot_horizonal == 0.0f){
					this.dachwerfer_mode = 0;
				}
			}
		}
		
		
		//rotieren
		this.dachwerfer_vertical_axis.transform.localEulerAngles = new Vector3(this.dachwerfer_rot_vertical,0.0f,0.0f);
		this.dachwerfer_horizontal_axis.transform.localEulerAngles = new Vector3(0.0f,this.dachwerfer_rot_horizonal,0.0f);
	
		//sound
		soundcontroll();
		
		//Rollklappen
		rollklappenControll();
		
		//Klappen LINKS
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN && GameGlobals.playerInteractionEnabled)
		{
			if(Distance(this.position_klappe_links.transform.position, player.transform.position, 1.5f))
			{
				// Toggling is allowed only when closed or open; presses during a clip are ignored.
				// Without a press the HUD is told which prompt to show.
				if(this.klappeLinksMode == 0 | this.klappeLinksMode == 2){
					if(Input.GetKeyDown(KeyCode.E)){
						if(this.klappeLinksOffen){
							this.klappeLinksStartCloseAnim = true;
						}else{
							this.klappeLinksStartOpenAnim = true;
						}
					}else{
						if(!this.klappeLinksOffen){
							hudDisplay.interactionRollklappeOeffnen = true;
						}else{
							hudDisplay.interactionRollklappeSchliessen = true;
						}
					}
				}
				
				// Items are offered only once the hatch is fully open and no message box is up.
				if(this.klappeLinksOffen && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey)
				{
					if(Distance(player.transform.position, position_klappe_links_absperrhut.transform.position, 1.0f))
					{
						if(Input.GetKeyDown(KeyCode.H)){
							// Empty hands take the item, and holding that same item plays the
							// put-back sound. With any other object nothing happens here.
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
					
					if(Distance(player.transform.position, position_klappe_links_besen_bindemittel.transform.position, 1.0f))
					{
						// This point serves two items, G and F, with the same take-or-return
						// pattern.
						if(Input.GetKeyDown(KeyCode.G))
						{
							if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS){
								hudArmsObjects.putObjectsBackPlaySound();
								GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.BESEN;
							}else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BESEN){
								hudArmsObjects.putObjectsBackPlaySound();
							}
						}else{
							hudDisplay.interactionBesen = true;
						}
						
						if(Input.GetKeyDown(KeyCode.F))
						{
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
			
			//klappe rechts
			if(Distance(this.position_klappe_rechts.transform.position, player.transform.position, 1.5f))
			{
				if(this.klappeRechtsMode == 0 | this.klappeRechtsMode == 2){
					if(Input.GetKeyDown(KeyCode.E)){
						if(this.klappeRechtsOffen){
							this.klappeRechtsStartCloseAnim = true;
						}else{
							this.klappeRechtsStartOpenAnim = true;
						}
					}else{
						if(!this.klappeRechtsOffen){
							hudDisplay.interactionRollklappeOeffnen = true;
						}else{
							hudDisplay.interactionRollklappeSchliessen = true;
						}
					}
				}
				
				if(this.klappeRechtsOffen && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey)
				{
					if(Input.GetKeyDown(KeyCode.F))
					{
						// Unlike the left hatch, any held object takes the put-back path. Taking
						// the item also shows the water gauge and stores 5 in
						// GameGlobals.hohlstrahlrohrVehicle, the index this class reads from
						// wasserfuellstand.
						if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS){
							hudArmsObjects.putObjectsBackPlaySound();
							GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.HOLSTRAHLROHR;
							hudDisplay.wasserstandanzeigeActive = true;
							GameGlobals.hohlstrahlrohrVehicle = 5;
						}else{
							hudArmsObjects.putObjectsBackPlaySound();
						}
					}else{
						hudDisplay.interactionHohlstrahlrohr = true;
					}
				}
			}
			
			//klappe hinten
			if(Distance(this.position_klappe_hinten.transform.position, player.transform.position, 1.5f))
			{
				if(this.klappeHintenMode == 0 | this.klappeHintenMode == 2){
					if(Input.GetKeyDown(KeyCode.E)){
						if(this.klappeHintenOffen){
							this.klappeHintenStartCloseAnim = true;
						}else{
							this.klappeHintenStartOpenAnim = true;
						}
					}else{
						if(!this.klappeHintenOffen){
							hudDisplay.interactionRollklappeOeffnen = true;
						}else{
							hudDisplay.interactionRollklappeSchliessen = true;
						}
					}
				}
				
				if(this.klappeHintenOffen && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey)
				{
					if(Input.GetKeyDown(KeyCode.F))
					{
						// Equipping needs no atemschutz, no abcschutz and no held ATEMLUFTFLASCHE,
						// and copies slot 5's air level into atemluftFuellstandHolding. Every
						// other state unequips and writes the held level back to slot 5.
						if(!GameGlobals.atemschutz && !GameGlobals.abcschutz && GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE){
							GameGlobals.atemschutz = true;
							GameGlobals.atemluftFuellstandHolding = GameGlobals.atemluftFuellstand[5];
						}else{
							GameGlobals.atemschutz = false;
							GameGlobals.atemluftFuellstand[5] = GameGlobals.atemluftFuellstandHolding;
							if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE){
								GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
							}
						}
					}else{
						hudDisplay.interactionAtemschutz = true;
					}
					
					//Druckluefter
					if(Input.GetKeyDown(KeyCode.G))
					{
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
		
		//wenn Fahren
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN){	
			
			// N plays the key sound and flips fahrzeugBeleuchtung.dachscheinwerferActive, once per
			// key press.
			if(Input.GetKeyDown(KeyCode.N)){
			playTastenSound();
			fahrzeugBeleuchtung.dachscheinwerferActive = ! fahrzeugBeleuchtung.dachscheinwerferActive;
			}	

			
			// Needles update only while driving, so they stay at their last angles while on foot.
			tachoDisplay();
		}
	
	}//end update

}//end Class
