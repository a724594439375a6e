/*
 * Holds the game's shared state as static fields that any script reads and writes directly:
 * settings, per-vehicle tanks and fills, mission flags, runway lighting states, scores and
 * references to scene objects. No logic runs here apart from field initializers, so every value
 * stays as the last writer left it until other code resets it. These are plain static fields and
 * not components, so they belong to no scene and keep their values across scene loads. The
 * per-vehicle arrays share one length and are indexed by the F-constants, so a given slot means
 * the same vehicle in every array.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// As a static class it cannot be instantiated, and its static field initializers run once when the
/// type is first used, not once per scene.
/// </summary>
public static class GameGlobals {
    /// <summary>
    /// Sets the length of every per-vehicle array below, so valid slots run from 0 to 10, which
    /// matches F01_ELF = 0 through F11_PANTHER = 10.
    /// </summary>
    public const int MAX_PLAYER_FAHRZEUGE = 11;
    public const int MAX_RADIOACTIVE_OBJECTS = 5;

    /// <summary>
    /// Each constant is a slot index into the MAX_PLAYER_FAHRZEUGE arrays. F10_PANTHER and
    /// F11_PANTHER share a name stem but are separate slots, 9 and 10.
    /// </summary>
    public const int F01_ELF = 0, F02_NAW = 1, F03_RTW = 2, F04_TLF_EINFACH = 3, F05_TLF_FRONTWERFER = 4, F06_TLF_DACHWERFER = 5,
        F07_EMF = 6, F08_WECHSELLADER = 7, F09_DREHLEITER = 8, F10_PANTHER = 9, F11_PANTHER = 10;
    /** Collisionsebene fÃ¼r ALLE Fahrzeuge (AI und Player) */
    public const int COLLISION_LAYER_VEHICLES = 13;
    /** Collisionsebene fÃ¼r das Spielerfahrzeug */
    public const int COLLISION_LAYER_PLAYER_VEHICLE = 22;
				
	public const int application_level_intro = 0;				/** lädt momentan eine Szene, ist aber eigentlich unnütz */
	public const int application_level_menu = 1;				/** Szene mit Mainmenu */
	public const int application_level_main_game = 2;			/** Szene mit laufendem Spiel und Tutorial */
	
	/// <summary>
	/// Members take implicit values from 0 in declaration order (PAUSE = 0, TUTORIAL_INIT = 1,
	/// through SPORT = 11), so inserting or reordering a member renumbers every later one.
	/// </summary>
	public enum MAIN_GAME_STATE				/** Spiel-Level, innerhalb der Hauptspiel-Szene (level = 2) */
	{PAUSE, TUTORIAL_INIT, TUTORIAL_MAIN, TUTORIAL_TAG, INIT_NEW_DAY, BESPRECHUNG,
		SCHLAFEN, TAGESABLAUF, SCHICHTENDE, TRAINING, TRAINING_TUTORIAL_DAY, SPORT}
	public static int object_detail = 1;	/** 0 = off, 1 = standard, 2 = fancy. */
	/// <summary>
	/// These three mirror the 0/1/2 scale documented on object_detail. They are writable fields
	/// rather than const, so only convention keeps them at those values.
	/// </summary>
	public static int objectDetailLow = 0;
	public static int objectDetailMed = 1;
	public static int objectDetailHi = 2;
	public static float music_volume = 1;
	public static float sfx_volume = 1;
	public static float master_volume = 1;

	/** Grafikeinstellungen */
	public static int realtimeReflections = 0;
	/// <summary>
	/// realtimeReflections starts at 0, the same value as reflectionQualityOff, so reflections
	/// begin switched off.
	/// </summary>
	public static int reflectionQualityOff = 0;
	public static int reflectionQualityLow = 1;
	public static int reflectionQualityHigh = 2;
	/// <summary>
	/// Starts at 2, equal to shadowQualityHigh, so shadows default to the highest of the three
	/// levels.
	/// </summary>
	public static int shadowQuality = 2;
	public static int shadowQualityLow = 0;
	public static int shadowQualityMed = 1;
	public static int shadowQualityHigh = 2;
	public static bool ambientOcclusionActive = true;
	public static bool antialiasingActive = false;
	public static bool sunshaftsActive = true;
	public static bool hdrRenderingActive = true;
	
	/// <summary>
	/// The current mode is held in the single field player_mode, which starts at LAUFEN, so only
	/// one mode can be active at a time.
	/// </summary>
	public enum PLAYER_MODE	{
		LAUFEN,
		FAHREN,
		SCHLAFEN,
		AUF_LEITER,
		IM_KORB,
		FREEFLIGHT,
		ROBOTER,
		AM_COMPUTER,
		SPORT
	}
	
	/// <summary>
	/// playerHoldsObject stores one of these values and starts at NICHTS. Because it is a single
	/// field, the player holds at most one object at once.
	/// </summary>
	public enum PLAYER_OBJECT {
		NICHTS,
		HOCHDRUCKREINIGER,
		HOLSTRAHLROHR,
		FEUERLOESCHER,
		WERKZEUG,
		PERSON,
		ABSPERRHUT,
		BINDEMITTEL,
		BLEIBEHAELTER,
		BESEN,
		GEIGERZAEHLER,
		PUMPE,
		ATEMLUFTFLASCHE,
		DRUCKLUEFTER,
		HANTELSTANGE_01,
		HANTELSTANGE_02,
		LAUFBAND
	};

	/// <summary>
	/// The alarmState field further down has no initializer, so it starts at the first member,
	/// KEIN_ALARM (value 0).
	/// </summary>
	public enum AlarmState {
		KEIN_ALARM,
		ALARM_WAIT_FOR_EVENT,
		ALARM_AUSRUECKEN,
		ALARM_EINSATZ,
		ALARM_BEENDET
	}

	/// <summary>
	/// Left null by its declaration, unlike ai_character_list, which starts as an empty list. Code
	/// must assign it before adding to it or iterating it.
	/// </summary>
	public static List<Einsatzort> einsatzorte;
	/** Der Einsatzort Block fÃ¼r die fire-Mission */
	public static Einsatzort alarmEinsatzort;
	/// <summary>
	/// A plain data holder with public fields and no constructor. A new instance has index 0, a
	/// zero position, null array, clip and text, and radius 0 until filled in.
	/// </summary>
	public class Einsatzort {
		public int index;
		public Vector3 position;
		public AIWaypointData[] anfahrtspunkte;
		public AudioClip vocalEinsatzort;
		public string textEinsatzort;
		public float anfahrtRadiusEinsatzort;
	}	
	
	public static PLAYER_MODE player_mode	= PLAYER_MODE.LAUFEN;
	/// <summary>
	/// oldGameState starts at PAUSE while main_game_state starts at INIT_NEW_DAY, so the two
	/// already differ before any state change.
	/// </summary>
	public static MAIN_GAME_STATE oldGameState = MAIN_GAME_STATE.PAUSE;
	/** Gegenstand, den der Spieler vor sich her trÃ¤gt (z.B. Hochdruckreiniger) */
	public static PLAYER_OBJECT playerHoldsObject	= PLAYER_OBJECT.NICHTS;
	/// <summary>
	/// With no initializer, this field starts at ROLLFELD_06, the first UNFALLORT member, as do the
	/// other uninitialized rollfeld fields below.
	/// </summary>
	public static UNFALLORT unfallort;

	/// <summary>
	/// Only F01 and F04 to F09 have an anzug field, and only F01 to F09 have a verhalten field. All
	/// of them start at 0.
	/// </summary>
	public static int anzugF01;
	public static int anzugF04;
	public static int anzugF05;
	public static int anzugF06;
	public static int anzugF07;
	public static int anzugF08;
	public static int anzugF09;

	public static int verhaltenF01;
	public static int verhaltenF02;
	public static int verhaltenF03;
	public static int verhaltenF04;
	public static int verhaltenF05;
	public static int verhaltenF06;
	public static int verhaltenF07;
	public static int verhaltenF08;
	public static int verhaltenF09;

	public static int schichtlaenge	= 1;
	/** Erst das Spielende abfragen und speichern */
	public static INGAME_EXIT_CONDITION ingameExitCondition = INGAME_EXIT_CONDITION.NONE;
	/// <summary>
	/// ingameExitCondition is declared above this enum and starts at NONE (value 0). Declaration
	/// order inside a class does not matter in C#.
	/// </summary>
	public enum INGAME_EXIT_CONDITION {
		NONE,
		TUTORIAL_END,
		DAY_END_NORMAL,
		DAY_END_FAIL,
		MANUAL_EXIT
	}	
	/** in welcher Spielphase bzw. in welchem Spielstatus befinden wir uns gerade? */	
	public static MAIN_GAME_STATE main_game_state = MAIN_GAME_STATE.INIT_NEW_DAY;
	
	/// <summary>
	/// All three flags start false and nothing here ties them together.
	/// </summary>
	public static bool atemschutz = false;
	public static bool abcschutz = false;
	public static bool playerRunning = false;

	/** LÃ¼fter auf RWY06/24 */
	public static bool luefter_vorne_placed = false;
	/// <summary>
	/// Each fan position has its own flag, so any subset of the three can be marked as placed.
	/// </summary>
	public static bool luefter_links_placed = false;
	public static bool luefter_rechts_placed = false;

	/// <summary>
	/// A scene reference that stays null until some code assigns it.
	/// </summary>
	public static Transform fahrwerk_flugzeug_transform;
	/// <summary>
	/// The comma after the last member is legal C#. Values run from 0 (PASSAGIERMASCHINE_707) to 7
	/// (PRIVATJET_2).
	/// </summary>
	public enum FLUGZEUG_TYP {
		PASSAGIERMASCHINE_707,
		PASSAGIERMASCHINE_747,
		PASSAGIERMASCHINE_A320,
		PASSAGIERMASCHINE_BAE,
		FRACHTMASCHINE_ANTONOV,
		FRACHTMASCHINE_757,
		PRIVATJET_1,
		PRIVATJET_2,
	}
	/// <summary>
	/// Neither fahrwerk_flugzeug_typ nor fahrwerk_mission_flugzeug_typ is initialized, so both
	/// start at PASSAGIERMASCHINE_707.
	/// </summary>
	public static FLUGZEUG_TYP fahrwerk_flugzeug_typ;
	/// <summary>
	/// Each landing-gear position is stored as separate x and z floats for front, left and right,
	/// with no y value. All six start at 0.
	/// </summary>
	public static float fahrwerk_vorne_xpos;
	public static float fahrwerk_vorne_zpos;
	public static float fahrwerk_links_xpos;
	public static float fahrwerk_links_zpos;
	public static float fahrwerk_rechts_xpos;
	public static float fahrwerk_rechts_zpos;
	/// <summary>
	/// Each mission keeps its own independent wanted/active/playable/done flags. Any order or
	/// exclusion between them is kept by the code that sets them.
	/// </summary>
	public static bool fahrwerk_mission_wanted = false;
	public static bool fahrwerk_mission_active = false;
	public static bool fahrwerk_mission_playable = false;
	public static bool fahrwerk_mission_show_positions = false;
	public static bool fahrwerk_mission_done = false;
	public static bool fahrwerk_mission_fehlalarm = false;
	public static UNFALLORT fahrwerk_mission_rollfeld;
	public static FLUGZEUG_TYP fahrwerk_mission_flugzeug_typ;

	/// <summary>
	/// Mirrors the fahrwerk flag set but has no show_positions flag, and it carries its own
	/// aircraft reference, type and runway.
	/// </summary>
	public static bool burning_mission_wanted = false;
	public static bool burning_mission_active = false;
	public static bool burning_mission_playable = false;
	public static bool burning_mission_done = false;
	public static bool burning_mission_fehlalarm = false;
	public static Transform burning_flugzeug_transform;
	public static FLUGZEUG_TYP burning_flugzeug_typ;
	public static UNFALLORT burning_mission_rollfeld;

	/// <summary>
	/// Unlike the two sets above, this one has a float timer that starts at 0 and has no fehlalarm
	/// flag.
	/// </summary>
	public static bool notlandung_mission_wanted = false;
	public static bool notlandung_mission_active = false;
	public static bool notlandung_mission_playable = false;
	public static bool notlandung_mission_done = false;
	public static float notlandung_mission_timer = 0;
	public static Transform notlandung_flugzeug_transform;
	public static UNFALLORT notlandung_mission_rollfeld;

	/// <summary>
	/// Uses chosen and burning flags in place of wanted and playable, plus its own timer starting
	/// at 0.
	/// </summary>
	public static bool tanksicherungs_mission_active = false;
	public static bool tanksicherungs_mission_done = false;
	public static bool tanksicherungs_mission_chosen = false;
	public static bool tanksicherungs_mission_burning = false;
	public static float tanksicherungs_mission_timer = 0;

	/// <summary>
	/// There are three closure requests and three status flags, one of each per runway axis. Each
	/// axis spans two UNFALLORT ends; for example, 06_24 covers ROLLFELD_06 and ROLLFELD_24.
	/// </summary>
	public static bool sperreLandbahn06_24 = false;
	public static bool sperreLandbahn32R_14L = false;
	public static bool sperreLandbahn32L_14R = false;
	public static bool statusLandebahnGesperrt06_24 = false;
	public static bool statusLandebahnGesperrt32R_14L = false;
	public static bool statusLandebahnGesperrt32L_14R = false;
	public static bool entsperreLandbahnen = false;

	/// <summary>
	/// The three float counters line up by number with wegrechtVerstoss_01 to _03 further down, and
	/// all start at 0.
	/// </summary>
	public static float wegrechtCounter1 = 0;
	public static float wegrechtCounter2 = 0;
	public static float wegrechtCounter3 = 0;

	/// <summary>
	/// Six runway ends valued 0 to 5 in the order 06, 24, 14L, 14R, 32L, 32R. This order differs
	/// from the per-runway int fields further down, which list 32L and 32R before 14L and 14R.
	/// </summary>
	public enum UNFALLORT { ROLLFELD_06, ROLLFELD_24, ROLLFELD_14L, ROLLFELD_14R, ROLLFELD_32L, ROLLFELD_32R }

	/** wenn true, funktioniert die KarteGedrueckt-Routine auf dem Spieler nicht */
    public static bool oldPlayerInteractionEnabled = false;

	/// <summary>
	/// Mission time is split into a float millisecond part and whole minutes and seconds, with a
	/// separate flag for expiry. All start at zero or false.
	/// </summary>
	public static float mission_time_mseconds = 0;
	public static int mission_time_minutes = 0;
	public static int mission_time_seconds = 0;
	public static bool mission_time_gone = false;

	/** RWY32R/14L RWY32L/14R */
	public static bool nadel_mission_active = false;
	public static bool nadel_mission_nadel_aufgesetzt = false;
	public static bool nadel_mission_done = false;
	public static float nadel_mission_timer = 0;
	public static bool nadel_aktiviert = false;
	/// <summary>
	/// With no initializer, this starts as the zero vector.
	/// </summary>
	public static Vector3 nadel_mission_position;

	public static bool zaunkontrolleActive = false;
	/// <summary>
	/// This is a count rather than a flag, and it starts at 0.
	/// </summary>
	public static int zaunLoecherNichtGefunden = 0;

	/// <summary>
	/// -1 lies outside any zero-based index, while the count beside it starts at 0.
	/// </summary>
	public static int lieblingsBMA = -1;
	public static int lieblingsBMACount = 0;

	/** PunktestÃ¤nde */
	public static readonly int[] PUNKTE_RANG = new int[] { 0, 1000, 1500, 2500, 1000, 1000, 2500, 5000 };
	
	/// <summary>
	/// Penalties are stored as positive amounts and are writable statics rather than const.
	/// </summary>
	public static int PUNKTABZUG_FAIL_TANK_LEER = 250;
	public static int PUNKTABZUG_FAIL_TIME_OUT = 500;
	public static int PUNKTABZUG_FAIL_CAR_CRASH = 750;
	public static int PUNKTABZUG_FAIL_CAR_CRASH_AIRPLANE = 1000;
	public static int PUNKTABZUG_FAIL_PLAYER_KILLED = 1000;
	public static int PUNKTABZUG_FAIL_PLAYER_KILLED_POISON = 1000;
	public static int PUNKTABZUG_FAIL_PLAYER_KILLED_RADIOACTIVE = 1000;
	
	/// <summary>
	/// These fail cases cost 1000, twice the 500 charged for a BMA failure.
	/// </summary>
	public static int PUNKTABZUG_FAIL_FIRE_OUT_OF_CONTROL = 1000;
	public static int PUNKTABZUG_FAIL_CAR_DAMAGE_FIRE = 1000;
	public static int PUNKTABZUG_FAIL_BMA = 500;
	
	public static int PUNKTABZUG_UNNOETIGE_INSTANDSETZUNG = 50;
	/* Fehlerhafte Beleuchtung in einer Mission kann nicht erkannt werden. Deshalb wird fuer jeden Einsatz
	 der Fehlerstatus  gemerkt (bei einem Einsatz muss/kann Beleuchtung per Knopf ausgeschaltet werden*/
	public static int PUNKTABZUG_EINSAETZE_MIT_FEHLERHAFTER_BELEUCHTUNG = 50;
	public static int PUNKTABZUG_WEGERECHT_VERSTOSS = 50;
	public static int PUNKTABZUG_ZAUNKONTROLLE_UNVOLLSTAENDIG = 50;
	
	/// <summary>
	/// The bonus of 100 is twice the 50 deducted for an unnecessary repair.
	/// </summary>
	public static int PLUSPUNKTE_RICHTIGE_INSTANDSETZUNG = 100;
	
	/** Statuswerte */
	public static bool neues_spiel = true;
	public static bool skip_tutorial = false;
	/// <summary>
	/// rang starts at 0. PUNKTE_RANG has eight entries, so any rang used as its index must stay
	/// between 0 and 7. That array's reference is readonly, but its elements stay writable.
	/// </summary>
	public static int rang = 0;
	public static int score = 0;
	public static int spieltage= 0;
	public static int unfallfreieTage = 0;
	public static int erfolgreicheEinsaetze = 0;
	public static int fehlalarme= 0;
	
	/** Alarmausnahmen */
	public static bool missionFailCarCrash = false;
	/// <summary>
	/// Each flag in this block has a like-named PUNKTABZUG_FAIL_ amount above. All start false.
	/// </summary>
	public static bool missionFailTankLeer = false;
	public static bool missionFailZeitlimit = false;
	public static bool missionFailPlayerDamage = false;
	public static bool missionFailPlayerDamagePoison = false;
	public static bool missionFailPlayerDamageRadioactive = false;
	public static bool missionFailBMA = false;
	public static bool missionFailFireOutOfControl = false;
	public static bool missionFailCarDamageFire = false;
	public static bool missionFailCarCrashAirplane = false;
	
	/** Ãœberwachung auf schlechtes Verhalten */
	public static bool unnoetigeInstandsetzung = false;
	public static bool richtigeInstandsetzung = false;
	/// <summary>
	/// This is an int counter and not a bool, so it can record more than one mission.
	/// </summary>
	public static int einsaetzeMitFehlerhafterBeleuchtung = 0;
	public static bool zaunkontrolleOK = false;
	
	/** Wegerechtsuche */
	public static bool wegrechtVerstoss_01 = false;
	/// <summary>
	/// These are numbered to match wegrechtCounter1 to 3.
	/// </summary>
	public static bool wegrechtVerstoss_02 = false;
	public static bool wegrechtVerstoss_03 = false;
	
	/** Werfer Fahrzeuge */
	public static bool werferfahrzeugeUseWerfer = false;
	
	/** Tutorial, Day und Training */
	public static bool tutorialDay = false;
	
	/** Schlafen */
	public static int sleepingTimeLeft = 4;
	/// <summary>
	/// sleepingTimeLeft above starts at 4 while this flag starts false.
	/// </summary>
	public static bool sleepingActive = false;
	
	/** Gates */
    public static bool open_all_gates = false;
    /// <summary>
    /// Opening and closing are separate flags, so both can be true at once.
    /// </summary>
    public static bool close_all_gates = false;
	
	/** "Ãœbung" */
	public static bool uebungActive = false;
	
	/** Player-Steuerung (aus Fahrzeug aussteigen) */
    /** due to movement of KarteGedrueckt function from player to terrain
     * we need to disable the player KarteGedrueckt function with a switch during e.g. wegerecht */
    public static bool playerInteractionEnabled = false;
	
	/** F01 - F11 (Nennung nach Rangfolge mit playerexit.cs - OnGUI) */
	public static int player_vehicle = -1;
	/// <summary>
	/// Like player_vehicle, this starts at -1, which is not a valid slot in the 11-entry arrays, so
	/// it has to be checked before being used as an index.
	/// </summary>
	public static int hohlstrahlrohrVehicle = -1;
	/// <summary>
	/// Every slot starts false.
	/// </summary>
	public static bool[] fahrzeugAufWache = new bool[MAX_PLAYER_FAHRZEUGE];
    /** Array of Vehicle Game-Objects (on the terrain, with uci_name starting with "player_fahrzeug_") */
	public static GameObject[] player_fahrzeug_list         = new GameObject[MAX_PLAYER_FAHRZEUGE];
    /** Array of Colmesh Game-Objects (for player vehicles, right child of the vehicles from player_fahrzeug_list */
	public static GameObject[] player_fahrzeug_colmesh_list = new GameObject[MAX_PLAYER_FAHRZEUGE];
	/// <summary>
	/// All three GameObject arrays start with 11 null entries, filled in per slot.
	/// </summary>
	public static GameObject[] player_fahrzeug_dirt_collider = new GameObject[MAX_PLAYER_FAHRZEUGE];
	public static GameObject wechsellader_container_dirt_collider;
	
	/// <summary>
	/// Both current and max start at 0 in every slot, so max must be set before current is read as
	/// a fraction of it.
	/// </summary>
	public static float[] fahrzeugTankstand = new float[MAX_PLAYER_FAHRZEUGE];
	public static float[] fahrzeugTankstandMax = new float[MAX_PLAYER_FAHRZEUGE];
	
	/// <summary>
	/// Same layout as the fuel arrays: eleven slots, all 0 at first.
	/// </summary>
	public static float[] wasserfuellstand = new float[MAX_PLAYER_FAHRZEUGE];
	public static float[] wasserfuellstandMax = new float[MAX_PLAYER_FAHRZEUGE];
	
	/// <summary>
	/// The level is kept per vehicle, but the max of 240 is shared by all of them. The holding
	/// value of 20 is one twelfth of that max.
	/// </summary>
	public static float[] feuerloescherFuellstand = new float[MAX_PLAYER_FAHRZEUGE];
	public static float feuerloescherFuellstandMax = 240; //40 l / 6 Feuerloescher = 240s Laufzeit
	public static float feuerloescherFuellstandHolding = 20;
	
	//for HazmatMission:
	public static float[]  atemluftFuellstand = new float[MAX_PLAYER_FAHRZEUGE];
	/// <summary>
	/// The holding value of 1200 is exactly half of the max of 2400.
	/// </summary>
	public static float    atemluftFuellstandMax = 2400;
	public static float    atemluftFuellstandHolding = 1200;
	
	
	/// <summary>
	/// Fixed at 10 slots. The array never grows, so anything filling it has to stop at index 9.
	/// </summary>
	public static GameObject[] absperrhuetePlaced = new GameObject[10];
	public static int countAbsperrhuete = 0;
	
	/// <summary>
	/// Vitality starts at 0.7 while every component and counter below starts at 0.
	/// </summary>
	public static float playerDamage = 0f;
	public static float playerVitality = 0.7f;
	public static float vitalityKondition = 0f;
	public static float vitalityKraft = 0f;
	public static float vitalityMuedigkeit = 0f;
	public static float vitalityDailyKondition = 0f;
	public static float vitalityDailyKraft = 0f;
	public static float vitalityDailyMuedigkeit = 0f;
	public static float vitalityDailyShortTimeMuedigkeit = 0f;
	public static float vitalityDailyShortTimeKraft = 0f;
	public static float vitalityDailyShortTimeKondition = 0f;
	public static float vitalityPermanentKondition = 0f;
	public static float vitalityPermanentKraft = 0f;
	public static float vitalityPermanentMuedigkeit = 0f;
	public static int vitalityKaffeeGetrunken = 0;
	public static int vitalityKrafttraining = 0;
	public static int vitalityKonditionstraining = 0;
	public static int vitalityUeberstunden = 0;
	
	/** Der radioaktive Teilchenstrom auf dem Rollfeld */
	public static float radioactiveLevel = 0.0f;
	/** Der Zaehler fuer entwichene Gasmenge */
	public static int gasParticleBekaempft = 0;
	/// <summary>
	/// These counters start at 0 and are only stored here, not related by any code in this file.
	/// </summary>
	public static int gasEntwichen = 0;
	public static int gasParticleGesamt = 0;

	/// <summary>
	/// Stays null until assigned.
	/// </summary>
	public static Oelfleck oelfleck;
	public static AlarmState alarmState;
	/// <summary>
	/// With no initializer, this starts false.
	/// </summary>
	public static bool alarmMissionReady;
	
	/** z.b. fire, oelspur, gasexplosion, gaswolke; etc. */
	public static bool fireActive = false;
	/** wenn true, startet auch der Bergungstimer, unabhÃ¤ngig von den anderen Flags */
	public static bool bergungActive = false;
	/// <summary>
	/// Each mission type has its own flag, so several can be true at once unless the setters
	/// prevent it.
	/// </summary>
	public static bool missionOelfleckActive = false;
	public static bool missionAuslaufendeKofferActive = false;
	public static bool missionAuslaufendeFaesserActive = false;
	public static bool missionAuslaufendeContainerActive = false;
	public static bool missionRadioaktiveObjekteActive = false;
	public static bool missionCrashHeliActive = false;
	public static bool missionCrashPassagiermaschineActive = false;
	public static bool missionCrashFrachtmaschineActive = false;
	public static bool missionCrashSportmaschineActive = false;
	public static bool missionTanksicherungActive = false;
	public static bool missionKabinenbrandA320Active = false;
	
	public static bool missionBMAActive = false;
	
	/** Innenangriff ohne Auswirkungen auf Mission, has to be checked on deactivation */
	public static bool innenbrandActive = false;
	
	/** Flag, ob es sich um Fehlalarm handelt */
	public static bool missionFehlalarm = false;
	public static bool fahrzeugAufKopAussteigenVerbieten = false;
	/// <summary>
	/// Stays null until assigned.
	/// </summary>
	public static GameObject fireObject;
	
	/** wenn keine notsitation aktiv ist, dann gibt der MissionController das OK zur schichtbesprechung */
    /** Die Schichtbesprechung darf nur zu Beginn einer Tagesschicht gestartet werden. */
	public static bool schichtbesprechungActive = false;
	
	/** Wird auf non-false gesetzt, wenn die taeglichen Uebungen beendet wurden. Der Player kann die Schicht
	 * damit beenden. */
	public static bool schichtBeendenErlaubt = false;
	
	/** Wird ans Ende vom checkTaeglicheUebung() gestellt, wenn die letzte Assistentenansage zur Schichtbeendigung
	 * abgelaufen ist. Danach ermoeglicht der OnGUI in der Fahrzeug-CheckMaennchen-2D-Ansicht das Beenden der Schicht
	 * per Klick auf den Spieler-Toten Mann bzw. auf sein fahrendes Fahrzeug. Damit gibt es kein Missverstaendnis,
	 * der Player klickt natuerlich viellecht auch mal versehentlich, aber daraufhin bekommt er wenigstens die
	 * Mitteilung, dass er noch nicht beenden soll. */
	public static bool tagesschichtIstBeendet = false;

	public static bool oelfleckPaintActive = false;
	public static bool bindemittelPaintActive = false;
	
	/// <summary>
	/// All of these effect references start null and must be assigned before use.
	/// </summary>
	public static GameObject firelight;
	public static GameObject fireplane_01;
	public static GameObject fireplane_02;
	public static GameObject fireplane_03;
	public static GameObject fireplane_04;
	public static GameObject explosionplane_01;
	public static GameObject explosionplane_02;
	public static GameObject explosionShockwave;
	public static GameObject sfxFireBig;
	public static GameObject sfxFireSmall;
	public static GameObject sfxExplosion_01;
	public static GameObject sfxExplosion_02;
	public static GameObject sfxExplosion_03;
	/// <summary>
	/// GameObject.Find runs once during static initialization of this class, not on each scene
	/// load. It returns null if no active object has that name at that moment.
	/// </summary>
	public static GameObject dynamic_sounds = GameObject.Find("DynamicSoundEffects");
	
	/// <summary>
	/// These component references start null.
	/// </summary>
	public static LODManager lodManager;
	public static GameObject mainCamera;
	public static VisSky visky;
	public static HUDDisplay hudDisplay;
	/** WasserfÃ¼llstand ist eigentlich dem Fahrzeug selbst zugeordnet */
    public static FireWaterSystem fireSystem;
	
	
	/** Gleitwinkel Rollfeld 06 */
	public static int gleitwinkel_feuer_status_off = 0;
	/// <summary>
	/// The status scale runs from 0 (off) to 5.
	/// </summary>
	public static int gleitwinkel_feuer_status_much_to_high = 1;
	public static int gleitwinkel_feuer_status_to_high = 2;
	public static int gleitwinkel_feuer_status_ok = 3;
	public static int gleitwinkel_feuer_status_to_low = 4;
	public static int gleitwinkel_feuer_status_much_to_low = 5;
	
	/// <summary>
	/// All six runways start at 0, which equals gleitwinkel_feuer_status_off.
	/// </summary>
	public static int gleitwinkel_feuer_status_rollfeld_06 = 0;
	public static int gleitwinkel_feuer_status_rollfeld_24 = 0;
	public static int gleitwinkel_feuer_status_rollfeld_32l = 0;
	public static int gleitwinkel_feuer_status_rollfeld_32r = 0;
	public static int gleitwinkel_feuer_status_rollfeld_14l = 0;
	public static int gleitwinkel_feuer_status_rollfeld_14r = 0;
	
	public static int startbahn_endfeuer_status_landung = 0;
	public static int startbahn_endfeuer_status_start = 1;
	
	/// <summary>
	/// All six start at 0, which is the startbahn_endfeuer_status_landung value.
	/// </summary>
	public static int startbahn_endfeuer_status_rollfeld_06 = 0;
	public static int startbahn_endfeuer_status_rollfeld_24 = 0;
	public static int startbahn_endfeuer_status_rollfeld_32l = 0;
	public static int startbahn_endfeuer_status_rollfeld_32r = 0;
	public static int startbahn_endfeuer_status_rollfeld_14l = 0;
	public static int startbahn_endfeuer_status_rollfeld_14r = 0;
	
	/** Unterflur */
	public static int unterflurfeuer_status_off = 0;
	/// <summary>
	/// The scale runs from 0 (off) to 2 (lauflicht).
	/// </summary>
	public static int unterflurfeuer_status_on = 1;
	public static int unterflurfeuer_status_lauflicht = 2;
	
	/// <summary>
	/// All six runways start at 0, which is off.
	/// </summary>
	public static int unterflurfeuer_status_rollfeld_06 = 0;
	public static int unterflurfeuer_status_rollfeld_24 = 0;
	public static int unterflurfeuer_status_rollfeld_32l = 0;
	public static int unterflurfeuer_status_rollfeld_32r = 0;
	public static int unterflurfeuer_status_rollfeld_14l = 0;
	public static int unterflurfeuer_status_rollfeld_14r = 0;
	
	/// <summary>
	/// This is an int, not a bool, and it starts at 0 alongside its timer.
	/// </summary>
	public static int unterflurfeuer_lauflicht_active = 0;
	public static float unterflurfeuer_lauflicht_timer = 0;
	
	/* anflugfeuer_atr */
	public static int anflugfeuersystem_atr_signalfarbe_rollfeld_06 = 0;
	/// <summary>
	/// All six runway values and the taxiway value start at 0.
	/// </summary>
	public static int anflugfeuersystem_atr_signalfarbe_rollfeld_24 = 0;
	public static int anflugfeuersystem_atr_signalfarbe_rollfeld_14l = 0;
	public static int anflugfeuersystem_atr_signalfarbe_rollfeld_14r = 0;
	public static int anflugfeuersystem_atr_signalfarbe_rollfeld_32l = 0;
	public static int anflugfeuersystem_atr_signalfarbe_rollfeld_32r = 0;
	public static int taxiway_atr_signalfarbe = 0;
	
	public static bool scheinwerfer_onoff = false;
	
	/// <summary>
	/// Starts as an empty list that every caller shares.
	/// </summary>
	public static List<GameObject> ai_character_list = new List<GameObject>();
	
	/// <summary>
	/// Stays null until assigned.
	/// </summary>
	public static Transform player;
	
	public static bool playerUsesEMFComputer = false;
	public static bool pumpe_aufgestellt = false;
	
	/// <summary>
	/// With no initializer, this starts as the zero vector.
	/// </summary>
	public static Vector3 spielerfahrzeugMotorhaube;
	public static bool fahrzeugRepairActive = false;
	public static Vector3 einsatzPositionInSzene;
	public static float einsatzAnfahrtRadius;
	public static GameObject emfComputerPosition;
	public static bool blockTore = false;
	/// <summary>
	/// With no initializer, this starts false.
	/// </summary>
	public static bool spielerfahrzeugFlipped;
	public static bool checkPlayerExitPos = false;
	public static Vector3 lastSavePlayerExitPos;
	/// <summary>
	/// Until assigned, this holds default(Quaternion), which is (0,0,0,0) and not
	/// Quaternion.identity.
	/// </summary>
	public static Quaternion lastSavePlayerExitRot;
	public static float checkPlayerExitPosTimer = 0f;
}
