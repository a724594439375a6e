/*
 * Runs one BMA mission. Awake counts the children of MissionenBMA, stores each child's position
 * and flare objects and shows all of them green. initMission picks a detector, using the
 * lieblingsBMA one in about a third of calls, decides whether the call is a fehlalarm, tries to
 * start a fire near the detector, sets the HUD alarm text and clip, and turns that detector red.
 * Update then waits in turn for the alarm, the switch press and two voice clips, and repeats a
 * beep every five seconds until the switch is pressed.
 */
using UnityEngine;

public class MissionBMA : MonoBehaviour {
		
	/// <summary>
	/// Overwritten in Awake with the child count, so any inspector value is ignored.
	/// </summary>
	public int				MAX_BMAS;			
	/// <summary>
	/// 0 means idle; 1 to 4 are the steps of Update, and 0 is set again at the end.
	/// </summary>
	public int				missionMode;
	public bool				lieblingsBMAEinsatz;
	public bool				fehlalarm;
	/// <summary>
	/// Index into bmaPositions and the three flare arrays for the current mission.
	/// </summary>
	public int				currentBMA;
	
	public AudioClip[]		einsatzbefehle;
	public string[]			einsatzbehltexte;
	public AudioClip[]		einsatzabmelden;

	private GameObject		player;
	private FireWaterSystem	fireSystem;
	private HUDDisplay		hudDisplay;

	/// <summary>
	/// The four arrays share an index and follow the order of the children under MissionenBMA.
	/// </summary>
	public Vector3[]		bmaPositions;
	private GameObject[]	rauchmelderFlareGruen;
	private GameObject[]	rauchmelderFlareRot;
	private GameObject[]	schalterFlare;
	
	private GameObject		vocal;
	private GameObject		sfxVocal;
	private GameObject		sound;
	private GameObject		soundBMABeep;
	
	/// <summary>
	/// Beep timer: it starts at 0 so the first beep plays on the first active frame.
	/// </summary>
	private bool			bmaSoundActive;
	private float			bmaSoundCounter;
	/// <summary>
	/// Radius around the detector in which initMission asks the fire system to place a fire.
	/// </summary>
	public float			bmaToObjectRange = 20.0f;

	void Awake () {
		fireSystem 		= GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
		hudDisplay 		= GameObject.Find("HUD").GetComponent<HUDDisplay>();
		sfxVocal 		= GameObject.Find("DynamicSoundEffects").transform.Find("sfx_vocal").gameObject;
		soundBMABeep   = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_bmaBeep").gameObject;

		// count bmas
		MAX_BMAS = 0;
		// Children are counted in a first pass so the arrays can be sized before they are filled
		// in a second.
		Transform holder = transform.Find("MissionenBMA");
		foreach (Transform t in holder) {
			MAX_BMAS++;
		}	

		bmaPositions 			= new Vector3[MAX_BMAS];
		rauchmelderFlareGruen 	= new GameObject[MAX_BMAS];
		rauchmelderFlareRot 	= new GameObject[MAX_BMAS];
		schalterFlare	 		= new GameObject[MAX_BMAS];

		// set BMAs
		int bmaCounter = 0;
		foreach (Transform t in holder) {
			bmaPositions[bmaCounter] = t.position;
			rauchmelderFlareGruen[bmaCounter] 	= t.transform.Find("rauchmelder/flare_gruen").gameObject;
			rauchmelderFlareRot[bmaCounter] 	= t.transform.Find("rauchmelder/flare_rot").gameObject;
			schalterFlare[bmaCounter]		 	= t.transform.Find("rauchmelderSchalter/flare_rot").gameObject;
			// remove the placeholder mesh
			Destroy((MeshRenderer)t.gameObject.GetComponent("MeshRenderer"));
			Destroy((MeshFilter)t.gameObject.GetComponent("MeshFilter"));
			// Green flare on and both red flares off marks a detector that is not alarming.
			rauchmelderFlareGruen[bmaCounter].active = true;
			rauchmelderFlareRot[bmaCounter].active = false;
			schalterFlare[bmaCounter].active = false;
			bmaCounter++;
		}
		
		player 				= GameObject.Find("Player");
		lieblingsBMAEinsatz	= false;
		missionMode = 0;		
	}
	
	public void initMission() {
		// One chance in three to use the lieblingsBMA detector.
		if(UnityEngine.Random.Range(0, 3) == 0) {
			// A value of -1 means no favourite yet, so one is chosen at random and kept in
			// GameGlobals for later calls.
			if(GameGlobals.lieblingsBMA == -1) {
				GameGlobals.lieblingsBMA = UnityEngine.Random.Range(0, MAX_BMAS);
				currentBMA = GameGlobals.lieblingsBMA;
				GameGlobals.lieblingsBMACount++;
			}
			else {
				currentBMA = GameGlobals.lieblingsBMA;
				GameGlobals.lieblingsBMACount++;
			}
			// only 10% are a real fire
			if(UnityEngine.Random.Range(0, 10) != 0) {
				fehlalarm = true;
			}
			else {
				fehlalarm = false;
			}
		}
		else {
			currentBMA = GameGlobals.lieblingsBMA;
			// Starts equal to the favourite so the loop runs at least once and never returns the
			// favourite; with no favourite yet (-1) any index is accepted.
			while(currentBMA == GameGlobals.lieblingsBMA) {
				currentBMA = UnityEngine.Random.Range(0, MAX_BMAS);
			}
			// For other detectors one call in five is a fehlalarm, so four in five are real fires.
			if(UnityEngine.Random.Range(0, 5) == 0) {
				fehlalarm = true;
			}
			else {
				fehlalarm = false;
			}
		}
		
		// no fire could be created: make it a false alarm
		if(!fehlalarm) {
			// If no fire can be placed within range, the call is turned into a fehlalarm so the
			// mission can still end.
			if(fireSystem.createFireInRangeOfTransform(bmaPositions[currentBMA], bmaToObjectRange) == false) {
				fehlalarm = true;
			}
		}
		
		GameGlobals.einsatzPositionInSzene = bmaPositions[currentBMA];
		
		int	tr;
		// From the third favourite call onward, entries 2 and 3 of the text and clip arrays are
		// used instead of 0 and 1, so both arrays need at least four entries.
		if(currentBMA == GameGlobals.lieblingsBMA && GameGlobals.lieblingsBMACount > 2) {
			tr = UnityEngine.Random.Range(0, 2);
			hudDisplay.alarmbefehlTextIDEinsatztyp = einsatzbehltexte[tr + 2];
			hudDisplay.sampleEinsatzbefehlEinsatztyp = einsatzbefehle[tr + 2];
		}
		else {
			tr = UnityEngine.Random.Range(0, 2);
			hudDisplay.alarmbefehlTextIDEinsatztyp = einsatzbehltexte[tr];
			hudDisplay.sampleEinsatzbefehlEinsatztyp = einsatzbefehle[tr];
		}

		// Swaps the chosen detector to the red alarming look that Update checks for.
		rauchmelderFlareGruen[currentBMA].active = false;
		rauchmelderFlareRot[currentBMA].active = true;
		schalterFlare[currentBMA].active = true;
		
		missionMode = 1;
		GameGlobals.missionBMAActive = true;
		
		// Starts the beep loop in Update, which runs until the switch is pressed.
		bmaSoundActive = true;
		bmaSoundCounter = 0;
	}

	void Update() {
		// With mode 0 nothing runs, the beep loop included.
		if(missionMode == 0)	return;
				
		// wait for the alarm
		if(missionMode == 1) {
			if(GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_EINSATZ) {	// alarm
				hudDisplay.helpText = "ID_HELP_BMA_01";
				hudDisplay.showF1Button = true;
				missionMode = 2;
			}
		}
		// wait for the click at the fire alarm switch
		else if(missionMode == 2) {
			// Compares squared distance, so the player must be within about 1.22 units of the
			// switch.
			if((schalterFlare[currentBMA].transform.position - player.transform.position).sqrMagnitude < 1.5f) {
				if(Input.GetKeyDown(KeyCode.F)) {
					bmaSoundActive = false;
					// switch off bma alarm
					rauchmelderFlareGruen[currentBMA].active = true;
					rauchmelderFlareRot[currentBMA].active = false;
					schalterFlare[currentBMA].active = false;
					// is a fake
					if(fehlalarm == true) {
						vocal = (GameObject)Instantiate(sfxVocal);
						vocal.transform.parent = player.transform;
						vocal.transform.localPosition = Vector3.zero;
						// On a fehlalarm, clip 2 plays once the favourite count reaches 3, even
						// when this is not the favourite detector.
						if(GameGlobals.lieblingsBMACount >= 3) {
							vocal.GetComponent<AudioSource>().clip = einsatzabmelden[2];
						}
						else {
							vocal.GetComponent<AudioSource>().clip = einsatzabmelden[1];
						}
						vocal.active = true;
					}
					// it is a fire, but it is not activated (may it be someone tricked in with bma system)
					else if(!GameGlobals.fireActive) {
						vocal = (GameObject)Instantiate(sfxVocal);
						vocal.transform.parent = player.transform;
						vocal.transform.localPosition = Vector3.zero;
						vocal.GetComponent<AudioSource>().clip = einsatzabmelden[0];
						vocal.active = true;						
					}
					// it is a real alarm
					else {
						vocal = (GameObject)Instantiate(sfxVocal);
						vocal.transform.parent = player.transform;
						vocal.transform.localPosition = Vector3.zero;
						// For a burning fire, clip 2 is used only at the favourite detector after
						// three or more favourite calls.
						if(GameGlobals.lieblingsBMACount >= 3 && GameGlobals.lieblingsBMA == currentBMA) {
							vocal.GetComponent<AudioSource>().clip = einsatzabmelden[2];
						}
						else {
							vocal.GetComponent<AudioSource>().clip = einsatzabmelden[1];
						}
						vocal.active = true;
					}
					hudDisplay.showF1Button = false;
					missionMode = 3;
				}
				else {
					hudDisplay.interactionHand = true;
				}
			}
		}
		// wait for speaking
		else if(missionMode == 3) {
			// Waits until the first voice object is gone, since Unity's == reports a destroyed
			// object as null, then plays clip 3.
			if(vocal == null) {
				vocal = (GameObject)Instantiate(sfxVocal);
				vocal.transform.parent = player.transform;
				vocal.transform.localPosition = Vector3.zero;
				vocal.GetComponent<AudioSource>().clip = einsatzabmelden[3];
				vocal.active = true;
				missionMode = 4;
			}
		}
		// finished
		else if(missionMode == 4) {
			// Once the closing clip is gone as well, the mission ends.
			if(vocal == null) {
				// A fire still burning at this point marks the mission as failed; missionBMAActive
				// stays true in that case.
				if(GameGlobals.fireActive == false) {
					GameGlobals.missionBMAActive = false;
				}
				else {
					GameGlobals.missionFailBMA = true;
				}
				missionMode = 0;
			}
		}

		if(bmaSoundActive) {
			// Counts down in seconds; each time it drops below zero a new beep is created on the
			// red detector flare and the timer is set back to five seconds.
			bmaSoundCounter -= Time.deltaTime;
			if(bmaSoundCounter < 0.0f) {
				sound = (GameObject) Instantiate(soundBMABeep);
				sound.transform.parent = rauchmelderFlareRot[currentBMA].transform;
				sound.transform.localPosition = Vector3.zero;
				sound.active = true;
				bmaSoundCounter = 5.0f;
			}
		}
	}
}
