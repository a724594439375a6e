/*
 * Stages a freight aircraft crash at one of several preset locations, optionally blocks a runway,
 * lights a fire and raises the alarm, then removes the scene once the fire is out. Awake reads
 * every child named location under MissionenCrashAntonov, stores its runway setting plus the poses
 * of five crash parts and an explosion point, and destroys those children. initMission picks a
 * location, sets the runway-blocking GameGlobals flag and builds a hidden copy of the baseSetup
 * parts. Update then advances missionMode through steps 1 to 6 and back to 0, showing and removing
 * the scene only while the main camera is at least 400 units away.
 */
using UnityEngine;

public class MissionCrashFrachtmaschine : MonoBehaviour {
    /// <summary>
    /// Number of children named location, counted in Awake; it sizes all per-location arrays.
    /// </summary>
    private int MAX_LOCATIONS;	// amount of locations in the level

    public int missionMode;					// 0 = noMission		1 = warten bis Landebahn gesperrt		2 = warten auf Abstand, Szene einschalten		3 = Feuer erzeugen	4 = alarm	5 = löschen, warten bis einsatz ende	6 = szene löschen

    private FireWaterSystem fireSystem;
	
	private GameObject mainCamera;

    /// <summary>
    /// Seconds left until the alarm in mode 4.
    /// </summary>
    private float counter;

    private Vector3[] locationPos;		// poistions spawn unfälle
    private EinsatzRollfeldBlock.Rollfeld[] rollfeldToBlock;
    /// <summary>
    /// Second index 0–4 stands for crash_part1 to crash_part5 and index 5 for explosion, matching
    /// baseParts.
    /// </summary>
    private Vector3[,] objPartPosition;		// [location][obj]
    private Vector3[,] objPartRotation;		// [location][obj]
    private GameObject[] baseParts;			// einzel objekte eines crahses		[obj]

    private int einsatzLocation;	// nr der location, an der der Einsatz aufgebaut wird

    private GameObject einsatzObjects;
    private GameObject locs;

    /// <summary>
    /// Clone of crash_part1; the fire is attached to it and both camera-distance checks measure
    /// against it.
    /// </summary>
    private GameObject initialFireObject;
    /// <summary>
    /// Counts Update calls in mode 3 before the fire is created.
    /// </summary>
    private int frameCount;
    

    void Awake()
    {
        missionMode = 0;
        counter = 0.0f;

        fireSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
        mainCamera = GameObject.Find("MainCamera");
        // The first pass counts the locations so the arrays can be sized, and the second pass
        // fills them in the same child order.
        int tmpAmountLocs = 0;
        locs = this.gameObject.transform.Find("MissionenCrashAntonov").gameObject;
        foreach (Transform child in locs.transform)
        {
            if (child.name == "location")
                tmpAmountLocs++;
        }
        MAX_LOCATIONS = tmpAmountLocs;

        GameObject[] locationObj = new GameObject[MAX_LOCATIONS];
        locationPos = new Vector3[MAX_LOCATIONS];
        rollfeldToBlock = new EinsatzRollfeldBlock.Rollfeld[MAX_LOCATIONS];
        tmpAmountLocs = 0;

        foreach (Transform child in locs.transform)
        {
            if (child.name == "location")
            {
                locationObj[tmpAmountLocs] = child.gameObject;
                locationPos[tmpAmountLocs] = locationObj[tmpAmountLocs].transform.position;
                // Each location child must carry an EinsatzRollfeldBlock component.
                rollfeldToBlock[tmpAmountLocs] = locationObj[tmpAmountLocs].GetComponent<EinsatzRollfeldBlock>().RollfeldToBlock;
                tmpAmountLocs++;
            }
        }

        objPartPosition = new Vector3[MAX_LOCATIONS, 6];
        objPartRotation = new Vector3[MAX_LOCATIONS, 6];
        baseParts = new GameObject[6];
        for (int i = 0; i < MAX_LOCATIONS; i++)
        {
            objPartPosition[i, 0] = locationObj[i].transform.Find("crash_part1").position;
            objPartPosition[i, 1] = locationObj[i].transform.Find("crash_part2").position;
            objPartPosition[i, 2] = locationObj[i].transform.Find("crash_part3").position;
            objPartPosition[i, 3] = locationObj[i].transform.Find("crash_part4").position;
            objPartPosition[i, 4] = locationObj[i].transform.Find("crash_part5").position;
            objPartPosition[i, 5] = locationObj[i].transform.Find("explosion").position;

            objPartRotation[i, 0] = locationObj[i].transform.Find("crash_part1").eulerAngles;
            objPartRotation[i, 1] = locationObj[i].transform.Find("crash_part2").eulerAngles;
            objPartRotation[i, 2] = locationObj[i].transform.Find("crash_part3").eulerAngles;
            objPartRotation[i, 3] = locationObj[i].transform.Find("crash_part4").eulerAngles;
            objPartRotation[i, 4] = locationObj[i].transform.Find("crash_part5").eulerAngles;
            objPartRotation[i, 5] = locationObj[i].transform.Find("explosion").eulerAngles;

            // The location is destroyed only after all six poses were copied out.
            Destroy(locationObj[i]);
        }

        baseParts[0] = locs.transform.Find("baseSetup/crash_part1").gameObject;
        baseParts[1] = locs.transform.Find("baseSetup/crash_part2").gameObject;
        baseParts[2] = locs.transform.Find("baseSetup/crash_part3").gameObject;
        baseParts[3] = locs.transform.Find("baseSetup/crash_part4").gameObject;
        baseParts[4] = locs.transform.Find("baseSetup/crash_part5").gameObject;
        baseParts[5] = locs.transform.Find("baseSetup/explosion").gameObject;
    }

    /// <summary>
    /// Needs at least one location from Awake: Random.Range(0, Length) with integers returns 0 to
    /// Length-1, used as the index into every per-location array.
    /// </summary>
    public void initMission()
    {
        //ziehen einer random Location
        missionMode = 1;

        int rand;
        bool exit = false;
        einsatzLocation = -1;

        while (!exit)
        {
            rand = Random.Range(0, locationPos.Length);
            einsatzLocation = rand;

            exit = true;
        }
        GameGlobals.einsatzPositionInSzene = locationPos[einsatzLocation];

        //blocken von Bahnen je nach location
        if (rollfeldToBlock[einsatzLocation] == EinsatzRollfeldBlock.Rollfeld.ROLLFELD_NONE)
        {
            // A location with no runway to block skips waiting in mode 1.
            missionMode = 2;
        }
        else if (rollfeldToBlock[einsatzLocation] == EinsatzRollfeldBlock.Rollfeld.ROLLFELD_06_24)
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
            // Any other Rollfeld value blocks runway 32L/14R.
            GameGlobals.sperreLandbahn32L_14R = true;
            missionMode = 1;
        }

        //; crahsteile setzen;
        einsatzObjects = new GameObject();
        // Container for this run's clones; destroying it in mode 6 removes the whole scene at
        // once.
        einsatzObjects.transform.parent = locs.transform;
        einsatzObjects.transform.position = Vector3.zero;
        einsatzObjects.transform.eulerAngles = Vector3.zero;
        einsatzObjects.name = "runningMission";

        for (int i = 0; i < 6; i++)
        {
            // Each part is cloned from its baseSetup template and given the stored world pose for
            // the chosen location.
            GameObject part = (GameObject)Instantiate(baseParts[i]);
            if (i == 0)
                initialFireObject = part;
            part.transform.parent = einsatzObjects.transform;
            part.transform.position = objPartPosition[einsatzLocation, i];
            part.transform.eulerAngles = objPartRotation[einsatzLocation, i];
        }
        // Kept hidden until mode 2 finds the camera far enough away.
        einsatzObjects.SetActiveRecursively(false);



        //auf Lage melden
        GameGlobals.missionCrashFrachtmaschineActive = true;
    }

    /// <summary>
    /// Advances the crash mission one step when its condition holds; mode 0 does nothing.
    /// </summary>
    void Update()
    {
        bool access = true;

        if (missionMode == 0)
            return;

        if (missionMode == 1)   // warte bis Landebaabn gesperrt
        {
            // Continues once any of the three runway status flags is set, not only the flag for
            // the blocked runway.
            if (GameGlobals.statusLandebahnGesperrt06_24 == access
                || GameGlobals.statusLandebahnGesperrt32R_14L == access
                || GameGlobals.statusLandebahnGesperrt32L_14R == access)
            {
                missionMode = 2;
            }
        }
        else if (missionMode == 2)      // erstelle Objekte
        {
            // Abstand zum Gameobjeckt chrash check, ansonsten markantes Objekt in Scene verwenden
            if (Vector3.Distance(mainCamera.transform.position, initialFireObject.transform.position) >= 400)
            {
                // Shown only when the camera is at least 400 units from crash_part1.
                einsatzObjects.SetActiveRecursively(true);
                frameCount = 0;
                missionMode = 3;
            }
        }
        else if (missionMode == 3)
        {
            // Example: after activation in one frame, the fire is created on the fifth Update in
            // mode 3, giving the activated objects several frames first.
            frameCount++;
            if (frameCount >= 5)
            {
                fireSystem.createFireAtTransform(initialFireObject.transform, true);

                // Float Random.Range picks a delay between 4 and 10 seconds; at 60 frames per
                // second a 6-second delay lasts about 360 frames.
                counter = Random.Range(4.0f, 10.0f);
                missionMode = 4;
            }
        }
        else if (missionMode == 4)      // Alarm Counter
        {
            counter -= Time.deltaTime;
            if (counter <= 0.0f)
            {
                GameGlobals.alarmMissionReady = true;
                missionMode = 5;
            }
        }
        else if (missionMode == 5)    // warte bis Einsatz ende
        {
            if (GameGlobals.fireActive == false)
            {
                GameGlobals.missionCrashFrachtmaschineActive = false;
                // Runways are released only if this location had blocked one.
                GameGlobals.entsperreLandbahnen = (rollfeldToBlock[einsatzLocation] != EinsatzRollfeldBlock.Rollfeld.ROLLFELD_NONE);
                missionMode = 6;
            }
        }
        else if (missionMode == 6)      // lösche Szene
        {
            // As in mode 2, the scene is removed only when the camera is at least 400 units away.
            if (Vector3.Distance(mainCamera.transform.position, initialFireObject.transform.position) >= 400)
            {
                Destroy(einsatzObjects);
                missionMode = 0;
            }
        }
    }
}
