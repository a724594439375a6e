/*
 * Sets up a light-aircraft crash fire mission at a random location from the "location" markers
 * under the child "MissionenCrashSportflugzeug". Awake records the pose of each marker's six wreck
 * parts and explosion point, destroys the markers, and keeps the baseSetup objects as templates.
 * initMission, valid only after Awake, selects the location, requests the runway it blocks through
 * GameGlobals and instantiates a hidden wreck. Update then steps missionMode from 1 to 6 and back
 * to 0: wait for a runway closure, reveal the wreck once the camera is 400 units away, start the
 * fire, delay the alarm, wait for the fire to be out and clean up when the camera is far again.
 */
using UnityEngine;

public class MissionCrashSportmaschine : MonoBehaviour 
{
	/// <summary>
	/// Number of "location" markers; every per-location array has this length.
	/// </summary>
	private int MAX_LOCATIONS;
	/// <summary>
	/// 0 idle, 1 awaiting runway closure, 2 awaiting camera distance, 3 frame delay, 4 alarm timer,
	/// 5 fire active, 6 awaiting cleanup.
	/// </summary>
	public int missionMode;
	
	private FireWaterSystem fireSystem;
	private GameObject mainCamera;
	/// <summary>
	/// Alarm delay in seconds, counted down in mode 4.
	/// </summary>
	private float counter;

	private Vector3[] locationPos;
	private EinsatzRollfeldBlock.Rollfeld[] rollfeldToBlock;

	/// <summary>
	/// Indexed [location, part]: parts 0 to 5 are crash_part1 to crash_part6 and part 6 is the
	/// explosion, the same order as baseParts.
	/// </summary>
	private Vector3[,] objPartPosition;
	private Vector3[,] objPartRotation;
	private GameObject[] baseParts;
	/// <summary>
	/// Selected location index, set in initMission and read again when runways are released.
	/// </summary>
	private int einsatzLocation;
	private GameObject einsatzObjects;
	private GameObject locs;
	/// <summary>
	/// Copy of crash_part1: the fire origin and the reference point for the camera distance.
	/// </summary>
	private GameObject initialFireObject;
	private int frameCount;

	// Use this for initialization
	void Awake () 
	{
		missionMode = 0;
		counter			= 0;

		fireSystem = (GameObject.Find("FireSystem")).GetComponent<FireWaterSystem>();
		mainCamera = (GameObject.Find("MainCamera"));		
		
		// Ermitteln der Objekte des Flugzeugabsturzes
		MAX_LOCATIONS = 0;
		locs = base.gameObject.transform.Find("MissionenCrashSportflugzeug").gameObject;
		
		// First loop counts the markers; the second loop below fills the arrays in the same child
		// order.
		foreach (Transform child in locs.transform) 
		{
        	if (child.name == "location")
			{
				MAX_LOCATIONS += 1;
			}
		}
		
		GameObject[] parts = new GameObject[MAX_LOCATIONS];
		
		locationPos 	= new Vector3[MAX_LOCATIONS];
		rollfeldToBlock = new EinsatzRollfeldBlock.Rollfeld[MAX_LOCATIONS];
		
		int zaehlerPart = 0;
		
		foreach (Transform child in locs.transform) 
		{
        	if (child.name == "location")
        	{
				parts[zaehlerPart] 			= child.gameObject;
				locationPos[zaehlerPart] 	= parts[zaehlerPart].transform.position;
				// A marker without an EinsatzRollfeldBlock component cannot be read here; every
				// location needs one.
				rollfeldToBlock[zaehlerPart]= parts[zaehlerPart].GetComponent<EinsatzRollfeldBlock>().RollfeldToBlock;
				zaehlerPart++;
			}
		}	
				
		
		objPartPosition = new Vector3[MAX_LOCATIONS,7];
		objPartRotation = new Vector3[MAX_LOCATIONS,7];
		baseParts = new GameObject[7];
		
		
		for(int i=0; i<MAX_LOCATIONS; i++)
		{
			objPartPosition[i,0] = parts[i].transform.Find("crash_part1").position;
			objPartPosition[i,1] = parts[i].transform.Find("crash_part2").position;
			objPartPosition[i,2] = parts[i].transform.Find("crash_part3").position;
			objPartPosition[i,3] = parts[i].transform.Find("crash_part4").position;
			objPartPosition[i,4] = parts[i].transform.Find("crash_part5").position;
			objPartPosition[i,5] = parts[i].transform.Find("crash_part6").position;
			objPartPosition[i,6] = parts[i].transform.Find("explosion").position;
			
			objPartRotation[i,0] = parts[i].transform.Find("crash_part1").eulerAngles;
			objPartRotation[i,1] = parts[i].transform.Find("crash_part2").eulerAngles;
			objPartRotation[i,2] = parts[i].transform.Find("crash_part3").eulerAngles;
			objPartRotation[i,3] = parts[i].transform.Find("crash_part4").eulerAngles;
			objPartRotation[i,4] = parts[i].transform.Find("crash_part5").eulerAngles;
			objPartRotation[i,5] = parts[i].transform.Find("crash_part6").eulerAngles;
			objPartRotation[i,6] = parts[i].transform.Find("explosion").eulerAngles;
			// Markers are destroyed once their coordinates are stored in the tables.
			Destroy(parts[i]);
		}
		
		// Templates remain under baseSetup and are cloned for each run.
		baseParts[0] = locs.transform.Find("baseSetup/crash_part1").gameObject;
		baseParts[1] = locs.transform.Find("baseSetup/crash_part2").gameObject;
		baseParts[2] = locs.transform.Find("baseSetup/crash_part3").gameObject;
		baseParts[3] = locs.transform.Find("baseSetup/crash_part4").gameObject;
		baseParts[4] = locs.transform.Find("baseSetup/crash_part5").gameObject;
		baseParts[5] = locs.transform.Find("baseSetup/crash_part6").gameObject;
		baseParts[6] = locs.transform.Find("baseSetup/explosion").gameObject;

	}
	
	public void initMission()
	{
		missionMode = 1;
		
		// Ermittle eine Position für den Einsatz
		int aLocation;
		bool locationOk = false;
		einsatzLocation = -1;
		while (locationOk == false) 
		{
			// With int arguments the upper bound is excluded, so 4 locations give an index from 0
			// to 3.
			aLocation = Random.Range(0,  locationPos.Length);
			einsatzLocation = aLocation;
			locationOk = true;
		}
		
		GameGlobals.einsatzPositionInSzene = locationPos[einsatzLocation];
		
		
		
		// No blocked runway means no closure to wait for, so Update starts in mode 2; otherwise
		// the matching request flag is set and mode 1 waits. Values other than NONE, 06_24 and
		// 14L_32R request 32L_14R.
		if(rollfeldToBlock[einsatzLocation] == EinsatzRollfeldBlock.Rollfeld.ROLLFELD_NONE)
		{
			missionMode = 2;
		}
		else
		{
			if(rollfeldToBlock[einsatzLocation] == EinsatzRollfeldBlock.Rollfeld.ROLLFELD_06_24)
			{
				GameGlobals.sperreLandbahn06_24 = true;
				missionMode = 1;
			}
			else if (rollfeldToBlock[einsatzLocation] == EinsatzRollfeldBlock.Rollfeld.ROLLFELD_14L_32R)
			{
				GameGlobals.sperreLandbahn32R_14L = true;
				missionMode = 1;
			}
			else
			{
				GameGlobals.sperreLandbahn32L_14R = true;
				missionMode = 1;
			}
		}
		
		
		
		// Parent for the seven clones at the origin; one Destroy in mode 6 removes them all.
		einsatzObjects = new GameObject();
		einsatzObjects.transform.parent = (locs.transform);
		einsatzObjects.transform.position = Vector3.zero;
		einsatzObjects.transform.eulerAngles = Vector3.zero;
		einsatzObjects.name = "runningMission";
		
		
		for(int i=0; i<7; i++)
		{
			GameObject neu =(GameObject)Instantiate(baseParts[i]);
			
			if(i == 0)
			{
				initialFireObject = neu;
			}
			
			neu.transform.parent = einsatzObjects.transform;
			neu.transform.position = objPartPosition[einsatzLocation, i];
			neu.transform.eulerAngles = objPartRotation[einsatzLocation, i];			
		}
		// Hidden until Update sees the camera at least 400 units from crash_part1.
		einsatzObjects.SetActiveRecursively(false);
		
		GameGlobals.missionCrashSportmaschineActive = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		bool trueBool = true;
		
		if(missionMode == 0)
			return;
		else if(missionMode == 1) // warten bis eine Landebahn gesperrt ist
		{
			// Any runway reported closed is enough to continue.
			if(GameGlobals.statusLandebahnGesperrt06_24 == trueBool || GameGlobals.statusLandebahnGesperrt32R_14L  == trueBool  || GameGlobals.statusLandebahnGesperrt32L_14R  == trueBool)
			{
				missionMode = 2;
			}			
		}
		else if(missionMode == 2) // warten bis der Spieler mind. 400m entfernt ist
		{
			float distanceToEinsatzOjekt = Vector3.Distance(mainCamera.transform.position, initialFireObject.transform.position);
			if(distanceToEinsatzOjekt >= 400.0f)
			{
				einsatzObjects.SetActiveRecursively(true);
				frameCount = 0;
				missionMode = 3;
			}
		}
		else if(missionMode == 3) // warten bis 5 Frames in den Einsatzobjekten sind
		{
			frameCount += 1;
			
			// The fire starts on the fifth Update after the wreck was activated.
			if(frameCount >= 5)
			{
				fireSystem.createFireAtTransform(initialFireObject.transform, true);
				// Float range, both ends included; e.g. 10.0 s is about 600 frames at 60 frames
				// per second.
				counter = Random.Range(4.0f, 10.0f);
				missionMode = 4;
			}
		}
		else if(missionMode == 4) // Prüfe Timer
		{
			counter = counter - Time.deltaTime;
			if(counter <= 0)
			{
				GameGlobals.alarmMissionReady = true;
				missionMode = 5;
			}
		}
		else if(missionMode == 5) // Prüfe ob das Feuer gelöscht ist
		{
			if((GameGlobals.fireActive == false))
			{
				GameGlobals.missionCrashSportmaschineActive = false;
				// Runways are reopened only when a closure was requested in initMission.
				GameGlobals.entsperreLandbahnen = (rollfeldToBlock[einsatzLocation] != EinsatzRollfeldBlock.Rollfeld.ROLLFELD_NONE);
				missionMode = 6;
			}	
		}
		else if(missionMode == 6) // warten bis der Spieler sich wieder auf 400m entfernt
		{
			float distanceToEinsatzOjekt = Vector3.Distance(mainCamera.transform.position, initialFireObject.transform.position);
			if(distanceToEinsatzOjekt >= 400.0f)
			{
				// The wreck is removed only once the camera is far away again; mode 0 leaves
				// Update idle.
				Destroy(einsatzObjects);
				missionMode = 0;
			}
		}
	}
}
