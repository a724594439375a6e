/*
 * Runs a fire-station character as a per-frame state machine. The character waits a random time,
 * claims a free standard waypoint from the shared FeuerwacheWaypoints, waits for a path to it,
 * walks there, and then idles or works before repeating. Callers can interrupt this with Alarm,
 * which sends the character to a vehicle waypoint and sets the flags that IsAlarmed and CarReached
 * report. The waypointsFree array is shared by all characters: each one marks the index it claims
 * as taken and frees it again on Reset, Alarm, a new selection or a flee path. Update also shows
 * or hides the renderer by camera distance before it calls the base Update.
 */
using UnityEngine;

public class AICharacterFeuerwache : AICharacter
{
	// -------------------------------------------------------------------------------------------
    // ### PUBLIC ###
    // -------------------------------------------------------------------------------------------
	
	/// <summary>
	/// Type variable bestimmt das Verhalten der KI
	/// </summary>
	public AICharacterFeuerwacheType type = AICharacterFeuerwacheType.Normal;

	/// <summary>
	/// Update tests these states in a fixed order within one call, so one frame can pass through
	/// several of them: Init becomes WaitInPlace and is handled as WaitInPlace in the same frame.
	/// No branch in Update handles Default, so a character in Default does nothing until Alarm
	/// gives it a new state.
	/// </summary>
	public enum State
	{
		Default = 0,
		Init = 1,               // Initiale Statemachine initalisieren
		WaitInPlaceInit = 2,    // Zufälligen Watepoint aussuchen, am Stutzpunkt warten, während der Wartezeit Animation abspielen       
		WaitInPlace = 3,		// Watepoint erreicht, warten, laufen                                                                 
		WalkWaitForPath = 4,
		WalkToWaypoint = 5,		// Normal zu einem anderem Stuzpunkt laufen                                                            
		AlarmWaitForPath = 6,   // Einsatz, zum Fahrzeug laufen                                          
		AlarmRunToCar = 7,      // Einsatz, in das Auto einsteigen                                  
        AlarmEinsatzfahrt = 8,  // Einsatz, zum Einsatzort fahren, bis man ihn verlässt
        WaitForFleePath = 9,    // Wenn two man paths den weg blockieren, einen path avoiding berechnen
	};
	
	public State state;

    // ### Misc ####

    private float m_counter;
    /// <summary>
    /// Alarm sets this flag in both of its branches, and only Reset clears it.
    /// </summary>
    private bool m_alarmed = false;
    /// <summary>
    /// Set when the run along the alarm path ends, or at once by Alarm when the camera is outside
    /// CULLING_DISTANCE of the station.
    /// </summary>
    private bool m_carReached = false;
    /// <summary>
    /// An index into waypointsStandard, or -1 when no waypoint is held. Every write to
    /// waypointsFree first checks that the index lies in 0..40.
    /// </summary>
    private int m_waypointIndex;
    /// <summary>
    /// The target of the current path and the direction to face on arrival. They come from
    /// waypointsStandard in Update, or from waypointsFahrzeuge in Alarm; OnGraphsUpdated replans
    /// toward this position.
    /// </summary>
    private Vector3 m_waypointPosition;
    private Vector3 m_waypointForward;

    /// <summary>
    /// The spawn pose, captured once in Start, which every Reset restores.
    /// </summary>
    private Vector3 m_startPosition;
    private Quaternion m_startRotation;

    private Renderer m_renderer;

    // ### Animations ####

    private enum AnimMode { Idle = 0, Walk = 1, Work = 2, Run = 3}
    /// <summary>
    /// Records which clip currently has full weight, so each Start* method knows which clip to fade
    /// to zero before it fades in its own.
    /// </summary>
    private AnimMode m_animMode = AnimMode.Idle;

    /// <summary>
    /// Awake fills these clip names by type. Normal uses the normal_* clips; every other type uses
    /// the arbeitsanzug_* clips but shares normal_work.
    /// </summary>
    private string m_animNameIdle;
    private string m_animNameWork;
    private string m_animNameWalk;
    private string m_animNameRun;

    // -------------------------------------------------------------------------------------------
    // ### PUBLIC ###
    // -------------------------------------------------------------------------------------------

	public bool IsAlarmed()
	{
		return m_alarmed;
	}
	
	public bool CarReached()
	{
		return m_carReached;
	}
	
	/// <summary>
	/// Returns the character to its spawn pose raised by 0.1 units and clears all path and alarm
	/// state. A Chef goes to Default and stays there. Every other type goes to Init, which the next
	/// Update turns into an idle wait of 5–10 s.
	/// </summary>
	public void Reset()
    {
        // Wegpunkt wieder freigeben
        if (m_waypointIndex >= 0 && m_waypointIndex < 41)
        {
            m_waypoints.waypointsFree[m_waypointIndex] = true;
        }

        m_path = null;
        m_pathComplete = false;
        m_counter = 0.0f;
        m_alarmed = false;
        m_carReached = false;
        m_waypointIndex = -1;
        m_waypointPosition = Vector3.zero;
        m_waypointForward = Vector3.zero;

        transform.rotation = m_startRotation;
        transform.position = m_startPosition + 0.1f * Vector3.up;

        if (type == AICharacterFeuerwacheType.Chef)
        {
            state = State.Default;
        }
        else
        {
            state = State.Init;
        }
	}
	
    /// <summary>
    /// waypointIndex selects a vehicle waypoint and is not range-checked here. The waypoint the
    /// character held is freed, and Alarm leaves m_waypointIndex unchanged.
    /// </summary>
    public void Alarm(int waypointIndex)
    {
        // Alten Wegpunkt freigeben
        if (m_waypointIndex >= 0 && m_waypointIndex < 41)
        {
            m_waypoints.waypointsFree[m_waypointIndex] = true;
        }

        m_waypointPosition = m_waypoints.waypointsFahrzeuge[waypointIndex].position;
        m_waypointForward = m_waypoints.waypointsFahrzeuge[waypointIndex].forward;

        // KI deaktivieren, da sie hinters Haus laeuft
        // WORKAROUND: KI wird deaktiviet, wenn sich die Kamera in einer Kugel um den Mittelpunkt der Feuerwache befindet
        float sqrDist = (m_mainCamera.transform.position - FEUERWACHE_CENTER).sqrMagnitude;
        // Compares squared lengths to avoid a square root, 150² = 22500. For example, a camera 200
        // units from FEUERWACHE_CENTER gives 40000 > 22500. The character then skips the run and
        // goes straight to AlarmEinsatzfahrt with CarReached already true.
        if (sqrDist > CULLING_DISTANCE * CULLING_DISTANCE)
        {
            canMove = false;
            canTurn = false;
            m_path = null;
            m_alarmed = true;
            m_carReached = true;
            if (m_waypointIndex >= 0 && m_waypointIndex < 41)
            {
                m_waypoints.waypointsFree[m_waypointIndex] = true;
            }
            state = State.AlarmEinsatzfahrt;
            return;
        }

        // NORMALER FALL

        canMove = false;
        canTurn = false;
        m_path = null;
        m_alarmed = true;
        m_carReached = false;

        // Alten Wegpunkt freigeben
        if (m_waypointIndex >= 0 && m_waypointIndex < 41)
        {
            m_waypoints.waypointsFree[m_waypointIndex] = true;
        }

		// The path is computed asynchronously. AlarmWaitForPath polls IsPathComplete and starts
		// the run once the path is ready.
		CalcPath(m_waypointPosition, null);
		state = State.AlarmWaitForPath;
    }
	
	public void OnEnable()
	{
		// Awake has already added this handler. Removing it first keeps exactly one subscription,
		// however often the component is enabled.
		AstarPath.OnGraphsUpdated -= OnGraphsUpdated;
		AstarPath.OnGraphsUpdated += OnGraphsUpdated;
	}
	
	public void OnDisable()
	{
		AstarPath.OnGraphsUpdated -= OnGraphsUpdated;
	}
	
	public void Awake()
	{
		base.Awake();
		
        // Looks the waypoint set up by its scene path and initializes it only if it is not yet
        // initialized, because all fire-station characters share this one instance.
        m_waypoints = GameObject.Find("Feuerwache/Waypoints").GetComponent<FeuerwacheWaypoints>();
        if (!m_waypoints.initialized)
        {
            m_waypoints.Initialize();
        }

        m_renderer = this.GetComponentInChildren<Renderer>();

		AstarPath.OnGraphsUpdated += OnGraphsUpdated;

        GameGlobals.ai_character_list.Add(gameObject);

        if (type == AICharacterFeuerwacheType.Normal)
        {
            m_animNameIdle = "normal_idle_stand";
            m_animNameWork = "normal_work";
            m_animNameWalk = "normal_walk";
            m_animNameRun = "normal_run";
        }
        else
        {
            m_animNameIdle = "arbeitsanzug_idle_stand";
            m_animNameWork = "normal_work";
            m_animNameWalk = "arbeitsanzug_walk1";
            m_animNameRun = "arbeitsanzug_run";
        }
	}
	
	/// <summary>
	/// m_waypointIndex is set to -1 before Reset. Otherwise its default of 0 would make Reset mark
	/// waypoint 0 as free even though this character never claimed it.
	/// </summary>
	public void Start()
	{
		// Wie AICHaracter.Start()
        base.Start();
		
		// Bei start bei allen settings überschreiben
		m_waypointIndex = -1;
		
        m_startPosition = transform.position;
        m_startRotation = transform.rotation;

        Reset();
	}
	
	/// <summary>
	/// The state blocks are plain sequential ifs rather than else-ifs, so a state set by one block
	/// can be processed by a later block in the same frame.
	/// </summary>
	public void Update()
	{
        if (state == State.Init)
        {
            StartIdle();
            m_counter = Random.Range(5.0f, 10.0f);
            state = State.WaitInPlace;
        }

		if(state == State.WaitInPlace)
		{
            // Schichtbesprechung macht sie ewig ruhig halten sonst laufen sie
            // bei der Optionsmenü / Menü Bedienung wieder.
            if (!GameGlobals.schichtbesprechungActive)
            {
                // The countdown is frozen while schichtbesprechungActive is true, so the
                // characters stay at their current spots.
                m_counter -= Time.deltaTime;
            }
			
			if(m_counter <= 0.0f)
			{
                // Wegpunkt aussuchen und Pfad suchen
				
				// Alten Wegpunkt freigeben und neuen Blockieren
                if (m_waypointIndex >= 0 && m_waypointIndex < 41)
                {
                    m_waypoints.waypointsFree[m_waypointIndex] = true;
                }

                // SelectRandomWaypoint returns -1 when it finds nothing. In that case the state
                // stays WaitInPlace with the counter at or below zero, so the selection and the
                // warning repeat on every following frame until a waypoint becomes free.
                m_waypointIndex = m_waypoints.SelectRandomWaypoint();

                if (m_waypointIndex != -1)
                {
                    // Claims the waypoint at once, so that other characters selecting later in the
                    // same frame skip it.
                    m_waypoints.waypointsFree[m_waypointIndex] = false;

                    m_waypointPosition = m_waypoints.waypointsStandard[m_waypointIndex].position;
                    m_waypointForward = m_waypoints.waypointsStandard[m_waypointIndex].forward;

                    CalcPath(m_waypointPosition, null);
                    state = State.WalkWaitForPath;
                }
                else
                {
                    Debug.LogWarning("AICharacterFeuerwache (" + gameObject.name + "): Kein freier Wegpunkt gefunden!");
                }
			}
		}

        if (state == State.WalkWaitForPath)
        {
            if (IsPathComplete())
            {
                // On a path error, Reset releases the waypoint and sends the character back to its
                // spawn pose. From there a non-Chef starts over through Init.
                if (GetPath().error)
                {
                    Debug.LogWarning("AICharacterFeuerwache (" + gameObject.name + "): Path had errors!");
                    Reset();
                }
                else
                {
                    m_lastPosition = transform.position;
                    // Starts the stall check: the position is sampled again every 2 s while the
                    // character walks.
                    m_blockDetectionTimer = 2.0f;

                    StartWalk();
                    state = State.WalkToWaypoint;
                }
            }
        }

		if(state == State.WalkToWaypoint)
		{
            AdjustAnimSpeedWalk();

			if(EndOfPathReached())
			{
                canMove = false;
                canTurn = false;

                if (m_waypointIndex != -1)
                {
                    // Only turns toward a stored forward when a waypoint index is held; otherwise
                    // m_waypointForward carries no target.
                    RotateTowards(m_waypointForward);
                }

                // Je nach Typ Idle oder Arbeit
                if (type == AICharacterFeuerwacheType.Normal)
                {
                    // PLAY_WORK_ANIM is indexed like waypointsStandard and decides per waypoint
                    // whether a Normal character works or idles there.
                    if (m_waypointIndex != -1 && FeuerwacheWaypoints.PLAY_WORK_ANIM[m_waypointIndex] == true)
                    {
                        StartWork();
                    }
                    else
                    {
                        StartIdle();
                    }
                }
                else
                {
                    StartIdle();
                }

                // After arriving, the character stays 10–20 s, longer than the 5–10 s wait that
                // follows Init.
                m_counter = Random.Range(10.0f, 20.0f);
                state = State.WaitInPlace;
			}
            else
            {
                // Wenn blockierter Weg gefunden wurde, dann einen alternativen Weg ausrechnen
                m_blockDetectionTimer -= Time.deltaTime;
                if (m_blockDetectionTimer <= 0.0f)
                {
                    // A move of less than 1 unit within the 2 s window counts as stuck. For
                    // example, a move of 0.8 units gives 0.64 < 1, so a flee path away from the
                    // current position is requested.
                    if ((transform.position - m_lastPosition).sqrMagnitude < 1.0f)
                    {
                        // Es Bewegung hat nicht statt gefunden
                        CreateFleePath(transform.position);
                        state = State.WaitForFleePath;
                    }
                    else
                    {
                        // Es wird sich noch bewegt
                        m_lastPosition = transform.position;
                        m_blockDetectionTimer = 2.0f;
                    }
                }
            }
		}

        // The flee path replaces the walk target. The index keeps its value, so on arrival the
        // facing and the work-or-idle choice still use that waypoint's entries, even though it was
        // just freed.
        if (state == State.WaitForFleePath)
        {
            if (IsPathComplete())
            {
                // Alten Wegpunkt freigeben
                if (m_waypointIndex >= 0 && m_waypointIndex < 41)
                {
                    m_waypoints.waypointsFree[m_waypointIndex] = true;
                }

                m_blockDetectionTimer = 2.0f;
                m_lastPosition = transform.position;

                // Wegpunkt okay, zum ihm laufen
                StartWalk();
                state = State.WalkToWaypoint;
            }
        }

		if(state == State.AlarmWaitForPath)
		{
			// Unlike WalkWaitForPath, this branch does not check the path for errors before the
			// run starts.
			if(IsPathComplete())
			{
				// Pfad ist okay, zum Einsatzort laufen
				StartRun();
				state = State.AlarmRunToCar;
			}
		}
        
        if(state == State.AlarmRunToCar)
        {
            AdjustAnimSpeedRun();

            if (EndOfPathReached())
            {
                // CarReached reports this to callers; the state change also triggers the renderer
                // hiding below for non-Normal types.
                m_carReached = true;
                state = State.AlarmEinsatzfahrt;
            }
        }

		// Sichbarkeit wird an diesem Script geregelt, das PerformanceCulling-script ist in diesem Fall
		// nutzlos bzw. kann nur an diesem script abhängig gemacht werden
		if(type == AICharacterFeuerwacheType.Normal)
		{
            float sqrDist = (m_mainCamera.transform.position - transform.position).sqrMagnitude;
		    if(sqrDist >= CULLING_DISTANCE*CULLING_DISTANCE)
			{
                m_renderer.enabled = false;
			}
			else
			{
                m_renderer.enabled = true;
			}
		}
        else
        {
            // Feuerwachenmitarbeiter
            if (state == State.AlarmEinsatzfahrt)
            {
                // Wir setzen das mesh auf invisible, wenn der Einsatz losging und 
                // wir RunToCar beendeten
                m_renderer.enabled = false;
            }
            else
            {
                float sqrDist = (m_mainCamera.transform.position - transform.position).sqrMagnitude;
                if (sqrDist >= CULLING_DISTANCE * CULLING_DISTANCE)
                {
                    m_renderer.enabled = false;
                }
                else
                {
                    m_renderer.enabled = true;
                }
            }
        }
		
		base.Update();
	}
	
    /// <summary>
    /// Replans only while the character is moving along a path. The new path always targets
    /// m_waypointPosition, including when the character is following a flee path.
    /// </summary>
    private void OnGraphsUpdated(AstarPath active)
    {
        if (state == State.WalkToWaypoint || state == State.AlarmRunToCar)
        {
            // Path ist ungueltig geworden, neu Berechnen
            CalcPath(m_waypointPosition, null);
        }
    }

    /// <summary>
    /// Fades the previously active clip to zero and the idle clip to full weight over 0.3 s. It
    /// starts idle at a random point 0–5 s into the clip, so characters that go idle together do
    /// not play in step.
    /// </summary>
    public void StartIdle()
    {
        // einstellungen für das Idle
        canMove = false;
        canTurn = false;

        switch (m_animMode)
        {
            case AnimMode.Walk:
                m_animation.Blend(m_animNameWalk, 0.0f, 0.3f);
                break;
            case AnimMode.Work:
                m_animation.Blend(m_animNameWork, 0.0f, 0.3f);
                break;
            case AnimMode.Run:
                m_animation.Blend(m_animNameRun, 0.0f, 0.3f);
                break;
        }
        m_animation[m_animNameIdle].time = Random.Range(0.0f, 5.0f);
        m_animation.Blend(m_animNameIdle, 1.0f, 0.3f);

        // 100% Localavoidance, SLERP auf Rotation
        if (m_localAvoidance != null)
        {
            // While standing, responability 0 and radius 0.1 are set, compared with 0.5 and 0.3
            // while walking or running.
            m_localAvoidance.delta = 1.0f;
            m_localAvoidance.radius = 0.1f;
            m_localAvoidance.responability = 0.0f;
        }
        if (m_headLook != null)
        {
            m_headLook.limitDown = 0.1f;
            m_headLook.minDistance = 0.3f;
            m_headLook.maxDistance = 4.0f;
        }

        m_animMode = AnimMode.Idle;
    }

    /// <summary>
    /// This matches StartIdle except for the clip, an avoidance radius of 0.3 instead of 0.1, and
    /// an added head-look defaultHeight of -0.1.
    /// </summary>
    public void StartWork()
    {
        // einstellungen für die Arbeit
        canMove = false;
        canTurn = false;

        switch (m_animMode)
        {
            case AnimMode.Idle:
                m_animation.Blend(m_animNameIdle, 0.0f, 0.3f);
                break;
            case AnimMode.Walk:
                m_animation.Blend(m_animNameWalk, 0.0f, 0.3f);
                break;
            case AnimMode.Run:
                m_animation.Blend(m_animNameRun, 0.0f, 0.3f);
                break;
        }
        m_animation[m_animNameWork].time = Random.Range(0.0f, 5.0f);
        m_animation.Blend(m_animNameWork, 1.0f, 0.3f);

        // 100% Localavoidance, SLERP auf Rotation
        if (m_localAvoidance != null)
        {
            m_localAvoidance.delta = 1.0f;
            m_localAvoidance.radius = 0.3f;
            m_localAvoidance.responability = 0.0f;
        }
        if (m_headLook != null)
        {
            m_headLook.limitDown = 0.1f;
            m_headLook.minDistance = 0.3f;
            m_headLook.maxDistance = 4.0f;
            m_headLook.defaultHeight = -0.1f;
        }

        m_animMode = AnimMode.Work;
    }

    /// <summary>
    /// Enables movement at walking speed (1.6) with tighter look-ahead and waypoint skipping (0.2)
    /// than StartRun uses, then crossfades to the walk clip.
    /// </summary>
    public void StartWalk()
    {
        canMove = true;
        canTurn = true;
        moveSpeed = 1.6f;
        turningSpeed = 2.2f;
        forwardLook = 0.3f;
        slowDownDistance = 0.2f;
        skipWaypointDistance = 0.2f;
        switch (m_animMode)
        {
            case AnimMode.Idle:
                m_animation.Blend(m_animNameIdle, 0.0f, 0.3f);
                break;
            case AnimMode.Work:
                m_animation.Blend(m_animNameWork, 0.0f, 0.3f);
                break;
            case AnimMode.Run:
                m_animation.Blend(m_animNameRun, 0.0f, 0.3f);
                break;
        }
        m_animation.Blend(m_animNameWalk, 1.0f, 0.3f);

        // low avoidance, langsamer
        if (m_localAvoidance != null)
        {
            m_localAvoidance.delta = 1.0f;
            m_localAvoidance.radius = 0.3f;
            m_localAvoidance.responability = 0.5f;
            m_localAvoidance.maxSpeedScale = 1.5f;
        }
        if (m_headLook != null)
        {
            m_headLook.limitDown = 0.1f;
            m_headLook.minDistance = 0.3f;
            m_headLook.maxDistance = 4.0f;
            m_headLook.defaultHeight = -0.1f;
        }

        m_animMode = AnimMode.Walk;
    }

    /// <summary>
    /// Doubles the walk speed to 3.2 and widens turning, look-ahead and skip distances for the
    /// alarm run. Head look is tuned separately for non-Normal types.
    /// </summary>
    public void StartRun()
    {
        canMove = true;
        canTurn = true;
        moveSpeed = 3.2f;
        turningSpeed = 2.7f;
        forwardLook = 0.5f;
        slowDownDistance = 0.3f;
        skipWaypointDistance = 0.3f;
        switch (m_animMode)
        {
            case AnimMode.Idle:
                m_animation.Blend(m_animNameIdle, 0.0f, 0.3f);
                break;
            case AnimMode.Work:
                m_animation.Blend(m_animNameWork, 0.0f, 0.3f);
                break;
            case AnimMode.Walk:
                m_animation.Blend(m_animNameWalk, 0.0f, 0.3f);
                break;
        }
        m_animation.Blend(m_animNameRun, 1.0f, 0.3f);

        if (m_localAvoidance != null)
        {
            m_localAvoidance.delta = 1.0f;
            m_localAvoidance.radius = 0.3f;
            m_localAvoidance.responability = 0.5f;
            m_localAvoidance.maxSpeedScale = 1.7f;
        }
        if (m_headLook != null)
        {
            if (type != AICharacterFeuerwacheType.Normal)
            {
                m_headLook.limitDown = 0.3f;
                m_headLook.minDistance = 0.7f;
                m_headLook.maxDistance = 3.0f;
                m_headLook.defaultHeight = -0.4f;
            }
            else
            {
                m_headLook.limitDown = 0.1f;
                m_headLook.minDistance = 0.3f;
                m_headLook.maxDistance = 3.0f;
                m_headLook.defaultHeight = -0.1f;
            }
        }

        m_animMode = AnimMode.Run;
    }

    /// <summary>
    /// Shows idle while the forward speed is below 0.2 in magnitude, and the walk clip otherwise.
    /// For example, z = 0.15 becomes 0, giving idle weight 1 and walk speed 0. z = -0.5 gives walk
    /// weight 1 and speed -1, which plays the walk clip backwards.
    /// </summary>
    public void AdjustAnimSpeedWalk()
    {
        Vector3 velocity = GetRelativeVelocity();
        float z = velocity.z;

        // in the case that z is close to zero, set it to zero
        if (Mathf.Abs(z) < 0.2f)
        {
            z = 0;
        }

        float blend = (z == 0.0f) ? 0 : 1;

        m_animation.Blend(m_animNameWalk, blend, 0.2f);
        m_animation.Blend(m_animNameIdle, 1 - blend, 0.2f);
        m_animation[m_animNameWalk].speed = blend * Mathf.Sign(z);
    }

    /// <summary>
    /// Follows the same rule as AdjustAnimSpeedWalk, applied to the run clip: below 0.2 in
    /// magnitude idle takes over; otherwise the run clip plays at speed ±1 depending on direction.
    /// </summary>
    public void AdjustAnimSpeedRun()
    {
        Vector3 velocity = GetRelativeVelocity();
        float z = velocity.z;

        // in the case that z is close to zero, set it to zero
        if (Mathf.Abs(z) < 0.2f)
        {
            z = 0;
        }

        float blend = (z == 0.0f) ? 0 : 1;

        m_animation.Blend(m_animNameRun, blend, 0.2f);
        m_animation.Blend(m_animNameIdle, 1 - blend, 0.2f);
        m_animation[m_animNameRun].speed = blend * Mathf.Sign(z);
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so both values passed on fall in
    /// 10000..19999.
    /// </summary>
    private void CreateFleePath(Vector3 avoidPosition)
    {
        int nSearch = FLEE_PATH_SEARCH_MIN + Random.Range(0, FLEE_PATH_SEARCH_RANGE);
        int nSpread = FLEE_PATH_SPREAD_MIN + Random.Range(0, FLEE_PATH_SPREAD_RANGE);
        CalcFleePath(avoidPosition, nSearch, nSpread, null);
    }

    /// <summary>
    /// Builds the search and spread values the same way as CreateFleePath, with the search value in
    /// 20000..29999 and the spread value in 10000..19999.
    /// </summary>
    private void CreateRandomPath()
    {
        int nSearch = RANDOM_PATH_SEARCH_MIN + Random.Range(0, RANDOM_PATH_SEARCH_RANGE);
        int nSpread = RANDOM_PATH_SPREAD_MIN + Random.Range(0, RANDOM_PATH_SPREAD_RANGE);
        CalcRandomPath(nSearch, nSpread, null);
    }

    /// <summary>
    /// Together with m_lastPosition, drives the stall check in WalkToWaypoint: the timer counts
    /// down from 2 s, and the distance moved is then measured from the sampled position.
    /// </summary>
    private float m_blockDetectionTimer;
    private Vector3 m_lastPosition;

    private FeuerwacheWaypoints m_waypoints; 
    private const int FLEE_PATH_SEARCH_MIN = 10000;
    private const int FLEE_PATH_SEARCH_RANGE = 10000;
    private const int FLEE_PATH_SPREAD_MIN = 10000;
    private const int FLEE_PATH_SPREAD_RANGE = 10000;
    private const int RANDOM_PATH_SEARCH_MIN = 20000;
    private const int RANDOM_PATH_SEARCH_RANGE = 10000;
    private const int RANDOM_PATH_SPREAD_MIN = 10000;
    private const int RANDOM_PATH_SPREAD_RANGE = 10000;

    /// <summary>
    /// Alarm measures the camera distance from this point, unlike the per-frame culling, which
    /// measures from the character itself.
    /// </summary>
    private static readonly Vector3 FEUERWACHE_CENTER = new Vector3(196.5f, 0f, 84f); 
    /// <summary>
    /// This distance is used both for the Alarm shortcut and for hiding the renderer in Update.
    /// </summary>
    private const float CULLING_DISTANCE = 150.0f;
}
