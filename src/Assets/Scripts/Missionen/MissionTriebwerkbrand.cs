/*
 * Runs an engine-fire mission that may turn out to be a false alarm. It requests a burning
 * aircraft by setting GameGlobals.burning_mission_wanted and waits for burning_mission_active. It
 * then sets the alarm location, text and audio, adjusts the body's fire type, and lights the fire
 * only for a real alarm. Real alarms wait for the alarm to end. False ones wait five seconds into
 * the deployment, play an all-clear message and cancel the burning mission. Both paths finish once
 * the camera is more than 80 units from the aircraft body, setting burning_mission_done and
 * returning missionMode to 0.
 */
using UnityEngine;
using System;

public class MissionTriebwerkbrand : MonoBehaviour {

	public AudioClip[] vocalEinsatzTypFrachtmaschine;
	public string[] textEinsatzTypFrachtmaschine;
	public AudioClip[] vocalEinsatzTypLinienmaschine;
	public string[] textEinsatzTypLinienmaschine;
	public AudioClip[] vocalEinsatzTypPassagiermaschine;
	public string[] textEinsatzTypPassagiermaschine;
	
	public int missionMode = 0;
	private AlarmControl alarmControl;
	private FireWaterSystem fireSystem;
	private HUDDisplay hudDisplay;
	public AudioClip vocalEntwarnung;
	private GameObject vocal;
	private GameObject sfxVocal;
	private GameObject player;
	private GameObject mainCamera;

	/// <summary>
	/// Countdown in seconds for the false-alarm path, set to 5 in mode 2.
	/// </summary>
	private float counter = 0;

	/// <summary>
	/// Set when initMission is called while a mission is still running; Update starts the new
	/// mission as soon as missionMode is back at 0.
	/// </summary>
	private bool createNewMission;

	void Awake () {
		missionMode = 0;
		alarmControl = GameObject.Find("Main").GetComponent<AlarmControl>();
		fireSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
		hudDisplay = GameObject.Find ("HUD").GetComponent<HUDDisplay>();
		sfxVocal = GameObject.Find ("DynamicSoundEffects").transform.Find ("sfx_vocal").gameObject;
		player = GameObject.Find("Player");
		mainCamera = GameObject.Find ("MainCamera");
	}
	
	public void initMission()
	{	
		if ( missionMode == 0 ) {
			createMission();
		}
		else {
			createNewMission = true;
		}
	}
	
	void createMission() {
		missionMode = 1;

		// bestimme, ob Fehlalarm oder nicht
		if (UnityEngine.Random.Range(0, 3) == 2) {
			GameGlobals.burning_mission_fehlalarm = true;
		}
		else {
			GameGlobals.burning_mission_fehlalarm = false;
		}

		// All burning_mission flags are cleared, so the request cycle in Update starts from a
		// known state.
		GameGlobals.burning_mission_wanted = false;
		GameGlobals.burning_mission_active = false;
		GameGlobals.burning_mission_playable = false;
		GameGlobals.burning_mission_done = false;
		
		createNewMission = false;
	}
	
	void Update () {
		if ( missionMode == 0 ) {
			if (createNewMission) {
				createMission();
			}
			return;
		}
		
		if ( missionMode==1 ) {
			// anfordern einer Mission
			GameGlobals.burning_mission_wanted = true;
			missionMode = 2;		
		}
		else if (missionMode==2) {
			// starte Simulation falls benötigt
			if ( GameGlobals.burning_mission_active ) {
				
				// triebwerk gefunden, rollfeld setzen				
				alarmControl.SetEinsatzort(GameGlobals.burning_mission_rollfeld, false);
				
				// einsatztypen setzen
				int typID = UnityEngine.Random.Range(0, 2);
				hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
				hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
				
				FireObject f1 = GameGlobals.burning_flugzeug_transform.transform.Find("body_main").gameObject.GetComponent<FireObject>();
				// Freighters (757 and Antonov) use the freighter lists, and the two private jets
				// use the Linienmaschine lists. Every other type uses the passenger lists.
				if ( GameGlobals.burning_flugzeug_typ == GameGlobals.FLUGZEUG_TYP.FRACHTMASCHINE_757 || GameGlobals.burning_flugzeug_typ == GameGlobals.FLUGZEUG_TYP.FRACHTMASCHINE_ANTONOV) {
					hudDisplay.alarmbefehlTextIDEinsatztyp = textEinsatzTypFrachtmaschine[typID];
					hudDisplay.sampleEinsatzbefehlEinsatztyp = vocalEinsatzTypFrachtmaschine[typID];
				}
				else if ( GameGlobals.burning_flugzeug_typ == GameGlobals.FLUGZEUG_TYP.PRIVATJET_1 || GameGlobals.burning_flugzeug_typ == GameGlobals.FLUGZEUG_TYP.PRIVATJET_2) {
					hudDisplay.alarmbefehlTextIDEinsatztyp = textEinsatzTypLinienmaschine[typID];
					hudDisplay.sampleEinsatzbefehlEinsatztyp = vocalEinsatzTypLinienmaschine[typID];
				}
				else {
					hudDisplay.alarmbefehlTextIDEinsatztyp = textEinsatzTypPassagiermaschine[typID];
					hudDisplay.sampleEinsatzbefehlEinsatztyp = vocalEinsatzTypPassagiermaschine[typID];
				}
				
				// triebwerk aktivieren
				f1.SetFireTyp((FireObject.FIRETYP)( ((int)f1.fireTyp) +typID ));
				
				// For a false alarm the fire type is still changed, but no fire is created.
				if (!GameGlobals.burning_mission_fehlalarm) {
					fireSystem.createFireAtTransform(GameGlobals.burning_flugzeug_transform.transform.Find("body_main"), false);
				}
				
				GameGlobals.alarmMissionReady = true;
				
				if (!GameGlobals.burning_mission_fehlalarm) {
					missionMode = 3;
				}
				else {
					missionMode = 4;
					counter = 5;
				}
			}
		}
		else if (missionMode==3) {
			// warten auf Beendigung des Alarms
			if ( GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_BEENDET ) {
				GameGlobals.burning_mission_fehlalarm = false;
				GameGlobals.burning_mission_wanted = false;
				GameGlobals.burning_mission_active = false;
				GameGlobals.burning_mission_playable = false;
				missionMode = 8;
			}
		}
		else if (missionMode==4) {
			// The five-second countdown runs only while the alarm is in ALARM_EINSATZ and pauses
			// otherwise.
			if ( GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_EINSATZ ) {
				counter -= Time.deltaTime;
				if (counter<0) {
					missionMode = 5;
				}
			}
		}
		else if (missionMode==5) {
			// warte bis Mission gestartet
			if ( GameGlobals.burning_mission_playable ) {
			// gebe Entwarnung
				vocal = (GameObject) Instantiate(sfxVocal);
				vocal.transform.parent = player.transform;
				vocal.transform.localPosition = Vector3.zero;
				vocal.GetComponent<AudioSource>().clip = vocalEntwarnung;
				vocal.active = true;
				hudDisplay.messageBoxTextID = "ID_LEITSTAND_ENTWARNUNG_TOWER_FLUGZEUG";
				hudDisplay.showMessageBox = true;
				
				// warte bis Entwarnung beendet
				missionMode = 6;
			}
		}
		else if (missionMode==6) {
			// Waits for the clone to be destroyed; Unity's null check reports destroyed objects as
			// null.
			if ( vocal == null ) {
				
				// unterbreche Mission
				GameGlobals.burning_mission_wanted = false;
				GameGlobals.burning_mission_active = false;
				GameGlobals.burning_mission_playable = false;
				
				missionMode = 7;
			}
		}
		else if (missionMode==7) {
			// warte bis Alarm ausgeschaltet wurde
			if ( GameGlobals.alarmState == default(GameGlobals.AlarmState) ) {
				missionMode = 8;
			}
		}
		else if (missionMode==8) {
			// warte bis Feuerwehrwagen weit weg zum Triebwerk -> Mission deaktivieren + interne Variablen reseten
			if ( (GameGlobals.burning_flugzeug_transform.transform.Find("body_main").transform.position - mainCamera.transform.position).sqrMagnitude > 6400) {
				GameGlobals.burning_mission_done = true;
				missionMode = 0;
			}
		}
	}
}
