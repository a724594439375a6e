/*
 * Drives a vehicle between points of an AIZone. It waits a random time, asks the zone for another
 * point, has the attached Seeker compute a path there, turns that path into an AIPath and leaves
 * the steering to the AIDriverSimple base class. Update runs a four-step cycle (wait, request a
 * path, poll for the asynchronous result, drive) and calls base.Update afterwards. OnPathComplete
 * reports back through m_pathComplete and m_pathError, which Update polls. The base class's
 * m_state is set here to Drive to start a leg, and Update reads it back as TargetReached to end
 * one.
 */
using UnityEngine;
using Pathfinding;
  
public class AIDriverZone : AIDriverSimple {
    /// <summary>
    /// Steps of the waypoint cycle; both the arrival and the no-path branch lead back to
    /// WaitAtWaypoint.
    /// </summary>
    private enum Mode
    {
        StartCalcPath,
        WaitUntilPathComplete,
        DriveToWaypoint,
        WaitAtWaypoint
    }
    public AIZone zone;
    /// <summary>
    /// Passed to Seeker.StartPath to choose which graphs are searched; the default sets only bit 1.
    /// </summary>
    public int graphMask = 1 << 1;
    public bool randomizeOrder = true;
    /// <summary>
    /// Range in seconds of the pause at each reached point, drawn with Random.Range; waitMaxTime is
    /// read together with this.
    /// </summary>
    public float waitMinTime = 5;
    public float waitMaxTime = 15;
    /// <summary>
    /// Zone point this driver last picked; on the next pick it is freed and the new index is marked
    /// blocked.
    /// </summary>
    public int nextWaypointIndex;
    private Mode m_mode;
    private Seeker m_seeker;
    private float m_timer;
    private bool m_pathComplete;
    private Vector3 m_targetPosition;
    private bool m_pathError;
    
    /// <summary>
    /// Subscribes to the Seeker callback once, so a Seeker component is needed on the same
    /// GameObject.
    /// </summary>
    protected void Awake ()
    {
        base.Awake();
        m_seeker = GetComponent<Seeker>();
        m_seeker.pathCallback += OnPathComplete;
    }
    
    /// <summary>
    /// A zero timer in WaitAtWaypoint makes the first Update pick a point at once instead of
    /// pausing.
    /// </summary>
    protected void Start () {
        m_pathError = false;
        m_timer = 0;
        m_currentSegment = 0;
        m_mode = Mode.WaitAtWaypoint;
        m_state = State.Default;
    }
    
    protected void Update () {
        switch (m_mode)
        {
            case Mode.StartCalcPath:
                {
                    // The result arrives later through OnPathComplete, so the mode switches to
                    // polling right away.
                    CalcPathToTarget();
                    m_mode = Mode.WaitUntilPathComplete;
                    break;
                }
            case Mode.WaitUntilPathComplete:
                {
                    // CalcPathToTarget cleared m_pathComplete, so this waits for the callback of
                    // the current request.
                    if (m_pathComplete)
                    {
                        if (!m_pathError)
                        {
                            m_mode = Mode.DriveToWaypoint;
                            m_state = State.Drive;
                        }
                        else
                        {
// No usable path: the vehicle stops, its blocking and respawn counters are cleared, it returns to
// the reset pose, and with a zero timer a new point is tried on the next frame.
Debug.Log("AIDriverZone ("+gameObject.name+") has been reset because no valid path could be found!");
                            ForceStop();
                            m_timer = 0;
                            m_blocked = false;
                            m_blockedTimer = 0;
                            m_respawnTimer = 0;
                            m_currentSegment = 0;
                            m_pathError = false;
                            transform.position = m_resetPosition;
                            transform.rotation = m_resetRotation;
                            m_mode = Mode.WaitAtWaypoint;
                            m_state = State.Default;
                        }
                    }
                    break;
                }
            case Mode.DriveToWaypoint:
                {
                    // The base class reports arrival; the wait is drawn between waitMinTime and
                    // waitMaxTime, 5 to 15 seconds by default.
                    if (m_state == State.TargetReached)
                    {
                        m_timer = Random.Range(waitMinTime, waitMaxTime);
                        m_mode = Mode.WaitAtWaypoint;
                        m_state = State.Default;
                    }
                    break;
                }
            case Mode.WaitAtWaypoint:
                {
                    m_timer -= Time.deltaTime;
                    if (m_timer <= 0)
                    {
                        // While IsInsideAlarmZone returns true the timer stays expired, so this
                        // check repeats every frame.
                        if (!IsInsideAlarmZone())
                        {
                            int oldIndex = nextWaypointIndex;
                            // A result of -1 keeps the old point and retries on the next frame;
                            // otherwise the previous index is freed before the new one is blocked.
                            int selectedIndex = zone.SelectRandomPoint(nextWaypointIndex, out m_targetPosition);
                            if (selectedIndex != -1)
                            {
                                nextWaypointIndex = selectedIndex;
                                zone.MarkPointAsFree(oldIndex);
                                zone.MarkPointAsBlocked(nextWaypointIndex);
                                m_mode = Mode.StartCalcPath;
                            }
                        }
                    }
                    break;
                }
            default:
                break;
        }
        // Runs every frame in every mode, so the base class keeps steering and updating m_state.
        base.Update();
    }

    /// <summary>
    /// Seeker callback. It copies vectorPath into a list and builds a non-cyclic AIPath with radius
    /// 3, adding the component on first use. It then replaces m_targetPosition with the path's last
    /// point, so the target is where the path actually ends. On error only the flag is set and the
    /// previous AIPath is left as it was.
    /// </summary>
    private void OnPathComplete (Path seekerPath)
    {
        m_pathComplete = true;
        if (!seekerPath.error)
        {
            System.Collections.Generic.List<Vector3> pointList = 
                new System.Collections.Generic.List<Vector3>();
            for (int i = 0; i < seekerPath.vectorPath.Length; i++)
            {
                pointList.Add(seekerPath.vectorPath[i]);
            }
            if (path == null)
            {
                path = gameObject.AddComponent<AIPath>();
            }
            path.CreateFromPointList(pointList, 3, false);
            m_currentSegment = 0;
            m_targetPosition = path.points[path.points.Length-1];
            m_pathError = false;
        }
        else
            m_pathError = true;
    }
    
    /// <summary>
    /// Starts an asynchronous search from the current position to m_targetPosition; its completion
    /// is signalled only through OnPathComplete.
    /// </summary>
    private void CalcPathToTarget ()
    {
        m_pathComplete = false;
        Path newPath = new Path(transform.position, m_targetPosition, null);
        SetPathConstraints(newPath);
        m_seeker.StartPath(newPath, null, graphMask);
    }
    
    /// <summary>
    /// Restricts the path's nearest-node lookups to walkable nodes, so the start and the end snap
    /// onto walkable ground.
    /// </summary>
    private void SetPathConstraints (Path path)
    {
        NNConstraint nnconstraint = NNConstraint.None;
        nnconstraint.constrainWalkability = true;
        nnconstraint.walkable = true;
        path.nnConstraint = nnconstraint;
    }
}
