/*
 * Shows and drives the tools the player holds in the first-person HUD, with
 * GameGlobals.playerHoldsObject as the shared state that nearly every method reads or writes.
 * Awake caches the HUD child models, scene objects and system components, and hands the three
 * spray-nozzle objects to FireWaterSystem. Each LateUpdate first runs takeReleaseObjects, where
 * the F key picks items up at scene locations or puts them back. It then runs one small
 * mouse-driven state machine per tool, which sets FireWaterSystem active flags, cleans cars,
 * paints the oil patch, places cones or repairs the vehicle. Last, it switches every HUD model on
 * or off to match the held object and mode, so visibility always reflects the state the controls
 * left that same frame.
 */
using System;
using UnityEngine;

public class HUDArmsObjects : MonoBehaviour
{
    // Constants    
    private const int REINIGER_START    = 0;
    /// <summary>
    /// Mode values shared by the werkzeug, besen, bindemittel and hochdruckreiniger state machines;
    /// hochdruckreiniger also uses the bare values 2 and 3 beyond these.
    /// </summary>
    private const int REINIGER_RUN      = 1;
    // Printing textures (set in layout editor)
    public Texture  textureArmNormal;
    /// <summary>
    /// Assigned to materialHudArme.mainTexture at the end of every LateUpdate: this one while
    /// GameGlobals.abcschutz is false, textureArmABCSchutz otherwise.
    /// </summary>
    public Texture textureArmABCSchutz;
    /// <summary>
    /// Its mainTexture is overwritten each frame, so every renderer that shares this material shows
    /// whichever arm texture was chosen last.
    /// </summary>
    public Material materialHudArme;

    // Local objects
    private GameObject player;
    /// <summary>
    /// Child "FirstPersonCamPos" of the player; its MouseLook is switched off together with the
    /// player's own during a werkzeug repair.
    /// </summary>
    private GameObject playerCam;
    private GameObject hochdruckreiniger;
    private GameObject hochdruckreiniger_arm;
    private GameObject hochdruckreiniger_duese;
    /// <summary>
    /// All AudioSources on hud_hochdruckreiniger: index 0 plays when the trigger is first pressed,
    /// index 1 once spraying starts. Awake and the controls index both slots, so the object needs
    /// at least two sources.
    /// </summary>
    private AudioSource [] hochdruckreinigerSound;
    /// <summary>
    /// 0 idle, 1 spin-up countdown, 2 spraying and cleaning, 3 shutdown on the next frame.
    /// </summary>
    private int hochdruckreinigerMode;
    /// <summary>
    /// Set to 1.7 on press and reduced by 10 per second while held, so spraying begins about 0.17 s
    /// after the press.
    /// </summary>
    private float hochdruckreinigerCounter;
    // HochdruckreinigerRadius
    private GameObject  hochdruckreinigerRadius;

    // Object in the scene
    public GameObject sceneObjectHochdruckreiniger1;
    /// <summary>
    /// Pick-up spots in the world; takeReleaseObjects compares their positions with the player's,
    /// and the two hochdruckreiniger objects are hidden while taken.
    /// </summary>
    public GameObject sceneObjectHochdruckreiniger2;
    public GameObject sceneObjectWerkzeug;
    public GameObject sceneObjectLagerFeuerloescher;
    public GameObject sceneObjectLagerAtemluftflasche;

    // werkzeug
    private GameObject  werkzeug;
    private AudioSource werkzeugSound;
    /// <summary>
    /// Uses REINIGER_START/REINIGER_RUN; RUN lasts as long as werkzeugSound keeps playing.
    /// </summary>
    private int     werkzeugMode;
    /// <summary>
    /// Only this renderer is toggled for the werkzeug, so its GameObject stays active while the
    /// sound plays during a repair.
    /// </summary>
    private Renderer    werkzeugRenderer;

    // feuerloescher
    private GameObject feuerloescher;
    private GameObject feuerloescher_arm_links;
    private GameObject feuerloescher_arm_rechts;
    private GameObject feuerloescher_duese;
    private AudioSource feuerloescherSound;
    /// <summary>
    /// 0 while not spraying, 1 while the button is held and the extinguisher has contents.
    /// </summary>
    private int feuerloescherMode;

    // holstrahlrohr
    private GameObject holstrahlrohr_an;
    private GameObject holstrahlrohr_an_griff;
    private GameObject holstrahlrohr_an_arm_rechts;
    private GameObject holstrahlrohr_aus;
    private GameObject holstrahlrohr_aus_griff;
    private GameObject holstrahlrohr_aus_arm_rechts;
    private GameObject holstrahlrohr_duese;
    private AudioSource holstrahlrohrSound;
    /// <summary>
    /// 0 shows the "aus" models, 1 shows the "an" models and marks the nozzle active in
    /// FireWaterSystem.
    /// </summary>
    private int holstrahlrohrMode;

    // Person bergen
    private GameObject personBergen;
    private GameObject personBergenArm;

    // Absperrhut
    private GameObject  absperrhut;
    private GameObject  absperrhutArmLinks;
    private GameObject  absperrhutArmRechts;

    // Storm-Broom
    private GameObject besenAn;
    private GameObject besenAnArm;
    private GameObject besenAus;
    private GameObject besenAusArm;
    /// <summary>
    /// REINIGER_START shows the besenAus models, REINIGER_RUN the besenAn ones.
    /// </summary>
    private int besenMode;

    // Bindemittel
    private GameObject bindemittelAn;
    private GameObject bindemittelAnArmLinks;
    private GameObject bindemittelAnArmRechts;
    private GameObject bindemittelAus;
    private GameObject bindemittelAusArmLinks;
    private GameObject bindemittelAusArmRechts;
    /// <summary>
    /// Same display split as besenMode, between the bindemittelAus and bindemittelAn models.
    /// </summary>
    private int bindemittelMode;

    // Bleibehaelter
    private GameObject bleibehaelter;
    private GameObject bleibehaelterArmLinks;
    private GameObject bleibehaelterArmRechts;

    // Geigerzaehler
    private GameObject geigerzaehler;
    private GameObject geigerzaehlerArm;
    private GameObject geigerzaehlerGlass;
    private GameObject geigerzaehlerZeiger;
    /// <summary>
    /// Needle offset in degrees, computed in geigerzaehlerControl and applied to the zeiger in
    /// LateUpdate.
    /// </summary>
    private float geigerzaehlerAngle;
    /// <summary>
    /// Counts down in seconds; when it reaches zero, geigerzaehlerRandNoise is redrawn, which makes
    /// the needle jitter.
    /// </summary>
    private float geigerzaehlerDelay;
    private float geigerzaehlerRandNoise;
    private AudioSource geigerzaehlerSoundBaseNoise;

    // atemluftflasche
    private GameObject atemluftflasche;
    private GameObject atemluftflascheArmLinks;
    private GameObject atemluftflascheArmRechts;

    // Pumpe
    private GameObject  pumpe;
    private GameObject  pumpeArm;

    // Drucklueffter
    private GameObject  druckluefter;
    private GameObject  druckluefterLuefterblatt;
    private GameObject  druckluefterArmLinks;
    private GameObject  druckluefterArmRechts;

    /// <summary>
    /// Scene parent under which placed absperrhut clones are put.
    /// </summary>
    private GameObject geraetschaften;
    /// <summary>
    /// Template that absperrhutControl clones each time a cone is placed.
    /// </summary>
    private GameObject objAbsperrhut;

    private HUDDisplay hudDisplay;
    private GameObject DynamicSoundEffects;
    /// <summary>
    /// Template sound object; a new active clone of it is spawned for each take or put-back.
    /// </summary>
    private GameObject TakeObjectSound;

    private FireWaterSystem fireWaterSystem;
    private CarDirtManager carDirtManager;
    private FahrzeugBeleuchtung fahrzeugbeleuchtung;
    
    /// <summary>
    /// All lookups are by fixed names and child paths, so a renamed or missing object makes the
    /// matching .gameObject access fail here before any frame runs.
    /// </summary>
    void Awake ()
    {
        // Starts empty-handed; this also keeps the PERSON early return in putObjectsBack from
        // firing during the call below.
        GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
		
		hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
        DynamicSoundEffects = GameObject.Find("DynamicSoundEffects");
        TakeObjectSound = DynamicSoundEffects.transform.Find("sfx_take_object").gameObject;
		
        fireWaterSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
        carDirtManager  = GameObject.Find("Main").GetComponent<CarDirtManager>();
        
        player = GameObject.Find("Player");
        playerCam = player.transform.Find("FirstPersonCamPos").gameObject;

        hochdruckreinigerRadius = GameObject.Find("Feuerwache/colmesh_waschradius");
        // Stays hidden until a hochdruckreiniger is taken, and putObjectsBack hides it again.
        hochdruckreinigerRadius.active = false;

        hochdruckreiniger = transform.Find("hud_hochdruckreiniger").gameObject;
        hochdruckreiniger_arm = transform.Find("hud_hochdruckreiniger/arm_hochdruckreiniger").gameObject;
        hochdruckreiniger_duese = transform.Find("hud_hochdruckreiniger/duese").gameObject;
        hochdruckreinigerSound = hochdruckreiniger.GetComponents<AudioSource>();
        hochdruckreiniger.active = false;
        hochdruckreiniger_arm.active = false;
        // Both sources are stopped so neither plays on start, whatever their Play On Awake
        // setting.
        hochdruckreinigerSound[0].Stop();
        hochdruckreinigerSound[1].Stop();

        werkzeug = transform.Find("hud_schraubenschluessel").gameObject;
        werkzeugRenderer = werkzeug.GetComponent<Renderer>();
        werkzeugSound = werkzeug.GetComponent<AudioSource>();
        werkzeugMode = REINIGER_START;
		
		
		// FEUERLOESCHER
		feuerloescher = transform.Find ("hud_feuerloescher").gameObject;
		feuerloescher_arm_links = feuerloescher.transform.Find("arm_links").gameObject;
		feuerloescher_arm_rechts = feuerloescher.transform.Find("arm_rechts").gameObject;
		// The extinguisher duese sits under arm_links, so it follows the left-arm model.
		feuerloescher_duese = feuerloescher_arm_links.transform.Find("duese").gameObject;
		feuerloescherSound = feuerloescher.GetComponent<AudioSource>();
		feuerloescherMode = 0;
		
		// HOLSTRAHLROHR
		holstrahlrohr_an = transform.Find ("hud_holstrahlrohr_an").gameObject;
		holstrahlrohr_an_griff = holstrahlrohr_an.transform.Find("griff").gameObject;
		holstrahlrohr_an_arm_rechts = holstrahlrohr_an_griff.transform.Find("arm_rechts").gameObject;
		holstrahlrohr_aus = transform.Find ("hud_holstrahlrohr_aus").gameObject;
		holstrahlrohr_aus_griff = holstrahlrohr_aus.transform.Find("griff").gameObject;
		holstrahlrohr_aus_arm_rechts = holstrahlrohr_aus_griff.transform.Find("arm_rechts").gameObject;
		// The hohlstrahlrohr duese is under the "an" model; FireWaterSystem gets this one
		// regardless of which model is showing.
		holstrahlrohr_duese = holstrahlrohr_an.transform.Find("duese").gameObject;
		holstrahlrohrSound = holstrahlrohr_an.GetComponent<AudioSource>();
		holstrahlrohrMode = 0;
		
		// PERSON BERGEN
		personBergen = transform.Find ("hud_person_bergen").gameObject;
		personBergenArm = personBergen.transform.Find("arm").gameObject;
		
		// ABSPERRHUT
		absperrhut = transform.Find ("hud_absperrhut").gameObject;
		absperrhutArmLinks = transform.Find ("hud_absperrhut/arm_links").gameObject;
		absperrhutArmRechts = transform.Find ("hud_absperrhut/arm_rechts").gameObject;
		
        // BESEN
        besenAn = transform.Find("hud_besen_an").gameObject;
        besenAnArm = transform.Find("hud_besen_an/arm_links").gameObject;
        besenAus = transform.Find("hud_besen_aus").gameObject;
        besenAusArm = transform.Find("hud_besen_aus/arm_links").gameObject;
        besenMode = REINIGER_START;

        // BINDEMITTEL
        bindemittelAn = transform.Find("hud_bindemittel_an").gameObject;
        bindemittelAnArmLinks = transform.Find("hud_bindemittel_an/arm_links").gameObject;
        bindemittelAnArmRechts = transform.Find("hud_bindemittel_an/arm_rechts").gameObject;
        bindemittelAus = transform.Find("hud_bindemittel_aus").gameObject;
        bindemittelAusArmLinks = transform.Find("hud_bindemittel_aus/arm_links").gameObject;
        bindemittelAusArmRechts = transform.Find("hud_bindemittel_aus/arm_rechts").gameObject;
        bindemittelMode = REINIGER_START;

        // BLEIBEHAELTER
        bleibehaelter = transform.Find("hud_bleibehaelter").gameObject;
        bleibehaelterArmLinks = transform.Find("hud_bleibehaelter/arm_links").gameObject;
        bleibehaelterArmRechts = transform.Find("hud_bleibehaelter/arm_rechts").gameObject;

        // GEIGERZAEHLER
        geigerzaehler = transform.Find("hud_geigerzaehler").gameObject;
        geigerzaehlerArm = transform.Find("hud_geigerzaehler/arm_rechts").gameObject;
        geigerzaehlerGlass = transform.Find("hud_geigerzaehler/glass").gameObject;
        geigerzaehlerZeiger = transform.Find("hud_geigerzaehler/zeiger").gameObject;
        geigerzaehlerAngle  = 0;
        geigerzaehlerDelay  = 0;
        geigerzaehlerRandNoise = 0;
        geigerzaehlerSoundBaseNoise = geigerzaehler.GetComponent<AudioSource>();

        // PUMPE
        pumpe       = transform.Find("hud_pumpe").gameObject;
        pumpeArm    = transform.Find("hud_pumpe/arm_links").gameObject;

        // DRUCKLUEFTER
        druckluefter            = transform.Find("hud_druckventilator").gameObject;
        druckluefterLuefterblatt= transform.Find("hud_druckventilator/luefter").gameObject;
        druckluefterArmLinks    = transform.Find("hud_druckventilator/arm_links").gameObject;
        druckluefterArmRechts   = transform.Find("hud_druckventilator/arm_rechts").gameObject;

        // ATEMLUFTFLASCHE
        atemluftflasche = transform.Find("hud_atemluftflasche").gameObject;
        atemluftflascheArmLinks = transform.Find("hud_atemluftflasche/arm_links").gameObject;
        atemluftflascheArmRechts = transform.Find("hud_atemluftflasche/arm_rechts").gameObject;
        

        // Geraetschaften (Absperrhuete)
        geraetschaften = GameObject.Find("Geraetschaften");
        // The cone template lives under Geraetschaften, the same parent that placed clones get.
        objAbsperrhut = geraetschaften.transform.Find("absperrhut").gameObject;
        
        // FireWaterSystem gets these nozzle objects from here; the controls later only switch its
        // matching Active flags.
        fireWaterSystem.hochdruckreinigerDuese   = hochdruckreiniger_duese;
        fireWaterSystem.feuerloescherDuese       = feuerloescher_duese;
        fireWaterSystem.hohlstrahlrohrDuese      = holstrahlrohr_duese;
        

        // Resets the scene to nothing held: both hochdruckreiniger objects are visible, the wash
        // radius is hidden and both HUD gauges are off.
        putObjectsBack();

        // Spin-up state of the hochdruckreiniger starts idle.
        hochdruckreinigerMode = 0;
    }

    /// <summary>
    /// Releases whatever is held by setting the held object to NICHTS. It does not hide HUD models
    /// itself, because LateUpdate hides them on the same frame once nothing is held.
    /// </summary>
    public void putObjectsBack ()
    {
        // A carried person can't be dropped by this call; the PERSON state has to be cleared
        // elsewhere.
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.PERSON)
        {
            return;
        }
        
        // Both scene copies are re-enabled whichever one was taken, since only one can be held at
        // a time.
        sceneObjectHochdruckreiniger1.active = true;
        sceneObjectHochdruckreiniger2.active = true;
        hochdruckreinigerRadius.active = false;
        GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
        // The gauges are cleared here; a pick-up that needs one, such as the feuerloescher, turns
        // it back on after calling this.
        hudDisplay.loeschmittelanzeigeActive = false;
        hudDisplay.wasserstandanzeigeActive = false;
    }

	/// <summary>
	/// Same release as putObjectsBack, plus the pick-up sound; it checks PERSON itself, so no sound
	/// plays while a person is carried.
	/// </summary>
	public void putObjectsBackPlaySound () 
	{
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.PERSON)
        {
            return;
        }
        
        putObjectsBack();
        // The sound is played by spawning an active clone of the template, so several take sounds
        // can overlap.
        GameObject instTakeObject = (GameObject)Instantiate(TakeObjectSound);
        instTakeObject.active = true;
	}

    /// <summary>
    /// Handles F-key pick-up and put-back for each location. The blocks run one after another in a
    /// single call, so one key press can reach more than one block when spots are close together.
    /// Within range without the key, each block only asks the HUD to show the interaction hand.
    /// </summary>
    void takeReleaseObjects ()
    {
        bool TRUE = true;
        
        // While interaction is disabled, no pick-up, put-back or hand hint happens.
        if (!GameGlobals.playerInteractionEnabled)
        {
            return;
        }
        
        // HOCHDRUCKREINIGER
        if (Vector3.Distance(player.transform.position, sceneObjectHochdruckreiniger1.transform.position) < 2.0f && GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.PERSON)
        {
            // Within 2 units, F toggles: if the scene copy is visible it is taken, otherwise
            // whatever is held goes back.
            if (Input.GetKeyDown(KeyCode.F))
            {
                // Example: this copy is visible and the player holds the werkzeug. Put-back sets
                // NICHTS and shows both copies, then this copy is hidden and HOCHDRUCKREINIGER is
                // set.
                if (sceneObjectHochdruckreiniger1.active)
                {
					putObjectsBackPlaySound ();

                    sceneObjectHochdruckreiniger1.active = false;
                    GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.HOCHDRUCKREINIGER;
                    hochdruckreinigerRadius.active = true;
                }
				else
				{                    
					putObjectsBackPlaySound ();
				}
            }
            else
            {
                hudDisplay.interactionHand = true;
            }
        }

        // Same toggle for the second scene copy; either copy gives the same held object.
        if (Vector3.Distance(player.transform.position, sceneObjectHochdruckreiniger2.transform.position) < 2.0f && GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.PERSON)
        {
            if (Input.GetKeyDown(KeyCode.F))
            {
                
                if (sceneObjectHochdruckreiniger2.active)
                {
					putObjectsBackPlaySound ();
                    
                    sceneObjectHochdruckreiniger2.active = false;
                    GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.HOCHDRUCKREINIGER;
                    hochdruckreinigerRadius.active = true;
                }
				else
				{                    
					putObjectsBackPlaySound ();
				}
            }
            else
            {
                hudDisplay.interactionHand = true;
            }
        }

        // WERKZEUG
        if (Vector3.Distance(player.transform.position, sceneObjectWerkzeug.transform.position) < 2.0f && GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.PERSON)
        {
            // F is ignored while either message box is open, so closing a box with F doesn't also
            // pick up the tool.
            if (Input.GetKeyDown(KeyCode.F) && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey)
            {
                // No scene object is hidden for the werkzeug; holding it is only the held-object
                // state.
                if (GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.WERKZEUG)
                {
					putObjectsBackPlaySound ();

                    GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.WERKZEUG;
                }
				else
				{                    
					putObjectsBackPlaySound ();
				}
            }
            else
            {
                hudDisplay.interactionHand = true;
            }
        }

        // FEUERLOESCHER
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.FEUERLOESCHER)
        {
			// The extinguisher store reacts within 1.5 units, and only when the player holds the
			// feuerloescher or nothing.
			if (Vector3.Distance(player.transform.position, sceneObjectLagerFeuerloescher.transform.position) < 1.5f)
			{
				if (Input.GetKeyDown(KeyCode.F))
				{
					// putObjectsBackPlaySound already sets NICHTS; the next line repeats it.
					putObjectsBackPlaySound ();

					GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;				
				}
				else
				{
					hudDisplay.interactionHand = true;
				}
			}
			
        }
        else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
        {
			if (Vector3.Distance(player.transform.position, sceneObjectLagerFeuerloescher.transform.position) < 1.5f)
			{
				if (Input.GetKeyDown(KeyCode.F))
				{
					// Put-back comes first because it clears loeschmittelanzeigeActive, which is
					// set again below.
					putObjectsBackPlaySound ();

					GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.FEUERLOESCHER;
					// Each pick-up refills the extinguisher to feuerloescherFuellstandMax.
					GameGlobals.feuerloescherFuellstandHolding = GameGlobals.feuerloescherFuellstandMax;
					hudDisplay.loeschmittelanzeigeActive = true;			
				}
				else
				{
					hudDisplay.interactionHand = true;
				}
			}
        }

        // ATEMLUFTFLASCHE
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE || GameGlobals.abcschutz == TRUE || GameGlobals.atemschutz == TRUE )
        {
            // This put-back branch also runs when either protection flag is set, even if the held
            // object differs, and it clears both flags.
            if (Vector3.Distance(player.transform.position, sceneObjectLagerAtemluftflasche.transform.position) < 1.5f)
            {
                if (Input.GetKeyDown(KeyCode.F))
                {
					putObjectsBackPlaySound ();
                    GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
                    GameGlobals.atemschutz = false;
                    GameGlobals.abcschutz = false;
                }
                else
                {
                    hudDisplay.interactionHand = true;
                }
            }
        }
        else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
        {
            if (Vector3.Distance(player.transform.position, sceneObjectLagerAtemluftflasche.transform.position) < 1.5f)
            {
                if (Input.GetKeyDown(KeyCode.F))
                {
					// Each pick-up refills atemluftFuellstandHolding to its maximum.
					putObjectsBackPlaySound ();

                    GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE;
                    GameGlobals.atemluftFuellstandHolding = GameGlobals.atemluftFuellstandMax;
                    
                }
                else
                {
                    hudDisplay.interactionHand = true;
                }
            }
        }

    }
    
    /// <summary>
    /// Runs the spin-up, spray and shutdown sequence while the hochdruckreiniger is held; cleaning
    /// only happens in mode 2.
    /// </summary>
    void hochdruckreinigerControl ()
    {
        
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.HOCHDRUCKREINIGER)
        {
        	if (hochdruckreinigerMode == REINIGER_START)
        	{
        		if (Input.GetMouseButton(0))
        		{
        		    // Start sound plays once on the press; the run sound follows after the
        		    // countdown.
        		    hochdruckreinigerSound[0].Play();
                    hochdruckreinigerCounter = 1.7f;
                    hochdruckreinigerMode = REINIGER_RUN;
        		}    
        	}
        	else if (hochdruckreinigerMode == REINIGER_RUN)
        	{
        		if (Input.GetMouseButton(0))
        		{
    			    // At 60 fps each held frame takes off about 0.167, so 1.7 drops below zero
    			    // after about 11 frames.
    			    hochdruckreinigerCounter -= Time.deltaTime * 10;
    			    if (hochdruckreinigerCounter < 0.0f)
    			    {
        		        hochdruckreinigerSound[1].Play();
        		        hochdruckreinigerMode = 2;
		                fireWaterSystem.hochdruckreinigerActive = true;
    			    }
        		}
        		else
        		{
        		    // Releasing before spraying starts goes straight to shutdown.
        		    hochdruckreinigerMode = 3;
        		}
                    
            }
            else if (hochdruckreinigerMode == 2)
            {
                // The trigger must stay held; releasing moves to mode 3, which shuts down on the
                // next frame.
                if (!Input.GetMouseButton(0))
                {
                    hochdruckreinigerMode = 3;                
                }
                else
                {
                    // Fahrz.-Waschanlage: Schmutz auf betroffenen Pixeln loeschen
                    
                    RaycastHit rcHit;
                    // Cleaning reaches up to 20 units; cleanCarAtPosition also gets this range
                    // along with the hit distance.
                    float       maxRange = 20.0f;
                    // The bitmask selects physics layer 10 only, so other colliders don't block or
                    // receive the cleaning ray.
                    int         waschanlageMask = (1 << 10);
                    
                    // The ray starts at the duese and points along its forward axis, so it follows
                    // where the HUD model points.
                    Ray ray = new Ray(hochdruckreiniger_duese.transform.position, hochdruckreiniger_duese.transform.forward);
                    if (Physics.Raycast(ray, out rcHit, maxRange, waschanlageMask))
                    {
                        // Unity gives a real textureCoord2 only for MeshCollider hits; it is the
                        // second UV set that the dirt cleaning uses.
                        carDirtManager.cleanCarAtPosition(rcHit.textureCoord2, rcHit.distance, maxRange);
                    }
                }
            }
            else if (hochdruckreinigerMode == 3)
            {
                // These models are hidden here, but LateUpdate shows them again on the same frame
                // while the tool is still held; mainly the sounds and the FireWaterSystem flag
                // change.
                hochdruckreiniger.active = false;
                hochdruckreiniger_arm.active = false;
                hochdruckreinigerSound[0].Stop();
                hochdruckreinigerSound[1].Stop();
                hochdruckreinigerMode = REINIGER_START;
		        fireWaterSystem.hochdruckreinigerActive = false;
            }
            
        }
        else if (hochdruckreinigerMode != REINIGER_START)
        {    
            // When the tool is no longer held after use, sounds and the spray flag are stopped.
            hochdruckreiniger.active = false;
            hochdruckreiniger_arm.active = false;
            hochdruckreinigerSound[0].Stop();
            hochdruckreinigerSound[1].Stop();
            fireWaterSystem.hochdruckreinigerActive = false;
            
        }
    }


	/// <summary>
	/// Keeps FireWaterSystem.feuerloescherActive and the spray sound in step with the mouse button
	/// while the feuerloescher is held and not empty.
	/// </summary>
	void feuerloescherControl ()
	{

		// The empty check comes first, so pressing with a fill level of zero or less never starts
		// spraying.
		if (GameGlobals.feuerloescherFuellstandHolding <= 0.0f && GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.FEUERLOESCHER)
		{
			feuerloescherMode = 0;
			fireWaterSystem.feuerloescherActive = false;
			feuerloescherSound.Stop();
		}
		else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.FEUERLOESCHER)
		{
			// Mode 0 to 1 on press, back to 0 on release; the fill level itself is not changed
			// here.
			if (feuerloescherMode == 0)
			{
				if (Input.GetMouseButton(0))
				{
					feuerloescherMode = 1;
					feuerloescher.active = true;
					feuerloescherSound.Play();
					fireWaterSystem.feuerloescherActive=true;
				}
			}
			else
			{
				if (!Input.GetMouseButton(0))
				{
					feuerloescherMode = 0;
					feuerloescherSound.Stop();
					fireWaterSystem.feuerloescherActive=false;
				}
			}
		}
		else
		{
			// Once the extinguisher has been put away, this resets its state and hides its models
			// a single time.
			if (feuerloescherMode != 0)
			{
				feuerloescherMode = 0;
				fireWaterSystem.feuerloescherActive=false;
				feuerloescherSound.Stop();
				feuerloescher.active = false;
				feuerloescher_arm_links.active = false;
				feuerloescher_arm_rechts.active = false;
			}
		}
	}


	void holstrahlrohrControl ()
	{
		// Holding the button sets mode 1, which LateUpdate uses to show the "an" models instead of
		// the "aus" ones.
		if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.HOLSTRAHLROHR)
		{
			if (holstrahlrohrMode == 0)
			{
				if (Input.GetMouseButton(0))
				{
					holstrahlrohrMode = 1;
					holstrahlrohr_an.active = true;
				    // The sound plays for vehicle index 8 without any check, and otherwise only if
				    // that vehicle's wasserfuellstand entry is above zero.
				    if (GameGlobals.hohlstrahlrohrVehicle == 8)
				    {
				        holstrahlrohrSound.Play();
				    }
                	else if (GameGlobals.wasserfuellstand[GameGlobals.hohlstrahlrohrVehicle] > 0)
                	{
						holstrahlrohrSound.Play();
                	}
					// The active flag is set whether or not the sound started.
					fireWaterSystem.hohlstrahlrohrActive=true;
				}
			}
			else
			{
				if (!Input.GetMouseButton(0))
				{
					holstrahlrohrMode = 0;
					holstrahlrohrSound.Stop();
					fireWaterSystem.hohlstrahlrohrActive=false;
				}
			}
		}
		else
		{
			// After the tool is put away, all six an/aus parts are hidden and the flag is cleared
			// once.
			if (holstrahlrohrMode != 0)
			{
				holstrahlrohrMode = 0;
				fireWaterSystem.hohlstrahlrohrActive=false;
				holstrahlrohrSound.Stop();
				holstrahlrohr_an.active = false;
				holstrahlrohr_an_arm_rechts.active = false;
				holstrahlrohr_an_griff.active = false;
				holstrahlrohr_aus.active = false;
				holstrahlrohr_aus_arm_rechts.active = false;
				holstrahlrohr_aus_griff.active = false;
			}
		}
	}
	
	
    /// <summary>
    /// Repairs the player's vehicle lights with the werkzeug. The repair lasts as long as
    /// werkzeugSound plays, and the player can't move or look around meanwhile.
    /// </summary>
    void werkzeugControl ()
    {
        // Cleared every frame and set again only while a repair runs, so LateUpdate and other
        // readers see true only during the repair.
        GameGlobals.fahrzeugRepairActive = false;
        
        if (werkzeugMode == REINIGER_START)
        {
            if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.WERKZEUG)
            {
                // The player has to be within 1.5 units of the point stored in
                // GameGlobals.spielerfahrzeugMotorhaube.
                if (Vector3.Distance(player.transform.position, GameGlobals.spielerfahrzeugMotorhaube) < 1.5f)
                {
                    if (Input.GetKeyDown(KeyCode.F) && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey)
                    {
                        // Once started, the sound's length sets how long the repair takes, because
                        // RUN ends when it stops.
                        werkzeugSound.Play();

                        // Progress-Bar anzeigen ...
						hudDisplay.showProgressBar = true;
                        hudDisplay.progressValue = 0.0f;
						
						// ... und Fahrzeugreparatur starten
                        GameGlobals.fahrzeugRepairActive = true;
						
						// Spieler paralysieren
						player.GetComponent<FPSInputController>().enabled = false;
						// All four input components are disabled together and re-enabled together
						// when the repair ends.
						player.GetComponent<CharacterMotor>().enabled = false;
						player.GetComponent<MouseLook>().enabled = false;
						playerCam.GetComponent<MouseLook>().enabled = false;
						
						// Referenz auf Beleuchtung holen (spaeter zur Ueberpruefung)
						fahrzeugbeleuchtung = GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].GetComponent<FahrzeugBeleuchtung>();
						
                        // The lighting component stored above is read when the repair ends to
                        // score it.
                        werkzeugMode = REINIGER_RUN;
                    }
                }
            }
        }
        else if (werkzeugMode == REINIGER_RUN)
        {
            // Kept true through every RUN frame, since the start of the method cleared it.
            GameGlobals.fahrzeugRepairActive = true;
            
            // When the sound is no longer playing, the repair is finished.
            if (!werkzeugSound.isPlaying)
            {
                // Movement and look are given back before scoring.
                GameGlobals.fahrzeugRepairActive = false;
				
				// Spieler freigeben
				player.GetComponent<FPSInputController>().enabled = true;
				player.GetComponent<CharacterMotor>().enabled = true;
				player.GetComponent<MouseLook>().enabled = true;
				playerCam.GetComponent<MouseLook>().enabled = true;
				
                // Ende
                werkzeugMode = REINIGER_START;
				// Closes the progress bar that RUN kept open.
				hudDisplay.showProgressBar = false;
                
                // Ueberpruefung auf Instandsetzungserfolg
                if (   fahrzeugbeleuchtung.ausfallBlaulicht == false
                    && fahrzeugbeleuchtung.ausfallBlinkerLinks == false
                    && fahrzeugbeleuchtung.ausfallBlinkerRechts == false
                    && fahrzeugbeleuchtung.ausfallBremslicht == false
                    && fahrzeugbeleuchtung.ausfallMartinshorn == false
                    && fahrzeugbeleuchtung.ausfallRueckfahrscheinwerfer == false)
                {
                    // Instandsetzung versucht, obwohl nix fehlerhaft war!
                    GameGlobals.unnoetigeInstandsetzung = true;
                }
                else
                {
                    // Gut instandgesetzt!
                    // Dauerhaft reparieren aber nur, wenn KEINE fehlalarme und KEINE erfolgreichen Einsaetze stattfanden!
                    fahrzeugbeleuchtung.ausfallBlaulicht = false;
                    // Any one failure flag counts as a real repair, and then all six flags are
                    // cleared.
                    fahrzeugbeleuchtung.ausfallBlinkerLinks = false;
                    fahrzeugbeleuchtung.ausfallBlinkerRechts = false;
                    fahrzeugbeleuchtung.ausfallBremslicht = false;
                    fahrzeugbeleuchtung.ausfallMartinshorn = false;
                    fahrzeugbeleuchtung.ausfallRueckfahrscheinwerfer = false;
                    
                    // Example: fehlalarme 1 and erfolgreicheEinsaetze 2 records 3 missions run
                    // with faulty lights; with both at 0 the repair counts as correct.
                    if (GameGlobals.fehlalarme == 0 && GameGlobals.erfolgreicheEinsaetze == 0)
                    {
                        // Auswertung
                        GameGlobals.richtigeInstandsetzung = true;
                    }
                    else
                    {
                        // Auswertung
                        GameGlobals.einsaetzeMitFehlerhafterBeleuchtung = GameGlobals.fehlalarme + GameGlobals.erfolgreicheEinsaetze;
                    }
                }
            }
            else
            {
				hudDisplay.showProgressBar = true;
				// At 0.07 per second the bar would reach 1 after about 14.3 s; it stops at 1.0 if
				// the sound lasts longer.
				hudDisplay.progressValue += Time.deltaTime * 0.07f;
                if (hudDisplay.progressValue >= 1.0f)
                {
                    hudDisplay.progressValue = 1.0f;
                }
            }
        }
    }


    /// <summary>
    /// Places one cone per click while the absperrhut is held; the held object becomes NICHTS right
    /// away, so a second cone needs another pick-up.
    /// </summary>
    void absperrhutControl ()
    {
        if (GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.ABSPERRHUT)
        {
            return;
        }
        
        // Absperrhut setzen
        if (Input.GetMouseButton(0) && GameGlobals.countAbsperrhuete < 10)
        {
           
			// Neue Position entspricht gleicher Height wie Spieler, aber um 1,0f vor dem Spieler.
			// Letzteres soll vor allem so sein, damit der Spieler das Ding nicht weg schiesst.
            Vector3 absperrhutPos = player.transform.position + player.transform.forward * 1.0f;
            
			// Absperrhut clonen
            GameObject absperrhut_inst = (GameObject)Instantiate(objAbsperrhut);
            // Clones go under the same parent as the template.
            absperrhut_inst.transform.parent = geraetschaften.transform;
            // Height is forced to 0, so the cone stands at world ground level whatever the
            // player's height.
            absperrhut_inst.transform.position = new Vector3(absperrhutPos.x, 0.0f, absperrhutPos.z);
            absperrhut_inst.transform.localEulerAngles = Vector3.zero;
			absperrhut_inst.active = true;
            // Stored at the old count and then counted up: with 3 placed it fills slot 3 and the
            // count becomes 4. The "< 10" check caps placement at ten.
            GameGlobals.absperrhuetePlaced[GameGlobals.countAbsperrhuete] = absperrhut_inst;
            GameGlobals.countAbsperrhuete++;
                  
            // Player-Objekt loeschen
            GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
        }
    }


    /// <summary>
    /// Paints bindemittel onto GameGlobals.oelfleck while the button is held, but only in the
    /// Verteilen state and while oil painting is enabled.
    /// </summary>
    void bindemittelControl()
    {
        if (GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.BINDEMITTEL)
        {
            return;
        }
        
        // "Sprint vorbei"-Feature
        {
            // When painting is switched off, the mode falls back to START, so LateUpdate shows the
            // "aus" models.
            if (!GameGlobals.oelfleckPaintActive)
            {
                bindemittelMode = REINIGER_START;
                return;
            }
        }

        // Ausstossen
        if (bindemittelMode == REINIGER_START)
        {
            if (Input.GetMouseButton(0))
            {
                bindemittelMode = REINIGER_RUN;
            }
        }
        else if (bindemittelMode == REINIGER_RUN)
        {
            if (Input.GetMouseButton(0))
            {
                // In other oil-patch states, holding the button only keeps the "an" models
                // showing.
                if (GameGlobals.oelfleck.state == Oelfleck.State.Verteilen)
                {
                    Vector3 heading = player.transform.forward;
                    // The paint point is 0.2 units ahead of the player, facing the player's
                    // forward and right axes.
                    Vector3 pos = player.transform.position + 0.2f * heading;
                    GameGlobals.oelfleck.Paint(pos, heading, player.transform.right);
                }
            }
            else
            {
                bindemittelMode = REINIGER_START;
            }
        }
    }


    /// <summary>
    /// Same painting as bindemittelControl, but it acts in the Aufkehren state and has no check on
    /// oelfleckPaintActive.
    /// </summary>
    void besenControl()
    {
        if (GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.BESEN)
        {
            return;
        }

        // Ausstossen
        if (besenMode == REINIGER_START)
        {
            if (Input.GetMouseButton(0))
            {
                besenMode = REINIGER_RUN;
            }
        }
        else if (besenMode == REINIGER_RUN)
        {
            if (Input.GetMouseButton(0))
            {
                if (GameGlobals.oelfleck.state == Oelfleck.State.Aufkehren)
                {
                    Vector3 heading = player.transform.forward;
                    Vector3 pos = player.transform.position + 0.2f * heading;
                    GameGlobals.oelfleck.Paint(pos, heading, player.transform.right);
                }
            }
            else
            {
                besenMode = REINIGER_START;
            }
        }
    }


    /// <summary>
    /// Sets the click volume and the needle angle from GameGlobals.radioactiveLevel while the
    /// geigerzaehler is held, and stops the sound otherwise.
    /// </summary>
    void geigerzaehlerControl()
    {
        if (GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.GEIGERZAEHLER)
        {
            if (geigerzaehlerSoundBaseNoise.isPlaying)
            {
                geigerzaehlerSoundBaseNoise.Stop();
            }

            return;
        }

        // Example: level 0 gives 0.125 times sfx_volume, and any level of 0.875 or more gives full
        // sfx_volume.
        geigerzaehlerSoundBaseNoise.volume = GameGlobals.sfx_volume * Mathf.Clamp01(GameGlobals.radioactiveLevel + 0.125f);

        if (!geigerzaehlerSoundBaseNoise.isPlaying)
        {
            geigerzaehlerSoundBaseNoise.Play();
        }
        

        // Counts down in real frame time, so the noise changes about every 0.1 s no matter the
        // frame rate.
        geigerzaehlerDelay -= Time.deltaTime;
        if (geigerzaehlerDelay <= 0.0f)
        {
            geigerzaehlerDelay = 0.1f;
            geigerzaehlerRandNoise = UnityEngine.Random.Range(0f, 5f);
        }

        // Example: level 0.5 with noise 2 gives 57 degrees, which LateUpdate turns into a needle y
        // angle of 1.
        geigerzaehlerAngle = GameGlobals.radioactiveLevel * 110.0f + geigerzaehlerRandNoise;
    }

    
    void LateUpdate ()
    {
        // Pick-up runs first, so every control and visibility block below uses this frame's held
        // object.
        takeReleaseObjects();
        hochdruckreinigerControl();
        werkzeugControl();
        feuerloescherControl();
        holstrahlrohrControl();
        geigerzaehlerControl();
        besenControl();
        bindemittelControl();
        absperrhutControl(); // Neue Positionierung VOR jedem Absperrhut-Objekt-Aufruf
        
        // Hochdruckreiniger
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.HOCHDRUCKREINIGER)
        {
            // Shown whenever the tool is held, which undoes the hiding done by mode 3 earlier in
            // the same frame.
            hochdruckreiniger.active = true;
            hochdruckreiniger_arm.active = true;
        }
        else
        {
            hochdruckreiniger.active = false;
            hochdruckreiniger_arm.active = false;
        }

		// Holstrahlrohr
		if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.HOLSTRAHLROHR)
		{
			// holstrahlrohrMode decides between the "aus" and "an" model sets, so exactly one set
			// shows while the tool is held.
			if (holstrahlrohrMode == 0)
			{
				holstrahlrohr_an.active = false;
				holstrahlrohr_an_griff.active = false;
				holstrahlrohr_an_arm_rechts.active = false;
				holstrahlrohr_aus.active = true;
				holstrahlrohr_aus_griff.active = true;
				holstrahlrohr_aus_arm_rechts.active = true;
			}
			else
			{
				holstrahlrohr_an.active = true;
				holstrahlrohr_an_griff.active = true;
				holstrahlrohr_an_arm_rechts.active = true;
				holstrahlrohr_aus.active = false;
				holstrahlrohr_aus_griff.active = false;
				holstrahlrohr_aus_arm_rechts.active = false;
			}
		}
		else
		{
			holstrahlrohr_an.active = false;
			holstrahlrohr_an_griff.active = false;
			holstrahlrohr_an_arm_rechts.active = false;
			holstrahlrohr_aus.active = false;
			holstrahlrohr_aus_griff.active = false;
			holstrahlrohr_aus_arm_rechts.active = false;			
		}
		
		// Feuerloescher
		if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.FEUERLOESCHER)
		{
			// The extinguisher models show while the tool is held even when it is empty; only
			// spraying depends on the fill level.
			feuerloescher.active = true;
			feuerloescher_arm_links.active = true;
			feuerloescher_arm_rechts.active = true;
		}
		else
		{
			feuerloescher.active = false;
			feuerloescher_arm_links.active = false;
			feuerloescher_arm_rechts.active = false;
		}


		
        // Werkzeug
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.WERKZEUG)
        {
    		// The wrench is hidden while a repair runs, even though the player still holds it.
    		if (!GameGlobals.fahrzeugRepairActive)
    			werkzeugRenderer.enabled = true;
    		else
    			werkzeugRenderer.enabled = false;
        }
        else
        {
    		werkzeugRenderer.enabled = false;
        }

        // Person bergen
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.PERSON)
        {
            // Shown only while carrying a person, the state that putObjectsBack refuses to clear.
            personBergen.active = true;
            personBergenArm.active = true;
        }
        else
        {
            personBergen.active = false;
            personBergenArm.active = false;
        }

        // Absperrhut
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ABSPERRHUT)
        {
            absperrhut.active = true;
            absperrhutArmLinks.active = true;
            absperrhutArmRechts.active = true;
        }
        else
        {
            absperrhut.active = false;
            absperrhutArmLinks.active = false;
            absperrhutArmRechts.active = false;
        }

        // BESEN
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BESEN)
        {
            // START shows the resting broom, and any other mode shows the sweeping one.
            if (besenMode == REINIGER_START)
            {
                besenAn.active = false;
                besenAnArm.active = false;
                besenAus.active = true;
                besenAusArm.active = true;
            }
            else
            {
                besenAn.active = true;
                besenAnArm.active = true;
                besenAus.active = false;
                besenAusArm.active = false;
            }
        }
        else
        {
            besenAn.active = false;
            besenAnArm.active = false;
            besenAus.active = false;
            besenAusArm.active = false;
        }

        // BINDEMITTEL
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BINDEMITTEL)
        {
            // START shows the "aus" set, and any other mode shows the "an" set.
            if (bindemittelMode == REINIGER_START)
            {
                bindemittelAn.active = false;
                bindemittelAnArmLinks.active = false;
                bindemittelAnArmRechts.active = false;
                bindemittelAus.active = true;
                bindemittelAusArmLinks.active = true;
                bindemittelAusArmRechts.active = true;
            }
            else
            {
                bindemittelAn.active = true;
                bindemittelAnArmLinks.active = true;
                bindemittelAnArmRechts.active = true;
                bindemittelAus.active = false;
                bindemittelAusArmLinks.active = false;
                bindemittelAusArmRechts.active = false;
            }
        }
        else
        {
            bindemittelAn.active = false;
            bindemittelAnArmLinks.active = false;
            bindemittelAnArmRechts.active = false;
            bindemittelAus.active = false;
            bindemittelAusArmLinks.active = false;
            bindemittelAusArmRechts.active = false;
        }

        // BLEIBEHAELTER
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BLEIBEHAELTER)
        {
            bleibehaelter.active = true;
            bleibehaelterArmLinks.active = true;
            bleibehaelterArmRechts.active = true;
        }
        else
        {
            bleibehaelter.active = false;
            bleibehaelterArmLinks.active = false;
            bleibehaelterArmRechts.active = false;
        }

        // GEIGERZAEHLER
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.GEIGERZAEHLER)
        {
            geigerzaehler.active = true;
            geigerzaehlerArm.active = true;
            geigerzaehlerGlass.active = true;
            geigerzaehlerZeiger.active = true;
            // The needle turns about its local y axis from a base of -56 degrees plus the angle
            // worked out in geigerzaehlerControl.
            geigerzaehlerZeiger.transform.localEulerAngles = new Vector3(0.0f, -56.0f + geigerzaehlerAngle, 0.0f);
        }
        else
        {
            geigerzaehler.active = false;
            geigerzaehlerArm.active = false;
            geigerzaehlerGlass.active = false;
            geigerzaehlerZeiger.active = false;
        }

        // PUMPE
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.PUMPE)
        {
            pumpe.active = true;
            pumpeArm.active = true;
        }
        else
        {
            pumpe.active = false;
            pumpeArm.active = false;
        }

        // ATEMLUFTFLASCHE
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE)
        {
            atemluftflasche.active = true;
            atemluftflascheArmLinks.active = true;
            atemluftflascheArmRechts.active = true;
        }
        else
        {
            atemluftflasche.active = false;
            atemluftflascheArmLinks.active = false;
            atemluftflascheArmRechts.active = false;
        }

        // DRUCKLUEFTER
        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.DRUCKLUEFTER)
        {
            druckluefter.active = true;
            druckluefterLuefterblatt.active = true;
            druckluefterArmLinks.active = true;
            druckluefterArmRechts.active = true;
        }
        else
        {
            druckluefter.active = false;
            druckluefterLuefterblatt.active = false;
            druckluefterArmLinks.active = false;
            druckluefterArmRechts.active = false;
        }

        // WASSERSTANDSANZEIGE (nur aktiv, wenn man Schalter bedient, bei Feuerloescher/Holstrahlrohr)
        if (    (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN ||
                GameGlobals.player_mode == GameGlobals.PLAYER_MODE.AUF_LEITER ||
                GameGlobals.player_mode == GameGlobals.PLAYER_MODE.IM_KORB
               )
            && GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.FEUERLOESCHER
            && GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.HOLSTRAHLROHR)
        {
            // This block only ever hides the gauge; in any other player mode it keeps whatever
            // value was last set.
            hudDisplay.wasserstandanzeigeActive = false;
        }
        
        //ABC-Schutz wenn bei Feuerwehrmann im Fahrzeug, dann Textur anpassen
        if (GameGlobals.abcschutz == false)
        {
        	// The arm texture is chosen every frame, so it follows abcschutz right after the flag
        	// changes.
        	materialHudArme.mainTexture = textureArmNormal;
        }
        else
        {
        	materialHudArme.mainTexture = textureArmABCSchutz;
        }
    }
}
