/*
 * Runs one vehicle type on top of VehicleController. It swaps the outside body for a cockpit view
 * when the player gets in or out, and turns four cockpit gauge needles while driving. It also lets
 * a walking player take or return a fire extinguisher at the trunk. Awake caches child objects by
 * fixed paths and leaves the vehicle in the outside view. Update chains to the base first, then
 * runs either the trunk interaction or the gauges, depending on GameGlobals.player_mode.
 */
using UnityEngine;

public class VehicleControllerELF : VehicleController {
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
	GameObject position_kofferraum;
	GameObject tachoNadel;
	GameObject tankNadel;
	GameObject drehzahlmesserNadel;
	GameObject temperaturNadel;
	/// <summary>
	/// Ceiling for motorTemperatur and the full-scale value of the temperature needle.
	/// </summary>
	float motorTemperaturMax = 100;

	/// <summary>
	/// Every path must exist under this vehicle: Find returns null for a missing child, and the
	/// .gameObject access then throws.
	/// </summary>
	public override void Awake() {
		base.Awake();
		cockpit = transform.Find("body_main/cockpit").gameObject;
		cockpit_shadow_cast = transform.Find("body_main/cockpit/cockpit_shadow_cast").gameObject;
		cockpit_lenkrad = transform.Find("body_main/cockpit/lenkrad").gameObject;
		cockpit_motorhaube = transform.Find("body_main/cockpit/motorhaube").gameObject;

		body_main = transform.Find("body_main").gameObject;

		reifen_vorne_links = transform.Find("wheel_front_left/tire_front_left").gameObject;
		reifen_vorne_rechts = transform.Find("wheel_front_right/tire_front_right").gameObject;
		reifen_hinten_links = transform.Find("wheel_back_left/tire_back_left").gameObject;
		reifen_hinten_rechts = transform.Find("wheel_back_right/tire_back_right").gameObject;

		position_kofferraum = transform.Find("position_kofferraum").gameObject;
		tachoNadel = transform.Find("body_main/cockpit/tacho/nadel").gameObject;
		tankNadel = transform.Find("body_main/cockpit/tankanzeige/nadel").gameObject;
		drehzahlmesserNadel = transform.Find("body_main/cockpit/drehzahlmesser/nadel").gameObject;
		temperaturNadel = transform.Find("body_main/cockpit/temperaturanzeige/nadel").gameObject;
		vehicleSetInsideView(false);

	}

	/// <summary>
	/// Inside view turns on only the cockpit renderers and deactivates the tyres; outside view does
	/// the reverse, so body and cockpit renderers are never on together after this call.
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
		// The cockpit hierarchy is activated before the view switch so the renderers being enabled
		// belong to active objects.
		cockpit.SetActiveRecursively(true);
		vehicleSetInsideView(true);
		hudDisplay.tachoActive = true;
		hudDisplay.tankanzeigeActive = true;
	}

	public override bool exit_vehicle() {
		// Cleanup runs only if the base accepts the exit; on false the cockpit view stays and
		// false is passed on.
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
		// This clamp writes back into currentSpeed, so the shared speed itself is capped, not just
		// the needle.
		if(currentSpeed >= max_Speed) { 
			currentSpeed = max_Speed;
		}
		// The needle goes from -110 degrees at standstill toward 0 at max_Speed; Abs makes
		// negative speeds deflect it the same way.
		float angle = (-220 + 220/max_Speed * Mathf.Abs(currentSpeed)) * 0.5f;
		tachoNadel.transform.localEulerAngles = new Vector3(0, 0, angle);

		// The fuel needle sits at 131 degrees when empty and near 31 at fahrzeug_tankstand_max.
		angle = 131 - (100/fahrzeug_tankstand_max) * fahrzeug_tankstand;
		tankNadel.transform.localEulerAngles = new Vector3(0, 0, angle);

		// The rev needle is driven by speed as well, from -96 toward -6.
		angle = (-96 + 90/max_Speed * Mathf.Abs(currentSpeed)) * 1.0f;
		drehzahlmesserNadel.transform.localEulerAngles = new Vector3(0, 0, angle);

		angle = (-148 + 74/motorTemperaturMax * motorTemperatur) * 1.0f;
		temperaturNadel.transform.localEulerAngles = new Vector3(0, 0, angle);
		// Temperature only rises here, at motorTempAdd per second, capped at the maximum. The rate
		// then decays by 0.2 per second, so a rate of 1 reaches zero after 5 seconds.
		motorTemperatur += Time.deltaTime * motorTempAdd;
		if(motorTemperatur >= motorTemperaturMax) {
			motorTemperatur = motorTemperaturMax;
		}
		motorTempAdd -= Time.deltaTime * 0.2f;
		if(motorTempAdd < 0) {
			motorTempAdd = 0;
		}
	}

	public override void Update() {
		base.Update();
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN && GameGlobals.playerInteractionEnabled){
			if(Distance(player.transform.position, position_kofferraum.transform.position, 2f)) {
				// An open message box sends the press to the hint branch. With empty hands the
				// player takes the extinguisher carrying slot 0's fill level; holding one stores
				// its level back into slot 0.
				if(Input.GetKeyDown(KeyCode.F) == true && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey) {
					if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) {
						hudArmsObjects.putObjectsBackPlaySound();
						GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.FEUERLOESCHER;
						hudDisplay.loeschmittelanzeigeActive = true;
						GameGlobals.feuerloescherFuellstandHolding = GameGlobals.feuerloescherFuellstand[0];
					} else {
						if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.FEUERLOESCHER) {
							hudArmsObjects.putObjectsBackPlaySound();
							GameGlobals.feuerloescherFuellstand[0] = GameGlobals.feuerloescherFuellstandHolding;
						}
					}
				} else {
					hudDisplay.interactionFeuerloescher = true;
				}
			}
		}
		
		
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN) {
			tachoDisplay();
		}
	}
}
