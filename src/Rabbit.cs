/*
 * Makes a rabbit wander: it idles for a random time, then picks a target on a circle around itself
 * and moves there at walk or run speed. It returns to idle when it arrives or when a raycast finds
 * an obstacle ahead. InitState chooses the clip and target for each state, and Update drives the
 * current one. After every step the height is pinned to groundOffset above y = 0, and the renderer
 * is switched off beyond cullingDistance from the camera.
 */
using UnityEngine;

public class Rabbit : MonoBehaviour {
	private const float SPEED_WALK = 1.0f;
	private const float SPEED_RUN = 2.0f;
	private const float MIN_TIME_IDLE = 5.0f;
	private const float MAX_TIME_IDLE = 10.0f;
	
	public float walkRadius = 5.0f;
	public float runRadius = 10.0f;
	public LayerMask collisionLayers = ~0x00;
	public Vector3 collisionOffset = new Vector3(0.0f, 0.25f, 0.25f);
	public float collisionRayLength = 0.7f;
	public float groundOffset;
	public float cullingDistance = 30.0f;
	
	private enum State {
		Idle,
		Walk,
		Run,
	}
	
	private State m_state;
	private bool m_visible;
	private float m_animTime;
	private Animation m_animation;
	private Renderer m_renderer;
	private Transform m_mainCamera;
	private int m_frameCounter;

	private Vector3 m_targetPos;

	void Awake()
	{
		m_frameCounter = 0;
		
		// get reference to animation
		Transform child = transform.Find("rabbit");
		m_animation = child.GetComponent<Animation>();
		
		m_mainCamera = GameObject.Find("MainCamera").transform;
		
		m_renderer = GetComponentInChildren<Renderer>();
		
		// set up wrap modes
		m_animation["lookOut"].clip.wrapMode = WrapMode.PingPong;
		m_animation["lookOut"].normalizedTime = 0;
		m_animation["walk"].clip.wrapMode = WrapMode.PingPong;
		m_animation["walk"].normalizedTime = 0;
		m_animation["run"].clip.wrapMode = WrapMode.PingPong;
		m_animation["run"].normalizedTime = 0;
	}
	
	void Start () {
		AdjustHeight();
		// Random.Range with ints excludes the upper bound, so 0 to 2 picks Idle, Walk or Run.
		InitState((State)Random.Range(0, 3));
	}
	
	void Update () {
		switch(m_state)
		{
		case State.Idle:
			m_animTime -= Time.deltaTime;
			if(m_animTime<=0)
			{
				// Yields 0 or 1, so after idling the rabbit always walks or runs.
				int newState = Random.Range(0, 2);
				switch(newState)
				{
				case 0:
					InitState(State.Walk);
					break;
				case 1:
					InitState(State.Run);
					break;
				}
			}
			break;
		case State.Walk:
			if (!Move(SPEED_WALK)) { InitState(State.Idle); }
			break;
		case State.Run:
			if (!Move(SPEED_RUN)) { InitState(State.Idle); }
			break;
		}
		
		float cameraDist2 = Vector3.SqrMagnitude(m_mainCamera.position - transform.position);
		// Squared distances avoid a square root; the default of 30 is compared as 900.
		if(cameraDist2 < cullingDistance*cullingDistance)
			m_renderer.enabled = true;
		else
			m_renderer.enabled = false;
		
		m_frameCounter++;
	}

	void OnBecameVisible() {
		m_visible = true;
	}
	
	void OnBecameInvisible() {
		m_visible = false;
	}

	void InitState(State newState)
	{
		bool sprint = (newState == State.Walk || newState == State.Run);
		// Idle fades in over 0.3 seconds, while walking and running fade in over 0.1.
		float speed = sprint ? 0.1f : 0.3f;
		
		switch(newState)
		{
		case State.Idle:
			m_animation.CrossFade("lookOut", speed);
			m_animTime = Random.Range(MIN_TIME_IDLE, MAX_TIME_IDLE);
			break;
		case State.Walk:
			SelectNewTarget(walkRadius);
			// Walk and Run both play the run clip and differ only by playback speed, 1.4 against
			// 2.1.
			m_animation["run"].speed = 1.4f;
			m_animation.CrossFade("run", speed);
			break;
		case State.Run:
			SelectNewTarget(runRadius);
			m_animation["run"].speed = 2.1f;
			m_animation.CrossFade("run", speed);
			break;
		}
		
		m_state = newState;
	}
	
	bool Move(float speed)
	{
		float dx = m_targetPos.x-transform.position.x;
		float dz = m_targetPos.z-transform.position.z;
		float dist = Mathf.Sqrt(dx*dx + dz*dz);
		
		// Within 0.3 units horizontally the target counts as reached, and Update switches to Idle.
		if(dist<0.3f)
			return false;
		
		Vector3 dir = (m_targetPos-transform.position);
		dir.y = 0;
		dir.Normalize();
		
		// Step length for this frame; at 60 fps a run covers 2 / 60, about 0.033 units.
		dist = Time.deltaTime*speed;
		
		//do collision test
		Vector3 start =transform.position + transform.TransformDirection(collisionOffset);
		Vector3 end = start + collisionRayLength*dir;
		Debug.DrawLine(start, end, Color.green);
		RaycastHit hit;
		if(Physics.Raycast(start, dir, out hit, collisionRayLength, collisionLayers))
		{
			return false;
		}
		
		transform.forward = dir;
		
		transform.position = transform.position+dist*dir;
		
		AdjustHeight();
		
		return true;
	}
	
	void AdjustHeight()
	{
		float posX = transform.position.x;
		float posZ = transform.position.z;
		transform.position = new Vector3(posX, 0.0f + groundOffset, posZ);
	}
	
	bool CheckMapBoundaries(Vector3 pos)
	{
		return (pos.x>=-3000 && pos.x<=3000 && pos.z >=-2000 && pos.z<=2000);
	}
	
	void SelectNewTarget(float radius)
	{
		float startAngle, step;
		
		//randomize wheather we start left or right
		float leftright = (Random.value<0.5f) ?-1: 1;
		//move the initial angle randomly around the cirlce
		startAngle = transform.rotation.eulerAngles.y + Random.Range(-180f, 180f);
		step = 15*leftright;
		
		// 24 tries of 15 degrees cover the full circle; the first target inside the map bounds is
		// kept, and if none is inside, m_targetPos keeps its old value.
		for(int angle = 0; angle<24; angle++)
		{
			Quaternion quat = Quaternion.AngleAxis(ClampAngle(startAngle), Vector3.up);
			Vector3 dir = quat*transform.forward;
			Vector3 targetPos = transform.position+radius*dir;
			
			if(CheckMapBoundaries(targetPos))
			{
				m_targetPos = targetPos;
				break;
			}
			
			startAngle += step;
		}
	}
	
	private float ClampAngle(float angle)
	{
		// Leaves angles above 0 and up to 360; for example, -30 becomes 690 and then 330.
		while(angle < 360)
			angle += 360;
		while(angle > 360)
			angle -= 360;
		return angle;
	}
}
