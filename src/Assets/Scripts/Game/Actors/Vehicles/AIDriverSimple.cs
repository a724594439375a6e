/*
 * Drives a car along an AIPath. Each frame Update runs a state machine. Its Drive state projects
 * look-ahead points onto the path and feeds speed and curvature through a fuzzy rule set to get
 * throttle and brake. It then bends steering and braking using obstacles held in a five-slot
 * avoidance list fed by sensors. ApplyDrivingParameters eases the result into CarControl. The
 * other states hold the brakes while the car is flipped, off the path, blocked, approaching an
 * active alarm site or at the end of an open path, and some of them lead to OnRespawn, which puts
 * the car on a free path point. FixedUpdate switches physics and visuals off by distance to the
 * camera, after which a car still in Drive glides kinematically along the path.
 */
using System;
using Pathfinding;
using UnityEngine;

public class AIDriverSimple : MonoBehaviour
{
    /// <summary>
    /// Drive is the only state that steers or accelerates; Flipped and OutsidePath pass through
    /// WaitBeforeRespawn for one frame, while Blocked and InsideAlarmZone go back to Drive once
    /// their condition clears.
    /// </summary>
    protected enum State
    {
        Default = 0,
        Drive,
        Flipped,
        OutsidePath,
        WaitBeforeRespawn,
        Blocked,
        InsideAlarmZone,
        TargetReached
    }

    /// <summary>
    /// Awake treats values 0 to 10 (F01_ELF through F11_Panther) as fire trucks, which changes
    /// which obstacles are braked for or avoided and keeps their physics from being switched off.
    /// </summary>
    public enum CarID
    {
        F01_ELF = 0,
        F02_NAW,
        F03_RTW,
        F04_TLF_Einfach,
        F05_TLF_Frontwerfer,
        F06_TLF_Dachwerfer,
        F07_EMF,
        F08_Wechsellader,
        F09_Drehleiter,
        F10_Panther,
        F11_Panther,
        Cateringfahrzeug,
        CateringtruckOben,
        CateringtruckUnten,
        Einweiser,
        Flugzeugschlepper1,
        Flugzeugschlepper2,
        Frachtladebuehne1,
        Frachtladebuehne2,
        MobileGangway1,
        MobileGangway2,
        Passagierbus,
        Tankwagen,
        Vorfeldaufsicht
    }

    protected const int LAYER_DEFAULT = 1;
    protected const int LAYER_PLAYER = 16;
    protected const int LAYER_VEHICLES = 13;
    protected const int LAYER_CHARACTERS = 21;
    protected const int LAYER_PLAYER_VEHICLE = 22;
    /// <summary>
    /// Bit mask of layers 1, 13, 16, 21 and 22; FindSafeRespawnPositon treats any collider on these
    /// layers as occupying a candidate respawn point.
    /// </summary>
    protected const int COLLISION_LAYER_MASK = (1 << LAYER_DEFAULT) + (1 << LAYER_VEHICLES) + (1 << LAYER_CHARACTERS) + (1 << LAYER_PLAYER) + (1 << LAYER_PLAYER_VEHICLE);
    /// <summary>
    /// Added to height on Reset and when physics returns, used as the absolute height in OnRespawn
    /// and as the lowest brake value BrakeForObstacles returns.
    /// </summary>
    protected const float GROUND_OFFSET = 0.1f;          // in meters
    protected const int PATH_LOOK_BACK = -5;             // in segment steps
    /// <summary>
    /// Passed as the search range to MapPointToPathFast, with m_currentSegment as the starting
    /// segment.
    /// </summary>
    protected const int PATH_LOOK_AHEAD = 30;            // in segment steps
    protected const float RESPAWN_SAFE_RADIUS = 10.0f;   // in meters
    protected const float DANGER_ZONE_RADIUS = 300f;     // in meters
    /// <summary>
    /// Off-path distance (info1.outside) beyond which Drive gives up and heads towards a respawn.
    /// </summary>
    protected const float MAX_OUT_SIDE_PATH = 50f;       // in meters
    protected const float MAX_TIME_BLOCKED_BEFORE_RESPAWN = 15f;    // in seconds
    /// <summary>
    /// FixedUpdate compares the squared camera distance against the squares of these two, so
    /// physics drops beyond 300 m and visuals beyond 100 m.
    /// </summary>
    protected const float CAR_PHYSICS_CULLING_DISTANCE = 300f;      // in meters
    protected const float CAR_VISUALS_CULLING_DISTANCE = 100f;      // in meters
    /// <summary>
    /// Glide speed used only while physics is culled; it is slowed down for sharp steer angles.
    /// </summary>
    protected const float CONSTANT_SPEED = 12.5f;       // in m/s
    /// <summary>
    /// A predicted collision within this time and closer than this distance makes SteerForAvoidance
    /// steer away.
    /// </summary>
    protected const float AVOID_MIN_DIST = 25f;         // in meters
    protected const float AVOID_MIN_TIME = 10f;         // in seconds
    /// <summary>
    /// Same test for BrakeForObstacles, with a wider window so braking starts earlier than
    /// steering.
    /// </summary>
    protected const float BRAKE_MIN_DIST = 30f;         // in meters
    protected const float BRAKE_MIN_TIME = 15f;         // in seconds

    /// <summary>
    /// Divided by 3.6 to get m/s for forwardSpeedFactor. InitFuzzyLogic also reads it to scale the
    /// speed sets, so changing it after Awake affects only the factor.
    /// </summary>
    public float maxSpeed = 100f;                       // in km/h

    /// <summary>
    /// Steer point distance = min + factor * forward speed in m/s; at 10 m/s the defaults give 13
    /// m.
    /// </summary>
    public float steerLookAheadMin = 3f;                // in meters
    public float steerLookAheadFactor = 1f;
    /// <summary>
    /// Throttle and curvature point, further out than the steer point: 3 + 3 * 10 = 33 m at 10 m/s,
    /// so a bend is seen before the car reaches it.
    /// </summary>
    public float accelLookAheadMin = 3f;                // in meters
    public float accelLookAheadFactor = 3f;

    /// <summary>
    /// Both apply only to non-cyclic paths and are compared with the distance left to the path's
    /// total length.
    /// </summary>
    public float targetBrakeDistance = 20f;             // in meters
    public float targetReachedDistance = 3f;            // in meters

    protected State m_state = State.Default;
    protected CarSettings m_carSettings;
    protected CarControl m_carControl;
    protected CarVisuals m_carVisuals;
    protected CarAntiRollBar m_carAntiRollFront;
    protected CarAntiRollBar m_carAntiRollRear;
    protected WheelCollider[] m_wheelColliders;
    protected bool m_fireTruck;

    protected bool m_carVisualsEnabled = true;
    protected bool m_carPhysicsEnabled = true;
    /// <summary>
    /// Per-frame displacement of the kinematic glide; it is written into rigidbody.velocity when
    /// physics is switched back on.
    /// </summary>
    protected Vector3 m_kinematicVelocity = Vector3.zero;

    /// <summary>
    /// Raw inputs rebuilt from zero every Update and eased into CarControl by
    /// ApplyDrivingParameters. Motor and brake range from 0 to 1, steer from -1 to 1, with positive
    /// meaning right.
    /// </summary>
    protected float m_motorInput;
    protected float m_brakeInput;
    protected float m_steerInput;

    public CarID carID;
    public AIPath path = null;
    /// <summary>
    /// Start of each path projection and of the respawn search; Drive only advances it after all of
    /// its early-exit checks pass.
    /// </summary>
    protected int m_currentSegment;

    /// <summary>
    /// Captured in Awake; used by Reset, and by OnRespawn when there is no path.
    /// </summary>
    protected Vector3 m_resetPosition;
    protected Quaternion m_resetRotation;

    /// <summary>
    /// Set when the Blocked timeout triggers a respawn, which makes OnRespawn search forwards past
    /// the obstruction instead of backwards.
    /// </summary>
    protected bool m_blocked;
    protected float m_blockedTimer;
    protected float m_respawnTimer;

    /// <summary>
    /// Built in InitFuzzyLogic; speed and curvature are inputs, acceleration and brakes are
    /// outputs.
    /// </summary>
    protected FuzzyModule m_fuzzyModule;
    protected FuzzyVariable m_flvSpeed;
    protected FuzzyVariable m_flvCurvature;
    protected FuzzyVariable m_flvAcceleration;
    protected FuzzyVariable m_flvBrakes;

    protected FzSet m_fsSpeedLow;
    protected FzSet m_fsSpeedModerate;
    protected FzSet m_fsSpeedHigh;
    protected FzSet m_fsCurvatureLow;
    protected FzSet m_fsCurvatureModerate;
    protected FzSet m_fsCurvatureHigh;
    protected FzSet m_fsAccelerationLow;
    protected FzSet m_fsAccelerationModerate;
    protected FzSet m_fsAccelerationHigh;
    protected FzSet m_fsBrakesLow;
    protected FzSet m_fsBrakesModerate;
    protected FzSet m_fsBrakesHigh;

    /// <summary>
    /// m_sensorFront refers to whichever of the three front-array sensors reports the nearest hit;
    /// Drive picks it again every frame.
    /// </summary>
    protected AISensor m_sensorFront;
    protected AISensor m_sensorFront01;
    protected AISensor m_sensorFront02;
    protected AISensor m_sensorFront03;
    protected AISensor m_sensorFrontLeft;
    protected AISensor m_sensorFrontRight;
    protected AISensor m_sensorLeft;
    protected AISensor m_sensorRight;
    /// <summary>
    /// Parent of the left, center and right front sensors; Update yaws it with the steering.
    /// </summary>
    protected Transform m_frontSensorArray;
    protected bool m_sensorsInitialized;

    /// <summary>
    /// Five slots in the order front, front-left, front-right, left, right; each slot remembers the
    /// nearest obstacle its sensor has reported.
    /// </summary>
    protected AIObstacle[] m_avoidanceList;

    /// <summary>
    /// Used only for distance culling in FixedUpdate.
    /// </summary>
    protected Camera m_mainCamera;

    public bool IsFireTruck()
    {
        return m_fireTruck;
    }

    /// <summary>
    /// Velocity projected onto the car's facing, negative when rolling backwards; 10 m/s at 60° to
    /// forward gives 5.
    /// </summary>
    public float GetForwardSpeed()
    {
        return Vector3.Dot(rigidbody.velocity, transform.forward);
    }

    /// <summary>
    /// Re-enables physics and visuals, zeroes velocity, puts the car back at its Awake pose,
    /// slightly raised, and clears blocking and avoidance state. In the Default state Update only
    /// holds the brakes; within this class only Start and OnRespawn set Drive.
    /// </summary>
    public virtual void Reset()
    {
        SetCarPhysicsEnabled(true);
        SetCarVisualsEnabled(true);
        ForceStop();

        transform.position = m_resetPosition + GROUND_OFFSET * Vector3.up;
        transform.rotation = m_resetRotation;

        m_blocked = false;
        m_blockedTimer = 0f;
        m_respawnTimer = 0f;
        ClearAvoidanceList();

        m_state = State.Default;
    }


    /// <summary>
    /// Expects CarSettings, CarControl, CarVisuals and at least two CarAntiRollBar components,
    /// taken as front and rear in component order, plus a scene object named MainCamera.
    /// </summary>
    protected void Awake()
    {
        m_resetPosition = transform.position;
        m_resetRotation = transform.rotation;
        m_blocked = false;
        m_blockedTimer = 0f;
        m_respawnTimer = 0f;

        m_mainCamera = GameObject.Find("MainCamera").camera;
        m_carSettings = GetComponent<CarSettings>();
        m_carControl = GetComponent<CarControl>();
        m_carVisuals = GetComponent<CarVisuals>();
        m_carAntiRollFront = GetComponents<CarAntiRollBar>()[0];
        m_carAntiRollRear = GetComponents<CarAntiRollBar>()[1];
        m_wheelColliders = GetComponentsInChildren<WheelCollider>();

        InitFuzzyLogic();
        // OnEnable runs the same guarded init, so the sensors are looked up only once, whichever
        // of the two runs first.
        if (!m_sensorsInitialized)
        {
            InitSensors();
            m_sensorsInitialized = true;
        }

        // Exactly five slots, matching the loops bounded by 5 and the indices 0 to 4 used in
        // UpdateAvoidanceList.
        m_avoidanceList = new AIObstacle[5];
        for (int i = 0; i < m_avoidanceList.Length; i++)
        {
            m_avoidanceList[i] = new AIObstacle();
        }

        m_fireTruck = (int)carID >= 0 && (int)carID <= 10;
    }

    /// <summary>
    /// Without a path the component disables itself, so Update never runs. Otherwise driving starts
    /// from the segment the path reports for the nearest point in front of the car.
    /// </summary>
    protected void Start()
    {
        if (path == null)
        {
            Debug.LogError("AIDriverSimple (" + gameObject.name + "): No path defined!");
            enabled = false;
            return;
        }
        m_currentSegment = path.IndexOfNearestPointInFront(transform);
        m_state = State.Drive;
    }

    /// <summary>
    /// Turns the sensors back on each time the component is enabled; the null checks in
    /// SetSensorsEnabled do not cover missing children, so InitSensors must find them.
    /// </summary>
    protected void OnEnable()
    {
        if (!m_sensorsInitialized)
        {
            InitSensors();
            m_sensorsInitialized = true;
        }
        SetSensorsEnabled(true);
    }

    /// <summary>
    /// Leaves the car as a normal physics car with visible model and silent sensors, whatever
    /// culling state it was in.
    /// </summary>
    protected void OnDisable()
    {
        m_carVisualsEnabled = true;
        m_carPhysicsEnabled = true;
        SetSensorsEnabled(false);
        SetCarPhysicsEnabled(true);
        SetCarVisualsEnabled(true);
    }
    

    protected void Update()
    {
        // Cleared first so each state only sets what it needs; the states that exit early and skip
        // their own assignments send zero inputs that frame.
        m_motorInput = 0f;
        m_brakeInput = 0f;
        m_steerInput = 0f;

        float forwardSpeed = GetForwardSpeed();
        // Forward speed over maxSpeed in m/s, clamped to 0..1. With maxSpeed 100 km/h (27.8 m/s),
        // driving at 13.9 m/s gives 0.5, and reversing gives 0. Sensor thresholds below scale with
        // it.
        float forwardSpeedFactor = Mathf.Clamp01(forwardSpeed / (maxSpeed / 3.6f));
        Vector3 pos = transform.position;

        // The front array yaws 15° times the smoothed steer input, so at full right lock the
        // sensors look 15° into the bend.
        m_frontSensorArray.localRotation = Quaternion.AngleAxis(m_carControl.steerInput * 15f, Vector3.up);
        // Runs before the switch, so slot 0 is filled from the front sensor that was picked in the
        // previous Drive frame.
        UpdateAvoidanceList();

        switch (m_state)
        {
            case State.Default:
                m_motorInput = 0f;
                m_brakeInput = 1f;
                m_steerInput = 0f;
                break;

            case State.Drive:
                if (m_carPhysicsEnabled)
                {
                    // Leaving the map respawns at once, without the wait that Flipped and
                    // OutsidePath go through.
                    if (pos.y < -1f || IsOutsideMap(pos))
                    {
                        Debug.Log("AIDriver (" + gameObject.name + "): RESPAWN (outside map) at node " + m_currentSegment + ", Pos: " + pos);
                        OnRespawn();
                        break;
                    }

                    if (IsCarFlipped())
                    {
                        Debug.Log("AIDriver (" + gameObject.name + "): Turned over at node " + m_currentSegment);
                        m_state = State.Flipped;
                        break;
                    }

                    m_sensorFront = GetMostImportantFrontSensor();

                    AIPathInfo info1;
                    AIPathInfo info2;
                    // Projects the car itself; info1 supplies the off-path distance, the new
                    // segment and the path tangent used below.
                    path.MapPointToPathFast(pos, m_currentSegment, 0, PATH_LOOK_AHEAD, out info1);
                    if (info1.outside > MAX_OUT_SIDE_PATH)
                    {
                        Debug.Log("AIDriver (" + gameObject.name + "): RESPAWN (off path by " + info1.outside.ToString("f2") + ") at node " + m_currentSegment);
                        m_motorInput = 0f;
                        m_brakeInput = 1f;
                        m_steerInput = 0f;
                        m_state = State.OutsidePath;
                        break;
                    }

                    // Only non-fire trucks stop, and only while approaching the active alarm site;
                    // they then wait in InsideAlarmZone.
                    if ((!IsFireTruck() && IsEnteringAlarmZone()))
                    {
                        m_motorInput = 0f;
                        m_brakeInput = 1f;
                        m_steerInput = 0f;
                        m_state = State.InsideAlarmZone;
                        break;
                    }

                    // Thresholds grow with speed: at rest every sensor triggers within 0.5 m, at
                    // factor 0.5 the front triggers within 1.5 m and the corners within 1.0 m. Any
                    // hit stops the car dead.
                    bool blockedFront = CheckBlocked(m_sensorFront, 0.5f + 2f * forwardSpeedFactor);
                    bool blockedFrontLeft = CheckBlocked(m_sensorFrontLeft, 0.5f + 1f * forwardSpeedFactor);
                    bool blockedFrontRight = CheckBlocked(m_sensorFrontRight, 0.5f + 1f * forwardSpeedFactor);
                    if (blockedFront || blockedFrontLeft || blockedFrontRight)
                    {
                        ForceStop();
                        m_blocked = true;
                        m_blockedTimer = 0f;
                        m_respawnTimer = 0f;
                        m_state = State.Blocked;
                        break;
                    }
                    
                    m_currentSegment = info1.segment;

                    // Look-ahead points go along the car's facing, and are placed behind it when
                    // it faces against the path tangent, so they still land on the path.
                    float dot = Vector3.Dot(info1.tangent, transform.forward);
                    bool forward = dot > 0f;
                    float dir = forward ? 1f : -1f;

                    Vector3 p = pos + (steerLookAheadMin + steerLookAheadFactor * forwardSpeed) * transform.forward * dir;
                    Vector3 curvePointSteer = path.MapPointToPathFast(p, m_currentSegment, 0, PATH_LOOK_AHEAD, out info2);

                    Vector3 curvePointAccel = pos + (accelLookAheadMin + accelLookAheadFactor * forwardSpeed) * transform.forward * dir;
                    curvePointAccel = path.MapPointToPathFast(curvePointAccel, m_currentSegment, 0, PATH_LOOK_AHEAD, out info2);

                    Debug.DrawLine(transform.position + 0.5f * Vector3.up, curvePointSteer + 0.5f * Vector3.up, Color.blue);
                    Debug.DrawLine(transform.position + 0.5f * Vector3.up, curvePointAccel + 0.5f * Vector3.up, Color.blue);

                    // The angle towards the far point stands for curvature, and the angle towards
                    // the near point is the steering command.
                    float curvatureAtCurvePoint = CalcSteerAngle(curvePointAccel);
                    float steerAngleRaw = CalcSteerAngle(curvePointSteer);

                    // Speed goes in as km/h clamped to maxSpeed; curvature goes in as absolute
                    // degrees capped at 15, the top of the curvature sets.
                    m_fuzzyModule.Fuzzify("speed", Mathf.Clamp(forwardSpeed * 3.6f, 0f, maxSpeed));
                    m_fuzzyModule.Fuzzify("curvature", Mathf.Min(Mathf.Abs(curvatureAtCurvePoint), 15f));
                    m_motorInput = m_fuzzyModule.Defuzzify("acceleration", DefuzzifyMethod.MaxAv);
                    m_brakeInput = m_fuzzyModule.Defuzzify("brakes", DefuzzifyMethod.MaxAv);
                    // Normalised by steerMax: with steerMax 30, a 15° angle gives 0.5.
                    m_steerInput = Mathf.Clamp(steerAngleRaw, -m_carControl.steerMax, m_carControl.steerMax) / m_carControl.steerMax;

                    float brakeObstacles = 0f;
                    float steerAvoidance = 0f;
                    int numAvoidance = 0;
                    // Only slots 0 to 2 (front, front-left, front-right) steer here, and only slot
                    // 0 is allowed the head-on response. The side sensors act only through the
                    // blockedLeft and blockedRight checks below.
                    for (int i = 0; i < m_avoidanceList.Length - 2; i++)
                    {
                        if (m_avoidanceList[i].type != AIObstacleType.None)
                        {
                            steerAvoidance += SteerForAvoidance(m_avoidanceList[i], AVOID_MIN_DIST, AVOID_MIN_TIME, (i == 0));
                            numAvoidance++;
                        }
                    }
                    // Braking looks only at the obstacle of the currently nearest front sensor,
                    // not at the avoidance list.
                    brakeObstacles += BrakeForObstacles(m_sensorFront.obstacle, BRAKE_MIN_DIST, BRAKE_MIN_TIME);

                    if (numAvoidance > 0)
                    {
                        // Avoidance is weakened by up to half at speed. If both signs agree the
                        // stronger one wins; if they disagree they are added, so path steer 0.3
                        // and avoidance -0.5 give -0.2.
                        steerAvoidance *= 1f - Mathf.Min(0.5f, forwardSpeedFactor);
                        if (m_steerInput < 0f && steerAvoidance < 0f)
                        {
                            m_steerInput = Mathf.Min(m_steerInput, steerAvoidance);
                        }
                        else if (m_steerInput > 0f && steerAvoidance > 0f)
                        {
                            m_steerInput = Mathf.Max(m_steerInput, steerAvoidance);
                        }
                        else
                        {
                            m_steerInput += steerAvoidance;
                        }
                        m_steerInput = Mathf.Clamp(m_steerInput, -1f, 1f);
                    }
                    
                    if (brakeObstacles > 0f)
                    {
                        // Scaled by at least 0.5, so even at rest half of the obstacle brake is
                        // added on top of the fuzzy brake.
                        brakeObstacles *= Mathf.Max(0.5f, forwardSpeedFactor);
                        m_brakeInput = Mathf.Min(m_brakeInput + brakeObstacles, 1f);
                    }
                    
                    // Above 2.78 m/s (10 km/h) the throttle is cut when the front hit is closer
                    // than 2 + 3 * factor m, for example 3.5 m at factor 0.5.
                    if (forwardSpeed > 2.78f && CheckBlocked(m_sensorFront, 2f + 3f * forwardSpeedFactor))
                    {
                        m_motorInput = 0f;
                    }
                    
                    // Steering towards a side that has something within 0.5 m is cancelled rather
                    // than reversed.
                    bool blockedLeft = CheckBlocked(m_sensorLeft, 0.5f);
                    bool blockedRight = CheckBlocked(m_sensorRight, 0.5f);
                    if (m_steerInput < 0f && blockedLeft)
                    {
                        m_steerInput = 0f;
                    }
                    else if (m_steerInput > 0 && blockedRight)
                    {
                        m_steerInput = 0f;
                    }

                    if (!path.cyclic)
                    {
                        // Remaining distance = total length minus distance along the path. For a
                        // 200 m path at 185 m, 15 m are left, which is under 20, so the car brakes
                        // if it is faster than 4.167 m/s (15 km/h).
                        float curperc = path.MapPointToPathDistance(transform.position);
                        float targetDist = path.GetTotalLength();
                        if (targetDist - curperc < targetBrakeDistance && forwardSpeed > 4.167f)
                        {
                            m_brakeInput = Mathf.Max(m_brakeInput, 0.5f);
                            m_motorInput = 0f;
                        }

                        if (targetDist - curperc < targetReachedDistance)
                        {
                            ForceStop();
                            m_state = State.TargetReached;
                        }
                    }
                }
                else if (m_state == State.Drive) // kinematic
                {
                    if (!path.cyclic)
                    {
                        float curperc = path.MapPointToPathDistance(transform.position);
                        float targetDist = path.GetTotalLength();
                        if (targetDist - curperc < targetReachedDistance)
                        {
                            SetCarPhysicsEnabled(true);
                            m_state = State.TargetReached;
                        }
                    }

                    if (m_state == State.Drive)
                    {
                        // The point the car would reach this frame at CONSTANT_SPEED; it is used
                        // for the segment projection and the steer angle.
                        Vector3 curtarget = pos + Time.deltaTime * CONSTANT_SPEED * transform.forward;
                        AIPathInfo curinfo = new AIPathInfo();
                        AIPathInfo nextinfo = new AIPathInfo();
                        path.MapPointToPathFast(pos, m_currentSegment, 0, PATH_LOOK_AHEAD, out curinfo);
                        path.MapPointToPathFast(curtarget, m_currentSegment, 0, PATH_LOOK_AHEAD, out nextinfo);

                        m_currentSegment = curinfo.segment;
                        
                        // Picks the glide direction: with no points the car keeps its facing, with
                        // one point it heads towards it, and at the last point a cyclic path wraps
                        // to the first while an open path repeats the last segment's direction.
                        Vector3 tangent;
                        if (path.GetNumPoints() == 0)
                        {
                            tangent = transform.forward;
                        }
                        else if (path.GetNumPoints() == 1)
                        {
                            tangent = path.points[0] - transform.position;
                        }
                        else
                        {
                            if (m_currentSegment == path.GetNumPoints() - 1)
                            {
                                if (path.cyclic)
                                {
                                    tangent = path.points[0] - path.points[m_currentSegment];
                                }
                                else
                                {
                                    tangent = path.points[m_currentSegment] - path.points[m_currentSegment - 1];
                                }
                            }
                            else
                            {
                                tangent = path.points[m_currentSegment + 1] - path.points[m_currentSegment];
                            }
                        }
                        // Flattened so the car stays level while gliding.
                        tangent.y = 0;
                        tangent.Normalize();
                        
                        float steerAngle = CalcSteerAngle(curtarget);
                        // Slowdown from the steer angle: 1 at 0°, falling linearly to 0.1 at 30°
                        // and beyond. The value 30 of BRAKE_MIN_DIST serves here as a degree cap.
                        float speedFactor = 1f - 0.9f * (Mathf.Clamp(Mathf.Abs(steerAngle), 0f, BRAKE_MIN_DIST) / BRAKE_MIN_DIST);
                        // Moves along the segment tangent rather than the car's facing; at 60 fps
                        // and full factor that is about 0.21 m per frame.
                        m_kinematicVelocity = CONSTANT_SPEED * speedFactor * Time.deltaTime * tangent;
                        transform.position = transform.position + m_kinematicVelocity;
                        if (tangent != Vector3.zero)
                        {
                            transform.rotation = Quaternion.LookRotation(tangent);
                        }
                        else
                        {
                            transform.rotation = Quaternion.identity;
                        }
                    }
                }

                break;

            // Takes one frame: it resets the timers and hands over to WaitBeforeRespawn.
            case State.Flipped:
            case State.OutsidePath:
                m_motorInput = 0f;
                m_brakeInput = 1f;
                m_steerInput = 0f;
                m_blocked = false;
                m_blockedTimer = 0f;
                m_respawnTimer = 0f;
                m_state = State.WaitBeforeRespawn;
                break;

            case State.WaitBeforeRespawn:
                m_motorInput = 0;
                m_brakeInput = 1;
                m_steerInput = 0;
                m_respawnTimer += Time.deltaTime;
                // Respawns after 5 seconds of braking in place.
                if (m_respawnTimer >= (3f + 2f))
                {
                    OnRespawn();
                }
                break;

            case State.Blocked:
                m_brakeInput = 1f;
                m_motorInput = 0f;
                m_steerInput = 0f;
                // Resumes when the nearest front sensor is clear or its hit is beyond 3 m and both
                // front corners are clear; otherwise the car respawns forwards after 15 seconds.
                if ((m_sensorFront.obstacle.type == AIObstacleType.None || m_sensorFront.obstacle.hitDistance > 3f) &&
                    !CheckBlocked(m_sensorFrontLeft, 0.5f + 1f * forwardSpeedFactor) &&
                    !CheckBlocked(m_sensorFrontRight, 0.5f + 1f * forwardSpeedFactor))
                {
                    m_blocked = false;
                    m_blockedTimer = 0;
                    m_respawnTimer = 0;
                    m_state = State.Drive;
                }
                else
                {
                    m_blockedTimer += Time.deltaTime;
                    if (m_blockedTimer > MAX_TIME_BLOCKED_BEFORE_RESPAWN)
                    {
                        m_blocked = true;
                        OnRespawn();
                    }
                }
                break;

            case State.InsideAlarmZone:
                m_brakeInput = 1f;
                m_motorInput = 0f;
                m_steerInput = 0f;
                // Waits only on the global alarm state, with no distance check, then returns to
                // Drive.
                if (GameGlobals.alarmState != GameGlobals.AlarmState.ALARM_AUSRUECKEN &&
                    GameGlobals.alarmState != GameGlobals.AlarmState.ALARM_EINSATZ)
                {
                    m_blocked = false;
                    m_blockedTimer = 0;
                    m_respawnTimer = 0;
                    m_state = State.Drive;
                }
                break;

            case State.TargetReached:
                m_brakeInput = 1f;
                m_motorInput = 0f;
                m_steerInput = 0f;
                break;
        }

        // Inputs reach CarControl only with physics on; the kinematic glide moves the transform
        // directly.
        if (m_carPhysicsEnabled)
        {
            ApplyDrivingParameters();
        }
    }


    /// <summary>
    /// Culls by squared camera distance. Physics is dropped only while the car is in Drive, so
    /// stopped, waiting or blocked cars keep their physics. Visuals go off whenever physics is off
    /// or the camera is beyond 100 m.
    /// </summary>
    private void FixedUpdate()
    {
        float distanceSSQ = (m_mainCamera.transform.position - transform.position).sqrMagnitude;
        if (distanceSSQ > CAR_PHYSICS_CULLING_DISTANCE * CAR_PHYSICS_CULLING_DISTANCE)
        {
            if (m_carPhysicsEnabled && m_state == State.Drive)
            {
                SetCarPhysicsEnabled(false);
            }
        }
        else if (!m_carPhysicsEnabled)
        {
            SetCarPhysicsEnabled(true);
        }

        if (!m_carPhysicsEnabled)
        {
            SetCarVisualsEnabled(false);
        }
        else if (distanceSSQ > CAR_VISUALS_CULLING_DISTANCE * CAR_VISUALS_CULLING_DISTANCE)
        {
            SetCarVisualsEnabled(false);
        }
        else
        {
            SetCarVisualsEnabled(true);
        }
    }

    /// <summary>
    /// Besides setting the raw inputs, it zeroes linear and angular velocity unless the body is
    /// kinematic; CarControl's inputs still ease towards the new values through
    /// ApplyDrivingParameters.
    /// </summary>
    protected void ForceStop()
    {
        m_steerInput = 0f;
        m_motorInput = 0f;
        m_brakeInput = 1f;
        if (!rigidbody.isKinematic)
        {
            rigidbody.velocity = rigidbody.angularVelocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Fixed world box: x within ±3000 and z within ±2250 m, and y no lower than -1.
    /// </summary>
    protected static bool IsOutsideMap(Vector3 position)
    {
        if (position.y < -1f)
        {
            // under the terrain
            return true;
        }

        if (position.x < -3000f || position.x > 3000f)
        {
            return true;
        }

        if (position.z < -2250f || position.z > 2250f)
        {
            return true;
        }

        return false;
    }

    protected bool IsCarFlipped()
    {
        // localEulerAngles lie in 0..360, so a value strictly between 80 and 280 means pitch or
        // roll beyond 80° either way; 85° counts as flipped, 350° (a 10° tilt) does not.
        bool side = transform.localEulerAngles.x > 80f && transform.localEulerAngles.x < 280f;
        bool top = transform.localEulerAngles.z > 80f && transform.localEulerAngles.z < 280f;
        return side || top;
    }

    /// <summary>
    /// atan2 of the local x and z gives a signed yaw, positive to the right; a target at local (5,
    /// 0, 5) gives 45°, which is then clamped to ±steerMax.
    /// </summary>
    protected float CalcSteerAngle(Vector3 targetPos)
    {
        Vector3 localTargetPos = transform.InverseTransformPoint(targetPos);
        float steerAngle = Mathf.Atan2(localTargetPos.x, localTargetPos.z) * Mathf.Rad2Deg;
        steerAngle = Mathf.Clamp(steerAngle, -m_carControl.steerMax, m_carControl.steerMax);
        return steerAngle;
    }

    protected void ApplyDrivingParameters()
    {
        // Motor and brake are not sent together: motor 0.8 with brake 0.3 becomes motor 0.5 and
        // brake 0; when brake is larger only the brake stays; equal values, both zero included,
        // release both.
        if (Mathf.Abs(m_motorInput) > Mathf.Abs(m_brakeInput))
        {
            m_motorInput = Mathf.Max(m_motorInput - m_brakeInput, 0f);
            m_brakeInput = 0f;
        }
        else if (Mathf.Abs(m_motorInput) < Mathf.Abs(m_brakeInput))
        {
            m_motorInput = 0f;
        }
        else
        {
            m_motorInput = 0f;
            m_brakeInput = 0f;
        }

        // Eased per frame with rates 10, 15 and 5 per second; at 60 fps that closes about 1/6, 1/4
        // and 1/12 of the gap per frame, so steering reacts slowest.
        m_carControl.motorInput = Mathf.Lerp(m_carControl.motorInput, m_motorInput, 10f * Time.deltaTime);
        m_carControl.brakeInput = Mathf.Lerp(m_carControl.brakeInput, m_brakeInput, 15f * Time.deltaTime);
        m_carControl.steerInput = Mathf.Lerp(m_carControl.steerInput, m_steerInput, 5f * Time.deltaTime);
    }

    /// <summary>
    /// Returns a brake amount in 0.1..1 for an obstacle predicted to come close within minTime
    /// seconds, and 0 otherwise.
    /// </summary>
    protected float BrakeForObstacles(AIObstacle obstacle, float minDist, float minTime)
    {
        if (obstacle.type == AIObstacleType.None || obstacle.transform == null)
        {
            return 0f;
        }

        // Fire trucks brake only for other fire trucks, and not for those whose AIDriverFeuerwehr
        // reports the target reached.
        if (m_fireTruck && obstacle.type != AIObstacleType.FireTruck)
        {
            return 0f;
        }

        if (m_fireTruck && obstacle.type == AIObstacleType.FireTruck)
        {
            AIDriverFeuerwehr fireTruck = obstacle.transform.GetComponent<AIDriverFeuerwehr>();
            if (fireTruck != null && fireTruck.TargetReached())
            {
                return 0f;
            }
        }

        Vector3 ownPos = transform.position;
        Vector3 ownVel = rigidbody.velocity;
        Vector3 obstaclePos = obstacle.transform.position;
        Vector3 obstacleVel = obstacle.velocity;
        // Only predictions between 0 and minTime seconds ahead go on to the distance test.
        float timeToCollision = AIUtility.PredictTimeOfCollision(ownPos, ownVel, obstaclePos, obstacleVel);
        if (timeToCollision >= 0f && timeToCollision <= minTime)
        {
            Vector3 ownDirection = transform.forward;
            Vector3 obstacleDirection = obstacle.transform.forward;
            // Both cars are extrapolated along their own forward axes at their forward speed. The
            // XZ gap at that moment gives the brake amount: a 15 m gap with minDist 30 gives 0.5,
            // and a gap of exactly 0 gives no braking.
            Vector3 ownColPos = ownPos + ownDirection * Vector3.Dot(ownVel, ownDirection) * timeToCollision;
            Vector3 obstacleColPos = obstaclePos + obstacleDirection * Vector3.Dot(obstacleVel, obstacleDirection) * timeToCollision;
            float distSqr = Mathfx.SqrMagnitudeXZ(ownColPos, obstacleColPos);
            if (distSqr > 0f && distSqr < minDist * minDist)
            {
                return Mathf.Max(GROUND_OFFSET, 1f - Mathf.Sqrt(distSqr) / minDist);
            }
        }
        return 0f;
    }
    
    /// <summary>
    /// True when the sensor's obstacle is closer than minDist, after the same fire-truck filtering
    /// as BrakeForObstacles; for fire trucks, an obstacle on the player-vehicle layer always
    /// counts.
    /// </summary>
    protected bool CheckBlocked(AISensor sensor, float minDist)
    {
        AIObstacle obstacle = sensor.obstacle;
        if (obstacle.type == AIObstacleType.None || obstacle.transform == null)
        {
            return false;
        }

        if (m_fireTruck && obstacle.type != AIObstacleType.FireTruck)
        {
            return false;
        }

        if (m_fireTruck && obstacle.type == AIObstacleType.FireTruck && obstacle.layer != LAYER_PLAYER_VEHICLE)
        {
            AIDriverFeuerwehr fireTruck = obstacle.transform.GetComponent<AIDriverFeuerwehr>();
            if (fireTruck != null && fireTruck.TargetReached())
            {
                return false;
            }
        }

        return (sensor.obstacle.hitDistance < minDist);
    }

    /// <summary>
    /// Returns a steer offset of ±1 scaled by closeness, with positive meaning right, for obstacles
    /// predicted within minDist inside minTime; the prediction matches BrakeForObstacles.
    /// </summary>
    protected float SteerForAvoidance(AIObstacle obstacle, float minDist, float minTime, bool front)
    {
        if (obstacle.type == AIObstacleType.None || obstacle.transform == null)
        {
            return 0f;
        }

        // Fire trucks steer only around obstacles on the player-vehicle layer.
        if (m_fireTruck && obstacle.layer != LAYER_PLAYER_VEHICLE)
        {
            return 0f;
        }

        Vector3 ownPos = transform.position;
        Vector3 ownVel = rigidbody.velocity;
        Vector3 obstaclePos = obstacle.transform.position;
        Vector3 obstacleVel = obstacle.velocity;

        float timeToCollision = AIUtility.PredictTimeOfCollision(ownPos, ownVel, obstaclePos, obstacleVel);

        if (timeToCollision >= 0f && timeToCollision <= minTime)
        {
            Vector3 ownDirection = transform.forward;
            Vector3 obstacleDirection = obstacle.transform.forward;
            float ownSpeed = Vector3.Dot(ownVel, ownDirection);
            float obstacleSpeed = Vector3.Dot(obstacleVel, obstacleDirection);
            Vector3 ownColPos = ownPos + ownDirection * ownSpeed * timeToCollision;
            Vector3 obstacleColPos = obstaclePos + obstacleDirection * obstacleSpeed * timeToCollision;
            float distSqr = Mathfx.SqrMagnitudeXZ(ownColPos, obstacleColPos);
            if (distSqr > 0 && distSqr < minDist * minDist)
            {
                float steer = 0f;
                // A dot below -0.866 means the headings are more than 150° apart; above 0.866
                // means they are within 30°. Both branches steer away from the side the obstacle
                // is on.
                float dot = Vector3.Dot(ownDirection, obstacleDirection);
                if (dot < -0.866f)
                {
                    // 30° or more curved head-on perspective -> turn away
                    if (front)
                    {
                        Vector3 vecToObstacle = obstacleColPos - ownPos;
                        dot = Vector3.Dot(vecToObstacle, transform.right);
                        steer = (dot > 0) ? -1f : 1f;
                    }
                }
                else if (dot > 0.866f)
                {
                    // -30° or less curved front perspective -> keep speed up, overtake
                    Vector3 vecToObstacle = obstaclePos - ownPos;
                    dot = Vector3.Dot(vecToObstacle, transform.right);
                    steer = (dot > 0) ? -1f : 1f;
                }
                else if (ownSpeed <= obstacleSpeed || obstacleSpeed == 0f)
                {
                    float centerSteer = 1f;
                    dot = Vector3.Dot(transform.right, obstacleVel);
                    if (dot > 0f)
                    {
                        // slower AI obstacle flows to the right -> overtake to the left side
                        centerSteer *= -1f;
                    }
                    steer = centerSteer;
                }

                if (steer != 0f)
                {
                    // Closeness scaling with a floor of 0.25: a 10 m gap with minDist 25 gives 0.6
                    // of full steer.
                    steer *= Mathf.Max(0.25f, 1f - Mathf.Sqrt(distSqr) / minDist);
                }

                return steer;
            }
        }
        return 0f;
    }

    /// <summary>
    /// With maxSpeed 100 the speed sets span 0–33, 20–70 and 50–100 km/h, and the curvature sets
    /// cover 0–15 degrees. The rules give strong throttle and light brakes when slow or gently
    /// curving, lower throttle when fast or sharply curving, and rising brakes only when fast and
    /// sharply curving together.
    /// </summary>
    protected void InitFuzzyLogic()
    {
        m_fuzzyModule = new FuzzyModule();
        m_flvSpeed = m_fuzzyModule.CreateFLV("speed");
        m_flvCurvature = m_fuzzyModule.CreateFLV("curvature");
        m_flvAcceleration = m_fuzzyModule.CreateFLV("acceleration");
        m_flvBrakes = m_fuzzyModule.CreateFLV("brakes");
        m_fsSpeedLow = m_flvSpeed.AddLeftShoulderSet("speed_slow", 0f * maxSpeed, 0.167f * maxSpeed, 0.33f * maxSpeed);
        m_fsSpeedModerate = m_flvSpeed.AddTriangularSet("speed_moderate", 0.2f * maxSpeed, 0.5f * maxSpeed, 0.7f * maxSpeed);
        m_fsSpeedHigh = m_flvSpeed.AddRightShoulderSet("speed_fast", 0.5f * maxSpeed, 0.7f * maxSpeed, 1f * maxSpeed);
        m_fsCurvatureLow = m_flvCurvature.AddLeftShoulderSet("curvature_low", 0f, 3f, 5f);
        m_fsCurvatureModerate = m_flvCurvature.AddTriangularSet("curvature_moderate", 4f, 7f, 10f);
        m_fsCurvatureHigh = m_flvCurvature.AddRightShoulderSet("curvature_high", 7f, 10f, 15f);
        m_fsAccelerationLow = m_flvAcceleration.AddLeftShoulderSet("acceleration_low", 0f, 0.2f, 0.5f);
        m_fsAccelerationModerate = m_flvAcceleration.AddTriangularSet("acceleration_moderate", 0.4f, 0.5f, 0.8f);
        m_fsAccelerationHigh = m_flvAcceleration.AddRightShoulderSet("acceleration_high", 0.6f, 0.8f, 1f);
        m_fsBrakesLow = m_flvBrakes.AddLeftShoulderSet("brakes_low", 0f, 0.2f, 0.4f);
        m_fsBrakesModerate = m_flvBrakes.AddLeftShoulderSet("brakes_moderate", 0.3f, 0.5f, 0.7f);
        m_fsBrakesHigh = m_flvBrakes.AddRightShoulderSet("brakes_high", 0.6f, 0.8f, 1f);

        // rules SPEED CURVATURE

        m_fuzzyModule.AddRule(new FzOR(new FuzzyTerm[] { new FzVery(m_fsSpeedLow), new FzVery(m_fsCurvatureLow) }), new FzVery(m_fsAccelerationHigh));
        m_fuzzyModule.AddRule(new FzOR(new FuzzyTerm[] { new FzFairly(m_fsSpeedModerate), new FzFairly(m_fsCurvatureModerate) }), new FzFairly(m_fsAccelerationModerate));
        m_fuzzyModule.AddRule(new FzOR(new FuzzyTerm[] { new FzVery(m_fsSpeedHigh), new FzVery(m_fsCurvatureHigh) }), new FzVery(m_fsAccelerationLow));

        // rules SPEED CURVATURE BREAKING

        m_fuzzyModule.AddRule(new FzOR(new FuzzyTerm[] { new FzVery(m_fsSpeedLow), new FzVery(m_fsCurvatureLow) }), new FzVery(m_fsBrakesLow));
        m_fuzzyModule.AddRule(new FzAND(new FuzzyTerm[] { new FzFairly(m_fsSpeedHigh), new FzFairly(m_fsCurvatureHigh) }), new FzFairly(m_fsBrakesModerate));
        m_fuzzyModule.AddRule(new FzAND(new FuzzyTerm[] { new FzVery(m_fsSpeedHigh), new FzVery(m_fsCurvatureHigh) }), new FzVery(m_fsBrakesHigh));
    }

    protected void InitSensors()
    {
        // Needs children named sensor_front (with left, center and right below it), sensor_left,
        // sensor_right, sensor_front_left and sensor_front_right, each carrying an AISensor.
        m_frontSensorArray = transform.Find("sensor_front");
        m_sensorFront01 = m_frontSensorArray.Find("left").GetComponent<AISensor>();
        m_sensorFront02 = m_frontSensorArray.Find("center").GetComponent<AISensor>();
        m_sensorFront03 = m_frontSensorArray.Find("right").GetComponent<AISensor>();
        m_sensorFront = m_sensorFront02;
        m_sensorLeft = transform.Find("sensor_left").GetComponent<AISensor>();
        m_sensorRight = transform.Find("sensor_right").GetComponent<AISensor>();
        m_sensorFrontLeft = transform.Find("sensor_front_left").GetComponent<AISensor>();
        m_sensorFrontRight = transform.Find("sensor_front_right").GetComponent<AISensor>();
    }

    protected void SetSensorsEnabled(bool enabled)
    {
        // The null checks allow this to run before InitSensors has filled the fields.
        if (m_sensorFront01 != null) m_sensorFront01.enabled = enabled;
        if (m_sensorFront02 != null) m_sensorFront02.enabled = enabled;
        if (m_sensorFront03 != null) m_sensorFront03.enabled = enabled;
        if (m_sensorLeft != null) m_sensorLeft.enabled = enabled;
        if (m_sensorRight != null) m_sensorRight.enabled = enabled;
        if (m_sensorFrontLeft != null) m_sensorFrontLeft.enabled = enabled;
        if (m_sensorFrontRight != null) m_sensorFrontRight.enabled = enabled;
    }

    /// <summary>
    /// Picks the front sensor with the smallest hitDistance. On ties the center wins over either
    /// side, and left wins over right, since each replacement needs a strictly smaller value.
    /// </summary>
    protected AISensor GetMostImportantFrontSensor()
    {
        AISensor sensor = m_sensorFront02;
        if (m_sensorFront01.obstacle.hitDistance < sensor.obstacle.hitDistance)
        {
            sensor = m_sensorFront01;
        }
        if (m_sensorFront03.obstacle.hitDistance < sensor.obstacle.hitDistance)
        {
            sensor = m_sensorFront03;
        }
        return sensor;
    }

    protected void ClearAvoidanceList()
    {
        for (int i = 0; i < 5; i++)
        {
            m_avoidanceList[i].Clear();
        }
    }

    protected void UpdateAvoidanceList()
    {
        // First drops remembered obstacles that fall behind the front array by more than half its
        // forward offset. Switching the type off keeps the other fields; entries whose transform
        // is gone are fully cleared.
        for (int i = 0; i < 5; i++)
        {
            AIObstacle obstacle = m_avoidanceList[i];
            if (obstacle != null && obstacle.type != AIObstacleType.None)
            {
                if (obstacle.transform != null)
                {
                    float localFrontArrayOffset = m_frontSensorArray.localPosition.z;
                    Vector3 localObstaclePos = m_frontSensorArray.InverseTransformPoint(obstacle.transform.position);
                    if (localObstaclePos.z < -0.5f * localFrontArrayOffset)
                    {
                        m_avoidanceList[i].type = AIObstacleType.None;
                    }
                }
                else
                {
                    m_avoidanceList[i].Clear();
                }
            }
        }

        // Then refreshes every slot from its sensor, slot 0 from the most important front sensor.
        RefreshSensorDataForAvoidance(0, m_sensorFront);
        RefreshSensorDataForAvoidance(1, m_sensorFrontLeft);
        RefreshSensorDataForAvoidance(2, m_sensorFrontRight);
        RefreshSensorDataForAvoidance(3, m_sensorLeft);
        RefreshSensorDataForAvoidance(4, m_sensorRight);
    }

    /// <summary>
    /// An empty slot takes whatever its sensor sees. A filled slot is replaced only when the
    /// sensor's obstacle is nearer to the car than the remembered one, so a sensor losing sight
    /// does not empty the slot.
    /// </summary>
    protected void RefreshSensorDataForAvoidance(int index, AISensor sensor)
    {
        if (m_avoidanceList[index].type == AIObstacleType.None)
        {
            if (sensor.obstacle.type != AIObstacleType.None)
            {
                sensor.obstacle.Clone(ref m_avoidanceList[index]);
            }
        }
        else
        {
            if (sensor.obstacle.type != AIObstacleType.None && m_avoidanceList[index].transform != null)
            {
                Vector3 prevPosition = m_avoidanceList[index].transform.position;
                Vector3 newPosition = sensor.obstacle.transform.position;
                float prevDistSqr = (transform.position - prevPosition).sqrMagnitude;
                float newDistSqr = (transform.position - newPosition).sqrMagnitude;
                if (newDistSqr < prevDistSqr)
                {
                    sensor.obstacle.Clone(ref m_avoidanceList[index]);
                }
            }
        }
    }

    /// <summary>
    /// Walks the path points from start, forwards or backwards, wrapping on cyclic paths and
    /// stopping at the ends of open ones. It returns the first point whose radius-sized sphere,
    /// raised to sit just above the point, touches no collider in COLLISION_LAYER_MASK, and falls
    /// back to start.
    /// </summary>
    protected int FindSafeRespawnPositon(int start, float radius, bool searchForwards = false)
    {
        int numSegments = path.GetNumSegments();

        if (searchForwards)
        {
            for (int i1 = 0, i2 = start; i1 < numSegments; i1++, i2++)
            {
                if (i2 > numSegments - 1)
                {
                    if (path.cyclic)
                    {
                        // With 8 segments, stepping forwards from 7 goes to 8, which wraps to 0.
                        i2 %= numSegments;
                    }
                    else
                    {
                        break;
                    }
                }
                Vector3 point = path.points[i2];
                if (!Physics.CheckSphere(point + (radius + GROUND_OFFSET) * Vector3.up, radius, COLLISION_LAYER_MASK))
                {
                    return i2;
                }
            }
        }
        else
        {
            for (int i1 = 0, i2 = start; i1 < numSegments; i1++, i2--)
            {
                if (i2 < 0)
                {
                    if (path.cyclic)
                    {
                        // Stepping backwards from 0 gives -1, which wraps to numSegments - 1 on
                        // cyclic paths.
                        i2 += numSegments;
                    }
                    else
                    {
                        break;
                    }
                }
                Vector3 point = path.points[i2];
                if (!Physics.CheckSphere(point + (radius + GROUND_OFFSET) * Vector3.up, radius, COLLISION_LAYER_MASK))
                {
                    return i2;
                }
            }
        }

        return start;
    }

    /// <summary>
    /// After a Blocked timeout it searches forwards, otherwise backwards. The car is placed on the
    /// chosen point at a fixed height of 0.1, faces the next point (or along the last segment at
    /// the end of an open path) and resumes Drive.
    /// </summary>
    protected virtual void OnRespawn()
    {
        ForceStop();

        if (path != null)
        {
            if (m_blocked)
            {
                m_currentSegment = FindSafeRespawnPositon(m_currentSegment, RESPAWN_SAFE_RADIUS, true);
            }
            else
            {
                m_currentSegment = FindSafeRespawnPositon(m_currentSegment, RESPAWN_SAFE_RADIUS, false);
            }
            Vector3 pos = path.points[m_currentSegment];
            pos.y = GROUND_OFFSET;
            Vector3 dir;
            if (path.cyclic)
            {
                dir = path.points[(m_currentSegment + 1) % path.GetNumPoints()] - path.points[m_currentSegment];
            }
            else
            {
                if (m_currentSegment < path.GetNumPoints() - 1)
                {
                    dir = path.points[m_currentSegment + 1] - path.points[m_currentSegment];
                }
                else
                {
                    dir = path.points[m_currentSegment] - path.points[m_currentSegment - 1];
                }
            }
            if (dir != Vector3.zero)
            {
                dir.Normalize();
            }
            transform.position = pos;
            transform.rotation = Quaternion.LookRotation(dir);
        }
        else
        {
            m_currentSegment = 0;
            transform.position = m_resetPosition;
            transform.rotation = m_resetRotation;
        }

        m_blocked = false;
        m_blockedTimer = 0f;
        m_respawnTimer = 0f;

        m_state = State.Drive;
    }

    private void SetCarVisualsEnabled(bool carVisualsEnabled)
    {
        // CarVisuals may be missing, so the flag is kept even when there is nothing to toggle.
        if (m_carVisuals != null)
        {
            m_carVisuals.enabled = carVisualsEnabled;
        }

        m_carVisualsEnabled = carVisualsEnabled;
    }

    /// <summary>
    /// For fire trucks this returns before changing anything, including m_carPhysicsEnabled, so
    /// FixedUpdate can never put them into the kinematic glide.
    /// </summary>
    private void SetCarPhysicsEnabled(bool carPhysicsEnabled)
    {
        // don't use physics if not necessary for firetrucks for performance reasons
        if (m_fireTruck)
        {
            return;
        }

        // Cleared on every switch, since remembered obstacles and their timing do not carry over
        // between modes.
        ClearAvoidanceList();

        if (carPhysicsEnabled)
        {
            m_motorInput = 0f;
            m_brakeInput = 0f;
            m_steerInput = 0f;

            rigidbody.isKinematic = false;
            // Restores the body with the last kinematic displacement and zeroed raw inputs, then
            // lifts the car slightly so the re-enabled wheels start above the ground.
            rigidbody.velocity = m_kinematicVelocity;

            if (m_wheelColliders != null)
            {
                for (int i = 0; i < m_wheelColliders.Length; i++)
                {
                    if (m_wheelColliders[i] != null && rigidbody != null && rigidbody.active)
                    {
                        m_wheelColliders[i].enabled = true;
                    }
                }
            }

            if (m_carSettings != null) m_carSettings.enabled = true;
            if (m_carControl != null) m_carControl.enabled = true;
            if (m_carAntiRollFront != null) m_carAntiRollFront.enabled = true;
            if (m_carAntiRollRear != null) m_carAntiRollRear.enabled = true;

            SetSensorsEnabled(true);

            transform.position += GROUND_OFFSET * Vector3.up;
        }
        else
        {
            SetSensorsEnabled(false);

            // This branch does not check for null: it needs the wheel colliders and all five car
            // components to exist.
            for (int i = 0; i < m_wheelColliders.Length; i++)
            {
                m_wheelColliders[i].enabled = false;
            }

            m_carSettings.enabled = false;
            m_carControl.enabled = false;
            m_carVisuals.enabled = false;
            m_carAntiRollFront.enabled = false;
            m_carAntiRollRear.enabled = false;

            rigidbody.isKinematic = true;

            // The kinematic glide keeps cars at y 0 and level, facing along their flattened
            // forward direction.
            Vector3 pos = transform.position;
            Vector3 fwd = transform.forward;
            pos.y = 0;
            fwd.y = 0;
            transform.position = pos;
            transform.forward = fwd;
        }

        m_carPhysicsEnabled = carPhysicsEnabled;
    }

    /// <summary>
    /// True while either alarm state is active and the car is within 300 m of alarmEinsatzort in 3D
    /// distance.
    /// </summary>
    protected bool IsInsideAlarmZone()
    {
        if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_AUSRUECKEN ||
            GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_EINSATZ)
        {
            Vector3 alarmOrigin = GameGlobals.alarmEinsatzort.position;
            float dist = (alarmOrigin - transform.position).sqrMagnitude;
            if (dist < DANGER_ZONE_RADIUS * DANGER_ZONE_RADIUS)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only on the crossing step: the car is outside the 300 m XZ circle, its point 10 m ahead
    /// is inside, and its heading is within 45° of pointing towards or away from the site's center
    /// (|dot| &gt; 0.707).
    /// </summary>
    protected bool IsEnteringAlarmZone()
    {
        if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_AUSRUECKEN ||
            GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_EINSATZ)
        {
            Vector3 alarmOrigin = GameGlobals.alarmEinsatzort.position;
            Vector3 pos = transform.position;
            Vector3 posLookAhead = transform.position + 10f * transform.forward;
            float distSelf = Mathfx.SqrMagnitudeXZ(pos, alarmOrigin);
            float distForward = Mathfx.SqrMagnitudeXZ(posLookAhead, alarmOrigin);
            float distThreshold = DANGER_ZONE_RADIUS;
            if (distSelf > distThreshold * distThreshold && distForward < distThreshold * distThreshold)
            {
                float dot = Vector3.Dot(transform.forward, (alarmOrigin - pos).normalized);
                if (dot < -0.707f || dot > 0.707f)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
