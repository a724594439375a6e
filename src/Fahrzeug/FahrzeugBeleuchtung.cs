/*
 * Drives the lights and siren of one vehicle object each frame from a set of public request flags.
 * Awake finds child renderers, lights and sound anchors by fixed hierarchy paths, and for each
 * Fahrzeugtyp picks which material slots stand for which lamp. Update advances two free-running
 * blink clocks and turns the request flags plus the clocks into per-lamp status. It then paints
 * each material slot white when lit or 0.3 grey when dark, and switches the matching Light
 * components. Failure flags can hold a lamp dark although it is requested, and the siren is a
 * cloned sound object that lives only while it is requested.
 */
using UnityEngine;

/// <summary>
/// Other code steers this component by setting the public Active, ausfall and dirt fields; nothing
/// in this class reads input.
/// </summary>
public class FahrzeugBeleuchtung : MonoBehaviour {

	/// <summary>
	/// Must be set before Awake runs, because Awake reads it once to choose child paths, the siren
	/// clip and the material table; changing it later leaves those choices in place.
	/// </summary>
	public Fahrzeugtyp fahrzeugtyp;
	/// <summary>
	/// Only affects headlight shadows: Hard for the player's vehicle, None for all others.
	/// </summary>
	public bool playerVehicle;
	
	/// <summary>
	/// Request flags, read fresh in every Update; blinker and warning requests are gated by the
	/// blink clock, while the others drive their lamps directly.
	/// </summary>
	public bool scheinwerferActive;
	public bool bremslichterActive;
	public bool blinkerLinksActive;
	public bool blinkerRechtsActive;
	public bool warnblinklichtActive;
	public bool blaulichtActive;
	public bool rueckfahrscheinwerferActive;
	public bool martinshornActive;
	
	/// <summary>
	/// Read directly in Update to light the roof lamp material; it has no status field and no
	/// failure flag.
	/// </summary>
	public bool dachscheinwerferActive;

	/// <summary>
	/// Dirt level per headlight that dims its spotlight and, averaged with the other side, the
	/// light cones; 0 gives full output, 1 leaves intensity 0 and range 20.
	/// </summary>
	public float frontLightLeftDirtStatus;
	public float frontLightRightDirtStatus;

	/// <summary>
	/// Each has flag decides both whether Awake looks up the matching child object and whether
	/// Update touches it, so it must agree with the model hierarchy; true with the child missing
	/// makes Awake throw, because Transform.Find returns null.
	/// </summary>
	public bool hasScheinwerfer = true;
	public bool hasRueckfahrscheinwerfer = true;
	public bool hasBlaulicht = true;
	public bool hasMartinshorn = true;
	public bool hasLightcones = true;

	/// <summary>
	/// Failure flags hold a lamp or the siren off even while it is requested; Awake clears them at
	/// start.
	/// </summary>
	public bool ausfallBlinkerLinks;
	public bool ausfallBlinkerRechts;
	public bool ausfallBremslicht;
	public bool ausfallRueckfahrscheinwerfer;
	public bool ausfallBlaulicht;
	public bool ausfallMartinshorn;
	
	//Materialien
	private int mat_frontscheinwerfer;
	/// <summary>
	/// Like mat_frontscheinwerfer above, each mat_ field is an index into a renderer's materials
	/// array, chosen per vehicle type in Awake; -1 means the model has no such lamp and Update
	/// skips it.
	/// </summary>
	private int mat_rueckleuchten;
	private int mat_bremslicht;
	private int mat_dachscheinwerfer;
	private int mat_blinkerLinks;
	private int mat_blinkerRechts;
	private int mat_blaulichtLinks;
	private int mat_blaulichtRechts;
	private int mat_rueckfahrscheinwerfer;
	private int mat_rundumleuchte;
	//Drehleiter und Turbolöscher 2
	private int mat_blinkerLinks2;
	/// <summary>
	/// Extra blinker slots, set only for DREHLEITER, TURBOLOESCHER and WECHSELLADER and read only
	/// in those types' branches, on secondBody, thirdBody or fourthBody.
	/// </summary>
	private int mat_blinkerRechts2;
	private int mat_blinkerLinks3;
	private int mat_blinkerRechts3;
	//Wechselladerfahrzeug
	private int mat_blaulichtLinks2;
	/// <summary>
	/// Blue-light slots on the WECHSELLADER container renderer.
	/// </summary>
	private int mat_blaulichtRechts2;
	
	//Zustände
	private bool statusScheinwerfer;
	/// <summary>
	/// Per-frame lamp states computed at the top of Update; each holds whether the lamp is on right
	/// now, not whether it is requested.
	/// </summary>
	private bool statusBremslichter;
	private bool statusBlinkerLinks;
	private bool statusBlinkerRechts;
	private bool statusBlaulichtLinks;
	private bool statusBlaulichtRechts;
	private bool statusRueckfahrscheinwerfer;
	
	//Renderer
	private Renderer bodyMain;
	/// <summary>
	/// Found in Awake only for DREHLEITER, TURBOLOESCHER and WECHSELLADER; for every other type
	/// they stay null, and Update dereferences them only inside those types' branches.
	/// </summary>
	private Renderer secondBody;
	private Renderer thirdBody;
	private Renderer fourthBody;
	
	//Blinkertakt und Blaulichttakt
	private float blinkTaktBlaulicht;
	/// <summary>
	/// Phase accumulators that count up to 1 and then wrap; Awake seeds both at random so several
	/// vehicles do not flash in step.
	/// </summary>
	private float blinkTaktBlinker;
	/// <summary>
	/// Public, so it can be read elsewhere; it flips each time the blinker clock wraps.
	/// </summary>
	public bool blinkTaktStatusBlinker;
	private bool blinkTaktStatusBlaulichtLinks;
	private bool blinkTaktStatusBlaulichtRechts;
	/// <summary>
	/// Counts blue-light steps from 0 to 7; the first half of the cycle belongs to the left lamp,
	/// the second half to the right.
	/// </summary>
	private int blinkTaktBlaulichtCount;
	
	//SoundObjekte
	private GameObject DynamicSoundEffects;
	/// <summary>
	/// Child transform that the siren clone is parented to.
	/// </summary>
	private GameObject soundPosMartinshorn;
	/// <summary>
	/// Template object under DynamicSoundEffects; it is cloned and is never played itself.
	/// </summary>
	private GameObject sfxMartinshorn;
	/// <summary>
	/// The live siren clone, or null while the siren is off; this null check keeps Update from
	/// cloning a new one every frame.
	/// </summary>
	private GameObject soundMartinshorn;

	//Lichter
	private Light spotlightScheinwerferLinks;
	/// <summary>
	/// Spotlights are assigned only when the matching has flag is true.
	/// </summary>
	private Light spotlightScheinwerferRechts;
	private Light spotlightRueckfahrscheinwerferLinks;
	private Light spotlightRueckfahrscheinwerferRechts;
	private Light blaulichtLinks1;
	private Light blaulichtRechts1;

	/// <summary>
	/// Light-cone mesh under body_main; Awake hides it, and Update shows it only while the
	/// headlights are on.
	/// </summary>
	private GameObject lightconesFront;
	
	/// <summary>
	/// Chooses the material table in Awake and the type-specific branches in Update; a value
	/// without its own case, such as DEKO_PKW, gets -1 for every main slot and so lights no
	/// materials.
	/// </summary>
	public enum Fahrzeugtyp {
		DEKO_PKW,
		ELF,
		EINSATZMESSFAHRZEUG,
		NAW,
		RTW,
		TLF_NORMAL,
		TLF_DACHWERFER,
		TLF_FRONTWERFER,
		DREHLEITER,
		TURBOLOESCHER,
		WECHSELLADER,
		PANTHER,
		POLIZEI_PKW,
		POLIZEI_TRANSPORTER,
		CASTOR_ZUGMASCHINE,
		CASTOR_AUFLIEGER
	}
	
	/// <summary>
	/// Switches every request and derived status off, but leaves failure flags, dirt values, blink
	/// phases and a running siren clone alone; the clone is destroyed on the next Update because
	/// martinshornActive is then false. Unity also calls a method named Reset in the editor when
	/// the component is added or reset.
	/// </summary>
	public void Reset() {
		scheinwerferActive = false;;
		bremslichterActive = false;;
		blinkerLinksActive = false;;
		blinkerRechtsActive = false;;
		warnblinklichtActive = false;;
		blaulichtActive = false;;
		rueckfahrscheinwerferActive = false;;
		martinshornActive = false;;
		dachscheinwerferActive = false;

		statusScheinwerfer = false;
		statusBremslichter = false;
		statusBlinkerLinks = false;
		statusBlinkerRechts = false;
		statusBlaulichtLinks = false;
		statusBlaulichtRechts = false;
		statusRueckfahrscheinwerfer = false;
	}
	
	/// <summary>
	/// Does every lookup once, so the child hierarchy must already exist; Transform.Find with a
	/// slash-separated string walks down nested children.
	/// </summary>
	void Awake () {
		bodyMain = transform.Find("body_main").gameObject.GetComponent<Renderer>();
		// Found by scene-wide name; the siren branch below needs it, so hasMartinshorn requires an
		// object with this name in the scene.
		DynamicSoundEffects = GameObject.Find("DynamicSoundEffects");
		
		// Random start phase: for example, 0.6 means the first blinker flip comes after (1 - 0.6)
		// / 3, about 0.13 s.
		blinkTaktBlaulicht = Random.Range(0.0f, 1.0f);
		blinkTaktBlinker = Random.Range(0.0f, 1.0f);
		
		// Ladder vehicles carry lamps on the ladder and on both outrigger parts, so three extra
		// renderers are looked up.
		if (fahrzeugtyp == Fahrzeugtyp.DREHLEITER) {
			secondBody = transform.Find("body_main/aufbau_main/leiter_part1").gameObject.GetComponent<Renderer>();
			thirdBody = transform.Find("body_main/standbeine_links_part1").gameObject.GetComponent<Renderer>();
			fourthBody = transform.Find("body_main/standbeine_rechts_part1").gameObject.GetComponent<Renderer>();
		}
		
		if (fahrzeugtyp == Fahrzeugtyp.TURBOLOESCHER) {
			secondBody = transform.Find("body_main/fuss/werfer_kasten").gameObject.GetComponent<Renderer>();
			thirdBody = transform.Find("body_main/kleinteile1").gameObject.GetComponent<Renderer>();
			fourthBody = transform.Find("body_main/kleinteile2").gameObject.GetComponent<Renderer>();
		}
		
		if (fahrzeugtyp == Fahrzeugtyp.WECHSELLADER) {
			secondBody = transform.Find("body_main/hubarm_animation/master_null/hubarm:hubarm_part1/hubarm:hubarm_part2/hubarm:hubarm_part3/hubarm:hubarm_part4/container_null/container").gameObject.GetComponent<Renderer>();
		}
		
		if (hasScheinwerfer) {
			spotlightScheinwerferLinks = transform.Find("frontscheinwerfer_links").gameObject.GetComponent<Light>();
			spotlightScheinwerferRechts = transform.Find("frontscheinwerfer_rechts").gameObject.GetComponent<Light>();
		}
		
		if (hasRueckfahrscheinwerfer) {
			spotlightRueckfahrscheinwerferLinks = transform.Find("rueckfahrscheinwerfer_links").gameObject.GetComponent<Light>();;
			spotlightRueckfahrscheinwerferRechts = transform.Find("rueckfahrscheinwerfer_rechts").gameObject.GetComponent<Light>();;
		}
		
		if (hasMartinshorn) {
			soundPosMartinshorn = transform.Find("soundPosMartinshorn").gameObject;
			// These four types get the small siren clip and all others the large one; the single |
			// evaluates every comparison but gives the same result as ||.
			if (fahrzeugtyp == Fahrzeugtyp.ELF | fahrzeugtyp == Fahrzeugtyp.NAW | fahrzeugtyp == Fahrzeugtyp.RTW | fahrzeugtyp == Fahrzeugtyp.EINSATZMESSFAHRZEUG) {
				sfxMartinshorn = DynamicSoundEffects.transform.Find("sfx_martinshornKlein").gameObject;
			}
			else {
				sfxMartinshorn = DynamicSoundEffects.transform.Find("sfx_martinshornGross").gameObject;
			}
		}
		
		if (hasBlaulicht) {
			blaulichtLinks1 = transform.Find("blaulicht_links").gameObject.GetComponent<Light>();
			blaulichtRechts1 = transform.Find("blaulicht_rechts").gameObject.GetComponent<Light>();;
		}

		if (hasLightcones)
		{
			lightconesFront = gameObject.transform.Find("body_main/lightconesFront").gameObject;
			// Hidden at start so the cones do not show before the first Update decides.
			lightconesFront.SetActive(false);
		}
		
		//Materialien Fahrzeugdefinieren
		switch(fahrzeugtyp) {
		// Indices are slots on bodyMain unless a type-specific branch in Update reads them from
		// another renderer.
		case Fahrzeugtyp.ELF: {
			mat_frontscheinwerfer = 13;
			mat_rueckleuchten = 8;
			mat_bremslicht = 11;
			mat_dachscheinwerfer = -1;
			mat_blinkerLinks = 9;
			mat_blinkerRechts = 10;
			mat_blaulichtLinks = 5;
			mat_blaulichtRechts = 4;
			mat_rueckfahrscheinwerfer = 12;
			mat_rundumleuchte = -1;
			break;
		}
		case Fahrzeugtyp.EINSATZMESSFAHRZEUG: {
			mat_frontscheinwerfer = 14;
			mat_rueckleuchten = 16;
			mat_bremslicht = 18;
			mat_dachscheinwerfer = 9;
			mat_blinkerLinks = 13;
			mat_blinkerRechts = 12;
			mat_blaulichtLinks = 7;
			mat_blaulichtRechts = 8;
			mat_rueckfahrscheinwerfer = 17;
			mat_rundumleuchte = 10;
			break;
		}
		case Fahrzeugtyp.NAW: {
			mat_frontscheinwerfer = 9;
			mat_rueckleuchten = 14;
			mat_bremslicht = 12;
			mat_dachscheinwerfer = -1;
			mat_blinkerLinks = 10;
			mat_blinkerRechts = 11;
			mat_blaulichtLinks = 6;
			mat_blaulichtRechts = 7;
			mat_rueckfahrscheinwerfer = 13;
			mat_rundumleuchte = -1;
			break;
		}
		case Fahrzeugtyp.RTW: {
			mat_frontscheinwerfer = 6;
			mat_rueckleuchten = 9;
			mat_bremslicht = 10;
			mat_dachscheinwerfer = 7;
			mat_blinkerLinks = 11;
			mat_blinkerRechts = 12;
			mat_blaulichtLinks = 4;
			mat_blaulichtRechts = 5;
			mat_rueckfahrscheinwerfer = -1;
			mat_rundumleuchte = 8;
			break;
		}
		case Fahrzeugtyp.TLF_NORMAL: {
			mat_frontscheinwerfer = 3;
			mat_rueckleuchten = 9;
			mat_bremslicht = 10;
			mat_dachscheinwerfer = 5;
			mat_blinkerLinks = 6;
			mat_blinkerRechts = 7;
			mat_blaulichtLinks = 2;
			mat_blaulichtRechts = 1;
			mat_rueckfahrscheinwerfer = 11;
			mat_rundumleuchte = -1;
			break;
		}
		case Fahrzeugtyp.TLF_DACHWERFER: {
			mat_frontscheinwerfer = 9;
			mat_rueckleuchten = 8;
			mat_bremslicht = 10;
			mat_dachscheinwerfer = 2;
			mat_blinkerLinks = 5;
			mat_blinkerRechts = 6;
			mat_blaulichtLinks = 4;
			mat_blaulichtRechts = 3;
			mat_rueckfahrscheinwerfer = 11;
			mat_rundumleuchte = -1;
			break;
		}
		case Fahrzeugtyp.TLF_FRONTWERFER: {
			mat_frontscheinwerfer = 3;
			mat_rueckleuchten = 6;
			mat_bremslicht = 9;
			mat_dachscheinwerfer = 11;
			mat_blinkerLinks = 5;
			mat_blinkerRechts = 4;
			mat_blaulichtLinks = 7;
			mat_blaulichtRechts = 8;
			mat_rueckfahrscheinwerfer = 10;
			mat_rundumleuchte = -1;
			break;
		}
		case Fahrzeugtyp.DREHLEITER: {
			mat_frontscheinwerfer = 2;
			mat_rueckleuchten = 11;
			mat_bremslicht = 12;
			mat_dachscheinwerfer = -1;
			mat_blinkerLinks = 4;
			mat_blinkerRechts = 5;
			mat_blaulichtLinks = 9;
			mat_blaulichtRechts = 8;
			mat_rueckfahrscheinwerfer = 10;
			// For DREHLEITER this slot is read on secondBody, the ladder renderer, not on
			// bodyMain.
			mat_rundumleuchte = 2;
			//Drehleiter und Turbolöscher
			mat_blinkerLinks2 = 3;
			mat_blinkerRechts2 = 4;
			mat_blinkerLinks3 = 2;
			mat_blinkerRechts3 = 2;
			
			break;
		}
		case Fahrzeugtyp.TURBOLOESCHER: {
			mat_frontscheinwerfer = 2;
			mat_rueckleuchten = 10;
			mat_bremslicht = 9;
			mat_dachscheinwerfer = -1;
			mat_blinkerLinks = 7;
			mat_blinkerRechts = 8;
			// For TURBOLOESCHER both blue-light slots are read on thirdBody, and the
			// reversing-light slot on secondBody.
			mat_blaulichtLinks = 3;
			mat_blaulichtRechts = 2;
			mat_rueckfahrscheinwerfer = 5;
			mat_rundumleuchte = -1;
			//Drehleiter und Turbolöscher
			mat_blinkerLinks2 = 4;
			mat_blinkerRechts2 = 6;
			mat_blinkerLinks3 = 2;
			mat_blinkerRechts3 = 3;
			
			break;
		}
		case Fahrzeugtyp.WECHSELLADER: {
			mat_frontscheinwerfer = 4;
			mat_rueckleuchten = 11;
			mat_bremslicht = 12;
			mat_dachscheinwerfer = -1;
			mat_blinkerLinks = 5;
			mat_blinkerRechts = 6;
			mat_blaulichtLinks = 9;
			mat_blaulichtRechts = 7;
			mat_rueckfahrscheinwerfer = 10;
			mat_rundumleuchte = -1;
			//Wechselladerfahrzeug
			mat_blinkerLinks2 = 2;
			mat_blinkerRechts2 = 3;
			// Container blue lights, read on secondBody.
			mat_blaulichtLinks2 = 5;
			mat_blaulichtRechts2 = 6;
			break;
		}
		case Fahrzeugtyp.PANTHER: {
			mat_frontscheinwerfer = 15;
			mat_rueckleuchten = 12;
			mat_bremslicht = 11;
			mat_dachscheinwerfer = 10;
			mat_blinkerLinks = 4;
			mat_blinkerRechts = 3;
			mat_blaulichtLinks = 7;
			mat_blaulichtRechts = 6;
			mat_rueckfahrscheinwerfer = 14;
			mat_rundumleuchte = 5;
			break;
		}
		case Fahrzeugtyp.POLIZEI_PKW: {
			// Police types map only their blue lights, so Update skips every other lamp material.
			mat_frontscheinwerfer = -1;
			mat_rueckleuchten = -1;
			mat_bremslicht = -1;
			mat_dachscheinwerfer = -1;
			mat_blinkerLinks = -1;
			mat_blinkerRechts = -1;
			mat_blaulichtLinks = 4;
			mat_blaulichtRechts = 5;
			mat_rueckfahrscheinwerfer = -1;
			mat_rundumleuchte = -1;
			break;
		}
		case Fahrzeugtyp.POLIZEI_TRANSPORTER: {
			mat_frontscheinwerfer = -1;
			mat_rueckleuchten = -1;
			mat_bremslicht = -1;
			mat_dachscheinwerfer = -1;
			mat_blinkerLinks = -1;
			mat_blinkerRechts = -1;
			mat_blaulichtLinks = 11;
			mat_blaulichtRechts = 12;
			mat_rueckfahrscheinwerfer = -1;
			mat_rundumleuchte = -1;
			break;
		}
		case Fahrzeugtyp.CASTOR_ZUGMASCHINE: {
			mat_frontscheinwerfer = 7;
			mat_rueckleuchten = 10;
			mat_bremslicht = 9;
			mat_dachscheinwerfer = -1;
			mat_blinkerLinks = 5;
			mat_blinkerRechts = 6;
			mat_blaulichtLinks = -1;
			mat_blaulichtRechts = -1;
			mat_rueckfahrscheinwerfer = 8;
			mat_rundumleuchte = -1;
			break;
		}
		case Fahrzeugtyp.CASTOR_AUFLIEGER: {
			// No material is mapped for this type, so only the lights, cones and siren governed by
			// the has flags can act.
			mat_frontscheinwerfer = -1;
			mat_rueckleuchten = -1;
			mat_bremslicht = -1;
			mat_dachscheinwerfer = -1;
			mat_blinkerLinks = -1;
			mat_blinkerRechts = -1;
			mat_blaulichtLinks = -1;
			mat_blaulichtRechts = -1;
			mat_rueckfahrscheinwerfer = -1;
			mat_rundumleuchte = -1;
			break;
		}

		default: {
			mat_frontscheinwerfer = -1;
			mat_rueckleuchten = -1;
			mat_bremslicht = -1;
			mat_dachscheinwerfer = -1;
			mat_blinkerLinks = -1;
			mat_blinkerRechts = -1;
			mat_blaulichtLinks = -1;
			mat_blaulichtRechts = -1;
			mat_rueckfahrscheinwerfer = -1;
			mat_rundumleuchte = -1;
			break;
		}
		}
		
		// Cleared before Reset, so the vehicle starts with every lamp working whatever the
		// inspector held.
		ausfallBlinkerLinks = false;
		ausfallBlinkerRechts = false;
		ausfallBremslicht = false;
		ausfallRueckfahrscheinwerfer = false;
		ausfallBlaulicht = false;
		ausfallMartinshorn = false;
		
		// Runs last, so every request and status starts off.
		Reset();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		//Blinker Takt
		blinkTaktBlinker += Time.deltaTime * 3;
		// Blinker clock: at 3 units per second it wraps about every 1/3 s, about 1.5 on/off cycles
		// per second; on each wrap it restarts at 0 and drops any overshoot.
		if (blinkTaktBlinker >= 1) {
			blinkTaktBlinker = 0;
			if (blinkTaktStatusBlinker) {
				blinkTaktStatusBlinker = false;
			}
			else {
				blinkTaktStatusBlinker = true;
			}
		}
		
		//Blaulicht Takt
		blinkTaktBlaulicht += Time.deltaTime * 15.0f;
		// Blue-light clock: 15 steps per second, about 67 ms each. The count is raised before it
		// is tested, so after a wrap the eight steps run 0 off, 1 left on, 2 off, 3 left on, 4
		// off, 5 right on, 6 off, 7 right on: the left lamp double-flashes, then the right.
		if (blinkTaktBlaulicht >= 1) {
			blinkTaktBlaulicht = 0f;
			blinkTaktBlaulichtCount += 1;
			if (blinkTaktBlaulichtCount >= 8) {
				blinkTaktBlaulichtCount = 0;
			}
			if (blinkTaktBlaulichtCount < 4) {
				if ((blinkTaktBlaulichtCount & 1) == 0) {
					blinkTaktStatusBlaulichtLinks = false;
				}
				else {
					blinkTaktStatusBlaulichtLinks = true;
				}
				blinkTaktStatusBlaulichtRechts = false;
			}
			else {
				if ((blinkTaktBlaulichtCount & 1) == 0) {
					blinkTaktStatusBlaulichtRechts = false;
				}
				else {
					blinkTaktStatusBlaulichtRechts = true;
				}
				blinkTaktStatusBlaulichtLinks = false;
			}
		}
		
		//Status neu bestimmen
		statusScheinwerfer = scheinwerferActive;
		// Headlights, brakes and reversing lights follow their requests directly; failure flags
		// are applied later, when the materials are painted.
		statusBremslichter = bremslichterActive;
		statusRueckfahrscheinwerfer = rueckfahrscheinwerferActive;
		
		// A warning-light request drives both sides from the same blinker phase, so they flash
		// together; a left request alone lights only this side.
		if (blinkerLinksActive | warnblinklichtActive) {
			if (blinkTaktStatusBlinker == true) {
				statusBlinkerLinks = true;
			}
			else {
				statusBlinkerLinks = false;
			}
		}
		else {
			statusBlinkerLinks = false;
		}
		
		if (blinkerRechtsActive | warnblinklichtActive) {
			if (blinkTaktStatusBlinker == true) {
				statusBlinkerRechts = true;
			}
			else {
				statusBlinkerRechts = false;
			}
		}
		else {
			statusBlinkerRechts = false;
		}
		
		// Both blue-light statuses are off while blaulichtActive is false, whatever the clock
		// says.
		if (blaulichtActive) {
			if (blinkTaktStatusBlaulichtLinks == true) {
				statusBlaulichtLinks = true;
			}
			else {
				statusBlaulichtLinks = false;
			}
		}
		else {
			statusBlaulichtLinks = false;
		}
		
		if (blaulichtActive) {
			if (blinkTaktStatusBlaulichtRechts == true) {
				statusBlaulichtRechts = true;
			}
			else {
				statusBlaulichtRechts = false;
			}
		}
		else {
			statusBlaulichtRechts = false;
		}
		
		//Materialstatus aktualisieren
		if (statusScheinwerfer == true) {
			if (mat_frontscheinwerfer != -1) {
				bodyMain.materials[mat_frontscheinwerfer].color = new Color(1, 1, 1, 1);
			}
			if (mat_rueckleuchten != -1) {
				bodyMain.materials[mat_rueckleuchten].color = new Color(1, 1, 1, 1);
			}
			if (hasScheinwerfer) {
				spotlightScheinwerferLinks.enabled = true;
				// Dirt scales the output: dirt 0 gives intensity 1.5 and range 120, dirt 0.5 gives
				// 0.75 and 70, and dirt 1 gives intensity 0 and range 20.
				spotlightScheinwerferLinks.intensity = (1.0f - frontLightLeftDirtStatus) * 1.5f;
				spotlightScheinwerferLinks .range = (1.0f -frontLightLeftDirtStatus) * 100.0f + 20.0f;
				spotlightScheinwerferLinks.spotAngle =  40.0f;
				
				// Only the player's headlights cast hard shadows.
				if ( playerVehicle ) {
					spotlightScheinwerferLinks.shadows = LightShadows.Hard;
				}
				else {
					spotlightScheinwerferLinks.shadows = LightShadows.None;
				}
				
				
				spotlightScheinwerferRechts.enabled = true;
				spotlightScheinwerferRechts.intensity = (1.0f - frontLightRightDirtStatus) * 1.5f;
				spotlightScheinwerferRechts .range = (1.0f -frontLightRightDirtStatus) * 100.0f + 20.0f;
				spotlightScheinwerferRechts.spotAngle =  40.0f;
				
				if ( playerVehicle ) {
					spotlightScheinwerferRechts.shadows = LightShadows.Hard;
				}
				else {
					spotlightScheinwerferRechts.shadows = LightShadows.None;
				}
			}
			
			if (hasLightcones) 
			{
				lightconesFront.SetActive(true);
				
				// The cones use the mean of both dirt values: left 0.2 and right 0.4 give 0.3, so
				// the tint is (1 - 0.3) * 0.19 = 0.133 per channel, with alpha 0.043.
				float frontDirt = (frontLightRightDirtStatus + frontLightLeftDirtStatus) / 2.0f;
				float invFront = (1.0f - frontDirt) * 0.19f;
				
				lightconesFront.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(invFront, invFront, invFront, 0.043f));
				
			}
			
			
		}
		else {
			if (mat_frontscheinwerfer != -1) {
				bodyMain.materials[mat_frontscheinwerfer].color = new Color(0.3f, 0.3f, 0.3f, 1);
			}
			if (mat_rueckleuchten != -1) {
				bodyMain.materials[mat_rueckleuchten].color = new Color(0.3f, 0.3f, 0.3f, 1);
			}
			if (hasScheinwerfer) {
				spotlightScheinwerferLinks.enabled = false;
				spotlightScheinwerferRechts.enabled = false;
			}
			
			if (hasLightcones) 
			{
				lightconesFront.SetActive(false);				
			}
		}
		
		// The brake light is lit only if it is requested and not failed; a failed brake light
		// shows grey.
		if (mat_bremslicht != -1) {
			if (statusBremslichter == true && ausfallBremslicht == false) {
				bodyMain.materials[mat_bremslicht].color = new Color(1, 1, 1, 1);
			}
			else {
				bodyMain.materials[mat_bremslicht].color = new Color(0.3f, 0.3f, 0.3f, 1);
			}
		}
		
		if (mat_blinkerLinks != -1) {
			if (statusBlinkerLinks == true && ausfallBlinkerLinks == false) {
				bodyMain.materials[mat_blinkerLinks].color = new Color(1, 1, 1, 1);
			}
			else {
				bodyMain.materials[mat_blinkerLinks].color = new Color(0.3f, 0.3f, 0.3f, 1);
			}
		}
		
		if (mat_blinkerRechts != -1) {
			if (statusBlinkerRechts == true && ausfallBlinkerRechts == false) {
				bodyMain.materials[mat_blinkerRechts].color = new Color(1, 1, 1, 1);
			}
			else {
				bodyMain.materials[mat_blinkerRechts].color = new Color(0.3f, 0.3f, 0.3f, 1);
			}
		}
		
		
		// The turbo extinguisher keeps its blue-light slots on thirdBody; every other type keeps
		// them on bodyMain.
		if (mat_blaulichtLinks != -1) {
			if (fahrzeugtyp == Fahrzeugtyp.TURBOLOESCHER) {
				if (statusBlaulichtLinks == true && ausfallBlaulicht == false) {
					thirdBody.materials[mat_blaulichtLinks].color = new Color(1, 1, 1, 1);
				}
				else {
					thirdBody.materials[mat_blaulichtLinks].color = new Color(0.3f, 0.3f, 0.3f, 1);
				}
			}
			else {
				if (statusBlaulichtLinks == true && ausfallBlaulicht == false) {
					bodyMain.materials[mat_blaulichtLinks].color = new Color(1, 1, 1, 1);
				}
				else {
					bodyMain.materials[mat_blaulichtLinks].color = new Color(0.3f, 0.3f, 0.3f, 1);
				}
			}
		}
		
		if (blaulichtRechts1 != null) {
			if (statusBlaulichtLinks == true && ausfallBlaulicht == false) {
				blaulichtRechts1.enabled = true;
			}
			else {
				blaulichtRechts1.enabled = false;
			}
		}

		if (mat_blaulichtRechts != -1) {
			
			if (fahrzeugtyp == Fahrzeugtyp.TURBOLOESCHER) {
				if (statusBlaulichtRechts == true && ausfallBlaulicht == false) {
					thirdBody.materials[mat_blaulichtRechts].color = new Color(1, 1, 1, 1);
				}
				else {
					thirdBody.materials[mat_blaulichtRechts].color = new Color(0.3f, 0.3f, 0.3f, 1);
				}
			}
			else {
				if (statusBlaulichtRechts == true && ausfallBlaulicht == false) {
					bodyMain.materials[mat_blaulichtRechts].color = new Color(1, 1, 1, 1);
				}
				else {
					bodyMain.materials[mat_blaulichtRechts].color = new Color(0.3f, 0.3f, 0.3f, 1);
				}
				
			}
		}
		
		
		if (blaulichtLinks1 != null) {
			if (statusBlaulichtRechts == true && ausfallBlaulicht == false) {
				blaulichtLinks1.enabled = true;
			}
			else {
				blaulichtLinks1.enabled = false;
			}
		}
		
		// For the turbo extinguisher the reversing-light slot is on secondBody. Both reversing
		// spotlights get range 40 each time they are switched on.
		if (statusRueckfahrscheinwerfer == true && ausfallRueckfahrscheinwerfer == false) {
			if (fahrzeugtyp == Fahrzeugtyp.TURBOLOESCHER) {
				if (mat_rueckfahrscheinwerfer != -1) {
					secondBody.materials[mat_rueckfahrscheinwerfer].color = new Color(1, 1, 1, 1);
				}
			}
			else {
				if (mat_rueckfahrscheinwerfer != -1) {
					bodyMain.materials[mat_rueckfahrscheinwerfer].color = new Color(1, 1, 1, 1);
				}
			}
			if (hasRueckfahrscheinwerfer) {
				spotlightRueckfahrscheinwerferLinks.enabled = true;
				spotlightRueckfahrscheinwerferLinks.range = 40;
				spotlightRueckfahrscheinwerferRechts.enabled = true;
				spotlightRueckfahrscheinwerferRechts.range = 40;
			}
		}
		else {
			if (fahrzeugtyp == Fahrzeugtyp.TURBOLOESCHER) {
				if (mat_rueckfahrscheinwerfer != -1) {
					secondBody.materials[mat_rueckfahrscheinwerfer].color = new Color(0.3f, 0.3f, 0.3f, 1);
				}
			}
			else {
				if (mat_rueckfahrscheinwerfer != -1) {
					bodyMain.materials[mat_rueckfahrscheinwerfer].color = new Color(0.3f, 0.3f, 0.3f, 1);
				}
			}
			if (hasRueckfahrscheinwerfer) {
				spotlightRueckfahrscheinwerferLinks.enabled = false;
				spotlightRueckfahrscheinwerferRechts.enabled = false;
			}
		}

		// The beacon slot follows the left blue-light status on RTW (on bodyMain) and on
		// DREHLEITER (on secondBody); other types with a beacon slot use the final branch.
		if (mat_rundumleuchte != -1) {
			if (fahrzeugtyp == Fahrzeugtyp.RTW) {
				if (statusBlaulichtLinks == true) {
					bodyMain.materials[mat_rundumleuchte].color = new Color(1, 1, 1, 1);
				}
				else {
					bodyMain.materials[mat_rundumleuchte].color = new Color(0.3f, 0.3f, 0.3f, 1);
				}
			}
			else if (fahrzeugtyp == Fahrzeugtyp.DREHLEITER) {
				if (statusBlaulichtLinks == true) {
					secondBody.materials[mat_rundumleuchte].color = new Color(1, 1, 1, 1);
				}
				else {
					secondBody.materials[mat_rundumleuchte].color = new Color(0.3f, 0.3f, 0.3f, 1);
				}
			}
			else {
				if (statusBlinkerRechts == false && warnblinklichtActive == true) {
					bodyMain.materials[mat_rundumleuchte].color = new Color(1, 1, 1, 1);
				}
				else {
					bodyMain.materials[mat_rundumleuchte].color = new Color(0.3f, 0.3f, 0.3f, 1);
				}
			}
		}
		
		// The roof spotlight material follows its request directly, with no blink clock and no
		// failure flag.
		if (mat_dachscheinwerfer != -1) {
			if (dachscheinwerferActive == true) {
				bodyMain.materials[mat_dachscheinwerfer].color = new Color(1, 1, 1, 1);
			}
			else {
				bodyMain.materials[mat_dachscheinwerfer].color = new Color(0.3f, 0.3f, 0.3f, 1);
			}
		}
		
		// Ladder extra blinkers: left on secondBody and the left outrigger, right on secondBody
		// and the right outrigger, following status alone.
		if (fahrzeugtyp == Fahrzeugtyp.DREHLEITER) {
			if (statusBlinkerLinks == true) {
				secondBody.materials[mat_blinkerLinks2].color = new Color(1, 1, 1, 1);
				thirdBody.materials[mat_blinkerLinks3].color = new Color(1, 1, 1, 1);
			}
			else {
				secondBody.materials[mat_blinkerLinks2].color = new Color(0.3f, 0.3f, 0.3f, 1);
				thirdBody.materials[mat_blinkerLinks3].color = new Color(0.3f, 0.3f, 0.3f, 1);
			}
			if (statusBlinkerRechts == true) {
				secondBody.materials[mat_blinkerRechts2].color = new Color(1, 1, 1, 1);
				fourthBody.materials[mat_blinkerRechts3].color = new Color(1, 1, 1, 1);
			}
			else {
				secondBody.materials[mat_blinkerRechts2].color = new Color(0.3f, 0.3f, 0.3f, 1);
				fourthBody.materials[mat_blinkerRechts3].color = new Color(0.3f, 0.3f, 0.3f, 1);
			}
		}
		
		// Turbo extinguisher extra blinkers are on secondBody and fourthBody.
		if (fahrzeugtyp == Fahrzeugtyp.TURBOLOESCHER) {
			if (statusBlinkerLinks == true) {
				secondBody.materials[mat_blinkerLinks2].color = new Color(1, 1, 1, 1);
				fourthBody.materials[mat_blinkerLinks3].color = new Color(1, 1, 1, 1);
			}
			else {
				secondBody.materials[mat_blinkerLinks2].color = new Color(0.3f, 0.3f, 0.3f, 1);
				fourthBody.materials[mat_blinkerLinks3].color = new Color(0.3f, 0.3f, 0.3f, 1);
			}
			if (statusBlinkerRechts == true) {
				secondBody.materials[mat_blinkerRechts2].color = new Color(1, 1, 1, 1);
				fourthBody.materials[mat_blinkerRechts3].color = new Color(1, 1, 1, 1);
			}
			else {
				secondBody.materials[mat_blinkerRechts2].color = new Color(0.3f, 0.3f, 0.3f, 1);
				fourthBody.materials[mat_blinkerRechts3].color = new Color(0.3f, 0.3f, 0.3f, 1);
			}
		}
		
		// The swap-body container lamps on secondBody mirror the blinker and blue-light statuses.
		if (fahrzeugtyp == Fahrzeugtyp.WECHSELLADER) {
			if (statusBlinkerLinks == true) {
				secondBody.materials[mat_blinkerLinks2].color = new Color(1, 1, 1, 1);
			}
			else {
				secondBody.materials[mat_blinkerLinks2].color = new Color(0.3f, 0.3f, 0.3f, 1);
			}
			if (statusBlinkerRechts == true) {
				secondBody.materials[mat_blinkerRechts2].color = new Color(1, 1, 1, 1);
			}
			else {
				secondBody.materials[mat_blinkerRechts2].color = new Color(0.3f, 0.3f, 0.3f, 1);
			}
			if (statusBlaulichtLinks == true) {
				secondBody.materials[mat_blaulichtLinks2].color = new Color(1, 1, 1, 1);
			}
			else {
				secondBody.materials[mat_blaulichtLinks2].color = new Color(0.3f, 0.3f, 0.3f, 1);
			}
			if (statusBlaulichtRechts == true) {
				secondBody.materials[mat_blaulichtRechts2].color = new Color(1, 1, 1, 1);
			}
			else {
				secondBody.materials[mat_blaulichtRechts2].color = new Color(0.3f, 0.3f, 0.3f, 1);
			}
		}
		
		//Martinshorn
		if (hasMartinshorn == true) {
			// The siren clone is created once when sound is wanted and destroyed when the request
			// ends or fails; setting the field to null right after Destroy lets the next request
			// clone a fresh one.
			if (martinshornActive == true && ausfallMartinshorn == false) {
				if (soundMartinshorn == null) {
					// Clones the shared template so each vehicle has its own sound object, then
					// attaches it at the siren anchor with zero local offset so it moves with the
					// vehicle.
					soundMartinshorn = (GameObject)Instantiate(sfxMartinshorn);
					soundMartinshorn.transform.parent = soundPosMartinshorn.transform;
					soundMartinshorn.transform.localPosition =  Vector3.zero;
					
					soundMartinshorn.SetActive(true);
				}
			}
			else {
				if (soundMartinshorn != null) {
					Destroy(soundMartinshorn);
					soundMartinshorn = null;
				}
			}
		}
		
	}
	

}
