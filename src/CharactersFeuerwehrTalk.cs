/*
 * Gives a firefighter character spoken lines, picked at random from the situation and spawned as
 * short audio objects. Awake looks up shared scene objects by name and fixes a per-character pitch
 * and first wait. Each frame Update counts a random 5–15 second timer down and, once it expires
 * and no earlier line is still present, hands control to one behaviour routine chosen by the
 * inspector flags. Each routine checks distance to the player, time of day, player vitality,
 * vehicle dirt, water planes or the current alarm type, then calls createVocal with an index into
 * vocalSamples.
 */
using System;
using UnityEngine;

public class CharactersFeuerwehrTalk : MonoBehaviour
{
	/// <summary>
	/// Seconds left until the next speech attempt; Update decrements it and only speaks once it
	/// drops to zero or below.
	/// </summary>
	float counter;
	/// <summary>
	/// Playback pitch fixed once per character in Awake, so the same character keeps one voice
	/// while different characters sound slightly different.
	/// </summary>
	float pitch;
	
	/// <summary>
	/// Behaviour flags checked by Update in a fixed priority: kuecheSitzend, then sitzend, then
	/// einsatzCharacter, then einsatzCharacterSani; if none is set the character uses the station
	/// walking behaviour.
	/// </summary>
	public bool sitzend = false;
	public bool kuecheSitzend = false;
	public bool einsatzCharacter = false;
	public bool einsatzCharacterSani = false;
	
	/// <summary>
	/// Also controls whether Awake fetches meshRenderer, so the alarm-run lines in
	/// characterLaufenAufWache are only reachable when this is true.
	/// </summary>
	public bool zumWagenLaufen = true;
	
	/// <summary>
	/// Indexed by the VOCAL_ constants below, so the inspector order must match them and the array
	/// needs at least 62 entries (indices 0 to 61) for every constant to resolve.
	/// </summary>
	public AudioClip[] vocalSamples;

	FireWaterSystem fireSystem;
	/// <summary>
	/// Most recently spawned speech object; while it still exists Update skips all new speech, so
	/// characters never start a second line over their own running one.
	/// </summary>
	GameObject vocal;
	GameObject sfxVocal;	
	GameObject player;
	VisSky visky;
	CarDirtManager carDirtManager;
	SkinnedMeshRenderer meshRenderer;
	AlarmControl alarmControl;
	MissionBergung missionBergung;
	MissionOelfleck missionOelfleck;
	MissionAuslaufendeFaesser missionAuslaufendeFaesser;
	MissionAuslaufendeContainer missionAuslaufendeContainer;
	MissionAuslaufendeKoffer missionAuslaufendeKoffer;
	MissionNotlandung missionNotlandung;
	MissionTriebwerkbrand missionTriebwerkbrand;
	MissionFahrwerkueberhitzung missionFahrwerkueberhitzung;
	MissionCrashFrachtmaschine missionCrashFrachtmaschine;
	MissionCrashHeli missionCrashHeli;
	MissionCrashPassagiermaschine missionCrashPassagiermaschine;
	MissionCrashSportmaschine missionCrashSportmaschine;
	MissionTanksicherung missionTanksicherung;
	MissionKabinenbrandA320 missionKabinenbrandA320;
	MissionBMA missionBMA;
	
	AICharacterEinsatz aiCharacterEinsatz;
	/// <summary>
	/// Updated by characterEinsatz from the per-alarm-type radius around the incident position.
	/// </summary>
	bool playerInDangerZone = false;

	/// <summary>
	/// Indices into vocalSamples; createVocal uses them directly as array positions.
	/// </summary>
	const int VOCAL_LEGT_MAL_NEN_GANG_ZU = 0;
	const int VOCAL_LEGT_MAL_NEN_ZAHN_ZU = 1;
	const int VOCAL_DAS_HOERT_SICH_NICHT_GUT_AN = 2;
	const int VOCAL_DAS_KLINGT_UEBEL = 3;
	const int VOCAL_NICHT_AUF_RENTE_GEHEN = 4;
	const int VOCAL_BEEIL_DICH = 5;
	const int VOCAL_DAS_MUSS_SCHNELLER_GEHEN = 6;
	const int VOCAL_PASS_DOCH_AUF_WO_DU_HINLAEUFST = 7;
	const int VOCAL_PASS_DOCH_AUF = 8;
	
	const int VOCAL_VORSICHT = 9;
	const int VOCAL_ACHTUNG = 10;
	const int VOCAL_HINTER_DIR = 11;
	const int VOCAL_LASS_DAS = 12;
	const int VOCAL_WAS_SOLL_DAS = 13;
	const int VOCAL_NIX_ZU_TUN = 14;
	const int VOCAL_HEY = 15;
	const int VOCAL_RIESEN_FEUER = 16;
	const int VOCAL_IDIOT = 17;
	const int VOCAL_MAL_WAS_PAUSE_MACHEN = 18;
	const int VOCAL_TRINK_MAL_KAFFEE = 19;
	const int VOCAL_KRIEGST_DU_NEN_KAFFEE = 20;
	const int VOCAL_WASCH_MAL_DEIN_AUTO = 21;
	const int VOCAL_DRECKHAUFEN = 22;
	const int VOCAL_GUTE_ARBEIT = 23;
	const int VOCAL_GUT_GEMACHT = 24;
	const int VOCAL_DAS_WAR_NICHT_SO_GUT_GESTERN = 25;
	const int VOCAL_OH_MAN_DAS_SIEHT_NICHT_GUT_AUS = 26;
	const int VOCAL_WENN_DAS_MAL_GUT_GEHT = 27;
	const int VOCAL_MASCHINE_IN_FLAMMEN = 28;
	
	const int VOCAL_LAUF = 29;
	const int VOCAL_SCHNELL = 30;
	const int VOCAL_WEG_HIER = 31;
	const int VOCAL_BRANDNEST = 32;
	const int VOCAL_IRGENDWAS_QUALMT_HIER_NOCH = 33;
	const int VOCAL_NAPALM = 34;
	const int VOCAL_OH_NEIN_NICHT_SCHON_WIEDER = 35;
	const int VOCAL_MACH_MAL_SPORT = 36;
	const int VOCAL_TOPFPFLANZEN = 37;
	const int VOCAL_ENTSCHULDIGE = 38;
		
	const int VOCAL_KENE_ABSICHT = 39;
	const int VOCAL_WARTE_BIS_DIE_MASCHINE_STEHT = 40;
	const int VOCAL_ICH_HABE_DEN_BRANDHERD_GEFUNDEN = 41;
	const int VOCAL_HIER_DRUEBEN = 42;
	const int VOCAL_HIER_BRENNT_ES = 43;
	const int VOCAL_NICHT_SO_NAH_ANS_FEUER = 44;
	const int VOCAL_HALT_ABSTAND = 45;
	const int VOCAL_BIST_DU_VERRUECKT = 46;
	const int VOCAL_NICHT_OHNE_SCHUTZKLEIDUNG = 47;
	const int VOCAL_DAS_WIRD_NE_LAENGERE_SCHICHT = 48;
	
	const int VOCAL_LOS_HIER_REIN = 49;
	const int VOCAL_DA_VORNE = 50;
	const int VOCAL_MORGEN = 51;
	const int VOCAL_TACH = 52;
	const int VOCAL_MOIN = 53;
	const int VOCAL_GUTEN_MORGEN = 54;
	const int VOCAL_NA_FIT = 55;
	const int VOCAL_NA_ALLES_KLAR = 56;
	const int VOCAL_HI = 57;
	const int VOCAL_HALLO = 58;
	
	const int VOCAL_MAHLZEIT = 59;
	const int VOCAL_WIE_GEHTS = 60;
	const int VOCAL_ALLES_SENKRECHT = 61;
	
	/// <summary>
	/// Return values of Tageszeit; the greeting code only treats MORGEN and MITTAG specially, so
	/// TAG and NACHT share one greeting set.
	/// </summary>
	const int MORGEN = 0;
	const int MITTAG = 1;
	const int TAG = 2;
	const int NACHT = 3;
	
	// Use this for initialization
	void Awake()
	{
		// Every lookup below uses GameObject.Find by exact name, so these objects must already be
		// in the scene when this component wakes, otherwise GetComponent is called on a null
		// reference.
		fireSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
		sfxVocal = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_vocalTalk").gameObject;
		player = GameObject.Find("Player");
		visky = GameObject.Find("VisSky").GetComponent<VisSky>();
		carDirtManager = GameObject.Find("Main").GetComponent<CarDirtManager>();
		alarmControl = GameObject.Find("Main").GetComponent<AlarmControl>();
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
		
		aiCharacterEinsatz = gameObject.GetComponent<AICharacterEinsatz>();
		
		// First wait is 5–10 seconds, shorter than the 5–15 second reset in Update, so characters
		// start talking fairly soon after loading but not all at once.
		counter = UnityEngine.Random.Range(5.0f,10.0f);
		// Example: a roll of 0.95 makes every line of this character play 5% lower and slower than
		// recorded.
		pitch = UnityEngine.Random.Range(0.93f,1.07f);
		
		// The renderer is needed only by the alarm-run check in characterLaufenAufWache, which is
		// guarded by the same flag.
		if(zumWagenLaufen)
			meshRenderer = transform.Find("fmanMask_compl_final_only_nothing/jrig00").GetComponent<SkinnedMeshRenderer>();
		
		// Start offset for the staggered water-plane scan in characterLaufenAufWache.
		delay = 0;
	}
	
	/// <summary>
	/// Returns true when the two objects are closer than maxDistance, or false if either is null.
	/// </summary>
	bool Distance(GameObject obj1, GameObject obj2, float maxDistance)
	{
		if(obj1 == null | obj2 == null)
			return false;
		
		// Compares squared distance with maxDistance squared, avoiding a square root; for
		// maxDistance 5 the check becomes distance squared below 25.
		float distance = (	(obj1.transform.position.x - obj2.transform.position.x) * (obj1.transform.position.x - obj2.transform.position.x) + 
			(obj1.transform.position.y - obj2.transform.position.y) * (obj1.transform.position.y - obj2.transform.position.y) + 
			(obj1.transform.position.z - obj2.transform.position.z) * (obj1.transform.position.z - obj2.transform.position.z));
		if (distance < maxDistance * maxDistance)
			return true;
		
		return false;
	}
		
	/// <summary>
	/// Clones the sfxVocal template and plays the chosen sample from the character's position;
	/// storing the clone in vocal is what makes Update wait.
	/// </summary>
	void createVocal(int vocalIndex)
	{
		// The template is cloned rather than played directly so several characters can talk at
		// once, each with its own AudioSource.
		vocal = (GameObject)Instantiate(sfxVocal);
		vocal.transform.parent = gameObject.transform;
		// Parenting and a 1.5 unit upward offset make the sound follow the character and come from
		// above its origin.
		vocal.transform.localPosition = new Vector3(0, 1.5f, 0);
		// vocalIndex must be inside vocalSamples, otherwise this line throws.
		vocal.GetComponent<AudioSource>().clip = vocalSamples[vocalIndex];
		vocal.GetComponent<AudioSource>().pitch = pitch;		
		vocal.GetComponent<AudioSource>().volume = 1.0f;
		vocal.active = true;
	}
	
	/// <summary>
	/// Maps the sky clock hour to a greeting period: 6–11 MORGEN, 12–14 MITTAG, 18–23 and 0–4
	/// NACHT, and everything else, that is hour 5 and 15–17, TAG.
	/// </summary>
	int Tageszeit()
	{
		if(visky.time_hour >= 6 && visky.time_hour < 12) return MORGEN;
		if(visky.time_hour >= 12 && visky.time_hour < 15) return MITTAG;
		if(visky.time_hour >= 18 || visky.time_hour < 5 ) return NACHT;
		return TAG;
	}
	
	/// <summary>
	/// Cycles 0 to 31 through the masking at the end of characterLaufenAufWache.
	/// </summary>
	int delay = 0;
	
	/// <summary>
	/// Kitchen-seated behaviour: speaks only if the player is within 5 units, with a 1 in 5 chance
	/// of a vitality remark and otherwise a time-of-day greeting.
	/// </summary>
	void characterSizendKueche()
	{
		if(Distance(player,gameObject,5))
		{			
			// Vitality below 0.1 gives the harshest remark, below 0.25 a milder one, and anything
			// higher an offer of coffee, so this branch always produces a line.
			if((UnityEngine.Random.Range(0,5) == 0))
			{
				if(GameGlobals.playerVitality < 0.1f)					
					createVocal(VOCAL_TOPFPFLANZEN);
				else if(GameGlobals.playerVitality < 0.25f)					
					createVocal(VOCAL_MACH_MAL_SPORT);
				else
					createVocal(VOCAL_KRIEGST_DU_NEN_KAFFEE);
			}
			else
			{
				// Morning and midday each pick one of four greetings with equal chance.
				int tagesZeit = Tageszeit();
				if(tagesZeit == MORGEN)
				{
					switch(UnityEngine.Random.Range(0,4))
					{
						case 0: createVocal(VOCAL_MORGEN);
							break;	
						case 1: createVocal(VOCAL_MOIN);
							break;	
						case 2: createVocal(VOCAL_GUTEN_MORGEN);
							break;	
						case 3: createVocal(VOCAL_WIE_GEHTS);
							break;									
					}		
				}				
				else if(tagesZeit == MITTAG)
				{
					switch(UnityEngine.Random.Range(0,4))
					{
						case 0: createVocal(VOCAL_MAHLZEIT);
							break;	
						case 1: createVocal(VOCAL_HI);
							break;	
						case 2: createVocal(VOCAL_HALLO);
							break;	
						case 3: createVocal(VOCAL_TACH);
							break;									
					}		
				}
				else
				{
					// Both TAG and NACHT land here and pick one of five neutral greetings.
					switch(UnityEngine.Random.Range(0,5))
					{
						case 0: createVocal(VOCAL_NA_ALLES_KLAR);
							break;	
						case 1: createVocal(VOCAL_HI);
							break;	
						case 2: createVocal(VOCAL_HALLO);
							break;	
						case 3: createVocal(VOCAL_ALLES_SENKRECHT);
							break;	
						case 4: createVocal(VOCAL_NA_FIT);
							break;									
					}		
				}
			}
		}		
	}
	
	/// <summary>
	/// Seated behaviour: like the kitchen version, but the 1 in 7 branch speaks only when vitality
	/// is low or the last day had an accident, so it can stay silent.
	/// </summary>
	void characterSitzend()
	{
		if(Distance(player,gameObject,5))
		{						
			// Range(0,7) yields 0–6, so this branch runs on about one in seven attempts.
			if((UnityEngine.Random.Range(0,7) == 0))
			{
				if(GameGlobals.playerVitality < 0.1f)					
					createVocal(VOCAL_TOPFPFLANZEN);
				else if(GameGlobals.playerVitality < 0.25f)					
					createVocal(VOCAL_MACH_MAL_SPORT);
				
				// Requires at least one played day and zero accident-free days; both conditions
				// come from GameGlobals.
				if((GameGlobals.spieltage >= 1) && (GameGlobals.unfallfreieTage == 0))
				{
					createVocal(VOCAL_DAS_WAR_NICHT_SO_GUT_GESTERN);				
				}
			}
			else
			{
				int tagesZeit = Tageszeit();
				if(tagesZeit == MORGEN)
				{
					switch(UnityEngine.Random.Range(0,4))
					{
						case 0: createVocal(VOCAL_MORGEN);
							break;	
						case 1: createVocal(VOCAL_MOIN);
							break;	
						case 2: createVocal(VOCAL_GUTEN_MORGEN);
							break;	
						case 3: createVocal(VOCAL_WIE_GEHTS);
							break;									
					}		
				}				
				else if(tagesZeit == MITTAG)
				{
					switch(UnityEngine.Random.Range(0,4))
					{
						case 0: createVocal(VOCAL_MAHLZEIT);
							break;	
						case 1: createVocal(VOCAL_HI);
							break;	
						case 2: createVocal(VOCAL_HALLO);
							break;	
						case 3: createVocal(VOCAL_TACH);
							break;									
					}		
				}
				else
				{
					switch(UnityEngine.Random.Range(0,5))
					{
						case 0: createVocal(VOCAL_NA_ALLES_KLAR);
							break;	
						case 1: createVocal(VOCAL_HI);
							break;	
						case 2: createVocal(VOCAL_HALLO);
							break;	
						case 3: createVocal(VOCAL_ALLES_SENKRECHT);
							break;	
						case 4: createVocal(VOCAL_NA_FIT);
							break;									
					}		
				}
			}
		}		
	}
	
	/// <summary>
	/// Default station behaviour: during turnout it calls out hurry lines while the character is
	/// running, otherwise it reacts to the player nearby through water planes, vehicle dirt,
	/// vitality or greetings.
	/// </summary>
	void characterLaufenAufWache()
	{
		if(GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_AUSRUECKEN)
		{
			if(zumWagenLaufen)
			{
				// Speaks only while the character is visible and its run animation is playing, so
				// idle or hidden characters stay quiet during the alarm.
				if(meshRenderer.enabled && animation.IsPlaying("arbeitsanzug_run"))
				{
						// Range(0,18) yields 0–17, which weights the choice: BEEIL_DICH, LAUF and
						// SCHNELL each cover three values, DAS_MUSS_SCHNELLER_GEHEN two, and 17
						// falls through to the default line.
						switch(UnityEngine.Random.Range(0,VOCAL_MAL_WAS_PAUSE_MACHEN))
						{
							case 0: createVocal(VOCAL_LEGT_MAL_NEN_GANG_ZU);
								break;	
							case 1: createVocal(VOCAL_LEGT_MAL_NEN_ZAHN_ZU);
								break;	
							case 2: createVocal(VOCAL_DAS_HOERT_SICH_NICHT_GUT_AN);
								break;	
							case 3: createVocal(VOCAL_DAS_KLINGT_UEBEL);
								break;	
							case 4: createVocal(VOCAL_BEEIL_DICH);
								break;
							case 5: createVocal(VOCAL_BEEIL_DICH);
								break;	
							case 6: createVocal(VOCAL_BEEIL_DICH);
								break;	
							case 7: createVocal(VOCAL_DAS_MUSS_SCHNELLER_GEHEN);
								break;	
							case 8: createVocal(VOCAL_DAS_MUSS_SCHNELLER_GEHEN);
								break;	
							case 9: createVocal(VOCAL_PASS_DOCH_AUF_WO_DU_HINLAEUFST);
								break;	
							case 10: createVocal(VOCAL_PASS_DOCH_AUF);
								break;	
							case 11: createVocal(VOCAL_LAUF);
								break;					
							case 12: createVocal(VOCAL_LAUF);
								break;							
							case 13: createVocal(VOCAL_LAUF);
								break;	
							case 14: createVocal(VOCAL_SCHNELL);
								break;								
							case 15: createVocal(VOCAL_SCHNELL);
								break;
							case 16: createVocal(VOCAL_SCHNELL);
								break;
							default: createVocal(VOCAL_NICHT_AUF_RENTE_GEHEN);
								break;						
						}
					}
			}
		}
		else
		{
			// Outside turnout everything below needs the player within 5 units.
			if(Distance(player,gameObject,5))
			{
				// waterplane nearby ?
				if(fireSystem.activeWaterplanes > 0)
				{
					int i;
					bool found = false;
					Vector3 pos = gameObject.transform.position;
					// Starts at delay and steps by 32, so each call checks only every 32nd slot
					// and successive calls cover the other slots; for example with delay 3 and 64
					// slots, slots 3 and 35 are checked. The loop stops at the first match.
					for(i=delay;i<fireSystem.MAX_WATER_PLANES && !found;i=i+VOCAL_BRANDNEST)
					{
						if(fireSystem.waterActive[i])
						{
							float distance = (	(pos.x - fireSystem.waterPos[i].x) * (pos.x - fireSystem.waterPos[i].x) + 
								(pos.y - fireSystem.waterPos[i].y) * (pos.y - fireSystem.waterPos[i].y) +
								(pos.z - fireSystem.waterPos[i].z) * (pos.z - fireSystem.waterPos[i].z));
							// Compares the squared distance, so a water plane counts as close when
							// it is under about 2.45 units (the square root of 6) from the
							// character.
							if(distance < 6)
							{
								found = true;
								switch(UnityEngine.Random.Range(0,8))
								{
									case 0: createVocal(VOCAL_PASS_DOCH_AUF);
										break;	
									case 1: createVocal(VOCAL_LASS_DAS);
										break;	
									case 2: createVocal(VOCAL_WAS_SOLL_DAS);
										break;	
									case 3: createVocal(VOCAL_NIX_ZU_TUN);
										break;
									case 4: createVocal(VOCAL_HEY);
										break;	
									case 5: createVocal(VOCAL_IDIOT);
										break;	
									case 6: createVocal(VOCAL_MAL_WAS_PAUSE_MACHEN);
										break;	
									case 7: createVocal(VOCAL_TRINK_MAL_KAFFEE);
										break;									
								}
							}
						}
					}
				}		
				// A coin flip decides between commenting on the player's vehicle dirt and the
				// vitality or greeting lines.
				if((UnityEngine.Random.Range(0,2) == 0))
				{
					// check spray against dirt on player car
					if(GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.HOCHDRUCKREINIGER)
						if(Distance(GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle],gameObject,10))
						{
							// Called before carDirtStatus is read, and the value is then read at
							// the player's current vehicle index.
							carDirtManager.getPlayerCarDirtMapStatus();		
							
							float playerCarDirtStatus = carDirtManager.carDirtStatus[GameGlobals.player_vehicle];
							// more dirt
							if(playerCarDirtStatus >= 0.85f)
								createVocal(VOCAL_DRECKHAUFEN);
							else if(playerCarDirtStatus >= 0.6f)
								createVocal(VOCAL_WASCH_MAL_DEIN_AUTO);
						}		
				}
				else
				{
					// Same selection as characterSitzend: a 1 in 7 chance of a vitality or
					// accident remark, otherwise a greeting for the time of day.
					if((UnityEngine.Random.Range(0,7) == 0))
					{
						if(GameGlobals.playerVitality < 0.1f)					
							createVocal(VOCAL_TOPFPFLANZEN);
						else if(GameGlobals.playerVitality < 0.25f)					
							createVocal(VOCAL_MACH_MAL_SPORT);
						
						if((GameGlobals.spieltage >= 1) && (GameGlobals.unfallfreieTage == 0))
						{
							createVocal(VOCAL_DAS_WAR_NICHT_SO_GUT_GESTERN);				
						}
					}
					else
					{
						int tagesZeit = Tageszeit();
						if(tagesZeit == MORGEN)
						{
							switch(UnityEngine.Random.Range(0,4))
							{
								case 0: createVocal(VOCAL_MORGEN);
									break;	
								case 1: createVocal(VOCAL_MOIN);
									break;	
								case 2: createVocal(VOCAL_GUTEN_MORGEN);
									break;	
								case 3: createVocal(VOCAL_WIE_GEHTS);
									break;									
							}		
						}				
						else if(tagesZeit == MITTAG)
						{
							switch(UnityEngine.Random.Range(0,4))
							{
								case 0: createVocal(VOCAL_MAHLZEIT);
									break;	
								case 1: createVocal(VOCAL_HI);
									break;	
								case 2: createVocal(VOCAL_HALLO);
									break;	
								case 3: createVocal(VOCAL_TACH);
									break;									
							}		
						}
						else
						{
							switch(UnityEngine.Random.Range(0,5))
							{
								case 0: createVocal(VOCAL_NA_ALLES_KLAR);
									break;	
								case 1: createVocal(VOCAL_HI);
									break;	
								case 2: createVocal(VOCAL_HALLO);
									break;	
								case 3: createVocal(VOCAL_ALLES_SENKRECHT);
									break;	
								case 4: createVocal(VOCAL_NA_FIT);
									break;									
							}		
						}
					}
				}				
				
			}		
		}	
		
		// Addition binds tighter than the bitwise and, so this is (delay + 1) & 31; it runs on
		// every call, and at 31 it wraps to 0 because 32 & 31 is 0.
		delay = delay + 1 & VOCAL_WEG_HIER;	
		
	}
	
	/// <summary>
	/// Medic behaviour: only while the player carries a person, with a 1 in 500 chance per expired
	/// timer and within 10 units, it picks one of two lines at even odds.
	/// </summary>
	void characterEinsatzSani()
	{
		if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.PERSON)
			if(UnityEngine.Random.Range(0,500) == 0)
				if(Distance(gameObject,player,10))
					if(UnityEngine.Random.Range(0,2) == 0)
						createVocal(VOCAL_HIER_DRUEBEN);
					else
						createVocal(VOCAL_BEEIL_DICH);						
	}
	
	/// <summary>
	/// Tests whether the player is within the given radius of GameGlobals.einsatzPositionInSzene,
	/// again by comparing squared distances.
	/// </summary>
	bool checkPlayerDangerZone(float distance)
	{
		float distanceTarget = (	(player.transform.position.x - GameGlobals.einsatzPositionInSzene.x) * (player.transform.position.x - GameGlobals.einsatzPositionInSzene.x) + 
			(player.transform.position.y - GameGlobals.einsatzPositionInSzene.y) * (player.transform.position.y - GameGlobals.einsatzPositionInSzene.y) +
			(player.transform.position.z - GameGlobals.einsatzPositionInSzene.z) * (player.transform.position.z - GameGlobals.einsatzPositionInSzene.z));
		if (distanceTarget < distance * distance)
			return true;
	
		return false;
	}
	
	/// <summary>
	/// Call-out behaviour: rarely speaks during BMA alarms and, for each alarm type, refreshes
	/// playerInDangerZone using a type-specific radius.
	/// </summary>
	void characterEinsatz()
	{
		// Range(0,40) is zero one time in forty, so most expired timers return here without
		// speaking or updating the danger flag.
		if(UnityEngine.Random.Range(0,VOCAL_WARTE_BIS_DIE_MASCHINE_STEHT) != 0)
			return;
		
		// only if player is in interior or at the ladder
		if((GameGlobals.player_mode != GameGlobals.PLAYER_MODE.LAUFEN) && 
		   (GameGlobals.player_mode != GameGlobals.PLAYER_MODE.AUF_LEITER) && 
		   (GameGlobals.player_mode != GameGlobals.PLAYER_MODE.IM_KORB))
			return;
		
		// check distance to player
		if(Distance(gameObject,player,100) == false)
			return;

		// check BMA
		if(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.BMA)
		{
			playerInDangerZone = checkPlayerDangerZone(10);
			// Only speaks while the AI searches for the fire or follows, and only when the mission
			// is not a false alarm.
			if(((aiCharacterEinsatz.behaviour == AICharacterEinsatzBehaviour.SearchFire) |
		   	   (aiCharacterEinsatz.behaviour == AICharacterEinsatzBehaviour.Follow)) && !missionBMA.fehlalarm )
			{
				// Vocal for fire find
				if(UnityEngine.Random.Range(0,VOCAL_KRIEGST_DU_NEN_KAFFEE) == 0)
				{
					switch(UnityEngine.Random.Range(0,2))
					{
						case 0: createVocal(VOCAL_NAPALM);
							break;	
						case 1: createVocal(VOCAL_SCHNELL);		
							break;	
					}
				}
				else if((gameObject.transform.position - GameGlobals.einsatzPositionInSzene).sqrMagnitude < 10)
				{
					switch(UnityEngine.Random.Range(0,4))
					{
						case 0: createVocal(VOCAL_HIER_DRUEBEN);
							break;	
						case 1: createVocal(VOCAL_HIER_BRENNT_ES);
							break;							
						case 2: createVocal(VOCAL_RIESEN_FEUER);
							break;		
						case 3: createVocal(VOCAL_LOS_HIER_REIN);
							break;	
					}
				}
				else
				{	
					switch(UnityEngine.Random.Range(0,3))
					{
						case 0: createVocal(VOCAL_NICHT_AUF_RENTE_GEHEN);			
							break;	
						case 1: createVocal(VOCAL_BEEIL_DICH);			
							break;	
						case 2: createVocal(VOCAL_DAS_MUSS_SCHNELLER_GEHEN);				
							break;	
					}
				}
			}

		}			
		// check Zimmerbrand
		if(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.BRANDEINSATZ)
		{
			// The BMA check above is a separate if, so this chain of radii starts fresh here: 10
			// for room fires, oil spills and leaking containers, 15 for small crashes, 25 for
			// recovery and cabin fires, and 50 for large aircraft incidents.
			playerInDangerZone = checkPlayerDangerZone(10);
			
		}
		// Bergung
		else if(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.BERGUNG)
		{
			playerInDangerZone = checkPlayerDangerZone(25);
		}		
		// Ölfleck
		else if(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.OELFLECK_BRAND)
		{
			playerInDangerZone = checkPlayerDangerZone(10);			
		}				
		// AUslaufende behaelter
		else if(	(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.AUSLAUFENDE_FAESSER) |
				(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.AUSLAUFENDE_CONTAINER) |
				(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.AUSLAUFENDE_KOFFER) )
		{
			playerInDangerZone = checkPlayerDangerZone(10);
			
		}				
		// Notlandung
		else if(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.NOTLANDUNG)
		{
			playerInDangerZone = checkPlayerDangerZone(50);
			
		}		
		// Triebwerkbrand
		else if(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.TRIEBWERKBRAND)
		{
			playerInDangerZone = checkPlayerDangerZone(50);
			
		}
		// Fahrwerkueberhitzung
		else if(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.FAHRWERKUEBERHITZUNG)
		{
			playerInDangerZone = checkPlayerDangerZone(50);			
		}		
		// CrashHeli
		else if(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.CRASH_HELI)
		{
			playerInDangerZone = checkPlayerDangerZone(15);			
		}			
		// CrashSportmaschiene
		else if(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.CRASH_SPORTMASCHINE)
		{
			playerInDangerZone = checkPlayerDangerZone(15);			
		}		
		// CrashPassagiermaschiene
		else if(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.CRASH_PASSAGIERMASCHINE)
		{
			playerInDangerZone = checkPlayerDangerZone(50);			
		}		
		// CrashFrachtmaschine
		else if(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.CRASH_FRACHTMASCHINE)
		{
			playerInDangerZone = checkPlayerDangerZone(50);			
		}	
		// Kabinenbrand
		else if(alarmControl.einsatztyp == AlarmControl.EINSATZTYP.KABINENBRAND_A320)
		{
			playerInDangerZone = checkPlayerDangerZone(25);			
		}				
		
	}
	
	// Update is called once per frame
	void Update()
	{	
		// No speech at all while the game is in the briefing state.
		if(GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.BESPRECHUNG)
			return;
		
		// is vocal playing
		if(vocal != null)
			return;
		
		// check counter
		counter-=Time.deltaTime;
		// The timer is reset only after it expires and no vocal is playing, so an active line
		// delays the next roll rather than consuming it.
		if(counter > 0)
			return;
		
		// counter reset
		counter = UnityEngine.Random.Range(5.0f,15.0f);
		
		// play random vocal
		if(kuecheSitzend)
		{
			// Only the first matching flag runs, so a character with several flags set uses the
			// highest-priority behaviour.
			characterSizendKueche();
		}
		else if(sitzend)
		{
			characterSitzend();
		}
		else if(einsatzCharacter)
		{
			characterEinsatz();
		}	
		else if(einsatzCharacterSani)
		{
			characterEinsatzSani();
		}			
		else
		{
			characterLaufenAufWache();
		}
	}
}
