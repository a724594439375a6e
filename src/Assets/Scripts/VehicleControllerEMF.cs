/*
 * Controls a van-type vehicle built on VehicleController, with the same cockpit/outside view
 * switch and gauge needles as the other controllers. It adds two door state machines: a hinged
 * rear door and a sliding side door. Update raises their request flags on key presses,
 * tuerenControl steps them each frame, and the end of Update writes the resulting angle and
 * position to the door objects. The open rear door gives access to an extinguisher, a Geiger
 * counter and a deployable robot, whose mode switches the camera scripts on MainCamera. The open
 * side door gives access to a computer.
 */
using UnityEngine;

public class VehicleControllerEMF : VehicleController {

	/// <summary>
	/// Request flags are consumed, and reset, by tuerenControl. The Offen flags turn true only when
	/// an opening animation ends and false as soon as closing starts.
	/// </summary>
	public bool schiebetuereOffen;
	public bool schiebetuereStartOpenAnim;
	public bool schiebetuereStartCloseAnim;

	public bool hecktuereOffen;
	public bool hecktuereStartOpenAnim;
	public bool hecktuereStartCloseAnim;
	/// <summary>
	/// Rear door state: 0 closed, 1 opening, 2 open, 3 closing.
	/// </summary>
	int hecktuereMode;
	/// <summary>
	/// Sliding door state: 0 closed, 1 moving out, 2 sliding open, 3 open, 4 sliding shut, 5 moving
	/// in.
	/// </summary>
	int schiebetuereMode;
	
	GameObject cockpit;
	GameObject cockpit_shadow_cast;
	GameObject cockpit_lenkrad;
	GameObject cockpit_motorhaube;
	GameObject body_main;
	//Reifen
	GameObject reifen_vorne_links;
	GameObject reifen_vorne_rechts;
	GameObject reifen_hinten_links;
	GameObject reifen_hinten_rechts;
	GameObject position_hecktuere;
	GameObject position_seitentuere;
	GameObject positionRoboter;
	GameObject computerPosition;
	GameObject tachoNadel;
	GameObject tankNadel;
	GameObject drehzahlmesserNadel;
	GameObject temperaturNadel;

	GameObject hecktuereLinks;
	GameObject hecktuereRechts;
	GameObject schiebetuere;

	GameObject roboter;
	GameObject spielerFahrzeuge;
	GameObject roboterImFahrzeug;
	SkinnedMeshRenderer fahrer;

	/// <summary>
	/// Rear door swing in degrees, kept between 0 and 100 by tuerenControl.
	/// </summary>
	float hecktuerenAngle;
	/// <summary>
	/// The closed pose is x 0.78, z 0.592; the open pose is x 0.85, z -0.263.
	/// </summary>
	float schiebetuereXPos;
	float schiebetuereZPos;

	GameObject soundVanDoorClose;
	GameObject soundVanShiftdoorOpen;
	GameObject soundVanShiftdoorClose;

	VehicleOutsideCamera vehicle_outside_camera_script;
	ActionCamera vehicle_action_camera_script;
	CameraCarFollow vehicle_follow_camera_script;

	float motorTemperaturMax = 100;

	public override void Awake() {
		base.Awake();

		// All three camera components must be on the object named MainCamera, or the later enabled
		// and reset calls throw.
		vehicle_outside_camera_script = GameObject.Find("MainCamera").GetComponent<VehicleOutsideCamera>();
        vehicle_action_camera_script = GameObject.Find("MainCamera").GetComponent<ActionCamera>();
		vehicle_follow_camera_script = GameObject.Find("MainCamera").GetComponent<CameraCarFollow>();

		cockpit = transform.Find("body_main/cockpit").gameObject;
		cockpit_shadow_cast = transform.Find("body_main/cockpit/cockpit_shadow_cast").gameObject;
		cockpit_lenkrad = transform.Find("body_main/cockpit/lenkrad").gameObject;
		cockpit_motorhaube = transform.Find("body_main/cockpit/motorhaube").gameObject;

		body_main = transform.Find("body_main").gameObject;

		reifen_vorne_links = transform.Find("wheel_fl/reifen_fl").gameObject;
		reifen_vorne_rechts = transform.Find("wheel_fr/reifen_fr").gameObject;
		reifen_hinten_links = transform.Find("wheel_rl/reifen_rl").gameObject;
		reifen_hinten_rechts = transform.Find("wheel_rr/reifen_rr").gameObject;
		
		position_hecktuere = transform.Find("position_hecktuere").gameObject;
		position_seitentuere = transform.Find("position_seitentuere").gameObject;
		positionRoboter = transform.Find("position_roboter").gameObject;
		computerPosition = transform.Find("body_main/computerPosition").gameObject;
		tachoNadel = transform.Find("body_main/cockpit/tacho/nadel").gameObject;
		tankNadel = transform.Find("body_main/cockpit/tankanzeige/nadel").gameObject;
		drehzahlmesserNadel = transform.Find("body_main/cockpit/drehzahlmesser/nadel").gameObject;
		temperaturNadel = transform.Find("body_main/cockpit/temperaturanzeige/nadel").gameObject;

		hecktuereLinks = transform.Find("body_main/hecktuere_links").gameObject;
		hecktuereRechts = transform.Find("body_main/hecktuere_rechts").gameObject;		
		schiebetuere = transform.Find("body_main/tuere_seite").gameObject;

		// The robot model inside the van shows while the separate scene robot is stowed.
		roboterImFahrzeug = transform.Find("body_main/roboter").gameObject;
		roboterImFahrzeug.SetActiveRecursively(true);
		fahrer = transform.Find("body_main/Fahrer/fman_mask_12_4_12_helm/jrig00").gameObject.GetComponent<SkinnedMeshRenderer>();
		// The driver mesh is hidden here and again every frame in Update.
		fahrer.enabled = false;

		vehicleSetInsideView(false);

		schiebetuereOffen = false;
		schiebetuereStartOpenAnim = false;
		schiebetuereStartCloseAnim = false;
		hecktuereOffen = false;
		hecktuereStartOpenAnim = false;
		hecktuereStartCloseAnim = false;
		hecktuereMode = 0;
		schiebetuereMode = 0;
		hecktuerenAngle = 0;
		schiebetuereXPos = 0.78f;
		schiebetuereZPos = 0.592f;

		// These sound objects act as templates; tuerenControl clones one per door event.
		soundVanDoorClose = DynamicSoundEffects.transform.Find("sfx_van_door_close").gameObject;
		soundVanShiftdoorOpen = DynamicSoundEffects.transform.Find("sfx_van_shiftdoor_open").gameObject;
		soundVanShiftdoorClose = DynamicSoundEffects.transform.Find("sfx_van_shiftdoor_close").gameObject;

		spielerFahrzeuge = GameObject.Find("Fahrzeuge_Spieler");
		roboter = spielerFahrzeuge.transform.Find("ABC_Roboter").gameObject;
		// The scene robot stays inactive until the player deploys it with H.
		roboter.SetActiveRecursively(false);
	}
	/// <summary>
	/// Same swap as the other controllers: cockpit renderers and tyres are traded against the body
	/// renderer.
	/// </summary>
	public override void vehicleSetInsideView(bool insideview) {
		if(insideview == true) {
			cockpit.renderer.enabled = true;
			cockpit_shadow_cast.renderer.enabled = true;
			cockpit_lenkrad.renderer.enabled = true;
			cockpit_motorhaube.renderer.enabled = true;
			body_main.renderer.enabled = false;
			reifen_vorne_links.SetActive(false);
			reifen_vorne_rechts.SetActive(false);
			reifen_hinten_links.SetActive(false);
			reifen_hinten_rechts.SetActive(false);
		} else {
			cockpit.renderer.enabled = false;
			cockpit_shadow_cast.renderer.enabled = false;
			cockpit_lenkrad.renderer.enabled = false;
			cockpit_motorhaube.renderer.enabled = false;
			body_main.renderer.enabled = true;
			reifen_vorne_links.SetActive(true);
			reifen_vorne_rechts.SetActive(true);
			reifen_hinten_links.SetActive(true);
			reifen_hinten_rechts.SetActive(true);
		}
	}

	public override void enter_vehicle() {
		base.enter_vehicle();
		// The cockpit hierarchy is activated before the view switch; the HUD speedometer and fuel
		// gauge follow.
		cockpit.SetActiveRecursively(true);
		vehicleSetInsideView(true);
		hudDisplay.tachoActive = true;
		hudDisplay.tankanzeigeActive = true;
	}
	
	public override bool exit_vehicle() {
		// Cleanup runs only when the base accepts the exit; otherwise false is returned and the
		// view is left alone.
		if(base.exit_vehicle() == true) { 
			cockpit.SetActiveRecursively(false);
			vehicleSetInsideView(false);
			hudDisplay.tachoActive = false;
			hudDisplay.tankanzeigeActive = false;
			return true;
		} else {
			return false;
		}	
	}
	void tachoDisplay() {
		// The clamp caps the shared currentSpeed itself.
		if(currentSpeed >= max_Speed) { 
			currentSpeed = max_Speed;
		}
		// Speed maps to -110 degrees at standstill toward 0 at max_Speed; the rev needle below
		// uses the same speed, from -96 toward -6.
		float angle = (-220 + 220/max_Speed * Mathf.Abs(currentSpeed)) * 0.5f;
		tachoNadel.transform.localEulerAngles = new Vector3(0, 0, angle);

		// Fuel: 131 degrees when empty, near 31 when full.
		angle = 131 - (100/fahrzeug_tankstand_max) * fahrzeug_tankstand;
		tankNadel.transform.localEulerAngles = new Vector3(0, 0, angle);

		angle = (-96 + 90/max_Speed * Mathf.Abs(currentSpeed)) * 1.0f;
		drehzahlmesserNadel.transform.localEulerAngles = new Vector3(0, 0, angle);

		angle = (-148 + 74/motorTemperaturMax * motorTemperatur) * 1.0f;
		temperaturNadel.transform.localEulerAngles = new Vector3(0, 0, angle);
		// Temperature rises at motorTempAdd per second up to the maximum, while the rate itself
		// decays by 0.2 per second to zero.
		motorTemperatur += Time.deltaTime * motorTempAdd;
		if(motorTemperatur >= motorTemperaturMax) {
			motorTemperatur = motorTemperaturMax;
		}
		motorTempAdd -= Time.deltaTime * 0.2f;
		if(motorTempAdd < 0) {
			motorTempAdd = 0;
		}
	}
	/// <summary>
	/// A request flag raised in the wrong mode is not cleared; it waits until the matching idle
	/// mode comes round.
	/// </summary>
	void tuerenControl() {
		if(hecktuereMode == 0) {
			if(hecktuereStartOpenAnim) {
				hecktuereStartOpenAnim = false;
				hecktuereMode = 1;
			}
		} else {
			if(hecktuereMode == 1) {
				// At 120 degrees per second the full 100-degree swing takes about 0.83 s; only
				// reaching 100 marks the door open.
				hecktuerenAngle += Time.deltaTime * 120;
				if(hecktuerenAngle >= 100) {
					hecktuerenAngle = 100;
					hecktuereOffen = true;
					hecktuereMode = 2;
				}
			} else {
				if(hecktuereMode == 2) {
					if(hecktuereStartCloseAnim) {
						hecktuereStartCloseAnim = false;
						// The open flag drops as closing starts, so Update withdraws the equipment
						// options at once.
						hecktuereOffen = false;
						hecktuereMode = 3;
					}
				} else {
					hecktuerenAngle -= Time.deltaTime * 120;
					if(hecktuerenAngle <= 0) {
						// When fully shut, a clone of the close sound is placed at the rear door
						// marker, parented under DynamicSoundEffects and activated.
						GameObject soundInstance = (GameObject) Instantiate(soundVanDoorClose);
						soundInstance.transform.parent = DynamicSoundEffects.transform;
						soundInstance.transform.position = position_hecktuere.transform.position;
						soundInstance.SetActive(true);
						hecktuerenAngle = 0;
						hecktuereMode = 0;
					}
				}
			}
		}
		//Schiebetür
		if(schiebetuereMode == 0) {
			if(schiebetuereStartOpenAnim) {

				// The open sound plays at the start of the motion, and the pose is reset to the
				// closed values before moving.
				GameObject soundInstance = (GameObject) Instantiate(soundVanShiftdoorOpen);
				soundInstance.transform.parent = DynamicSoundEffects.transform;
				soundInstance.transform.position = position_seitentuere.transform.position;
				soundInstance.SetActive(true);

				schiebetuereMode = 1;
				schiebetuereStartOpenAnim = false;
				schiebetuereXPos = 0.78f;
				schiebetuereZPos = 0.592f;
			}
		} else {
			if(schiebetuereMode == 1) {
				// First the door steps outward 0.07 units at 0.5 per second, about 0.14 s.
				schiebetuereXPos += Time.deltaTime * 0.5f;
				if(schiebetuereXPos >= 0.85f) {
					schiebetuereXPos = 0.85f;
					schiebetuereMode = 2;
				}	
			} else {
				if(schiebetuereMode == 2) {
					// Then it slides back 0.855 units at 0.5 per second, about 1.71 s, and only
					// then counts as open.
					schiebetuereZPos -= Time.deltaTime * 0.5f;
					if(schiebetuereZPos <= -0.263f) {
						schiebetuereMode = 3;
						schiebetuereZPos = -0.263f;
						schiebetuereOffen = true;
					}
				} else {
					if(schiebetuereMode == 3) {
						if(schiebetuereStartCloseAnim) {

							// The close sound also plays at the start, and the pose is snapped to
							// the open values first.
							GameObject soundInstance = (GameObject) Instantiate(soundVanShiftdoorClose);
							soundInstance.transform.parent = DynamicSoundEffects.transform;
							soundInstance.transform.position = position_seitentuere.transform.position;
							soundInstance.SetActive(true);

							schiebetuereOffen = false;
							schiebetuereMode = 4;
							schiebetuereStartCloseAnim = false;
							schiebetuereXPos = 0.85f;
							schiebetuereZPos = -0.263f;
						}
					} else {
						if(schiebetuereMode == 4) {
							// Sliding shut runs slightly faster, at 0.55 per second, so the 0.855
							// units take about 1.55 s.
							schiebetuereZPos += Time.deltaTime * 0.55f;
							if(schiebetuereZPos >= 0.592f) {
								schiebetuereMode = 5;
								schiebetuereZPos = 0.592f;
							}
						} else {
							// Mode 5, reached through this final else, pulls the door back in to x
							// 0.78 and returns to closed.
							schiebetuereXPos -= Time.deltaTime * 0.5f;
							if(schiebetuereXPos <= 0.78f) {
								schiebetuereXPos = 0.78f;
								schiebetuereMode = 0;
							}
						}
					}
				}
			}
		}
	}
	
	public override void Update() {
		base.Update();
		// Forced off every frame, so the driver mesh never shows whatever else enables it.
		fahrer.enabled = false;
		// Doors are stepped before input is read, so a request raised this frame starts moving on
		// the next frame.
		tuerenControl();

		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN && GameGlobals.playerInteractionEnabled){
			if(Distance(position_hecktuere.transform.position, player.transform.position, 1f)) {
				// E is accepted only in the idle modes 0 and 2, so a moving door cannot be
				// reversed midway.
				if(hecktuereMode == 0 | hecktuereMode == 2)	{
					if(Input.GetKeyDown(KeyCode.E) == true) {
						if(hecktuereOffen == true) {
							hecktuereStartCloseAnim = true;
						} else {
							hecktuereStartOpenAnim = true;
						}
					} else {
						if(hecktuereOffen == false) {
							hudDisplay.interactionHecktuereOeffnen = true;
						} else {
							hudDisplay.interactionHecktuereSchliessen = true;
						}
					}
				}
				// Equipment keys work only within radius 1 of the rear door marker, while the door
				// is open and no message box is shown.
				if(hecktuereOffen == true  && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey){ 
					if(Input.GetKeyDown(KeyCode.F) == true) {
						if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) {
							hudArmsObjects.putObjectsBackPlaySound();
							GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.FEUERLOESCHER;
							hudDisplay.loeschmittelanzeigeActive = true;
							// The van's extinguisher uses fill-level slot 6; returning it writes
							// the held level back into the same slot.
							GameGlobals.feuerloescherFuellstandHolding = GameGlobals.feuerloescherFuellstand[6];
						} else {
							if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.FEUERLOESCHER) {
								hudArmsObjects.putObjectsBackPlaySound();
								GameGlobals.feuerloescherFuellstand[6] = GameGlobals.feuerloescherFuellstandHolding;
							}
						}
					} else {
						hudDisplay.interactionFeuerloescher = true;
					}
					
					if(Input.GetKeyDown(KeyCode.G) == true) {
						if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) {
							hudArmsObjects.putObjectsBackPlaySound();
							GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.GEIGERZAEHLER;
						} else {
							if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.GEIGERZAEHLER) {
								hudArmsObjects.putObjectsBackPlaySound();
							}
						}
					} else {
						hudDisplay.interactionGeigerzaehler = true;
					}
					// Deploying swaps the in-van robot for the scene robot at the position_roboter
					// pose, hides the player, and leaves only the follow camera enabled, with all
					// three cameras reset.
					if(Input.GetKeyDown(KeyCode.H) == true) {
						hudArmsObjects.putObjectsBackPlaySound();
						roboterImFahrzeug.SetActiveRecursively(false);
						roboter.SetActiveRecursively(true);
						roboter.transform.position = positionRoboter.transform.position;
						roboter.transform.rotation = positionRoboter.transform.rotation;
						GameGlobals.player_mode = GameGlobals.PLAYER_MODE.ROBOTER;
						player.SetActiveRecursively(false);
						vehicle_outside_camera_script.enabled = false;
						vehicle_action_camera_script.enabled = false;
						vehicle_follow_camera_script.enabled = true;
						vehicle_outside_camera_script.Reset();
						vehicle_action_camera_script.reset();
						vehicle_follow_camera_script.reset();
					} else {
						hudDisplay.interactionRoboter = true;
					}
				}
			}
			// The side door answers E only within radius 0.5 and in its idle modes 0 or 3.
			if(Distance(position_seitentuere.transform.position, player.transform.position, 0.5f) && (schiebetuereMode == 0 | schiebetuereMode == 3)) {
				if(Input.GetKeyDown(KeyCode.E) == true) {
					if(schiebetuereOffen == true) {
						schiebetuereStartCloseAnim = true;
					} else {
						schiebetuereStartOpenAnim = true;
					}
				} else {
					if(schiebetuereOffen == false) {
						hudDisplay.interactionSchiebetuereOeffnen = true;
					} else {
						hudDisplay.interactionSchiebetuereSchliessen = true;
					}
				}
			}
			if(schiebetuereOffen == true && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey) {
				// Reset each frame while the side door is open, so a press sets the flag for that
				// frame only; with the door closed or a message box open it keeps its last value.
				GameGlobals.playerUsesEMFComputer = false;
				if(Distance(player.transform.position, position_seitentuere.transform.position, 1f)) {
					GameGlobals.emfComputerPosition = computerPosition;
					if(Input.GetKeyDown(KeyCode.F) == true) {
						GameGlobals.playerUsesEMFComputer = true;
					} else {
						hudDisplay.interactionComputer = true;
					}
				}
			}
		} else {						
			if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.ROBOTER) {
				// Each button pair mirrors whether its camera script is currently enabled.
				hudDisplay.showF6ButtonOn = vehicle_follow_camera_script.enabled;
				hudDisplay.showF6ButtonOff = !vehicle_follow_camera_script.enabled;
				hudDisplay.showF7ButtonOn = vehicle_outside_camera_script.enabled;
				hudDisplay.showF7ButtonOff = !vehicle_outside_camera_script.enabled;
				hudDisplay.showF8ButtonOn = vehicle_action_camera_script.enabled;
				hudDisplay.showF8ButtonOff = !vehicle_action_camera_script.enabled;
				
				if(Input.GetKeyDown(KeyCode.F6) == true) {
					vehicle_outside_camera_script.enabled = false;
					vehicle_action_camera_script.enabled = false;
					vehicle_follow_camera_script.enabled = true;
					vehicle_follow_camera_script.reset();
				} else {
					if(Input.GetKeyDown(KeyCode.F7) == true) {
						// F7 acts only if the outside camera is off, so pressing it again does not
						// reset that camera.
						if(vehicle_outside_camera_script.enabled == false){
							vehicle_outside_camera_script.enabled = true;
							vehicle_outside_camera_script.Reset();
							vehicle_action_camera_script.enabled = false;
							vehicle_follow_camera_script.enabled = false;
						}
					} else {
						if(Input.GetKeyDown(KeyCode.F8) == true) { 
							vehicle_outside_camera_script.enabled = false;
							vehicle_action_camera_script.enabled = true;
							vehicle_action_camera_script.reset();
							vehicle_follow_camera_script.enabled = false;
						}
					}
				}
				// The robot can be stowed only within radius 2 of the rear door; this restores
				// walking mode, disables all three cameras and hides the F6 to F8 buttons.
				if(Distance(roboter.transform.position, position_hecktuere.transform.position, 2f)) {
					if(Input.GetKeyDown(KeyCode.H) == true && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey) {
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
					} else {
						hudDisplay.interactionRoboter = true;
					}
				}
			}
		}
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN) {
			// N toggles the roof lights while driving, with a key sound.
			if(Input.GetKeyDown(KeyCode.N) == true) {
				playTastenSound();
				fahrzeugBeleuchtung.dachscheinwerferActive = !fahrzeugBeleuchtung.dachscheinwerferActive;
			}
			tachoDisplay();
		}
		
		// Door poses are written every frame in every mode; the two rear halves turn by opposite
		// angles about Y, and the sliding door keeps a fixed height.
		hecktuereLinks.transform.localEulerAngles = new Vector3(0, hecktuerenAngle, 0);
		hecktuereRechts.transform.localEulerAngles = new Vector3(0, -hecktuerenAngle, 0);
		schiebetuere.transform.localPosition = new Vector3(schiebetuereXPos, 1.039897f, schiebetuereZPos);
	}
}
