/*
 * Runs the main loop of the station game: Awake caches scene objects, fills the shared vehicle
 * arrays in GameGlobals and resets every per-day flag. Start then picks the tutorial or the
 * normal-day setup for the sky, the player position and the start vehicle. Update is a state
 * machine on GameGlobals.main_game_state: pause, tutorial, sleeping, new day, shift meeting, day
 * routine, sport, training and shift end. After the state blocks it calls player_main_control and
 * checkMissionFailConditions on every frame. Almost all state is shared through static GameGlobals
 * fields, so Awake must fill the vehicle lists before Start calls change_player_vehicle. Scene 1
 * is loaded once an exit condition is set and the local mainMenue flag is raised in the same
 * frame.
 */
using UnityEngine;

public class MainGame : MonoBehaviour
{
	/// <summary>
	/// Master switch for the debug paths. openGatesAtStart, skipTutorial and tutorialFast take
	/// effect only with it. It also enables the number-key and keypad shortcuts in
	/// player_main_control and Update, keeps the cursor unlocked and keeps the vehicle text display
	/// alive.
	/// </summary>
	public bool cheat_version = false;					// cheatfunktionen aktivieren fuer schnelleren test
	/// <summary>
	/// Read only in Start when GameGlobals.neues_spiel is set, and only together with
	/// cheat_version; it then forces INIT_NEW_DAY instead of TUTORIAL_INIT.
	/// </summary>
	public bool skipTutorial = false;					// ingame tutorial ueberspringen
	/// <summary>
	/// In Start it moves the player only when cheat_version is also set. The INIT_NEW_DAY block in
	/// Update checks it on its own and jumps straight to TAGESABLAUF without the meeting.
	/// </summary>
	public bool skipBesprechung = false;				// schichtbesprechung ueberspringen
	/// <summary>
	/// Together with cheat_version, the TUTORIAL_INIT frame jumps directly to TUTORIAL_TAG and
	/// re-enables player input, so tutorialControl.DoUpdate never has to report completion.
	/// </summary>
	public bool tutorialFast = false;					// tutorial mit herstellung der einsatzbereitschaft abkuerzen
	/// <summary>
	/// Copied into GameGlobals.open_all_gates in Awake, but only while cheat_version is also true;
	/// otherwise the global is forced to false.
	/// </summary>
	public bool openGatesAtStart = false;				// alle gate fenster treppen etc offen
	public bool einsatzerzeugung = false;				// einsatzerzeugung, burn, notlandung etc beim fruehen tag
	public bool gamesLoadVersion = false;				// debug version die ueber die main dialoge startet
	public bool simuweltVersion = false;				// simuwelt version 
	public bool demoversion = false;					// ausstellungsversion
	/// <summary>
	/// Destroys the vehicle text display in Awake. With cheat_version, it also sends the
	/// SCHICHTENDE state straight back to TAGESABLAUF instead of waiting for F.
	/// </summary>
	public bool videoCapture = false;					// to hide player camcorder and selection menu
	public bool videoCaptureHideHud = false;			// to hide all hud

	/// <summary>
	/// Meeting mode 0 indexes this array with 0 to 4, so it needs at least five clips. Index 4 is
	/// used after a day that ended with a failure (unfallfreieTage 0, spieltage at least 1).
	/// </summary>
	public AudioClip[] meeting_01;				// besprechung ueber wetter/tageszeit/einsaetze
	/// <summary>
	/// Indexed 0 to 8 by the player vehicle in meeting mode 3: vehicles 0 and 3 to 9 map in order,
	/// and every other vehicle uses index 8.
	/// </summary>
	public AudioClip[] meeting_02;				// besprechung ueber fahrzeug tlf frontwerfer dachwerfer
	/// <summary>
	/// Picked by the dirt status of the player vehicle in meeting mode 4: up to 0.25 gives index 0,
	/// up to 0.5 gives index 1, anything higher gives index 2.
	/// </summary>
	public AudioClip[] meeting_03;				// besprechung ueber fahrzeug zustand ok mittel kaputt
	/// <summary>
	/// Single clip for meeting mode 5, the last chapter before the meeting is marked done.
	/// </summary>
	public AudioClip meeting_04;				// rundgang durch wache
	public AudioClip[] morgen;					// aufwachen dialog brauchen wir noch nicht
	/// <summary>
	/// Played through a fresh sfxVocal clone when Update forces the shift end at hour 12 or later.
	/// </summary>
	public AudioClip schichtzwangsEnde;			// schicht als zwangsende des tages

	/// <summary>
	/// Carries all five camera scripts. change_player_mode toggles them and, for sleeping, moves
	/// this object to a fixed viewpoint.
	/// </summary>
	private GameObject mainCamera;
	private GameObject Player;					// hauptobjekt player
	/// <summary>
	/// Its movement speed limits are rewritten on every frame in walking mode, so values set in the
	/// inspector are overridden while the player walks.
	/// </summary>
	private CharacterMotor m_playerMotor;				// script motor fuer die bewegung

	// ------------ CAMERA ------------		// hauptobjekt des aktiven cameras
	private FreeflightCamera             freeflight_camera_script;	// kameras 
	/// <summary>
	/// The camera scripts below are switched only by change_player_mode: freeflight alone for
	/// FREEFLIGHT, the inside camera alone for FAHREN, and all off for walking, ladder and
	/// sleeping.
	/// </summary>
	private VehicleInsideCamera          vehicle_inside_camera_script;
	private VehicleOutsideCamera         vehicle_outside_camera_script;
	private ActionCamera                 vehicle_action_camera_script;
	private CameraCarFollow              vehicle_follow_camera_script;

	// ------------- FAHRZEUGE -------------			
	private VehicleController vehicleScript;        // Script zu den Fahrzeugen
	/// <summary>
	/// Cached by change_player_vehicle for the current player vehicle. checkMissionFailConditions
	/// reads its blue-light and horn flags, and a cheat key in the meeting forces a blue-light
	/// failure on it.
	/// </summary>
	private FahrzeugBeleuchtung fahrzeugbeleuchtung;// pack das aktive fahrzeug

	/// <summary>
	/// Template object; each dialog line or warning sound is an Instantiate clone of it, activated
	/// after its clip is set.
	/// </summary>
	private GameObject sfxVocal;						// sfx fuer dialoge 
	private HUDDisplay hudDisplay;						// das hud anzeige script
	/// <summary>
	/// Provides cleaning, blendmap transfer and carDirtStatus, a per-vehicle value read by meeting
	/// mode 4 to pick the condition dialog.
	/// </summary>
	private CarDirtManager carDirtManager;				// script fuer fahrzeug schmutz oder dellen
	/// <summary>
	/// Only sport.sportActive is polled, in the SPORT state, to decide when to return to the day
	/// routine.
	/// </summary>
	private Sport sport;								// script fuer sportprogramm

	// ------ SPIELERFAHRZEUGE SAMMLER ------
	private GameObject textanzeige_spielerfahrzeuge;

	// ---------- DYNMAMIC OBJEKTE ----------
	private VisSky visky;								// Himmel Script
	private AlarmControl alarmControl;					// Alarmsystem Script
	private Tutorial tutorialControl;					// Tutorial Script
	private Training trainingControl;					// Uebung Script
	private MusicManager musicManager;					// Musik Wiedergabe Script
	/// <summary>
	/// No assignment to this array appears in this class.
	/// </summary>
	private AudioSource[] gameMusic;							// Musik Wiedergabe SFX

	// --------- SLEEPING VARIABLEN ---------
	private int sleepingEndtimeMinutes;						// zeitpunkt wenn die schlafenszeit endet
	private int sleepingEndtimeHours;						// zeitpunkt wenn die schlafenszeit endet
	/// <summary>
	/// These three hold the sky speeds from before sleeping, so the SCHLAFEN block can restore them
	/// when the player wakes up.
	/// </summary>
	private float sleepingOriginalTimeSpread;				// variablen um die originalwerte temporaer zu retten
	private float sleepingOriginalCloudXspeed;				// variablen um die originalwerte temporaer zu retten
	private float sleepingOriginalCloudZspeed;				// variablen um die originalwerte temporaer zu retten

	// ----------- PAUSE MENUE ------------
	private PauseDialog m_pauseDialog;						// Script fuer das Pausemenue

	// --------- ENSTEHUNGSBRAENDE --------		// Bei den ersten 2 Spieltagen sind die eher Bagatellsachen
	private AudioSource[] szeneBGSfx;				// startup szene hintergrundgeraeusche sounds

	// ------ SCHICHTBESPRECHUNG STUFF ------	// vokal eingabe fuer e1/e2
	private int schichtbesprechungMode; 					// fuer ablauf besprechung am tageswechsel
	/// <summary>
	/// Mode that the one-second wait in mode 2 switches to once the counter runs out.
	/// </summary>
	private int schichtbesprechungNextMode; 				// fuer ablauf besprechung am tageswechsel
	private float schichtbesprechungCounter; 				// fuer ablauf besprechung am tageswechsel

	/// <summary>
	/// Dirt status of the player vehicle in the range 0 to 1, sampled once in meeting mode 4 to
	/// choose the condition dialog.
	/// </summary>
	private float zustandSpielerfahrzeug;

	// ---------- DREHLEITERSTUFF ----------
	private GameObject drehleiterZugang;						// position 
	private GameObject drehleiterPart1;
	private GameObject drehleitetExitUnten;
	private GameObject drehleitetExitOben;
	private GameObject drehleiterKorb;
	private GameObject drehleiterKorbExitPos;
	private GameObject hudCamera;
	/// <summary>
	/// Controller of vehicle 8; its angriffSystemMode and drehleiterGanzUnten gate entering the
	/// ladder and leaving the basket.
	/// </summary>
	private VehicleControllerDrehleiter vehicleControllerDrehleiter;

	/// <summary>
	/// Parent for every spawned sound clone and source of the sound templates found in Awake.
	/// </summary>
	private GameObject dynamicSoundFX;
	// ------------ INTERACTIVE -----------
	private GameObject playerInteractionPositions;			// holder fuer alle positionen
	private Vector3 posKaffeemaschine;							// positionen
	private Vector3 posMikrowelle;
	private Vector3 posGetraenkeautomat_01;
	private Vector3 posGetraenkeautomat_02;
	private Vector3 posGetraenkeautomat_03;
	private Vector3 posGetraenkeautomat_04;
	private Vector3 posToilette_01;
	private Vector3 posToilette_02;
	private Vector3 posToilette_03;
	private Vector3 posToilette_04;
	private Vector3 posBett;
	private Vector3 posTrainingStarter;
	private Vector3 posStechuhr;
	private Vector3 hantelstange_01;
	private Vector3 hantelstange_02;
	/// <summary>
	/// Cooldown timers in seconds for the gag interactions: 20 for coffee, 8 for drinks, 5 for
	/// microwave and toilet. They only count down while the player walks with interaction enabled.
	/// </summary>
	private float gagTimerKaffeemaschine;					// nicht spamen
	private float gagTimerMikrowelle;
	private float gagTimerGetraenkeautomat;
	private float gagTimerToilette;
	/// <summary>
	/// Sound templates cloned at the matching position when the player uses the object.
	/// </summary>
	private GameObject sfxKaffeemaschine;							// sounds
	private GameObject sfxMikrowelle;
	private GameObject sfxGetraenkeautomat;
	private GameObject sfxToilette;

	// ------------ LOD STUFF -----------
	private GameObject groundLODPlanes;

	// -------- SLEEPING SPIELMODUS -----
	private GameObject vocal;								// weckruf
	/// <summary>
	/// Applies start-of-day vitality in Start and recomputes it in dayEndVitalitySet before each
	/// scene exit.
	/// </summary>
	private VitalitySystem vitalitySystem;					// check kraft/kondition/muedigkeit


	/// <summary>
	/// Runs before Start and fills every shared reference: settings, render effects, GameGlobals
	/// scene objects, vehicle arrays, interaction positions, tank maxima, and a full reset of
	/// mission, fail and review flags. Every GameObject.Find and transform.Find here assumes the
	/// named object exists; a missing one returns null, and the chained member access then throws.
	/// </summary>
	private void Awake()
	{
		// settings laden
		if ( Application.isEditor )
		{
			// In the editor, settings come from storage. If loading fails, defaults are restored
			// and written back, so later runs find a valid file. In a build the editor-only Debug
			// object is removed instead.
			if ( !Settings.Instance.Load() )
			{
				Settings.Instance.Restore();
				Settings.Instance.Save();
			}
		}
		else
		{
			// objekt nur im editor aktiv
			Destroy ( GameObject.Find("Debug") );
		}


		// Sun shafts are tied to quality level 1 or above; level 0 turns them off.
		if ( Settings.Instance.GetQualityLevel() >= 1 )
		{
			GameGlobals.sunshaftsActive = true;
		}
		else
		{
			GameGlobals.sunshaftsActive = false;
		}
		
		// Gates open at start only when both the cheat switch and openGatesAtStart are set; every
		// other combination resets the global.
		if ( cheat_version && openGatesAtStart )
		{
			GameGlobals.open_all_gates = true;
		}
		else
		{
			GameGlobals.open_all_gates = false;
		}


		// Update only leaves the scene when this is not NONE, so resetting it here keeps a value
		// carried over from a previous scene from ending the new one.
		GameGlobals.ingameExitCondition = GameGlobals.INGAME_EXIT_CONDITION.NONE;

		// schichtstart ist aktiv
		GameGlobals.schichtbesprechungActive = true;

		// Damage accumulates toward 1.0, the level at which checkMissionFailConditions can flag a
		// damage failure.
		GameGlobals.playerDamage = 0.0f;

		// globale gameobjekte settings merken
		GameGlobals.fireplane_01      = GameObject.Find("FireSystem").transform.Find(  "fireplane_01" ).gameObject;
		GameGlobals.fireplane_02      = GameObject.Find("FireSystem").transform.Find(  "fireplane_02" ).gameObject;
		GameGlobals.fireplane_03      = GameObject.Find("FireSystem").transform.Find(  "fireplane_03" ).gameObject;
		GameGlobals.fireplane_04      = GameObject.Find("FireSystem").transform.Find(  "fireplane_04" ).gameObject;
		GameGlobals.explosionplane_01 = GameObject.Find("FireSystem").transform.Find(  "explosion1"   ).gameObject;
		GameGlobals.explosionplane_02 = GameObject.Find("FireSystem").transform.Find(  "explosion2"   ).gameObject;
		GameGlobals.explosionShockwave= GameObject.Find("FireSystem").transform.Find(  "explosionShockwave"   ).gameObject;
		GameGlobals.firelight         = GameObject.Find("FireSystem").transform.Find(  "fireLight" ).gameObject;
		GameGlobals.sfxFireBig        = GameObject.Find("DynamicSoundEffects").transform.Find( "sfx_fire_big" ).gameObject;
		GameGlobals.sfxFireSmall      = GameObject.Find("DynamicSoundEffects").transform.Find( "sfx_fire_small" ).gameObject;
		GameGlobals.sfxExplosion_01   = GameObject.Find("DynamicSoundEffects").transform.Find( "sfx_explosion_01" ).gameObject;
		GameGlobals.sfxExplosion_02   = GameObject.Find("DynamicSoundEffects").transform.Find( "sfx_explosion_02" ).gameObject;
		GameGlobals.sfxExplosion_03   = GameObject.Find("DynamicSoundEffects").transform.Find( "sfx_explosion_03" ).gameObject;
		GameGlobals.lodManager        = GameObject.Find("Main").GetComponent<LODManager>();
		GameGlobals.hudDisplay        = GameObject.Find("HUD").GetComponent<HUDDisplay>();
		GameGlobals.dynamic_sounds    = GameObject.Find("DynamicSoundEffects");
		GameGlobals.mainCamera        = GameObject.Find("MainCamera");
		GameGlobals.visky             = GameObject.Find("VisSky").GetComponent<VisSky>();
		GameGlobals.fireSystem        = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();

		// besprechung aktiv am start
		schichtbesprechungMode = 0;

		// navmesh gesamt laden
		TextAsset     tex = ( TextAsset )Resources.Load( "NavMesh/Graph", typeof( TextAsset ) ) as TextAsset;
		if ( tex != null )
		{
			Debug.Log( "NavMesh loaded (" + ( tex.bytes.Length / 1024 ) + " K)" );
		}
		else
		{
			Debug.Log( "FAILED to load NavMesh!" );
		}
		// The raw bytes are handed to the active A* pathfinding instance, which rebuilds its
		// graphs from them.
		AstarPath.active.astarData.DeserializeGraphs( tex.bytes );

		// vitality
		vitalitySystem = GameObject.Find("Main").GetComponent<VitalitySystem>();

		// fuer camera ueber kommandos umschaltbar
		mainCamera = GameObject.Find("MainCamera");

		// Post effects follow the global quality flags. The HDR flag alone drives camera HDR,
		// bloom and tonemapping together.
		mainCamera.GetComponent<SSAOEffectDepthCutoff>().enabled     = GameGlobals.ambientOcclusionActive;
		mainCamera.GetComponent<AntialiasingAsPostEffect>().enabled  = GameGlobals.antialiasingActive;
		mainCamera.camera.hdr                                        = GameGlobals.hdrRenderingActive;
		mainCamera.GetComponent<BloomAndLensFlares>().enabled        = GameGlobals.hdrRenderingActive;
		mainCamera.GetComponent<Tonemapping>().enabled               = GameGlobals.hdrRenderingActive;

		// objekt in seinen ursprungszustand bringen
		groundLODPlanes = GameObject.Find("SzeneMain").transform.Find( "boden_main_lod_planes" ).gameObject;
		groundLODPlanes.SetActiveRecursively ( true );

		// The vocal template is looked up under DynamicSoundEffects, like the other sound
		// templates below.
		dynamicSoundFX = GameObject.Find("DynamicSoundEffects");
		sfxVocal = dynamicSoundFX.transform.Find("sfx_vocal").gameObject;
		
		// All camera scripts live on MainCamera; they are cached here because change_player_mode
		// toggles them on every mode change.
		freeflight_camera_script          = mainCamera.GetComponent<FreeflightCamera>();
		vehicle_inside_camera_script      = mainCamera.GetComponent<VehicleInsideCamera>();
		vehicle_outside_camera_script     = mainCamera.GetComponent<VehicleOutsideCamera>();
		vehicle_action_camera_script	  = mainCamera.GetComponent<ActionCamera>();		
		vehicle_follow_camera_script      = mainCamera.GetComponent<CameraCarFollow>();
		visky                             = GameObject.Find("VisSky").GetComponent<VisSky>();
		alarmControl                      = GameObject.Find("Main").GetComponent<AlarmControl>();
		tutorialControl                   = GameObject.Find("Tutorial").GetComponent<Tutorial>();
		trainingControl                   = GameObject.Find("Training").GetComponent<Training>();
		musicManager                      = GameObject.Find("MusicManager").GetComponent<MusicManager>();
		m_pauseDialog  	                  = GetComponent<PauseDialog>();

		// hintergrundszenen sfx besorgen und merken
		szeneBGSfx                        = new AudioSource[32];
		szeneBGSfx[0]					      = GameObject.Find("bg_industrial_01").GetComponent<AudioSource>();
		szeneBGSfx[1]					      = GameObject.Find("bg_industrial_02").GetComponent<AudioSource>();

		hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();

		// interfacepositionen merken
		playerInteractionPositions       = GameObject.Find("PlayerInteractionPositions");
		// Positions are copied as Vector3 values before the markers are destroyed, so the
		// proximity checks keep working after the marker objects are gone.
		posBett                          = playerInteractionPositions.transform.Find("Bett").position;
		posTrainingStarter               = playerInteractionPositions.transform.Find("TrainingStarter").position;
		posKaffeemaschine                = playerInteractionPositions.transform.Find("Kaffeemaschine").position;
		posMikrowelle                    = playerInteractionPositions.transform.Find("Mikrowelle").position;
		posGetraenkeautomat_01           = playerInteractionPositions.transform.Find("Getraenkeautomat_01").position;
		posGetraenkeautomat_02           = playerInteractionPositions.transform.Find("Getraenkeautomat_02").position;
		posGetraenkeautomat_03           = playerInteractionPositions.transform.Find("Getraenkeautomat_03").position;
		posGetraenkeautomat_04           = playerInteractionPositions.transform.Find("Getraenkeautomat_04").position;
		posToilette_01                   = playerInteractionPositions.transform.Find("Toilette_01").position;
		posToilette_02                   = playerInteractionPositions.transform.Find("Toilette_02").position;
		posToilette_03                   = playerInteractionPositions.transform.Find("Toilette_03").position;
		posToilette_04                   = playerInteractionPositions.transform.Find("Toilette_04").position;
		posStechuhr                      = playerInteractionPositions.transform.Find("Stechuhr").position;
		// Destroy is deferred by Unity until after the current update, so each Find above has
		// already resolved.
		Destroy(playerInteractionPositions.transform.Find("Bett").gameObject);
		Destroy(playerInteractionPositions.transform.Find("TrainingStarter").gameObject);
		Destroy(playerInteractionPositions.transform.Find("Kaffeemaschine").gameObject);
		Destroy(playerInteractionPositions.transform.Find("Mikrowelle").gameObject);
		Destroy(playerInteractionPositions.transform.Find("Getraenkeautomat_01").gameObject);
		Destroy(playerInteractionPositions.transform.Find("Getraenkeautomat_02").gameObject);
		Destroy(playerInteractionPositions.transform.Find("Getraenkeautomat_03").gameObject);
		Destroy(playerInteractionPositions.transform.Find("Getraenkeautomat_04").gameObject);
		Destroy(playerInteractionPositions.transform.Find("Toilette_01").gameObject);
		Destroy(playerInteractionPositions.transform.Find("Toilette_02").gameObject);
		Destroy(playerInteractionPositions.transform.Find("Toilette_03").gameObject);
		Destroy(playerInteractionPositions.transform.Find("Toilette_04").gameObject);
		Destroy(playerInteractionPositions.transform.Find("Stechuhr").gameObject);

		// gag timer
		gagTimerKaffeemaschine = 0.0f;
		gagTimerMikrowelle = 0.0f;
		gagTimerGetraenkeautomat = 0.0f;
		gagTimerToilette = 0.0f;
		
		// sfx sachen
		sfxKaffeemaschine = dynamicSoundFX.transform.Find("sfx_kaffeemaschine").gameObject;
		sfxMikrowelle     = dynamicSoundFX.transform.Find("sfx_mikrowelle").gameObject;
		sfxGetraenkeautomat=dynamicSoundFX.transform.Find("sfx_getraenkeautomat").gameObject;
		sfxToilette       = dynamicSoundFX.transform.Find("sfx_toilette").gameObject;
		
		
		
		// The dirt manager sits on the Main object next to the alarm and vitality systems.
		carDirtManager = GameObject.Find("Main").GetComponent<CarDirtManager>();
		// beim starten sind wir im feuerwehrauto - spaeter raus
		Player = GameObject.Find("Player");
		GameGlobals.player = Player.transform;
		m_playerMotor = Player.GetComponent<CharacterMotor>();
		// Set directly instead of through change_player_mode, because that method returns early
		// when the requested mode equals the current one and would otherwise not run its camera
		// setup.
		GameGlobals.player_mode = GameGlobals.PLAYER_MODE.LAUFEN;
		
		// player interaction ist initial deaktivert
		GameGlobals.playerInteractionEnabled = false;
		GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
		
		// initial schutzausruestung ist aus
		GameGlobals.atemschutz = false;
		// With both protection flags off, the walking speed uses the unprotected formula, and
		// entering the vehicle is not blocked by gear.
		GameGlobals.abcschutz = false;
		
		// vom main game loop objekt aus das sport objekt laden
		sport = gameObject.GetComponent<Sport>();


		// fahrzeuge
		GameGlobals.player_vehicle = -1;
		GameObject fahrzeuge_player = GameObject.Find("Fahrzeuge_Spieler");
		// Indices 0 to 10 form the fixed vehicle order used by rank defaults, meeting dialogs,
		// cheat cycling and the keys 1 to 9 in the selection menu.
		GameGlobals.player_fahrzeug_list[0] = fahrzeuge_player.transform.Find("Florian1_Einsatzleitung").gameObject;
		GameGlobals.player_fahrzeug_list[1] = fahrzeuge_player.transform.Find("Florian2_Notarztwagen").gameObject;
		GameGlobals.player_fahrzeug_list[2] = fahrzeuge_player.transform.Find("Florian3_Rettungswagen").gameObject;
		GameGlobals.player_fahrzeug_list[3] = fahrzeuge_player.transform.Find("Florian4_TLF_Einfach").gameObject;
		GameGlobals.player_fahrzeug_list[4] = fahrzeuge_player.transform.Find("Florian5_TLF_Frontwerfer").gameObject;
		GameGlobals.player_fahrzeug_list[5] = fahrzeuge_player.transform.Find("Florian6_TLF_Dachwerfer").gameObject;
		GameGlobals.player_fahrzeug_list[6] = fahrzeuge_player.transform.Find("Florian7_EMF").gameObject;
		GameGlobals.player_fahrzeug_list[7] = fahrzeuge_player.transform.Find("Florian8_Wechsellader").gameObject;
		GameGlobals.player_fahrzeug_list[8] = fahrzeuge_player.transform.Find("Florian9_Drehleiter").gameObject;
		GameGlobals.player_fahrzeug_list[9] = fahrzeuge_player.transform.Find("Florian10_Panther").gameObject;
		GameGlobals.player_fahrzeug_list[10] = fahrzeuge_player.transform.Find("Florian11_Panther").gameObject;

		// Collision meshes in the same order. change_player_vehicle moves the old one to layer 13
		// and the new one to layer 22.
		GameGlobals.player_fahrzeug_colmesh_list[0] = fahrzeuge_player.transform.Find("Florian1_Einsatzleitung/body_main/colmesh").gameObject;
		GameGlobals.player_fahrzeug_colmesh_list[1] = fahrzeuge_player.transform.Find("Florian2_Notarztwagen/body_main/colmesh").gameObject;
		GameGlobals.player_fahrzeug_colmesh_list[2] = fahrzeuge_player.transform.Find("Florian3_Rettungswagen/body_main/colmesh").gameObject;
		GameGlobals.player_fahrzeug_colmesh_list[3] = fahrzeuge_player.transform.Find("Florian4_TLF_Einfach/body_main/colmesh").gameObject;
		GameGlobals.player_fahrzeug_colmesh_list[4] = fahrzeuge_player.transform.Find("Florian5_TLF_Frontwerfer/body_main/colmesh").gameObject;
		GameGlobals.player_fahrzeug_colmesh_list[5] = fahrzeuge_player.transform.Find("Florian6_TLF_Dachwerfer/body_main/colmesh").gameObject;
		GameGlobals.player_fahrzeug_colmesh_list[6] = fahrzeuge_player.transform.Find("Florian7_EMF/body_main/colmesh").gameObject;
		GameGlobals.player_fahrzeug_colmesh_list[7] = fahrzeuge_player.transform.Find("Florian8_Wechsellader/body_main/colmesh").gameObject;
		GameGlobals.player_fahrzeug_colmesh_list[8] = fahrzeuge_player.transform.Find("Florian9_Drehleiter/body_main/colmesh").gameObject;
		GameGlobals.player_fahrzeug_colmesh_list[9] = fahrzeuge_player.transform.Find("Florian10_Panther/body_main/colmesh").gameObject;
		GameGlobals.player_fahrzeug_colmesh_list[10] = fahrzeuge_player.transform.Find("Florian11_Panther/body_main/colmesh").gameObject;

		// Only slots 0 and 3 to 10 are filled here, some from different sub-paths.
		// change_player_vehicle checks each slot for null before toggling it.
		GameGlobals.player_fahrzeug_dirt_collider[0] = fahrzeuge_player.transform.Find("Florian1_Einsatzleitung/dirt_map_collision_mesh").gameObject;
		GameGlobals.player_fahrzeug_dirt_collider[3] = fahrzeuge_player.transform.Find("Florian4_TLF_Einfach/dirt_map_collision_mesh").gameObject;
		GameGlobals.player_fahrzeug_dirt_collider[4] = fahrzeuge_player.transform.Find("Florian5_TLF_Frontwerfer/dirt_map_collision_mesh").gameObject;
		GameGlobals.player_fahrzeug_dirt_collider[5] = fahrzeuge_player.transform.Find("Florian6_TLF_Dachwerfer/dirt_map_collision_mesh").gameObject;
		GameGlobals.player_fahrzeug_dirt_collider[6] = fahrzeuge_player.transform.Find("Florian7_EMF/body_main/dirt_map_collision_mesh").gameObject;
		GameGlobals.player_fahrzeug_dirt_collider[7] = fahrzeuge_player.transform.Find("Florian8_Wechsellader/dirt_map_collision_main").gameObject;
		GameGlobals.player_fahrzeug_dirt_collider[8] = fahrzeuge_player.transform.Find("Florian9_Drehleiter/dirt_map_collision_mesh").gameObject;
		GameGlobals.player_fahrzeug_dirt_collider[9] = fahrzeuge_player.transform.Find("Florian10_Panther/body_main/dirt_map_collision_mesh").gameObject;
		GameGlobals.player_fahrzeug_dirt_collider[10] = fahrzeuge_player.transform.Find("Florian11_Panther/body_main/dirt_map_collision_mesh").gameObject;
		// Extra dirt collider for the swap-body container; it is active only while vehicle 7 is
		// the player vehicle.
		GameGlobals.wechsellader_container_dirt_collider = fahrzeuge_player.transform.Find("WechselladerContainerCollider/dirt_map_collision_container").gameObject;

		// drehleiter
		drehleiterZugang     = fahrzeuge_player.transform.Find("Florian9_Drehleiter/body_main/aufbau_main/position_zugang_leiter").gameObject;
		drehleiterPart1      = fahrzeuge_player.transform.Find("Florian9_Drehleiter/body_main/aufbau_main/leiter_part1").gameObject;
		drehleitetExitUnten  = fahrzeuge_player.transform.Find("Florian9_Drehleiter/body_main/aufbau_main/leiter_part1/drehleiter_endpos_unten").gameObject;
		drehleitetExitOben   = fahrzeuge_player.transform.Find("Florian9_Drehleiter/body_main/aufbau_main/leiter_part1/leiter_part2/leiter_part3/drehleiter_endpos_oben").gameObject;
		drehleiterKorb       = fahrzeuge_player.transform.Find("Florian9_Drehleiter/body_main/aufbau_main/leiter_part1/leiter_part2/leiter_part3/kabine").gameObject;
		drehleiterKorbExitPos= drehleiterKorb.transform.Find("korb_exit_pos").gameObject;
		vehicleControllerDrehleiter = fahrzeuge_player.transform.Find("Florian9_Drehleiter").gameObject.GetComponent<VehicleControllerDrehleiter>();

		// hohlstrahlrohrSpritze
		GameGlobals.hohlstrahlrohrVehicle = 3;

		// tag zeit initialisieren
		visky.time_hour      = 14;
		visky.time_minutes   = 0;
		visky.time_speed     = 0;

		// alarmSystem on
		alarmControl.alarmInit();

		// defaultwerte fuer alle Fahrzeuge setzen
		GameGlobals.fahrzeugTankstandMax[0]  = 40.0f;
		GameGlobals.wasserfuellstandMax[0]   = 0;
		GameGlobals.fahrzeugTankstandMax[3]  = 80.0f;
		GameGlobals.wasserfuellstandMax[3]   = 8000;
		GameGlobals.fahrzeugTankstandMax[4]  = 80.0f;
		GameGlobals.wasserfuellstandMax[4]   = 8000;
		GameGlobals.fahrzeugTankstandMax[5]  = 80.0f;
		GameGlobals.wasserfuellstandMax[5]   = 8000;
		GameGlobals.fahrzeugTankstandMax[6]  = 80.0f;
		GameGlobals.wasserfuellstandMax[6]   = 8000;
		GameGlobals.fahrzeugTankstandMax[7]  = 80.0f;
		GameGlobals.wasserfuellstandMax[7]   = 8000;
		GameGlobals.fahrzeugTankstandMax[8]  = 80.0f;
		GameGlobals.wasserfuellstandMax[8]   = 0;
		GameGlobals.fahrzeugTankstandMax[9]  = 120.0f;
		GameGlobals.wasserfuellstandMax[9]   = 10000;
		GameGlobals.fahrzeugTankstandMax[10]  = 120.0f;
		GameGlobals.wasserfuellstandMax[10]  = 10000;
		GameGlobals.feuerloescherFuellstandMax	= 250.0f;
		GameGlobals.atemluftFuellstandMax		= 500.0f;

		// mission timestuff
		GameGlobals.mission_time_minutes        = 3;
		GameGlobals.mission_time_seconds        = 0;
		GameGlobals.mission_time_mseconds       = 0.0f;
		GameGlobals.mission_time_gone           = false;
		
		// alarmstichwort
		GameGlobals.alarmState                  = GameGlobals.AlarmState.KEIN_ALARM;

		// startset
		GameGlobals.fahrzeugRepairActive        = false;
        GameGlobals.playerInteractionEnabled    = false;
        GameGlobals.tagesschichtIstBeendet      = false;
        GameGlobals.schichtBeendenErlaubt       = false;
        GameGlobals.missionOelfleckActive       = false;
		GameGlobals.oelfleckPaintActive			= false;
		GameGlobals.bindemittelPaintActive		= false;
        GameGlobals.missionAuslaufendeFaesserActive = false;
        GameGlobals.missionAuslaufendeContainerActive = false;
        GameGlobals.missionAuslaufendeKofferActive = false;
        GameGlobals.missionRadioaktiveObjekteActive = false;
        GameGlobals.missionCrashHeliActive      = false;
        GameGlobals.missionCrashPassagiermaschineActive = false;
        GameGlobals.missionCrashFrachtmaschineActive = false;
        GameGlobals.missionCrashSportmaschineActive = false;
        GameGlobals.missionTanksicherungActive  = false;
        GameGlobals.missionKabinenbrandA320Active = false;
        GameGlobals.missionBMAActive            = false;

        // init alle fail missions
		GameGlobals.missionFehlalarm            = false;
        GameGlobals.missionFailCarCrash         = false;
        GameGlobals.missionFailTankLeer         = false;
        GameGlobals.missionFailZeitlimit        = false;
        GameGlobals.missionFailPlayerDamage     = false;
        GameGlobals.missionFailPlayerDamagePoison=false;
        GameGlobals.missionFailPlayerDamageRadioactive=false;
        GameGlobals.missionFailFireOutOfControl = false;
        GameGlobals.missionFailCarDamageFire    = false;
        GameGlobals.missionFailCarCrashAirplane = false;
	    GameGlobals.missionFailBMA				= false;

        // andere initial werte setzen
		GameGlobals.werferfahrzeugeUseWerfer	= false;
		// Minus one with a count of zero stands for no value recorded yet.
		GameGlobals.lieblingsBMA				= -1;
		GameGlobals.lieblingsBMACount			= 0;

        // tagesrueckblick
        GameGlobals.unnoetigeInstandsetzung     = false;
        GameGlobals.richtigeInstandsetzung      = false;
        GameGlobals.einsaetzeMitFehlerhafterBeleuchtung = 0;
        GameGlobals.wegrechtVerstoss_01         = false;
        GameGlobals.wegrechtVerstoss_02         = false;
        GameGlobals.wegrechtVerstoss_03         = false;
        GameGlobals.wegrechtCounter1            = 0.0f;
        GameGlobals.wegrechtCounter2            = 0.0f;
        GameGlobals.wegrechtCounter3            = 0.0f;
// enstehungsbraende stuff
		GameGlobals.radioactiveLevel			= 0.0f;
		// Mission scheduling flags are all reset so that a new scene never starts with a mission
		// half active.
		GameGlobals.alarmMissionReady			= false;
		GameGlobals.fahrwerk_mission_wanted		= false;
		GameGlobals.fahrwerk_mission_active		= false;
		GameGlobals.fahrwerk_mission_playable	= false;
		GameGlobals.fahrwerk_mission_show_positions= false;
		GameGlobals.fahrwerk_mission_done		= false;
		GameGlobals.burning_mission_wanted		= false;
		GameGlobals.burning_mission_active		= false;
		GameGlobals.burning_mission_playable	= false;
		GameGlobals.burning_mission_done		= false;
		GameGlobals.notlandung_mission_wanted	= false;
		GameGlobals.notlandung_mission_active	= false;
		GameGlobals.notlandung_mission_playable = false;
		GameGlobals.notlandung_mission_done		= false;
		GameGlobals.notlandung_mission_timer	= 0.0f;
		GameGlobals.nadel_mission_active		= false;
		GameGlobals.nadel_mission_nadel_aufgesetzt
												= false;
		GameGlobals.nadel_mission_done			= false;
		GameGlobals.nadel_mission_timer			= 0.0f;
		GameGlobals.nadel_aktiviert				= false;

// zaunkontrolle		
		GameGlobals.zaunkontrolleActive			= false;
		// A zero count is what lets the scene exit mark the fence check as passed.
		GameGlobals.zaunLoecherNichtGefunden	= 0;
		GameGlobals.zaunkontrolleOK				= false;

		// Cleared here so that leaving the vehicle is allowed at scene start.
		GameGlobals.fahrzeugAufKopAussteigenVerbieten
												= false;

// tuerme
		GameGlobals.fireActive					= false;
		GameGlobals.bergungActive				= false;

		// minimap
		hudDisplay.minimapActive = false;
        
        // flipped initial
        GameGlobals.spielerfahrzeugFlipped       = false; 
	    

	    // startwert
        GameGlobals.main_game_state                    = GameGlobals.MAIN_GAME_STATE.INIT_NEW_DAY;



	// The vehicle text display is kept only in cheat builds that are not capturing video.
	textanzeige_spielerfahrzeuge = GameObject.Find("Textanzeige_Spielerfahrzeug");
	// Destroyed unless the cheat switch is on and videoCapture is off.
	if ( !cheat_version || videoCapture == true )
	{
        Destroy( textanzeige_spielerfahrzeuge );
	}
	
	}

	// -------------------------------------------------------------------
    void Start()
    {
		// mousecursoer lock/ unlock
		if ( !Application.isEditor && !cheat_version )
		{
			// In builds without cheats, the cursor is locked for mouse look; the editor and cheat
			// builds keep it free.
			Screen.lockCursor = true;
		}		
		

		// Start runs after every Awake. On a new game it resets progress, vitality, fuel, water,
		// extinguisher and air levels and vehicle dirt. It then sets up the scene according to the
		// state Awake or the new-game branch chose: TUTORIAL_INIT or INIT_NEW_DAY.
		if ( GameGlobals.neues_spiel )
		{
			// init startwerte beim neustart des spiels - nach dem tutorial
			GameGlobals.rang = 0;
			// Career counters start at zero, and the permanent vitality values give 0.6 strength
			// and condition with full alertness.
			GameGlobals.score = 0;
			GameGlobals.spieltage = 0;
			GameGlobals.unfallfreieTage = 0;
			GameGlobals.tutorialDay = true;
			GameGlobals.vitalityPermanentKondition = 0.6f;
			GameGlobals.vitalityPermanentKraft = 0.6f;
			GameGlobals.vitalityPermanentMuedigkeit = 1.0f;

	        // Refills all eleven slots to their maxima; extinguisher and breathing air share one
	        // maximum for every vehicle.
	        for ( int counter = 0; counter < 11; counter++ )
	        {
				GameGlobals.fahrzeugTankstand[counter] = GameGlobals.fahrzeugTankstandMax[counter];
				GameGlobals.wasserfuellstand[counter]  = GameGlobals.wasserfuellstandMax[counter];
				GameGlobals.feuerloescherFuellstand[counter] = GameGlobals.feuerloescherFuellstandMax;
				GameGlobals.atemluftFuellstand[counter] = GameGlobals.atemluftFuellstandMax;
			}

			// Cars are cleaned first, then the clean blendmaps are captured, so later days start
			// from clean dirt maps.
			carDirtManager.cleanAllCars();
			carDirtManager.GrabBlendmaps();
			
			// The global skip flag decides between the normal day and the tutorial; the cheat
			// check below can still override it.
			if ( GameGlobals.skip_tutorial )
			{
				GameGlobals.main_game_state                = GameGlobals.MAIN_GAME_STATE.INIT_NEW_DAY;
			}
			else
			{
				GameGlobals.main_game_state                = GameGlobals.MAIN_GAME_STATE.TUTORIAL_INIT;
			}
						

			// test fahrzeuge
			if ( cheat_version && skipTutorial )
			{
				// Cheat override: a new game starts as a normal day even when the tutorial has not
				// been skipped globally.
				GameGlobals.main_game_state                = GameGlobals.MAIN_GAME_STATE.INIT_NEW_DAY;
			}

			// Also clears the successful-mission and false-alarm counts for the new game.
			GameGlobals.rang = 0;
			GameGlobals.score = 0;
			GameGlobals.spieltage = 0;
			GameGlobals.unfallfreieTage = 0;
			GameGlobals.erfolgreicheEinsaetze = 0;
			GameGlobals.fehlalarme            = 0;		
		}

		// init spielmodes
		if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.TUTORIAL_INIT )
		{
			// Tutorial sky: 09:00 with time running at speed 12, 150 clouds, contrails on and
			// random wind between -25 and 25 on each axis.
			GameGlobals.tutorialDay = true;

			// kurz nach dem tutorial geht die sonne auf
			visky.time_hour      = 9;
			visky.time_minutes   = 0;
			visky.time_speed     = 12;
			visky.MAX_CLOUDS     = 150;
			// Wind ranges here are fixed, unlike the normal day, where they scale with the cloud
			// count.
			visky.wind_xspeed   = UnityEngine.Random.Range ( -25.0f, 25.0f );
			visky.wind_zspeed   = UnityEngine.Random.Range ( -25.0f, 25.0f );
			visky.contrails_active = true;
			// The sky is re-initialised by hand after its fields change, so the new time and cloud
			// settings take effect.
			visky.ViskyAwake();
			visky.ViskyStart();
			
			// spieler position fuer tutorial
			Player.transform.position              = new Vector3(182.6f, 1f, 133.5f);
			// Tutorial start pose, facing 180 degrees.
			Player.transform.localEulerAngles      = new Vector3(0, 180, 0);
		
			// Removes the station crew characters for the tutorial.
			GameObject chars_feuerwehr = GameObject.Find("CharactersFeuerwehr");
			Destroy (chars_feuerwehr);
			
			// The tutorial always uses vehicle 0.
			change_player_vehicle( 0 );
			// A value of zero blocks the bed, because the bed check needs sleepingTimeLeft above
			// zero.
			GameGlobals.sleepingTimeLeft = 0;
			
			// No shift meeting in the tutorial.
			GameGlobals.schichtbesprechungActive = false;

			// hud
			hudDisplay.minimapActive            = false;
			// HUD starts without minimap, score time or countdown; the tutorial enables score time
			// once it completes.
			hudDisplay.showScoreTime            = false;
			hudDisplay.showCountdown            = false;
		}
		else if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.INIT_NEW_DAY )
		{
			// ein tag mit 14 stunden
			GameGlobals.tutorialDay = false;
			// Per-day counters reset, and four hours of sleep become available for the bed.
			GameGlobals.erfolgreicheEinsaetze = 0;
			GameGlobals.fehlalarme            = 0;
			GameGlobals.unnoetigeInstandsetzung   = false;
			GameGlobals.richtigeInstandsetzung    = false;
			GameGlobals.einsaetzeMitFehlerhafterBeleuchtung = 0;
			// Four hours of sleep are available on a normal day.
			GameGlobals.sleepingTimeLeft = 4;
			GameGlobals.sleepingActive = false;			

			// schichtstart ist aktiv
			GameGlobals.schichtbesprechungActive = true;

			// vitality status herstellen
		   	vitalitySystem.dayStartVitalitySet();

			// A normal day starts at 08:05 to 08:14, since the integer Random.Range excludes its
			// upper bound. The time stays frozen at speed 0 until the meeting ends.
			visky.time_hour    = 8;
			// Minutes come from 5 to 14 inclusive.
			visky.time_minutes = UnityEngine.Random.Range ( 5, 15 );
			visky.time_speed   = 0.0f;
			
			// wolken verdecken sonne in GDoRays
			switch ( UnityEngine.Random.Range(0, 10 ) )
			{
				// Random.Range(0, 10) returns 0 to 9. Values 0 to 8 pick a fixed cloud count, and
				// 9 falls to the default of 1200.
				case 0 :{ visky.MAX_CLOUDS = 25; break; }
				case 1 :{ visky.MAX_CLOUDS = 50; break; }
				case 2 :{ visky.MAX_CLOUDS = 75; break; }
				case 3 :{ visky.MAX_CLOUDS = 100; break; }
				case 4 :{ visky.MAX_CLOUDS = 150; break; }
				case 5 :{ visky.MAX_CLOUDS = 300; break; }
				case 6 :{ visky.MAX_CLOUDS = 500; break; }
				case 7 :{ visky.MAX_CLOUDS = 700; break; }
				case 8 :{ visky.MAX_CLOUDS = 900; break; }
				default:{ visky.MAX_CLOUDS = 1200; break; }
			}
			// Wind scales with cloudiness: 300 clouds give a factor of 300/1200*50 = 12.5, so each
			// axis lies between -12.5 and 12.5; 1200 clouds allow up to 50.
			visky.wind_xspeed   = UnityEngine.Random.Range ( -1.0f, 1.0f ) * ( (float)visky.MAX_CLOUDS / 1200.0f * 50.0f );
			visky.wind_zspeed   = UnityEngine.Random.Range ( -1.0f, 1.0f ) * ( (float)visky.MAX_CLOUDS / 1200.0f * 50.0f );
			
			// condrails
			if ( visky.MAX_CLOUDS < 150 )
			{
				// Contrails only for the light skies of 25 to 100 clouds, the first four cases
				// above.
				visky.contrails_active = true;
			}
			else
			{
				visky.contrails_active = false;
			}
			// The sky is re-initialised after the random settings, as in the tutorial branch.
			visky.ViskyAwake();
			visky.ViskyStart();

			// tutorial objekt loeschen
			GameObject TutorialHULK = GameObject.Find("Tutorial");
			// A normal day no longer needs the tutorial object.
			Destroy ( TutorialHULK );

			// dirt koennte hier schon vom letzten spiel auf die blendmaps geburned sein
			carDirtManager.CopyDirtBlendmapsFromSavegame();

			// ggf. vorhandenen dreck wieder entfernen
  			carDirtManager.cleanAllAICarsLowerRank();

			// berechnung des werte von allen Fahrzeugen nach dem Aufwachen
			// fahrzeug status 0.0 ... 1.0
			carDirtManager.getDirtMapStatus();

			// spieler position
			Player.transform.position              = new Vector3(202.2f, 4.25f, 118.8f);
			// Normal-day start pose, turned to -75 degrees.
			Player.transform.localEulerAngles      = new Vector3( 0, -75, 0);

			// The cheat skip places the player at a different spot facing about 90 degrees.
			if ( cheat_version && skipBesprechung )
			{
				Player.transform.position              = new Vector3(194.62f, 0.83f, 110.58f);
				Player.transform.localEulerAngles      = new Vector3( 0, 90.22308f, 0);
			}			
			
			// defaultfahrzeug waehlen entspechend dem rang auf der playerlist
			int startVehicleInits;
			if      ( GameGlobals.rang == 0 ){ startVehicleInits = 0; }
			else if ( GameGlobals.rang == 1 ){ startVehicleInits = 3; }
			else if ( GameGlobals.rang == 2 )
			{
				int startSelection = UnityEngine.Random.Range(0, 2);
				if      ( startSelection == 0 ){ startVehicleInits = 4; }
				else                           { startVehicleInits = 5; }
			}
			else if ( GameGlobals.rang == 3 ){ startVehicleInits = 6; }
			else if ( GameGlobals.rang == 4 ){ startVehicleInits = 7; }
			else if ( GameGlobals.rang == 5 ){ startVehicleInits = 8; }
			else if ( GameGlobals.rang == 6 )	{
				int startSelection = UnityEngine.Random.Range(0, 4);
				if      ( startSelection == 0 ){ startVehicleInits = 9;  }
				else                           { startVehicleInits = 10; }
			}
			else{ startVehicleInits = 0; }
			// Must come after Awake has filled all eleven vehicle entries, since the call touches
			// every slot.
			change_player_vehicle( startVehicleInits );
			
			// check tankstaende
			for ( int counter = 0; counter < 11; counter++ )
			{
				// Fuel below a tenth of the maximum is raised to that tenth; a 120-litre tank
				// holding 5 ends at 12, and fuller tanks stay as they are.
				if ( GameGlobals.fahrzeugTankstand[counter] < GameGlobals.fahrzeugTankstandMax[counter] / 10.0f  )
				{
					GameGlobals.fahrzeugTankstand[counter] = GameGlobals.fahrzeugTankstandMax[counter] / 10.0f;
				} 	
			}

			// hud
			hudDisplay.minimapActive            = false;
			// The HUD stays quiet until the meeting or a skip path enables it.
			hudDisplay.showScoreTime            = false;
			hudDisplay.showCountdown            = false;			
		}

		// musik
		musicManager.startMusic( musicManager.trackIdle );
	}


	// ---------------------------------------------------------------------	
	void schichtbesprechungMain()
	{
		// Called once per frame from Update while the state is BESPRECHUNG. It moves through the
		// meeting with schichtbesprechungMode, and the blocks are plain ifs in ascending order, so
		// a mode set in one block can run in a later block during the same frame. When the
		// countdown in mode 2 ends and switches to mode 3, the vehicle line starts in that same
		// frame.
		if ( GameGlobals.schichtbesprechungActive )
		{
			// Schichtbeginn
			if ( schichtbesprechungMode == 0 )
			{
				// vokal ertoen lassen
				vocal = (GameObject)Instantiate ( sfxVocal );
	            // Every dialog clip plays from this fixed world position.
	            vocal.transform.position = new Vector3 ( 193.244f, 5.147994f, 121.0284f );
				
				// sonderbehandlung einsatze am 2ten tag
				if ( GameGlobals.spieltage >= 1 && GameGlobals.unfallfreieTage == 0 )
				{
					// After a failed day (spieltage 1 or more, unfallfreieTage 0), this line wins
					// over every other check, including the second-day case below.
					hudDisplay.messageBoxTextID = "ID_MEETING_01E";
					vocal.GetComponent<AudioSource>().clip = meeting_01[4];
				}
				else if ( GameGlobals.spieltage <= 1 )
				{
					// Days 0 and 1 without a failure fall here, because the first branch already
					// took the failure case.
					hudDisplay.messageBoxTextID = "ID_MEETING_01A";
					vocal.GetComponent<AudioSource>().clip = meeting_01[0];
				}
				else if ( GameGlobals.spieltage == 2 )
				{
					// On day 2 the text changes to the C entry while the clip stays at index 0.
					hudDisplay.messageBoxTextID = "ID_MEETING_01C";
					vocal.GetComponent<AudioSource>().clip = meeting_01[0];
				}
				else
				{				
					// random hinweise auf einsaetze am tage
					switch ( UnityEngine.Random.Range(0, 4 ) )
					{
						// From day 3 on, one of four lines is picked at random, and text and clip
						// indices stay paired.
						case 0 :{ hudDisplay.messageBoxTextID = "ID_MEETING_01A"; vocal.GetComponent<AudioSource>().clip = meeting_01[0]; break; }
						case 1 :{ hudDisplay.messageBoxTextID = "ID_MEETING_01B"; vocal.GetComponent<AudioSource>().clip = meeting_01[1]; break; }
						case 2 :{ hudDisplay.messageBoxTextID = "ID_MEETING_01C"; vocal.GetComponent<AudioSource>().clip = meeting_01[2]; break; }
						default:{ hudDisplay.messageBoxTextID = "ID_MEETING_01D"; vocal.GetComponent<AudioSource>().clip = meeting_01[3]; break; }
					}
				}
				// The clone starts inactive like its template; activating it after setting the
				// clip starts playback.
				vocal.active = true;
				hudDisplay.showMessageBox = true;

				// naechstes kapitel
				if ( GameGlobals.rang >= 7 )
				{
					// Rank 7 or higher goes from the wait into the vehicle choice (mode 7); lower
					// ranks go straight to the vehicle line (mode 3).
					schichtbesprechungMode		    = 1;
					schichtbesprechungNextMode		= 7;
				}
				else
				{
					schichtbesprechungMode		    = 1;
					schichtbesprechungNextMode      = 3;
				}

			}

			// wait for key fuer zurueck zum spiel
			if ( schichtbesprechungMode == 1 && Input.GetKeyDown ( KeyCode.F ) )
			{
				// Pressing F hides the text and starts a one-second pause before the next chapter.
				schichtbesprechungMode		= 2;					// eine sekunde warten
				schichtbesprechungCounter   = 1.0f;
				hudDisplay.showMessageBox 	= false;
			}

			// warten bis der counter abgelaufen ist
			if ( schichtbesprechungMode == 2 )
			{
				// Counts down in game time, so the wait stops while the game is paused.
				schichtbesprechungCounter -= Time.deltaTime * 1.0f;
				if ( schichtbesprechungCounter <= 0.0f )
				{
					// Moves to the chapter stored by the block that started the wait.
					schichtbesprechungMode		= schichtbesprechungNextMode;
				}
			}

			// zweiter dialog fuer spielerfahrzeuge
			if ( schichtbesprechungMode == 3 )
			{
				// vokal ertoen lassen
				if ( vocal != null )
				{
					// The previous line is stopped and destroyed first, so two dialog clips never
					// overlap.
					vocal.GetComponent<AudioSource>().Stop();
					Destroy( vocal );
				}
				vocal = (GameObject)Instantiate ( sfxVocal );
	            vocal.transform.position = new Vector3 ( 193.244f, 5.147994f, 121.0284f );
				
	            // Vehicle line by slot: 0 gives A, 3 to 9 give B to H in order, and anything else,
	            // including 10, gives I.
	            if ( GameGlobals.player_vehicle == 0 )
	            {
					hudDisplay.messageBoxTextID = "ID_MEETING_02A";
					vocal.GetComponent<AudioSource>().clip = meeting_02[0];
				}
				else if ( GameGlobals.player_vehicle == 3 )
				{
					hudDisplay.messageBoxTextID = "ID_MEETING_02B";
					vocal.GetComponent<AudioSource>().clip = meeting_02[1];
				}
				else if ( GameGlobals.player_vehicle == 4 )
				{
					hudDisplay.messageBoxTextID = "ID_MEETING_02C";
					vocal.GetComponent<AudioSource>().clip = meeting_02[2];
				}
				else if ( GameGlobals.player_vehicle == 5 )
				{
					hudDisplay.messageBoxTextID = "ID_MEETING_02D";
					vocal.GetComponent<AudioSource>().clip = meeting_02[3];
				}
				else if ( GameGlobals.player_vehicle == 6 )
				{
					hudDisplay.messageBoxTextID = "ID_MEETING_02E";
					vocal.GetComponent<AudioSource>().clip = meeting_02[4];
				}
				else if ( GameGlobals.player_vehicle == 7 )
				{
					hudDisplay.messageBoxTextID = "ID_MEETING_02F";
					vocal.GetComponent<AudioSource>().clip = meeting_02[5];
				}
				else if ( GameGlobals.player_vehicle == 8 )
				{
					hudDisplay.messageBoxTextID = "ID_MEETING_02G";
					vocal.GetComponent<AudioSource>().clip = meeting_02[6];
				}
				else if ( GameGlobals.player_vehicle == 9 )
				{
					hudDisplay.messageBoxTextID = "ID_MEETING_02H";
					vocal.GetComponent<AudioSource>().clip = meeting_02[7];
				}
				else
				{
					hudDisplay.messageBoxTextID = "ID_MEETING_02I";
					vocal.GetComponent<AudioSource>().clip = meeting_02[8];
				}
				// As in mode 0, activation plays the clip that was just set.
				vocal.active = true;
				hudDisplay.showMessageBox = true;
				
				// naechstes kapitel
				schichtbesprechungMode		    = 1;
				// After F and the one-second wait the meeting continues with the condition line.
				schichtbesprechungNextMode      = 4;
				
			}

			// dritter dialog fuer spielerfahrzeug zustand ist variabel
			if ( schichtbesprechungMode == 4 )
			{
				// vokal ertoen lassen
				if ( vocal != null )
				{
					vocal.GetComponent<AudioSource>().Stop();
					Destroy( vocal );
				}
				vocal = (GameObject)Instantiate ( sfxVocal );
	            vocal.transform.position = new Vector3 ( 193.244f, 5.147994f, 121.0284f );
				
	            // zustand des spielerfahrzeugs
	            zustandSpielerfahrzeug = carDirtManager.carDirtStatus[GameGlobals.player_vehicle];
	            
				// dialoge fuer klar absprechung
				if ( zustandSpielerfahrzeug <= 0.25f )
	            {
					// Dirt status up to 0.25 gives line A; for example 0.2 gives A and 0.4 gives
					// B.
					hudDisplay.messageBoxTextID = "ID_MEETING_03A";
					vocal.GetComponent<AudioSource>().clip = meeting_03[0];
				}
				else if ( zustandSpielerfahrzeug <= 0.5f )
	            {
					hudDisplay.messageBoxTextID = "ID_MEETING_03B";
					vocal.GetComponent<AudioSource>().clip = meeting_03[1];
				}
				else
				{
					// Above 0.5 the third condition line plays.
					hudDisplay.messageBoxTextID = "ID_MEETING_03C";
					vocal.GetComponent<AudioSource>().clip = meeting_03[2];
				}
				hudDisplay.showMessageBox = true;
				vocal.active = true;
				
				// naechstes kapitel
				schichtbesprechungMode		    = 1;
				// The condition line leads to the tour in mode 5.
				schichtbesprechungNextMode      = 5;
			}

			// letzter dialog ist der rundgang
			if ( schichtbesprechungMode == 5 )
			{
				// vokal ertoen lassen
				if ( vocal != null )
				{
					vocal.GetComponent<AudioSource>().Stop();
					Destroy( vocal );
				}
				vocal = (GameObject)Instantiate ( sfxVocal );
	            vocal.transform.position = new Vector3 ( 193.244f, 5.147994f, 121.0284f );
				
				// The tour line has a single clip.
				vocal.GetComponent<AudioSource>().clip = meeting_04;
				vocal.active = true;
				hudDisplay.messageBoxTextID = "ID_MEETING_04";
				hudDisplay.showMessageBox = true;
				
				// naechstes kapitel
				schichtbesprechungMode		    = 1;
				// After the tour the meeting finishes in mode 6.
				schichtbesprechungNextMode      = 6;
			}

			// besprechung done
			if ( schichtbesprechungMode == 6 )
			{
				// besprechung done
				GameGlobals.schichtbesprechungActive = false;
				// Clearing schichtbesprechungActive is what Update watches to leave BESPRECHUNG.
				// Mode 6 stays set, but this method does nothing further once the flag is false.
				hudDisplay.showScoreTime = true;
			}
			
			// fahrzeug auswahl erscheint erst auf dem rang spitzenfeuerwehrmann
			if ( schichtbesprechungMode == 7 )
			{
				// Only ranks 7 and up reach this mode, where the HUD shows the vehicle menu.
				hudDisplay.showFahrzeugAuswahl = true;
				
				// naechstes kapitel
				schichtbesprechungMode		    = 8;
			}
			
			// Fahrzeugauswahl
			if ( schichtbesprechungMode == 8 )
			{
				// nach auswahl weiter mit den hinweisen auf das aktuelle fahrzeug
				schichtbesprechungCounter = 1.0f;
				// Re-armed every frame while waiting, so a key press always gets a full one-second
				// wait and then the vehicle line.
				schichtbesprechungNextMode      = 3;
				
				// Keys 1 to 9 map to vehicles 0, 3, 4, 5, 6, 7, 8, 9 and 10; slots 1 and 2 cannot
				// be chosen here.
				if ( Input.GetKeyDown( KeyCode.Alpha1 ) )
				{
					change_player_vehicle( 0 );
					// Mode 2 waits with the counter and next mode set above, then plays the
					// vehicle line.
					schichtbesprechungMode = 2;			// zuerst warten
					hudDisplay.showFahrzeugAuswahl = false;
				}	
				else if ( Input.GetKeyDown( KeyCode.Alpha2 ) )
				{
					change_player_vehicle( 3 );
					schichtbesprechungMode = 2;			// zuerst warten
					hudDisplay.showFahrzeugAuswahl = false;
				}		
				else if ( Input.GetKeyDown( KeyCode.Alpha3 ) )
				{
					change_player_vehicle( 4 );
					schichtbesprechungMode = 2;			// zuerst warten
					hudDisplay.showFahrzeugAuswahl = false;
				}
				else if ( Input.GetKeyDown( KeyCode.Alpha4 ) )
				{
					change_player_vehicle( 5 );
					schichtbesprechungMode = 2;			// zuerst warten
					hudDisplay.showFahrzeugAuswahl = false;
				}		
				else if ( Input.GetKeyDown( KeyCode.Alpha5 ) )
				{
					change_player_vehicle( 6 );
					schichtbesprechungMode = 2;			// zuerst warten
					hudDisplay.showFahrzeugAuswahl = false;
				}	
				else if ( Input.GetKeyDown( KeyCode.Alpha6 ) )
				{
					change_player_vehicle( 7 );
					schichtbesprechungMode = 2;			// zuerst warten
					hudDisplay.showFahrzeugAuswahl = false;
				}	
				else if ( Input.GetKeyDown( KeyCode.Alpha7 ) )
				{
					change_player_vehicle( 8 );
					schichtbesprechungMode = 2;			// zuerst warten
					hudDisplay.showFahrzeugAuswahl = false;
				}	
				else if ( Input.GetKeyDown( KeyCode.Alpha8 ) )
				{
					change_player_vehicle( 9 );
					schichtbesprechungMode = 2;			// zuerst warten
					hudDisplay.showFahrzeugAuswahl = false;
				}	
				else if ( Input.GetKeyDown( KeyCode.Alpha9 ) )
				{
					change_player_vehicle( 10 );
					schichtbesprechungMode = 2;			// zuerst warten
					hudDisplay.showFahrzeugAuswahl = false;
				}	
			}
		}
	}



	// ---------------------------------------------------------------------
    private void change_player_vehicle ( int new_player_vehicle )
    {
	    // Walks all eleven vehicles. The chosen one gets player control, and every other slot
	    // becomes an AI car, with initAICar called again on each call. Every entry must have
	    // VehicleAIController, AIDriverFeuerwehr and Seeker, because those lookups are not checked
	    // for null. With minus one no slot matches, so all eleven become AI cars.
	    for ( int counter = 0; counter < 11; counter++ )
	    {
	        // For the chosen slot, player driving is switched on, and the AI controller, AI driver
	        // and path seeker are switched off.
	        if ( new_player_vehicle == counter )
	        {
				// ziel feuerwehrorg - vehicleController auf enabled wenn vorhanden
				if ( GameGlobals.player_fahrzeug_list[counter].GetComponent<VehicleController>() != null )
					GameGlobals.player_fahrzeug_list[counter].GetComponent<VehicleController>().enabled	  	= true;
				
				// ziel feuerwehrorg - vehicleAIController auf disabled
				GameGlobals.player_fahrzeug_list[counter].GetComponent<VehicleAIController>().enabled 	= false;

				// ziel feuerwehrorg - CarInput auf disabled wegen aufteilung der input jetzt in verschiedene scripte
				if ( GameGlobals.player_fahrzeug_list[counter].GetComponent<CarInput>() != null )
					GameGlobals.player_fahrzeug_list[counter].GetComponent<CarInput>().enabled				= false;
				
				// ziel feuerwehrorg - AIDriverFeuerwehrController auf disabled
				GameGlobals.player_fahrzeug_list[counter].GetComponent<AIDriverFeuerwehr>().enabled 		= false;

				// ziel feuerwehrorg - Seeker fuer navmesh auf disabled
				GameGlobals.player_fahrzeug_list[counter].GetComponent<Seeker>().enabled 					= false;

				// car dirt wird jetzt nur noch auf den spielerfahrzeugen aktiv berechnet
				// inkl. wechselladeraufsatz + world util arm + winde
				if ( GameGlobals.player_fahrzeug_dirt_collider[counter] != null )
				{
					// Dirt is computed only on the player vehicle, so only its dirt collider is
					// active.
					GameGlobals.player_fahrzeug_dirt_collider[counter].active = true;
				}
	        }
	        else
	        {
				// ziel feuerwehrorg - vehicleController auf disabled wenn vorhanden
				if ( GameGlobals.player_fahrzeug_list[counter].GetComponent<VehicleController>() != null )		
					GameGlobals.player_fahrzeug_list[counter].GetComponent<VehicleController>().enabled	  	= false;
				
				// ziel feuerwehrorg - vehicleAIController auf enabled
				GameGlobals.player_fahrzeug_list[counter].GetComponent<VehicleAIController>().enabled 	= true;
				// Re-initialised on every vehicle change, for each of the ten AI vehicles and not
				// only the one that was just given up.
				GameGlobals.player_fahrzeug_list[counter].GetComponent<VehicleAIController>().initAICar();

				// ziel feuerwehrorg - CarInput auf disabled wegen aufteilung der input jetzt in verschiedene scripte
				if ( GameGlobals.player_fahrzeug_list[counter].GetComponent<CarInput>() != null )
					GameGlobals.player_fahrzeug_list[counter].GetComponent<CarInput>().enabled				= false;

				// ziel feuerwehrorg - AIDriverFeuerwehrController auf enabled
				GameGlobals.player_fahrzeug_list[counter].GetComponent<AIDriverFeuerwehr>().enabled  
																											= true;
				
				// ziel feuerwehrorg - Seeker fuer navmesh auf enabled
				GameGlobals.player_fahrzeug_list[counter].GetComponent<Seeker>().enabled 								= true;
				
				// car dirt wird jetzt nur noch auf den spielerfahrzeugen aktiv berechnet
				// inkl. wechselladeraufsatz + world util arm + winde
				if ( GameGlobals.player_fahrzeug_dirt_collider[counter] != null )
				{
					// Non-player vehicles have their dirt colliders switched off.
					GameGlobals.player_fahrzeug_dirt_collider[counter].active = false;
				}
			}
		}
		
		
		// wechsellader fahrzeug hat wechselladercontainer collider
		if ( new_player_vehicle == 7 )
		{
			// The container collider follows vehicle 7, independently of the loop above.
			GameGlobals.wechsellader_container_dirt_collider.active = true;
		}
		else
		{
			GameGlobals.wechsellader_container_dirt_collider.active = false;
		}

		// neue fahrzeug baut internal colmesh auf raycast, altes fzg korrigieren
		if ( GameGlobals.player_vehicle != -1 )
		{
			// Reads the old vehicle index, so GameGlobals.player_vehicle must still hold the
			// previous value here; the assignment at the end of the method keeps that order.
			GameGlobals.player_fahrzeug_colmesh_list[GameGlobals.player_vehicle].layer = 13;
		}
		if ( new_player_vehicle != -1 )
		{
			// The new player vehicle moves its collision mesh to layer 22.
			GameGlobals.player_fahrzeug_colmesh_list[new_player_vehicle].layer = 22;
		}
		
		// aktuelles fahrzeug, fahrzeugbeleuchtung merken
		if ( new_player_vehicle != -1 )
		{
			// Cached for checkMissionFailConditions; with minus one the previous value stays in
			// place.
			fahrzeugbeleuchtung = GameGlobals.player_fahrzeug_list[new_player_vehicle].GetComponent<FahrzeugBeleuchtung>();
		}
		// das aktuelle in die globals uebernehmen
		GameGlobals.player_vehicle = new_player_vehicle;
    }
	
	// ---------------------------------------------------------------------
    private void change_player_mode ( GameGlobals.PLAYER_MODE new_player_mode )
    {
		
		// nix losmachen wenn kein neuer modus aktiv ist
		if ( new_player_mode == GameGlobals.player_mode )
		{
			// Requesting the current mode does nothing, so none of the camera or vehicle steps
			// repeat.
			return;
		}
		
		// befehl auswerten 
		if ( GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN )
		{
			// Leaving the driving mode asks the vehicle to exit first. If exit_vehicle returns
			// false, the whole change is cancelled and player_mode stays FAHREN.
			vehicleScript = GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].GetComponent<VehicleController>();
			// verlassen wenn funktion korrekt ausgefuehrt wird
			// wenn fkt nicht aufgerufen wird (falsches fahrzeug) wird verlassen nicht zugelassen
			if ( !vehicleScript.exit_vehicle() )
				return;
		}

		// check 1 schwebende kamera
        if ( new_player_mode == GameGlobals.PLAYER_MODE.FREEFLIGHT )
		{
			// Freeflight uses only the freeflight camera, and the walking player is hidden.
			freeflight_camera_script.enabled      	  = true;
			vehicle_inside_camera_script.enabled      = false;
			vehicle_outside_camera_script.enabled     = false;
			vehicle_action_camera_script.enabled      = false;
			vehicle_follow_camera_script.enabled      = false;
			
			// The walking player object is deactivated with all of its children.
			Player.SetActiveRecursively( false );
		}
		
		// 2 player zu fuss
        if ( new_player_mode == GameGlobals.PLAYER_MODE.LAUFEN )
		{
			// On foot no camera script runs, so the camera on the player object takes over.
			freeflight_camera_script.enabled      	  = false;
			vehicle_inside_camera_script.enabled      = false;
			vehicle_outside_camera_script.enabled     = false;
			vehicle_action_camera_script.enabled      = false;
			vehicle_follow_camera_script.enabled      = false;
			
			// Reactivates the player object with all of its children.
			Player.SetActiveRecursively( true );
			// A zero SimpleMove after reactivation lets the CharacterController apply gravity and
			// settle on the ground.
			Player.GetComponent<CharacterController>().SimpleMove(Vector3.zero);
		}	

		// 3 player auf der leiter
        if ( new_player_mode == GameGlobals.PLAYER_MODE.AUF_LEITER )
		{
			// Ladder mode sets up the cameras and the player object like walking.
			// player_main_control also enters this mode by writing player_mode directly, which
			// skips these steps.
			freeflight_camera_script.enabled      	  = false;
			vehicle_inside_camera_script.enabled      = false;
			vehicle_outside_camera_script.enabled     = false;
			vehicle_action_camera_script.enabled      = false;
			vehicle_follow_camera_script.enabled      = false;
			
			// As in walking mode, the player object is reactivated and settled on the ground.
			Player.SetActiveRecursively( true );
			Player.GetComponent<CharacterController>().SimpleMove(Vector3.zero);
		}	
		
		// 4 player im auto
        if ( new_player_mode == GameGlobals.PLAYER_MODE.FAHREN )
		{
			// Driving uses only the inside camera, and the walking player is hidden.
			freeflight_camera_script.enabled      	  = false;
			vehicle_inside_camera_script.enabled      = true;
			vehicle_outside_camera_script.enabled     = false;
			vehicle_action_camera_script.enabled      = false;
			vehicle_follow_camera_script.enabled      = false;
			
			Player.SetActiveRecursively( false );

			// Both vehicle cameras are reset before entering, so no old view carries over from the
			// previous vehicle.
			vehicle_inside_camera_script.Reset();
			vehicle_outside_camera_script.Reset();
			
			// Uses the current player vehicle index, so change_player_vehicle must have run before
			// the first switch to driving.
			vehicleScript = GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].GetComponent<VehicleController>();
			vehicleScript.enter_vehicle();
		}

		// 5 player schlafen
        if ( new_player_mode == GameGlobals.PLAYER_MODE.SCHLAFEN )
		{
			// Sleeping shows a fixed overview from the camera, with no camera script running.
			freeflight_camera_script.enabled      	  = false;
			vehicle_inside_camera_script.enabled      = false;
			vehicle_outside_camera_script.enabled     = false;
			vehicle_action_camera_script.enabled      = false;
			vehicle_follow_camera_script.enabled      = false;

			// an die position schieben
			mainCamera.transform.position			  = new Vector3 ( 697.2668f, 12.21724f, 39.64366f );
			// The yaw of 441.58 degrees equals 81.58 degrees after wrapping.
			mainCamera.transform.localEulerAngles	  = new Vector3 ( 323.558f, 441.5782f, 0.8403168f );

			// The player object is hidden while the camera shows the fixed view.
			Player.SetActiveRecursively( false );
			
			// tageszeit beschleunigen fuer ein sehr angenehmes schlafen
			sleepingOriginalTimeSpread = visky.time_speed;
			// The original sky speeds are kept so that waking can restore them.
			sleepingOriginalCloudXspeed= visky.wind_xspeed;
			sleepingOriginalCloudZspeed= visky.wind_zspeed;
			sleepingEndtimeMinutes     = visky.time_minutes;
			// Wake time is four game hours ahead, with the minutes kept; falling asleep at 22:30
			// gives 02:30 after the wrap.
			sleepingEndtimeHours       = visky.time_hour + 4;
			if ( sleepingEndtimeHours >= 24 ){ sleepingEndtimeHours -= 24; }
			// Speed-up for sleep depends on shift length: 0 gives 12, 1 gives 25, anything else
			// 50. Wind speeds up 25 times, so the clouds keep pace.
			int factor;
			if ( GameGlobals.schichtlaenge == 0 ) { factor = 12; }
	  		else if ( GameGlobals.schichtlaenge == 1 ) { factor = 25; }
			else { factor = 50; }
			// Multiplies whatever speed is current; with speed 96 and factor 25 the sky runs at
			// 2400.
			visky.time_speed           *= factor;
			// Wind speeds up 25 times whatever the shift length.
			visky.wind_xspeed		   *= 25.0f;
			visky.wind_zspeed		   *= 25.0f;

			// Sleeping also switches the main state, so Update runs the SCHLAFEN block from the
			// next check on.
			GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SCHLAFEN;
		}

		// globals updaten
		GameGlobals.player_mode = new_player_mode;
    }

	/// <summary>
	/// True when the squared distance is strictly below maxDist squared, which avoids a square
	/// root. Points 3 and 4 apart on two axes, with maxDist 5, give 25 &lt; 25, which is false.
	/// </summary>
	bool Distance(Vector3 pos1, Vector3 pos2, float maxDist)
	{
		// Per-axis offsets, squared and summed below.
		float dx = pos1.x-pos2.x;
		float dy = pos1.y-pos2.y;
		float dz = pos1.z-pos2.z;
		// Squared distance, compared against the squared limit on the next line.
		float dist = dx*dx+dy*dy+dz*dz;
		// The comparison is strict, so a point exactly at maxDist counts as outside.
		return dist < maxDist*maxDist;
	}
		
	// ---------------------------------------------------------------------
	// cheat funktionen um spieler zu bewegen, einige funktionen werden 
	// aber auch im spielbetrieb genutzt
	// ---------------------------------------------------------------------
    private void player_main_control()
    {
    	// Player Kontrolle
    	if ( cheat_version )
    	{
	        // Runs every frame from Update. Cheat keys switch modes and cycle vehicles. In walking
	        // mode it sets the speeds and handles every proximity interaction (vehicle, bed, time
	        // clock, training, gag objects, ladder). In ladder, basket and driving modes it
	        // handles exits.
	        if ( Input.GetKeyDown( KeyCode.Alpha8 ) )
		{
			change_player_mode( GameGlobals.PLAYER_MODE.FAHREN );
		}
        
		if ( Input.GetKeyDown( KeyCode.Alpha9 ) )
		{
			change_player_mode( GameGlobals.PLAYER_MODE.LAUFEN );
		}		
		
        if ( Input.GetKeyDown( KeyCode.Alpha0 )  &&  cheat_version )
		{
			change_player_mode( GameGlobals.PLAYER_MODE.FREEFLIGHT );
		}
		
		// toggle spielerfahrzeug
		if ( Input.GetKeyDown( KeyCode.KeypadDivide ) )
		{
			// Cycling down jumps from 3 to 0, skipping slots 1 and 2, and wraps 0 to 10.
			int new_vehicle = GameGlobals.player_vehicle - 1;
			if ( new_vehicle == 2 ) { new_vehicle = 0; }		// rettungswagen extra wechseln
			if ( new_vehicle < 0  ) { new_vehicle = 10; }
			change_player_vehicle( new_vehicle );
		}

		if ( Input.GetKeyDown( KeyCode.KeypadMultiply ) )
		{
			// Cycling up jumps from 0 to 3 and wraps 10 back to 0.
			int new_vehicle = GameGlobals.player_vehicle + 1;
			if ( new_vehicle == 1 ) { new_vehicle = 3; }		// rettungswagen extra wechseln
			if ( new_vehicle >= 11 ) { new_vehicle = 0; }
			change_player_vehicle( new_vehicle );
		}
    	} // cheat version
		
		// laufen modus, spieler kann sich auch ohne koerperkraft bewegen
		if ( GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN )
		{
			// playerrunning speed increase deceleration 2,5m/s bei voller kondition und kraft
			float kond;
			// Sprint bonuses are zero while walking. With Shift held they become condition or
			// strength times alertness, clamped to 0.4 to 1.
			float kraft;
			// Both keys are read with a non-short-circuit OR; either Shift counts.
			if ( Input.GetKey( KeyCode.LeftShift ) | Input.GetKey( KeyCode.RightShift ) )
			{
				GameGlobals.playerRunning = true;
				// A sprinting player gets at least 0.4 even when very tired: 0.3 condition times
				// 0.9 alertness is 0.27, which is clamped to 0.4.
				kond = Mathf.Clamp(GameGlobals.vitalityKondition * GameGlobals.vitalityMuedigkeit, 0.4f, 1.0f);
				kraft = Mathf.Clamp(GameGlobals.vitalityKraft * GameGlobals.vitalityMuedigkeit, 0.4f, 1.0f);
			}
			else
			{
				// Not sprinting: no bonus and no running flag.
				GameGlobals.playerRunning = false;
				kond = 0;
				kraft = 0;
			}
			
			// nicht immer normal runlaufen - ab und zu hinstolpern lasssen
			float vitalityMuedigkeit = Mathf.Clamp(GameGlobals.vitalityMuedigkeit, 0.7f, 1.1f);
			// Order of precedence: carrying a person, then breathing gear, then chemical suit,
			// then the unprotected case. Only the first matching case sets the speeds.
			if ( GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.PERSON )
			{
				// Carrying a person scales with strength; at full alertness and strength the
				// forward speed is 2.5 + 3 = 5.5.
				m_playerMotor.movement.maxForwardSpeed   = 2.5f * vitalityMuedigkeit + kraft * 3;		// 4,5
				m_playerMotor.movement.maxBackwardsSpeed = 1.5f * vitalityMuedigkeit + kraft * 1.5f;
				m_playerMotor.movement.maxSidewaysSpeed  = 1.2f * vitalityMuedigkeit + kraft * 1.5f;
			}
			else if ( GameGlobals.atemschutz )
			{
				// Breathing gear uses condition as the sprint factor with the same base values as
				// carrying.
				m_playerMotor.movement.maxForwardSpeed   = 2.5f * vitalityMuedigkeit + kond * 3;		// 4,5
				m_playerMotor.movement.maxBackwardsSpeed = 1.5f * vitalityMuedigkeit + kond * 1.5f;
				m_playerMotor.movement.maxSidewaysSpeed  = 1.2f * vitalityMuedigkeit + kond * 1.5f;
			}
			else if ( GameGlobals.abcschutz )
			{
				// The chemical suit has the lowest base values and scales with strength.
				m_playerMotor.movement.maxForwardSpeed   = 2.0f * vitalityMuedigkeit + kraft * 2;		// 4
				m_playerMotor.movement.maxBackwardsSpeed = 1.0f * vitalityMuedigkeit + kraft * 1;
				m_playerMotor.movement.maxSidewaysSpeed  = 0.8f * vitalityMuedigkeit + kraft * 1;
			}
			else
			{		            
			    // Unprotected walking: 3.0 at alertness 1, and sprinting at full condition adds
			    // 4.5, giving 7.5.
			    m_playerMotor.movement.maxForwardSpeed   = 3.0f * vitalityMuedigkeit + kond * 4.5f;		// 7,5
				m_playerMotor.movement.maxBackwardsSpeed = 2.0f * vitalityMuedigkeit + kond * 2.5f;
		     	m_playerMotor.movement.maxSidewaysSpeed  = 1.8f * vitalityMuedigkeit + kond * 1.5f;
			}
		}	
		
							
		// learning by doing alle interaction objekte
		if ( GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN )
		{
			// check interaction
			if ( GameGlobals.playerInteractionEnabled )
			{
				// pruefung ob fahrzeug betreten
				if ( ( Distance(Player.transform.position, GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].GetComponent<VehicleController>().enterPosition1.transform.position, 1.0f)|
					   Distance(Player.transform.position, GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].GetComponent<VehicleController>().enterPosition2.transform.position, 1.0f))
					 && GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS && !GameGlobals.atemschutz && !GameGlobals.abcschutz )
				{
					// Entering needs the player within 1 m of either door point, empty hands and
					// no breathing or chemical gear, then E.
					if ( Input.GetKeyDown( KeyCode.E ) )
					{
						if ( GameGlobals.atemschutz )
						{
							GameGlobals.atemschutz = false;
						}
						change_player_mode( GameGlobals.PLAYER_MODE.FAHREN );
					}
				}
				
				// schlafenpruefung falscher zeitpunkt
				if ( Distance(Player.transform.position, posBett, 2.5f) )
				{
					// The bed works only while sleep hours are left, there is no alarm or only a
					// waiting one, and shift end is not yet allowed.
					if ( ( GameGlobals.sleepingTimeLeft > 0 && 
							( GameGlobals.alarmState == GameGlobals.AlarmState.KEIN_ALARM |
							   GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_WAIT_FOR_EVENT ) &&
							   !GameGlobals.schichtBeendenErlaubt ) ) 
					{
						// Pressing E starts sleeping through change_player_mode; otherwise the bed
						// prompt is shown.
						if ( Input.GetKeyDown( KeyCode.E ) )
						{
							hudDisplay.interactionSchlafen = false;
							change_player_mode( GameGlobals.PLAYER_MODE.SCHLAFEN );
						}
						else
						{
							hudDisplay.interactionSchlafen = true;
						}
					}
					else
					{
						hudDisplay.interactionSchlafen = false;
					}
				}

				// stechuhr nur am ende des tages
				if ( Distance(posStechuhr, Player.transform.position, 1.5f) )
				{
					// Once shift end is allowed, G sets tagesschichtIstBeendet, which the
					// TAGESABLAUF and TUTORIAL_TAG blocks in Update turn into a shift end.
					if ( GameGlobals.schichtBeendenErlaubt )
					{
						// G confirms the shift end; without G only the prompt is shown.
						if ( Input.GetKeyDown( KeyCode.G ) )
						{
							// The flag acts only when Update checks it on a later pass.
							GameGlobals.tagesschichtIstBeendet = true;
						}
						else
						{
							hudDisplay.interactionStechuhr = true;
						}
					}
					else
					{
						// Before shift end is allowed, G shows a message box that waits for a key
						// instead of ending the shift.
						if ( Input.GetKeyDown( KeyCode.G ) )
						{
							hudDisplay.showMessageBoxWaitKey = true;
							hudDisplay.messageBoxTextID = "ID_SCHICHTENDE_NOCH_NICHT_MOEGLICH";
						}
						else
						{
							hudDisplay.interactionStechuhr = true;
						}
					}
				}
					
					
				// trainingstarter
				if ( Distance(Player.transform.position, posTrainingStarter, 1.0f) && 
					 ( GameGlobals.alarmState == GameGlobals.AlarmState.KEIN_ALARM && !GameGlobals.uebungActive  ))
				{
					// F at the training starter, with no alarm and no exercise running, starts an
					// exercise.
					if ( Input.GetKeyDown( KeyCode.F ) )
					{
						// The prompt is hidden and the exercise flag set before the state switch.
						hudDisplay.interactionUebungStarten = false;
						GameGlobals.uebungActive		    = true;
						// On the tutorial day the exercise runs in its own state, so that it
						// returns to TUTORIAL_TAG instead of the normal day routine.
						if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.TUTORIAL_TAG )
						{
							GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.TRAINING_TUTORIAL_DAY;
						}
						else
						{
							GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.TRAINING;
						}
						// Set up the exercise before the state block in Update starts calling
						// trainingUpdate.
						trainingControl.trainingInit();

						musicManager.startMusic( musicManager.trackAlarmSmall );
					}
					else
					{
						hudDisplay.interactionUebungStarten = true;
					}
				}
				

				// getraenkeautomaten etc	
				gagTimerGetraenkeautomat -= Time.deltaTime;
				// Each object group has one shared cooldown; while it is above zero the group
				// neither reacts nor shows the hand prompt.
				if ( gagTimerGetraenkeautomat <= 0.0f )
				{
					// The four machines are checked as an else-if chain, so only the first one in
					// range reacts.
					if ( Distance(Player.transform.position, posGetraenkeautomat_01, 1.0f) )
					{
						if ( Input.GetKeyDown( KeyCode.F ) )
						{
							// The clone sits under dynamicSoundFX at the machine position and
							// plays once activated.
							GameObject mysfxG = (GameObject)Instantiate ( sfxGetraenkeautomat );
							mysfxG.transform.parent = dynamicSoundFX.transform;
							mysfxG.transform.position = posGetraenkeautomat_01;
							mysfxG.active = true;
							// Eight seconds before any drink machine can be used again.
							gagTimerGetraenkeautomat = 8.0f;
							hudDisplay.interactionHand = false;
						}
						else
						{
							hudDisplay.interactionHand = true;
						}
					}
					else if ( Distance(Player.transform.position, posGetraenkeautomat_02, 1.0f) )
					{
						if ( Input.GetKeyDown( KeyCode.F ) )
						{
							GameObject mysfxG = (GameObject)Instantiate ( sfxGetraenkeautomat );
							mysfxG.transform.parent = dynamicSoundFX.transform;
				            mysfxG.transform.position = posGetraenkeautomat_02;
							mysfxG.active = true;
							gagTimerGetraenkeautomat = 8.0f;
							hudDisplay.interactionHand = false;
						}
						else
						{
							hudDisplay.interactionHand = true;
						}
					}
					else if ( Distance(Player.transform.position, posGetraenkeautomat_03, 1.0f) )
					{
						if ( Input.GetKeyDown( KeyCode.F ) )
						{
							GameObject mysfxG = (GameObject)Instantiate ( sfxGetraenkeautomat );
							mysfxG.transform.parent = dynamicSoundFX.transform;
				            mysfxG.transform.position = posGetraenkeautomat_03;
							mysfxG.active = true;
							gagTimerGetraenkeautomat = 8.0f;
							hudDisplay.interactionHand = false;
						}
						else
						{
							hudDisplay.interactionHand = true;
						}
					}
					else if ( Distance(Player.transform.position, posGetraenkeautomat_04, 1.0f) )
					{
						if ( Input.GetKeyDown( KeyCode.F ) )
						{
							GameObject mysfxG = (GameObject)Instantiate ( sfxGetraenkeautomat );
							mysfxG.transform.parent = dynamicSoundFX.transform;
				            mysfxG.transform.position = posGetraenkeautomat_04;
							mysfxG.active = true;
							gagTimerGetraenkeautomat = 8.0f;
							hudDisplay.interactionHand = false;
						}
						else
						{
							hudDisplay.interactionHand = true;
						}
					}
				}
	
	
				// Toiletten
				gagTimerToilette -= Time.deltaTime;
				// The toilet cooldown gates all four toilets, and each is checked within 1.5 m.
				if ( gagTimerToilette <= 0.0f )
				{
					// The four toilet positions are checked as separate ifs, each within 1.5 m.
					if ( Distance(Player.transform.position, posToilette_01, 1.5f) )
					{
						if ( Input.GetKeyDown( KeyCode.F ) )
						{
							GameObject mysfxG = (GameObject)Instantiate ( sfxToilette );
							mysfxG.transform.parent = dynamicSoundFX.transform;
				            mysfxG.transform.position = posToilette_01;
							mysfxG.active = true;
							// Using any toilet blocks all four for five seconds.
							gagTimerToilette = 5.0f;
							hudDisplay.interactionHand = false;
						}
						else
						{
							hudDisplay.interactionHand = true;
						}
					}
					if ( Distance(Player.transform.position, posToilette_02, 1.5f) )
					{
						if ( Input.GetKeyDown( KeyCode.F ) )
						{
							GameObject mysfxG = (GameObject)Instantiate ( sfxToilette );
							mysfxG.transform.parent = dynamicSoundFX.transform;
				            mysfxG.transform.position = posToilette_02;
							mysfxG.active = true;
							gagTimerToilette = 5.0f;
							hudDisplay.interactionHand = false;
						}
						else
						{
							hudDisplay.interactionHand = true;
						}
					}
					if ( Distance(Player.transform.position, posToilette_03, 1.5f) )
					{
						if ( Input.GetKeyDown( KeyCode.F ) )
						{
							GameObject mysfxG = (GameObject)Instantiate ( sfxToilette );
							mysfxG.transform.parent = dynamicSoundFX.transform;
				            mysfxG.transform.position = posToilette_03;
							mysfxG.active = true;
							gagTimerToilette = 5.0f;
							hudDisplay.interactionHand = false;
						}
						else
						{
							hudDisplay.interactionHand = true;
						}
					}
					if ( Distance(Player.transform.position, posToilette_04, 1.5f) )
					{
						if ( Input.GetKeyDown( KeyCode.F ) )
						{
							GameObject mysfxG = (GameObject)Instantiate ( sfxToilette );
							mysfxG.transform.parent = dynamicSoundFX.transform;
				            mysfxG.transform.position = posToilette_04;
							mysfxG.active = true;
							gagTimerToilette = 5.0f;
							hudDisplay.interactionHand = false;
						}
						else
						{
							hudDisplay.interactionHand = true;
						}
					}
				}
				
				// mikrowelle
				gagTimerMikrowelle -= Time.deltaTime;
				// Microwave: 1 m range and a five-second cooldown.
				if ( gagTimerMikrowelle <= 0.0f )
				{
					if ( Distance(Player.transform.position, posMikrowelle, 1.0f) )
					{
						if ( Input.GetKeyDown( KeyCode.F ) )
						{
							GameObject mysfxG = (GameObject)Instantiate ( sfxMikrowelle );
							mysfxG.transform.parent = dynamicSoundFX.transform;
				            mysfxG.transform.position = posMikrowelle;
							mysfxG.active = true;
							gagTimerMikrowelle = 5.0f;
							hudDisplay.interactionHand = false;
						}
						else
						{
							hudDisplay.interactionHand = true;
						}
					}
				}
				
				// kaffeemaschine
				gagTimerKaffeemaschine -= Time.deltaTime;
				// The coffee machine has the longest cooldown of the gag objects.
				if ( gagTimerKaffeemaschine <= 0.0f )
				{
					if ( Distance(Player.transform.position, posKaffeemaschine, 1.0f) )
					{
						if ( Input.GetKeyDown( KeyCode.F ) )
						{
							GameObject mysfxG = (GameObject)Instantiate ( sfxKaffeemaschine );
							mysfxG.transform.parent = dynamicSoundFX.transform;
				            mysfxG.transform.position = posKaffeemaschine;
							mysfxG.active = true;
							// Twenty seconds until the next coffee.
							gagTimerKaffeemaschine = 20.0f;
							hudDisplay.interactionHand = false;
							// Each coffee is counted in the global tally.
							GameGlobals.vitalityKaffeeGetrunken++;
						}
						else
						{
							hudDisplay.interactionHand = true;
						}
					}
				}
	
						
						
				// interaction drehleiter
				if ( Distance(Player.transform.position, drehleiterZugang.transform.position, 2.0f) && 
					vehicleControllerDrehleiter.angriffSystemMode == 5 && GameGlobals.player_vehicle == 8 )
				{
					// Climbing the ladder needs the player within 2 m of the access point, vehicle
					// 8 as the player vehicle and the ladder system in mode 5, then T.
					if ( Input.GetKeyDown( KeyCode.T ) )
					{
						hudDisplay.interactionLeiterBetreten = false;
						// player_mode is written directly, without change_player_mode, so cameras
						// and player objects stay as in walking mode.
						GameGlobals.player_mode = GameGlobals.PLAYER_MODE.AUF_LEITER;
						// The player is placed 1.5 m above the first ladder section, turned to
						// that section's yaw only.
						Player.transform.position= drehleiterPart1.transform.position + new Vector3(0.0f, 1.5f, 0.0f);
						Player.transform.eulerAngles = new Vector3(0.0f, drehleiterPart1.transform.eulerAngles.y , 0.0f );
						// sprung im leiterkorb ausschalten
						Player.GetComponent<CharacterMotor>().jumping.enabled = false;
					}
					else
					{
						hudDisplay.interactionLeiterBetreten = true;
					}
				}
			}
		}
		else if ( GameGlobals.player_mode == GameGlobals.PLAYER_MODE.AUF_LEITER )
		{
			// check interaction
			if ( GameGlobals.playerInteractionEnabled )
			{
				// untere endposition
				if ( Distance(Player.transform.position, drehleitetExitUnten.transform.position, 1.0f) )
				{
					// T within 1 m of the lower end returns the player to the access point on
					// foot.
					if ( Input.GetKeyDown( KeyCode.T ) )
					{
						hudDisplay.interactionLeiterVerlassen = false;
						// Written directly without change_player_mode, like the ladder entry.
						GameGlobals.player_mode = GameGlobals.PLAYER_MODE.LAUFEN;
						Player.transform.parent = null;
						Player.transform.position = drehleiterZugang.transform.position;
						Player.GetComponent<CharacterMotor>().jumping.enabled = true;
						
						// Position and rotation after the exit are saved, with a one-second timer,
						// for the exit-position check handled outside this class.
						GameGlobals.checkPlayerExitPos = true;
				        GameGlobals.lastSavePlayerExitPos = Player.transform.position;
				        GameGlobals.lastSavePlayerExitRot = Player.transform.rotation;
				        GameGlobals.checkPlayerExitPosTimer = 1.0f;
					}
					else
					{
						hudDisplay.interactionLeiterVerlassen = true;
					}
				}
				
				// obere endposition
				if ( Distance(Player.transform.position, drehleitetExitOben.transform.position, 1.5f) )
				{
					// T within 1.5 m of the upper end moves the player into the basket.
					if ( Input.GetKeyDown( KeyCode.T ) )
					{
						hudDisplay.interactionLeiterVerlassen = false;
						// The basket mode is also written directly into player_mode.
						GameGlobals.player_mode = GameGlobals.PLAYER_MODE.IM_KORB;
						
						// Parented to the basket, the player moves with it as the ladder turns and
						// extends.
						Player.transform.parent = drehleiterKorb.transform;
						Player.transform.localPosition = new Vector3(0.0f, -0.125f, 0.0f);
						// Controller, input and motor are switched off, so the player's own
						// movement does not fight the parent transform.
						Player.GetComponent<CharacterController>().enabled = false;
						Player.GetComponent<FPSInputController>().enabled = false;
						Player.GetComponent<CharacterMotor>().enabled = false;
						Player.GetComponent<CharacterMotor>().jumping.enabled = false;
					}
					else
					{
						hudDisplay.interactionLeiterVerlassen = true;
					}
				}
			}
			
			// leiter runtergelaufen wir muessen reisenden
			if ( Mathf.Abs ( Player.transform.position.y - 1.0f ) <= 0.3f )
			{
				// Fallback exit: a player height between 0.7 and 1.3 counts as back on the ground,
				// and the player is restored to walking at the access point with every component
				// enabled.
				hudDisplay.interactionLeiterVerlassen = false;
				GameGlobals.player_mode = GameGlobals.PLAYER_MODE.LAUFEN;
				Player.transform.parent = null;
				Player.transform.position = drehleiterZugang.transform.position;
				Player.GetComponent<CharacterMotor>().enabled					        = true;
				Player.GetComponent<CharacterMotor>().jumping.enabled					= true;
				Player.GetComponent<FPSInputController>().enabled				        = true;
				Player.GetComponent<CharacterController>().enabled				        = true;
			}
		}
		else if ( GameGlobals.player_mode == GameGlobals.PLAYER_MODE.IM_KORB )
		{
			// interaction drehleiter korb runter
			if ( Input.GetKeyDown( KeyCode.T ) )
			{
				// T leaves the basket back onto the ladder, 0.8 m above the upper end, with
				// jumping kept off.
				hudDisplay.interactionLeiterBetreten = false;
				// The ladder mode is written directly, as on entry.
				GameGlobals.player_mode = GameGlobals.PLAYER_MODE.AUF_LEITER;
				Player.transform.parent = null;
				// Placed 0.8 m above the upper exit point and detached from the basket.
				Player.transform.position = drehleitetExitOben.transform.position + new Vector3(0.0f, 0.8f, 0.0f);
				Player.GetComponent<CharacterController>().enabled           = true;
				Player.GetComponent<FPSInputController>().enabled            = true;
				Player.GetComponent<CharacterMotor>().enabled                = true;
				Player.GetComponent<CharacterMotor>().jumping.enabled        = false;
				
				GameGlobals.checkPlayerExitPos = true;
		        GameGlobals.lastSavePlayerExitPos = Player.transform.position;
		        GameGlobals.lastSavePlayerExitRot = Player.transform.rotation;
		        GameGlobals.checkPlayerExitPosTimer = 1.0f;
			}
			else
			{
				hudDisplay.interactionLeiterBetreten = true;
			}
			
			// korb ist unten drehleiter zusammengefahren = ausstieg moeglich
			if ( vehicleControllerDrehleiter.drehleiterGanzUnten )
			{
				// Stepping out of the basket is offered only while the ladder is fully retracted;
				// E then places the player at the basket exit point.
				if ( Input.GetKeyDown( KeyCode.E ) )
				{
					// The prompt is hidden, the mode set to walking and the basket left.
					hudDisplay.interactionKorbAussteigen = false;
					// Walking mode is written directly, as in the other ladder exits.
					GameGlobals.player_mode = GameGlobals.PLAYER_MODE.LAUFEN;
					Player.transform.parent = null;
					Player.transform.position = drehleiterKorbExitPos.transform.position;
					Player.GetComponent<CharacterController>().enabled           = true;
					Player.GetComponent<FPSInputController>().enabled            = true;
					Player.GetComponent<CharacterMotor>().enabled                = true;
					Player.GetComponent<CharacterMotor>().jumping.enabled        = true;
				}
				else
				{
					hudDisplay.interactionKorbAussteigen = true;
				}
			}
			else
			{
				hudDisplay.interactionKorbAussteigen = false;
			}
		}
		// nur zucker im auto
		else if ( GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN )
		{
			// E in the vehicle asks change_player_mode to leave, which can still refuse through
			// exit_vehicle.
			if ( GameGlobals.playerInteractionEnabled && Input.GetKeyDown( KeyCode.E ) )
			{
				change_player_mode( GameGlobals.PLAYER_MODE.LAUFEN );
			}
		}
		else if ( GameGlobals.player_mode == GameGlobals.PLAYER_MODE.SCHLAFEN )
		{
			// Enforced every frame while asleep; the SCHLAFEN block in Update clears
			// sleepingActive and re-enables interaction on waking.
			GameGlobals.sleepingActive = true;
			GameGlobals.playerInteractionEnabled = false;
		}
	}
	
	
	
	// ---------------------------------------------------------------------
	void checkMissionFailConditions()
	{
		// zeitlimit fuer den einsatz wird von alarmControl.cs in der MissionTimerFunktion gesetzt
		if ( GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_AUSRUECKEN && 
			 GameGlobals.mission_time_gone )
		{
			// Runs every frame from Update and only raises flags; Update turns the fail flags into
			// a shift end. The time-limit failure needs both the deploy state and the expired
			// mission timer.
			GameGlobals.missionFailZeitlimit = true;
		}
		
		// spielerfahrzeug umgekippt
		if ( GameGlobals.spielerfahrzeugFlipped )
		{
			// A flipped player vehicle raises the crash failure in any alarm state.
			GameGlobals.missionFailCarCrash = true;
		}
		
		// energiebar voll nur im spielmodus
		if ( hudDisplay.energybarActive && GameGlobals.playerDamage >= 1.0f && 
			 !GameGlobals.uebungActive && 
			 GameGlobals.alarmState != GameGlobals.AlarmState.ALARM_WAIT_FOR_EVENT &&
			 GameGlobals.alarmState != GameGlobals.AlarmState.KEIN_ALARM )
		{
			// Damage of 1.0 or more counts only with the energy bar shown, outside an exercise and
			// during an active alarm. The active mission picks the variant: a poison mission
			// first, then a radioactive one, then plain damage.
			if ( GameGlobals.missionAuslaufendeFaesserActive == true || 
			     GameGlobals.missionAuslaufendeKofferActive == true ||
			     GameGlobals.missionAuslaufendeContainerActive == true )
			{
				// Any of the three leaking-goods missions makes it a poison failure.
				GameGlobals.missionFailPlayerDamagePoison = true;
			}
			else if ( GameGlobals.missionRadioaktiveObjekteActive == true )
			{
				// A radioactive-object mission makes it a radiation failure.
				GameGlobals.missionFailPlayerDamageRadioactive = true;
			}
			else
			{
				// Any other active alarm gives the plain damage failure.
				GameGlobals.missionFailPlayerDamage = true;
			}
		}
		
		// check wegerechh zeitablauf blaulicht + martinshorn ausserhalb eines einsatzes min. 1 minute
		if ( ( GameGlobals.alarmState == GameGlobals.AlarmState.KEIN_ALARM |
		       GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_WAIT_FOR_EVENT ) &&
		     GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN )
		{
			// Outside an alarm, driving with blue light or horn on for 60 s raises the first
			// right-of-way violation; switching both off resets the timer.
			if ( fahrzeugbeleuchtung.blaulichtActive == true ||
				 fahrzeugbeleuchtung.martinshornActive == true )
			{
				// Counts only while at least one of the two signals is on.
				GameGlobals.wegrechtCounter1 += Time.deltaTime;
				// The violation flag is set once the timer reaches 60 seconds.
				if ( GameGlobals.wegrechtCounter1 >= 60.0f )
				{
					GameGlobals.wegrechtVerstoss_01 = true;
				}
			}
			else
			{
				// With both signals off the timer starts over from zero.
				GameGlobals.wegrechtCounter1 = 0.0f;
			}
		}

		// check wegerechh blaulicht muss waehrend 30% einsatzzeit an sein
		// rueckfahrzeitpunkt geht in den plusbereich - counter stoppt
		if ( GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_AUSRUECKEN && 
		     GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN )
		{
			// While deploying and driving, counter 1 adds up driving time and counter 2 adds up
			// time with blue light or horn on.
			GameGlobals.wegrechtCounter1 += Time.deltaTime;
			if ( fahrzeugbeleuchtung.blaulichtActive == true ||
				 fahrzeugbeleuchtung.martinshornActive == true  )
			{
				// Counts only while blue light or horn is on.
				GameGlobals.wegrechtCounter2 += Time.deltaTime;
			}
		}
		// At the scene of the alarm the share of driving time with signals on must reach 30
		// percent.
		if ( GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_EINSATZ )
		{
			// For example, 25 s with signals out of 100 s of driving gives 25 percent, which is a
			// violation.
			float prozent = GameGlobals.wegrechtCounter2 / GameGlobals.wegrechtCounter1 * 100.0f;
			// The zero check also catches the case where neither counter ran, where 0/0 gives NaN
			// and the percent comparison alone would be false.
			if ( prozent < 30.0f || GameGlobals.wegrechtCounter2 == 0.0f )
			{
				GameGlobals.wegrechtVerstoss_02 = true;
			}
		}

		// check unwegerechh blaulicht + martinshorn aktiv
		if ( GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_EINSATZ )
		{
			// At the scene, the horn adds to counter 3 across every on period; 60 s in total raise
			// the third violation, and only ALARM_BEENDET clears it.
			if ( fahrzeugbeleuchtung.martinshornActive == true  )
			{
				// Not reset while the horn is off, so on periods add up.
				GameGlobals.wegrechtCounter3 += Time.deltaTime;
				// The violation is raised once the total reaches 60 seconds.
				if ( GameGlobals.wegrechtCounter3 >= 60.0f )
				{
					GameGlobals.wegrechtVerstoss_03 = true;
				}
			}
		}
		else if ( GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_BEENDET )
		{
			// A finished alarm clears the at-scene horn timer for the next call.
			GameGlobals.wegrechtCounter3 = 0.0f;
		}
	}


	// ---------------------------------------------------------------------
	void Update()
	{
		// One pass per frame: background volume, pause handling, then the state blocks in a fixed
		// order. A state set by one block can be handled by a later block in the same frame, for
		// example TUTORIAL_INIT switching to TUTORIAL_MAIN. Then follow player control, fail
		// checks, cheat time keys, the forced shift end, the fail-to-shift-end step and the scene
		// exit.
		int counter;
		// Set only on the frame the pause menu closes with its exit button, or when F is pressed
		// on the shift-end screen. The exit at the bottom needs it together with an exit
		// condition.
		bool mainMenue = false;

		// szenen sfx volume
		for ( counter = 0; counter < 32; counter++ )
		{
			// Every filled slot follows the global sfx volume each frame; null slots are skipped.
			if ( szeneBGSfx[counter] != null )
			{
				// Applied every frame, so a volume change takes effect at once.
				szeneBGSfx[counter].volume = GameGlobals.sfx_volume;
			}
		}

		// Escape opens the pause menu in any state except pause, shift end and sleeping.
		if ( GameGlobals.main_game_state != GameGlobals.MAIN_GAME_STATE.PAUSE && 
			 GameGlobals.main_game_state != GameGlobals.MAIN_GAME_STATE.SCHICHTENDE &&
			 GameGlobals.main_game_state != GameGlobals.MAIN_GAME_STATE.SCHLAFEN )
		{
			if ( Input.GetKeyDown( KeyCode.Escape ) )
			{
				// The cursor is freed for the menu.
				Screen.showCursor = true;
				Screen.lockCursor = false;
				// The current state and interaction flag are saved, so closing the menu can
				// restore them exactly.
				GameGlobals.oldGameState   = GameGlobals.main_game_state;
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.PAUSE;
				// Interaction is restored from this copy when the menu closes.
				GameGlobals.oldPlayerInteractionEnabled = GameGlobals.playerInteractionEnabled;
				GameGlobals.playerInteractionEnabled = false;
				// The player object is hidden only in the on-foot modes; while driving it is
				// already inactive.
				if ( GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN |
				     GameGlobals.player_mode == GameGlobals.PLAYER_MODE.AUF_LEITER |
				     GameGlobals.player_mode == GameGlobals.PLAYER_MODE.IM_KORB )
				{
					// Hidden with all of its children while paused.
					Player.SetActiveRecursively( false );
				}
				// With a time scale of zero, Time.deltaTime is zero, which freezes all the
				// counters and cooldowns that use it.
				Time.timeScale = 0;
				// The pause dialog is shown while time is frozen.
				m_pauseDialog.SetActive(true);
			}
		}
		else if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.PAUSE )
		{
			// Forced off on every paused frame, so nothing in player_main_control reacts while the
			// menu is open.
			GameGlobals.playerInteractionEnabled = false;
			Screen.lockCursor = false;
			
			// On close, the state, interaction, cursor, player visibility, follow camera and time
			// scale are restored.
			if ( m_pauseDialog.HasBeenClosed() )
			{
				// Restores the state saved when Escape was pressed.
				GameGlobals.main_game_state = GameGlobals.oldGameState;
				GameGlobals.playerInteractionEnabled = GameGlobals.oldPlayerInteractionEnabled;
				// The cursor is locked again only outside the editor and outside cheat builds.
				if ( !Application.isEditor && !cheat_version )
				{
					Screen.lockCursor = true;
				}
				// The player object returns only for the on-foot modes, mirroring the hide step.
				if ( GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN |
				     GameGlobals.player_mode == GameGlobals.PLAYER_MODE.AUF_LEITER |
				     GameGlobals.player_mode == GameGlobals.PLAYER_MODE.IM_KORB )
				{
					Player.SetActiveRecursively( true );
					// A zero SimpleMove lets the controller settle on the ground after
					// reactivation.
					Player.GetComponent<CharacterController>().SimpleMove(Vector3.zero);
				}
					
				// The editor keeps a visible, free cursor; builds hide and lock it.
				if ( Application.isEditor )
				{
					Screen.showCursor = true;
					Screen.lockCursor = false;
				}
				else
				{
					Screen.showCursor = false;
					Screen.lockCursor = true;
				}

				// The follow camera is reset before time resumes.
				vehicle_follow_camera_script.reset();				
				// Time runs again at normal speed.
				Time.timeScale = 1;
				// Read before the dialog is deactivated on the next line.
				bool mainMenueClicked = m_pauseDialog.ExitClicked();
				// The pause dialog is hidden again.
				m_pauseDialog.SetActive(false);
				// Exiting from the menu leaves the scene at the end of this pass, with the
				// MANUAL_EXIT condition.
				if ( mainMenueClicked )
				{
					// Together with the condition set below, this leaves the scene at the end of
					// this pass.
					mainMenue = true;
					// A manual exit loads scene 1 without changing the day counters.
					GameGlobals.ingameExitCondition = GameGlobals.INGAME_EXIT_CONDITION.MANUAL_EXIT;
				}
			}
		}

		// TUTORIAL
		if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.TUTORIAL_INIT )
		{
			// Modus umschalten	
			GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.TUTORIAL_MAIN;
			
			// outdoor klamotten an
			GameGlobals.playerInteractionEnabled = false;
			// Player input and motor stay off while the scripted tutorial runs.
			Player.GetComponent<FPSInputController>().enabled = false;
			Player.GetComponent<CharacterMotor>().enabled = false;
			// The vitality bar stays hidden in the tutorial.
			hudDisplay.showVitalityBar      = false;
			// Shift end is not allowed while the scripted part runs.
			GameGlobals.schichtBeendenErlaubt = false;

			// tutorial abkuerzen - dialog uebergehen
			if ( tutorialFast && cheat_version )
			{
				// Cheat shortcut: the state, HUD and controls are set as if the scripted tutorial
				// had finished.
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.TUTORIAL_TAG;
				hudDisplay.showScoreTime = true;
				hudDisplay.showF1Button = false;
				GameGlobals.schichtBeendenErlaubt = true;           // geht schon schicht zu beenden nach dem tutorial
				GameGlobals.playerInteractionEnabled = true;
				hudDisplay.showF1Button = false;
				Player.GetComponent<FPSInputController>().enabled = true;
				Player.GetComponent<CharacterMotor>().enabled = true;
			}
		}

		// TUTORIAL 2 - warte auf flamme aus
		if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.TUTORIAL_MAIN )
		{
			// DoUpdate advances the scripted tutorial and returns true once it has finished.
			if ( tutorialControl.DoUpdate () )
			{
				// The free part of the tutorial day begins, and shift end is allowed straight
				// away.
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.TUTORIAL_TAG;
				hudDisplay.showScoreTime = true;
				hudDisplay.showF1Button = false;
				GameGlobals.schichtBeendenErlaubt = true;           // geht schon schicht zu beenden nach dem tutorial
				
				// tag raffen
				visky.time_speed = 96;
			}
		}
		
		// TUTORIAL 3 warte auf fahrzeugzustand in bettengehen
		if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.TUTORIAL_TAG )
		{
			// zeige buzzerknopfhelp
			hudDisplay.showF1Button = true;
			// The help text tells the player that the shift may end.
			hudDisplay.helpText = "ID_HELP_TUTORIAL_SCHICHT_ENDE_ERLAUBT";

			// schichtende zwangsweise 22 uhr
			if ( visky.time_hour == 22 && visky.time_minutes == 0 )
			{
				// The day ends at 22:00, but only when a frame falls in minute 0 of hour 22,
				// because the check needs an exact match.
				GameGlobals.tagesschichtIstBeendet = true;
			}
			
			// spielerschicht ist beendet - butzer gedrueckt
			if ( GameGlobals.tagesschichtIstBeendet )
			{
				// Once the end flag is set, the player is frozen and the end message chosen.
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SCHICHTENDE;
				GameGlobals.playerInteractionEnabled = false;
				hudDisplay.showF1Button = false;
				Player.GetComponent<FPSInputController>().enabled = false;
				Player.GetComponent<CharacterMotor>().enabled = false;
				
				// fehlermeldung
				if ( visky.time_hour >= 22 )
				{
					// The message tells a forced end at 22:00 or later apart from one ended with
					// the time clock.
					hudDisplay.messageBoxTextID = "ID_TUTORIAL_DAY_END";
				}
				else
				{
					hudDisplay.messageBoxTextID = "ID_TUTORIAL_DAY_END_MANUAL";
				}
				hudDisplay.showMessageBox   = true;
				
				// This exit condition loads scene 1 once the player confirms with F on the
				// shift-end screen.
				GameGlobals.ingameExitCondition = GameGlobals.INGAME_EXIT_CONDITION.TUTORIAL_END;
			}
			else
			{
				// The tutorial keeps updating during the free part until the day ends.
				tutorialControl.DoUpdate();
			}
		}
		
		
		// -------------------------------------------------------------------------------------
		// WACH-PLAN
		// -------------------------------------------------------------------------------------
		if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.SCHLAFEN )
		{
			// schichtende moeglich
			if ( visky.time_hour == 8 && visky.time_minutes == 0 )
			{
				// 08:00 marks the point from which the shift may end; while sleeping it also wakes
				// the player through the check below.
				GameGlobals.schichtBeendenErlaubt = true;
			}

			// alarmsystem needed
			alarmControl.alarmUpdate();
			// Interaction stays off while asleep; the alarm system keeps running.
			GameGlobals.playerInteractionEnabled = false;
			hudDisplay.showF1Button = false;
			
			// zeitreise am ende des wachzyklus - check auf schichtende
			if ( ( visky.time_hour == sleepingEndtimeHours &&
				   visky.time_minutes >= sleepingEndtimeMinutes ) ||
				 GameGlobals.schichtBeendenErlaubt == true )
			{
				// wecker loeschen
				GameGlobals.sleepingTimeLeft = 0;
				// Normal waking, at the wake time or once shift end is allowed: sleep time is used
				// up, and the sky speeds and the vitality bar are restored.
				GameGlobals.sleepingActive = false;
				GameGlobals.playerInteractionEnabled = true;
				// The player leaves sleep mode and becomes visible again.
				change_player_mode( GameGlobals.PLAYER_MODE.LAUFEN );
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.TAGESABLAUF;
				// The sky speeds saved when sleep began are restored.
				visky.time_speed     = sleepingOriginalTimeSpread;
				visky.wind_xspeed	 = sleepingOriginalCloudXspeed;
				visky.wind_zspeed	 = sleepingOriginalCloudZspeed;
				hudDisplay.showVitalityBar      = true;
			}
			// alarm erster prioritaet
			else if ( GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_AUSRUECKEN )
			{	
				// berechnung, wie viel zeit wir noch schlafen koennen
				int aktMin 	    = visky.time_minutes;
				// An alarm wakes the player early, and the unused sleep is kept in whole hours.
				int aktHour     = visky.time_hour;
				int endMin      = sleepingEndtimeMinutes;
				int endHour     = sleepingEndtimeHours;
				// Both times are turned into minutes since midnight.
				int aktDayTime  = aktHour * 60 + aktMin;
				// Wake time in minutes since midnight.
				int endeDayTime = endHour * 60 + endMin;
				// A wake time in an earlier hour lies after midnight. End 01:00 with alarm at
				// 23:00 gives 60 + 1440 = 1500 against 1380, a difference of 120.
				if ( endHour < aktHour ) 
				{
					// One day in minutes is added.
					endeDayTime += 1440;
				}
				// Minutes left; for example wake at 03:30 and alarm at 01:10 give 210 - 70 = 140.
				int diffTime = endeDayTime - aktDayTime;
				
				// Whole hours only: 180 or more keep 3, 120 or more keep 2, 60 or more keep 1, and
				// less keeps nothing, so 140 minutes keep 2.
				GameGlobals.sleepingTimeLeft = 0;
				// The thresholds are checked from the top, so each result is the largest that
				// fits.
				if      ( diffTime >= 180 ) { GameGlobals.sleepingTimeLeft = 3; }
				else if ( diffTime >= 120 ) { GameGlobals.sleepingTimeLeft = 2; }
				else if ( diffTime >= 60  ) { GameGlobals.sleepingTimeLeft = 1; }
				
				// Unlike normal waking, the minimap is switched on for the alarm.
				GameGlobals.sleepingActive = false;
				GameGlobals.playerInteractionEnabled = true;
				change_player_mode( GameGlobals.PLAYER_MODE.LAUFEN );
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.TAGESABLAUF;
				hudDisplay.minimapActive = true;
				visky.time_speed     = sleepingOriginalTimeSpread;
				visky.wind_xspeed	 = sleepingOriginalCloudXspeed;
				visky.wind_zspeed	 = sleepingOriginalCloudZspeed;
			}
		}
		
		// neuer tag start
		if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.INIT_NEW_DAY  )
		{
			// New-day frame: the player is on foot and frozen, and one light defect may be set on
			// the player vehicle.
			hudDisplay.showF1Button = false;
			hudDisplay.showVitalityBar      = true;
			// Returns the player to walking before anything else starts.
			change_player_mode( GameGlobals.PLAYER_MODE.LAUFEN );
			// Interaction stays off for the new-day frame.
			GameGlobals.playerInteractionEnabled = false;
			
			
			// maenchmal solls fahrzeug fehler geben
			FahrzeugBeleuchtung fzgbel = GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].GetComponent<FahrzeugBeleuchtung>();
			// Random.Range(0, 30) gives 0 to 29. Six of those values break one item each (turn
			// signals, brake light, reversing light, blue light, siren), so about one day in five
			// starts with a defect.
			int magicZahl = UnityEngine.Random.Range(0, 30);
			// Each value from 0 to 5 sets a different defect flag.
			if      ( magicZahl == 0 ) { fzgbel.ausfallBlinkerLinks = true; }
			else if ( magicZahl == 1 ) { fzgbel.ausfallBlinkerRechts = true; }
			else if ( magicZahl == 2 ) { fzgbel.ausfallBremslicht = true; }
			else if ( magicZahl == 3 ) { fzgbel.ausfallRueckfahrscheinwerfer = true; }
			else if ( magicZahl == 4 ) { fzgbel.ausfallBlaulicht = true; }
			else if ( magicZahl == 5 ) { fzgbel.ausfallMartinshorn = true; }

			// Read without cheat_version: the meeting is skipped and the day routine starts at
			// once with controls, minimap and score time.
			if ( skipBesprechung )
			{
				// wir koennen direkt starten
				GameGlobals.main_game_state				  = GameGlobals.MAIN_GAME_STATE.TAGESABLAUF;
				// Clearing the meeting flag keeps schichtbesprechungMain from running.
				GameGlobals.schichtbesprechungActive 	  = false;
				GameGlobals.playerInteractionEnabled 	  = true;
				Player.GetComponent<FPSInputController>().enabled = true;
				Player.GetComponent<CharacterMotor>().enabled 	  = true;
				hudDisplay.minimapActive = true;
				hudDisplay.showScoreTime = true;

				// The fence check stays only for vehicle 0; for any other vehicle it is cleared
				// and its object destroyed.
				if ( GameGlobals.player_vehicle != 0 )
				{
					GameGlobals.zaunkontrolleActive       = false;
					GameGlobals.zaunLoecherNichtGefunden  = 0;
					Destroy( GameObject.Find("Zaunkontrolle") );
				}
				
				// korrektur der schichtlaenge - zeit laeuft schneller 12h/8h/6h rl min = spiel sekunde
				if ( GameGlobals.schichtlaenge == 0 ) { visky.time_speed		= 144; }
		  		else if ( GameGlobals.schichtlaenge == 1 ) { visky.time_speed	= 96; }
				else { visky.time_speed											= 72; }
			}
			else
			{
				// dialog vom boss
				// zum main menue ist es noetig eine zeit ungleich 0 zu haben
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.BESPRECHUNG;
				// Without the skip the meeting state takes over, with the player frozen and the
				// HUD reduced until schichtbesprechungMain reports the end.
				GameGlobals.playerInteractionEnabled = false;
				Player.GetComponent<FPSInputController>().enabled = false;
				Player.GetComponent<CharacterMotor>().enabled = false;
				hudDisplay.minimapActive = false;
				hudDisplay.showScoreTime = false;
			}
		}
		// Besprechung
		if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.BESPRECHUNG )
		{
			// Runs the meeting each frame until it clears schichtbesprechungActive.
			hudDisplay.showF1Button = false;
			// Runs the current meeting mode for this frame.
			schichtbesprechungMain();
			
			// ablauf der besprechung ist zuende -> playersociety		
			if ( !GameGlobals.schichtbesprechungActive )
			{
				// The end of the meeting hands control to the player and starts the day clock.
				// Speeds 144, 96 and 72 go with shift lengths 0, 1 and 2 or more.
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.TAGESABLAUF;
				GameGlobals.playerInteractionEnabled = true;
				hudDisplay.showF1Button = false;
				Player.GetComponent<FPSInputController>().enabled = true;
				Player.GetComponent<CharacterMotor>().enabled = true;
				hudDisplay.minimapActive = true;

				// The fence check is kept only for vehicle 0, as in the skip path.
				if ( GameGlobals.player_vehicle != 0 )
				{
					GameGlobals.zaunkontrolleActive       = false;
					GameGlobals.zaunLoecherNichtGefunden  = 0;
					Destroy( GameObject.Find("Zaunkontrolle") );
				}
				
				// korrektur der schichtlaenge - zeit laeuft schneller 12h/8h/6h rl min = spiel sekunde
				if ( GameGlobals.schichtlaenge == 0 ) { visky.time_speed		= 144; }
		  		else if ( GameGlobals.schichtlaenge == 1 ) { visky.time_speed	= 96; }
				else { visky.time_speed											= 72; }
			}
			
			// test fahrzeugbeleuchtung buzzer
		    if ( cheat_version && Input.GetKeyDown( KeyCode.Alpha1 ) )
		    {
				// Cheat test of the blue-light defect on the current vehicle; key 1 also picks a
				// vehicle in the selection menu.
				fahrzeugbeleuchtung.ausfallBlaulicht = true;
		    }
		}
		

		// TAGESABLAUF BEDINGUNGEN
		if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.TAGESABLAUF )
		{
			// schichtende moeglich
			if ( visky.time_hour == 8 && visky.time_minutes == 0 )
			{
				// From 08:00 the shift may end, which enables the forced end below.
				GameGlobals.schichtBeendenErlaubt = true;
			}

			// alarm oder spieler will kein feierabend machen
			if ( ( GameGlobals.tagesschichtIstBeendet == true ) &&
				 ( GameGlobals.alarmState == GameGlobals.AlarmState.KEIN_ALARM |
				   GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_WAIT_FOR_EVENT ) )
			{
				// The shift ends only when the player has clocked out and no alarm is running or
				// only a waiting one; the message and the normal end condition are set together.
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SCHICHTENDE;
				GameGlobals.playerInteractionEnabled = false;
				hudDisplay.showF1Button = false;
				Player.GetComponent<FPSInputController>().enabled = false;
				Player.GetComponent<CharacterMotor>().enabled = false;
				hudDisplay.messageBoxTextID = "ID_NORMAL_DAY_END";
				hudDisplay.showMessageBox   = true;
				// A normal end counts as an accident-free day on exit.
				GameGlobals.ingameExitCondition = GameGlobals.INGAME_EXIT_CONDITION.DAY_END_NORMAL;
			}
			else
			{
				// Alarms update only on frames where the shift does not end.
				alarmControl.alarmUpdate();
			}
		}

		// -------------------------------------------------------------------------------------
		// SPORT
		// -------------------------------------------------------------------------------------
		if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.SPORT )
		{
			// bei sport die vitality bar sichtbar lassen
			hudDisplay.showVitalityBar   = true;

			// schichtende moeglich
			if ( visky.time_hour == 8 && visky.time_minutes == 0 )
			{
				// Sport keeps the alarm system and the 08:00 shift-end trigger running.
				GameGlobals.schichtBeendenErlaubt = true;
			}

			// alarmsystem needed
			alarmControl.alarmUpdate();
			// The player cannot interact while the sport programme runs.
			GameGlobals.playerInteractionEnabled = false;
			hudDisplay.showF1Button = false;
			
			// zeitraffer am ende der sportsession
			if ( !sport.sportActive )
			{
				// Once sport ends, the player walks again and returns to the tutorial day or the
				// normal routine, depending on tutorialDay.
				GameGlobals.playerInteractionEnabled = true;
				// The player returns to walking mode.
				change_player_mode( GameGlobals.PLAYER_MODE.LAUFEN );
				// tutorialDay decides which day state the player returns to.
				if ( GameGlobals.tutorialDay )
				{
					GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.TUTORIAL_TAG;
				}
				else
				{
					GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.TAGESABLAUF;
				}
				hudDisplay.minimapActive = true;
			}
		}

		// -------------------------------------------------------------------------------------
		// UEBUNG TUTORIAL TAG
		// -------------------------------------------------------------------------------------
		if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.TRAINING_TUTORIAL_DAY )
		{
			// schichtende moeglich
			if ( visky.time_hour == 22 && visky.time_minutes == 0 )
			{
				// The exercise on the tutorial day uses the 22:00 trigger, like the tutorial day
				// itself.
				GameGlobals.schichtBeendenErlaubt = true;
			}

			// alarmsystem needed
			trainingControl.trainingUpdate();
			
			// train ende
			if ( !GameGlobals.uebungActive )
			{
				// Ending the exercise returns to the tutorial day with idle music.
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.TUTORIAL_TAG;				
                hudDisplay.showScoreTime = true;
                musicManager.startMusic( musicManager.trackIdle );
			}
		}

		// -------------------------------------------------------------------------------------
		// UEBUNG
		// -------------------------------------------------------------------------------------
		if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.TRAINING )
		{
			// schichtende moeglich
			if ( visky.time_hour == 8 && visky.time_minutes == 0 )
			{
				// The normal exercise uses the 08:00 trigger.
				GameGlobals.schichtBeendenErlaubt = true;
			}

			// alarmsystem needed
			trainingControl.trainingUpdate();
            
            // training ende
			if ( !GameGlobals.uebungActive )
			{
				// Ending the exercise returns to the day routine with idle music.
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.TAGESABLAUF;				
                hudDisplay.showScoreTime = true;
                musicManager.startMusic( musicManager.trackIdle );
			}
		}

		
		// ----------- SCHICHTEND SCREEN ------------
		if ( GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.SCHICHTENDE )
		{
			// Video capture in a cheat build cancels the shift end and goes straight back to the
			// day routine.
			if ( videoCapture && cheat_version )
			{
				// The shift-end flag is cleared so the day routine does not end it again.
				GameGlobals.tagesschichtIstBeendet = false;
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.TAGESABLAUF;
			}
			else
			{
				// F confirms the end screen; the exit at the bottom of this method then loads the
				// next scene.
				if ( Input.GetKeyDown( KeyCode.F ) )
				{
					// Leads to the scene exit at the bottom of this pass.
					mainMenue = true;
				}
			}
		}

		// generelle sachen
		player_main_control();
		// Player control and the fail checks run every frame, after the state blocks, whatever the
		// state.
		checkMissionFailConditions();



		// Cheat keys move the hour, wrapping within 0 to 23.
		if ( cheat_version )
		{
			// skip stunden zeit
				if ( Input.GetKeyDown( KeyCode.Keypad9 ) ) { visky.time_hour++;  }
				// Hour 24 wraps to 0.
				if ( visky.time_hour >= 24 ) { visky.time_hour = 0; }
				// Keypad 6 steps the hour back.
				if ( Input.GetKeyDown( KeyCode.Keypad6 ) )  { visky.time_hour--;  }
				// An hour below 0 wraps to 23.
				if ( visky.time_hour < 0 ) { visky.time_hour = 23; }
		}

		
		// -------------------------------------------------------------------------------------
		// SCHICHTENDEN DISQUALIFIZIEREN
		// -------------------------------------------------------------------------------------
		if ( GameGlobals.schichtBeendenErlaubt && 
			 GameGlobals.main_game_state != GameGlobals.MAIN_GAME_STATE.SCHICHTENDE && 
			 GameGlobals.main_game_state != GameGlobals.MAIN_GAME_STATE.PAUSE &&
			 GameGlobals.main_game_state != GameGlobals.MAIN_GAME_STATE.TUTORIAL_TAG &&
			 GameGlobals.main_game_state != GameGlobals.MAIN_GAME_STATE.TRAINING_TUTORIAL_DAY &&
			 GameGlobals.main_game_state != GameGlobals.MAIN_GAME_STATE.TUTORIAL_MAIN &&
			 GameGlobals.main_game_state != GameGlobals.MAIN_GAME_STATE.TRAINING &&
			 GameGlobals.main_game_state != GameGlobals.MAIN_GAME_STATE.SPORT )
		{	
			// check alarmstatus
			if ( GameGlobals.alarmState == GameGlobals.AlarmState.KEIN_ALARM |
				 GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_WAIT_FOR_EVENT )
			{
				// zeige buzzerknopfhelp
				hudDisplay.showF1Button = true;
				// Once shift end is allowed, and outside tutorial, training, sport, pause and
				// shift end, the help prompt is shown while there is no alarm.
				hudDisplay.helpText = "ID_HELP_SCHICHT_ENDE_ERLAUBT";
			}
			
			// check tageszeit$ zum 1. mal auf gleich oder ueber 12 uhr gesprungen
			if ( visky.time_hour >= 12 && ( GameGlobals.alarmState == GameGlobals.AlarmState.KEIN_ALARM |
			                                GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_WAIT_FOR_EVENT ) )
			{
				// Reaching hour 12 or later with the end allowed and no alarm forces the shift
				// end, with a message and a warning clip.
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SCHICHTENDE;
				GameGlobals.playerInteractionEnabled = false;
				hudDisplay.showF1Button = false;
				Player.GetComponent<FPSInputController>().enabled = false;
				Player.GetComponent<CharacterMotor>().enabled = false;
				// The message reports that the shift end time was exceeded.
				hudDisplay.messageBoxTextID = "ID_SCHICHTENDE_UEBERSCHRITTEN";
				
				// warnen mit ton
				vocal = (GameObject)Instantiate ( sfxVocal );
				// The warning clip plays through a fresh clone of the vocal template.
				vocal.GetComponent<AudioSource>().clip = schichtzwangsEnde;
				vocal.active = true;

				hudDisplay.showMessageBox   = true;
				// Counted as a normal day end for the day counters.
				GameGlobals.ingameExitCondition = GameGlobals.INGAME_EXIT_CONDITION.DAY_END_NORMAL;
			}
		}

		
		// -------------------------------------------------------------------------------------
		// MISSION FAIL Zustand checken
		// -------------------------------------------------------------------------------------
		if ( GameGlobals.main_game_state != GameGlobals.MAIN_GAME_STATE.SCHICHTENDE )
		{
			// spielerfahrzeug umgekippt - tag erstmal beenden
			if ( GameGlobals.missionFailCarCrash )
			{
				// Only the first raised flag in this order counts: crash, poison, radiation,
				// damage, time limit, empty tank, then alarm system. Each one ends the day with
				// DAY_END_FAIL.
				hudDisplay.showMessageBox   = true;
				hudDisplay.messageBoxTextID = "ID_MISSION_FAIL_CRASH";
				Player.GetComponent<FPSInputController>().enabled = false;
				Player.GetComponent<CharacterMotor>().enabled = false;
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SCHICHTENDE;
				GameGlobals.ingameExitCondition = GameGlobals.INGAME_EXIT_CONDITION.DAY_END_FAIL;
			}
			else if ( GameGlobals.missionFailPlayerDamagePoison )
			{
				// Poison failure.
				hudDisplay.showMessageBox   = true;
				hudDisplay.messageBoxTextID = "ID_MISSION_FAIL_PLAYER_DAMAGE_POISON";
				Player.GetComponent<FPSInputController>().enabled = false;
				Player.GetComponent<CharacterMotor>().enabled = false;
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SCHICHTENDE;
				GameGlobals.ingameExitCondition = GameGlobals.INGAME_EXIT_CONDITION.DAY_END_FAIL;
			}
			else if ( GameGlobals.missionFailPlayerDamageRadioactive )
			{
				hudDisplay.showMessageBox   = true;
				hudDisplay.messageBoxTextID = "ID_MISSION_FAIL_PLAYER_DAMAGE_RADIOACTIVE";
				Player.GetComponent<FPSInputController>().enabled = false;
				Player.GetComponent<CharacterMotor>().enabled = false;
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SCHICHTENDE;
				GameGlobals.ingameExitCondition = GameGlobals.INGAME_EXIT_CONDITION.DAY_END_FAIL;
			}
			else if ( GameGlobals.missionFailPlayerDamage )
			{
				hudDisplay.showMessageBox   = true;
				hudDisplay.messageBoxTextID = "ID_MISSION_FAIL_PLAYER_DAMAGE";
				Player.GetComponent<FPSInputController>().enabled = false;
				Player.GetComponent<CharacterMotor>().enabled = false;
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SCHICHTENDE;
				GameGlobals.ingameExitCondition = GameGlobals.INGAME_EXIT_CONDITION.DAY_END_FAIL;
			}
			else if ( GameGlobals.missionFailZeitlimit )
			{
				hudDisplay.showMessageBox   = true;
				hudDisplay.messageBoxTextID = "ID_MISSION_FAIL_VORGABEZEIT";
				Player.GetComponent<FPSInputController>().enabled = false;
				Player.GetComponent<CharacterMotor>().enabled = false;
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SCHICHTENDE;
				GameGlobals.ingameExitCondition = GameGlobals.INGAME_EXIT_CONDITION.DAY_END_FAIL;
			}
			else if ( GameGlobals.missionFailTankLeer )
			{
				hudDisplay.showMessageBox   = true;
				hudDisplay.messageBoxTextID = "ID_MISSION_FAIL_TANK_LEER";
				Player.GetComponent<FPSInputController>().enabled = false;
				Player.GetComponent<CharacterMotor>().enabled = false;
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SCHICHTENDE;
				GameGlobals.ingameExitCondition = GameGlobals.INGAME_EXIT_CONDITION.DAY_END_FAIL;
			}
			else if ( GameGlobals.missionFailBMA )
			{
				// Alarm system failure, the last one in the priority order.
				hudDisplay.showMessageBox   = true;
				hudDisplay.messageBoxTextID = "ID_MISSION_FAIL_BMA";
				Player.GetComponent<FPSInputController>().enabled = false;
				Player.GetComponent<CharacterMotor>().enabled = false;
				GameGlobals.main_game_state = GameGlobals.MAIN_GAME_STATE.SCHICHTENDE;
				GameGlobals.ingameExitCondition = GameGlobals.INGAME_EXIT_CONDITION.DAY_END_FAIL;
			}
		} 
     
		// anderen tag anfangen
		if ( GameGlobals.ingameExitCondition != GameGlobals.INGAME_EXIT_CONDITION.NONE && mainMenue )
		{
			// wird neue koerperkraft, ausdauer, muedigkeit berechnet
			vitalitySystem.dayEndVitalitySet();


			// The exit always recomputes vitality first; the condition then decides which day
			// counters change before scene 1 loads.
			if ( GameGlobals.ingameExitCondition == GameGlobals.INGAME_EXIT_CONDITION.MANUAL_EXIT )
			{
				// Manual exit loads scene 1 with the day counters unchanged.
				Application.LoadLevel( 1 );
			}
			else if ( GameGlobals.ingameExitCondition == GameGlobals.INGAME_EXIT_CONDITION.DAY_END_FAIL )
			{
				// A failed day still counts as played but resets the accident-free streak, which
				// makes the next meeting open with the failure line.
				GameGlobals.spieltage++;
				// The accident-free streak starts over.
				GameGlobals.unfallfreieTage = 0;
				
				// alle fahrzeuge bekommen die letzten dirt blendmap zugewiesen
				carDirtManager.GrabBlendmaps();
				// LoadLevel returns to this method, so the fence update below still runs on the
				// static globals before the scene changes.
				Application.LoadLevel( 1 );
				
				// noch keine fehler gefunden wir koennen davon ausgehen das der zaun hinter florian1 eingebaut ist
				if ( GameGlobals.zaunLoecherNichtGefunden == 0 )
				{
					// With no fence holes missed, the fence check counts as passed.
					GameGlobals.zaunkontrolleOK = true;
				}
			}
			else if ( GameGlobals.ingameExitCondition == GameGlobals.INGAME_EXIT_CONDITION.DAY_END_NORMAL )
			{
				// A normal end advances both the day count and the accident-free streak.
				GameGlobals.spieltage++;
				GameGlobals.unfallfreieTage++;
				
				// alle fahrzeuge bekommen die letzten dirt blendmap zugewiesen
				carDirtManager.GrabBlendmaps();
				// The blendmaps are captured before the scene load, as in the failure case.
				Application.LoadLevel( 1 );
				
				// noch keine fehler gefunden wir koennen davon ausgehen das der zaun hinter florian1 eingebaut ist
				if ( GameGlobals.zaunLoecherNichtGefunden == 0 )
				{
					GameGlobals.zaunkontrolleOK = true;
				}
			}
			else if ( GameGlobals.ingameExitCondition == GameGlobals.INGAME_EXIT_CONDITION.TUTORIAL_END )
			{
				// The tutorial end counts as a normal day.
				GameGlobals.spieltage++;
				GameGlobals.unfallfreieTage++;
				
				// alle fahrzeuge bekommen die letzten dirt blendmap zugewiesen
				carDirtManager.GrabBlendmaps();
				Application.LoadLevel( 1 );
				
				// The tutorial end marks the fence check as passed without looking at the hole
				// count.
				GameGlobals.zaunkontrolleOK = true;
			}
		}
    }
}
