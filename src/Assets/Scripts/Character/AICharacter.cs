/*
 * Drives a CharacterController along paths computed by the Seeker. CalcPath, CalcRandomPath and
 * CalcFleePath request a path, and the Seeker calls back into OnPathComplete, which stores the
 * path and picks a starting waypoint. Each Update tests whether the end is reached and gets a
 * velocity from CalcTargetVelocity, which uses CalcTargetPoint and FindClosestWaypoint to pick a
 * look-ahead point on the current segment. It then turns the character about the vertical axis,
 * moves it through LocalAvoidance when that component is present, and turns head look on only near
 * the main camera.
 */
using UnityEngine;
using Pathfinding;

public class AICharacter : MonoBehaviour
{
	/// <summary>
	/// Passed as the graph mask to every StartPath call.
	/// </summary>
	public int graphMask = -1;
	public bool canMove = true;
	public bool canTurn = true;
	public float moveSpeed = 2;
	public float turningSpeed = 2;
	public float skipWaypointDistance = 0.2f;
	public float slowDownDistance = 0.2f;
	public float forwardLook = 0.3f;
	public float endReachedDistance = 0.2f;
	public bool closestOnPathCheck = true;

	private const float HEAD_LOOK_CULLING_DISTANCE = 50.0f;

	protected Pathfinding.Path m_path;
	protected Animation m_animation;
	protected Seeker m_seeker;
	protected CharacterController m_controller;
	protected LocalAvoidance m_localAvoidance;
	protected AIHeadLook m_headLook;
	protected Camera m_mainCamera;

	protected bool m_pathComplete;
	protected bool m_endOfPathReached;
	protected Vector3 m_endOfPathPosition;

	private int m_nextWaypoint;

	private Vector3 m_targetPos;
	private Vector3 m_targetDir;
	private float m_targetDist;
	private Vector3 m_targetVel;

	public Pathfinding.Path GetPath()
	{
		return m_path;
	}
	public bool IsPathComplete()
	{
		return m_pathComplete;
	}
	public bool EndOfPathReached()
	{
		return m_endOfPathReached;
	}

	public Vector3 GetRelativeVelocity()
	{
		return transform.InverseTransformDirection(m_controller.velocity);
	}

	public void Awake()
	{
		m_seeker = GetComponent(typeof(Seeker)) as Seeker;
		m_animation = GetComponent (typeof (Animation)) as Animation;
		m_controller = GetComponent( typeof(CharacterController) ) as CharacterController;
		m_localAvoidance = GetComponent (typeof (LocalAvoidance)) as LocalAvoidance;
		m_headLook = GetComponent (typeof (AIHeadLook)) as AIHeadLook;
		m_seeker.pathCallback += OnPathComplete;
	}

	public void Start()
	{
		m_mainCamera = GameGlobals.mainCamera.camera;

		m_path = null;
		m_pathComplete = false;
		m_nextWaypoint = 0;
		m_endOfPathReached = false;
	}

	/// <summary>
	/// Removes the callback before adding it again, so enabling after Awake's subscription leaves
	/// exactly one handler.
	/// </summary>
	public void OnEnable()
	{
		m_seeker.pathCallback -= OnPathComplete;
		m_seeker.pathCallback += OnPathComplete;
	}

	public void OnDisable()
	{
		m_seeker.pathCallback -= OnPathComplete;
	}

	public void Update()
	{
		// Reset every frame, so with no usable path the character gets a zero velocity.
		m_targetVel = Vector3.zero;

		// Move towards target
		if ( m_path != null && m_path.vectorPath != null && m_path.vectorPath.Length > 0 )
		{
			Vector3 lastPos = m_path.vectorPath[m_path.vectorPath.Length-1];
			float squaredEndReachedDistance = Mathfx.SqrMagnitudeXZ( transform.position , lastPos);
			// Compared in the XZ plane with squared values, so a distance of 0.2 becomes 0.04.
			m_endOfPathReached = squaredEndReachedDistance <= endReachedDistance * endReachedDistance;
			
			if ( canMove )
			{
				m_targetVel = CalcTargetVelocity( transform.position );
			}
			
			// Rotate towards target direction
			if ( canTurn && m_targetDir != Vector3.zero )
			{
				// Slerps toward the target direction, then zeroes pitch and roll so the character
				// only turns about Y. m_targetDir keeps its last value when canMove is false.
				Quaternion currentRotation = transform.rotation;
				Quaternion targetRotation = Quaternion.LookRotation( m_targetDir );
				currentRotation = Quaternion.Slerp( currentRotation , targetRotation , turningSpeed * Time.deltaTime);
				Vector3 euler = currentRotation.eulerAngles;
				euler.z = 0.0f;
				euler.x = 0.0f;
				transform.rotation = Quaternion.Euler( euler );
			}
		}

		if (!m_localAvoidance)
		{
			m_controller.SimpleMove( m_targetVel );
		}
		else
		{
			m_localAvoidance.SimpleMove(m_targetVel);
		}

		if ( m_headLook != null )
		{
			// Disable head look updates if we are far away from the main camera
			Vector3 delta = m_mainCamera.transform.position - transform.position;
			float distSqr = delta.sqrMagnitude;
			// 50 units becomes a squared threshold of 2500.
			if ( distSqr > HEAD_LOOK_CULLING_DISTANCE * HEAD_LOOK_CULLING_DISTANCE )
			{
				m_headLook.enabled = false;
			}
			else
			{	
				m_headLook.enabled = true;
			}
		}

	}

	public void CalcPath( Vector3 target, OnPathDelegate callbackDelegate = null )
	{
		// Clearing the path stops movement until the callback arrives. The random and flee
		// variants keep following the old path in the meantime.
		m_path = null;
		m_pathComplete = false;
		
		Pathfinding.Path path = new Path( transform.position , target , null );
		SetPathConstraints( path );
		m_seeker.StartPath( path , callbackDelegate, graphMask );
	}

	public void CalcRandomPath( int searchLength, int spread, OnPathDelegate callbackDelegate = null )
	{
		m_pathComplete = false;
		Pathfinding.RandomPath path = new Pathfinding.RandomPath( transform.position , searchLength , null );
		path.spread = spread;
		SetPathConstraints( path );
		m_seeker.StartPath( path , callbackDelegate, graphMask );
	}

	public void CalcFleePath( Vector3 positionToAvoid, int searchLength, int spread, OnPathDelegate callbackDelegate = null )
	{
		m_pathComplete = false;
		Pathfinding.FleePath path = new Pathfinding.FleePath( transform.position , positionToAvoid, searchLength , null );
		path.spread = spread;
		path.aimStrength = 1.0f;
		SetPathConstraints( path );
		m_seeker.StartPath( path, callbackDelegate, graphMask );
	}

	public void RotateTowards( Vector3 dir )
	{
		Vector3 euler = Quaternion.LookRotation( dir ).eulerAngles;
		euler.z = 0;
		euler.x = 0;
		transform.rotation = Quaternion.Euler( euler );
	}
	
	// --------------------------------------------------------------------------

	protected void OnPathComplete( Pathfinding.Path path )
	{
		m_path = path;
		m_pathComplete = true;
		m_endOfPathReached = false;
		m_nextWaypoint = 0;

		if ( !path.error)
		{
			m_endOfPathPosition = path.vectorPath[path.vectorPath.Length-1];

			if ( closestOnPathCheck )
			{
				float minDist = float.PositiveInfinity;
				int iterationCount = 0;
				for( int i=0; i<path.vectorPath.Length-1; i++ )
				{
					float dist = Mathfx.DistancePointSegmentStrict( path.vectorPath[i], path.vectorPath[i+1], transform.position );
					if ( dist < minDist )
					{
						iterationCount = 0;
						minDist = dist;
						m_nextWaypoint = i+1;
					}
					else
					{
						if ( iterationCount > 10 ) // optimisation
						{
							break;
						}
					}
				}
				
				// Find the closest best waypoint
				Vector3 prevWaypoint = path.startPoint;
				Vector3 curWaypoint= transform.position;
				float distance = (prevWaypoint - curWaypoint).magnitude;
				
				Vector3 dir = (curWaypoint - prevWaypoint) / distance;
				int steps = (int)(distance / skipWaypointDistance);
				for( int i=0; i<steps; i++)
				{
					CalcTargetVelocity( prevWaypoint );
					prevWaypoint += dir;
				}
			}
		}
		
	}

	/// <summary>
	/// Limits the path's nearest-node lookups to walkable nodes.
	/// </summary>
	private void SetPathConstraints( Pathfinding.Path path )
	{
		NNConstraint nnc = NNConstraint.None;
		nnc.constrainWalkability = true;
		nnc.walkable = true;
		path.nnConstraint = nnc;
	}

	// --------------------------------------------------------------------------

	private Vector3 CalcTargetVelocity( Vector3 pos )
	{
		if ( m_endOfPathReached )
		{
			return Vector3.zero;
		}

		// Get targetDir
		m_targetPos = CalcTargetPoint( m_path, pos, ref m_nextWaypoint );
		m_targetDir = m_targetPos - pos;
		m_targetDir.y = 0;
		m_targetDist = m_targetDir.magnitude;
		m_targetDir.Normalize();
		
		// Calc target speed
		float speed = moveSpeed;
		if ( slowDownDistance != 0.0f )
		{
			// Example: moveSpeed 2, target 0.1 away, slowDownDistance 0.2, facing the target
			// exactly: slowDown is 0.5 and the speed is 1. The 0.05 floor keeps the character
			// creeping when it faces away.
			float slowDown = Mathf.Clamp01( m_targetDist / slowDownDistance );
			float newSpeed = Vector3.Dot( m_targetDir , transform.forward );
			speed = moveSpeed * Mathf.Max( newSpeed , 0.05f) * slowDown;
		}
		
		if ( Time.deltaTime > 0 )
		{
			// Caps each frame's travel at half the remaining distance. With a distance of 0.1 and
			// deltaTime 0.02 the cap is 2.5. The deltaTime check avoids division by zero while
			// paused.
			speed = Mathf.Clamp( speed , 0, m_targetDist / (2.0f*Time.deltaTime) );
		}
		
		// Move state
		Debug.DrawLine( transform.position, m_targetPos, Color.red );
		Debug.DrawRay(transform.position, transform.forward * speed, Color.black);
		
		return transform.forward * speed;
	}

	/// <summary>
	/// Projects pos onto the segment that ends at wpIndex and returns a point forwardLook further
	/// along it. Example: w0 (0,0,0), w1 (2,0,0), pos (0.5,0,0.1) gives t 0.25 and lookAhead 0.2,
	/// so forwardK is 0.35 and the result is (0.7,0,0). An empty path returns pos, and a
	/// single-point path becomes a segment from pos to that point.
	/// </summary>
	private Vector3 CalcTargetPoint( Pathfinding.Path path, Vector3 pos, ref int wpIndex )
	{
		if ( path == null || path.vectorPath == null || path.vectorPath.Length == 0)
		{
			return pos;
		}
		
		Vector3[] vPath = path.vectorPath;
		if (vPath.Length == 1)
		{
			vPath = new Vector3[2];
			vPath[0] = pos;
			vPath[1] = path.vectorPath[0];
		}
		
		wpIndex = FindClosestWaypoint( pos , vPath , wpIndex, skipWaypointDistance );
		if (wpIndex >= vPath.Length)
		{
			wpIndex = vPath.Length-1;
		}
		
		// Don't run off the start of the path
		if ( wpIndex < 1 )
		{
			wpIndex = 1;
		}
		
		// Calc next waypoint
		Vector3 w0 = vPath[wpIndex-1];
		Vector3 w1 = vPath[wpIndex];

		// Flattens both ends to the character's height, so only horizontal distance counts.
		w0.y = pos.y;
		w1.y = pos.y;
		float wpDistance = (w0 - w1).magnitude;

		if ( wpDistance.Equals( 0 ) )
		{
			// If zero distance between next waypoint, skip it
			return w0;
		}

		float t = Mathf.Clamp01( Mathfx.NearestPointFactor( w0 , w1 , pos ) );
		Vector3 nextWaypoint = (w1-w0) * t + w0;

		// Set next waypoint to be forwardLook distance from current closest position on path
		float lookAhead = Mathf.Clamp( forwardLook - (nextWaypoint - pos).magnitude , 0.0f, forwardLook );
		float forwardK = Mathf.Clamp01( lookAhead / wpDistance + t );
		return (w1-w0)*forwardK + w0;
	}

	/// <summary>
	/// Clamps the index to 1..Length-1, then moves past waypoints within skipDist in XZ. It returns
	/// the first waypoint farther away, or the last one, which is never skipped.
	/// </summary>
	private static int FindClosestWaypoint( Vector3 pos, Vector3[] vPath, int wpIndex, float skipDist )
	{
		if (wpIndex >= vPath.Length)
		{
			wpIndex = vPath.Length-1;
		}
		
		// Don't run off the start of the path
		if ( wpIndex < 1 )
		{
			wpIndex = 1;
		}

		for( ; wpIndex < vPath.Length-1; wpIndex++ )
		{
			float curDist = Mathfx.SqrMagnitudeXZ( pos , vPath[wpIndex] );
			if (curDist > skipDist * skipDist)
			{
				break;
			}
		}

		return wpIndex;
	}
}
