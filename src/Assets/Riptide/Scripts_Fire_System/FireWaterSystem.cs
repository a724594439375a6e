/*
 * Simulates a fire scenario with pooled billboard planes. The createFire methods pick a fire
 * object from preset positions, put it in slot 0 of burningObjectsList and mark candidate objects
 * for scanning. Each Update copies emitter state from the vehicle controllers and spawns water
 * planes for every active emitter while its water supply lasts. It then checks whether any listed
 * object still burns, and moves, fades and destroys every pooled plane in fireSystemDrawParticles.
 * All pools are parallel arrays indexed by slot and allocated in Awake, so Awake must run before
 * any other method.
 */
using UnityEngine;

public class FireWaterSystem : MonoBehaviour
{	
	/// <summary>
	/// Read from MainGame in Awake; only when it is true does Update act on the killFire flag.
	/// </summary>
	bool                       cheatversion;
	/// <summary>
	/// Checked in Update only when cheatversion is true; it is reset to false after
	/// FireSystemDeleteFire, so one request deletes the fire once.
	/// </summary>
	public bool                killFire;
	/// <summary>
	/// Slot array of the objects taking part in the current fire; null marks an empty slot. Every
	/// createFire variant clears it and puts the ignited object in slot 0. Awake allocates 64
	/// slots, while loops run only up to the current MAX_BURNABLE_OBJECTS.
	/// </summary>
	public GameObject[]        burningObjectsList;
	/// <summary>
	/// Filled by calculateDistanceTable with the distance between the fire centres of two list
	/// entries; [x,y] and [y,x] always hold the same value.
	/// </summary>
	public float[,]            burningObjectsDistanceTable;
	public Material            indoorSmokeMaterial;
	/// <summary>
	/// Copy of GameGlobals.fireActive, written as the last step of every Update.
	/// </summary>
	public bool                FIREACTIVE;
	public float[]			   testoutput;
	public int                 fireObjectsInScene;
	/// <summary>
	/// createFire indexes this array with (int)FireObject.FIRETYP, so entry order must match the
	/// enum order. Each entry needs a FirePreset whose firePosition array lists the candidate
	/// transforms.
	/// </summary>
	public GameObject[]        firePresets;
	private FireObject.FIRETYP firetyp;
	/// <summary>
	/// Spawn point for hochdruckreiniger water: its position is the start point and its local
	/// forward axis the base direction. Start reparents it to the camera.
	/// </summary>
	public GameObject          hochdruckreinigerDuese;
	public bool                hochdruckreinigerActive;
	public float               hochdruckreinigerDistance;
	/// <summary>
	/// This field and the other vehicle emitter fields below are copied from the vehicle
	/// controllers by getWerferStati at the start of every Update; the Angle values become extra
	/// spread in createWaterWerfer.
	/// </summary>
	private GameObject         tlfF05FrontwerferDuese;
	private float              tlfF05FrontwerferAngle;
	private bool               tlfF05FrontwerferActive;
	private GameObject         tlfF06DachwerferDuese;
	private bool               tlfF06DachwerferActive;
	private GameObject         pantherF10monitorDuese;
	private float              pantherF10monitorAngle;
	private bool               pantherF10monitorActive;
	private GameObject         pantherF10DachwerferDuese;
	private bool               pantherF10DachwerferActive;
	private GameObject         pantherF11monitorDuese;
	private float              pantherF11monitorAngle;
	private bool               pantherF11monitorActive;
	private GameObject         pantherF11nadelDuese;
	private bool               pantherF11nadelActive;
	private GameObject         pantherF11werfergrossDuese;
	private bool               pantherF11werfergrossActive;
	private GameObject         pantherF11werferkleinDuese;
	private bool               pantherF11werferkleinActive;
	/// <summary>
	/// Reparented to the main camera in Start, like feuerloescherDuese and hochdruckreinigerDuese.
	/// </summary>
	public GameObject          hohlstrahlrohrDuese;
	public bool                hohlstrahlrohrActive;
	public GameObject          feuerloescherDuese;
	public bool                feuerloescherActive;

	// kind of constants
	private GameObject       fireplane_01;
	private GameObject       fireplane_02;
	private GameObject       fireplane_03; 
	private GameObject       fireplane_04;
	/// <summary>
	/// These planes are child objects found in Awake and switched off there; the create methods
	/// copy them with Instantiate instead of using them directly.
	/// </summary>
	private GameObject       funkenplane;
	private GameObject       smokeplane;
	private GameObject       indoorSmokePlane;
	private GameObject       waterplane;
	private GameObject       watersmokeplane;
	private GameObject       watergroundplane;
	/// <summary>
	/// Found and switched off in Awake; nothing else in this class touches it.
	/// </summary>
	private GameObject       fireLight;
	private GameObject       sfxFireBig;
	private GameObject       sfxFireSmall;
	private GameObject       sfxExplosion;
	/// <summary>
	/// Target for every LookAt, so each plane faces the camera; the handheld emitters are parented
	/// to it in Start.
	/// </summary>
	private GameObject       mainCamera;

	// Transformation settings
	public Transform FireScenePosition;

	//System settings	
	private VisSky                         visSky;
	/// <summary>
	/// Set in Update to the VisSky wind component divided by 30, then multiplied by deltaTime in
	/// fireSystemDrawParticles to get the drift per frame.
	/// </summary>
	private float                          windXspeed               = 0.0f;
	private float                          windZspeed               = 0.0f;
	/// <summary>
	/// Taken from the watergroundplane template's material in Start; the draw loop replaces only
	/// its alpha per ground plane.
	/// </summary>
	private Color                          WaterGroundBaseColor;	
	/// <summary>
	/// This and the next four counters are reset to zero and recounted on every
	/// fireSystemDrawParticles pass, so they hold the number of occupied slots in the last frame.
	/// </summary>
	public  int                            activeWaterplanes        = 0;
	private int                            activeRauchplanes        = 0;
	private int                            activeWasserdampfplanes  = 0;
	private int                            activeFunken             = 0;
	private int                            activeWatergroundplanes  = 0;
	private GameObject                     Player;
	/// <summary>
	/// Cycles 0 to 7 once per Update and is the start offset for sampling indoor smoke planes in
	/// calculatePlayerSmokeCollision.
	/// </summary>
	private int                            collisionDetectionDelay;
	private bool                           indoorSmokeActivated = false;
	private VehicleControllerTlfDachwerfer vehicleControllerTLFDachwerfer;
	private VehicleControllerTlfFrontwerfer vehicleControllerTLFFrontwerfer;
	private VehicleControllerPanther7      vehicleControllerPantherF10;
	private VehicleControllerPanther       vehicleControllerPantherF11;
	/// <summary>
	/// Set to 5 by each create method. Update decrements it and runs the extinguished check only
	/// once it drops below zero, which first happens on the sixth Update after ignition.
	/// </summary>
	private int                            fireStartDelayFrames  = 0;
	/// <summary>
	/// Ratio of summed average to summed maximum temperature, halved, computed in Update and used
	/// as the alpha of indoorSmokeMaterial.
	/// </summary>
	private float                          indoorSmokeHeat;

	//MAX_ Constants
	 public  int MAX_BURNABLE_OBJECTS = 64;
	/// <summary>
	/// Each MAX value sets the length of its pool's parallel arrays; when every slot is occupied,
	/// the matching create method returns without spawning anything.
	/// </summary>
	private int MAX_SMOKE_PLANES = 512;
	private int MAX_WATERSMOKE_PLANES = 256;
	private int MAX_WATERGROUND_PLANES = 512;
	public int MAX_WATER_PLANES = 1024;
	private int MAX_FUNKEN = 256;
	private int MAX_INDOOR_SMOKE_PLANES = 400;
		
	//Arrays
	private  bool[]       smokeActive;
	private  Vector3[]    smokePos;
	private  float[]      smokeSize;
	private  Vector3[]    smokeSpeed;
	private  GameObject[] smokeObject;
	private  float[]      smokeLifetime;
	private  Renderer[]   smokeRenderer;

	/// <summary>
	/// Filled from index 0 by createIndoorSmoke and cleared by FireSystemDeleteFire.
	/// </summary>
	private  bool[]       indoorSmokeActive;
	private  GameObject[] indoorSmokeObject;
	private  float[]      indoorSmokeRotation;
	private  float[]      indoorSmokeRotSpeed;
   
	private  bool[]       funkenActive;
	private  Vector3[]    funkenPos;
	private  Vector3[]    funkenSpeed;
	private  GameObject[] funkenObject;
	private  float[]      funkenLifetime;
   
	private  bool[]       watersmokeActive;
	private  Vector3[]    watersmokePos;
	private  float[]      watersmokeSize;
	private  Vector3[]    watersmokeSpeed;
	private  GameObject[] watersmokeObject;
	private  float[]      watersmokeLifetime;
	private  Renderer[]   watersmokeRenderer;
   
	private  bool[]       watergroundActive;
	private  Vector3[]    watergroundPos;
	private  float[]      watergroundSize;
	private  float[]      watergroundYRot;
	private  GameObject[] watergroundObject;
	private  float[]      watergroundEnergy;
	private  Renderer[]   watergroundRenderer;
	
	/// <summary>
	/// Water pool; energy is the remaining life, alpha the current tint alpha, and
	/// waterAlphaDecrease the alpha lost per second.
	/// </summary>
	public bool[]       waterActive;
	public Vector3[]    waterPos;
	public Vector3[]    waterSize;
	public Vector3[]    waterSizeGrow;
	public Vector3[]    waterSpeed;
	public Vector3[]    waterGravity;
	public GameObject[] waterObject;
	public float[]      waterEnergy;
	public float[]      waterAlpha;
	public Renderer[]   waterRenderer;
	public float[]	    waterAlphaDecrease;

	//Kollisionsdetektion Wasser
	public int frameDelayWaterCheck = 0;

	/// <summary>
	/// Scratch buffer of 2000 entries that collects the candidates found by
	/// createFireInRangeOfTransform.
	/// </summary>
	Transform[] objList;

	//Settings f√ºr einzelne Duesen
	
	//Feuerloescher
	public Vector3 feuerloescherWaterGravity       = new Vector3(0.0f,-0.2f,0.0f);
	public int     feuerloescherWaterBirthrate     = 8;
	public float   feuerloescherWaterDirRandMin    = -0.2f;
	public float   feuerloescherWaterDirRandMax    = 0.2f;
	public float   feuerloescherWaterSpeedMin      = 1.0f;
	public float   feuerloescherWaterSpeedMax      = 3.0f;
	public float   feuerloescherWaterEnergyMin     = 2.5f;
	public float   feuerloescherWaterEnergyMax     = 4.5f;
	public float   feuerloescherWaterSize          = 0.07f;
	public float   feuerloescherWaterSizeGrow      = 0.3f;
	public float   feuerloescherWaterAlphaMin      = 0.05f;
	public float   feuerloescherWaterAlphaMax      = 0.12f;
	public float   feuerloescherWaterAlphaDecrease = 1.1f;

	//Hochdruckreiniger
	public Vector3 hochdruckreinigerWaterGravity       = new Vector3(0.0f,-0.5f,0.0f);
	public int     hochdruckreinigerWaterBirthrate     = 8;
	public float   hochdruckreinigerWaterDirRandMin    =-0.05f;
	public float   hochdruckreinigerWaterDirRandMax    = 0.05f;
	public float   hochdruckreinigerWaterSpeedMin      = 7.0f;
	public float   hochdruckreinigerWaterSpeedMax      = 15.0f;
	public float   hochdruckreinigerWaterEnergyMin     = 2.5f;
	public float   hochdruckreinigerWaterEnergyMax     = 4.5f;
	public float   hochdruckreinigerWaterSize          = 0.07f; 
	public float   hochdruckreinigerWaterSizeGrow      = 0.55f;
	public float   hochdruckreinigerWaterAlphaMin      = 0.1f;
	public float   hochdruckreinigerWaterAlphaMax      = 0.2f;
	public float   hochdruckreinigerWaterAlphaDecrease = 1.1f;

	//Holstrahlrohr
	public Vector3 holstrahlrohrWaterGravity       = new Vector3(0.0f,-0.5f,0.0f);
	public int     holstrahlrohrWaterBirthrate     = 8;
	public float   holstrahlrohrWaterDirRandMin    =-0.05f;
	public float   holstrahlrohrWaterDirRandMax    = 0.05f;
	public float   holstrahlrohrWaterSpeedMin      = 7.0f;
	public float   holstrahlrohrWaterSpeedMax      = 15.0f;
	public float   holstrahlrohrWaterEnergyMin     = 2.5f;
	public float   holstrahlrohrWaterEnergyMax     = 4.5f;
	public float   holstrahlrohrWaterSize          = 0.07f; 
	public float   holstrahlrohrWaterSizeGrow      = 0.55f;
	public float   holstrahlrohrWaterAlphaMin      = 0.1f;
	public float   holstrahlrohrWaterAlphaMax      = 0.2f;
	public float   holstrahlrohrWaterAlphaDecrease = 1.1f;

	//Dach- und Frontwerfer f√ºr TLF und Panther
	public Vector3 dachfrontwerferWaterGravity       = new Vector3(0.0f,-0.5f,0.0f);
	public int     dachfrontwerferWaterBirthrate     = 8;
	public float   dachfrontwerferWaterDirRandMin    =-0.05f;
	public float   dachfrontwerferWaterDirRandMax    = 0.05f;
	public float   dachfrontwerferWaterSpeedMin      = 7.0f;
	public float   dachfrontwerferWaterSpeedMax      = 15.0f;
	public float   dachfrontwerferWaterEnergyMin     = 2.5f;
	public float   dachfrontwerferWaterEnergyMax     = 4.5f;
	public float   dachfrontwerferWaterSize          = 0.07f; 
	public float   dachfrontwerferWaterSizeGrow      = 0.55f;
	public float   dachfrontwerferWaterAlphaMin      = 0.1f;
	public float   dachfrontwerferWaterAlphaMax      = 0.2f;
	public float   dachfrontwerferWaterAlphaDecrease = 1.1f;




	/// <summary>
	/// Looks up scene objects by name, allocates every pool and hides the preset markers. Start
	/// depends on the arrays and templates set here.
	/// </summary>
	void Awake()
	{
		fireObjectsInScene = 0;
		// Requires an object named "Main" carrying MainGame; if the lookup fails, GetComponent is
		// called on null and throws.
		cheatversion = GameObject.Find("Main").GetComponent<MainGame>().cheat_version;

		//erstellen eines temporaeren arrays mit der maximalen groesse an moeglichen feuerobjekten
		burningObjectsList = new GameObject[MAX_BURNABLE_OBJECTS]; //hochbrennbare objekte
		for(int i=0; i<MAX_BURNABLE_OBJECTS; i++)
		{
			burningObjectsList[i] = null;
		}

		//array fuer Distanzen auf maximale groesse an moeglichen feuerobjekten setzen
		burningObjectsDistanceTable = new float[MAX_BURNABLE_OBJECTS,MAX_BURNABLE_OBJECTS];
		// Sized 64 × 64 = 4096 entries, one for each cell of the distance table.
		testoutput = new float[MAX_BURNABLE_OBJECTS*MAX_BURNABLE_OBJECTS];
		
		
		// The vehicle paths below must match the scene hierarchy exactly, and all four controllers
		// must exist because getWerferStati reads every one of them in every Update.
		Player                   = GameObject.Find("Player");
		vehicleControllerTLFFrontwerfer= GameObject.Find("Fahrzeuge_Spieler/Florian5_TLF_Frontwerfer").GetComponent<VehicleControllerTlfFrontwerfer>();
		vehicleControllerTLFDachwerfer = GameObject.Find("Fahrzeuge_Spieler/Florian6_TLF_Dachwerfer").GetComponent<VehicleControllerTlfDachwerfer>();
		vehicleControllerPantherF10    = GameObject.Find("Fahrzeuge_Spieler/Florian10_Panther")      .GetComponent<VehicleControllerPanther7>();
		vehicleControllerPantherF11    = GameObject.Find("Fahrzeuge_Spieler/Florian11_Panther")      .GetComponent<VehicleControllerPanther>();
		visSky                   = GameObject.Find("VisSky")                   .GetComponent<VisSky>();
		mainCamera               = GameObject.Find("MainCamera");
		
		// Transform.Find with a plain name looks only among the direct children of this object, so
		// the templates must sit right under it.
		funkenplane              = gameObject.transform.Find("funkenschlag").gameObject;
		smokeplane               = gameObject.transform.Find("smokeplane").gameObject;
		indoorSmokePlane         = gameObject.transform.Find("indoorsmokeplane").gameObject;
		waterplane               = gameObject.transform.Find("waterplane").gameObject;
		watersmokeplane          = gameObject.transform.Find("watersmokeplane").gameObject;
		watergroundplane         = gameObject.transform.Find("watergroundplane").gameObject;
				
		fireplane_01             = gameObject.transform.Find("fireplane_01").gameObject;
		fireplane_02             = gameObject.transform.Find("fireplane_02").gameObject;		
		fireplane_03             = gameObject.transform.Find("fireplane_03").gameObject;
		fireplane_04             = gameObject.transform.Find("fireplane_04").gameObject;

		fireLight 			     = gameObject.transform.Find("fireLight").gameObject;
		// Uses the legacy GameObject.active property to switch the objects off.
		fireLight.active         = false;		
		
		fireplane_01.active      = false;
		fireplane_02.active      = false;
		fireplane_03.active      = false;
		fireplane_04.active      = false;
		funkenplane.active       = false;
		smokeplane.active        = false;
		waterplane.active        = false;
		watersmokeplane.active   = false;
		watergroundplane.active  = false;
		hochdruckreinigerActive  = false;
		
		//temporaere arrays zum anlegen erstellen
		smokeActive     = new bool[MAX_SMOKE_PLANES];
		smokePos        = new Vector3[MAX_SMOKE_PLANES];
		smokeSize       = new float[MAX_SMOKE_PLANES];
		smokeSpeed      = new Vector3[MAX_SMOKE_PLANES];
		smokeObject     = new GameObject[MAX_SMOKE_PLANES];
		smokeLifetime   = new float[MAX_SMOKE_PLANES];
		smokeRenderer   = new Renderer[MAX_SMOKE_PLANES];
		
		watersmokeActive    = new bool[MAX_WATERSMOKE_PLANES];
		watersmokePos       = new Vector3[MAX_WATERSMOKE_PLANES];
		watersmokeSize      = new float[MAX_WATERSMOKE_PLANES];
		watersmokeSpeed     = new Vector3[MAX_WATERSMOKE_PLANES];
		watersmokeObject    = new GameObject[MAX_WATERSMOKE_PLANES];
		watersmokeLifetime  = new float[MAX_WATERSMOKE_PLANES];
		watersmokeRenderer  = new Renderer[MAX_WATERSMOKE_PLANES];
		
		watergroundActive   = new bool[MAX_WATERGROUND_PLANES];
		watergroundPos      = new Vector3[MAX_WATERGROUND_PLANES];
		watergroundSize     = new float[MAX_WATERGROUND_PLANES];
		watergroundYRot     = new float[MAX_WATERGROUND_PLANES];
		watergroundObject   = new GameObject[MAX_WATERGROUND_PLANES];
		watergroundEnergy   = new float[MAX_WATERGROUND_PLANES];
		watergroundRenderer = new Renderer[MAX_WATERGROUND_PLANES];
		
		waterActive      = new bool[MAX_WATER_PLANES];
		waterPos         = new Vector3[MAX_WATER_PLANES];
		waterSize        = new Vector3[MAX_WATER_PLANES];
		waterSizeGrow    = new Vector3[MAX_WATER_PLANES];
		waterSpeed       = new Vector3[MAX_WATER_PLANES];
		waterGravity     = new Vector3[MAX_WATER_PLANES];
		waterObject      = new GameObject[MAX_WATER_PLANES];
		waterEnergy      = new float[MAX_WATER_PLANES];
		waterAlpha       = new float[MAX_WATER_PLANES];
		waterRenderer    = new Renderer[MAX_WATER_PLANES];
		waterAlphaDecrease = new float[MAX_WATER_PLANES];
		
		funkenActive   = new bool[MAX_FUNKEN];
		funkenPos      = new Vector3[MAX_FUNKEN];
		funkenSpeed    = new Vector3[MAX_FUNKEN];
		funkenObject   = new GameObject[MAX_FUNKEN];
		funkenLifetime = new float[MAX_FUNKEN];
   
		indoorSmokeActive = new bool[MAX_INDOOR_SMOKE_PLANES];
		indoorSmokeObject = new GameObject[MAX_INDOOR_SMOKE_PLANES];
		indoorSmokeRotation = new float[MAX_INDOOR_SMOKE_PLANES];
		indoorSmokeRotSpeed = new float[MAX_INDOOR_SMOKE_PLANES];
		
		
		// FirePresets is a two-level hierarchy: each child groups positions, and each grandchild
		// is a fire position. Removing their MeshRenderer and MeshFilter makes the markers
		// invisible but keeps their transforms and other components.
		GameObject firePresetsParent = transform.Find("FirePresets").gameObject;
		
		//loeschen der noch vorhandenen Meshrendererkomponenten im firePresets-Ordner
		foreach (Transform postionObjects in firePresetsParent.transform)
		{
			foreach ( Transform potentialFireObject in postionObjects.transform)
			{	
				Destroy(potentialFireObject.gameObject.GetComponent<MeshRenderer>());
				Destroy(potentialFireObject.gameObject.GetComponent<MeshFilter>());
			}
		}
		
		collisionDetectionDelay = 0;
		indoorSmokeActivated = false;

		//TEMP ARRAY FOR THE BMA OBJECT CALLING FUNCTION
		objList = new Transform[2000];
	}

	// Use this for initialization
	void Start ()
	{	
		// Uses the legacy renderer shortcut; needs the template found in Awake.
		WaterGroundBaseColor = watergroundplane.renderer.material.color;

		for(int i=0; i<MAX_SMOKE_PLANES; i++)
		{			
			smokeActive[i]   = false;
			smokeObject[i]   = null;			
		}

		for(int i=0; i<MAX_WATERSMOKE_PLANES; i++)
		{			
			watersmokeActive[i]   = false; 
			watersmokeObject[i]   = null;			
		}
		
		for(int i=0; i<MAX_WATER_PLANES; i++)
		{	
			waterActive[i] = false;
			waterObject[i] = null;
		}
		
		for(int i=0; i<MAX_WATERGROUND_PLANES; i++)
		{	
			watergroundActive[i] = false;
			watergroundObject[i] = null;
		}
		
		for(int i=0; i<MAX_FUNKEN; i++)
		{			
			funkenActive[i] = false;
			funkenObject[i] = null;
		}
		
		//Wasserkollsionsabfragedelay frame-system
		frameDelayWaterCheck = 0;
		


		for(int i=0; i<MAX_INDOOR_SMOKE_PLANES; i++)
		{			
			indoorSmokeActive[i] = false;
			indoorSmokeObject[i]   = null;			
		}
		
		GameGlobals.fireActive = false;
		indoorSmokeActivated = false;


		//Patch f√ºr das MoveMent der Duesen in Dachwerfer und Frontwerfer
		
		feuerloescherDuese.transform.parent     = mainCamera.transform;
		// After reparenting, the emitter's former world position and rotation become its offset
		// from the camera, so it follows the view from then on. The same is done for the next two
		// emitters.
		feuerloescherDuese.transform.localPosition = feuerloescherDuese.transform.position;
		feuerloescherDuese.transform.localRotation = feuerloescherDuese.transform.rotation;
		
		hohlstrahlrohrDuese.transform.parent     = mainCamera.transform;	   
		hohlstrahlrohrDuese.transform.localPosition = hohlstrahlrohrDuese.transform.position;
		hohlstrahlrohrDuese.transform.localRotation = hohlstrahlrohrDuese.transform.rotation;	

		hochdruckreinigerDuese.transform.parent     = mainCamera.transform;
		hochdruckreinigerDuese.transform.localPosition = hochdruckreinigerDuese.transform.position;
		hochdruckreinigerDuese.transform.localRotation = hochdruckreinigerDuese.transform.rotation;	
	}

	/// <summary>
	/// Fills both triangles of the table with pairwise distances between fire centres. Example:
	/// centres at (0,0,0) and (3,4,0) give 5 in [0,1] and in [1,0]. The diagonal and any pair with
	/// an empty slot get 0. Every listed object needs a FireObject component.
	/// </summary>
	public void calculateDistanceTable()
	{		
		for(int y=0; y<MAX_BURNABLE_OBJECTS; y++)
		{
			for(int x=0; x<MAX_BURNABLE_OBJECTS; x++)
			{
				if(x != y && burningObjectsList[x] != null && burningObjectsList[y] != null)
				{					
					burningObjectsDistanceTable[x,y] = Vector3.Distance(burningObjectsList[x].GetComponent<FireObject>().fireCenterWorldPos, burningObjectsList[y].GetComponent<FireObject>().fireCenterWorldPos);
				}
				else
				{
					burningObjectsDistanceTable[x,y] = 0f;
				}
			}
		}
	}

	/// <summary>
	/// Stops the whole fire: flags each listed FireObject to kill itself, empties the list,
	/// destroys the indoor smoke copies and clears both fire flags.
	/// </summary>
	public void FireSystemDeleteFire()
	{
		for(int i=0; i<MAX_BURNABLE_OBJECTS; i++)
		{
			if(burningObjectsList[i] != null)
			{
				// Only the flag is set here; the FireObject acts on it itself, and the list slot
				// is freed at once.
				burningObjectsList[i].GetComponent<FireObject>().killFire = true;
				burningObjectsList[i] = null;
			}
		}

		for(int i=0; i<MAX_INDOOR_SMOKE_PLANES; i++)
		{			
			indoorSmokeActive[i] = false;
			if(indoorSmokeObject[i] != null)
			{
				// The array keeps the destroyed reference, but the cleared Active flag keeps the
				// draw loop and the collision check from touching it.
				Destroy(indoorSmokeObject[i]);
			}
		}
		
		GameGlobals.fireActive = false;
		indoorSmokeActivated   = false;
	}

	/// <summary>
	/// Only the three listed fire types get indoor smoke. Each type chooses a local box, a size
	/// range and a plane count, and the copies are parented to the fire object, so positions are
	/// relative to it.
	/// </summary>
	private void createIndoorSmoke(FireObject.FIRETYP fireTyp, Transform parentObj)
	{
		//ueberpruefen ob das Brandobjekt indoor Rauch erzeugt
		if(	fireTyp == FireObject.FIRETYP.KABINENBRAND_A320_01 ||
			fireTyp == FireObject.FIRETYP.HANGAR_GROSS_INSIDE  ||
			fireTyp == FireObject.FIRETYP.HANGAR_KLEIN_INSIDE)
		{
			float x_min;
			float x_max;
			
			float z_min;
			float z_max;
			
			float y_min;
			float y_max;
			
			float size_min;
			float size_max;
			
			int counts;
			
			// Bounds are local to parentObj. The largest count, 250, stays below the 400-slot
			// pool, and the last branch covers only KABINENBRAND_A320_01.
			if(fireTyp == FireObject.FIRETYP.HANGAR_GROSS_INSIDE)
			{
				x_min    = -31.0f;
				x_max    =  31.0f;
				z_min    = -27.0f;
				z_max    =  27.0f;
				y_min    =   1.3f;		
				y_max    =  15.0f;
				size_min =   6.0f;
				size_max =  12.0f;
				counts   = 250;
			}
			else if(fireTyp == FireObject.FIRETYP.HANGAR_KLEIN_INSIDE)
			{
				x_min    = -20.0f;
				x_max    =  20.0f;
				z_min    = -15.0f;
				z_max    =  15.0f;
				y_min    =   1.3f;		
				y_max    =   8.6f;
				size_min =   4.0f;
				size_max =   8.0f;
				counts   = 150;
			}
			else
			{
				x_min    = -1.5f;
				x_max    =  1.5f;
				z_min    = -7.5f;
				z_max    = 15.0f;
				y_min    =  4.3f;		
				y_max    =  6.5f;
				size_min =  2.0f;
				size_max =  6.0f;
				counts   = 50;
			}

			// Always fills slots from 0 up to counts, whatever those slots held before.
			for(int i=0; i<counts; i++)
			{
				indoorSmokeActive[i] = true;
				indoorSmokeRotation[i] = Random.Range(0.0f,360.0f);
				
				indoorSmokeObject[i] = (GameObject)Instantiate(indoorSmokePlane);
				indoorSmokeObject[i].transform.parent = parentObj;
				
				indoorSmokeObject[i].transform.localPosition = new Vector3(Random.Range(x_min,x_max), Random.Range(y_min,y_max), Random.Range(z_min,z_max));
				// Yaw is taken from the camera so the plane faces the view, and the random value
				// is used as roll; fireSystemDrawParticles keeps updating both.
				indoorSmokeObject[i].transform.localEulerAngles = new Vector3(0.0f,mainCamera.transform.localEulerAngles.y,indoorSmokeRotation[i]);
				float indoorSmokeSize = Random.Range(size_min, size_max);
				indoorSmokeObject[i].transform.localScale = new Vector3(indoorSmokeSize, indoorSmokeSize, indoorSmokeSize);

				// Roll speed in degrees per second, added to indoorSmokeRotation every frame.
				indoorSmokeRotSpeed[i] = Random.Range(-50.0f, 50.0f);
			}

			indoorSmokeActivated = true;
		}
	}

	/// <summary>
	/// First picks the burnable-object limit from the player vehicle, then sets scanNow on
	/// candidate fire positions.
	/// </summary>
	public void scanAllObjects()
	{			
		// Vehicles 0 and 6 give 16 slots, 3 and 8 give 32, and any other value gives 48; all stay
		// within the 64 slots allocated in Awake.
		if(GameGlobals.player_vehicle == 0 ||
		   GameGlobals.player_vehicle == 6)
		{
			MAX_BURNABLE_OBJECTS = 16;
		}
		else if(GameGlobals.player_vehicle == 3 ||
				GameGlobals.player_vehicle == 8)
		{
			MAX_BURNABLE_OBJECTS = 32;
		}
		else
		{
			MAX_BURNABLE_OBJECTS = 48;
		}

		//zuerst alle Objekte in der Szene heraussuchen, die in Frage kommen f√ºr Brandentstehung
		for(int i=0; i<firePresets.Length; i++)
		{
			for(int j=0; j<firePresets[i].GetComponent<FirePreset>().firePosition.Length; j++)
			{	
				if(firePresets[i].GetComponent<FirePreset>().firePosition[j]!= null)
				{
					GameObject testBox = firePresets[i].GetComponent<FirePreset>().firePosition[j].gameObject;

					// scanNow is set when any occupied slot holds an object other than this
					// position. After a create call only slot 0 is filled, so every position
					// except the ignited one is marked, some of them several times.
					for(int k=0; k<MAX_BURNABLE_OBJECTS; k++)
					{
						if(burningObjectsList[k] != null && burningObjectsList[k] != testBox)
						{
							testBox.GetComponent<FireObject>().scanNow = true;
						}
					}
				}
			}
		}
	}
		
	/// <summary>
	/// Ignites a random position from the preset that belongs to fireTyp, records it in GameGlobals
	/// and starts the frame delay.
	/// </summary>
	public void createFire(FireObject.FIRETYP fireTyp)
	{
		Debug.Log("fireTyp: " + fireTyp);
		int randomNumber         = 0;

		// The enum value is used as an index, so an enum value without a matching preset entry
		// would index past the end of firePresets.
		FirePreset fireObjectSettings = firePresets[(int)fireTyp].GetComponent<FirePreset>();
		int        firePositionsCount  = fireObjectSettings.firePosition.Length;

		if(firePositionsCount <= 0)
		{
			Debug.LogError("Kein Objekte in der Szene gefunden fÃ¼r diesen Feuertyp");
			return;
		}
		
		// The integer overload of Random.Range excludes the upper bound, so the index runs from 0
		// to firePositionsCount − 1.
		randomNumber = Random.Range(0,firePositionsCount);
		
		Transform selectedFireObject = fireObjectSettings.firePosition[randomNumber];
		GameGlobals.einsatzPositionInSzene = selectedFireObject.position;
	
		// The list is cleared before slot 0 is set, so only the new fire object remains listed.
		for(int i=0; i<MAX_BURNABLE_OBJECTS; i++)
		{
			burningObjectsList[i] = null;
		}
		
		burningObjectsList[0] = selectedFireObject.gameObject;		
		selectedFireObject.gameObject.GetComponent<FireObject>().burn   = true;
		selectedFireObject.gameObject.GetComponent<FireObject>().status = true;

		// Must run after slot 0 is filled, because scanAllObjects compares candidates against the
		// list.
		scanAllObjects();

		//zuweisung an globalen Gamgegglobal
		GameGlobals.fireObject = selectedFireObject.gameObject;
		
		//Indoorsmoke
		createIndoorSmoke(fireTyp, selectedFireObject);

		GameGlobals.fireActive = true;
		fireStartDelayFrames   = 5;

		FireScenePosition      = selectedFireObject;
	}
	
	/// <summary>
	/// Same ignition steps as createFire, but for a given transform, which must carry a FireObject.
	/// The mission position is overwritten only when setFireScenePosition is true.
	/// </summary>
	public void createFireAtTransform(Transform parent, bool setFireScenePosition)
	{
		for(int i=0; i<MAX_BURNABLE_OBJECTS; i++)
		{
			burningObjectsList[i] = null;
		}
		
		burningObjectsList[0] = parent.gameObject;		
		parent.gameObject.GetComponent<FireObject>().burn   = true;
		parent.gameObject.GetComponent<FireObject>().status = true;
		scanAllObjects();
		
		GameGlobals.fireActive = true;
		fireStartDelayFrames   = 5;
		
		// Uses the fire type stored on the object itself, since no type is passed in.
		createIndoorSmoke(parent.gameObject.GetComponent<FireObject>().fireTyp, parent);

		if (setFireScenePosition)
		{
			GameGlobals.einsatzPositionInSzene = parent.position;
		}
		FireScenePosition      = parent;
	}

	//ON BMA 2016 THE FIRE OBJECTS WILL BE ASSIGN FROM ALL OBJECTS IN RANGE TO THE BMA SCENE/OBJECT TYPE
	public bool createFireInRangeOfTransform(Vector3 sourcePosition, float range)
	{
		//debugging
		Debug.Log("bma sourcePosition: " + sourcePosition);

		//floats sind schneller als Vector3.distance
		range = range * range;
		
		//
		//DETECT POSSIBLE OBJECTS IN RANGE
		//
		Transform selectedFireObject = null;
		// Collects every fire position within range of sourcePosition from presets whose first
		// position is marked possibleBMAObject, then ignites one at random. The range is squared
		// on entry and compared with squared distances, so 50 becomes 2500. It returns false and
		// still sets the mission position when nothing qualifies.
		FirePreset fireObjectSettings;

		int        firePositionsCount  = 0;
		for(int i=0; i<firePresets.Length; i++)
		{
			fireObjectSettings = firePresets[i].GetComponent<FirePreset>();
			for(int j=0; j<fireObjectSettings.firePosition.Length; j++)
			{
				// An empty preset never enters this loop, so reading index 0 here only happens
				// when at least one entry exists.
				selectedFireObject = fireObjectSettings.firePosition[0];

				if(fireObjectSettings.firePosition.Length != 0 && fireObjectSettings.firePosition[0] != null)
				{
					selectedFireObject = fireObjectSettings.firePosition[0];

					// The flag on the first position decides for the whole preset; the other
					// positions are not checked.
					if(selectedFireObject.GetComponent<FireObject>().possibleBMAObject)
					{
						//kommt in frage f√ºr bma aufnahme wenn das objekt existiert
						if(fireObjectSettings.firePosition[j] != null)
						{
							//floats can be compared directly - is faster 
							Vector3 distCheck = fireObjectSettings.firePosition[j].position; 													
							// Squared distance; example: an offset of (3,4,0) gives 25, which
							// passes for any range of 5 or more.
							float distChecker = (distCheck.x - sourcePosition.x) * (distCheck.x - sourcePosition.x) +
												(distCheck.y - sourcePosition.y) * (distCheck.y - sourcePosition.y) +
												(distCheck.z - sourcePosition.z) * (distCheck.z - sourcePosition.z);

							if(distChecker <= range)
							{								
								objList[firePositionsCount] = fireObjectSettings.firePosition[j];
								firePositionsCount++;

								// When the count reaches 2000 it is reset to 1000, so later
								// candidates overwrite slots from 1000 on and objList is never
								// indexed at 2000.
								if(firePositionsCount >= 2000)
								{
									Debug.Log("Mehr als 2000 in frage kommende objekte gefunden!");
									firePositionsCount = 1000;
								}
							}
						}
					}
				}	
			}
		}
		

		//
		//ZUWEISUNG DES OBJEKTES ZUM BMA
		//
		if(firePositionsCount >= 1)
		{	
			// Picks from the first firePositionsCount entries only; the integer Random.Range
			// excludes its upper bound.
			selectedFireObject = objList[Random.Range(0,firePositionsCount)];	
		}
		else
		{
			Debug.Log("keine objekte gefunden die fÃ¼r diesen bma in frage kommen");
			GameGlobals.einsatzPositionInSzene = sourcePosition;
			return false;
		}

		//build the object we found
		
		Debug.Log("FÃ¼r den BMA kommen insgesamt: " + firePositionsCount + " Objekte in Frage");
		// The mission position is the given source point, not the chosen object's position.
		GameGlobals.einsatzPositionInSzene = sourcePosition;

		for(int i=0; i<MAX_BURNABLE_OBJECTS; i++)
		{
			burningObjectsList[i] = null;
		}
		
		burningObjectsList[0] = selectedFireObject.gameObject;		
		selectedFireObject.gameObject.GetComponent<FireObject>().burn   = true;
		selectedFireObject.gameObject.GetComponent<FireObject>().status = true;
		
		scanAllObjects();

		//zuweisung an globalen Gamgegglobal
		GameGlobals.fireObject = selectedFireObject.gameObject;

		//Using the same time value as in regular fire creation
		GameGlobals.fireActive = true;
		// This path creates no indoor smoke, unlike the other two create methods.
		fireStartDelayFrames   = 5;		
		FireScenePosition         = selectedFireObject;

		return true;
	}
	
	/// <summary>
	/// Takes the first free watersmoke slot, stores half the given size and picks a lifetime of 8
	/// to 30 seconds and a mostly upward speed. The tint alpha 0.0625 equals the fade start value
	/// used in the draw loop.
	/// </summary>
	public void createWatersmokePlane(Vector3 pos, float size)
	{
		for(int i=0; i<MAX_WATERSMOKE_PLANES; i++)
		{			
			if(watersmokeActive[i] == false)
			{
				watersmokeActive[i] = true; 
				
				watersmokeObject[i] = (GameObject)Instantiate(watersmokeplane); 
				watersmokeObject[i].transform.parent = gameObject.transform;
				
				watersmokePos[i]    = pos;
				watersmokeSize[i]   = size/2;
				
				watersmokeLifetime[i] = Random.Range(8.0f,30.0f);					
				watersmokeSpeed[i].x = Random.Range(-1.2f,1.2f);
				watersmokeSpeed[i].y = Random.Range(2.0f,8.0f);
				watersmokeSpeed[i].z = Random.Range(-1.2f,1.2f);
				
				watersmokeRenderer[i] = watersmokeObject[i].GetComponent<Renderer>();
				Color tintcolor = new Color(0.5f, 0.5f, 0.5f, 0.0625f);
				watersmokeRenderer[i].transform.renderer.material.SetColor("_TintColor", tintcolor);	
				break;
			}
		}		
	}

	/// <summary>
	/// Called from the water loop when a water plane reaches the ground; it lays a flat plane at
	/// that x/z whose size and life depend on the remaining energy.
	/// </summary>
	private void createWatergroundPlane(float xpos, float zpos, float energy, float size)
	{
		// Capping energy at 4 limits the ground plane's life to 8 seconds at the draw loop's decay
		// of 0.5 per second.
		if(energy >= 4.0f)
		{
			energy = 4.0f;
		}
			
		for(int i=0; i<MAX_WATERGROUND_PLANES; i++)
		{	
			if(watergroundActive[i] == false)
			{
				watergroundActive[i] = true;
				
				watergroundObject[i] = (GameObject)Instantiate(watergroundplane); 
				watergroundObject[i].transform.parent = gameObject.transform;
				// A height of 0.05 keeps the plane just above ground level.
				watergroundObject[i].transform.position = new Vector3(xpos, 0.05f, zpos);
				
				watergroundYRot[i] = Random.Range(0.0f,360.0f);
				watergroundObject[i].transform.localEulerAngles = new Vector3(0.0f, watergroundYRot[i], 0.0f);
				
				watergroundPos[i].x  = xpos;
				watergroundPos[i].y  = 0.05f;
				watergroundPos[i].z  = zpos;
				
				// Example: water size 0.5 and energy 4 with a random factor of 1.5 gives 0.5 × 2 ×
				// 1.5 = 1.5.
				watergroundSize[i] = size * (energy/2) * Random.Range(1.0f, 2.0f);
				watergroundEnergy[i] = energy;
				
				watergroundRenderer[i] = watergroundObject[i].GetComponent<Renderer>();
				
				watergroundObject[i].transform.localScale = new Vector3(watergroundSize[i], watergroundSize[i], watergroundSize[i]);
				break;
			} 			
		}		
	}

	/// <summary>
	/// Spawns one smoke plane. VERY_SMALL, SMALL and MEDIUM divide the size by 50, 32 and 30, and
	/// every other size type takes the large branch with size/2 plus a random value up to 1. If the
	/// pool is full, the matching loop ends and nothing is spawned.
	/// </summary>
	public void createSmokePlane(FireObject.FIRE_TYP_SIZE sizeTyp, float size, Vector3 pos)
	{
		if(sizeTyp == FireObject.FIRE_TYP_SIZE.VERY_SMALL)
		{
			for(int i=0; i<MAX_SMOKE_PLANES; i++)
			{			
				if(smokeActive[i] == false)
				{
					smokeActive[i] = true;
					
					smokeObject[i] = (GameObject)Instantiate(smokeplane); 
					smokeObject[i].transform.parent = gameObject.transform;
					
					smokePos[i]    = pos;
					smokeSize[i]   = size/50;
					
					// Short life of 0.5 to 3 seconds and slow drift; alpha 0.14.
					smokeLifetime[i] = Random.Range(0.5f,3.0f);					
					smokeSpeed[i].x = Random.Range(-0.4f,0.4f);
					smokeSpeed[i].y = Random.Range(0.5f,3.0f);
					smokeSpeed[i].z = Random.Range(-0.4f,0.4f);
					
					smokeRenderer[i] = smokeObject[i].GetComponent<Renderer>();
					Color tintcolor = new Color(1.0f, 1.0f, 1.0f, 0.14f);
					smokeRenderer[i].transform.renderer.material.SetColor("_TintColor", tintcolor);
					return;
				} 			
			}		
		}

		if(sizeTyp == FireObject.FIRE_TYP_SIZE.SMALL)
		{
			for(int i=0; i<MAX_SMOKE_PLANES; i++)
			{			
				if(smokeActive[i] == false)
				{
					smokeActive[i] = true;
					
					smokeObject[i] = (GameObject)Instantiate(smokeplane); 
					smokeObject[i].transform.parent = gameObject.transform;
					
					smokePos[i]    = pos;
					smokeSize[i]   = size/32;
					
					// Same motion as VERY_SMALL; only the size divisor and an alpha of 0.2 differ.
					smokeLifetime[i] = Random.Range(0.5f,3.0f);					
					smokeSpeed[i].x = Random.Range(-0.4f,0.4f);
					smokeSpeed[i].y = Random.Range(0.5f,3.0f);
					smokeSpeed[i].z = Random.Range(-0.4f,0.4f);
					
					smokeRenderer[i] = smokeObject[i].GetComponent<Renderer>();
					Color tintcolor = new Color(1.0f, 1.0f, 1.0f, 0.2f);
					smokeRenderer[i].transform.renderer.material.SetColor("_TintColor", tintcolor);
					return;
				} 			
			}		
		}
		
		if(sizeTyp == FireObject.FIRE_TYP_SIZE.MEDIUM)
		{
			for(int i=0; i<MAX_SMOKE_PLANES; i++)
			{			
				if(smokeActive[i] == false)
				{
					smokeActive[i] = true;
					
					smokeObject[i] = (GameObject)Instantiate(smokeplane); 
					smokeObject[i].transform.parent = gameObject.transform;
					
					smokePos[i]    = pos;
					smokeSize[i]   = size/30;
					
					// Longer life of 2 to 10 seconds and wider drift than the small types.
					smokeLifetime[i] = Random.Range(2.0f,10.0f);					
					smokeSpeed[i].x = Random.Range(-0.7f,0.7f);
					smokeSpeed[i].y = Random.Range(0.8f,4.0f);
					smokeSpeed[i].z = Random.Range(-0.7f,0.7f);
					
					smokeRenderer[i] = smokeObject[i].GetComponent<Renderer>();
					Color tintcolor = new Color(1.0f, 1.0f, 1.0f, 0.22f); //bis einschlie√ülich Version 20161128 war Alpha Wert 0.1
					smokeRenderer[i].transform.renderer.material.SetColor("_TintColor", tintcolor);
					return;
				} 			
			}		
		}
		else
		{
			for(int i=0; i<MAX_SMOKE_PLANES; i++)
			{			
				if(smokeActive[i] == false)
				{
					smokeActive[i] = true;
					
					smokeObject[i] = (GameObject)Instantiate(smokeplane); 
					smokeObject[i].transform.parent = gameObject.transform;
					
					smokePos[i]    = pos;
					// Example: size 6 gives a starting scale between 3 and 4, and the draw loop
					// then grows it by 1 per second.
					smokeSize[i]   = size/2 + Random.Range(0.0f,1.0f);
					
					smokeLifetime[i] = Random.Range(2.0f,35.0f);					
					smokeSpeed[i].x = Random.Range(-1.5f,1.5f);
					smokeSpeed[i].y = Random.Range(1.0f,8.0f);
					smokeSpeed[i].z = Random.Range(-1.5f,1.5f);
					
					smokeRenderer[i] = smokeObject[i].GetComponent<Renderer>();
					Color tintcolor = new Color(1.0f, 1.0f, 1.0f, 0.25f);
					smokeRenderer[i].transform.renderer.material.SetColor("_TintColor", tintcolor);
					return;
				} 			
			}
		}		
	}
	
	/// <summary>
	/// Spawns one funken plane in the first free slot. Its scale and lifetime both come from the
	/// scaled size, and its speed is mostly upward.
	/// </summary>
	public void createFunken(float size, Vector3 pos)
	{
		for(int i=0; i<MAX_FUNKEN; i++)
		{			
			if(funkenActive[i] == false)
			{
				funkenActive[i] = true;
				
				funkenObject[i] = (GameObject)Instantiate(funkenplane);
				funkenObject[i].transform.parent = gameObject.transform;
				
				funkenPos[i]    = pos;
				
				// Reassigns the parameter, so the lifetime below uses the scaled value.
				size *= Random.Range(0.02f, 0.04f);            
				funkenObject[i].transform.localScale = new Vector3(size, size, size);
				
				// Example: size 10 scaled by 0.03 gives 0.3, so the lifetime lies between 1.05 and
				// 3.8 seconds.
				funkenLifetime[i] = Random.Range(0.15f + (size*3),0.8f + (size*10));					
				
				funkenSpeed[i].x = Random.Range(-1.0f,1.0f);
				funkenSpeed[i].y = Random.Range(3.0f,9.0f);
				funkenSpeed[i].z = Random.Range(-1.0f,1.0f);
				break;
			}
		}		
	}

	/// <summary>
	/// Spawns one water plane at the hochdruckreiniger emitter in the first free slot; Update calls
	/// it birthrate times per frame while the emitter is on.
	/// </summary>
	private void createWaterHochdruckreiniger()
	{
		for(int i=0; i<MAX_WATER_PLANES; i++)
		{			
			if(waterActive[i] == false)
			{
				waterActive[i] = true;   					
				waterObject[i] = (GameObject)Instantiate(waterplane); 
				waterObject[i].transform.parent = gameObject.transform;
					
				waterPos[i]    = hochdruckreinigerDuese.transform.position;
				waterRenderer[i] = waterObject[i].GetComponent<Renderer>();
				
				// Random offsets on the local x and y of forward make a cone; after normalising,
				// TransformDirection turns it into a world direction along the emitter.
				Vector3 target = Vector3.forward;
				waterGravity[i] = hochdruckreinigerWaterGravity;
				
				target.x += Random.Range(hochdruckreinigerWaterDirRandMin, hochdruckreinigerWaterDirRandMax);
				target.y += Random.Range(hochdruckreinigerWaterDirRandMin, hochdruckreinigerWaterDirRandMax);
				target.Normalize();
				
				target = hochdruckreinigerDuese.transform.TransformDirection(target);
				float speed = Random.Range(hochdruckreinigerWaterSpeedMin, hochdruckreinigerWaterSpeedMax);                
				waterSpeed[i] = target * speed;
				
				waterEnergy[i] = Random.Range(hochdruckreinigerWaterEnergyMin, hochdruckreinigerWaterEnergyMax);				
				waterSize[i] = new Vector3(hochdruckreinigerWaterSize, hochdruckreinigerWaterSize, hochdruckreinigerWaterSize);   
				waterSizeGrow[i] = new Vector3(hochdruckreinigerWaterSizeGrow, hochdruckreinigerWaterSizeGrow, hochdruckreinigerWaterSizeGrow);
				
				waterAlpha[i] = Random.Range(hochdruckreinigerWaterAlphaMin, hochdruckreinigerWaterAlphaMax);
				waterAlphaDecrease[i] = hochdruckreinigerWaterAlphaDecrease;
				
				// Pushes the new plane 1 to 50 ms along its path, so planes born in the same frame
				// spread along the jet instead of stacking at the emitter.
				waterPos[i] = waterPos[i] + (waterSpeed[i] * Random.Range(0.001f,0.05f));
				
				waterObject[i].transform.position = waterPos[i];				
				waterObject[i].transform.LookAt(mainCamera.transform);
				break;
			}
		}		
	}

	/// <summary>
	/// Same flow as createWaterHochdruckreiniger, using the feuerloescher emitter and settings,
	/// which give a slower, wider and lighter spray.
	/// </summary>
	private void createWaterFeuerloescher()
	{
		for(int i=0; i<MAX_WATER_PLANES; i++)
		{			
			if(waterActive[i] == false)
			{
				waterActive[i] = true;   					
				waterObject[i] = (GameObject)Instantiate(waterplane); 
				waterObject[i].transform.parent = gameObject.transform;
					
				waterPos[i]    = feuerloescherDuese.transform.position;
				waterRenderer[i] = waterObject[i].GetComponent<Renderer>();
				
				Vector3 target = Vector3.forward;
				waterGravity[i] = feuerloescherWaterGravity;
				
				target.x += Random.Range(feuerloescherWaterDirRandMin, feuerloescherWaterDirRandMax);
				target.y += Random.Range(feuerloescherWaterDirRandMin, feuerloescherWaterDirRandMax);
				target.Normalize();
				
				target = feuerloescherDuese.transform.TransformDirection(target);
				float speed = Random.Range(feuerloescherWaterSpeedMin, feuerloescherWaterSpeedMax);                
				waterSpeed[i] = target * speed;
				
				waterEnergy[i] = Random.Range(feuerloescherWaterEnergyMin, feuerloescherWaterEnergyMax);				
				waterSize[i] = new Vector3(feuerloescherWaterSize, feuerloescherWaterSize, feuerloescherWaterSize);   
				waterSizeGrow[i] = new Vector3(feuerloescherWaterSizeGrow, feuerloescherWaterSizeGrow, feuerloescherWaterSizeGrow);
				
				waterAlpha[i] = Random.Range(feuerloescherWaterAlphaMin, feuerloescherWaterAlphaMax);
				waterAlphaDecrease[i] = feuerloescherWaterAlphaDecrease;
				
				waterPos[i] = waterPos[i] + (waterSpeed[i] * Random.Range(0.001f,0.05f));
				
				waterObject[i].transform.position = waterPos[i];				
				waterObject[i].transform.LookAt(mainCamera.transform);
				break;
			}
		}		
	}

	/// <summary>
	/// Same flow, using hohlstrahlrohrDuese as the spawn point with the holstrahlrohr settings.
	/// </summary>
	private void createWaterHolstrahlrohr()
	{
		for(int i=0; i<MAX_WATER_PLANES; i++)
		{			
			if(waterActive[i] == false)
			{
				waterActive[i] = true;   					
				waterObject[i] = (GameObject)Instantiate(waterplane); 
				waterObject[i].transform.parent = gameObject.transform;
					
				waterPos[i]    = hohlstrahlrohrDuese.transform.position;
				waterRenderer[i] = waterObject[i].GetComponent<Renderer>();
				
				Vector3 target = Vector3.forward;
				waterGravity[i] = holstrahlrohrWaterGravity;
				
				target.x += Random.Range(holstrahlrohrWaterDirRandMin, holstrahlrohrWaterDirRandMax);
				target.y += Random.Range(holstrahlrohrWaterDirRandMin, holstrahlrohrWaterDirRandMax);
				target.Normalize();
				
				target = hohlstrahlrohrDuese.transform.TransformDirection(target);
				float speed = Random.Range(holstrahlrohrWaterSpeedMin, holstrahlrohrWaterSpeedMax);                
				waterSpeed[i] = target * speed;
				
				waterEnergy[i] = Random.Range(holstrahlrohrWaterEnergyMin, holstrahlrohrWaterEnergyMax);				
				waterSize[i] = new Vector3(holstrahlrohrWaterSize, holstrahlrohrWaterSize, holstrahlrohrWaterSize);   
				waterSizeGrow[i] = new Vector3(holstrahlrohrWaterSizeGrow, holstrahlrohrWaterSizeGrow, holstrahlrohrWaterSizeGrow);
				
				waterAlpha[i] = Random.Range(holstrahlrohrWaterAlphaMin, holstrahlrohrWaterAlphaMax);
				waterAlphaDecrease[i] = holstrahlrohrWaterAlphaDecrease;
				
				waterPos[i] = waterPos[i] + (waterSpeed[i] * Random.Range(0.001f,0.05f));
				
				waterObject[i].transform.position = waterPos[i];				
				waterObject[i].transform.LookAt(mainCamera.transform);
				break;
			}
		}		
	}

	/// <summary>
	/// Shared spawner for the vehicle-mounted emitters. streuung widens the direction range on both
	/// sides, and basePower is added to energy, so stronger emitters give planes that live longer.
	/// </summary>
	private void createWaterWerfer(GameObject duese, float streuung, float basePower)
	{		
		for(int i=0; i<MAX_WATER_PLANES; i++)
		{			
			if(waterActive[i] == false)
			{
				waterActive[i] = true;   					
				waterObject[i] = (GameObject)Instantiate(waterplane); 
				waterObject[i].transform.parent = gameObject.transform;
					
				waterPos[i]    = duese.transform.position;
				waterRenderer[i] = waterObject[i].GetComponent<Renderer>();
				
				Vector3 target = Vector3.forward;
				waterGravity[i] = dachfrontwerferWaterGravity;
				
				// Example: a streuung of 0.1 turns the ±0.05 range into ±0.15.
				float dirMin = dachfrontwerferWaterDirRandMin - streuung;				
				float dirMax = dachfrontwerferWaterDirRandMax + streuung;

				target.x += Random.Range(dirMin, dirMax);
				target.y += Random.Range(dirMin, dirMax);
				target.Normalize();
				
				target = duese.transform.TransformDirection(target);
				float speed = Random.Range(dachfrontwerferWaterSpeedMin, dachfrontwerferWaterSpeedMax);                
				waterSpeed[i] = target * speed;
				
				// Energy falls by 0.3 per second in the draw loop, so a basePower of 4 adds about
				// 13 seconds of flight.
				waterEnergy[i] = Random.Range(dachfrontwerferWaterEnergyMin, dachfrontwerferWaterEnergyMax) + basePower;				
				waterSize[i] = new Vector3(dachfrontwerferWaterSize, dachfrontwerferWaterSize, dachfrontwerferWaterSize);   
				waterSizeGrow[i] = new Vector3(dachfrontwerferWaterSizeGrow, dachfrontwerferWaterSizeGrow, dachfrontwerferWaterSizeGrow);
				
				waterAlpha[i] = Random.Range(dachfrontwerferWaterAlphaMin, dachfrontwerferWaterAlphaMax);
				waterAlphaDecrease[i] = dachfrontwerferWaterAlphaDecrease;
				
				waterPos[i] = waterPos[i] + (waterSpeed[i] * Random.Range(0.001f,0.05f));
				
				waterObject[i].transform.position = waterPos[i];				
				waterObject[i].transform.LookAt(mainCamera.transform);
				break;
			}
		}		
	}

	/// <summary>
	/// Advances every occupied slot in every pool by one frame, destroys expired planes, recounts
	/// the active planes and updates the indoor smoke material.
	/// </summary>
	private void fireSystemDrawParticles()
	{
		// Wind offset for this frame; funken planes get twice this offset.
		Vector3 windSpeed = new Vector3(windXspeed * Time.deltaTime, 0.0f, windZspeed * Time.deltaTime);
		
		activeWaterplanes = 0;
		activeRauchplanes = 0;
		activeWasserdampfplanes = 0;
		activeFunken = 0;
		activeWatergroundplanes = 0;

		
		//Water Planes
		Color tintcolor = new Color(0.7f, 0.7f, 0.7f, 1.0f);		
		for(int i=0; i<MAX_WATER_PLANES; i++)
		{			
			if(waterActive[i] == true)
			{
				++activeWaterplanes;
				
				// The transform is written before the state is advanced, so each plane is drawn at
				// the position it had at the start of the frame.
				waterObject[i].transform.position = waterPos[i];
				waterObject[i].transform.localScale = waterSize[i];
				waterObject[i].transform.LookAt(mainCamera.transform);
				
				// Simple per-frame integration: position uses the old velocity, then gravity
				// changes the velocity and the size grows.
				waterPos[i]  += Time.deltaTime * waterSpeed[i];				
				waterSpeed[i] += Time.deltaTime * waterGravity[i];				
				waterSize[i] += Time.deltaTime * waterSizeGrow[i];
				
				// Example: a starting energy of 2.5 to 4.5 gives about 8 to 15 seconds of flight
				// unless the plane reaches the ground first.
				waterEnergy[i] -= Time.deltaTime * 0.3f;
				
				if(waterPos[i].y <= 0)
				{					
					// Random.Range(0,100) returns 0 to 99, so values 80 to 99 give a 20% chance of
					// a ground plane when energy is at least 0.5.
					if(waterEnergy[i] >= 0.5f && Random.Range(0,100) >= 80)
					{
						createWatergroundPlane(waterPos[i].x, waterPos[i].z, waterEnergy[i], waterSize[i].x);
					}
					// Zero energy makes the check below destroy the plane in this same pass.
					waterEnergy[i] = 0;
				}

				tintcolor.a = waterAlpha[i];				
				waterRenderer[i].transform.renderer.material.SetColor("_TintColor", tintcolor);
				// Example: alpha 0.15 with a decrease of 1.1 per second reaches the 0.005 floor
				// after about 0.13 seconds; the plane stays faintly visible until its energy runs
				// out.
				waterAlpha[i] -= Time.deltaTime * waterAlphaDecrease[i];

				if(waterAlpha[i] <= 0.005f)
				{
					waterAlpha[i] = 0.005f;
				}
				
				if(waterEnergy[i] <= 0)
				{
					waterActive[i] = false;
					Destroy(waterObject[i]);
				}
			}
		}
		
		//station smoke plane
		for(int i=0; i<MAX_SMOKE_PLANES; i++)
		{			
			if(smokeActive[i] == true)
			{
				++activeRauchplanes;
				
				smokeObject[i].transform.LookAt(mainCamera.transform);
				smokeObject[i].transform.position = smokePos[i];
				smokeObject[i].transform.localScale = new Vector3(smokeSize[i], smokeSize[i], smokeSize[i]);
				
				// Smoke grows by 1 unit per second and drifts by its own speed plus the wind.
				smokeSize[i] += Time.deltaTime * 1;
				smokePos[i]  += Time.deltaTime * smokeSpeed[i];
				smokePos[i]  += windSpeed;
				
				smokeLifetime[i] -= Time.deltaTime * 1;
				
				if(smokeLifetime[i] < 0)
				{
					smokeActive[i] = false;
					Destroy(smokeObject[i]);
				}
				else if(smokeLifetime[i] < 1)
				{
					// For the last second of life, alpha is lifetime/4, going from about 0.25 down
					// to 0.
					Color tintcolor2 = new Color(1.0f, 1.0f, 1.0f, smokeLifetime[i]/4.0f);
					smokeRenderer[i].transform.renderer.material.SetColor("_TintColor", tintcolor2);
				}
			}
		}
		
		//Funken
		for(int i=0; i<MAX_FUNKEN; i++)
		{			
			if(funkenActive[i] == true)
			{
				++activeFunken;
				
				funkenObject[i].transform.LookAt(mainCamera.transform);
				funkenObject[i].transform.position = funkenPos[i];
				funkenPos[i]  += Time.deltaTime * funkenSpeed[i];
				// Funken planes get twice the wind offset and are not scaled after spawn.
				funkenPos[i]  += (windSpeed * 2);
				funkenLifetime[i] -= Time.deltaTime * 1;
				
				if(funkenLifetime[i] < 0)
				{
					funkenActive[i] = false;
					Destroy(funkenObject[i]);
				}
			}
		}
		
		// Watersmoke
		for(int i=0; i<MAX_WATERSMOKE_PLANES; i++)
		{			
			if(watersmokeActive[i] == true)
			{
				++activeWasserdampfplanes;
				
				watersmokeObject[i].transform.LookAt(mainCamera.transform);
				watersmokeObject[i].transform.position = watersmokePos[i];
				watersmokeObject[i].transform.localScale = new Vector3(watersmokeSize[i], watersmokeSize[i], watersmokeSize[i]);
				
				watersmokeSize[i]  += Time.deltaTime * 1;
				watersmokePos[i]  += Time.deltaTime * watersmokeSpeed[i];
				watersmokePos[i]  += windSpeed;
				
				watersmokeLifetime[i] -= Time.deltaTime * 1;
				
				if(watersmokeLifetime[i] < 0)
				{
					watersmokeActive[i] = false;
					Destroy(watersmokeObject[i]);
				}
				else if(watersmokeLifetime[i] < 1)
				{
					// lifetime/16 starts at 0.0625 when one second remains, the same alpha as at
					// spawn, then fades to 0.
					Color tintcolor3 = new Color(0.5f, 0.5f, 0.5f, watersmokeLifetime[i]/16.0f);
					watersmokeRenderer[i].transform.renderer.material.SetColor("_TintColor", tintcolor3);
				}
			}
		}
		
		// tintcolor is reused with the ground base colour; only its alpha changes per plane.
		tintcolor = WaterGroundBaseColor;
		
		// Waterground
		for(int i=0; i<MAX_WATERGROUND_PLANES; i++)
		{			
			if(watergroundActive[i] == true)
			{				
				++activeWatergroundplanes;

				watergroundSize[i] += Time.deltaTime * 0.25f;	
				watergroundObject[i].transform.localScale = new Vector3(watergroundSize[i], watergroundSize[i], watergroundSize[i]);

				watergroundEnergy[i] -= Time.deltaTime * 0.5f;

				// Energy starts at 4 or less, so the ≤ 5 branch runs on every frame until the
				// plane is destroyed.
				if(watergroundEnergy[i] <= 0)
				{
					watergroundActive[i] = false;
					Destroy(watergroundObject[i]);
				}
				else if(watergroundEnergy[i] <= 5)
				{		
					// Example: energy 4 gives (4/5)/2 = 0.4, and energy 1 gives 0.1.
					tintcolor.a = (watergroundEnergy[i] / 5.0f) / 2;
					watergroundRenderer[i].material.SetColor("_Color", tintcolor);
				}
			}			
		}

		if(indoorSmokeActivated)
		{
			for(int i=0; i<MAX_INDOOR_SMOKE_PLANES; i++)
			{
				if(indoorSmokeActive[i] == true)
				{
					// Sets world angles every frame so yaw keeps following the camera, while roll
					// advances by its own speed.
					indoorSmokeObject[i].transform.eulerAngles = new Vector3(0.0f,mainCamera.transform.eulerAngles.y,indoorSmokeRotation[i]);
					indoorSmokeRotation[i] += Time.deltaTime*indoorSmokeRotSpeed[i];
				}
			}
			
			// One material is shared by all indoor smoke copies, so one alpha value covers all of
			// them.
			Color indoorColor = new Color(0.5f,0.5f,0.5f,indoorSmokeHeat);
			indoorSmokeMaterial.SetColor("_TintColor", indoorColor);
		}
	}

	/// <summary>
	/// Adds damage to the player for each nearby indoor smoke plane, sampling only part of the pool
	/// each frame.
	/// </summary>
	private void calculatePlayerSmokeCollision()
	{
		//shortcut
		bool ch = true;

		// No damage with either protection flag set, or in the listed player modes.
		if(GameGlobals.atemschutz == ch || GameGlobals.abcschutz == ch || 
		   GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN ||
		   GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FREEFLIGHT ||
		   GameGlobals.player_mode == GameGlobals.PLAYER_MODE.ROBOTER ||
		   GameGlobals.player_mode == GameGlobals.PLAYER_MODE.SCHLAFEN )
		{
			return;
		}

		//Indoor Plane detection Player
		int indoorPlaneCounter = 0;
		if(indoorSmokeActivated)
		{
			// A stride of 8 from the cycling offset checks each plane once every eight frames, and
			// the count stops at 25.
			for(int i=collisionDetectionDelay; i<MAX_INDOOR_SMOKE_PLANES && indoorPlaneCounter<25; i+=8)
			{
				if(indoorSmokeActive[i] == true)
				{
					float indoorDistVal = (indoorSmokeObject[i].transform.position.x - Player.transform.position.x) * (indoorSmokeObject[i].transform.position.x - Player.transform.position.x) +
										  (indoorSmokeObject[i].transform.position.y - Player.transform.position.y) * (indoorSmokeObject[i].transform.position.y - Player.transform.position.y) +
										  (indoorSmokeObject[i].transform.position.z - Player.transform.position.z) * (indoorSmokeObject[i].transform.position.z - Player.transform.position.z);

					// Counts planes within 3 units of the player, compared as a squared distance
					// of 9.
					if(indoorDistVal < (3.0f*3.0f))
					{
						indoorPlaneCounter++; 
					}
				}
			}
		}
		
		// Example: 10 nearby planes at a deltaTime of 0.02 add 0.02 × 0.1 × 10 = 0.02 damage.
		GameGlobals.playerDamage += Time.deltaTime*0.1f*indoorPlaneCounter;
	}

	/// <summary>
	/// Copies each emitter's transform, angle and on/off flag from the controllers found in Awake
	/// into the private fields that Update reads.
	/// </summary>
	private void getWerferStati()
	{
		//TLF Frontwerfer
		tlfF05FrontwerferDuese   = vehicleControllerTLFFrontwerfer.duesenPosMonitor;
		tlfF05FrontwerferAngle   = vehicleControllerTLFFrontwerfer.monitor_werfer_angle;
		tlfF05FrontwerferActive  = vehicleControllerTLFFrontwerfer.monitor_active;

		//TLF Dachwerfer
		tlfF06DachwerferDuese   = vehicleControllerTLFDachwerfer.duesenPosDachwerfer;
		tlfF06DachwerferActive  = vehicleControllerTLFDachwerfer.dachwerfer_active;

		//Panther F10 Monitor
		pantherF10monitorDuese = vehicleControllerPantherF10.duesenPosMonitor;
		pantherF10monitorAngle = vehicleControllerPantherF10.monitor_werfer_angle;
		pantherF10monitorActive = vehicleControllerPantherF10.monitorWerferActive;

		//Panther F10 Dachwerfer
		pantherF10DachwerferDuese  = vehicleControllerPantherF10.duesenPosDachwerfer;
		pantherF10DachwerferActive = vehicleControllerPantherF10.dachwerfer_active;		

		//Panther F11 - monitor
		pantherF11monitorDuese  = vehicleControllerPantherF11.duesenPosMonitor;
		pantherF11monitorAngle  = vehicleControllerPantherF11.monitor_werfer_angle;
		pantherF11monitorActive = vehicleControllerPantherF11.monitorWerferActive;

		//Panther F11 - grosser Werfer
		pantherF11werfergrossDuese  = vehicleControllerPantherF11.duesenPosWerferGross;
		pantherF11werfergrossActive = vehicleControllerPantherF11.dachWerferGrossActive;

		//Panther F11 - kleiner Werfer
		pantherF11werferkleinDuese  = vehicleControllerPantherF11.duesenPosWerferKlein;
		pantherF11werferkleinActive = vehicleControllerPantherF11.dachWerferKleinActive;
	}

	/// <summary>
	/// Order per frame: read emitter state, advance the water check counter, update wind, handle
	/// the cheat kill, spawn water, check the fire, draw particles, apply smoke damage and publish
	/// FIREACTIVE.
	/// </summary>
	void Update ()
	{				
		// Must come first, because the spawn blocks below use the emitter fields it copies.
		getWerferStati(); //abfrage der Werferstati im TLF

		//Wasserkollsionsabfragedelay frame-system
		frameDelayWaterCheck = (frameDelayWaterCheck + 1) & 7;
		
		windXspeed = visSky.wind_xspeed / 30;
		windZspeed = visSky.wind_zspeed / 30;

		// A killFire request is ignored unless cheatversion is set.
		if(cheatversion && killFire)
		{
			FireSystemDeleteFire();
			killFire = false;
		}

		//Wasser der jeweiligen Duesen erstellen
		if(hochdruckreinigerActive)
		{			
			// Spawns birthrate planes per frame: 8 planes at 60 frames per second gives 480 per
			// second into the shared 1024-slot pool, and spawns are skipped once it is full.
			for(int i=0; i<hochdruckreinigerWaterBirthrate; i++)
			{
				createWaterHochdruckreiniger();
			}
		}

		if(feuerloescherActive)
		{
			// Spawning needs a positive fill level, but the level below drops whenever the emitter
			// is on.
			if(GameGlobals.feuerloescherFuellstandHolding > 0)
			{
				for(int i=0; i<feuerloescherWaterBirthrate; i++)
				{
					createWaterFeuerloescher();
				}
			}

			//Wasserverbrauch
			GameGlobals.feuerloescherFuellstandHolding -= Time.deltaTime * 2.0f;
			// The level drops by 2 per second and is held at zero rather than going negative.
			if(GameGlobals.feuerloescherFuellstandHolding <= 0)
			{
				GameGlobals.feuerloescherFuellstandHolding = 0;
			}
		}

		if(hohlstrahlrohrActive)
		{
			// Vehicle index 8 takes the else branch: it spawns water without any fill-level check
			// or consumption.
			if(GameGlobals.hohlstrahlrohrVehicle != 8)
			{
				if(GameGlobals.wasserfuellstand[GameGlobals.hohlstrahlrohrVehicle] > 0)
				{
					for(int i=0; i<holstrahlrohrWaterBirthrate; i++)
					{
						createWaterHolstrahlrohr();
					}
					
					//Wasserverbrauch aus dem Fahrzeug, wenn es sich nicht um die Motorspritze handelt
					GameGlobals.wasserfuellstand[GameGlobals.hohlstrahlrohrVehicle] -= Time.deltaTime*20;
					if(GameGlobals.wasserfuellstand[GameGlobals.hohlstrahlrohrVehicle] <= 0)
					{
						GameGlobals.wasserfuellstand[GameGlobals.hohlstrahlrohrVehicle] = 0;
					}
				}
			}
			else //dann handelt es sich um die Motorspritze - unendlich Wasser - no reduction, no limit
			{
				for(int i=0; i<holstrahlrohrWaterBirthrate; i++)
				{
					createWaterHolstrahlrohr();
				}
			}
		}


		//Frontwerfer a Duese am TLF / Wasserstand im TLF-FW
		if(tlfF05FrontwerferActive)
		{
			// Slot 4 of wasserfuellstand supplies this emitter at 20 per second; its angle is
			// passed as extra spread.
			if(GameGlobals.wasserfuellstand[4] > 0)
			{		
				for(int i=0; i<dachfrontwerferWaterBirthrate; i++)
				{
					createWaterWerfer(tlfF05FrontwerferDuese, tlfF05FrontwerferAngle, 1);
				}

				GameGlobals.wasserfuellstand[4] -= Time.deltaTime*20;
				if(GameGlobals.wasserfuellstand[4] <= 0)
				{
					GameGlobals.wasserfuellstand[4] = 0;
				}
			}
		}

		//Dachwerfer am TLF-DW / Wasserstand im TLF-DW
		if(tlfF06DachwerferActive)
		{	
			if(GameGlobals.wasserfuellstand[5] > 0)
			{		
				for(int i=0; i<dachfrontwerferWaterBirthrate; i++)
				{
					createWaterWerfer(tlfF06DachwerferDuese, 0, 1);
				}

				GameGlobals.wasserfuellstand[5] -= Time.deltaTime*20;
				if(GameGlobals.wasserfuellstand[5] <= 0)
				{
					GameGlobals.wasserfuellstand[5] = 0;
				}
			}
		}

		//Dachwerfer Panther / Wasserstand im F10
		if(pantherF10DachwerferActive)
		{	
			// Slot 9 feeds both F10 emitters: running both drains 30 + 20 = 50 per second.
			if(GameGlobals.wasserfuellstand[9] > 0)
			{		
				for(int i=0; i<dachfrontwerferWaterBirthrate; i++)
				{
					createWaterWerfer(pantherF10DachwerferDuese, 0, 4);
				}

				GameGlobals.wasserfuellstand[9] -= Time.deltaTime*30;
				if(GameGlobals.wasserfuellstand[9] <= 0)
				{
					GameGlobals.wasserfuellstand[9] = 0;
				}
			}
		}		

		//Monitor am Panther - der frontwerfer / Wasserstand im F10
		if(pantherF10monitorActive)
		{	
			if(GameGlobals.wasserfuellstand[9] > 0)
			{		
				for(int i=0; i<dachfrontwerferWaterBirthrate; i++)
				{
					createWaterWerfer(pantherF10monitorDuese, pantherF10monitorAngle, 4);
				}

				GameGlobals.wasserfuellstand[9] -= Time.deltaTime*20;
				if(GameGlobals.wasserfuellstand[9] <= 0)
				{
					GameGlobals.wasserfuellstand[9] = 0;
				}
			}
		}	
		
		//grosser Dachwerfer Panther / Wasserstand im F11
		if(pantherF11werfergrossActive)
		{	
			// Slot 10 feeds all three F11 emitters, draining 30, 25 and 20 per second, with
			// basePower 4, 3 and 2.
			if(GameGlobals.wasserfuellstand[10] > 0)
			{		
				for(int i=0; i<dachfrontwerferWaterBirthrate; i++)
				{
					createWaterWerfer(pantherF11werfergrossDuese, 0, 4);
				}
				
				GameGlobals.wasserfuellstand[10] -= Time.deltaTime*30;
				if(GameGlobals.wasserfuellstand[10] <= 0)
				{
					GameGlobals.wasserfuellstand[10] = 0;
				}
			}
		}	
		
		//kleiner Dachwerfer Panther / Wasserstand im F11
		if(pantherF11werferkleinActive)
		{	
			if(GameGlobals.wasserfuellstand[10] > 0)
			{		
				for(int i=0; i<dachfrontwerferWaterBirthrate; i++)
				{
					createWaterWerfer(pantherF11werferkleinDuese, 0, 3);
				}
				
				GameGlobals.wasserfuellstand[10] -= Time.deltaTime*25;
				if(GameGlobals.wasserfuellstand[10] <= 0)
				{
					GameGlobals.wasserfuellstand[10] = 0;
				}
			}
		}			
		
		//Monitor am Panther - der frontwerfer / Wasserstand im F11
		if(pantherF11monitorActive)
		{	
			if(GameGlobals.wasserfuellstand[10] > 0)
			{		
				for(int i=0; i<dachfrontwerferWaterBirthrate; i++)
				{
					createWaterWerfer(pantherF11monitorDuese, pantherF11monitorAngle, 2);
				}
				
				GameGlobals.wasserfuellstand[10] -= Time.deltaTime*20;
				if(GameGlobals.wasserfuellstand[10] <= 0)
				{
					GameGlobals.wasserfuellstand[10] = 0;
				}
			}
		}			
		
		// Once the start delay has passed, checks every frame whether any listed object still
		// burns.
		if (GameGlobals.fireActive)
		{
			fireStartDelayFrames--;
			if(fireStartDelayFrames < 0)
			{
				fireStartDelayFrames = 0;
							
				bool somethingBurning        = false;
				int  burningPartsCounter     =   0;
				float averageTemperature     = 0.0f;
				float averageTemperatureKeep = 0.0f;
				// Sums the temperatures over all listed objects, not only the ones still burning.
				for(int i=0; i<MAX_BURNABLE_OBJECTS; i++)
				{		
					if(burningObjectsList[i] != null)
					{			
						burningPartsCounter++;
						if(burningObjectsList[i].GetComponent<FireObject>().status)
						{
							somethingBurning = true;
						}
						averageTemperature     += burningObjectsList[i].GetComponent<FireObject>().averageTemperature;
						averageTemperatureKeep += burningObjectsList[i].GetComponent<FireObject>().internal_maxTemperature;
					}
				}
				
				// When no listed object still burns, the whole fire is cleared and the rest of
				// Update, including drawing, is skipped for this frame.
				if(!somethingBurning)
				{
					FireSystemDeleteFire();
					GameGlobals.fireActive = false;
					Debug.Log("Feuer wurde geloescht");
					return;
				}

				//Indoor-Plane-Heat
				indoorSmokeHeat = averageTemperature / averageTemperatureKeep;
				indoorSmokeHeat = indoorSmokeHeat / 2.0f;
			}
		}
		
		fireSystemDrawParticles();

		// No smoke damage while GameGlobals.uebungActive is set.
		if(!GameGlobals.uebungActive)
		{
			calculatePlayerSmokeCollision();
		}
		// Advancing after the check moves the sampling window by one each frame, so all offsets 0
		// to 7 are covered in eight frames.
		collisionDetectionDelay = (collisionDetectionDelay + 1) & 7;

		//SET MAIN CAMERA BOOL FROM FIRE HERE
		FIREACTIVE = GameGlobals.fireActive;
	}
}
