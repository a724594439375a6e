/*
 * Simulates fire on one scene object through a state machine that Update drives: STANDBY, then
 * WAIT_FOR_HEATING once the object registers in the fire system's shared burningObjectsList, then
 * BURNING or EXPLOSION_STARTED once heatingTemperature reaches zuendtemperatur. Start picks a
 * FirePreset by fireTyp and a set of tuning values by fireTypSize. While waiting, heat builds up
 * from other registered objects' averageTemperature and is lost to nearby water planes. While
 * burning, createFireStructure and then startFire build flame planes, lights and sounds per preset
 * point, and these heat one another every frame until water brings the average to zero. Fire state
 * is shared with the fire system's water and distance arrays and with GameGlobals' playerDamage.
 */
using UnityEngine;
using System;


/// <summary>
/// The control flags burn, scanNow and killFire are read by Update and cleared there once acted on.
/// killFire is also set by another FireObject when it takes over this object's registration slot.
/// </summary>
public class FireObject : MonoBehaviour {

	// BMA-MOD
	public bool possibleBMAObject=true;

	//trigger modes
	private int MAX_SCAN_ITERATIONS = (5);
	/// <summary>
	/// When true on the first Start, this object's transform is appended to the preset's
	/// firePosition array.
	/// </summary>
	public bool autoActivate = true; 
	
	/// <summary>
	/// The ordinal indexes fireSystem.firePresets in Start and SetFireTyp, so the order must match
	/// that array. Value 0 is also the preset chosen for onlyIndirectInflameable objects during the
	/// autoActivate registration.
	/// </summary>
	public enum FIRETYP
	{
		ONLY_INDIRECT_INFLAMEABLE_OBJECTS,
MUELLEIMER,//	//1
MUELLTONNE,//	//2
MUELLCONTAINER,//  //3
EUROPALETTE,//	//4
SITZBANK,//	//5
MUELLSACK_A,//	//6
MUELLSACK_B,//	//7
MUELLSACK_C,//	//8
MUELLSACK_D,//	//9
MUELLSACK_E,//	//10
MUELLSACK_F,//	//11
BOX_KLEIN,//	//12
BOX_GROSS,//	//13
FAHRWERKBRAND_757,//	//14
FAHRWERKBRAND_ANTONOV,//	//15
FAHRWERKBRAND_707,//	//16
FAHRWERKBRAND_747,//	//17
FAHRWERKBRAND_A320,//	//18
FAHRWERKBRAND_BAE,//	//19
FAHRWERKBRAND_PRIVATJET1,//	//20
FAHRWERKBRAND_PRIVATJET2,//	//21
HELICOPTER_BRAND_BELL,//	//22
HELICOPTER_BRAND_HUGHES,//	//23
SPORTFLUGZEUG_BRAND_CESSNA,//	//24
SPORTFLUGZEUG_BRAND_BEECH,//	//25
NOTLANDUNG_757,//	//26
TRIEBWERKBRAND_LINKS_757,//	//27
TRIEBWERKBRAND_RECHTS_757, //	//28
TRIEBWERKBRAND_LINKS_ANTONOV, //	//29
TRIEBWERKBRAND_RECHTS_ANTONOV, //	//30
TRIEBWERKBRAND_LINKS_707, //	//31
TRIEBWERKBRAND_RECHTS_707, //	//32
TRIEBWERKBRAND_LINKS_747, //	//33
TRIEBWERKBRAND_RECHTS_747, //	//34
TRIEBWERKBRAND_LINKS_A320, //	//35
TRIEBWERKBRAND_RECHTS_A320, //	//36
TRIEBWERKBRAND_LINKS_BAE, //	//37
TRIEBWERKBRAND_RECHTS_BAE, //	//38
TRIEBWERKBRAND_LINKS_PRIVATJET1, //	//39
TRIEBWERKBRAND_RECHTS_PRIVATJET1, //	//40
TRIEBWERKBRAND_LINKS_PRIVATJET2, //	//41
TRIEBWERKBRAND_RECHTS_PRIVATJET2, //	//42
BENZINFASS,
TANKSICHERUNG_707,
TANKSICHERUNG_757,
TANKWAGEN,
MUELLEIMER_TERMINAL,
CRASH_HELI_PART1,
CRASH_HELI_PART2,
CRASH_HELI_PART3,
CRASH_HELI_PART4,
CRASH_HELI_PART5,
CRASH_HELI_PART6,
EXPLOSION, //EXPLOSIONSTEST
CRASH_747_PART1,
CRASH_747_PART2,
CRASH_747_PART3,
CRASH_747_PART4,
CRASH_747_PART5,
CRASH_747_PART6,
CRASH_747_PART7,
CRASH_747_PART8,
CRASH_747_PART9,
CRASH_747_PART10,
CRASH_ANTONOV_PART1,
CRASH_ANTONOV_PART2,
CRASH_ANTONOV_PART3,
CRASH_ANTONOV_PART4,
CRASH_ANTONOV_PART5,
CRASH_SPORTFLUGZEUG_PART1,
CRASH_SPORTFLUGZEUG_PART2,
CRASH_SPORTFLUGZEUG_PART3,
CRASH_SPORTFLUGZEUG_PART4,
CRASH_SPORTFLUGZEUG_PART5,
CRASH_SPORTFLUGZEUG_PART6,
KABINENBRAND_A320_01,
HANGAR_KLEIN_INSIDE,
HANGAR_GROSS_INSIDE,
HANGAR_KLEIN_DACH,
HANGAR_GROSS_DACH,
ASCHENBECHER,
SICHERUNGSKASTEN_01,
SICHERUNGSKASTEN_02,
SICHERUNGSKASTEN_03,
SICHERUNGSKASTEN_04,
PRIVATJET_01,
PRIVATJET_02,
TRANSFORMATORSTATION_01A,
TRANSFORMATORSTATION_01B,
OELTANK_01,
OELTANK_02_LARGE,
OELTANK_02_MEDIUM,
OELTANK_02_SMALL,
OELTANK_03,
OELTANK_04,
GANGWAY_ANTRIEB,
GANGWAY_MAIN,
UNFALL_01,
UNFALL_02,
UNFALL_03,
UNFALL_04,
TRAINING_PALETTENBRAND, 
TRAINING_AUTO_BRAND,
WASSERTURM,
BAR_STUHL,
BAR_TISCH_GROSS,
BAR_TISCH_GROSS_STUEHLE,
BAR_TISCH_KLEIN,
BAR_TISCH_KLEIN_STUEHLE,
CARGO_CONTAINER_1,
CARGO_CONTAINER_2,
CARGO_CONTAINER_3,
CARGO_CONTAINER_4,
CARGO_CONTAINER_5,
CARGO_CONTAINER_6,
CARGO_CONTAINER_7,
CARGO_CONTAINER_8,
CARGO_CONTAINER_9,
CHEMIEKALIENFLACHE_6,
CHEMIEKALIENFLACHE_7,
GASTANK_01,
GEPAECKROLLER,
GOLFTASCHE,
HANDGEPAECK,
HANDTASCHE,
KARTON_01,
KARTON_02,
KARTON_03,
KARTON_04,
KARTON_05,
KARTON_06A,
KARTON_06B,
KARTON_06C,
KARTON_07,
KARTON_08,
KARTON_09,
KARTON_10,
KISSEN,
KOFFER_01,
KOFFER_02,
KOFFER_03,
KOFFER_04,
KOSMETIKKOFFER,
LAPTOPTASCHE,
MOTOROEL,
MUELLTONNE_ZU,
PAKET,
REISETASCHE_1,
REISETASCHE_5,
ROLLKOFFER,
RUCKSACK,
SCHLAFSACK,
TASCHE,
TRAGETASCHE,
VENT_1A,
VENT_1B,
VENT_2A,
VENT_2B,
VENT_3A,
VENT_3B,
VENT_3C,
VENT_3D,
VENT_3E,
VENT_3F,
VENT_3G,
VENT_4,
VENT_5,
VENT_6A,
VENT_6B,
HARTSCHALENKOFFER

	}	
	
	/// <summary>
	/// The usual path is STANDBY to WAIT_FOR_HEATING to BURNING or EXPLOSION_STARTED. BURNING drops
	/// back to WAIT_FOR_HEATING when the average temperature reaches zero or below, and killFire
	/// returns any mode to STANDBY.
	/// </summary>
	public enum ObjectMode
	{
		STANDBY,
		WAIT_FOR_HEATING,
		BURNING,
		EXPLOSION_STARTED
	};
	
	
	//configuration vars for designer
	public FIRETYP fireTyp;
	/// <summary>
	/// This only decides which preset's firePosition list receives this transform, because Start
	/// reloads firePreset from fireTyp afterwards.
	/// </summary>
	public bool onlyIndirectInflameable = false;
	/// <summary>
	/// When true, scanNow never registers the object, but burn and inflameOnActivate can still
	/// start it.
	/// </summary>
	public bool onlyDirectInflameable = false;
	/// <summary>
	/// A scan only proceeds while this equals GameGlobals.innenbrandActive.
	/// </summary>
	public bool InnenbrandObjekt = false;
	/// <summary>
	/// This is the ignition threshold for heatingTemperature in WAIT_FOR_HEATING. inflameOnActivate
	/// sets heatingTemperature 0.1 above it, so ignition usually follows in the same Update unless
	/// water cooling pulls it back below.
	/// </summary>
	public float zuendtemperatur = (10f);
	public bool explosive = false;
	/// <summary>
	/// This starts the STANDBY scan even without scanNow and is cleared once the object registers.
	/// </summary>
	public bool inflameOnActivate = false;
	/// <summary>
	/// Two objects register as neighbours when their distance is below the sum of their radii.
	/// Others also use this value as the cutoff for the heat they take from this object.
	/// </summary>
	public float radius = (10f);
	/// <summary>
	/// Value 0 selects explosionplane_01 with height scale 0.5, and any other value selects
	/// explosionplane_02 with 1.0.
	/// </summary>
	public int explosionTyp = (1);
	/// <summary>
	/// This scales the explosion plane, the shockwave at 0.15 times this size, and the damage
	/// range, which is a squared distance below 50 times this size.
	/// </summary>
	public float explosionSize = (1f);
	/// <summary>
	/// This is recomputed from zero on every WAIT_FOR_HEATING frame and is in degrees per second.
	/// </summary>
	public float totalExternalHeating = (0.0f);
	
	/// <summary>
	/// This is the mean world position of all preset points, computed only in Start. Water checks
	/// in externalFireHeatingCalculation measure from it, so it does not follow later movement.
	/// </summary>
	public Vector3 fireCenterWorldPos;
	public enum FIRE_TYP_SIZE
	{
		VERY_SMALL,
		SMALL,
		MEDIUM,
		LARGE,
		VERY_LARGE
	};
	/// <summary>
	/// This selects every internal_/external tuning value in Start and the starting flame
	/// temperature in startFire.
	/// </summary>
	public FIRE_TYP_SIZE fireTypSize;
	public bool status = false; //is burning or not
	
	/// <summary>
	/// This is the mean of fireTemperature over all points, including negative values left by water
	/// cooling. Other objects read it for their external heating, and it is held at 1000 during the
	/// explosion delay.
	/// </summary>
	public float averageTemperature = (0.0f);
	/// <summary>
	/// This accumulates in WAIT_FOR_HEATING, and deleteFire resets it to 0, so a fire that went out
	/// has to heat up again from zero.
	/// </summary>
	public float heatingTemperature = (0.0f);
	/// <summary>
	/// This is also the row index into fireSystem.burningObjectsDistanceTable, so external heating
	/// requires a registered ID of 0 or more.
	/// </summary>
	public int fireObjectID = (-1); //my id within the burningObjectsList in FireSystem
	//control
	public bool burn = false;
	public bool scanNow = false;	
	public bool killFire = false;
	private FirePreset firePreset;
	private FireWaterSystem fireSystem;
	/// <summary>
	/// This is the sum of starting points and fire points, and it sizes every per-point array.
	/// </summary>
	public int MAX_FIREPOINTS;
	public ObjectMode objectMode = ObjectMode.STANDBY;
	/// <summary>
	/// These templates are copied from GameGlobals in Start and instantiated per point.
	/// </summary>
	private GameObject fireplane_01;
	private GameObject fireplane_02;
	private GameObject fireplane_03;
	private GameObject fireplane_04;
	private GameObject explosionplane_01;
	private GameObject explosionplane_02;
	private GameObject explosionShockwave;
	private GameObject firelight;
	private GameObject sfxFireSmall;
	private GameObject sfxFireBig;
	private GameObject sfxExplosion_01;
	private GameObject sfxExplosion_02;
	private GameObject sfxExplosion_03;
	
	/// <summary>
	/// The per-point arrays are allocated by createFireStructure and set to null by deleteFire.
	/// Starting points come first, so for indices below the starting point count the light and
	/// audio entries belong to the flame at the same index.
	/// </summary>
	private bool[] fireActive;	
	private Vector3[] firePos;
	private float[] fireSize;
	private GameObject[] fireObject;
	public float[] fireTemperature;
	
	private GameObject[] fireLights;
	private GameObject[] fireAudioSources;
	/// <summary>
	/// This is a flattened MAX_FIREPOINTS by MAX_FIREPOINTS matrix, where entry i*MAX_FIREPOINTS+j
	/// weights the heat that point i passes to point j.
	/// </summary>
	private float[] fireHeatingTable;
	private int scanIterations;
	
	
	private GameObject mainCamera;
	
	/// <summary>
	/// After startFire this equals MAX_FIREPOINTS, while audio sources and lights exist only for
	/// starting points.
	/// </summary>
	public int firePlanesActive;
	public  int audioSourcesActive;
	public  int fireLightsActive;
	/// <summary>
	/// This cycles through 0 to 7 in Update, and playerCollisionTest checks only every eighth point
	/// from this offset, so each point is tested once every eight frames.
	/// </summary>
	private int collisionDetectionDelay;
	
	/// <summary>
	/// The internal_ values tune flame-level behaviour. internal_maxDist is compared with a squared
	/// distance, so for LARGE the value 9 means water within 3 units.
	/// </summary>
	private float internal_maxDist;
	public float internal_maxTemperature;
	private float internal_waterCoolingFactor;
	private float internal_waterEnergyDecreaseFactor;
	private float internal_temperatureHeatingFactor;
	private float internal_fireSizeFactor;
	private int internal_waterSmokeCreationWeighting;
	private int internal_smokeCreationWeighting;
	private int internal_funkenCreationWeighting;
	private float internal_funkenSize;
	private float internal_soundVolumeFactor;
	private float internal_lightPowerFactor;
	private float internal_lightRangeFactor;
	
	/// <summary>
	/// These tune the object-level cooling while waiting, measured from fireCenterWorldPos.
	/// externalMaxDist and maxFireCollisionDistance are compared with squared distances.
	/// </summary>
	private float externalMaxDist;
	private float externalWaterCoolingFactor;
	private float externalWaterEnergyDecreaseFactor;
	private float maxFireCollisionDistance;
	
	/// <summary>
	/// This holds the seconds left between the explosion visuals and the damage and destruction,
	/// and it starts at 0.3.
	/// </summary>
	private float waitForDisable;
	/// <summary>
	/// This guards the one-time work in Start, because SetFireTyp calls Start again.
	/// </summary>
	private bool hasStarted = false;
	
	
	
	/// <summary>
	/// Destroy on the component is deferred until the end of the frame, so the resets below still
	/// run even when checkBlockedAreas removes it.
	/// </summary>
	void Awake()
	{
		checkBlockedAreas();
		scanNow = false;
		burn = false;
		killFire = false;
		status = false;
		fireObjectID = -1;
		
		objectMode = ObjectMode.STANDBY;
		
	}

	/// <summary>
	/// Returns false only when the position lies in the half-open rectangle with x in [xleft,
	/// xright) and z in [zbottom, ztop). For example, x=200 and z=100 fall inside the rectangle
	/// used below, which gives false.
	/// </summary>
	private bool testBoundary(float xleft, float xright,float ztop,float zbottom){

		if(this.gameObject.transform.position.x >=(xleft))
		{
			if(this.gameObject.transform.position.x<(xright))
			{
				if(this.gameObject.transform.position.z<(ztop))
				{
					if(this.gameObject.transform.position.z>=(zbottom))
					{
						return false;
					}
				}
			}
		}
		
		return true;
		
	}
	
	
	/// <summary>
	/// Only this FireObject component is removed, and the GameObject itself stays in the scene.
	/// </summary>
	private void checkBlockedAreas()
	{
		bool alive=true;
		//edelbahn
		alive=testBoundary(134.1f,255.83f,134.19f,77.87f);
		if (alive == false)
		   Destroy(this.gameObject.GetComponent<FireObject>());
		
		
	}
	
	
	
	/// <summary>
	/// On a repeat call hasStarted is true, so Start skips the scene counter, the firePosition
	/// registration and the fireObjectID reset. It still recomputes MAX_FIREPOINTS, the centre and
	/// the tuning values.
	/// </summary>
	public void SetFireTyp(FIRETYP newFireTyp)
	{
		this.fireTyp=newFireTyp;
		this.firePreset = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>().firePresets[(int)fireTyp].GetComponent<FirePreset>();
		this.Start();
		
	}
	
	void Start () {
		
		mainCamera = GameGlobals.mainCamera;
		fireSystem = GameGlobals.fireSystem;
		// Counts this object into the scene total only once, even if Start runs again.
		if(hasStarted==false)
			fireSystem.fireObjectsInScene ++;
		
		
		if(this.autoActivate==true && hasStarted==false)
		{
			if(this.onlyIndirectInflameable==false)
			{	
				this.firePreset = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>().firePresets[(int)fireTyp].GetComponent<FirePreset>();
			}else
			{
				this.firePreset = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>().firePresets[0].GetComponent<FirePreset>();
			}
			
		// Array.Resize puts a new, longer array into the preset's field, which all objects using
		// that preset share, and this transform fills the new last slot.
		int length = this.firePreset.firePosition.Length;
		Array.Resize(ref this.firePreset.firePosition, (length+1));
		this.firePreset.firePosition[length]=gameObject.transform;
		
		}
		// This reload means the later code always works on the fireTyp preset, whatever the branch
		// above chose.
		this.firePreset = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>().firePresets[(int)fireTyp].GetComponent<FirePreset>();
		MAX_FIREPOINTS = this.firePreset.startingPointsPos.Length + firePreset.firePointsPos.Length;
		
		//calculate Mass center;
		float xx = 0;
		float yy = 0;
		float zz = 0;
		
		for(int i=0;i<this.firePreset.startingPointsPos.Length;i++)
		{
			Vector3 tempPos;
			
			tempPos = this.gameObject.transform.TransformPoint(firePreset.startingPointsPos[i]);
			
			xx+=tempPos.x;
			yy+=tempPos.y;
			zz+=tempPos.z;
		}
		
		for(int i=0;i<this.firePreset.firePointsPos.Length;i++)
		{
			Vector3 tempPos;
			
			tempPos = this.gameObject.transform.TransformPoint(firePreset.firePointsPos[i]);
			
			xx+=tempPos.x;
			yy+=tempPos.y;
			zz+=tempPos.z;
		}
		
		this.fireCenterWorldPos.x=xx/MAX_FIREPOINTS;
		this.fireCenterWorldPos.y=yy/MAX_FIREPOINTS;
		this.fireCenterWorldPos.z=zz/MAX_FIREPOINTS;
		
		
		
		//get other gameobjects
		this.fireplane_01 = GameGlobals.fireplane_01;
		this.fireplane_02 = GameGlobals.fireplane_02;
		this.fireplane_03 = GameGlobals.fireplane_03;
		this.fireplane_04 = GameGlobals.fireplane_04;
		this.explosionplane_01 = GameGlobals.explosionplane_01;
		this.explosionplane_02 = GameGlobals.explosionplane_02;
		this.explosionShockwave = GameGlobals.explosionShockwave;
		this.firelight = GameGlobals.firelight;
		this.sfxFireBig = GameGlobals.sfxFireBig;
		this.sfxFireSmall = GameGlobals.sfxFireSmall;
		this.sfxExplosion_01 = GameGlobals.sfxExplosion_01;
		this.sfxExplosion_02 = GameGlobals.sfxExplosion_02;
		this.sfxExplosion_03 = GameGlobals.sfxExplosion_03;
		
		averageTemperature = 0;
		scanIterations=0;
		scanNow = false;
		status = false;
		// The ID is kept on a repeat Start, so a rerun through SetFireTyp keeps the registration
		// slot.
		if(hasStarted==false)
			fireObjectID =-1;
		hasStarted = true;
		
		// The creation weightings are thresholds against Random.Range(0,100), which returns 0 to
		// 99. A smoke weighting of 95 means a 5% chance per point per frame, and a water-smoke
		// weighting of 70 (values above 70) gives 29%.
		if(fireTypSize==FIRE_TYP_SIZE.VERY_SMALL)
		{	
			
			this.internal_maxDist=0.25f;
			this.internal_maxTemperature = 40;
			this.internal_temperatureHeatingFactor = 0.00125f;
			this.internal_waterCoolingFactor = 10;
			this.internal_waterEnergyDecreaseFactor = 2.5f;
			this.internal_waterSmokeCreationWeighting = 94;
			this.internal_smokeCreationWeighting = 95;
			this.internal_funkenCreationWeighting = 95;
			this.internal_funkenSize = 0.5f;
			this.internal_fireSizeFactor = 0.005f;
			this.internal_soundVolumeFactor = 0.25f;
			this.internal_lightPowerFactor = 0.1f;
			this.internal_lightRangeFactor = 2f;
			
			this.externalMaxDist = 0.5f;
			this.externalWaterCoolingFactor = 0.5f;
			this.externalWaterEnergyDecreaseFactor = 1.0f;
			this.maxFireCollisionDistance = 1.0f;
			
		}
		else if(fireTypSize==FIRE_TYP_SIZE.SMALL)
		{	
			this.internal_maxDist=1;
			this.internal_maxTemperature = 100;
			this.internal_temperatureHeatingFactor = 0.0025f;
			this.internal_waterCoolingFactor = 13;
			this.internal_waterEnergyDecreaseFactor = 1.3f;
			this.internal_waterSmokeCreationWeighting = 70;
			this.internal_smokeCreationWeighting = 95;
			this.internal_funkenCreationWeighting = 95;
			this.internal_funkenSize = 0.8f;
			this.internal_fireSizeFactor = 0.0075f;
			this.internal_soundVolumeFactor = 0.5f;
			this.internal_lightPowerFactor = 0.2f;
			this.internal_lightRangeFactor = 2.5f;
			
			this.externalMaxDist = 1.0f;
			this.externalWaterCoolingFactor = 8.0f;
			this.externalWaterEnergyDecreaseFactor = 1.0f;
			// The value is stored already squared (1.5*1.5 = 2.25) because it is compared with
			// sqrMagnitude.
			this.maxFireCollisionDistance = 1.5f*1.5f;
			
		}
		else if(fireTypSize==FIRE_TYP_SIZE.MEDIUM)
		{	
			this.internal_maxDist=1.69f;
			this.internal_maxTemperature = 150;
			this.internal_temperatureHeatingFactor = 0.004f;
			this.internal_waterCoolingFactor = 11;
			this.internal_waterEnergyDecreaseFactor = 1.3f;
			this.internal_waterSmokeCreationWeighting = 60;
			this.internal_smokeCreationWeighting = 95;
			this.internal_funkenCreationWeighting = 95;
			this.internal_funkenSize = 1.0f;
			this.internal_fireSizeFactor = 0.0085f;
			this.internal_soundVolumeFactor = 0.5f;
			this.internal_lightPowerFactor = 0.3f;
			this.internal_lightRangeFactor = 3f;
			
			this.externalMaxDist = 2f;
			this.externalWaterCoolingFactor =6f;
			this.externalWaterEnergyDecreaseFactor = 1.0f;
			this.maxFireCollisionDistance = 2.0f*2.0f;
		}
		else if(fireTypSize==FIRE_TYP_SIZE.LARGE)
		{	
			this.internal_maxDist=9;
			this.internal_maxTemperature = 300;
			this.internal_temperatureHeatingFactor = 0.010f;
			this.internal_waterCoolingFactor = 9;
			this.internal_waterEnergyDecreaseFactor = 1.3f;
			this.internal_waterSmokeCreationWeighting = 50;
			this.internal_smokeCreationWeighting = 95;
			this.internal_funkenCreationWeighting = 70;
			this.internal_funkenSize = 1.5f;
			this.internal_fireSizeFactor = 0.010f;
			this.internal_soundVolumeFactor = 0.75f;
			this.internal_lightPowerFactor = 0.5f;
			this.internal_lightRangeFactor = 5f;
			
			this.externalMaxDist = 4f;
			this.externalWaterCoolingFactor = 4f;
			this.externalWaterEnergyDecreaseFactor = 1.0f;
			this.maxFireCollisionDistance = 4.0f*4.0f;
		}
		else
		{	
			this.internal_maxDist=64;
			this.internal_maxTemperature = 350;
			this.internal_temperatureHeatingFactor = 0.05f;
			this.internal_waterCoolingFactor = 7;
			this.internal_waterEnergyDecreaseFactor = 1.3f;
			this.internal_waterSmokeCreationWeighting = 40;
			this.internal_smokeCreationWeighting = 95;
			this.internal_funkenCreationWeighting = 95;
			this.internal_funkenSize = 2.0f;
			this.internal_fireSizeFactor = 0.020f;
			this.internal_soundVolumeFactor = 1.0f;
			this.internal_lightPowerFactor = 1.0f;
			this.internal_lightRangeFactor = 10f;
			
			this.externalMaxDist = 8f;
			this.externalWaterCoolingFactor = 2f;
			this.externalWaterEnergyDecreaseFactor = 1.0f;
			this.maxFireCollisionDistance = 10.0f * 10.0f;
		}
		
	}
	
	/// <summary>
	/// This runs both at registration and again at ignition, and the second call replaces the
	/// still-empty arrays from the first. It creates no GameObjects, so startFire must follow
	/// before the object counts as burning.
	/// </summary>
	void createFireStructure()
	{
		
		fireActive = new bool[MAX_FIREPOINTS];
		firePos = new Vector3[MAX_FIREPOINTS];
		fireSize = new float[MAX_FIREPOINTS];
		fireObject = new GameObject[MAX_FIREPOINTS];
		fireTemperature = new float[MAX_FIREPOINTS];
		fireLights = new GameObject[MAX_FIREPOINTS];
		// With 10 points this is 100 floats, so memory grows with the square of the point count.
		fireHeatingTable = new float[MAX_FIREPOINTS*MAX_FIREPOINTS];
		fireAudioSources = new GameObject[MAX_FIREPOINTS];
		
		for(int i=0;i<MAX_FIREPOINTS;i++)
		{
			fireActive[i] = false;
			fireObject[i] = null;
		}
		
		firePlanesActive=0;
		fireLightsActive=0;
		audioSourcesActive=0;
		averageTemperature = 0;
		heatingTemperature = 0;
	}
	
	/// <summary>
	/// Stops and destroys every light, sound and flame instance, then drops all arrays. When the
	/// arrays were never allocated, it only resets the counters and temperatures.
	/// </summary>
	void deleteFire()
	{

		
		if(fireObject!=null)
		{
			for(int i=0;i<MAX_FIREPOINTS;i++)
			{
				if(fireAudioSources[i]!=null)
				{
					fireAudioSources[i].GetComponent<AudioSource>().Stop();
 					Destroy(fireAudioSources[i]);
					fireAudioSources[i]=null;
				}
				
				if(fireLights[i]!=null)
				{
					Destroy(fireLights[i]);
					fireLights[i]=null;
				}
				
				if(fireObject[i]!=null)
				{
					Destroy(fireObject[i]);
					fireObject[i] = null;
					fireTemperature[i] = -1;
				}
			}

		}
		
		fireActive =null;
		firePos = null;
		fireSize = null;
		fireObject = null;
		fireTemperature = null;
		fireLights =null;
		fireAudioSources = null;
		fireHeatingTable = null;
		
		scanNow=false;
		scanIterations=0;
		firePlanesActive=0;
		
		
		status = false;
		averageTemperature = 0;
		heatingTemperature = 0;
		
		
	}
	
	/// <summary>
	/// This requires createFireStructure first. Starting points get a visible flame at scale 0.01,
	/// a light and a sound, while fire points get a hidden flame at temperature 0 that internal
	/// heating later lights.
	/// </summary>
	void startFire()
	{
		this.firePlanesActive=0;
		this.audioSourcesActive=0;
		this.fireLightsActive=0;
		

		
		int firePointsCount=this.firePreset.firePointsPos.Length;
		int startingPointsCount=this.firePreset.startingPointsPos.Length;
		//starting Points
		for(int i=0;i<startingPointsCount;i++)
		{
			
			// firePower starts at 0, and internalFireHeatingCalculation sets it from temperature
			// every frame.
			this.fireLights[fireLightsActive]=(GameObject)Instantiate(firelight);
			
			this.fireLights[fireLightsActive].transform.parent = gameObject.transform;
			this.fireLights[fireLightsActive].transform.localPosition=firePreset.startingPointsPos[i];
				
			
			this.fireLights[fireLightsActive].active = true;
			this.fireLights[fireLightsActive].GetComponent<FireLight>().firePower=0;
			
			// The starting temperature depends on size. VERY_SMALL starts at 2, the lowest value
			// that internal heating still treats as a heat source.
			if(fireTypSize==FIRE_TYP_SIZE.VERY_SMALL)
			{
				this.fireAudioSources[audioSourcesActive] = (GameObject) Instantiate(sfxFireSmall);
				this.fireLights[fireLightsActive].GetComponent<FireLight>().fireRange=1;
				fireTemperature[firePlanesActive]=2;
				
			}else if(fireTypSize==FIRE_TYP_SIZE.SMALL)
			{
				this.fireAudioSources[audioSourcesActive] = (GameObject) Instantiate(sfxFireSmall);
				this.fireLights[fireLightsActive].GetComponent<FireLight>().fireRange=2;
				fireTemperature[firePlanesActive]=5;
				
			}else if(fireTypSize==FIRE_TYP_SIZE.MEDIUM)
			{
				this.fireAudioSources[audioSourcesActive] = (GameObject) Instantiate(sfxFireSmall);
				this.fireLights[fireLightsActive].GetComponent<FireLight>().fireRange=5;
				fireTemperature[firePlanesActive]=10;
				
			}else if(fireTypSize==FIRE_TYP_SIZE.LARGE)
			{
				this.fireAudioSources[audioSourcesActive] = (GameObject) Instantiate(sfxFireBig);
				this.fireLights[fireLightsActive].GetComponent<FireLight>().fireRange=25;
				fireTemperature[firePlanesActive]=25;
				
			}else
			{
				this.fireAudioSources[audioSourcesActive] = (GameObject) Instantiate(sfxFireBig);
				this.fireLights[fireLightsActive].GetComponent<FireLight>().fireRange=50;
				fireTemperature[firePlanesActive]=50;
			}
			
			fireAudioSources[audioSourcesActive].active=true;
			fireAudioSources[audioSourcesActive].transform.parent = gameObject.transform;
			fireAudioSources[audioSourcesActive].transform.localPosition = firePreset.startingPointsPos[i];
			// The sound starts silent, and its volume follows the point's temperature later.
			fireAudioSources[audioSourcesActive].GetComponent<AudioSource>().volume=0.0f;
			fireAudioSources[audioSourcesActive].GetComponent<AudioSource>().Play();
			
			// The integer Random.Range excludes its upper bound, so values 0 to 3 pick each of the
			// four plane templates equally often.
			switch(UnityEngine.Random.Range(0,4))
			{
			
			case(0):
			this.fireObject[firePlanesActive] = (GameObject)Instantiate(fireplane_01);
			break;
			case(1):
			this.fireObject[firePlanesActive] = (GameObject)Instantiate(fireplane_02);
			break;
			case(2):
			this.fireObject[firePlanesActive] = (GameObject)Instantiate(fireplane_03);
			break;
			default:
			this.fireObject[firePlanesActive] = (GameObject)Instantiate(fireplane_04);
			break;
			} 
			
			this.fireActive[firePlanesActive]=true;
			this.fireSize[firePlanesActive]=0.01f;
			this.fireObject[firePlanesActive].transform.parent = gameObject.transform;
			this.firePos[firePlanesActive]=firePreset.startingPointsPos[i];
			this.fireObject[firePlanesActive].transform.localPosition=firePos[firePlanesActive];
			this.fireObject[firePlanesActive].transform.localScale = new Vector3(fireSize[firePlanesActive],fireSize[firePlanesActive],fireSize[firePlanesActive]);
			this.firePlanesActive++;
			this.audioSourcesActive++;
			this.fireLightsActive++;
			
		}
		
		
		//fire points
		for(int i=0;i<firePointsCount;i++)
		{
			
			switch(UnityEngine.Random.Range(0,4))
			{
			
			case(0):
			this.fireObject[firePlanesActive] = (GameObject)Instantiate(fireplane_01);
			break;
			case(1):
			this.fireObject[firePlanesActive] = (GameObject)Instantiate(fireplane_02);
			break;
			case(2):
			this.fireObject[firePlanesActive] = (GameObject)Instantiate(fireplane_03);
			break;
			default:
			this.fireObject[firePlanesActive] = (GameObject)Instantiate(fireplane_04);
			break;
			} 
			
			FireTextureAnimator anim= fireObject[firePlanesActive].GetComponent<FireTextureAnimator>();
			// The float Random.Range includes both bounds, which gives an animation speed from 10
			// to 15.
			anim.speed=10+UnityEngine.Random.Range(0f,5f);
			
			this.fireObject[firePlanesActive].transform.parent = gameObject.transform;
			this.firePos[firePlanesActive]=firePreset.firePointsPos[i];
			this.fireSize[firePlanesActive]=0.0f;
			this.fireTemperature[firePlanesActive]=0f;
  			this.fireObject[firePlanesActive].transform.localPosition=firePos[firePlanesActive];
			this.fireObject[firePlanesActive].transform.localScale = new Vector3(fireSize[firePlanesActive],fireSize[firePlanesActive],fireSize[firePlanesActive]);
			// The plane stays hidden until internal heating gives the point a temperature above 0.
			this.fireObject[firePlanesActive].active=false;
			
			this.fireActive[firePlanesActive]=true;
			this.firePlanesActive++;
			
			
		}
		
		//calc fireHeatingTable
		float calcDist=1;
		
		if(fireTypSize==FIRE_TYP_SIZE.SMALL)
		{
			calcDist=2;
		}else if(fireTypSize==FIRE_TYP_SIZE.MEDIUM)
		{
			calcDist=5;
		}else if(fireTypSize==FIRE_TYP_SIZE.LARGE)
		{
			calcDist=8;
		}else if(fireTypSize==FIRE_TYP_SIZE.VERY_LARGE)
		{
			calcDist=12;
		}
		
		// Pairs closer than calcDist get weight calcDist/dist². For MEDIUM (5), points 2 apart
		// give 1.25 and points 6 apart give 0. The diagonal gives 5/0, which is Infinity, but
		// internal heating skips j==i, so it is never read.
		for(int i=0;i<firePlanesActive;i++)
		{
			for(int j =0;j<firePlanesActive;j++)
			{
				float dist =  Vector3.Distance(firePos[i],firePos[j]);
				
				
				if(dist<calcDist)
				{
					
					fireHeatingTable[i*MAX_FIREPOINTS+j] = calcDist/(dist*dist);
				}else
				{
					fireHeatingTable[i*MAX_FIREPOINTS+j] = 0;
				}
			}
		}
		
		
	}
	
	/// <summary>
	/// Each other registered object within its own radius adds averageTemperature*0.05/dist⁴. For
	/// example, 100 degrees at distance 2 gives 100*0.05/16 = 0.3125 per second.
	/// </summary>
	void externalFireHeatingCalculation()  //heating from external sources
	{
		this.totalExternalHeating=0f;
		
		for(int i=0;i<fireSystem.MAX_BURNABLE_OBJECTS;i++)
		{
			if(fireSystem.burningObjectsList[i]!=null && i!=this.fireObjectID)
			{
				
				
				float tempTemperature = fireSystem.burningObjectsList[i].GetComponent<FireObject>().averageTemperature;
				float tempDist = fireSystem.burningObjectsDistanceTable[this.fireObjectID,i];
				
				if(tempDist<fireSystem.burningObjectsList[i].GetComponent<FireObject>().radius)
				{
					this.totalExternalHeating+= tempTemperature*0.05f/(tempDist*tempDist*tempDist*tempDist);
				}
			}
		}
		

		this.heatingTemperature+=Time.deltaTime*this.totalExternalHeating;
		
		// Starting at the fire system's frameDelayWaterCheck offset with a step of 8, each frame
		// checks one eighth of the water planes.
		for(int i=this.fireSystem.frameDelayWaterCheck;i<fireSystem.MAX_WATER_PLANES;i+=8)
		{
			if(fireSystem.waterActive[i]==true)
			{
				// Cooling stops once heatingTemperature falls to -50, which limits how far water
				// can push it below zero.
				if(((this.fireCenterWorldPos-fireSystem.waterPos[i]).sqrMagnitude<this.externalMaxDist) && this.heatingTemperature>-50)
				{
					// Cooling grows with the square of the water energy. For example, energy 2
					// with the MEDIUM factor 6 removes 24 per second, and each water plane in
					// range loses energy as it cools.
					this.heatingTemperature-= Time.deltaTime*(fireSystem.waterEnergy[i]*fireSystem.waterEnergy[i])*this.externalWaterCoolingFactor;
					fireSystem.waterEnergy[i]-=Time.deltaTime*this.externalWaterEnergyDecreaseFactor;
				}
			
			}
				
		}
	}
	
	
	/// <summary>
	/// Each point spreads heat to every other point, so one frame costs firePlanesActive squared
	/// table lookups.
	/// </summary>
	void internalFireHeatingCalculation()  //heating from inside flames spreading
	{
		for(int i=0;i<this.firePlanesActive;i++)
		{
		
			float tempTemp = this.fireTemperature[i];
			
			// Points below 2 contribute no heat to others.
			if(tempTemp<2) tempTemp=0;
			
			
			for(int j=0;j<this.firePlanesActive;j++)
			{
				if(j!=i)
				{
					// The gain is deltaTime*weight*temperature*factor. For MEDIUM, a point at 10
					// passing through weight 1.25 with factor 0.004 adds 0.05 per second.
					fireTemperature[j]+=Time.deltaTime*fireHeatingTable[i*MAX_FIREPOINTS+j]*(tempTemp*internal_temperatureHeatingFactor);
					if(fireTemperature[j]>=this.internal_maxTemperature)
					{
						this.fireTemperature[j]=this.internal_maxTemperature;
					}
					
					if(this.fireTemperature[j]>0)
					{
						this.fireObject[j].active=true;
						
						// The size follows temperature linearly. For MEDIUM at 150, this gives
						// 1.275 before the +0.05 that LateUpdate adds.
						this.fireSize[j] = fireTemperature[j] * this.internal_fireSizeFactor;
					}else
					{
						this.fireObject[j].active=false;
					}
					
				}
			
			}
			
			for(int j=this.fireSystem.frameDelayWaterCheck;j<this.fireSystem.MAX_WATER_PLANES;j+=8)
			{
				if(this.fireSystem.waterActive[j]==true)
				{
					if(((this.fireObject[i].transform.position-this.fireSystem.waterPos[j]).sqrMagnitude<this.internal_maxDist)&& this.fireTemperature[i]>-50)
					{
						// Unlike the external cooling, this is linear in the water energy.
						this.fireTemperature[i]-= Time.deltaTime*this.fireSystem.waterEnergy[j]*this.internal_waterCoolingFactor;
						this.fireSystem.waterEnergy[j]-=Time.deltaTime*this.internal_waterEnergyDecreaseFactor;
						if(UnityEngine.Random.Range(0,100)>this.internal_waterSmokeCreationWeighting)
						{
							this.fireSystem.createWatersmokePlane(this.fireObject[i].transform.position,this.fireSize[i]*0.5f);
						}
					}
				}
				
			}
			
			if(fireTemperature[i]>0)
			{
			
				// With weighting 95 this is a 5% chance per burning point per frame, and LARGE's
				// 70 makes it 30%.
				if(UnityEngine.Random.Range(0,100)>=this.internal_funkenCreationWeighting)
				{
					this.fireSystem.createFunken(this.internal_funkenSize,this.fireObject[i].transform.position);
				}
				if(this.fireTemperature[i]>=5 && UnityEngine.Random.Range(0,100)>=this.internal_smokeCreationWeighting)
				{
					this.fireSystem.createSmokePlane(fireTypSize,fireSize[i],this.fireObject[i].transform.position);
				}
			}
			
			
			
		}
		
		// Only starting points have audio and light. A MEDIUM point at 75 of its 150 maximum gets
		// light power 0.5*0.3 = 0.15, range 1.5, and volume sfx_volume*0.25.
		for(int i=0;i<this.audioSourcesActive;i++)
		{
			this.fireAudioSources[i].GetComponent<AudioSource>().volume=GameGlobals.sfx_volume*(this.fireTemperature[i]/internal_maxTemperature*this.internal_soundVolumeFactor);
			
			this.fireLights[i].GetComponent<FireLight>().firePower=this.fireTemperature[i]/internal_maxTemperature*this.internal_lightPowerFactor;
			this.fireLights[i].GetComponent<FireLight>().fireRange=this.fireTemperature[i]/internal_maxTemperature*this.internal_lightRangeFactor;       
		}
		
		
		averageTemperature=0;
		for(int i=0;i<MAX_FIREPOINTS;i++)
		{
			averageTemperature+=fireTemperature[i];
		}
		averageTemperature = averageTemperature / MAX_FIREPOINTS;
		
		// When the average falls to zero or below, the flames are torn down and the object waits
		// to heat again. The registration slot in burningObjectsList is kept.
		if(averageTemperature<=0)
		{
			deleteFire();
			status=false;
			objectMode = ObjectMode.WAIT_FOR_HEATING;
			
		}
	}
	
	void playerCollisionTest()
	{
		// The single | evaluates every comparison, but the result is the same as with ||, so there
		// is no damage while driving, in free flight, as the robot or while sleeping.
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN | GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FREEFLIGHT | GameGlobals.player_mode == GameGlobals.PLAYER_MODE.ROBOTER | GameGlobals.player_mode == GameGlobals.PLAYER_MODE.SCHLAFEN)
			return;
		for(int i=this.collisionDetectionDelay; i<this.firePlanesActive; i+=8)
		{
			if(this.fireTemperature[i]>0)
			{
				float tempDist = (GameGlobals.player.position - this.fireObject[i].transform.position).sqrMagnitude;
				
				if(tempDist < this.maxFireCollisionDistance)
				{
					// For LARGE (16), a squared distance of 4 gives (1-0.25)*0.5 = 0.375. A
					// temperature of 150 of 300 gives 0.25, so damage grows by 0.09375 per second
					// on the frames this point is checked.
					float tempDistFactor = (1.0f - ( tempDist / this.maxFireCollisionDistance))*0.5f;
					
					
					float tempTempFactor = (this.fireTemperature[i]/this.internal_maxTemperature) * 0.5f;
					
					GameGlobals.playerDamage += Time.deltaTime * tempDistFactor * tempTempFactor;
				}
				
				
			}
		}
	}
	
	void Update ()
	{
		// The pre-increment followed by a mask with 7 wraps the counter, so 7 becomes 8 & 7, which
		// is 0.
		this.collisionDetectionDelay = (++this.collisionDetectionDelay) & 7;
		
		// The burningObjectsList slot is not cleared here. In the eviction path the evicting
		// object has already written itself into that slot.
		if(killFire==true)
		{
			deleteFire();
			objectMode = ObjectMode.STANDBY;
			status = false;
			killFire = false;
			fireObjectID = -1;
			totalExternalHeating = 0;
			
			return;
		}
		
		
		if(objectMode == ObjectMode.STANDBY)
		{
			
			// Direct ignition skips the neighbour search and writes nothing to burningObjectsList.
			// It sets fireObjectID to 0 regardless.
			if(burn==true)
			{
				createFireStructure();
				startFire();
				objectMode = ObjectMode.BURNING;
				fireObjectID = 0;
				status = true;
				burn = false;
				Debug.Log("fireObject ID: " + fireObjectID);
				
			}else if((scanNow==true && this.onlyDirectInflameable==false && (GameGlobals.innenbrandActive == InnenbrandObjekt)) || inflameOnActivate==true) //waiting or loading
			{
				
				bool inserted = false;
				
				
				
				//search for near,burning objects
				for(int i=0;i<fireSystem.MAX_BURNABLE_OBJECTS && inserted==false;i++)
				{
					if(fireSystem.burningObjectsList[i]!=null)
					{
						
						Vector3 posIrgendeinObjekt = fireSystem.burningObjectsList[i].transform.position;
						
						if(Vector3.Distance(posIrgendeinObjekt,this.gameObject.transform.position)<(radius + fireSystem.burningObjectsList[i].GetComponent<FireObject>().radius)  )
						{
							for(int j=0;j<fireSystem.MAX_BURNABLE_OBJECTS && inserted==false;j++)
							{
								
								if(fireSystem.burningObjectsList[j]==null)
								{
									//gefunden slot in dem niemand aufm Feuer registriert ist !!
									
									fireSystem.burningObjectsList[j]=this.gameObject;
									fireObjectID = j;
									this.averageTemperature=0;
									inserted = true;
									// The distance table is rebuilt so that this object's row
									// exists before externalFireHeatingCalculation reads it, in
									// the same frame.
									fireSystem.calculateDistanceTable();
									// Only the arrays are allocated here, and the flames come
									// later from startFire on ignition.
									this.createFireStructure();
									this.objectMode=ObjectMode.WAIT_FOR_HEATING;
									this.scanNow = false;
									this.status=false;
									if(this.inflameOnActivate==true)
									{
										this.inflameOnActivate=false;
										this.heatingTemperature=this.zuendtemperatur+0.1f;
									}
									
								}
							}
							
							// No free slot was found, so every slot is non-null and the
							// farthest-entry loop can read them all. Slot 0's position serves as
							// the reference point.
							if(inserted==false)
							{
								//objekte sind alle besetzt !!! ersetze objekt das am weitesten von KKKl weg ist
								float maxDistFound = 0;
								Vector3 posKKKL = fireSystem.burningObjectsList[0].transform.position;
								int positionAusraeumen=-1;
								
								for(int k=1;k<fireSystem.MAX_BURNABLE_OBJECTS;k++)
								{
									
									float tempDist = Vector3.Distance(fireSystem.burningObjectsList[k].transform.position,posKKKL);
									if(tempDist>maxDistFound)
									{
										maxDistFound=tempDist;
										positionAusraeumen=k;
									}
								}
								
								// An evicted entry must be farther from posKKKL than this object
								// and still waiting, not burning. If all distances were 0,
								// positionAusraeumen stays -1, but the && short-circuits before
								// that index is read.
								if(maxDistFound>Vector3.Distance(this.gameObject.transform.position,posKKKL) && fireSystem.burningObjectsList[positionAusraeumen].GetComponent<FireObject>().objectMode==FireObject.ObjectMode.WAIT_FOR_HEATING)
								{
									// The evicted object handles killFire in its own next Update
									// and returns to STANDBY.
									fireSystem.burningObjectsList[positionAusraeumen].GetComponent<FireObject>().killFire=true;
									fireSystem.burningObjectsList[positionAusraeumen]=this.gameObject;
									fireObjectID = positionAusraeumen;
									this.averageTemperature=0;
									inserted = true;
									fireSystem.calculateDistanceTable();
									this.createFireStructure();
									this.objectMode=ObjectMode.WAIT_FOR_HEATING;
									this.status=false;
									this.scanNow = false;
									if(this.inflameOnActivate==true)
									{
										this.inflameOnActivate=false;
										this.heatingTemperature=this.zuendtemperatur+0.1f;
									}
								}
								this.scanNow = false;
							}
							
							
						}
					}
				}
				
				// The outer search continues with other objects if this one did not get a slot.
				this.scanIterations++;
				if(this.scanIterations >= this.MAX_SCAN_ITERATIONS)
					this.scanNow=false;
				
			}else
			{
				this.scanNow=false;
			}
			
		}
		
		// This also runs in the same frame as a successful registration.
		if(this.objectMode == ObjectMode.WAIT_FOR_HEATING)
		{
			this.externalFireHeatingCalculation();
			
			if(this.heatingTemperature>=this.zuendtemperatur)
			{
				if(this.explosive==false)
				{
					// This call replaces the arrays from registration, which hold no instances
					// yet.
					createFireStructure();
					startFire();
					objectMode = ObjectMode.BURNING;
					status = true;
					
				}else
				{
					
					GameObject go;
					float heightScale;
					if(this.explosionTyp==0)
					{
						go = (GameObject)Instantiate(explosionplane_01);
						heightScale=0.5f;
					}else
					{
						go = (GameObject)Instantiate(explosionplane_02);
						heightScale=1.0f;
					}
					
					Vector3 tempPos;
					// For non-EXPLOSION types, a Renderer on this GameObject is required. For
					// example, bounds centre y 3 with size y 2 puts the bottom at 2, and
					// explosionSize 4 with heightScale 0.5 places the plane at y 4.
					if(this.fireTyp!=FIRETYP.EXPLOSION)
					{
						Bounds myBounds = this.GetComponent<Renderer>().bounds;
						tempPos = myBounds.center;
						
						float rMYD = (myBounds.center.y- myBounds.size.y/2);
					
						
						go.transform.position = new Vector3(tempPos.x,rMYD+this.explosionSize*heightScale,tempPos.z);
					}else
					{
						tempPos = this.gameObject.transform.position;
						
						go.transform.position = new Vector3(tempPos.x,0+this.explosionSize*heightScale,tempPos.z);	
					}
					// The explosion turns only around y to match the camera's yaw.
					go.transform.eulerAngles = new Vector3(0,mainCamera.transform.eulerAngles.y,0);
					go.transform.localScale = new Vector3(this.explosionSize,this.explosionSize,this.explosionSize);
					go.active=true;
					

					GameObject sfx_ex;
					
					if(UnityEngine.Random.Range(0,2)==0)
					{
						sfx_ex = (GameObject)Instantiate(sfxExplosion_01);
					}else
					{
						sfx_ex = (GameObject)Instantiate(sfxExplosion_02);
					}
					
					// For EXPLOSION the variable is reassigned to an _03 instance, and only that
					// instance is positioned and activated below.
					if(this.fireTyp==FIRETYP.EXPLOSION)
					{
						sfx_ex = (GameObject)Instantiate(sfxExplosion_03);
					}
					
					sfx_ex.transform.position=this.gameObject.transform.position;
					sfx_ex.active=true;
					
					go = (GameObject)Instantiate(explosionShockwave);
					go.transform.position=tempPos;
					go.transform.eulerAngles = new Vector3(0,mainCamera.transform.eulerAngles.y,0);
					// The shockwave scale is 0.15 times explosionSize, so explosionSize 4 gives
					// 0.6.
					go.transform.localScale = new Vector3(0.3f*(this.explosionSize/2),0.3f*(this.explosionSize/2),0.3f*(this.explosionSize/2));
					go.active=true;

					for(int i=0;i<64-16;i++) //EXPLOSIONSTEST
					{
						fireSystem.createSmokePlane(FIRE_TYP_SIZE.LARGE,1,this.gameObject.transform.position);
					}
					
					// From here Update counts down waitForDisable before damage and removal.
					objectMode = ObjectMode.EXPLOSION_STARTED;
					waitForDisable=0.3f;
					
				}
			}
		}
		
		if(this.objectMode == ObjectMode.EXPLOSION_STARTED)
		{
			this.waitForDisable-=Time.deltaTime;
			
			if(this.waitForDisable<=0)
			{
				
				if(GameGlobals.player_mode != GameGlobals.PLAYER_MODE.FREEFLIGHT && GameGlobals.player_mode != GameGlobals.PLAYER_MODE.ROBOTER && GameGlobals.player_mode != GameGlobals.PLAYER_MODE.SCHLAFEN)
				{
					
					float dist;
					if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN)
					{
						GameObject vehicle = GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle];
						dist = (vehicle.transform.position - this.gameObject.transform.position).sqrMagnitude;
						// Halving the squared distance in a vehicle means the player takes damage
						// from farther away than on foot.
						dist/=2;
					}else
					{
						dist = (GameGlobals.player.position - gameObject.transform.position).sqrMagnitude;
					}
					
					if(dist<50*this.explosionSize)
					{
						// With explosionSize 2 the limit is 100. A squared distance of 25 gives a
						// factor of 0.75 and a one-time damage of 2*0.5*0.5625 = 0.5625.
						dist = (1.0f - (dist/(50*this.explosionSize)));
						GameGlobals.playerDamage += this.explosionSize*0.5f*dist*dist;
					}
					
				}
				
				// The shared slot is freed before the object is deactivated and destroyed, so no
				// later lookup in the list reaches it.
				fireSystem.burningObjectsList[fireObjectID]=null;
				gameObject.SetActiveRecursively(false);			
				Destroy(this.gameObject);
				
			}else
			{
				// During the delay, the high average makes neighbours heat strongly through their
				// external heating.
				averageTemperature = 1000;
			}
		}
		
		
		if(this.objectMode == ObjectMode.BURNING)
		{
			this.internalFireHeatingCalculation();
			this.playerCollisionTest();
		}

	}
	
	/// <summary>
	/// This runs after every Update, so it uses the sizes from this frame. The +0.05 overrides
	/// startFire's 0.01 initial scale, and every plane faces the camera's yaw.
	/// </summary>
	void LateUpdate()
	{
		if(this.objectMode == ObjectMode.BURNING)
		{
			for(int i=0;i<MAX_FIREPOINTS;i++)
			{
				fireObject[i].transform.eulerAngles = new Vector3(0,mainCamera.transform.eulerAngles.y,0);
				fireObject[i].transform.localScale = new Vector3(fireSize[i]+0.05f,fireSize[i]+0.05f,fireSize[i]+0.05f);
			}
		}
		
	} 
}
