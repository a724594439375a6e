using UnityEngine;
[AddComponentMenu("TFD/SzenenScripts/MissionFahrwerkueberhitzung")]
public class MissionFahrwerkueberhitzung : MonoBehaviour {
	public AudioClip vocalEinsatzTypFrachtmaschine;
	public string textEinsatzTypFrachtmaschine;
	public AudioClip vocalEinsatzTypLinienmaschine;
	public string textEinsatzTypLinienmaschine;
	public AudioClip vocalEinsatzTypPassagiermaschine;
	public string textEinsatzTypPassagiermaschine;
	
	public int missionMode;	
	
	//Kontrollvariablen
	private AlarmControl alarmControl;
	private HUDDisplay hudDisplay;
	
	//Position Spieler
	private GameObject player;
	
	//Position der Lüfter, Lüfterobjekte und Drehung der Lüfterblätter, Lüfterstatus
	private GameObject[] luefterObj;
	private GameObject[] luefterBlatt;
	private Vector3[] luefterPos;
	private bool[] luefterStatus;
	
	//Counter
	private float counter;
	
	//SFX Objecte
	public AudioClip vocalEntwarnung;
	
	//vocal
	private GameObject vocal;
	private GameObject sfxVocal;
	private GameObject mainCamera;
	
	//Mission
	private bool createNewMission;
	private Vector3 missionPos;
	
	/// <summary>
	/// Scene objects are looked up by name. If "Main", "HUD", "DynamicSoundEffects" or a fan child
	/// is missing, the lookup returns null and the call chained on it throws.
	/// </summary>
	void Awake() {
		missionMode = 0;
		
		//Stammdaten holen
		alarmControl = GameObject.Find("Main").GetComponent<AlarmControl>();
		hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();		
		player = GameObject.Find("Player");
		mainCamera = GameObject.Find("MainCamera");
		
		//Lüfter Array-Größenzahl einstellen
		luefterObj = new GameObject[3];
		luefterBlatt = new GameObject[3];
		luefterPos = new Vector3[3];
		luefterStatus = new bool[3];
		
		//Objekt-Arrays bilden und im Array speichern
		luefterObj[0] = transform.Find("MissionenFahrwerkueberhitzung/druckventilator1").gameObject;
		luefterObj[1] = transform.Find("MissionenFahrwerkueberhitzung/druckventilator2").gameObject;
		luefterObj[2] = transform.Find("MissionenFahrwerkueberhitzung/druckventilator3").gameObject;
		luefterBlatt[0] = luefterObj[0].transform.Find("luefter").gameObject;
		luefterBlatt[1] = luefterObj[1].transform.Find("luefter").gameObject;
		luefterBlatt[2] = luefterObj[2].transform.Find("luefter").gameObject;
		
		//Da die Lüfter in der Hierarchie nicht aktiviert sind, muss dies hier von Hand geschehen
		luefterObj[0].active = false;
		luefterObj[1].active = false;
		luefterObj[2].active = false;
		
		//Die Lüfterblätter auch verstecken
		luefterBlatt[0].active = false;
		luefterBlatt[1].active = false;
		luefterBlatt[2].active = false;
		
		// SFX-Objecte
		sfxVocal = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_vocal").gameObject;
	}
	
	//für Entfernungsberechnung
	bool Distance(Vector3 pos1, Vector3 pos2, float maxDist) {
   		float dist;
		dist = (pos1.x - pos2.x) * (pos1.x - pos2.x) + (pos1.y - pos2.y) * (pos1.y - pos2.y) + (pos1.z - pos2.z) * (pos1.z - pos2.z);
		if (dist < maxDist * maxDist) {
      		return true;
		} else {
      		return false;		
		}
	}
		
	/// <summary>
	/// While a mission runs this only sets a flag, and repeated calls collapse into one. Update
	/// acts on the flag once missionMode is back at 0 after mode 15.
	/// </summary>
	public void initMission() {
		if (missionMode == 0) {
			createMission();
		} else {
			createNewMission = true;
		}
	}
	
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so it yields 0 or 1, giving roughly one
	/// false alarm in two.
	/// </summary>
	void createMission() {
		missionMode = 1;
		
		//ca. Hälfte der Missionen sind Fehlalarme.
		//Aktuell fest eingebaut, wegen Ausbildungsaspekt
		if (Random.Range(0,2) == 1) {
			GameGlobals.fahrwerk_mission_fehlalarm = true;
		} else {
			GameGlobals.fahrwerk_mission_fehlalarm = false;
		}
		
		// All shared flags are reset here, so nothing from the previous run leaks into the next.
		GameGlobals.fahrwerk_mission_wanted = false;
		GameGlobals.fahrwerk_mission_active = false;
		GameGlobals.fahrwerk_mission_playable = false;
		GameGlobals.fahrwerk_mission_show_positions = false;
		GameGlobals.fahrwerk_mission_done = false;
		createNewMission = false;
	}
	
	void Update () {
		if (missionMode == 0) {
			if (createNewMission) {
				createMission();
			}
			return;
		}
		
		if (missionMode == 1) {
			// The request is published once, then the mission waits in mode 2 for the parameters.
			GameGlobals.fahrwerk_mission_wanted = true;
			missionMode = 2;
		} 
		
		//Missionsparameter wurden ermittelt
		else if (missionMode == 2) {
			if (GameGlobals.fahrwerk_mission_active) {
				//Grundsätzlich immer aktiv
				alarmControl.SetEinsatzort(GameGlobals.fahrwerk_mission_rollfeld,false);
				hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
				hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
				
				// Both private jet types get the Linienmaschine text and clip. Every other type
				// falls to Passagiermaschine.
				if ((GameGlobals.fahrwerk_mission_flugzeug_typ == GameGlobals.FLUGZEUG_TYP.FRACHTMASCHINE_757) || (GameGlobals.fahrwerk_mission_flugzeug_typ == GameGlobals.FLUGZEUG_TYP.FRACHTMASCHINE_ANTONOV)) {
					hudDisplay.alarmbefehlTextIDEinsatztyp = textEinsatzTypFrachtmaschine;
					hudDisplay.sampleEinsatzbefehlEinsatztyp = vocalEinsatzTypFrachtmaschine;
				} else if ((GameGlobals.fahrwerk_mission_flugzeug_typ == GameGlobals.FLUGZEUG_TYP.PRIVATJET_1) || (GameGlobals.fahrwerk_mission_flugzeug_typ == GameGlobals.FLUGZEUG_TYP.PRIVATJET_2)) {
					hudDisplay.alarmbefehlTextIDEinsatztyp = textEinsatzTypLinienmaschine;
					hudDisplay.sampleEinsatzbefehlEinsatztyp = vocalEinsatzTypLinienmaschine;
				} else {
					//muß eigtl. alles schon gefüllt sein beim Anzeigen
					hudDisplay.alarmbefehlTextIDEinsatztyp = textEinsatzTypPassagiermaschine;
					hudDisplay.sampleEinsatzbefehlEinsatztyp = vocalEinsatzTypPassagiermaschine;
				}
				
				//Alarm bereit stellen
				GameGlobals.alarmMissionReady = true;
				
				missionMode = 3;
			}	
		} 
		
		//Warten auf Alarm oder globalen Fail
		else if (missionMode == 3) {
			//HUD-Hierweisanzeige fest einstellen
			if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_EINSATZ) {
				hudDisplay.showF1Button = true;
				hudDisplay.helpText = "ID_HELP_FAHRWERKKUEHLUNG_01";
			}
			
			if (GameGlobals.fahrwerk_mission_playable) {
				if (GameGlobals.fahrwerk_mission_fehlalarm == false) {
					GameGlobals.fahrwerk_mission_show_positions = true;
					hudDisplay.showF1Button = false;
					
					//Paramsweitergabe an Mission!!!
					luefterPos[0] = new Vector3(GameGlobals.fahrwerk_vorne_xpos, 0f, GameGlobals.fahrwerk_vorne_zpos);
					luefterPos[1] = new Vector3(GameGlobals.fahrwerk_links_xpos, 0f, GameGlobals.fahrwerk_links_zpos);
					luefterPos[2] = new Vector3(GameGlobals.fahrwerk_rechts_xpos, 0f, GameGlobals.fahrwerk_rechts_zpos);
					
					//Status der Lüfter in Array vorbereiten
					luefterStatus[0] = false;
					luefterStatus[1] = false;
					luefterStatus[2] = false;
					
					missionMode = 4;
					//Häufig gebrauchter Missionspunkt
					missionPos = new Vector3(GameGlobals.fahrwerk_vorne_xpos, 0f, GameGlobals.fahrwerk_vorne_zpos);
				} else {
					//Startet eine neue Mission
					counter = 5;
					missionMode = 11;
					hudDisplay.showF1Button = false;
					//Häufig gebrauchter Missionspunkt
					missionPos = new Vector3(GameGlobals.fahrwerk_vorne_xpos, 0f, GameGlobals.fahrwerk_vorne_zpos);
				}	
			}		
		}
		
		//Flugzeughalle hat angerufen -> Anzeige: "Guten Tag ... Flugzeughalle...."
		else if (missionMode == 4) {
			if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_EINSATZ) {
				hudDisplay.showMessageBox = true;
				hudDisplay.messageBoxTextID = "ID_FAHRWERKKUEHLUNG_01";
				
				if (Input.GetKeyDown(KeyCode.F)) {
					hudDisplay.showMessageBox = false;
					missionMode = 5;
				}
			}
		}
		
		//Anweisung die Lüfter an der Brandstelle zu platzieren
		else if (missionMode == 5) {
			hudDisplay.showF1Button = true;
			hudDisplay.helpText = "ID_HELP_FAHRWERKKUEHLUNG_02";			
			
			//Wenn der Spieler Lüfter trägt, muss er den Lüfter dort platzieren wo der spielfeste Floatingpfeil hinzeigt
			if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.DRUCKLUEFTER) {
				for (int i=0;i<3;i++) {
					//Wenn der Lüfter noch nicht platziert wurde und sich der Spieler nah dabei befindet
					if (luefterStatus[i] == false) {
						if (Distance(player.transform.position, luefterPos[i], 4)) {
							//Drücke G-Taste
							if (Input.GetKeyDown(KeyCode.G)) {
								//Vorrausetzungen erfüllt, bastel PosVector
								Vector3 playerPos = player.transform.position + player.transform.forward * 1.0f;
								
								//A320 grounddelta-Position: 0.4408536
								luefterObj[i].transform.position = new Vector3(playerPos.x,0.4408536f,playerPos.z);
								luefterObj[i].transform.eulerAngles = player.transform.eulerAngles;
								
								//Pfeil nicht mehr anzeigen
								luefterStatus[i] = true;
								
								//Rückmeldung, das der Spieler nichts mehr trägt
								GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
							} else {
								//Anzeige der Taste als Tastenprojektion
								hudDisplay.interactionDruckluefter = true;	
							}
						}
					}	
				}
			}
			
			//Zusätzlich zum Status die Lüfter auch im Spielfeld sicher anzeigen
			GameGlobals.luefter_vorne_placed = luefterStatus[0];
			GameGlobals.luefter_links_placed = luefterStatus[1];
			GameGlobals.luefter_rechts_placed = luefterStatus[2];
			
			for (int i = 0;i<3;i++) {
				luefterObj[i].active = luefterStatus[i];
				luefterBlatt[i].active = luefterStatus[i];
			}
			
			//Wenn alle Lüfter an den Markierungen platziert wurden
			if ((luefterStatus[0]) && (luefterStatus[1]) && (luefterStatus[2])) {
				hudDisplay.showF1Button = false;
				hudDisplay.showMessageBox = true;
				hudDisplay.messageBoxTextID = "ID_FAHRWERKKUEHLUNG_02";
				
				//Bargauge vorbereiten
				hudDisplay.progressValue = 0;
				hudDisplay.showProgressBar = true;
				GameGlobals.fahrwerk_mission_show_positions = false;
				
				missionMode = 6;		
			}	
		}
		
		//Mitteilung bestätigen mit F-Taste, dann Bargauge
		else if (missionMode == 6) {
			if (Input.GetKeyDown(KeyCode.F)) {
				hudDisplay.showMessageBox = false;
				hudDisplay.showF1Button = true;
				hudDisplay.helpText = "ID_HELP_FAHRWERKKUEHLUNG_03";
				missionMode = 7;
			}
		}
		
		//Bargauge läuft dauernd in Minuten hoch
		//Ist Bargauge beendet, dann Meldung "Fertig" F, dann step 8
		else if (missionMode == 7) {
			// At 0.05 per second the bar goes from 0 to 1 in 20 seconds. It is clamped to exactly
			// 1.
			hudDisplay.progressValue += Time.deltaTime*0.05f;
			if (hudDisplay.progressValue >= 1) {
				hudDisplay.progressValue = 1;
				
				//Finales HUD-Setup
				hudDisplay.showProgressBar = false;
				hudDisplay.showF1Button = false;
				hudDisplay.showMessageBox = true;
				hudDisplay.messageBoxTextID = "ID_FAHRWERKKUEHLUNG_03";
				missionMode = 8;
			}
		}
		
		//Auf F reagieren, dann lüfter wiederaufnehmen step 9
		else if (missionMode == 8) {
			if (Input.GetKeyDown(KeyCode.F)) {
				hudDisplay.showMessageBox = false;
				hudDisplay.showF1Button = true;
				hudDisplay.helpText = "ID_HELP_FAHRWERKKUEHLUNG_04";
				missionMode = 9;
			}
		}
		
		//Erst Aufnehmen und dann ausfahren possible, danach wenn keine Lüfter mehr liegen und Spieler nichts mehr trägt step 10
		else if (missionMode == 9) {
			//Aufnehmen
			if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) {
				for (int i=0;i<3;i++) {
					// Pickup uses the fan's actual position with a 2.5-unit radius, not the
					// marker's 4 units.
					if ((luefterStatus[i]) && (Distance(player.transform.position, luefterObj[i].transform.position, 2.5f))) {
						if (Input.GetKeyDown(KeyCode.G)) {
							luefterStatus[i] = false;
							GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.DRUCKLUEFTER;
						} else {
							hudDisplay.interactionDruckluefter = true;
						}
		    		}
				}
			}
			
			//Zusätzlich zum Status die Lüfter auch im Spielfeld sicher anzeigen
			GameGlobals.luefter_vorne_placed = luefterStatus[0];
			GameGlobals.luefter_links_placed = luefterStatus[1];
			GameGlobals.luefter_rechts_placed = luefterStatus[2];
			
			for (int i = 0;i<3;i++) {
				luefterObj[i].active = luefterStatus[i];
				luefterBlatt[i].active = luefterStatus[i];
			}

			//Wenn keine Lüfter mehr liegen und Spieler nichts mehr trägt
			if ((luefterStatus[0] == false) && (luefterStatus[1] == false) && (luefterStatus[2] == false) && (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)) {
				hudDisplay.showF1Button = false;
				GameGlobals.fahrwerk_mission_active = false;
				missionMode = 10;
			}
		}
		
		//Warten bis Mission regulär beendet wurde step 15
		else if (missionMode == 10) {
			//Normale Missionsbeendigung ruckmelden
			if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_BEENDET) {
				missionMode = 15;
			}
		}
		
		//Fehlalarm:Anrufaufruf, wenn Alarm aktiv ist step 12
		else if (missionMode == 11) {
			//Nach einer gewissen Zeit Anstoß liefern wenn der Alarm aktiv ist
			if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_EINSATZ) {
				counter -= Time.deltaTime;
				if (counter < 0) {
					missionMode = 12;
				}	
			}
		}
		
		//Aufgelegt, wenn Mission spielbar und neue Mission starten step 13
		else if (missionMode == 12) {
			//Keine neue Mission während die alte noch läuft!
			if (GameGlobals.fahrwerk_mission_playable) {
				//Anruf-Sound soll vom Einrichterturm später ein Gespräch simulieren
				vocal = ((GameObject) Instantiate(sfxVocal));
	        	vocal.transform.parent = player.transform;
	        	vocal.transform.localPosition = Vector3.zero;
				vocal.GetComponent<AudioSource>().clip = vocalEntwarnung;
				vocal.active = true;
				hudDisplay.messageBoxTextID = "ID_LEITSTAND_ENTWARNUNG_TOWER_FLUGZEUG";
				hudDisplay.showMessageBox = true;
				
				missionMode = 13;
			}
		}
		
		//Ansage beendet, dann security check missionMode step 14
		else if (missionMode == 13) {
			// Waits until the instance is destroyed. Unity's == reports a destroyed object as
			// null.
			if (vocal == null) {
				GameGlobals.fahrwerk_mission_active = false;
				missionMode = 14;
			}
		}
		
		//Warten bis Mission beendet wurde per Alarm step 15
		else if (missionMode == 14) {
			if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_BEENDET) {
				missionMode = 15;
			}
		}
		
		//Abschlussprozedur für Selbstbeendigung der Mission
		else if (missionMode == 15) {
			//Weit genug weg?
			if (!Distance(missionPos,mainCamera.transform.position,120)) {
				//Mission wird löschen -> MissionManager
				GameGlobals.fahrwerk_mission_done = true;
				//Reset und update prüfen
				missionMode = 0;
			}
		}
		
	}
}
