/*
 * Drives a turntable-ladder fire engine on top of the shared VehicleController. Each frame Update
 * advances a numbered deployment sequence (angriffSystemMode): it extends and lowers the
 * outriggers, swings out the basket and raises the ladder, hands control to the player, then stows
 * everything in reverse order. It writes the resulting values to the child transforms and to two
 * collision meshes elsewhere in the scene. It also runs the pump sound timers and the two
 * roller-shutter state machines. When the player is on foot near the shutters, it handles picking
 * up equipment and the breathing apparatus.
 */
using UnityEngine;

public class VehicleControllerDrehleiter : VehicleController {

	/// <summary>
	/// Deployment step: 0 means stowed and drivable, 1 to 4 unfold, 5 means the player controls the
	/// ladder, 6 to 10 fold back and return to 0.
	/// </summary>
	public int angriffSystemMode;
	public int drehleiter_mode;
	public bool klappeLinksOffen;		// true, wenn Klappe links offen ist
	public bool klappeRechtsOffen;		// dto rechts
	public bool klappeLinksStartOpenAnim;
	public bool klappeRechtsStartOpenAnim;
	public bool klappeLinksStartCloseAnim;
	public bool klappeRechtsStartCloseAnim;
	/// <summary>
	/// Reset to false at the start of every Update; only set true in step 5 while the ladder sits
	/// at its lowest operable angle of -2.5.
	/// </summary>
	public bool drehleiterGanzUnten;
	
	/// <summary>
	/// Cylinder angles sampled every 5 degrees of ladder elevation, read by calculate_objects.
	/// Elevation never goes past -54, so the index stays at most 10 and mode+1 at most 11 (12
	/// entries).
	/// </summary>
	private float[] zylinder1_angle_tab = new float[]{-11.92456f,-17.77374f,-23.68359f,-29.08887f,-34.46332f,-39.67542f,-44.80945f,-49.56244f,-54.34753f,-58.9f,-63.72861f,-68.18382f};
	private float[] zylinder2_angle_tab = new float[]{-12.32190f,-13.01385f,-13.58667f,-14.17883f,-14.67279f,-14.49536f,-14.49536f,-14.49536f,-14.49536f,-14.15729f,-13.48590f,-12.81451f};
	
	/// <summary>
	/// Shutter states, documented in rollklappenControll: 0 closed, 1 opening, 2 open, 3 closing.
	/// </summary>
	private int klappeLinksMode;
	private int klappeRechtsMode;
	private float standbeine_xpos;
	private float standbeine_ypos;
	private float korb_angle;
	/// <summary>
	/// Accumulated fan rotation; luefter_speed is its rate in degrees per second.
	/// </summary>
	private float luefter_angle;
	private float luefter_speed;
	/// <summary>
	/// Ladder elevation in degrees, negative meaning raised: 0 is resting, -2.5 is lifted clear,
	/// -54 is the highest.
	/// </summary>
	private float leiter_angle_vertical;
	private float leiter_angle_horizontal;
	private float zylinder1_angle;
	private float zylinder2_angle;
	private float leiter_part2_pos;
	private float leiter_part3_pos;
	
	private GameObject colmesh_leiter;
	private GameObject colmesh_leiterende;
	private GameObject cockpit;
	private GameObject cockpit_shadow_cast;
	private GameObject cockpit_lenkrad;
	private GameObject body_main;
	private GameObject reifen_vorne_links;
	private GameObject reifen_vorne_rechts;
	private GameObject reifen_hinten_links;
	private GameObject reifen_hinten_rechts;
	private GameObject beifahrer;
	private GameObject standbeine_links_part1;
	private GameObject standbeine_links_part2;
	private GameObject standbeine_rechts_part1;
	private GameObject standbeine_rechts_part2;
	private GameObject radaufhaengungen;
	private GameObject kleinteile;
	private GameObject aufbau_main;
	private GameObject leiter_part1;
	private GameObject leiter_part2;
	private GameObject leiter_part3;
	private GameObject leiter_colliderpos;
	private GameObject kabine;
	private GameObject luefterblatt;
	private GameObject zylinder_part1;
	private GameObject zylinder_part2;
	
	private GameObject position_klappe_rechts;
	private GameObject position_klappe_links_absperrhut;
	private GameObject position_klappe_links_schlauch;
	
	private Animation rollklappenAnimLinks;
	private Animation rollklappenAnimRechts;
	
	private GameObject tachoNadel;
	private GameObject tankNadel;
	private GameObject drehzahlmesserNadel;
	
	/// <summary>
	/// Every child is looked up by a fixed hierarchy path, so renaming or moving a child in the
	/// prefab makes the .gameObject access throw. The starting values describe the stowed pose:
	/// basket at -90, ladder sections retracted, outriggers in.
	/// </summary>
	public override void Awake() {
		base.Awake();
		
		cockpit = transform.Find("body_main/cockpit").gameObject;
		cockpit_shadow_cast = transform.Find("body_main/cockpit/cockpit_shadow_cast").gameObject;
		cockpit_lenkrad = transform.Find("body_main/cockpit/lenkrad").gameObject;
		body_main = transform.Find("body_main").gameObject;
		reifen_vorne_links = transform.Find("wheel_front_left/tire_front_left").gameObject;
		reifen_vorne_rechts = transform.Find("wheel_front_right/tire_front_right").gameObject;
		reifen_hinten_links = transform.Find("wheel_back_left/tire_back_left").gameObject;
		reifen_hinten_rechts = transform.Find("wheel_back_right/tire_back_right").gameObject;
		
		standbeine_links_part1 = transform.Find("body_main/standbeine_links_part1").gameObject;
		standbeine_links_part2 = transform.Find("body_main/standbeine_links_part1/standbeine_links_part2").gameObject;
		standbeine_rechts_part1 = transform.Find("body_main/standbeine_rechts_part1").gameObject;
		standbeine_rechts_part2 = transform.Find("body_main/standbeine_rechts_part1/standbeine_rechts_part2").gameObject;
		
		aufbau_main = transform.Find("body_main/aufbau_main").gameObject;
		leiter_part1 = transform.Find("body_main/aufbau_main/leiter_part1").gameObject;
		leiter_part2 = transform.Find("body_main/aufbau_main/leiter_part1/leiter_part2").gameObject;
		leiter_part3 = transform.Find("body_main/aufbau_main/leiter_part1/leiter_part2/leiter_part3").gameObject;
		leiter_colliderpos = transform.Find("body_main/aufbau_main/leiter_part1/leiter_part2/leiter_part3/drehleiter_colliderpos").gameObject;
		kabine = transform.Find("body_main/aufbau_main/leiter_part1/leiter_part2/leiter_part3/kabine").gameObject;
		luefterblatt = transform.Find("body_main/aufbau_main/luefterblatt").gameObject;
		zylinder_part1 = transform.Find("body_main/aufbau_main/zylinder_part1").gameObject;
		zylinder_part2 = transform.Find("body_main/aufbau_main/leiter_part1/zylinder_part2").gameObject;
		
		radaufhaengungen = transform.Find("body_main/kleinteile").gameObject;
		kleinteile = transform.Find("body_main/radaufhaengungen").gameObject;
		beifahrer = transform.Find("body_main/Feuerwehrmann_Beifahrer").gameObject;
		
		position_klappe_rechts = transform.Find("position_klappe_rechts").gameObject;
		position_klappe_links_absperrhut = transform.Find("position_klappe_links_absperrhut").gameObject;
		position_klappe_links_schlauch = transform.Find("position_klappe_links_schlauch").gameObject;
		
		rollklappenAnimLinks = transform.Find("body_main/anim_klappe_links").gameObject.GetComponent<Animation>();
		rollklappenAnimRechts = transform.Find("body_main/anim_klappe_rechts").gameObject.GetComponent<Animation>();
		
		tachoNadel = transform.Find("body_main/cockpit/tacho/nadel").gameObject;
		tankNadel = transform.Find("body_main/cockpit/tankanzeige/nadel").gameObject;
		drehzahlmesserNadel = transform.Find("body_main/cockpit/drehzahlmesser/nadel").gameObject;
		
		// These collision meshes are found by a global scene path rather than as children, so
		// Update has to move them explicitly each frame.
		colmesh_leiter = GameObject.Find("Fahrzeuge_Spieler/DrehleiterColmesh/colmesh_leiter").gameObject;
		colmesh_leiterende = GameObject.Find("Fahrzeuge_Spieler/DrehleiterColmesh/colmesh_leiterende").gameObject;
		
		vehicleSetInsideView(false);
		
		standbeine_xpos = 0f;
		standbeine_ypos = 0f;
		korb_angle = -90f;
		luefter_speed = 0f;
		leiter_angle_vertical = 0f;
		leiter_angle_horizontal = 0f;
		leiter_part2_pos = 3.309609f;
		leiter_part3_pos = 0f;
		zylinder1_angle = 0f;
		zylinder2_angle = 0f;
		
		klappeLinksOffen = false;
		klappeRechtsOffen =  false;
		klappeLinksMode = 0;
		klappeRechtsMode = 0;
		klappeLinksStartOpenAnim = false;
		klappeRechtsStartOpenAnim = false;
		klappeLinksStartCloseAnim = false;
		klappeRechtsStartCloseAnim = false;
		
		soundPosPumpe = transform.Find("soundPosPumpe").gameObject;
		soundmode_pumpenmotor = -1;
		sound_counter_pumpenmotor = 0f;
		
		drehleiterGanzUnten = true;
	}
	
	/// <summary>
	/// Inside view shows the cockpit renderers and hides the outer body renderer and the wheel and
	/// suspension objects; outside view does the reverse.
	/// </summary>
	public override void vehicleSetInsideView(bool insideview) {
		if(insideview == true) {
			cockpit.renderer.enabled = true;
			cockpit_shadow_cast.renderer.enabled = true;
			cockpit_lenkrad.renderer.enabled = true;
			body_main.renderer.enabled = false;
			reifen_vorne_links.active = false;
			reifen_vorne_rechts.active = false;
			reifen_hinten_links.active = false;
			reifen_hinten_rechts.active = false;
			radaufhaengungen.active = false;
			kleinteile.active = false;
		}
		else {
			cockpit.renderer.enabled = false;
			cockpit_shadow_cast.renderer.enabled = false;
			cockpit_lenkrad.renderer.enabled = false;
			body_main.renderer.enabled = true;
			reifen_vorne_links.active = true;
			reifen_vorne_rechts.active = true;
			reifen_hinten_links.active = true;
			reifen_hinten_rechts.active = true;
			radaufhaengungen.active = true;
			kleinteile.active = true;
		}
	}
	
	public override void enter_vehicle() {
		base.enter_vehicle();
		cockpit.SetActiveRecursively(true);
		beifahrer.SetActiveRecursively(true);
		vehicleSetInsideView(true);
		// If the ladder is not stowed, driving input stays off after entering; step 10 turns it
		// back on once folding completes.
		if(angriffSystemMode != 0) {
			vehicleInputScript.enabled = false;
		}
		
		hudDisplay.tachoActive = true;
		hudDisplay.tankanzeigeActive = true;
	}
	
	public override bool exit_vehicle() {
		// Cleanup only happens when the base class agrees to let the player leave; otherwise
		// nothing changes and false is passed on.
		if(base.exit_vehicle() == true) {
			cockpit.SetActiveRecursively(false);
			beifahrer.SetActiveRecursively(false);
			vehicleSetInsideView(false);
			
			hudDisplay.tachoActive = false;
			hudDisplay.tankanzeigeActive = false;
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Pump sound timer. State 0 starts when the start sound is spawned; after 3.8 seconds it
	/// spawns the looping run sound under soundPosPumpe and moves to 1. State 2 starts with the
	/// stop sound and returns to -1 (idle) after 1 second.
	/// </summary>
	private void soundcontroll() {
		if(soundmode_pumpenmotor == 0) {
			sound_counter_pumpenmotor += Time.deltaTime * 1f;
			if(sound_counter_pumpenmotor >= 3.8f) {
				pumpeSoundRun = (GameObject)Instantiate(sfxPumpeRun);
				pumpeSoundRun.transform.parent = soundPosPumpe.transform;
				pumpeSoundRun.transform.localPosition = Vector3.zero;
				pumpeSoundRun.active = true;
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
	/// Maps speed and fuel linearly onto needle angles. The speedometer goes from -89 at standstill
	/// to -89+161 = 72 at max_Speed; reversing uses the absolute value. The fuel needle runs from
	/// -85 when empty to 85 when full, and the rev needle from -93 to 15.
	/// </summary>
	private void tachoDisplay() {
		// Speed is clamped only at the top, so the needles cannot overshoot their forward end.
		if(currentSpeed >= max_Speed) {
			currentSpeed = max_Speed;
		}
		float angle;
		angle = -89f + 161/max_Speed*Mathf.Abs(currentSpeed);
		tachoNadel.transform.localEulerAngles = new Vector3(0, 0, angle);
		angle = -85f + 170/fahrzeug_tankstand_max*fahrzeug_tankstand;
		tankNadel.transform.localEulerAngles = new Vector3(0, 0, angle);
		angle = -93f + 108/max_Speed*Mathf.Abs(currentSpeed);
		drehzahlmesserNadel.transform.localEulerAngles = new Vector3(0, 0, angle);
	}
	
	/// <summary>
	/// Keeps the basket level by cancelling the ladder elevation, and moves the two hydraulic
	/// cylinders by linear interpolation in the 5-degree tables. Example at elevation -12: mode = 2
	/// and restangle = -10+12 = 2. zylinder1 = tab[2] + (tab[3]-tab[2])/5*2 = -23.68359 +
	/// (-5.40528)/5*2 ≈ -25.8457.
	/// </summary>
	private void calculate_objects() {
		korb_angle = -leiter_angle_vertical;
		float restangle, tab1grad, tab2grad;
		// Elevation must stay within [-54, 0]; a value beyond -55 would push mode+1 past the end
		// of the tables.
		int mode = (int)(Mathf.Abs(leiter_angle_vertical)/5f);
		restangle = mode*(-5f);
		restangle -= leiter_angle_vertical;
		tab1grad = zylinder1_angle_tab[mode];
		tab2grad = zylinder1_angle_tab[mode+1];
		zylinder1_angle = ((tab2grad-tab1grad)/5*restangle)+tab1grad;
		tab1grad = zylinder2_angle_tab[mode];
		tab2grad = zylinder2_angle_tab[mode+1];
		zylinder2_angle = ((tab2grad-tab1grad)/5*restangle)+tab1grad;
	}
	
	/// <summary>
	/// Opening and closing are requested through the public Start flags. A flag is consumed only in
	/// the matching rest state (0 for open, 2 for close), so a request in any other state waits.
	/// </summary>
	private void rollklappenControll() {
		// klappeLinksMode werden die einzelnen modes der Klappe links beschrieben
		// 0 nur die Anzeige des Icons ist aktiv, es läuft gerad kein Animation 
		// 1 Rollklappe öffnet sich gerade
		// 2 Klappe links ist offen
		// 3 Rollklappe schliesst sich gerade
		
		if(klappeLinksMode == 0) {
			if(klappeLinksStartOpenAnim == true) {
				rollklappenAnimLinks.Play("open");
				klappeLinksStartOpenAnim = false;
				klappeLinksMode = 1;
			}
		}
		else if(klappeLinksMode == 1) {
			// Open counts as finished once the animation stops playing; klappeLinksOffen changes
			// only at that point, not when the request is made.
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
		// klappeRechtsMode werden die einzelnen modes der Klappe rechts beschrieben
		// 0 nur die Anzeige des Icons ist aktiv, es läuft gerad kein Animation 
		// 1 Rollklappe öffnet sich gerade
		// 2 Klappe rechts ist offen
		// 3 Rollklappe schliesst sich gerade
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
	/// The steps run in strict order, and each step advances only when its value reaches its limit
	/// exactly. The clamps assign the limit values, which makes the equality checks in step 6
	/// reliable. After the state machine, all transforms are rewritten from the fields every frame,
	/// whatever the step.
	/// </summary>
	public override void Update () {
		base.Update();
		drehleiterGanzUnten = false;
		
		if(angriffSystemMode == 0) {
			// Deployment can start only while driving, with R pressed and the vehicle almost
			// stopped (under 0.5). Vehicle input is disabled so the truck cannot drive off with
			// the outriggers out.
			if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN && get_input(KeyCode.R) && Mathf.Abs(currentSpeed) < 0.5f) {
				pumpeSoundStart = (GameObject)Instantiate(sfxPumpeStart);
				pumpeSoundStart.transform.parent = soundPosPumpe.transform;
				pumpeSoundStart.transform.localPosition = Vector3.zero;
				pumpeSoundStart.active = true;
				soundmode_pumpenmotor = 0;
				angriffSystemMode = 1;
				vehicleInputScript.enabled = false;
			}
		}
		else if(angriffSystemMode == 1) {
			// The fan speeds up by 60 per second with no cap for as long as steps 1 to 3 last;
			// steps 8 to 10 bring it back down to 0.
			luefter_speed += Time.deltaTime * 60f;
			// Outriggers slide out to 0.5 at 0.2 per second, taking about 2.5 seconds.
			if(standbeine_xpos < 0.5f) {
				standbeine_xpos += Time.deltaTime * 0.2f;
				if(standbeine_xpos >= 0.5f) {
					standbeine_xpos = 0.5f;
					angriffSystemMode = 2;
				}
			}
		}
		else if(angriffSystemMode == 2) {
			luefter_speed += Time.deltaTime * 60f;
			// Feet lower to -0.125, taking about 0.625 seconds.
			if(standbeine_ypos > -0.125f) {
				standbeine_ypos -= Time.deltaTime * 0.2f;
				if(standbeine_ypos <= -0.125f) {
					standbeine_ypos = -0.125f;
					angriffSystemMode = 3;
				}
			}
			
		}
		
		else if(angriffSystemMode == 3) {
			luefter_speed += Time.deltaTime * 60f;
			// Basket swings from -90 to 0 at 20 degrees per second, taking 4.5 seconds.
			if(korb_angle < 0f) {
				korb_angle += Time.deltaTime * 20f;
				if(korb_angle >= 0f) {
					korb_angle = 0f;
					angriffSystemMode = 4;
				}
			}
		}
		
		else if(angriffSystemMode == 4) {
			// Ladder lifts off its rest to -2.5 at 1 degree per second. calculate_objects runs in
			// this step so the cylinders follow.
			if(leiter_angle_vertical > -2.5f) {
				leiter_angle_vertical -= Time.deltaTime * 1f;
				if(leiter_angle_vertical <= -2.5f) {
					leiter_angle_vertical = -2.5f;
					angriffSystemMode = 5;
				}
			}
			calculate_objects();
		}
		
		else if(angriffSystemMode == 5) {
			// There are two control paths: the get_input helpers when inputEnabled is set,
			// otherwise raw Input keys when the player is standing in the basket. Both apply the
			// same limits.
			if(inputEnabled) {
				if(get_input(KeyCode.R)) {
					angriffSystemMode = 6;
				}
				if(get_input_hold(KeyCode.LeftArrow)) {
					// Rotation wraps to stay within [0, 360]; step 6 relies on this range to
					// choose the return direction.
					leiter_angle_horizontal -= Time.deltaTime * 20f;
					if(leiter_angle_horizontal < 0f) {
						leiter_angle_horizontal += 360f;
					}
				}
				else if(get_input_hold(KeyCode.RightArrow)) {
					leiter_angle_horizontal += Time.deltaTime * 20f;
					if(leiter_angle_horizontal > 360f) {
						leiter_angle_horizontal -= 360f;
					}
				}
				if(get_input_hold(KeyCode.UpArrow)) {
					if(leiter_angle_vertical > -54f) {
						leiter_angle_vertical -= Time.deltaTime * 10f;
						if(leiter_angle_vertical <= -54f) {
							leiter_angle_vertical = -54;
						}
					}
				}
				else if(get_input_hold(KeyCode.DownArrow)) {
					if(leiter_angle_vertical < -2.5f) {
						leiter_angle_vertical += Time.deltaTime * 10f;
						if(leiter_angle_vertical >= -2.5f) {
							leiter_angle_vertical = -2.5f;
						}
					}
				}
				// Both upper sections extend together: part2 from 3.309609 to 10.8 at 1 per
				// second, and part3 from 0 to 7.6 at 0.7 per second.
				if(get_input_hold(KeyCode.KeypadPlus)) {
					if(leiter_part2_pos < 10.8f) {
						leiter_part2_pos += Time.deltaTime * 1f;
						if(leiter_part2_pos >= 10.8f) {
							leiter_part2_pos = 10.8f;
						}
					}
					if(leiter_part3_pos < 7.6f) {
						leiter_part3_pos += Time.deltaTime * 0.7f;
						if(leiter_part3_pos >= 7.6f) {
							leiter_part3_pos = 7.6f;
						}
					}
				}
				if(get_input_hold(KeyCode.KeypadMinus)) {
					if(leiter_part2_pos > 3.309609f) {
						leiter_part2_pos -= Time.deltaTime * 1f;
						if(leiter_part2_pos <= 3.309609f) {
							leiter_part2_pos = 3.309609f;
						}
					}
					if(leiter_part3_pos > 0f) {
						leiter_part3_pos -= Time.deltaTime * 0.7f;
						if(leiter_part3_pos <= 0f) {
							leiter_part3_pos = 0f;
						}
					}
				}
			}
			else if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.IM_KORB){
				if(Input.GetKey(KeyCode.LeftArrow)) {
					leiter_angle_horizontal -= Time.deltaTime * 20f;
					if(leiter_angle_horizontal < 0f) {
						leiter_angle_horizontal += 360f;
					}
				}
				else if(Input.GetKey(KeyCode.RightArrow)) {
					leiter_angle_horizontal += Time.deltaTime * 20f;
					if(leiter_angle_horizontal > 360f) {
						leiter_angle_horizontal -= 360f;
					}
				}
				if(Input.GetKey(KeyCode.UpArrow)) {
					if(leiter_angle_vertical > -54f) {
						leiter_angle_vertical -= Time.deltaTime * 10f;
						if(leiter_angle_vertical <= -54f) {
							leiter_angle_vertical = -54;
						}
					}
				}
				else if(Input.GetKey(KeyCode.DownArrow)) {
					if(leiter_angle_vertical < -2.5f) {
						leiter_angle_vertical += Time.deltaTime * 10f;
						if(leiter_angle_vertical >= -2.5f) {
							leiter_angle_vertical = -2.5f;
						}
					}
				}
				if(Input.GetKey(KeyCode.KeypadPlus)) {
					if(leiter_part2_pos < 10.8f) {
						leiter_part2_pos += Time.deltaTime * 1f;
						if(leiter_part2_pos >= 10.8f) {
							leiter_part2_pos = 10.8f;
						}
					}
					if(leiter_part3_pos < 7.6f) {
						leiter_part3_pos += Time.deltaTime * 0.7f;
						if(leiter_part3_pos >= 7.6f) {
							leiter_part3_pos = 7.6f;
						}
					}
				}
				if(Input.GetKey(KeyCode.KeypadMinus)) {
					if(leiter_part2_pos > 3.309609f) {
						leiter_part2_pos -= Time.deltaTime * 1f;
						if(leiter_part2_pos <= 3.309609f) {
							leiter_part2_pos = 3.309609f;
						}
					}
					if(leiter_part3_pos > 0f) {
						leiter_part3_pos -= Time.deltaTime * 0.7f;
						if(leiter_part3_pos <= 0f) {
							leiter_part3_pos = 0f;
						}
					}
				}
			}
			
			// Only reachable while the elevation is clamped at -2.5, meaning the ladder is fully
			// down.
			if(leiter_angle_vertical >= -2.5f) {
				drehleiterGanzUnten = true;
			}
			
			calculate_objects();
		}
		
		else if(angriffSystemMode == 6) {
			// Both sections retract in the same frame until both reach their stops; each is
			// clamped on its own.
			if(leiter_part2_pos > 3.309609f || leiter_part3_pos > 0f) {
				leiter_part2_pos -= Time.deltaTime * 1f;
				if(leiter_part2_pos <= 3.309609f) {
					leiter_part2_pos = 3.309609f;
				}
				leiter_part3_pos -= Time.deltaTime * 0.7f;
				if(leiter_part3_pos <= 0f) {
					leiter_part3_pos = 0f;
				}
			}
			if(leiter_angle_horizontal != 0f) {
				// Returns by the shorter way round. At 180 or more it keeps rising to 360 and
				// snaps to 0; below 180 it falls to 0. For example, 270 reaches 360 after 4.5
				// seconds.
				if(leiter_angle_horizontal >= 180f) {
					leiter_angle_horizontal += Time.deltaTime * 20f;
					if(leiter_angle_horizontal >= 360f) {
						leiter_angle_horizontal = 0f;
					}
				}
				else if(leiter_angle_horizontal < 180f) {
					leiter_angle_horizontal -= Time.deltaTime * 20f;
					if(leiter_angle_horizontal <= 0f) {
						leiter_angle_horizontal = 0f;
					}
				}
				
			}
			
			if(leiter_angle_vertical < -2.5f) {
				leiter_angle_vertical += Time.deltaTime * 10f;
				if(leiter_angle_vertical >= -2.5f) {
					leiter_angle_vertical = -2.5f;
				}
			}
			// Proceeds only when all four values sit exactly at their stowed limits, which the
			// clamps above guarantee.
			if(leiter_part2_pos <= 3.309609f && leiter_part3_pos <= 0f && leiter_angle_horizontal == 0f && leiter_angle_vertical == -2.5f) {
				angriffSystemMode = 7;
			}
			
			calculate_objects();
		}
		
		else if(angriffSystemMode == 7) {
			// Lowers the last 2.5 degrees onto the rest at 1 degree per second.
			if(leiter_angle_vertical < 0f) {
				leiter_angle_vertical += Time.deltaTime * 1f;
				if(leiter_angle_vertical >= 0f) {
					leiter_angle_vertical = 0f;
					angriffSystemMode = 8;
				}
			}
			calculate_objects();
		}
		
		else if(angriffSystemMode == 8) {
			if(luefter_speed > 0f) {
				luefter_speed -= Time.deltaTime * 60f;
				if(luefter_speed <= 0f) {
					luefter_speed = 0f;
				}
			}
			// When the basket is folded back, the pump stop sound is spawned, the run sound object
			// is destroyed, and soundcontroll enters its 1-second wind-down.
			if(korb_angle > -90f) {
				korb_angle -= Time.deltaTime * 20f;
				if(korb_angle <= -90f) {
					korb_angle = -90f;
					angriffSystemMode = 9;
					pumpeSoundStop = (GameObject)Instantiate(sfxPumpeStop);
					pumpeSoundStop.transform.parent = soundPosPumpe.transform;
					pumpeSoundStop.transform.localPosition = Vector3.zero;
					pumpeSoundStop.active = true;
					Destroy(pumpeSoundRun);
					pumpeSoundRun = null;
					soundmode_pumpenmotor = 2;
				}
			}
		}
		
		else if(angriffSystemMode == 9) {
			if(luefter_speed > 0f) {
				luefter_speed -= Time.deltaTime * 60f;
				if(luefter_speed <= 0f) {
					luefter_speed = 0f;
				}
			}
			if(standbeine_ypos < 0f) {
				standbeine_ypos += Time.deltaTime * 0.2f;
				if(standbeine_ypos >= 0f) {
					standbeine_ypos = 0f;
					angriffSystemMode = 10;
				}
			}
		}
		
		else if(angriffSystemMode == 10) {
			if(luefter_speed > 0f) {
				luefter_speed -= Time.deltaTime * 60f;
				if(luefter_speed <= 0f) {
					luefter_speed = 0f;
				}
			}
			if(standbeine_xpos > 0f) {
				standbeine_xpos -= Time.deltaTime * 0.2f;
				if(standbeine_xpos <= 0f) {
					standbeine_xpos = 0f;
					angriffSystemMode = 0;
					// Driving input comes back only if the player is still in the driving mode;
					// otherwise enter_vehicle leaves it as it is.
					if((GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN) ? true : false) {
						vehicleInputScript.enabled = true;
					}
				}
			}			
		}
		
		
		// The left and right outriggers mirror each other on the x axis; the feet move in the
		// local y of their parent.
		standbeine_links_part1.transform.localPosition = new Vector3(-standbeine_xpos, 0f, 0f);
		standbeine_rechts_part1.transform.localPosition = new Vector3(standbeine_xpos, 0f, 0f);
		standbeine_links_part2.transform.localPosition = new Vector3(0f, standbeine_ypos, 0f);
		standbeine_rechts_part2.transform.localPosition = new Vector3(0f, standbeine_ypos, 0f);
		kabine.transform.localEulerAngles = new Vector3(korb_angle,0f,0f);
		luefter_angle += Time.deltaTime * luefter_speed;
		luefterblatt.transform.localEulerAngles = new Vector3(luefter_angle,0f,0f);
		leiter_part1.transform.localEulerAngles = new Vector3(leiter_angle_vertical,0f,0f);
		leiter_part2.transform.localPosition = new Vector3(0f, 0.4837842f, leiter_part2_pos);
		leiter_part3.transform.localPosition = new Vector3(0f, 0.01542783f, leiter_part3_pos);
		aufbau_main.transform.localEulerAngles = new Vector3(0f,leiter_angle_horizontal,0);
		zylinder_part1.transform.localEulerAngles = new Vector3(zylinder1_angle,0f,0f);
		zylinder_part2.transform.localEulerAngles = new Vector3(zylinder2_angle,0f,0f);
		
		// While the player is on foot, on the ladder or in the basket, the collision meshes follow
		// the ladder base and tip. Otherwise they are moved to fixed points below the origin.
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN | GameGlobals.player_mode == GameGlobals.PLAYER_MODE.AUF_LEITER | GameGlobals.player_mode == GameGlobals.PLAYER_MODE.IM_KORB) {
			colmesh_leiter.transform.position = leiter_part1.transform.position;
			colmesh_leiter.transform.rotation = leiter_part1.transform.rotation;
			colmesh_leiterende.transform.position = leiter_colliderpos.transform.position;
			colmesh_leiterende.transform.rotation = leiter_colliderpos.transform.rotation;
		}
		else {
			colmesh_leiter.transform.position = new Vector3(0f,-500f,0f);
			colmesh_leiterende.transform.position = new Vector3(0f,-600f,0f);
		}
		
		// Shutter requests set by the interaction code below are picked up by rollklappenControll
		// in the next frame, since it runs before that code.
		soundcontroll();
		rollklappenControll();
		
		if((GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN && GameGlobals.playerInteractionEnabled == true) ? true : false) {
			// The left shutter can be reached from either of its two points. Pressing e toggles it
			// only while it is at rest (mode 0 or 2); when e is not pressed, the matching HUD
			// prompt flag is set instead.
			if(Distance(position_klappe_links_schlauch.transform.position, player.transform.position,1f) | Distance(position_klappe_links_absperrhut.transform.position, player.transform.position,1f)) {
				if(klappeLinksMode == 0 || klappeLinksMode == 2) {
					if(Input.GetKeyDown("e")) {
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
				
				// Equipment can be taken only when the shutter is fully open and no message box is
				// showing.
				if(klappeLinksOffen == true && hudDisplay.showMessageBoxAlarmbefehl == false && hudDisplay.showMessageBoxWaitKey == false) {
					if(Distance(player.transform.position, position_klappe_links_schlauch.transform.position,1f)) {
						if(Input.GetKeyDown("f")) {
							// With empty hands the player takes the hollow-jet nozzle, and
							// hohlstrahlrohrVehicle is set to 8. When holding anything else, only
							// putObjectsBackPlaySound is called, and playerHoldsObject is not
							// changed here.
							if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) {
								hudArmsObjects.putObjectsBackPlaySound();
								GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.HOLSTRAHLROHR;
								GameGlobals.hohlstrahlrohrVehicle = 8;
							}
							else {
								hudArmsObjects.putObjectsBackPlaySound();
							}
						}
						else {
							hudDisplay.interactionHohlstrahlrohr = true;
						}
					}
					if(Distance(player.transform.position, position_klappe_links_absperrhut.transform.position,1.5f)) {
						if(Input.GetKeyDown("h")) {
							// The cone is taken only with empty hands. Pressing h while holding a
							// cone only calls putObjectsBackPlaySound; holding anything else does
							// nothing.
							if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) {
								hudArmsObjects.putObjectsBackPlaySound();
								GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.ABSPERRHUT;
							}
							else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ABSPERRHUT) {
								hudArmsObjects.putObjectsBackPlaySound();
							}
						}
						else {
							hudDisplay.interactionAbsperrhut = true;
						}
					}
				}
			}
			if(Distance(position_klappe_rechts.transform.position, player.transform.position,1.5f)) {
				if(klappeRechtsMode == 0 || klappeRechtsMode == 2) {
					if(Input.GetKeyDown("e")) {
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
				
				if(klappeRechtsOffen == true && hudDisplay.showMessageBoxAlarmbefehl == false && hudDisplay.showMessageBoxWaitKey == false) {
					if(Input.GetKeyDown("f")) {
						// Puts on breathing apparatus when none is worn and no flask is held,
						// loading the fill level from slot 8 of atemluftFuellstand. In every other
						// case it takes the apparatus off, writes the level back to slot 8 and
						// drops a held flask.
						if(GameGlobals.atemschutz == false && GameGlobals.abcschutz == false && GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE) {
							GameGlobals.atemschutz = true;
							GameGlobals.atemluftFuellstandHolding = GameGlobals.atemluftFuellstand[8];
						}
						else {
							GameGlobals.atemschutz = false;
							GameGlobals.atemluftFuellstand[8] = GameGlobals.atemluftFuellstandHolding;
							if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE) {
								GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
							}
						}
					}
					else {
						hudDisplay.interactionAtemschutz = true;
					}
				}
			}
		}
		// The dashboard needles update only while driving.
		if((GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN) ? true : false) {
			tachoDisplay();
		}
	}
}
