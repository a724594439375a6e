/*
 * Runs a refuelling-safety mission. initMission picks a 707 or 757 stand at random and sets the
 * matching alarm text and audio. It clones one of three tanker templates onto that stand and
 * attaches a cloned fire object to the tanker. Update then advances missionMode: 1 waits for the
 * alarm, 2 for the player's vehicle to reach the tanker's rotating marker, 3 for F to start
 * refuelling, and 4 fills a progress bar and may ignite the tanker. Modes 5 and 7 end in success,
 * and 6 removes the tanker once the vehicle is far away, returning to idle mode 0.
 */
using UnityEngine;

public class MissionTanksicherung : MonoBehaviour {

	/// <summary>
	/// Mode 0 is idle and makes Update return at once; initMission sets mode 1.
	/// </summary>
	public int missionMode = 0;
	public AudioClip[] sampleListEinsatzbefehlEinsatztyp;
	
	/// <summary>
	/// Stand transforms for each aircraft type; the tanker is parented to one drawn uniformly from
	/// the matching array.
	/// </summary>
	public Transform[] pos707;
	public Transform[] pos757;

	private FireWaterSystem fireSystem;
	private HUDDisplay hudDisplay;

	private GameObject tankwagen_01;
	private GameObject tankwagen_02;
	private GameObject tankwagen_03;
	private GameObject tankwagen;

	private GameObject fireObject707;
	private GameObject fireObject757;
	private GameObject fireObject;

	private Transform posInScene;
	
	private Transform markierung;
	private float markierungAngle = 0;

	/// <summary>
	/// Refuelling progress runs from 0 to 1 and is shown on the HUD progress bar.
	/// </summary>
	private float tankvorgang = 0;
	/// <summary>
	/// Rolled once when refuelling starts; true means the tanker ignites at 70% progress.
	/// </summary>
	private bool entzuendung;
	
	private GameObject player;

	void Awake () {
		missionMode = 0;
		fireSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
		hudDisplay = GameObject.Find ("HUD").GetComponent<HUDDisplay>();
		// The tankers and fire objects found here serve as templates. initMission clones them, so
		// each mission works on fresh copies.
		tankwagen_01 = GameObject.Find ("Missionen/MissionenTanksicherung").transform.Find("Tankwagen_01").gameObject;
		tankwagen_02 = GameObject.Find ("Missionen/MissionenTanksicherung").transform.Find("Tankwagen_02").gameObject;
		tankwagen_03 = GameObject.Find ("Missionen/MissionenTanksicherung").transform.Find("Tankwagen_03").gameObject;
		
		fireObject707 = GameObject.Find ("Missionen/MissionenTanksicherung").transform.Find("fire707").gameObject;
		fireObject757 = GameObject.Find ("Missionen/MissionenTanksicherung").transform.Find("fire757").gameObject;

		player = GameObject.Find("Player");
	}
	
	public void initMission()
	{	
		missionMode = 1;
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			// Integer Range(0, Length) excludes Length, so the drawn stand index is always in
			// bounds.
			posInScene = pos707[UnityEngine.Random.Range(0, pos707.Length)].transform;
			fireObject = (GameObject)Instantiate(fireObject707);
			
			// Einsatztyp für Alarmbefehl setzen
			hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[0];
			hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_BETANKUNGSSICHERUNG_FRACHTMASCHINE";
			
		}
		else
		{
			posInScene = pos757[UnityEngine.Random.Range(0, pos757.Length)].transform;
			fireObject = (GameObject)Instantiate(fireObject757);
			
			// Einsatztyp für Alarmbefehl setzen
			hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[1];
			hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_BETANKUNGSSICHERUNG_PASSAGIERMASCHINE";
		}
		
		// Three equally likely tanker templates; the default case covers the value 2.
		switch (UnityEngine.Random.Range(0, 3)) {
			case 0:
				tankwagen = (GameObject)Instantiate(tankwagen_01);
				break;
			case 1:
				tankwagen = (GameObject)Instantiate(tankwagen_02);
				break;
			default:
				tankwagen = (GameObject)Instantiate(tankwagen_03);
				break;
		}
		tankwagen.SetActiveRecursively(true);
		tankwagen.transform.parent = posInScene;
		// A fixed offset in the stand's local space puts the tanker in the same relative spot at
		// every stand. The fire object then sits at the tanker's origin.
		tankwagen.transform.localPosition = new Vector3(10.79724f,0,-0.3483248f);
		tankwagen.transform.localEulerAngles = Vector3.zero;
		
		fireObject.transform.parent = tankwagen.transform;
		fireObject.transform.localPosition = Vector3.zero;
		fireObject.transform.localEulerAngles = Vector3.zero;
		fireObject.active = true;
		
		GameGlobals.einsatzPositionInSzene = posInScene.position;
		
		GameGlobals.missionTanksicherungActive = true;

		// The marker is a child of the clone, so destroying the tanker destroys the marker too.
		markierung = tankwagen.transform.Find("markierung");
		markierungAngle = 0;
		tankvorgang = 0;
	}
	
	void Update () {
		
		if (missionMode == 0) {
			return;
		}
		
		// Unity's null check turns true once the tanker and its marker are destroyed, which stops
		// the 10 degrees per second spin.
		if (markierung != null) {
			markierung.transform.localEulerAngles = new Vector3(0,markierungAngle,0);
			markierungAngle += Time.deltaTime * 10;
		}
		
		if (missionMode==1) {
			// warten bis Alarm ausgelöst wird
			if ( GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_EINSATZ) {
				missionMode = 2;
			}
		}
		else if (missionMode==2) {
			// warten bis Feuerwehrfahrzeug neben dem Tankwagen steht
			hudDisplay.showF1Button = true;
			hudDisplay.helpText = "ID_HELP_TANKSICHERUNG_01";
			// The current vehicle, taken from player_fahrzeug_list at index player_vehicle, must
			// come within 5 units of the marker.
			if (Vector3.Distance(markierung.position, GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].transform.position) < 5) {
				hudDisplay.showF1Button = false;
				missionMode = 3;
			}
		}
		else if (missionMode==3) {
			// Aufforderung Tankvorgang beginnen
			hudDisplay.showMessageBox = true;
			hudDisplay.messageBoxTextID = "ID_TANKSICHERUNG_01";
			// Hiding the marker leaves its transform readable, so modes 6 and 7 still measure
			// distance from it.
			markierung.gameObject.active = false;
			if (Input.GetKeyDown(KeyCode.F))
			{
				hudDisplay.showMessageBox = false;
				hudDisplay.showF1Button = true;
				hudDisplay.helpText = "ID_HELP_TANKSICHERUNG_02";
				
				hudDisplay.showProgressBar = true;
				hudDisplay.progressValue = tankvorgang;
				
				// random ob entzünung
				if (UnityEngine.Random.Range(0, 100) > 80) {
					entzuendung = true;
				}
				else {
					entzuendung = false;
				}
				
				missionMode = 4;
			}
		}
		else if (missionMode==4) {
			// registriere Tankvorgang
			hudDisplay.showProgressBar = true;
			hudDisplay.progressValue = tankvorgang;
			// At 0.05 per second the bar fills in 20 seconds, so ignition at 0.7 comes after about
			// 14 seconds. The bar shows the value from before this frame's increment.
			tankvorgang += Time.deltaTime * 0.05f;
			
			// bei Entzündung
			if ( tankvorgang >=0.7f && entzuendung ) {
			
				hudDisplay.showF1Button = true;
				hudDisplay.helpText = "ID_HELP_TANKSICHERUNG_03";

				// entzünden
				fireSystem.createFireAtTransform(fireObject.transform, true);
				missionMode = 7;
				
			}
			else if ( tankvorgang >=1.0f ) {
				// Tankvorgang fertig
				tankvorgang = 1.0f;
				hudDisplay.showF1Button = false;
				hudDisplay.showProgressBar = false;
				missionMode = 5;
			}
		}
		else if (missionMode==5) {
			// Tankvorgang erfolgreich
			hudDisplay.messageBoxTextID = "ID_TANKSICHERUNG_ERFOLGREICH_01";
			hudDisplay.showMessageBox = true;
			GameGlobals.missionTanksicherungActive = false;
			missionMode = 6;
		}
		else if (missionMode==6) {
			// nach bestimmte Entfernung zum Tankwagen die Tankwagen deaktivieren
			if (Vector3.Distance( markierung.position, GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].transform.position ) > 250) {
				Destroy(tankwagen);
				Destroy(fireObject);
				missionMode = 0;
			}
		}
		else if (missionMode==7) {

			// Mode 7 lasts until the fire is out or the tanker object is gone.
			if (tankwagen != null) {
				
				bool existingInfect = false;
				
				// prüfe ob Infektionsbereich vorhanden ist (Spieler im Fahrzeug oder ausgestiegen)
				if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN) {
					if (Vector3.Distance(markierung.position, GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].transform.position) > 40) {
						existingInfect = true;
					}
				}
				else {
					if (Vector3.Distance(markierung.position, player.transform.position) > 40) {
						existingInfect = true;
					}
				}
				
				// bei Infektionsbereich Sicherung durchgeführt, Tankwagen leicht infizieren
				if (existingInfect) {
					tankwagen.GetComponent<FireObject>().heatingTemperature = 1;
				}
				// bei Infektionsbereich keine Sicherung durchgeführt, Tankwagen auf Vollbrand setzen und damit maximal infizieren
				else {
					if (tankwagen.GetComponent<FireObject>().heatingTemperature < 1) {
						tankwagen.GetComponent<FireObject>().heatingTemperature = 1;
					}
				}
					
				// Feuer wird von alleine gelöscht -> Mission erfolgreich gelöst
				if (!GameGlobals.fireActive) {
					hudDisplay.messageBoxTextID = "ID_TANKSICHERUNG_ERFOLGREICH_02";
					hudDisplay.showMessageBox = true;
					GameGlobals.missionTanksicherungActive = false;
					hudDisplay.showProgressBar = false;
					missionMode = 6;
				}
			}
			// per Anwendungsfehler wurde der Tankwagen gelöscht -> Mission gescheitert
			else {
				// While the tanker object no longer exists, player damage is set to 1 every frame.
				GameGlobals.playerDamage = 1.0f;
			}
		}
	}
}
