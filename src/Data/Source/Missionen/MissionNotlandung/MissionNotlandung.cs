/*
 * Drives an emergency-landing mission as a chain of missionMode steps, passing data to and from
 * other code through GameGlobals flags. initMission clears those flags. Update then sets
 * notlandung_mission_wanted, waits for notlandung_mission_active, fills the HUD alarm text and
 * raises the alarm. After 26 seconds it plays a crash sound on the landing aircraft and starts a
 * fire at its body_main part. It then waits 30 seconds, fades the sound out, and waits for the
 * alarm to end before marking the mission done.
 */
using UnityEngine;

[AddComponentMenu("TFD/SzenenScripts/MissionNotlandung")]
public class MissionNotlandung : MonoBehaviour {
	public AudioClip vocalEinsatzTyp;
	public string textEinsatzTyp;
	
	public int missionMode;	
	
	//Kontrollvariablen
	private AlarmControl alarmControl;
	private FireWaterSystem fireSystem;
	private HUDDisplay hudDisplay;
	
	
	/// <summary>
	/// One timer shared by modes 3 and 4; it is set back to 0 each time it is handed on.
	/// </summary>
	public float counter;
	
	//Sounds
	private GameObject soundCrash;
	private GameObject sfxCrashSound;
	
	void Awake() {
		missionMode = 0;
		
		counter = 0;
		
		//Stammdaten holen
		alarmControl = GameObject.Find("Main").GetComponent<AlarmControl>();
		fireSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
		hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
		
		//Sound
		sfxCrashSound = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_flugzeug_rutscht").gameObject;
	}

	public void initMission() {
		missionMode = 1;
		
		//Mission-Einstellungen zurücksetzen
		GameGlobals.notlandung_mission_wanted = false;
		GameGlobals.notlandung_mission_active = false;
		GameGlobals.notlandung_mission_playable = false;
		GameGlobals.notlandung_mission_done = false;
		
		GameGlobals.notlandung_mission_timer = 0;
	}
	
	void Update () {
		if (missionMode == 0) {
			return;
		} else if (missionMode == 1) {
			GameGlobals.notlandung_mission_wanted = true;
			missionMode = 2;
		} else if (missionMode == 2) {// Missionsparameter wurden ermittelt
			if (GameGlobals.notlandung_mission_active) {
				//Anruf
				counter = 0;
				alarmControl.SetEinsatzort(GameGlobals.notlandung_mission_rollfeld,false);
				hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
				hudDisplay.alarmbefehlTextIDEinsatztyp = textEinsatzTyp;
				
				hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
				hudDisplay.sampleEinsatzbefehlEinsatztyp = vocalEinsatzTyp;
				
				GameGlobals.alarmMissionReady = true;
				
				missionMode = 3;
			}	
		} else if (missionMode == 3) {
			counter += Time.deltaTime;
			// Counted from the moment the alarm is raised, so the crash happens 26 seconds later;
			// notlandung_flugzeug_transform must be set by then.
			if (counter >= 26) {
				//SFX für das Ende des Anflugs
				soundCrash = (GameObject) Instantiate(sfxCrashSound);
	        	soundCrash.transform.parent = GameGlobals.notlandung_flugzeug_transform;
	        	soundCrash.transform.localPosition = Vector3.zero;
				soundCrash.active = true;
				
				//Brandbeginn
				fireSystem.createFireAtTransform(GameGlobals.notlandung_flugzeug_transform.transform.Find("body_main"),false);
				
				counter = 0;
				missionMode = 4;
			}
		//Bestimmte Zeit warten, bis der Schaden um Body-Main und Co. abgeschlossen ist	
		} else if (missionMode == 4) {
			counter += Time.deltaTime;
			//Schaden ist atm nach 30 Sekunden komplett abgeschlossen, auch alle Sounds sind dann 
			//beendet, auch die, die im Flugzeug existieren
			if (counter >= 30) {
				missionMode = 5;
				counter = 0;
			}
		} else if (missionMode == 5) {
			// Lowers the volume by 0.07 per second; a starting volume of 1 would reach 0 after
			// about 14.3 seconds.
			soundCrash.GetComponent<SfxVolumeSet>().sfxVolume -= Time.deltaTime*0.07f;
			if (soundCrash.GetComponent<SfxVolumeSet>().sfxVolume <= 0) {
				// soundCrash is the object created in mode 3, so this step relies on modes 3 and 4
				// having run first.
				Destroy(soundCrash);
				missionMode = 6;
			}
		} else if (missionMode == 6) {
			//Warten bis Alarmcontrol den als Vollständig angesehen wird
			if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_BEENDET) {
				//Mission-Einstellungen zurücksetzen
				GameGlobals.notlandung_mission_wanted = false;
				GameGlobals.notlandung_mission_active = false;
				GameGlobals.notlandung_mission_playable = false;
				GameGlobals.notlandung_mission_timer = 0;
				GameGlobals.notlandung_mission_done = true;
				missionMode = 0;
			}
		}
	}
}
