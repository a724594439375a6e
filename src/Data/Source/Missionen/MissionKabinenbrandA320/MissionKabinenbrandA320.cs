/*
 * Runs a cabin-fire mission on a copy of an aircraft template placed at one of several marked
 * positions. Awake collects the position, rotation and runway setting of every child named
 * "location" and then removes those markers. initMission picks one position at random, requests a
 * runway closure if that position needs one, and builds the inactive aircraft under a new
 * "runningMission" object. Update then steps through missionMode: it waits for a runway closure,
 * shows the aircraft once the camera is far enough away, lights the fire, raises the alarm after a
 * random delay, waits for the fire to go out, and deletes everything once the camera is out of
 * range.
 */
using UnityEngine;

[AddComponentMenu("TFD/SzenenScripts/MissionKabinenbrandA320")]
public class MissionKabinenbrandA320 : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake to the number of "location" children and used as the length of all three
	/// location arrays.
	/// </summary>
	private int MAX_LOCATIONS;
	
	public int missionMode;	
	
	//Kontrollvariablen
	private FireWaterSystem fireSystem;
	private GameObject mainCamera;
	
	private float counter;
	
	//Für die Einsätze
	private Vector3[] locationPos;
	private Vector3[] locationRot;
	private EinsatzRollfeldBlock.Rollfeld[] rollfeldToBlock;
	
	//Das eigentliche Einsatzflugzeug
	private GameObject baseParts;
	
	//Einsatzparameter
	private int einsatzLocation;
	private GameObject einsatzObjects;
	
	private GameObject locs;
	
	private GameObject initialFireObject;
	private int frameCount;

	void Awake() {
		missionMode = 0;
		
		counter = 0;
		
		//Stammdaten holen
		fireSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
		mainCamera = GameObject.Find("MainCamera");
		
		//Zählen welche Einsatzpositionen definiert sind
		int count = 0;
		locs = transform.Find("MissionenKabinenbrand").gameObject;
		foreach (Transform child in locs.transform) {
			if (child.name == "location") {
				count++;
			}
		}
		MAX_LOCATIONS = count;
		
		//Arrays eintragen
		GameObject[] locGo = new GameObject[MAX_LOCATIONS];
		locationPos = new Vector3[MAX_LOCATIONS];
		locationRot = new Vector3[MAX_LOCATIONS];
		rollfeldToBlock = new EinsatzRollfeldBlock.Rollfeld[MAX_LOCATIONS];
		
		count = 0;
		foreach (Transform child in locs.transform) {
			if (child.name == "location") {
				locGo[count] = child.gameObject;							
				locationPos[count] = locGo[count].transform.position;
				locationRot[count] = locGo[count].transform.eulerAngles;
				// Every "location" child must carry an EinsatzRollfeldBlock component, or this
				// line throws.
				rollfeldToBlock[count] = locGo[count].GetComponent<EinsatzRollfeldBlock>().RollfeldToBlock;
				count++;
			}	
		}
		
		//Basisteile holen für Flieger
		baseParts = locs.transform.Find("baseSetup/flugzeug_main").gameObject;
		
		//Referenzpunkte auch gleich entfernen, weil sie auch beim instantiate enthalten sind
		for (int i = 0;i<MAX_LOCATIONS;i++) {
			Destroy(locGo[i]);
		} 
	}
	
	public void initMission() {
		missionMode = 1;
		
		int random;
    	bool ok = false;
		
		einsatzLocation = -1;
    	while (!ok) {
       		random = Random.Range(0,locationPos.Length);
        	einsatzLocation = random;
			ok = true;
    	}

		GameGlobals.einsatzPositionInSzene = locationPos[einsatzLocation];
		
		//Busy-Wait-Modus wenn Rollfeld geblockt ist
		if (rollfeldToBlock[einsatzLocation] == EinsatzRollfeldBlock.Rollfeld.ROLLFELD_NONE) {
			missionMode = 2;
		} else if (rollfeldToBlock[einsatzLocation] == EinsatzRollfeldBlock.Rollfeld.ROLLFELD_06_24) {
			GameGlobals.sperreLandbahn06_24 = true;
			missionMode = 1;
		} else if (rollfeldToBlock[einsatzLocation] == EinsatzRollfeldBlock.Rollfeld.ROLLFELD_14L_32R) {
			GameGlobals.sperreLandbahn32R_14L = true;
			missionMode = 1;
		} else {
			GameGlobals.sperreLandbahn32L_14R = true;
			missionMode = 1;
		}
		
		//Parent-Gameobject für DestroyMission erstellen
		einsatzObjects = new GameObject();
		einsatzObjects.transform.parent = locs.transform;
		einsatzObjects.transform.position = Vector3.zero;
		einsatzObjects.transform.eulerAngles = Vector3.zero;
		einsatzObjects.name = "runningMission";
		
		initialFireObject = (GameObject) Instantiate(baseParts);
		initialFireObject.transform.parent = einsatzObjects.transform;
		initialFireObject.transform.position = locationPos[einsatzLocation];
		initialFireObject.transform.eulerAngles = locationRot[einsatzLocation];
		
		// The aircraft stays hidden until mode 2 finds the camera far enough away.
		einsatzObjects.SetActiveRecursively(false);
		
		//Mission ruft Alarm ab
		GameGlobals.missionKabinenbrandA320Active = true;
	}
	
	void Update () {
		if (missionMode == 0) {
			return;
		}
		
		//Busy Wait bis die Landebahn gesperrt ist
		else if (missionMode == 1) {
			if ((GameGlobals.statusLandebahnGesperrt06_24) || (GameGlobals.statusLandebahnGesperrt32R_14L) || (GameGlobals.statusLandebahnGesperrt32L_14R)) {
				missionMode = 2;
			}
		}
		//Spawn des Fahrzeugs an der Position, die außerhalb der Spawndistanz zur Kamera liegt
		else if (missionMode == 2) {
			// Showing the aircraft only at 250 units or more from the camera keeps it from
			// appearing in view.
			if (Vector3.Distance(mainCamera.transform.position,initialFireObject.transform.position) >= 250) {
				einsatzObjects.SetActiveRecursively(true);
				frameCount = 0;
				missionMode = 3;
			}
		}
		//Setzt das Feuer bzw. die Fackel 1 Einsatzziel als Variable
		else if (missionMode == 3) {
			// The fire is created on the fifth frame after the aircraft is activated.
			frameCount++;
			if (frameCount >= 5) {
				fireSystem.createFireAtTransform(initialFireObject.transform,true);
				// The alarm delay is a random float between 10 and 25 seconds, counted down in
				// mode 4.
				counter = Random.Range(10f,25f);
				missionMode = 4;			
			}
		}
		
		//Nach zufälliger Wartezeit den Alarm bereitstellen
		else if (missionMode == 4) {
			counter -= Time.deltaTime;
			if (counter <= 0) {
				GameGlobals.alarmMissionReady = true;
				missionMode = 5;
			}
		}
		
		//Warte solange der Fahrzeugbrand aktiv ist
		else if (missionMode == 5) {
			if (GameGlobals.fireActive == false) {
				GameGlobals.missionKabinenbrandA320Active = false;
				// Runways are released only if this location closed one.
				GameGlobals.entsperreLandbahnen = (rollfeldToBlock[einsatzLocation] != EinsatzRollfeldBlock.Rollfeld.ROLLFELD_NONE);
				missionMode = 6;
			}
		}
		//Ende des Busy Wait: Löschen von Objekten
		else if (missionMode == 6) {
			// Cleanup waits until the camera is at least 400 units away, so the wreck is not
			// removed in view.
			if (Vector3.Distance(mainCamera.transform.position,initialFireObject.transform.position) >= 400) {
				Destroy(einsatzObjects);
				missionMode = 0;
			}
		}
	}
}
