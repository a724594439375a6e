/*
 * Runs the alarm cycle of the station. A countdown in alarmUpdate picks a random alarm suited to
 * GameGlobals.player_vehicle, and one of the create methods sets up the fire or mission script,
 * the score, the size class, the HUD order and the dispatch flags. The state then moves from
 * waiting for the mission to be ready, to driving out, to working the scene, to closing and
 * scoring. Awake has to run first, because it gathers the scene references and builds
 * GameGlobals.einsatzorte, which FindEinsatzort and SetEinsatzort read later. All coordination
 * with the rest of the game goes through GameGlobals flags such as alarmState, alarmMissionReady,
 * fireActive and the per-mission active flags. The class has no Update of its own, so the cycle
 * advances only when some caller invokes alarmUpdate regularly.
 */
using UnityEngine;

public class AlarmControl : MonoBehaviour
{
	private MainGame mainGame;
	/// <summary>
	/// Scene positions of the station loudspeakers, looked up once in Awake; createAlarmSounds
	/// places one siren clone at each of them.
	/// </summary>
	private GameObject[] lautsprecher;
	private GameObject sfx;
	private GameObject sfxAlarmNormal;
	private GameObject sfxAlarmGrosseinsatz;
	/// <summary>
	/// Siren clones that are currently playing, one slot per loudspeaker. createAlarmSounds fills
	/// the slots and the arrival step in alarmUpdate stops and destroys them, so between alarms a
	/// slot can be null or hold a destroyed object.
	/// </summary>
	private GameObject[] lautsprecherObj;
	private FireWaterSystem fireSystem;
	private HUDDisplay hudDisplay;
	/// <summary>
	/// Size class of the current alarm, written by every create method. It selects the siren
	/// template, decides whether the gates open at dispatch and selects the alarm music.
	/// </summary>
	private EINSATZART einsatzart;
	/// <summary>
	/// Must equal the number of speaker lookups in Awake, because both speaker arrays are sized
	/// from it and every speaker loop runs up to it.
	/// </summary>
	private int numberSpeaker = 8;
	public bool destroyEinsatzorte = true;	
	/// <summary>
	/// Selects which completion test runs in the ALARM_EINSATZ state. The value BMA also lets the
	/// closing step run without waiting for the F key.
	/// </summary>
	public EINSATZTYP einsatztyp;
	private FeuerwehrmaennerController einsatzkraefte;
	public string alarmbefehlText;
	private Settings m_settings;
	private TextManager m_textManager;
	/// <summary>
	/// Text IDs for the closing phrase of the dispatch order. alarmUpdate draws one index with
	/// Random.Range(0,5) and uses it for this array and for sampleListEinsatzbefehlSchlusswort, so
	/// that clip array needs at least five entries in the same order.
	/// </summary>
	private string[] schlussworteTexts = {"ID_LEITSTAND_NETTE_WORTE_01",
									  "ID_LEITSTAND_NETTE_WORTE_02",
									  "ID_LEITSTAND_NETTE_WORTE_03",
									  "ID_LEITSTAND_NETTE_WORTE_04",
									  "ID_LEITSTAND_NETTE_WORTE_05"};
	
	GameObject Player;
	/// <summary>
	/// Points for the current alarm. A create method copies one of the SCORE_ constants in, the
	/// false-alarm paths halve it, and the closing step adds it to GameGlobals.score. Example: a
	/// TRIEBWERKBRAND alarm that turns out to be a false alarm yields 250 / 2 = 125.
	/// </summary>
	private int ScoreGeschafft;
	private MissionBergung missionBergung;
	private MissionOelfleck missionOelfleck;
	private MissionAuslaufendeFaesser missionAuslaufendeFaesser;
	private MissionAuslaufendeContainer missionAuslaufendeContainer;
	private MissionAuslaufendeKoffer missionAuslaufendeKoffer;
	private MissionNotlandung missionNotlandung;
	private MissionTriebwerkbrand missionTriebwerkbrand;
	private MissionFahrwerkueberhitzung missionFahrwerkueberhitzung;
	private MissionCrashFrachtmaschine missionCrashFrachtmaschine;
	private MissionCrashHeli missionCrashHeli;
	private MissionCrashPassagiermaschine missionCrashPassagiermaschine;
	private MissionCrashSportmaschine missionCrashSportmaschine;
	private MissionTanksicherung missionTanksicherung;
	private MissionKabinenbrandA320 missionKabinenbrandA320;
	private MissionBMA missionBMA;

    /// <summary>
    /// Points per alarm kind; each create method copies exactly one of these into ScoreGeschafft.
    /// </summary>
    private int SCORE_ELF_BRAND_KLEIN = 100;
	private int SCORE_EMF_AUSLAUFENDE_CONTAINER = 300;
	private int SCORE_EMF_AUSLAUFENDE_FAESSER = 350;
	private int SCORE_EMF_AUSLAUFENDE_KOFFER = 400;
	private int SCORE_NOTLANDUNG = 250;
	private int SCORE_TRIEBWERKBRAND = 250;
	private int SCORE_FAHRWERKUEBERHITZUNG = 250;
	private int SCORE_CRASH_HELI = 300;
	private int SCORE_CRASH_PASSGAGIERMASCHINE = 500;
	private int SCORE_CRASH_FRACHTMASCHINE = 400;
	private int SCORE_CRASH_SPORTMASCHINE = 300;
	private int SCORE_KABINENBRAND_A320 = 400;
	private int SCORE_TANKSICHERUNG = 250;
	private int SCORE_OELFLECK = 200;
	private int SCORE_OELFLECK_BRAND = 350;
	private int SCORE_TLF_BERGUNG = 500;
	private int SCORE_TLF_BRAND_KLEIN = 200;
	private int SCORE_TLF_BRAND_GROSS = 400;
	private int SCORE_DLK_BRAND = 250;
	private int SCORE_DLK_BRAND_BERGUNG = 350;
	private int SCORE_BMA = 200;
	/// <summary>
	/// Seconds left until the next alarm. It counts down only while alarmState is KEIN_ALARM. Awake
	/// sets the first value between 40 and 320, and each new alarm draws the next value between 70
	/// and 320.
	/// </summary>
	public float alarmCreateTimer;
	/// <summary>
	/// Voice clips assigned in the inspector. The create methods read the Einsatztyp list at fixed
	/// positions, so it must be long enough for the largest of them. The Eingetroffen, Verstanden
	/// and FreiAufFunk lists are read with GameGlobals.player_vehicle as the index, so they need an
	/// entry for every vehicle index the player can use.
	/// </summary>
	public AudioClip[] sampleListEinsatzbefehlEinsatzort;
	public AudioClip[] sampleListEinsatzbefehlEinsatztyp;
	public AudioClip[] sampleListEinsatzbefehlSchlusswort;
	public AudioClip[] sampleListEinsatzortEingetroffen;
	public AudioClip[] sampleListVerstanden;
	public AudioClip[] smapleListFreiAufFunk;	
	/// <summary>
	/// Set by doAlarmTimer on the call where an alarm should start. doAlarmTimer clears it at the
	/// start of each call, so it never carries over to the next frame.
	/// </summary>
	private bool doAlarm;
	private VisSky visky;
	private int anfahrtspunktID;
	private MusicManager musicManager;
	/// <summary>
	/// Template for one-shot voice messages. alarmUpdate clones it under the player, sets the clip
	/// and activates the clone.
	/// </summary>
	private GameObject sfxVocal;
	private GameObject vocal;
	/// <summary>
	/// Dispatch flags for the eleven crews. The create methods write them, and alarmUpdate copies
	/// them to einsatzkraefte.alarmierungF01 to F11 only once the alarm becomes ready, so crews
	/// leave together with the siren and never while the mission is still being set up.
	/// </summary>
	private bool fahrzeugActivationFlorian1;
	private bool fahrzeugActivationFlorian2;
	private bool fahrzeugActivationFlorian3;
	private bool fahrzeugActivationFlorian4;
	private bool fahrzeugActivationFlorian5;
	private bool fahrzeugActivationFlorian6;
	private bool fahrzeugActivationFlorian7;
	private bool fahrzeugActivationFlorian8;
	private bool fahrzeugActivationFlorian9;
	private bool fahrzeugActivationFlorian10;
	private bool fahrzeugActivationFlorian11;
	
	/// <summary>
	/// Looks up every scene dependency by name. Each named object and component must be present, or
	/// the following member access throws. The location list is built here, before any alarm can be
	/// created, because all location lookups read GameGlobals.einsatzorte.
	/// </summary>
	void Awake()
	{
		// Set references
		fireSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
		hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
		einsatzkraefte = GameObject.Find("CharactersFeuerwehr").GetComponent<FeuerwehrmaennerController>();
		mainGame = GameObject.Find("Main").GetComponent<MainGame>();
		visky = GameObject.Find("VisSky").GetComponent<VisSky>();
		musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
		// Init Einsatzorte
		InitEinsatzorte(destroyEinsatzorte);		
		// Init Sounds fuer "SirenAlarm"
		sfx = GameObject.Find("DynamicSoundEffects");
		// Siren templates. They are never played directly; createAlarmSounds clones one of them
		// per loudspeaker.
		sfxAlarmNormal = sfx.transform.Find("sfx_alarm_normal").gameObject;
		sfxAlarmGrosseinsatz = sfx.transform.Find("sfx_alarm_grosseinsatz").gameObject;
		// Define speaker position for "SirenAlarm"
		lautsprecher = new GameObject[numberSpeaker];
		// Eight fixed speaker paths. Adding a speaker needs another lookup here and a larger
		// numberSpeaker, otherwise the loops would index past the end or leave a slot unfilled.
		lautsprecher[0] = GameObject.Find("Feuerwache/LautsprecherPositionen/lautsprecher_01").gameObject;
		lautsprecher[1] = GameObject.Find("Feuerwache/LautsprecherPositionen/lautsprecher_02").gameObject;
		lautsprecher[2] = GameObject.Find("Feuerwache/LautsprecherPositionen/lautsprecher_03").gameObject;
		lautsprecher[3] = GameObject.Find("Feuerwache/LautsprecherPositionen/lautsprecher_04").gameObject;
		lautsprecher[4] = GameObject.Find("Feuerwache/LautsprecherPositionen/lautsprecher_05").gameObject;
		lautsprecher[5] = GameObject.Find("Feuerwache/LautsprecherPositionen/lautsprecher_06").gameObject;
		lautsprecher[6] = GameObject.Find("Feuerwache/LautsprecherPositionen/lautsprecher_07").gameObject;
		lautsprecher[7] = GameObject.Find("Feuerwache/LautsprecherPositionen/lautsprecher_08").gameObject;
		// Init object array for speaker
		lautsprecherObj = new GameObject[numberSpeaker];
		// Init mission scripts
		missionBergung = GameObject.Find("Missionen").GetComponent<MissionBergung>();
		missionOelfleck = GameObject.Find("Missionen").GetComponent<MissionOelfleck>();
		missionAuslaufendeFaesser = GameObject.Find("Missionen").GetComponent<MissionAuslaufendeFaesser>();
		missionAuslaufendeContainer = GameObject.Find("Missionen").GetComponent<MissionAuslaufendeContainer>();
		missionAuslaufendeKoffer = GameObject.Find("Missionen").GetComponent<MissionAuslaufendeKoffer>();
		missionNotlandung = GameObject.Find("Missionen").GetComponent<MissionNotlandung>();
		missionTriebwerkbrand = GameObject.Find("Missionen").GetComponent<MissionTriebwerkbrand>();
		missionFahrwerkueberhitzung = GameObject.Find("Missionen").GetComponent<MissionFahrwerkueberhitzung>();
		missionCrashFrachtmaschine = GameObject.Find("Missionen").GetComponent<MissionCrashFrachtmaschine>();
		missionCrashHeli = GameObject.Find("Missionen").GetComponent<MissionCrashHeli>();
		missionCrashPassagiermaschine = GameObject.Find("Missionen").GetComponent<MissionCrashPassagiermaschine>();
		missionCrashSportmaschine = GameObject.Find("Missionen").GetComponent<MissionCrashSportmaschine>();
		missionTanksicherung = GameObject.Find("Missionen").GetComponent<MissionTanksicherung>();
		missionKabinenbrandA320 = GameObject.Find("Missionen").GetComponent<MissionKabinenbrandA320>();
		missionBMA = GameObject.Find("Missionen").GetComponent<MissionBMA>();
		// Load GameObject for vocal sounds
		Player = GameObject.Find("Player");
		sfxVocal = GameObject.Find ("DynamicSoundEffects").transform.Find("sfx_vocal").gameObject;
		vocal = null;
		
		// Load textfiles
		m_settings = Settings.Instance;
		m_textManager = TextManager.Instance;
		// Loading is skipped when TextManager already reports its texts as loaded. Otherwise the
		// texts are loaded in the language taken from Settings.
		if (m_textManager.TextsLoaded == false)
			m_textManager.LoadTexts("Texts", m_settings.GetLanguage());
		
		// The float overload of Random.Range includes both ends, so the first alarm comes after 40
		// to 320 seconds of idle countdown, and sooner while the player sleeps, because the
		// countdown then runs six times as fast.
		alarmCreateTimer = Random.Range(40.0f, 320.0f);
		doAlarm = false;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = false;
		fahrzeugActivationFlorian2 = false;
		fahrzeugActivationFlorian3 = false;
		fahrzeugActivationFlorian4 = false;
		fahrzeugActivationFlorian5 = false;
		fahrzeugActivationFlorian6 = false;
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
	}

	/// <summary>
	/// Returns the stored location nearest to einsatzPosition by straight-line distance and, as a
	/// side effect, copies that location's approach radius into GameGlobals.einsatzAnfahrtRadius.
	/// The search starts at index 12 because entries 0 to 11 are the runway locations that
	/// SetEinsatzort picks by fixed index. Example: with two candidates 80 and 35 units away, the
	/// second one wins and its radius becomes the arrival radius. With twelve or fewer entries the
	/// loop never runs and null comes back, while the create methods read fields of the result
	/// directly, so they need at least thirteen locations.
	/// </summary>
	GameGlobals.Einsatzort FindEinsatzort(Vector3 einsatzPosition)
	{
		// find rescue location
		int closestEinsatzort = -1;
		float abstandMin = float.PositiveInfinity;		
		for (int index = 12; index < GameGlobals.einsatzorte.Count; index++)
		{
			float dist = Vector3.Distance(GameGlobals.einsatzorte[index].position, einsatzPosition);
			// The strict comparison keeps the earlier of two equally distant locations.
			if (dist < abstandMin)
			{
				closestEinsatzort = index;
				abstandMin = dist;
			}
		}

		if (closestEinsatzort == -1)
			return null;
		GameGlobals.einsatzAnfahrtRadius = GameGlobals.einsatzorte[closestEinsatzort].anfahrtRadiusEinsatzort;
		return GameGlobals.einsatzorte[closestEinsatzort];
	}

	/// <summary>
	/// Picks a runway location by fixed index instead of by distance. flugzeugstart true uses
	/// entries 6 to 11, otherwise entries 0 to 5, both in the order ROLLFELD_32L, 14R, 32R, 14L,
	/// 24, 06. Example: ROLLFELD_24 with flugzeugstart true selects einsatzorte[10], and with false
	/// selects einsatzorte[4]. A value matching none of the six tests keeps the previous
	/// alarmEinsatzort.
	/// </summary>
	public void SetEinsatzort(GameGlobals.UNFALLORT unfallort, bool flugzeugstart)
	{
		if (flugzeugstart)
		{
			// set rescue location for start as plane
			if (unfallort == GameGlobals.UNFALLORT.ROLLFELD_32L)
			{
				GameGlobals.alarmEinsatzort = GameGlobals.einsatzorte[6];
			}
			if (unfallort == GameGlobals.UNFALLORT.ROLLFELD_14R)
			{
				GameGlobals.alarmEinsatzort = GameGlobals.einsatzorte[7];
			}
			if (unfallort == GameGlobals.UNFALLORT.ROLLFELD_32R)
			{
				GameGlobals.alarmEinsatzort = GameGlobals.einsatzorte[8];
			}
			if (unfallort == GameGlobals.UNFALLORT.ROLLFELD_14L)
			{
				GameGlobals.alarmEinsatzort = GameGlobals.einsatzorte[9];
			}
			if (unfallort == GameGlobals.UNFALLORT.ROLLFELD_24)
			{
				GameGlobals.alarmEinsatzort = GameGlobals.einsatzorte[10];
			}
			if (unfallort == GameGlobals.UNFALLORT.ROLLFELD_06)
			{
				GameGlobals.alarmEinsatzort = GameGlobals.einsatzorte[11];
			}						
		}
		else
		{
			// set rescue location for start as fireman
			if (unfallort == GameGlobals.UNFALLORT.ROLLFELD_32L)
			{
				GameGlobals.alarmEinsatzort = GameGlobals.einsatzorte[0];
			}
			if (unfallort == GameGlobals.UNFALLORT.ROLLFELD_14R)
			{
				GameGlobals.alarmEinsatzort = GameGlobals.einsatzorte[1];
			}
			if (unfallort == GameGlobals.UNFALLORT.ROLLFELD_32R)
			{
				GameGlobals.alarmEinsatzort = GameGlobals.einsatzorte[2];
			}
			if (unfallort == GameGlobals.UNFALLORT.ROLLFELD_14L)
			{
				GameGlobals.alarmEinsatzort = GameGlobals.einsatzorte[3];
			}
			if (unfallort == GameGlobals.UNFALLORT.ROLLFELD_24)
			{
				GameGlobals.alarmEinsatzort = GameGlobals.einsatzorte[4];
			}
			if (unfallort == GameGlobals.UNFALLORT.ROLLFELD_06)
			{
				GameGlobals.alarmEinsatzort = GameGlobals.einsatzorte[5];
			}
		}
		// The scene position follows the chosen location, so the arrival test in alarmUpdate
		// measures against it. The radius is a fixed 100 here rather than the location's own
		// radius, which FindEinsatzort would use.
		GameGlobals.einsatzPositionInSzene = GameGlobals.alarmEinsatzort.position;
		GameGlobals.einsatzAnfahrtRadius = 100.0f;
	}
	
	/// <summary>
	/// Copies the scene markers into GameGlobals.einsatzorte as plain data, then destroys the
	/// marker parent. The object named Einsatzorte must exist, because its transform is used right
	/// after the log line. Children are read as Einsatzort_001, Einsatzort_002 and so on, and the
	/// first missing number ends the list, so the numbering must not have gaps. Example: with 001,
	/// 002 and 004 present, only two locations are stored. The list index of a location is its
	/// number minus one.
	/// </summary>
	void InitEinsatzorte(bool destroyEinsatzorte)
	{
		// Get gameobject with "Einsatzorte"
		string[] path_anfahrt = {"f01_elf", "f02_naw", "f03_rtw", "f04_tlf_einfach", "f05_tlf_frontwerfer", "f06_tlf_dachwerfer", "f07_emf", 
			"f08_wechsellader", "f09_drehleiter", "f10_panther", "f11_panther"};
		
		GameObject go = GameObject.Find("Einsatzorte");
		if (go == null)
			Debug.LogError("GameObject mit Einsatzorten existiert nicht!");
		
		Transform parent = go.transform;
		GameGlobals.einsatzorte = new System.Collections.Generic.List<GameGlobals.Einsatzort>();
		
		// add all einsatzorte to new list
		System.Collections.Generic.Dictionary<int, AIWaypoint> path_nodes = new System.Collections.Generic.Dictionary<int, AIWaypoint>();
		System.Collections.Generic.Dictionary<int, AIWaypointData> path_nodes_objects = new System.Collections.Generic.Dictionary<int, AIWaypointData>();
		// Open-ended loop. Only the break on a missing child ends it.
		for (int index = 0; ; index++)
		{
			string path;
			// The 000 format pads the number to three digits: index 0 gives Einsatzort_001 and
			// index 11 gives Einsatzort_012.
			path = "Einsatzort_" + (index + 1).ToString("000");
			Transform child = parent.Find(path);
			if(child == null)
				break;

			GameGlobals.Einsatzort ort = new GameGlobals.Einsatzort();
			ort.index = index;		
			ort.position = child.position;
			// The location child itself must carry an AIWaypoint, because its text ID, voice clip
			// and approach radius are copied into the entry.
			ort.textEinsatzort = child.GetComponent<AIWaypoint>().textEinsatzort;
			ort.vocalEinsatzort = child.GetComponent<AIWaypoint>().vocalEinsatzort;
			ort.anfahrtRadiusEinsatzort = child.GetComponent<AIWaypoint>().anfahrtRadiusEinsatzort;
			
			// A slot stays null when the location has no child for that approach path.
			ort.anfahrtspunkte = new AIWaypointData[11];
			for (int index1 = 0; index1 < 11; index1++)
			{
				string path1;
				path1 = "anfahrtspunkt_" + path_anfahrt[index1];
				Transform child1 = child.Find(path1);
				if (child1 != null)
				{
					bool first = true;
					// Walks the scene chain through AIWaypoint.next. Each copy starts with next =
					// null, because its successor may not have a copy yet. The links are set in
					// the second pass below.
					for (AIWaypoint node = child1.GetComponent<AIWaypoint>(); node != null; node = node.next)
					{
						int InstanceID = node.gameObject.GetInstanceID();
						// A node that was already copied, for example while reading another
						// location's chain, is skipped. Only a newly created copy can fill the
						// slot, so the slot holds the first node on this chain that had not been
						// copied before.
						if (!path_nodes.ContainsKey(InstanceID))
						{
							AIWaypointData waypoint = new AIWaypointData();
							waypoint.position = node.transform.position;
							waypoint.textEinsatzort = node.textEinsatzort;
							waypoint.vocalEinsatzort = node.vocalEinsatzort;
							waypoint.next = null;
							path_nodes.Add(InstanceID, node);
							path_nodes_objects.Add(InstanceID, waypoint);
							if (first)
							{
								ort.anfahrtspunkte[index1] = waypoint;
								first = false;
							}
						}
					}// for
				}
			}

			GameGlobals.einsatzorte.Add(ort);
		}
		
		// Second pass, once every reachable node has a copy: each copy's next is pointed at the
		// copy of its scene successor. A node without a successor gets -1 and keeps next = null,
		// which ends the chain.
		foreach (System.Collections.Generic.KeyValuePair<int, AIWaypoint> kvp in path_nodes)
		{
			int InstanceID = kvp.Value.gameObject.GetInstanceID();
			int next_id;
			if (kvp.Value.next == null)
				next_id = -1;
			else
				next_id = kvp.Value.next.gameObject.GetInstanceID();
			if (next_id != -1)
				path_nodes_objects[InstanceID].next = path_nodes_objects[next_id];
		}
		// Destroy takes effect at the end of the frame. From then on only the data copied above
		// stays usable; the marker transforms do not.
		Destroy(go);
	}
	
	/// <summary>
	/// Puts the cycle back to idle with no fire flagged. alarmCreateTimer is left as it is, so the
	/// countdown continues from its current value.
	/// </summary>
	public void alarmInit()
	{
		GameGlobals.alarmState = GameGlobals.AlarmState.KEIN_ALARM;
		GameGlobals.fireActive = false;
		
	}

	
	/// <summary>
	/// Resets the AI driver and the vehicle controller of every vehicle except the one at the
	/// player's own index, then clears all dispatch flags. GameGlobals.player_fahrzeug_list needs
	/// at least eleven entries, and each must carry both components.
	/// </summary>
	private void resetAIVehicles()
	{
		for (int index = 0; index < 11; index++)
		{
			if (GameGlobals.player_vehicle != index)
			{
				GameGlobals.player_fahrzeug_list[index].GetComponent<AIDriverFeuerwehr>().Reset();
				GameGlobals.player_fahrzeug_list[index].GetComponent<VehicleAIController>().reset();
			}
		}
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = false;
		fahrzeugActivationFlorian2 = false;
		fahrzeugActivationFlorian3 = false;
		fahrzeugActivationFlorian4 = false;
		fahrzeugActivationFlorian5 = false;
		fahrzeugActivationFlorian6 = false;
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
	}
	
	/// <summary>
	/// Clones one siren per loudspeaker position. KLEIN and MITTEL alarms use the normal siren,
	/// GROSS alarms the large one. The clones are kept in lautsprecherObj, so the arrival step in
	/// alarmUpdate can stop and destroy them; if they were not stored, they would keep playing
	/// after arrival.
	/// </summary>
	void createAlarmSounds()
	{
		GameObject sfx_speaker = null;
				
		if (einsatzart == EINSATZART.KLEIN | einsatzart == EINSATZART.MITTEL)
			sfx_speaker = sfxAlarmNormal;
		else
			sfx_speaker = sfxAlarmGrosseinsatz;
		
		for (int index = 0; index < numberSpeaker; index++)
		{
			lautsprecherObj[index] = (GameObject) Instantiate(sfx_speaker);
			lautsprecherObj[index].transform.position = lautsprecher[index].transform.position;
			lautsprecherObj[index].active = true;
			lautsprecherObj[index].GetComponent<AudioSource>().Play();
		}
	}
	
	/// <summary>
	/// Size class. Only KLEIN alarms skip opening the station gates at dispatch. GROSS selects the
	/// large siren and the big alarm track, and MITTEL uses the normal siren and plays the big
	/// track one time in four.
	/// </summary>
	enum EINSATZART
	{
		KLEIN,
		MITTEL,
		GROSS
	}
	
	/// <summary>
	/// Decides the completion test in the ALARM_EINSATZ branch. Several create methods share
	/// BRANDEINSATZ or BERGUNG and differ only in score, size and dispatch.
	/// </summary>
	public enum EINSATZTYP
	{
		BRANDEINSATZ,
		BERGUNG,
		OELFLECK_STRASSE,
		OELFLECK_BRAND,
		AUSLAUFENDE_FAESSER,
		AUSLAUFENDE_CONTAINER,
		AUSLAUFENDE_KOFFER,
		NOTLANDUNG,
		TRIEBWERKBRAND,
		FAHRWERKUEBERHITZUNG,
		CRASH_HELI,
		CRASH_PASSAGIERMASCHINE,
		CRASH_FRACHTMASCHINE,
		CRASH_SPORTMASCHINE,
		TANKSICHERUNG,
		KABINENBRAND_A320,
		BMA
	}
	
	/// <summary>
	/// Starts a fire from a pool of sixty object types, with every dispatch flag left false.
	/// Random.Range(0,60) yields 0 to 59, so each type has a 1 in 60 chance and 59 lands in the
	/// default case. After the fire exists, the nearest non-runway location to
	/// GameGlobals.einsatzPositionInSzene is looked up, so that position must already describe the
	/// new fire when FindEinsatzort runs. The HUD then gets the location and type texts and clips,
	/// and alarmMissionReady lets the next update dispatch.
	/// </summary>
	void createELFBrandAlarm()
	{
		// Every create method writes these three global flags, so nothing from the previous alarm
		// carries over. Each method sets its own values.
		GameGlobals.werferfahrzeugeUseWerfer = false;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;

		// Feuer in Einsatz ausführung aktivieren
		int newIndex = Random.Range(0,60);
		switch (newIndex)
		{
		case 0: // ASCHENBECHER
			fireSystem.createFire(FireObject.FIRETYP.ASCHENBECHER);
			break;
		case 1: // MUELLEIMER
			fireSystem.createFire(FireObject.FIRETYP.MUELLEIMER);
			break;
		case 2: // MUELLTONNE
			fireSystem.createFire(FireObject.FIRETYP.MUELLTONNE);
			break;
		case 3: // MUELLCONTAINER
			fireSystem.createFire(FireObject.FIRETYP.MUELLCONTAINER);
			break;
		case 4: // EUROPALETTE
			fireSystem.createFire(FireObject.FIRETYP.EUROPALETTE);
			break;
		case 5: // SITZBANK
			fireSystem.createFire(FireObject.FIRETYP.SITZBANK);
			break;
		case 6: // MUELLSACK_A
			fireSystem.createFire(FireObject.FIRETYP.MUELLSACK_A);
			break;
		case 7: // MUELLSACK_B
			fireSystem.createFire(FireObject.FIRETYP.MUELLSACK_B);
			break;
		case 8: // MUELLSACK_C
			fireSystem.createFire(FireObject.FIRETYP.MUELLSACK_C);
			break;
		case 9: // MUELLSACK_D
			fireSystem.createFire(FireObject.FIRETYP.MUELLSACK_D);
			break;
		case 10: // MUELLSACK_E
			fireSystem.createFire(FireObject.FIRETYP.MUELLSACK_E);
			break;
		case 11: // MUELLSACK_F
			fireSystem.createFire(FireObject.FIRETYP.MUELLSACK_F);
			break;
		case 12: // BOX_KLEIN
			fireSystem.createFire(FireObject.FIRETYP.BOX_KLEIN);
			break;
		case 13: // BOX_GROSS
			fireSystem.createFire(FireObject.FIRETYP.BOX_GROSS);
			break;
		case 14: // SICHERUNGSKASTEN_01
			fireSystem.createFire(FireObject.FIRETYP.SICHERUNGSKASTEN_01);
			break;
		case 15: // SICHERUNGSKASTEN_02
			fireSystem.createFire(FireObject.FIRETYP.SICHERUNGSKASTEN_02);
			break;
		case 16: // SICHERUNGSKASTEN_03
			fireSystem.createFire(FireObject.FIRETYP.SICHERUNGSKASTEN_03);
			break;
		case 17: // SICHERUNGSKASTEN_04
			fireSystem.createFire(FireObject.FIRETYP.SICHERUNGSKASTEN_04);
			break;
		case 18: // BAR_STUHL
			fireSystem.createFire(FireObject.FIRETYP.BAR_STUHL);
			break;
		case 19: // BAR_TISCH_GROSS
			fireSystem.createFire(FireObject.FIRETYP.BAR_TISCH_GROSS);
			break;
		case 20: // BAR_TISCH_GROSS_STUEHLE
			fireSystem.createFire(FireObject.FIRETYP.BAR_TISCH_GROSS_STUEHLE);
			break;
		case 21: // BAR_TISCH_KLEIN
			fireSystem.createFire(FireObject.FIRETYP.BAR_TISCH_KLEIN);
			break;
		case 22: // BAR_TISCH_KLEIN_STUEHLE
			fireSystem.createFire(FireObject.FIRETYP.BAR_TISCH_KLEIN_STUEHLE);
			break;
		case 23: // CHEMIEKALIENFLACHE_6
			fireSystem.createFire(FireObject.FIRETYP.CHEMIEKALIENFLACHE_6);
			break;
		case 24: // CHEMIEKALIENFLACHE_7
			fireSystem.createFire(FireObject.FIRETYP.CHEMIEKALIENFLACHE_7);
			break;
		case 25: // GEPAECKROLLER
			fireSystem.createFire(FireObject.FIRETYP.GEPAECKROLLER);
			break;
		case 26: // GOLFTASCHE
			fireSystem.createFire(FireObject.FIRETYP.GOLFTASCHE);
			break;
		case 27: // HANDGEPAECK
			fireSystem.createFire(FireObject.FIRETYP.HANDGEPAECK);
			break;
		case 28: // HANDTASCHE
			fireSystem.createFire(FireObject.FIRETYP.HANDTASCHE);
			break;
		case 29: // KARTON_01
			fireSystem.createFire(FireObject.FIRETYP.KARTON_01);
			break;
		case 30: // KARTON_02
			fireSystem.createFire(FireObject.FIRETYP.KARTON_02);
			break;
		case 31: // KARTON_03
			fireSystem.createFire(FireObject.FIRETYP.KARTON_03);
			break;
		case 32: // KARTON_04
			fireSystem.createFire(FireObject.FIRETYP.KARTON_04);
			break;
		case 33: // KARTON_05
			fireSystem.createFire(FireObject.FIRETYP.KARTON_05);
			break;
		case 34: // KARTON_06A
			fireSystem.createFire(FireObject.FIRETYP.KARTON_06A);
			break;
		case 35: // KARTON_06B
			fireSystem.createFire(FireObject.FIRETYP.KARTON_06B);
			break;
		case 36: // KARTON_06C
			fireSystem.createFire(FireObject.FIRETYP.KARTON_06C);
			break;
		case 37: // KARTON_07
			fireSystem.createFire(FireObject.FIRETYP.KARTON_07);
			break;
		case 38: // KARTON_08
			fireSystem.createFire(FireObject.FIRETYP.KARTON_08);
			break;
		case 39: // KARTON_09
			fireSystem.createFire(FireObject.FIRETYP.KARTON_09);
			break;
		case 40: // KARTON_10
			fireSystem.createFire(FireObject.FIRETYP.KARTON_10);
			break;
		case 41: // KISSEN
			fireSystem.createFire(FireObject.FIRETYP.KISSEN);
			break;
		case 42: // KOFFER_01
			fireSystem.createFire(FireObject.FIRETYP.KOFFER_01);
			break;
		case 43: // KOFFER_02
			fireSystem.createFire(FireObject.FIRETYP.KOFFER_02);
			break;
		case 44: // KOFFER_03
			fireSystem.createFire(FireObject.FIRETYP.KOFFER_03);
			break;
		case 45: // KOFFER_04
			fireSystem.createFire(FireObject.FIRETYP.KOFFER_04);
			break;
		case 46: // KOSMETIKKOFFER
			fireSystem.createFire(FireObject.FIRETYP.KOSMETIKKOFFER);
			break;
		case 47: // LAPTOPTASCHE
			fireSystem.createFire(FireObject.FIRETYP.LAPTOPTASCHE);
			break;
		case 48: // MOTOROEL
			fireSystem.createFire(FireObject.FIRETYP.MOTOROEL);
			break;
		case 49: // MUELLTONNE_ZU
			fireSystem.createFire(FireObject.FIRETYP.MUELLTONNE_ZU);
			break;
		case 50: // PAKET
			fireSystem.createFire(FireObject.FIRETYP.PAKET);
			break;
		case 51: // REISETASCHE_1
			fireSystem.createFire(FireObject.FIRETYP.REISETASCHE_1);
			break;
		case 52: // REISETASCHE_5
			fireSystem.createFire(FireObject.FIRETYP.REISETASCHE_5);
			break;
		case 53: // ROLLKOFFER
			fireSystem.createFire(FireObject.FIRETYP.ROLLKOFFER);
			break;
		case 54: // RUCKSACK
			fireSystem.createFire(FireObject.FIRETYP.RUCKSACK);
			break;
		case 55: // SCHLAFSACK
			fireSystem.createFire(FireObject.FIRETYP.SCHLAFSACK);
			break;
		case 56: // TASCHE
			fireSystem.createFire(FireObject.FIRETYP.TASCHE);
			break;
		case 57: // TRAGETASCHE
			fireSystem.createFire(FireObject.FIRETYP.TRAGETASCHE);
			break;
		case 58: // HARTSCHALENKOFFER
			fireSystem.createFire(FireObject.FIRETYP.HARTSCHALENKOFFER);
			break;
		default: // MUELLEIMER_TERMINAL
			fireSystem.createFire(FireObject.FIRETYP.MUELLEIMER_TERMINAL);
			break;
		}
		
		// Score, type and size are set after the fire exists. KLEIN means the normal siren, small
		// music and closed gates at dispatch.
		ScoreGeschafft = SCORE_ELF_BRAND_KLEIN;
		einsatztyp = EINSATZTYP.BRANDEINSATZ;
		einsatzart = EINSATZART.KLEIN;
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = false;
		fahrzeugActivationFlorian2 = false;
		fahrzeugActivationFlorian3 = false;
		fahrzeugActivationFlorian4 = false;
		fahrzeugActivationFlorian5 = false;
		fahrzeugActivationFlorian6 = false;
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_BRAND_KLEIN";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		// Fixed position in the Einsatztyp clip list, shared with the TLF klein fire. The
		// inspector list must be at least this long.
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[23];
		
		// Einsatz bereit zum druecken der alarmtaste
		GameGlobals.alarmMissionReady = true;
	}
	
	/// <summary>
	/// Same flow as the ELF fire, but with seventeen fire types, size MITTEL and the flags Florian1
	/// to Florian3 set. Random.Range(0,17) yields 0 to 16, and 16 lands in the default case, so
	/// each type has a 1 in 17 chance. MITTEL opens the gates at dispatch and plays the small track
	/// three times in four.
	/// </summary>
	void createTLFBrandKleinAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = false;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
			
			// Feuer in Einsatz ausführung aktivieren
		int newIndex = Random.Range(0,17);
		switch (newIndex)
		{
		case 0: // FAHRWERKBRAND_757
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_757);
			break;
		case 1: // FAHRWERKBRAND_ANTONOV
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_ANTONOV);
			break;
		case 2: // FAHRWERKBRAND_707
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_707);
			break;
		case 3: // FAHRWERKBRAND_747
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_747);
			break;
		case 4: // FAHRWERKBRAND_A320
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_A320);
			break;
		case 5: // FAHRWERKBRAND_BAE
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_BAE);
			break;
		case 6: // FAHRWERKBRAND_PRIVATJET1
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_PRIVATJET1);
			break;
		case 7: // FAHRWERKBRAND_PRIVATJET2
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_PRIVATJET2);
			break;
		case 8: // TRANSFORMATORSTATION_01A
			fireSystem.createFire(FireObject.FIRETYP.TRANSFORMATORSTATION_01A);
			break;
		case 9: // TRANSFORMATORSTATION_01B
			fireSystem.createFire(FireObject.FIRETYP.TRANSFORMATORSTATION_01B);
			break;
		case 10: // OELTANK_01
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_01);
			break;
		case 11: // OELTANK_02_LARGE
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_02_LARGE);
			break;
		case 12: // OELTANK_02_MEDIUM
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_02_MEDIUM);
			break;
		case 13: // OELTANK_02_SMALL
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_02_SMALL);
			break;
		case 14: // OELTANK_03
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_03);
			break;
		case 15: // OELTANK_04
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_04);
			break;
		default: // GANGWAY_ANTRIEB
			fireSystem.createFire(FireObject.FIRETYP.GANGWAY_ANTRIEB);
			break;
		}
		
		ScoreGeschafft = SCORE_TLF_BRAND_KLEIN;
		einsatztyp = EINSATZTYP.BRANDEINSATZ;
		einsatzart = EINSATZART.MITTEL;
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		fahrzeugActivationFlorian4 = false;
		fahrzeugActivationFlorian5 = false;
		fahrzeugActivationFlorian6 = false;
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_BRAND_KLEIN";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[23];
		
		// Einsatz bereit zum druecken der alarmtaste
		GameGlobals.alarmMissionReady = true;
	}
	
	/// <summary>
	/// Fifty-way draw over the fire types in the switch: Random.Range(0,50) yields 0 to 49, and 49
	/// lands in the default case. Size GROSS selects the large siren and the big track. Florian1 to
	/// Florian4 are always dispatched, and exactly one of Florian5 and Florian6, depending on the
	/// player's vehicle.
	/// </summary>
	void createTLFBrandGrossAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = false;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
			
			// Feuer in Einsatz ausführung aktivieren
		int newIndex = Random.Range(0,50);
		switch (newIndex)
		{
		case 0: // FAHRWERKBRAND_757
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_757);
			break;
		case 1: // FAHRWERKBRAND_ANTONOV
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_ANTONOV);
			break;
		case 2: // FAHRWERKBRAND_707
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_707);
			break;
		case 3: // FAHRWERKBRAND_747
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_747);
			break;
		case 4: // FAHRWERKBRAND_A320
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_A320);
			break;
		case 5: // FAHRWERKBRAND_BAE
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_BAE);
			break;
		case 6: // FAHRWERKBRAND_PRIVATJET1
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_PRIVATJET1);
			break;
		case 7: // FAHRWERKBRAND_PRIVATJET2
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_PRIVATJET2);
			break;
		case 8: // TRANSFORMATORSTATION_01A
			fireSystem.createFire(FireObject.FIRETYP.TRANSFORMATORSTATION_01A);
			break;
		case 9: // TRANSFORMATORSTATION_01B
			fireSystem.createFire(FireObject.FIRETYP.TRANSFORMATORSTATION_01B);
			break;
		case 10: // OELTANK_01
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_01);
			break;
		case 11: // OELTANK_02_LARGE
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_02_LARGE);
			break;
		case 12: // OELTANK_02_MEDIUM
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_02_MEDIUM);
			break;
		case 13: // OELTANK_02_SMALL
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_02_SMALL);
			break;
		case 14: // OELTANK_03
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_03);
			break;
		case 15: // OELTANK_04
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_04);
			break;
		case 16: // HELICOPTER_BRAND_BELL
			fireSystem.createFire(FireObject.FIRETYP.HELICOPTER_BRAND_BELL);
			break;
		case 17: // HELICOPTER_BRAND_HUGHES
			fireSystem.createFire(FireObject.FIRETYP.HELICOPTER_BRAND_HUGHES);
			break;
		case 18: // SPORTFLUGZEUG_BRAND_CESSNA
			fireSystem.createFire(FireObject.FIRETYP.SPORTFLUGZEUG_BRAND_CESSNA);
			break;
		case 19: // SPORTFLUGZEUG_BRAND_BEECH
			fireSystem.createFire(FireObject.FIRETYP.SPORTFLUGZEUG_BRAND_BEECH);
			break;
		case 20: // PRIVATJET_01
			fireSystem.createFire(FireObject.FIRETYP.PRIVATJET_01);
			break;
		case 21: // PRIVATJET_02
			fireSystem.createFire(FireObject.FIRETYP.PRIVATJET_02);
			break;
		case 22: // GANGWAY_ANTRIEB
			fireSystem.createFire(FireObject.FIRETYP.GANGWAY_ANTRIEB);
			break;
		case 23: // GANGWAY_MAIN
			fireSystem.createFire(FireObject.FIRETYP.GANGWAY_MAIN);
			break;
		case 24: // CARGO_CONTAINER_1
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_1);
			break;
		case 25: // CARGO_CONTAINER_2
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_2);
			break;
		case 26: // CARGO_CONTAINER_3
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_3);
			break;
		case 27: // CARGO_CONTAINER_4
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_4);
			break;
		case 28: // CARGO_CONTAINER_5
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_5);
			break;
		case 29: // CARGO_CONTAINER_6
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_6);
			break;
		case 30: // CARGO_CONTAINER_7
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_7);
			break;
		case 31: // CARGO_CONTAINER_8
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_8);
			break;
		case 32: // CARGO_CONTAINER_9
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_9);
			break;
		case 33: // CARGO_CONTAINER_7
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_7);
			break;
		case 34: // VENT_1A
			fireSystem.createFire(FireObject.FIRETYP.VENT_1A);
			break;
		case 35: // VENT_1B
			fireSystem.createFire(FireObject.FIRETYP.VENT_1B);
			break;
		case 36: // VENT_2A
			fireSystem.createFire(FireObject.FIRETYP.VENT_2A);
			break;
		case 37: // VENT_2B
			fireSystem.createFire(FireObject.FIRETYP.VENT_2B);
			break;
		case 38: // VENT_3A
			fireSystem.createFire(FireObject.FIRETYP.VENT_3A);
			break;
		case 39: // VENT_3B
			fireSystem.createFire(FireObject.FIRETYP.VENT_3B);
			break;
		case 40: // VENT_3C
			fireSystem.createFire(FireObject.FIRETYP.VENT_3C);
			break;
		case 41: // VENT_3D
			fireSystem.createFire(FireObject.FIRETYP.VENT_3D);
			break;
		case 42: // VENT_3E
			fireSystem.createFire(FireObject.FIRETYP.VENT_3E);
			break;
		case 43: // VENT_3F
			fireSystem.createFire(FireObject.FIRETYP.VENT_3F);
			break;
		case 44: // VENT_3G
			fireSystem.createFire(FireObject.FIRETYP.VENT_3G);
			break;
		case 45: // VENT_4
			fireSystem.createFire(FireObject.FIRETYP.VENT_4);
			break;
		case 46: // VENT_5
			fireSystem.createFire(FireObject.FIRETYP.VENT_5);
			break;
		case 47: // VENT_6A
			fireSystem.createFire(FireObject.FIRETYP.VENT_6A);
			break;
		case 48: // VENT_6B
			fireSystem.createFire(FireObject.FIRETYP.VENT_6B);
			break;
		default: // WASSERTURM
			fireSystem.createFire(FireObject.FIRETYP.WASSERTURM);
			break;
		}
		
		ScoreGeschafft = SCORE_TLF_BRAND_GROSS;
		einsatztyp = EINSATZTYP.BRANDEINSATZ;
		einsatzart = EINSATZART.GROSS;
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		// When the player drives vehicle 4, Florian5 goes along with Florian4. For vehicle 3 and
		// every other index, Florian6 goes instead.
		if (GameGlobals.player_vehicle == 3)
		{
			fahrzeugActivationFlorian4 = true;
			fahrzeugActivationFlorian5 = false;
			fahrzeugActivationFlorian6 = true;
		}
		else if (GameGlobals.player_vehicle == 4)
		{
			fahrzeugActivationFlorian4 = true;
			fahrzeugActivationFlorian5 = true;
			fahrzeugActivationFlorian6 = false;
		}
		else
		{
			fahrzeugActivationFlorian4 = true;
			fahrzeugActivationFlorian5 = false;
			fahrzeugActivationFlorian6 = true;
		}
				
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_BRAND_GROSS";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[20];
		
		// Einsatz bereit zum druecken der alarmtaste
		GameGlobals.alarmMissionReady = true;
	}
	
	/// <summary>
	/// Uses the same fifty fire types as the TLF gross alarm and shares its HUD text and clip, but
	/// scores SCORE_DLK_BRAND and is sized MITTEL, so the music is the small track three times in
	/// four.
	/// </summary>
	void createDLKBrandAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = false;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
			
			// Feuer in Einsatz ausführung aktivieren
		int newIndex = Random.Range(0,50);
		switch (newIndex)
		{
		case 0: // FAHRWERKBRAND_757
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_757);
			break;
		case 1: // FAHRWERKBRAND_ANTONOV
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_ANTONOV);
			break;
		case 2: // FAHRWERKBRAND_707
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_707);
			break;
		case 3: // FAHRWERKBRAND_747
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_747);
			break;
		case 4: // FAHRWERKBRAND_A320
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_A320);
			break;
		case 5: // FAHRWERKBRAND_BAE
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_BAE);
			break;
		case 6: // FAHRWERKBRAND_PRIVATJET1
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_PRIVATJET1);
			break;
		case 7: // FAHRWERKBRAND_PRIVATJET2
			fireSystem.createFire(FireObject.FIRETYP.FAHRWERKBRAND_PRIVATJET2);
			break;
		case 8: // TRANSFORMATORSTATION_01A
			fireSystem.createFire(FireObject.FIRETYP.TRANSFORMATORSTATION_01A);
			break;
		case 9: // TRANSFORMATORSTATION_01B
			fireSystem.createFire(FireObject.FIRETYP.TRANSFORMATORSTATION_01B);
			break;
		case 10: // OELTANK_01
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_01);
			break;
		case 11: // OELTANK_02_LARGE
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_02_LARGE);
			break;
		case 12: // OELTANK_02_MEDIUM
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_02_MEDIUM);
			break;
		case 13: // OELTANK_02_SMALL
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_02_SMALL);
			break;
		case 14: // OELTANK_03
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_03);
			break;
		case 15: // OELTANK_04
			fireSystem.createFire(FireObject.FIRETYP.OELTANK_04);
			break;
		case 16: // HELICOPTER_BRAND_BELL
			fireSystem.createFire(FireObject.FIRETYP.HELICOPTER_BRAND_BELL);
			break;
		case 17: // HELICOPTER_BRAND_HUGHES
			fireSystem.createFire(FireObject.FIRETYP.HELICOPTER_BRAND_HUGHES);
			break;
		case 18: // SPORTFLUGZEUG_BRAND_CESSNA
			fireSystem.createFire(FireObject.FIRETYP.SPORTFLUGZEUG_BRAND_CESSNA);
			break;
		case 19: // SPORTFLUGZEUG_BRAND_BEECH
			fireSystem.createFire(FireObject.FIRETYP.SPORTFLUGZEUG_BRAND_BEECH);
			break;
		case 20: // PRIVATJET_01
			fireSystem.createFire(FireObject.FIRETYP.PRIVATJET_01);
			break;
		case 21: // PRIVATJET_02
			fireSystem.createFire(FireObject.FIRETYP.PRIVATJET_02);
			break;
		case 22: // GANGWAY_ANTRIEB
			fireSystem.createFire(FireObject.FIRETYP.GANGWAY_ANTRIEB);
			break;
		case 23: // GANGWAY_MAIN
			fireSystem.createFire(FireObject.FIRETYP.GANGWAY_MAIN);
			break;
		case 24: // CARGO_CONTAINER_1
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_1);
			break;
		case 25: // CARGO_CONTAINER_2
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_2);
			break;
		case 26: // CARGO_CONTAINER_3
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_3);
			break;
		case 27: // CARGO_CONTAINER_4
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_4);
			break;
		case 28: // CARGO_CONTAINER_5
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_5);
			break;
		case 29: // CARGO_CONTAINER_6
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_6);
			break;
		case 30: // CARGO_CONTAINER_7
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_7);
			break;
		case 31: // CARGO_CONTAINER_8
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_8);
			break;
		case 32: // CARGO_CONTAINER_9
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_9);
			break;
		case 33: // CARGO_CONTAINER_7
			fireSystem.createFire(FireObject.FIRETYP.CARGO_CONTAINER_7);
			break;
		case 34: // VENT_1A
			fireSystem.createFire(FireObject.FIRETYP.VENT_1A);
			break;
		case 35: // VENT_1B
			fireSystem.createFire(FireObject.FIRETYP.VENT_1B);
			break;
		case 36: // VENT_2A
			fireSystem.createFire(FireObject.FIRETYP.VENT_2A);
			break;
		case 37: // VENT_2B
			fireSystem.createFire(FireObject.FIRETYP.VENT_2B);
			break;
		case 38: // VENT_3A
			fireSystem.createFire(FireObject.FIRETYP.VENT_3A);
			break;
		case 39: // VENT_3B
			fireSystem.createFire(FireObject.FIRETYP.VENT_3B);
			break;
		case 40: // VENT_3C
			fireSystem.createFire(FireObject.FIRETYP.VENT_3C);
			break;
		case 41: // VENT_3D
			fireSystem.createFire(FireObject.FIRETYP.VENT_3D);
			break;
		case 42: // VENT_3E
			fireSystem.createFire(FireObject.FIRETYP.VENT_3E);
			break;
		case 43: // VENT_3F
			fireSystem.createFire(FireObject.FIRETYP.VENT_3F);
			break;
		case 44: // VENT_3G
			fireSystem.createFire(FireObject.FIRETYP.VENT_3G);
			break;
		case 45: // VENT_4
			fireSystem.createFire(FireObject.FIRETYP.VENT_4);
			break;
		case 46: // VENT_5
			fireSystem.createFire(FireObject.FIRETYP.VENT_5);
			break;
		case 47: // VENT_6A
			fireSystem.createFire(FireObject.FIRETYP.VENT_6A);
			break;
		case 48: // VENT_6B
			fireSystem.createFire(FireObject.FIRETYP.VENT_6B);
			break;
		default: // WASSERTURM
			fireSystem.createFire(FireObject.FIRETYP.WASSERTURM);
			break;
		}
		
		ScoreGeschafft = SCORE_DLK_BRAND;
		einsatztyp = EINSATZTYP.BRANDEINSATZ;
		einsatzart = EINSATZART.MITTEL;
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		// Random.Range(0,2) yields 0 or 1, so Florian4 with Florian6 and Florian4 with Florian5
		// each go half the time.
		if (Random.Range(0, 2) == 0)
		{
			fahrzeugActivationFlorian4 = true;
			fahrzeugActivationFlorian5 = false;
			fahrzeugActivationFlorian6 = true;
		}
		else
		{
			fahrzeugActivationFlorian4 = true;
			fahrzeugActivationFlorian5 = true;
			fahrzeugActivationFlorian6 = false;
		}		
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_BRAND_GROSS";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[20];
		
		// Einsatz bereit zum druecken der alarmtaste
		GameGlobals.alarmMissionReady = true;
	}
	
	/// <summary>
	/// The scene is built by the Oelfleck mission script rather than by fireSystem. All dispatch
	/// flags stay false, and size KLEIN skips opening the gates. The location lookup runs after
	/// initMission, so it uses whatever position einsatzPositionInSzene holds at that point.
	/// </summary>
	void createOelfleckStrasseAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = false;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		
		missionOelfleck.initMission(MissionOelfleck.OELFLECK_MISSION_TYP.OELFLECK);
		
		ScoreGeschafft = SCORE_OELFLECK;
		einsatztyp = EINSATZTYP.OELFLECK_STRASSE;
		einsatzart = EINSATZART.KLEIN;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = false;
		fahrzeugActivationFlorian2 = false;
		fahrzeugActivationFlorian3 = false;
		fahrzeugActivationFlorian4 = false;
		fahrzeugActivationFlorian5 = false;
		fahrzeugActivationFlorian6 = false;
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_OELFLECK";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[42];
		
		// Einsatz bereit zum druecken der alarmtaste
		GameGlobals.alarmMissionReady = true;
	}
	
	/// <summary>
	/// Burning variant of the Oelfleck mission. Completion needs both missionOelfleckActive and
	/// fireActive to clear, and Florian1 to Florian3 are dispatched.
	/// </summary>
	void createOelfleckStrasseBrandAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = false;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		
		missionOelfleck.initMission(MissionOelfleck.OELFLECK_MISSION_TYP.OELFLECK_BRAND);
		
		ScoreGeschafft = SCORE_OELFLECK_BRAND;
		einsatztyp = EINSATZTYP.OELFLECK_BRAND;
		einsatzart = EINSATZART.MITTEL;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		fahrzeugActivationFlorian4 = false;
		fahrzeugActivationFlorian5 = false;
		fahrzeugActivationFlorian6 = false;
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_OELFLECK_BRAND";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[43];
		
		// Einsatz bereit zum druecken der alarmtaste
		GameGlobals.alarmMissionReady = true;
	}
	
	/// <summary>
	/// Setup is left to MissionAuslaufendeFaesser. Florian1 to Florian3 plus Florian7 and Florian8
	/// are dispatched. Completion only waits for missionAuslaufendeFaesserActive to clear and shows
	/// no success message box.
	/// </summary>
	void createEMFAuslaufendeFaesserAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = false;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		
		missionAuslaufendeFaesser.initMission();
		
		ScoreGeschafft = SCORE_EMF_AUSLAUFENDE_FAESSER;
		einsatzart = EINSATZART.MITTEL;
		einsatztyp = EINSATZTYP.AUSLAUFENDE_FAESSER;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		fahrzeugActivationFlorian4 = false;
		fahrzeugActivationFlorian5 = false;
		fahrzeugActivationFlorian6 = false;
		fahrzeugActivationFlorian7 = true;
		fahrzeugActivationFlorian8 = true;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_AUSTRETENDE_SUBSTANZ_FASS";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[10];
		
		// Einsatz bereit zum druecken der alarmtaste
		GameGlobals.alarmMissionReady = true;
	}
	
	/// <summary>
	/// Same dispatch and flow as the Faesser alarm, with the container mission, score, text and
	/// clip.
	/// </summary>
	void createEMFAuslaufendeContainerAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = false;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		
		missionAuslaufendeContainer.initMission();
		
		ScoreGeschafft = SCORE_EMF_AUSLAUFENDE_CONTAINER;
		einsatzart = EINSATZART.MITTEL;
		einsatztyp = EINSATZTYP.AUSLAUFENDE_CONTAINER;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		fahrzeugActivationFlorian4 = false;
		fahrzeugActivationFlorian5 = false;
		fahrzeugActivationFlorian6 = false;
		fahrzeugActivationFlorian7 = true;
		fahrzeugActivationFlorian8 = true;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_AUSTRETENDE_SUBSTANZ_CONTAINER";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[9];
		
		// Einsatz bereit zum druecken der alarmtaste
		GameGlobals.alarmMissionReady = true;
	}
	
	/// <summary>
	/// Same dispatch and flow as the Faesser alarm, with the Koffer mission, score, text and clip.
	/// </summary>
	void createEMFAuslaufendeKofferAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = false;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		
		missionAuslaufendeKoffer.initMission();
		
		ScoreGeschafft = SCORE_EMF_AUSLAUFENDE_KOFFER;
		einsatzart = EINSATZART.MITTEL;
		einsatztyp = EINSATZTYP.AUSLAUFENDE_KOFFER;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		fahrzeugActivationFlorian4 = false;
		fahrzeugActivationFlorian5 = false;
		fahrzeugActivationFlorian6 = false;
		fahrzeugActivationFlorian7 = true;
		fahrzeugActivationFlorian8 = true;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_AUSTRETENDE_SUBSTANZ_GEPAECK";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[11];
		
		// Einsatz bereit zum druecken der alarmtaste
		GameGlobals.alarmMissionReady = true;
	}
	
	/// <summary>
	/// Every dispatch flag is set and werferfahrzeugeUseWerfer is true. No location or HUD text is
	/// set here, so the previous values stay. alarmMissionReady is cleared after initMission,
	/// replacing any value initMission left, so the state machine stays in ALARM_WAIT_FOR_EVENT
	/// until the flag becomes true again.
	/// </summary>
	void createFlugzeugNotlandungAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = true;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		
		missionNotlandung.initMission();		
		
		ScoreGeschafft = SCORE_NOTLANDUNG;
		einsatzart = EINSATZART.GROSS;
		einsatztyp = EINSATZTYP.NOTLANDUNG;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		fahrzeugActivationFlorian4 = true;
		fahrzeugActivationFlorian5 = true;
		fahrzeugActivationFlorian6 = true;
		fahrzeugActivationFlorian7 = true;
		fahrzeugActivationFlorian8 = true;
		fahrzeugActivationFlorian9 = true;
		fahrzeugActivationFlorian10 = true;
		fahrzeugActivationFlorian11 = true;
		
		GameGlobals.alarmMissionReady = false;
	}
	
	/// <summary>
	/// Every dispatch flag is set and werferfahrzeugeUseWerfer is true. Like the Notlandung alarm,
	/// it sets no location or HUD text and clears readiness after initMission. The ALARM_EINSATZ
	/// branch then reads burning_mission_fehlalarm to choose between the false-alarm path and the
	/// fire path.
	/// </summary>
	void createFlugzeugTriebwerkbrandAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = true;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		
		missionTriebwerkbrand.initMission();		
		
		ScoreGeschafft = SCORE_TRIEBWERKBRAND;
		einsatzart = EINSATZART.GROSS;
		einsatztyp = EINSATZTYP.TRIEBWERKBRAND;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		fahrzeugActivationFlorian4 = true;
		fahrzeugActivationFlorian5 = true;
		fahrzeugActivationFlorian6 = true;
		fahrzeugActivationFlorian7 = true;
		fahrzeugActivationFlorian8 = true;
		fahrzeugActivationFlorian9 = true;
		fahrzeugActivationFlorian10 = true;
		fahrzeugActivationFlorian11 = true;
		
		GameGlobals.alarmMissionReady = false;
	}
	
	/// <summary>
	/// Every dispatch flag is set, but werferfahrzeugeUseWerfer stays false. Readiness is cleared
	/// after initMission, as in the two methods above. The outcome test reads
	/// fahrwerk_mission_active and fahrwerk_mission_fehlalarm.
	/// </summary>
	void createFlugzeugFahrwerkueberhitzung()
	{
		GameGlobals.werferfahrzeugeUseWerfer = false;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		
		missionFahrwerkueberhitzung.initMission();
		
		ScoreGeschafft = SCORE_FAHRWERKUEBERHITZUNG;
		einsatzart = EINSATZART.GROSS;
		einsatztyp = EINSATZTYP.FAHRWERKUEBERHITZUNG;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		fahrzeugActivationFlorian4 = true;
		fahrzeugActivationFlorian5 = true;
		fahrzeugActivationFlorian6 = true;
		fahrzeugActivationFlorian7 = true;
		fahrzeugActivationFlorian8 = true;
		fahrzeugActivationFlorian9 = true;
		fahrzeugActivationFlorian10 = true;
		fahrzeugActivationFlorian11 = true;
		
		GameGlobals.alarmMissionReady = false;
	}
	
	/// <summary>
	/// Size KLEIN with all dispatch flags false. Only the location text and clip reach the HUD, so
	/// the type text and type clip keep whatever values they held before this call.
	/// </summary>
	void createTanksicherungAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = false;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		
		missionTanksicherung.initMission();
		
		ScoreGeschafft = SCORE_TANKSICHERUNG;
		einsatzart = EINSATZART.KLEIN;
		einsatztyp = EINSATZTYP.TANKSICHERUNG;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = false;
		fahrzeugActivationFlorian2 = false;
		fahrzeugActivationFlorian3 = false;
		fahrzeugActivationFlorian4 = false;
		fahrzeugActivationFlorian5 = false;
		fahrzeugActivationFlorian6 = false;
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		
		GameGlobals.alarmMissionReady = true;
	}
	
	/// <summary>
	/// Readiness is cleared before initMission, so any value the mission sets during its own setup
	/// is kept. Every dispatch flag is set, werferfahrzeugeUseWerfer is true, and the location is
	/// looked up after the mission exists.
	/// </summary>
	void createCrashPassagiermaschineAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = true;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		
		GameGlobals.alarmMissionReady = false;
		missionCrashPassagiermaschine.initMission();
		
		ScoreGeschafft = SCORE_CRASH_PASSGAGIERMASCHINE;
		einsatzart = EINSATZART.GROSS;
		einsatztyp = EINSATZTYP.CRASH_PASSAGIERMASCHINE;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		fahrzeugActivationFlorian4 = true;
		fahrzeugActivationFlorian5 = true;
		fahrzeugActivationFlorian6 = true;
		fahrzeugActivationFlorian7 = true;
		fahrzeugActivationFlorian8 = true;
		fahrzeugActivationFlorian9 = true;
		fahrzeugActivationFlorian10 = true;
		fahrzeugActivationFlorian11 = true;
		
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_CRASH_PASSAGIERMASCHINE";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[26];
	}
	
	/// <summary>
	/// Same order, dispatch and flags as the Passagiermaschine crash, with the Frachtmaschine
	/// mission, score and clip.
	/// </summary>
	void createCrashFrachtmaschineAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = true;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		
		GameGlobals.alarmMissionReady = false;
		missionCrashFrachtmaschine.initMission();
		
		ScoreGeschafft = SCORE_CRASH_FRACHTMASCHINE;
		einsatzart = EINSATZART.GROSS;
		einsatztyp = EINSATZTYP.CRASH_FRACHTMASCHINE;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		fahrzeugActivationFlorian4 = true;
		fahrzeugActivationFlorian5 = true;
		fahrzeugActivationFlorian6 = true;
		fahrzeugActivationFlorian7 = true;
		fahrzeugActivationFlorian8 = true;
		fahrzeugActivationFlorian9 = true;
		fahrzeugActivationFlorian10 = true;
		fahrzeugActivationFlorian11 = true;
		
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_CRASH_FRACHTMASCHINE";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[24];
	}
	
	/// <summary>
	/// Florian1 to Florian3 plus exactly one of Florian4, Florian5 and Florian6, each one in three.
	/// werferfahrzeugeUseWerfer stays false. Readiness is cleared before initMission, as in the
	/// other crash alarms.
	/// </summary>
	void createCrashSportmaschineAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = false;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		
		GameGlobals.alarmMissionReady = false;
		missionCrashSportmaschine.initMission();
		
		ScoreGeschafft = SCORE_CRASH_SPORTMASCHINE;
		einsatzart = EINSATZART.GROSS;
		einsatztyp = EINSATZTYP.CRASH_SPORTMASCHINE;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		
		// Random.Range(0,3) yields 0, 1 or 2: 0 sends Florian4, 1 sends Florian6 and 2 sends
		// Florian5.
		int newIndex = Random.Range(0, 3);
		if (newIndex == 0)
		{
			fahrzeugActivationFlorian4 = true;
			fahrzeugActivationFlorian5 = false;
			fahrzeugActivationFlorian6 = false;
		}
		else if (newIndex == 1)
		{
			fahrzeugActivationFlorian4 = false;
			fahrzeugActivationFlorian5 = false;
			fahrzeugActivationFlorian6 = true;
		}
		else
		{
			fahrzeugActivationFlorian4 = false;
			fahrzeugActivationFlorian5 = true;
			fahrzeugActivationFlorian6 = false;
		}
		
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_CRASH_SPORTMASCHINE";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[27];
	}
	
	/// <summary>
	/// Same dispatch pattern as the Sportmaschine crash, drawing one of Florian4 to Florian6 at one
	/// in three each, with the Heli mission, score and clip.
	/// </summary>
	void createCrashHeliAlarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = false;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		
		GameGlobals.alarmMissionReady = false;
		missionCrashHeli.initMission();
		
		ScoreGeschafft = SCORE_CRASH_HELI;
		einsatzart = EINSATZART.GROSS;
		einsatztyp = EINSATZTYP.CRASH_HELI;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		
		int newIndex = Random.Range(0, 3);
		if (newIndex == 0)
		{
			fahrzeugActivationFlorian4 = true;
			fahrzeugActivationFlorian5 = false;
			fahrzeugActivationFlorian6 = false;
		}
		else if (newIndex == 1)
		{
			fahrzeugActivationFlorian4 = false;
			fahrzeugActivationFlorian5 = false;
			fahrzeugActivationFlorian6 = true;
		}
		else
		{
			fahrzeugActivationFlorian4 = false;
			fahrzeugActivationFlorian5 = true;
			fahrzeugActivationFlorian6 = false;
		}
		
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_CRASH_HELICOPTER";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[25];
	}
	
	/// <summary>
	/// Florian5 and Florian6 always go, and Florian4 only when the player drives vehicle 4 or 5.
	/// The HUD reuses the BRAND_GROSS text and clip, and completion waits for fireActive to clear.
	/// </summary>
	void createKabinenbrandA320Alarm()
	{
		GameGlobals.werferfahrzeugeUseWerfer = false;
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		
		GameGlobals.alarmMissionReady = false;
		missionKabinenbrandA320.initMission();
		
		ScoreGeschafft = SCORE_KABINENBRAND_A320;
		einsatzart = EINSATZART.GROSS;
		einsatztyp = EINSATZTYP.KABINENBRAND_A320;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		
		fahrzeugActivationFlorian4 = false;
		if (GameGlobals.player_vehicle == 4 | GameGlobals.player_vehicle == 5)
			fahrzeugActivationFlorian4 = true;
		fahrzeugActivationFlorian5 = true;
		fahrzeugActivationFlorian6 = true;
		
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_BRAND_GROSS";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[20];
	}
	
	/// <summary>
	/// Readiness is set at the start, before initMission. This is the only create method that sets
	/// innenbrandActive to true. Completion waits for GameGlobals.bergungActive to clear.
	/// </summary>
	void createTLFBergungsAlarm()
	{
		GameGlobals.alarmMissionReady = true;
		
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = true;
		GameGlobals.werferfahrzeugeUseWerfer = false;
		missionBergung.initMission();
		
		ScoreGeschafft = SCORE_TLF_BERGUNG;
		einsatzart = EINSATZART.MITTEL;
		einsatztyp = EINSATZTYP.BERGUNG;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		fahrzeugActivationFlorian4 = false;
		fahrzeugActivationFlorian5 = false;
		fahrzeugActivationFlorian6 = false;
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_BRAND_INNEN_BERGUNG";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[22];
	}
	
	/// <summary>
	/// Shares MissionBergung with the TLF Bergung alarm, but leaves innenbrandActive false and is
	/// sized GROSS. Florian4 always goes, plus one of Florian5 and Florian6 at even odds.
	/// </summary>
	void createDLKBergungsAlarm()
	{
		GameGlobals.alarmMissionReady = true;
		
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		GameGlobals.werferfahrzeugeUseWerfer = false;
		missionBergung.initMission();
		
		ScoreGeschafft = SCORE_DLK_BRAND_BERGUNG;
		einsatzart = EINSATZART.GROSS;
		einsatztyp = EINSATZTYP.BERGUNG;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		fahrzeugActivationFlorian4 = true;
		if (Random.Range(0, 2) == 0)
		{
			fahrzeugActivationFlorian5 = true;
			fahrzeugActivationFlorian6 = false;
		}
		else
		{
			fahrzeugActivationFlorian5 = false;
			fahrzeugActivationFlorian6 = true;
		}
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.alarmbefehlTextIDEinsatztyp = "ID_ALARMBEFEHL_EINSATZTYP_BRAND_DACH_BERGUNG";
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatztyp = sampleListEinsatzbefehlEinsatztyp[19];
	}
	
	/// <summary>
	/// The behaviour and clothing values set here depend on the player's vehicle. They survive
	/// because alarmUpdate zeroes all of them before calling this method, and writing them here
	/// overrides those zeros. Only the location text and clip reach the HUD. After completion the
	/// closing step runs without waiting for the F key.
	/// </summary>
	void createBMAAlarm()
	{
		GameGlobals.alarmMissionReady = true;
		
		GameGlobals.missionFehlalarm = false;
		GameGlobals.innenbrandActive = false;
		GameGlobals.werferfahrzeugeUseWerfer = false;
		missionBMA.initMission();
		
		ScoreGeschafft = SCORE_BMA;
		einsatzart = EINSATZART.MITTEL;
		einsatztyp = EINSATZTYP.BMA;
		
		// set feuerwehrfahrzeuge aktivierung
		fahrzeugActivationFlorian1 = true;
		fahrzeugActivationFlorian2 = true;
		fahrzeugActivationFlorian3 = true;
		
		
		if (GameGlobals.player_vehicle == 0)
		{
			fahrzeugActivationFlorian4 = true;
			fahrzeugActivationFlorian5 = true;
			fahrzeugActivationFlorian6 = false;
			
			// 2 + Random.Range(0,2) is 2 or 3 at even odds. One crew gets that random value and
			// the other crew gets 1; which crews depends on the vehicle branch.
			GameGlobals.verhaltenF04 = 2 + Random.Range(0,2);
			GameGlobals.verhaltenF05 = 1;
		}
		else if (GameGlobals.player_vehicle == 3)
		{
			fahrzeugActivationFlorian4 = true;
			fahrzeugActivationFlorian5 = true;
			fahrzeugActivationFlorian6 = true;
			
			GameGlobals.verhaltenF05 = 2 + Random.Range(0,2);
			GameGlobals.verhaltenF06 = 1;
		}
		else if (GameGlobals.player_vehicle == 4)
		{
			fahrzeugActivationFlorian4 = true;
			fahrzeugActivationFlorian5 = true;
			fahrzeugActivationFlorian6 = true;
			
			GameGlobals.verhaltenF04 = 1;
			GameGlobals.verhaltenF06 = 2+ Random.Range(0,2);
		}
		else
		{
			fahrzeugActivationFlorian4 = true;
			fahrzeugActivationFlorian5 = true;
			fahrzeugActivationFlorian6 = true;
			
			GameGlobals.verhaltenF04 = 2 + Random.Range(0,2);
			GameGlobals.verhaltenF05 = 1;
		}
		
		fahrzeugActivationFlorian7 = false;
		fahrzeugActivationFlorian8 = false;
		fahrzeugActivationFlorian9 = false;
		fahrzeugActivationFlorian10 = false;
		fahrzeugActivationFlorian11 = false;
		
		// Clothing value 1 for F04 to F06 on every BMA alarm, whatever the player's vehicle.
		GameGlobals.anzugF04 = 1;
		GameGlobals.anzugF05 = 1;
		GameGlobals.anzugF06 = 1;
		
		GameGlobals.alarmEinsatzort = FindEinsatzort(GameGlobals.einsatzPositionInSzene);
		hudDisplay.alarmbefehlTextIDEinsatzort = GameGlobals.alarmEinsatzort.textEinsatzort;
		hudDisplay.sampleEinsatzbefehlEinsatzort = GameGlobals.alarmEinsatzort.vocalEinsatzort;
	}
	
	/// <summary>
	/// Counts alarmCreateTimer down and sets doAlarm once it falls below zero. The early returns
	/// for training mode, an allowed shift end and the 7:20 to 7:59 window stop the countdown
	/// itself, not just the alarm, so the remaining time is kept for later. While the player sleeps
	/// the timer runs six times as fast: 120 seconds left run out in 20 seconds.
	/// </summary>
	void doAlarmTimer()
	{
		doAlarm = false;
		
		// falls Trainingsmodus, so gibt es keine Alarme
		if (GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.TRAINING)
			return;
		
		// wenn wache nicht verlassen werden kann ist schichtende ==> so gibt es keinen alarm mehr
		if (GameGlobals.schichtBeendenErlaubt)
			return;
		
		// Hour 7 with minutes of 20 or more, which is 7:20 to 7:59. At 8:00 the hour test fails
		// and counting resumes.
		if ((visky.time_hour >= 7) && (visky.time_hour < 8) && (visky.time_minutes >= 20))
			return;
		
		if (GameGlobals.player_mode != GameGlobals.PLAYER_MODE.SCHLAFEN)
		{
			alarmCreateTimer -= Time.deltaTime;
		}
		else
		{
			alarmCreateTimer -= Time.deltaTime * 6.0f;
		}
		
		// In the cheat build with einsatzerzeugung off, the timer is reset to 500 on every call,
		// so it cannot run out. The J key below is then the only trigger.
		if (mainGame.cheat_version & !mainGame.einsatzerzeugung)
			alarmCreateTimer = 500.0f;
		
		if (alarmCreateTimer < 0.0f)
		{
			doAlarm = true;
		}
		else
		{
			if (mainGame.cheat_version && !mainGame.einsatzerzeugung && Input.GetKeyDown(KeyCode.J))
				doAlarm = true;
		}
	}
	
	/// <summary>
	/// Advances the alarm state machine by one step per call. KEIN_ALARM runs the countdown and
	/// creates an alarm. ALARM_WAIT_FOR_EVENT dispatches once the mission is ready.
	/// ALARM_AUSRUECKEN waits for the player to reach the scene. ALARM_EINSATZ polls the completion
	/// flag. ALARM_BEENDET tidies up and awards the score. Only one branch runs per call, so each
	/// transition takes effect on the next call.
	/// </summary>
	public void alarmUpdate()
	{
		// Check auf Alarm erzeugung
		if (GameGlobals.alarmState == GameGlobals.AlarmState.KEIN_ALARM)
		{
			// Timer muss auch beim schlafen modus runterlaufen!!!
			doAlarmTimer();

			// The fire flag, the right-of-way counters and all clothing and behaviour values are
			// reset before the alarm is chosen. The create method therefore starts from zeros and
			// may override some of them, as createBMAAlarm does.
			if (doAlarm)
			{
				GameGlobals.fireActive = false;
				// Wegerecht zurücksetzen, falls alarm während wegerecht läuft
				GameGlobals.wegrechtCounter1 = 0.0f;
				GameGlobals.wegrechtCounter2 = 0.0f;
				GameGlobals.wegrechtCounter3 = 0.0f;
				
				// The next delay is drawn now, but counting resumes only after this alarm has
				// closed and the state is back to KEIN_ALARM.
				alarmCreateTimer = Random.Range(70.0f, 320.0f);
				// set clothes of firemen
				GameGlobals.anzugF04 = 0;
				GameGlobals.anzugF05 = 0;
				GameGlobals.anzugF06 = 0;
				GameGlobals.anzugF07 = 0;
				GameGlobals.anzugF08 = 0;
				GameGlobals.anzugF09 = 0;
				
				GameGlobals.verhaltenF02 = 0;
				GameGlobals.verhaltenF03 = 0;
				GameGlobals.verhaltenF04 = 0;
				GameGlobals.verhaltenF05 = 0;
				GameGlobals.verhaltenF06 = 0;
				GameGlobals.verhaltenF07 = 0;
				GameGlobals.verhaltenF08 = 0;
				GameGlobals.verhaltenF09 = 0;
				
				
				// Brandalarm
				if (GameGlobals.player_vehicle == 0)
				{
					// ELF-Fahrer
					int a1 = Random.Range(0,10);
					// Random.Range(0,10) yields 0 to 9: 7 to 9 give a BMA alarm (3 in 10) and 0 to
					// 6 the ELF fire (7 in 10).
					if (a1 >= 7)
						createBMAAlarm();
					else
						createELFBrandAlarm();
				}
				else if (GameGlobals.player_vehicle == 3)
				{
					// TLF-Fahrer
					int a1 = Random.Range(0,18);
					// Random.Range(0,18) yields 0 to 17. Values 14 to 17 give the TLF klein fire
					// (4 in 18), and each lower pair of values (2 in 18) picks one of the other
					// seven alarms in the order written.
					if (a1 >= 14)
						createTLFBrandKleinAlarm();	
					else if (a1 >= 12)
						createELFBrandAlarm();
					else if (a1 >= 10)
						createBMAAlarm();
					else if (a1 >= 8)
						createFlugzeugFahrwerkueberhitzung();
					else if (a1 >= 6)
						createOelfleckStrasseAlarm();
					else if (a1 >= 4)
						createKabinenbrandA320Alarm();
					else if (a1 >= 2)
						createTLFBergungsAlarm();					
					else
						createOelfleckStrasseBrandAlarm();					
				}
				else if ((GameGlobals.player_vehicle == 4) | (GameGlobals.player_vehicle == 5))
				{
					// GTLF-Fahrer
					int a1 = Random.Range(0,20);
					// Random.Range(0,20) yields 0 to 19, and each pair of values selects one of
					// ten alarms, so each alarm has a 1 in 10 chance. Vehicles 4 and 5 share this
					// table.
					if (a1 >= 18)
						createTLFBrandKleinAlarm();
					else if (a1 >= 16)
						createTLFBrandGrossAlarm();
					else if (a1 >= 14)
						createOelfleckStrasseAlarm();
					else if (a1 >= 12)
						createFlugzeugFahrwerkueberhitzung();
					else if (a1 >= 10)
						createCrashHeliAlarm();
					else if (a1 >= 8)
						createCrashSportmaschineAlarm();
					else if (a1 >= 6)
						createFlugzeugTriebwerkbrandAlarm();
					else if (a1 >= 4)
						createKabinenbrandA320Alarm();
					else if (a1 >= 2)
						createTLFBergungsAlarm();					
					else
						createOelfleckStrasseBrandAlarm();
				}
				else if (GameGlobals.player_vehicle == 6)
				{
					// EMF-Fahrer
					int a1 = Random.Range(0,8);
					// Random.Range(0,8): 5 to 7 give BMA (3 in 8), 3 and 4 the ELF fire (2 in 8),
					// and 2, 1 and 0 one each of Faesser, Container and Koffer (1 in 8 each).
					if (a1 >= 5)
						createBMAAlarm();
					else if (a1 >= 3)
						createELFBrandAlarm();
					else if (a1 >= 2)
						createEMFAuslaufendeFaesserAlarm();
					else if (a1 >= 1)
						createEMFAuslaufendeContainerAlarm();
					else
						createEMFAuslaufendeKofferAlarm();
				}
				else if (GameGlobals.player_vehicle == 7)
				{
					// SUB-Fahrer
					int a1 = Random.Range(0,10);
					// Random.Range(0,10): 5 to 9 give the Oelfleck alarm (half), 3 and 4 Container
					// and 1 and 2 Faesser (2 in 10 each), and 0 Koffer (1 in 10).
					if (a1 >= 5)
						createOelfleckStrasseAlarm();
					else if (a1 >= 3)
						createEMFAuslaufendeContainerAlarm();
					else if (a1 >= 1)
						createEMFAuslaufendeFaesserAlarm();
					else
						createEMFAuslaufendeKofferAlarm();
				}
				else if (GameGlobals.player_vehicle == 8)
				{
					// DLK_Fahrer
					int a1 = Random.Range(0,4);
					// Random.Range(0,4): 1 to 3 give the DLK fire (3 in 4) and 0 the DLK Bergung
					// (1 in 4).
					if (a1 >= 1)
						createDLKBrandAlarm();
					else
						createDLKBergungsAlarm();
				}
				else
				{
					// Zugführer
					int a1 = Random.Range(0,18);
					// Every vehicle index not matched above lands here. Random.Range(0,18): 14 to
					// 17 give TLF gross (4 in 18), and each lower pair of values (2 in 18) picks
					// one of the seven alarms in the order written.
					if (a1 >= 14)
						createTLFBrandGrossAlarm();
					else if (a1 >= 12)
						createCrashSportmaschineAlarm();
					else if (a1 >= 10)
						createCrashHeliAlarm();
					else if (a1 >= 8)
						createFlugzeugNotlandungAlarm();
					else if (a1 >= 6)
						createFlugzeugTriebwerkbrandAlarm();
					else if (a1 >= 4)
						createTanksicherungAlarm();
					else if (a1 >= 2)
						createCrashPassagiermaschineAlarm();
					else
						createCrashFrachtmaschineAlarm();
				}
				
				// Set even when the create method left alarmMissionReady false; the next branch
				// then waits until the flag turns true.
				GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_WAIT_FOR_EVENT;
			}
		}

		// Warten bis Einsaztz erzeugt wurde
		else if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_WAIT_FOR_EVENT)
		{
			// Reached on a later call than creation. Readiness is the only gate, and nothing in
			// this branch times out while waiting for it.
			if (GameGlobals.alarmMissionReady)
			{
				GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_AUSRUECKEN;
				// Wegerecht zurücksetzen, falls alarm während wegerecht läuft
				GameGlobals.wegrechtCounter1 = 0.0f;
				GameGlobals.wegrechtCounter2 = 0.0f;
				GameGlobals.wegrechtCounter3 = 0.0f;
				
				// Only non-KLEIN alarms open every gate and set blockTore. The closing step clears
				// blockTore and asks for the gates to close.
				if (einsatzart != EINSATZART.KLEIN)
				{
					GameGlobals.open_all_gates = true;
					GameGlobals.blockTore = true;
				}
				
				// fahrzeuge freigeben
				einsatzkraefte.alarmierungF01 = fahrzeugActivationFlorian1;
				einsatzkraefte.alarmierungF02 = fahrzeugActivationFlorian2;
				einsatzkraefte.alarmierungF03 = fahrzeugActivationFlorian3;
				einsatzkraefte.alarmierungF04 = fahrzeugActivationFlorian4;
				einsatzkraefte.alarmierungF05 = fahrzeugActivationFlorian5;
				einsatzkraefte.alarmierungF06 = fahrzeugActivationFlorian6;
				einsatzkraefte.alarmierungF07 = fahrzeugActivationFlorian7;
				einsatzkraefte.alarmierungF08 = fahrzeugActivationFlorian8;
				einsatzkraefte.alarmierungF09 = fahrzeugActivationFlorian9;
				einsatzkraefte.alarmierungF10 = fahrzeugActivationFlorian10;
				einsatzkraefte.alarmierungF11 = fahrzeugActivationFlorian11;
				
				createAlarmSounds();
				
				// One index selects both the text and the voice clip of the closing phrase,
				// keeping them in step.
				int newIndex = Random.Range(0,5);
				hudDisplay.alarmbefehlTextIDEinsatzSchlussworte = schlussworteTexts[newIndex];
				hudDisplay.sampleEinsatzbefehlSchlusswort = sampleListEinsatzbefehlSchlusswort[newIndex];
				hudDisplay.showMessageBoxAlarmbefehl = true;
				// Restarts the spoken order from its first part, with the closing phrase chosen
				// above.
				hudDisplay.einsatzbefehlSampleMode = 0;
				
				hudDisplay.showCountdown = true;
				hudDisplay.stopCountdown = false;
				
				hudDisplay.showScoreTime = false;
				GameGlobals.mission_time_gone = false;
				// The countdown starts at 3:00 and keeps running until arrival, where
				// showCountdown is switched off and the score time is shown instead.
				GameGlobals.mission_time_minutes = 3;
				GameGlobals.mission_time_seconds = 0;
				GameGlobals.mission_time_mseconds = 0.0f;
				
				if (einsatzart == EINSATZART.KLEIN)
				{
					musicManager.startMusic(musicManager.trackAlarmSmall);
				}
				else if (einsatzart == EINSATZART.GROSS)
				{
					musicManager.startMusic(musicManager.trackAlarmBig);
				}
				else
				{
					// Random.Range(0,4) yields 0 to 3, so a MITTEL alarm plays the small track for
					// 1 to 3 (3 in 4) and the big track for 0 (1 in 4).
					if (Random.Range(0, 4) != 0)
						musicManager.startMusic(musicManager.trackAlarmSmall);
					else
						musicManager.startMusic(musicManager.trackAlarmBig);
				}
			}
		}
		// EINSATZ AUSFUEHREN
		else if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_AUSRUECKEN)
		{
			// Auslösen der Einsatzkrafteausrückung erfolgte. Fertigstellung des gewünschten Auftrags wird nun abgewartet
			// flag auf false, damit keine weiteren einsaetze aufpoppen
			GameGlobals.alarmMissionReady = false;
			
			// alarmMissionReady is cleared on every call in this state, so no further dispatch can
			// happen. The distance is measured from the player on foot, or from the player's
			// vehicle while driving.
			Vector3 tmpPos = Player.transform.position;
			if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN)
			{
				tmpPos = GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].transform.position;
			}
			
			Vector3 pos1 = tmpPos; Vector3 pos2 = GameGlobals.einsatzPositionInSzene;
			// Heights are zeroed so only the horizontal distance counts. Example: player at (30,
			// 5, 40) and scene at (0, 0, 0) give 50, which is inside a radius of 100.
			pos1.y = 0; pos2.y = 0;
			// The radius comes from FindEinsatzort, which uses the location's own value, or from
			// SetEinsatzort, which fixes it at 100.
			if (Vector3.Distance(pos1, pos2) < GameGlobals.einsatzAnfahrtRadius)
			{
				hudDisplay.showCountdown = false;
				hudDisplay.showScoreTime = true;
				
				hudDisplay.energybarActive = true;
				// Arrival resets the player's damage and shows the energy bar, which the closing
				// step hides again.
				GameGlobals.playerDamage = 0.0f;
				// play vocal message "RESCUE IN RANGE"
				vocal = (GameObject)Instantiate(sfxVocal);
				vocal.transform.parent = Player.transform;
				vocal.transform.localPosition = Vector3.zero;
				// The arrival clip is chosen by the player's vehicle index.
				vocal.GetComponent<AudioSource>().clip = sampleListEinsatzortEingetroffen[GameGlobals.player_vehicle];
				vocal.active = true;
				
				// The null test also skips clones that were already destroyed, because destroyed
				// Unity objects compare equal to null.
				for (int index = 0; index < numberSpeaker; index++)
				{
					if (lautsprecherObj[index] != null)
					{
						lautsprecherObj[index].GetComponent<AudioSource>().Stop();
						Destroy(lautsprecherObj[index]);
					}
				}

				GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_EINSATZ;
			}
		}
		// EINSATZ PRUEFEN
		else if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_EINSATZ)
		{
			// Each type polls a global flag owned by its mission script or by the fire system and
			// closes the alarm once that flag clears. The Faesser, Container, Koffer,
			// Tanksicherung and BMA types close without a success message box.
			if (einsatztyp == EINSATZTYP.BRANDEINSATZ)
			{
				if (!GameGlobals.fireActive)
				{
					hudDisplay.messageBoxTextID = "ID_BRANDEINSATZ_ERFOLGREICH";
					hudDisplay.showMessageBox = true;
					
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}
			}
			else if (einsatztyp == EINSATZTYP.BERGUNG)
			{
				if (!GameGlobals.bergungActive)
				{
					hudDisplay.messageBoxTextID = "ID_BERGUNG_ERFOLGREICH";
					hudDisplay.showMessageBox = true;
					
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}
			}
			else if (einsatztyp == EINSATZTYP.OELFLECK_STRASSE)
			{
				if (!GameGlobals.missionOelfleckActive)
				{
					hudDisplay.messageBoxTextID = "ID_OELFELCK_ERFOLGREICH";
					hudDisplay.showMessageBox = true;
					
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}
			}
			else if (einsatztyp == EINSATZTYP.OELFLECK_BRAND)
			{
				// Both the Oelfleck mission and any fire must be finished.
				if (!GameGlobals.missionOelfleckActive & !GameGlobals.fireActive)
				{
					hudDisplay.messageBoxTextID = "ID_OELFELCK_ERFOLGREICH";
					hudDisplay.showMessageBox = true;
					
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}
			}
			else if (einsatztyp == EINSATZTYP.AUSLAUFENDE_FAESSER)
			{					
				if (!GameGlobals.missionAuslaufendeFaesserActive)
				{
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}
			}
			else if (einsatztyp == EINSATZTYP.AUSLAUFENDE_CONTAINER)
			{					
				if (!GameGlobals.missionAuslaufendeContainerActive)
				{
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}	
			}
			else if (einsatztyp == EINSATZTYP.AUSLAUFENDE_KOFFER)
			{					
				if (!GameGlobals.missionAuslaufendeKofferActive)
				{
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}
			}
			else if (einsatztyp == EINSATZTYP.NOTLANDUNG)
			{					
				if (!GameGlobals.fireActive)
				{
					hudDisplay.messageBoxTextID = "ID_NOTLANDUNG_FLUGZEUG_ERFOLGREICH";
					hudDisplay.showMessageBox = true;
					
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}
			}
			else if (einsatztyp == EINSATZTYP.TRIEBWERKBRAND)
			{
				// fehlalarm
				if (GameGlobals.burning_mission_fehlalarm)
				{
					// False-alarm path: waits for burning_mission_active to clear and awards half
					// the score, 250 / 2 = 125, without a message box.
					if (!GameGlobals.burning_mission_active)
					{
						ScoreGeschafft = ScoreGeschafft / 2;
						GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
						einsatzkraefte.ResetCharacters();
					}
				}
				// wirklicher brandeinsatz
				else
				{
					// Fire path: full score once no fire is active.
					if (!GameGlobals.fireActive)
					{
						hudDisplay.messageBoxTextID = "ID_TRIEBWERKBRAND_ERFOLGREICH";
						hudDisplay.showMessageBox = true;
						
						GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
						einsatzkraefte.ResetCharacters();
					}
				}
				
			}
			else if (einsatztyp == EINSATZTYP.FAHRWERKUEBERHITZUNG)
			{
				// The outcome is judged only once the mission flag clears. The false-alarm flag
				// then decides between the full score with a message and half the score without
				// one.
				if (!GameGlobals.fahrwerk_mission_active)
				{
					// bei richtigem einsatz
					if (!GameGlobals.fahrwerk_mission_fehlalarm)
					{
						hudDisplay.messageBoxTextID = "ID_FAHRWERKUEBERHITZUNG_ERFOLGREICH";
						hudDisplay.showMessageBox = true;
						
						GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
						einsatzkraefte.ResetCharacters();
					}
					// bei fehlalarm
					else
					{
						// Example: SCORE_FAHRWERKUEBERHITZUNG 250 becomes 125.
						ScoreGeschafft = ScoreGeschafft / 2;						
						GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
						einsatzkraefte.ResetCharacters();
					}
				}
			}
			else if (einsatztyp == EINSATZTYP.CRASH_HELI)
			{					
				if (!GameGlobals.missionCrashHeliActive)
				{
					hudDisplay.messageBoxTextID = "ID_CRASH_MISSION_ERFOLGREICH";
					hudDisplay.showMessageBox = true;
					
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}
			}
			else if (einsatztyp == EINSATZTYP.CRASH_FRACHTMASCHINE)
			{					
				if (!GameGlobals.missionCrashFrachtmaschineActive)
				{
					hudDisplay.messageBoxTextID = "ID_CRASH_MISSION_ERFOLGREICH";
					hudDisplay.showMessageBox = true;
					
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}
			}
			else if (einsatztyp == EINSATZTYP.CRASH_PASSAGIERMASCHINE)
			{					
				if (!GameGlobals.missionCrashPassagiermaschineActive)
				{
					hudDisplay.messageBoxTextID = "ID_CRASH_MISSION_ERFOLGREICH";
					hudDisplay.showMessageBox = true;
					
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}
			}
			else if (einsatztyp == EINSATZTYP.CRASH_SPORTMASCHINE)
			{					
				if (!GameGlobals.missionCrashSportmaschineActive)
				{
					hudDisplay.messageBoxTextID = "ID_CRASH_MISSION_ERFOLGREICH";
					hudDisplay.showMessageBox = true;
					
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}
			}
			else if (einsatztyp == EINSATZTYP.TANKSICHERUNG)
			{					
				if (!GameGlobals.missionTanksicherungActive)
				{
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}
			}
			else if (einsatztyp == EINSATZTYP.KABINENBRAND_A320)
			{					
				if (!GameGlobals.fireActive)
				{
					hudDisplay.messageBoxTextID = "ID_BRANDEINSATZ_ERFOLGREICH";
					hudDisplay.showMessageBox = true;
					
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}
			}
			else if (einsatztyp == EINSATZTYP.BMA)
			{					
				// A BMA alarm needs both its own mission and any fire to be finished.
				if (!GameGlobals.missionBMAActive & !GameGlobals.fireActive)
				{
					GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_BEENDET;
					einsatzkraefte.ResetCharacters();
				}
			}
		}
		else if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_BEENDET &
				(Input.GetKeyDown(KeyCode.F) | einsatztyp == EINSATZTYP.BMA))
		{
			// Closing step, entered in ALARM_BEENDET when F is pressed, or at once for BMA alarms.
			// It hides the HUD parts, plays a voice line unless the alarm was BMA, takes away
			// equipment the player's vehicle does not carry, resets the AI vehicles, closes the
			// gates, restores the idle music, returns to KEIN_ALARM and awards the score.
			hudDisplay.showMessageBox = false;
			hudDisplay.energybarActive = false;
			hudDisplay.fassanzeigeActive = false;
			
			if (einsatztyp != EINSATZTYP.BMA)
			{
				// play vocal message "Ist gut, alle Mann wieder ein!" bzw. "Letzt Meldungen sagten mir, das es keinen Brand gab, aber ich schicke sicherheitshalber noch ein Einsatzteam vorbei!"
				vocal = (GameObject)Instantiate(sfxVocal);
				vocal.transform.parent = Player.transform;
				vocal.transform.localPosition = Vector3.zero;
				// Random.Range(0,4) == 0 picks the Verstanden clip one time in four; otherwise the
				// FreiAufFunk clip plays.
				if (Random.Range(0, 4) == 0)
					vocal.GetComponent<AudioSource>().clip = sampleListVerstanden[GameGlobals.player_vehicle];
				else
					vocal.GetComponent<AudioSource>().clip = smapleListFreiAufFunk[GameGlobals.player_vehicle];
					
				vocal.active = true;
			}
			

			// Wenn Spieler mit dem Feuerlöscher bzw. Strahlrohr rumläuft das Item wieder auf nichts setzen
			if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.FEUERLOESCHER & GameGlobals.player_vehicle != 0 & GameGlobals.player_vehicle != 6)
				GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
			
			// Each of these rules takes an item away unless the player's vehicle index is in the
			// set named in its condition. The extinguisher stays only with vehicles 0 and 6, the
			// HOLSTRAHLROHR only with 3, 4, 5 and 8.
			if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.HOLSTRAHLROHR &
				GameGlobals.player_vehicle != 3 & GameGlobals.player_vehicle != 4 & GameGlobals.player_vehicle != 5 & GameGlobals.player_vehicle != 8)
				GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
			
			// Wenn Spieler mit Absperrhütten rumläuft müssen die Absperrhütten aus der Szenerie gelöscht werden
			if (GameGlobals.countAbsperrhuete != 0 & GameGlobals.player_vehicle != 3 & GameGlobals.player_vehicle != 4 & GameGlobals.player_vehicle != 5 &
				GameGlobals.player_vehicle != 7 & GameGlobals.player_vehicle != 8)
			{
				// Placed cones are destroyed unless the player's vehicle is 3, 4, 5, 7 or 8.
				for(int index = 0; index < GameGlobals.countAbsperrhuete; index++)
				{
					Destroy(GameGlobals.absperrhuetePlaced[index]);
				}
			}
			
			if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ABSPERRHUT &
				(GameGlobals.player_vehicle != 3 & GameGlobals.player_vehicle != 4 & GameGlobals.player_vehicle != 5 & GameGlobals.player_vehicle != 7 & GameGlobals.player_vehicle != 8))
			{
				GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
			}
			
			// atemschutz stays on only for vehicles 3, 4, 5 and 8, and abcschutz below only for
			// vehicle 7.
			if (GameGlobals.atemschutz & GameGlobals.player_vehicle != 3 & GameGlobals.player_vehicle != 4 & GameGlobals.player_vehicle != 5 & GameGlobals.player_vehicle != 8)
				GameGlobals.atemschutz = false;
			
			// Wenn Spieler Schutzanzug an hat und nicht als ABC-Zugführer unterwegs ist bzw. Atemschutzmaske trägt, muss Schutzanzug entfernt werden
			if (GameGlobals.abcschutz & GameGlobals.player_vehicle != 7)
				GameGlobals.abcschutz = false;
			
			// Wenn Spieler mit Geigerzähler rumläuft geigerzähler wieder abnehmen
			if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.GEIGERZAEHLER &
				GameGlobals.player_vehicle != 6 & GameGlobals.player_vehicle != 7)
				GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
	
			// Wenn Spieler mit Pumpe oder Bleibehälter rumläuft, anderen Zustand wiederherstellen
			if ((GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.PUMPE |
				GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BLEIBEHAELTER) &
				GameGlobals.player_vehicle != 7)
				GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
			
			// Wenn Spieler mit Besen oder Bindemittel rumläuft, diesen wieder weglegen
			if ((GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BESEN |
				GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BINDEMITTEL) &
				GameGlobals.player_vehicle != 3 & GameGlobals.player_vehicle != 4 & GameGlobals.player_vehicle != 5 & GameGlobals.player_vehicle != 7 & GameGlobals.player_vehicle != 8)
			{
				GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
			}
			
			// The DRUCKLUEFTER stays only with vehicles 3, 4 and 5.
			if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.DRUCKLUEFTER &
				GameGlobals.player_vehicle != 3 & GameGlobals.player_vehicle != 4 & GameGlobals.player_vehicle != 5)
				GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
			
				
			// reset ai vehicles
			resetAIVehicles();
			
			// Wachtore dicht machen
			GameGlobals.blockTore = false;
			// blockTore is lifted before close_all_gates is raised, the reverse of the order used
			// at dispatch.
			GameGlobals.close_all_gates = true;

			// The idle track replaces the alarm music started at dispatch.
			musicManager.startMusic(musicManager.trackIdle);
			
			// Back to idle. The next call counts down the delay that was drawn when this alarm
			// started.
			GameGlobals.alarmState = GameGlobals.AlarmState.KEIN_ALARM;
			
			// score convert
			GameGlobals.score += ScoreGeschafft;
			// Clamped so the total never ends below zero.
			if (GameGlobals.score < 0)
				GameGlobals.score = 0;
			// Counts every closed alarm, including false alarms that earned half the score.
			GameGlobals.erfolgreicheEinsaetze++;
			
			// Wegerecht zurücksetzen, falls alarm während wegerecht läuft
			GameGlobals.wegrechtCounter1 = 0.0f;
			GameGlobals.wegrechtCounter2 = 0.0f;
			GameGlobals.wegrechtCounter3 = 0.0f;
		}
	}

}
