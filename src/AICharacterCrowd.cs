/*
 * Drives one crowd NPC with a per-frame state machine. It idles, walks to random path targets and
 * waits again; when a burning fire object comes close, it requests a flee path, panic-runs and
 * plays shouted vocal clips. Update first hides the renderer by squared camera distance and skips
 * all behaviour outside a wider radius. It then tests the states in order, so one frame can pass
 * through several transitions. Paths come from the base class's CalcFleePath/CalcRandomPath and
 * are polled with IsPathComplete and EndOfPathReached. The Start* methods set the base class's
 * movement fields and use m_animMode so a clip is not restarted.
 */
using UnityEngine;

public class AICharacterCrowd : AICharacter {

	// culling
	const float CULLING_DISTANCE = 50f;
	/// <summary>
	/// Logic radius is 70, wider than the 50 render radius, so characters just out of view keep
	/// moving and reacting.
	/// </summary>
	const float UPDATE_DISTANCE = CULLING_DISTANCE + 20f;

	/// <summary>
	/// Path lengths and spreads are MIN plus the integer Random.Range(0, RANGE), which excludes its
	/// maximum; flee search length is therefore 10000 to 19999.
	/// </summary>
	const int FLEE_PATH_SEARCH_MIN = 10000;
	const int FLEE_PATH_SEARCH_RANGE = 10000;
	const int FLEE_PATH_SPREAD_MIN = 10000;
	const int FLEE_PATH_SPREAD_RANGE = 10000;

	const int RANDOM_PATH_SEARCH_MIN = 20000;
	const int RANDOM_PATH_SEARCH_RANGE = 10000;
	const int RANDOM_PATH_SPREAD_MIN = 10000;
	const int RANDOM_PATH_SPREAD_RANGE = 10000;

	/// <summary>
	/// The small random path is the one used after panic ends, with a shorter search (5000 to 7999)
	/// than the normal wander path.
	/// </summary>
	const int SMALL_RANDOM_PATH_SEARCH_MIN = 5000;
	const int SMALL_RANDOM_PATH_SEARCH_RANGE = 3000;
	const int SMALL_RANDOM_PATH_SPREAD_MIN = 10000;
	const int SMALL_RANDOM_PATH_SPREAD_RANGE = 10000;

	const float TIME_WAIT_IN_PLACE_MIN = 3f;
	const float TIME_WAIT_IN_PLACE_MAX = 8f;

	const float VOCAL_TIME_MIN = 3f;
	const float VOCAL_TIME_MAX = 8f;

	const float DISTANCE_TO_FIRE_MIN = 2f;
	const float DISTANCE_TO_FIRE_MAX = 10f;

	// parameters
	public Texture[] textures;
	public AICharacterCrowdType type;

	enum State {
		Init,
		WaitInPlaceInit,
		WaitInPlace,
		WalkWaitForPath,
		WalkToTarget,
		PanicRunWaitForPath,
		PanicRunToTarget,
		PanicWaitInPlace
	}

	enum AnimMode {
		None,
		Idle,
		Walk,
		Run,
		PanicRun,
		Panic,
	}

	/// <summary>
	/// Starts as Init from Start; Update advances it.
	/// </summary>
	State m_state;

	Renderer m_renderer;
	FireWaterSystem m_fireWaterSystem;
	CrowdController m_crowdController;

	// texture
	int m_texture;

	// waiting
	float m_timeIdle;
	float m_timeVocal;
	float m_timePanic;

	// vocals
	GameObject m_vocalMain;
	GameObject m_vocalCurrent;

	// anim
	AnimMode m_animMode;
	string m_animNameIdle1;
	string m_animNameIdle2;
	string m_animNameWalk;
	string m_animNameRun;
	string m_animNamePanicRun;
	string m_animNamePanic;

	// panic
	Vector3 m_threatPosition;

	public AICharacterCrowd() {
	}
	
	// Called when the script instance is being loaded.
	public void Awake() {
		// Call base
		base.Awake();

		// texture
		m_texture = Random.Range(0, textures.Length);
		m_renderer = GetComponentInChildren<Renderer>();

		// trigger controller
		m_crowdController = GameObject.Find("CharactersCrowd").GetComponent<CrowdController>();

		// fire water system
		m_fireWaterSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();

		// vocals
		m_vocalMain = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_vocal").gameObject;

		// Male types share clip names and reuse idle2 as their panic clip; female types use their
		// own set.
		switch (type) {
		case AICharacterCrowdType.MaleNormal:
			m_animNameIdle1 = "idle1";
			m_animNameIdle2 = "idle2";
			m_animNameWalk = "walk";
			m_animNameRun = "run";
			m_animNamePanicRun = "run_panik";
			m_animNamePanic = "idle2";
			break;
		case AICharacterCrowdType.MaleFat:
			m_animNameIdle1 = "idle1";
			m_animNameIdle2 = "idle2";
			m_animNameWalk = "walk";
			m_animNameRun = "run";
			m_animNamePanicRun = "run_panik";
			m_animNamePanic = "idle2";
			break;
		case AICharacterCrowdType.FemaleNormal:
			m_animNameIdle1 = "female_Idle";
			m_animNameIdle2 = "female_Idle";
			m_animNameWalk = "female_walk";
			m_animNameRun = "female_run";
			m_animNamePanicRun = "female_panic_run";
			m_animNamePanic = "female_panic";
			break;
		}

		// The panic clip loops so it keeps playing for as long as it is held.
		m_animation[m_animNamePanic].wrapMode = WrapMode.Loop;
	}

	public void Start() {
		// parent Start
		base.Start();

		// The first shout comes 3 to 8 seconds after the first panic-run frame, since the timer
		// only counts down while panicking.
		m_timeVocal = Random.Range(VOCAL_TIME_MIN, VOCAL_TIME_MAX);
		m_timePanic = 0f;

		m_state = State.Init;
	}

	public void Update() {
		// distance
		float distanceToCamera = (this.m_mainCamera.transform.position - this.transform.position).sqrMagnitude;

		// visible?
		if (distanceToCamera > CULLING_DISTANCE * CULLING_DISTANCE) {
			m_renderer.enabled = false;
		} else {
			m_renderer.enabled = true;
		}

		// close to camera?
		bool ingameClose = distanceToCamera <= UPDATE_DISTANCE * UPDATE_DISTANCE;

		// visible?
		if (m_renderer.enabled) {
			m_renderer.materials[0].mainTexture = textures[m_texture];
		}
		
		// far away?
		if (!ingameClose) {
			// This return also skips base.Update, so distant characters neither move nor advance
			// any base-class logic.
			return;
		}

		Vector3 threatPosition = Vector3.zero;
		// IsInDanger writes these only when it finds a fire, so their start values matter only as
		// its initial output.
		float threatDistance = float.PositiveInfinity;
		
		// Init
		if (m_state == State.Init) {
			StartIdle();

			// Half the crowd first waits 3 to 8 s and the rest leave after 0.5 s, which staggers
			// the first wander.
			if (Random.value < 0.5f) {
				m_timeIdle = Random.Range(TIME_WAIT_IN_PLACE_MIN, TIME_WAIT_IN_PLACE_MAX);
			} else {
				m_timeIdle = 0.5f;
			}

			m_state = State.WaitInPlace;
		}

		
		// WaitInPlace
		if (m_state == State.WaitInPlace) {
			if (IsInDanger(ref threatPosition, ref threatDistance)) {
				m_threatPosition = threatPosition;

				CreateFleePath(threatPosition);

				m_state = State.PanicRunWaitForPath;

			} else {

				m_timeIdle -= Time.deltaTime;

				if (m_timeIdle <= 0f) {
					CreateRandomPath();

					m_state = State.WalkWaitForPath;
				}
			}
		}
		
		// WalkWaitForPath
		if (m_state == State.WalkWaitForPath) {
			// The idle animation keeps playing until the requested path reports complete.
			if (IsPathComplete()) {
				StartWalk();

				m_state = State.WalkToTarget;
			}
		}
		

		// WalkToTarget
		if (m_state == State.WalkToTarget) {
			if (IsInDanger(ref threatPosition, ref threatDistance)) {
				CreateFleePath(threatPosition);
				m_threatPosition = threatPosition;
				m_state = State.PanicRunWaitForPath;

			} else {

				// Danger is checked before arrival, so a fire interrupts a walk at any point.
				if (EndOfPathReached()) {

					StartIdle();

					m_timeIdle = Random.Range(TIME_WAIT_IN_PLACE_MIN, TIME_WAIT_IN_PLACE_MAX);

					m_state = State.WaitInPlace;

				}
			}
		}


		// PanicRunWaitForPath
		if (m_state == State.PanicRunWaitForPath) {

			if (IsPathComplete()) {

				StartPanicRun();

				m_state = State.PanicRunToTarget;
			}
		}

		// PanicRun to target
		if (m_state == State.PanicRunToTarget) {

			// If the fire goes out mid-flee, the character drops straight to a short wander and
			// walks it once that path completes.
			if (!GameGlobals.fireActive) {
				CreateSmallRandomPath();

				m_state = State.WalkWaitForPath;

			} else if (EndOfPathReached()) {

				StartIdle();
				// Panic standing time is a float range of 2 to 5 s.
				m_timePanic = Random.Range(2f, 5f);

				m_state = State.PanicWaitInPlace;

			} else {

				m_timeVocal -= Time.deltaTime;
				if (m_timeVocal <= 0f) {
					if (type == AICharacterCrowdType.FemaleNormal) {
						// The integer range gives indices 0 to 7, so the vocalsFemale and
						// vocalsMale arrays need at least 8 clips each.
						PlayVocalFemale(Random.Range(0, 8));
					} else {
						PlayVocalMale(Random.Range(0, 8));
					}

					m_timeVocal = Random.Range(VOCAL_TIME_MIN, VOCAL_TIME_MAX);
				}
			}
		}

		// PanicWaitInPlace
		if (m_state == State.PanicWaitInPlace) {

			// Faces the threat position stored when the flee began; it is not refreshed while
			// waiting.
			RotateTowards((m_threatPosition - this.transform.position).normalized);
		
			m_timeVocal -= Time.deltaTime;
			if (m_timeVocal <= 0f) {
				if (type == AICharacterCrowdType.FemaleNormal) {
					PlayVocalFemale(Random.Range(0, 8));
				} else {
					PlayVocalMale(Random.Range(0, 8));
				}

				m_timeVocal = Random.Range(VOCAL_TIME_MIN, VOCAL_TIME_MAX);
			}

			m_timePanic -= Time.deltaTime;
			// Panic ends when the fire is out or the timer runs down, whichever comes first.
			if (!GameGlobals.fireActive || m_timePanic <= 0f) {
				CreateSmallRandomPath();

				m_state = State.WalkWaitForPath;
			}
		}

		// vocals
		if (m_vocalCurrent != null) {
			// Keeps the active shout 1.5 units above the character along its up axis.
			m_vocalCurrent.transform.position = this.transform.position + 1.5f * this.transform.up;
		}
			
		// Base
		base.Update();
	}
	

	/// <summary>
	/// Freezes movement and turning, then picks one of the two idle clips at random; for female
	/// characters both are the same clip.
	/// </summary>
	void StartIdle() {
		if (m_animMode == AnimMode.Idle) {
			return;
		}

		canMove = false;
		canTurn = false;

		if (Random.value < 0.5f) {
			m_animation.Play(m_animNameIdle1);
		} else {
			m_animation.Play(m_animNameIdle2);
		}

		m_animMode = AnimMode.Idle;
	}

	void StartWalk() {
		if (m_animMode == AnimMode.Walk) {
			return;
		}

		canMove = true;
		canTurn = true;

		// Walk uses shorter look-ahead and waypoint distances than the run modes, which use 0.6
		// and 0.4.
		moveSpeed = 1.5f;
		turningSpeed = 2.3f;
		forwardLook = 0.3f;
		slowDownDistance = 0.2f;
		skipWaypointDistance = 0.2f;

		m_animation.Play(m_animNameWalk);

		m_animMode = AnimMode.Walk;
	}

	void StartRun() {
		if (m_animMode == AnimMode.Run) {
			return;
		}

		canMove = true;
		canTurn = true;

		moveSpeed = 3f;
		turningSpeed = 3f;
		forwardLook = 0.6f;
		slowDownDistance = 0.4f;
		skipWaypointDistance = 0.4f;

		m_animation.Play(m_animNameRun);

		m_animMode = AnimMode.Run;
	}
	
	void StartPanicRun() {
		if (m_animMode == AnimMode.PanicRun) {
			return;
		}
		
		canMove = true;
		canTurn = true;
		
		// Panic run is the fastest mode, 4 against 3 for run and 1.5 for walk.
		moveSpeed = 4f;
		turningSpeed = 3f;
		forwardLook = 0.6f;
		slowDownDistance = 0.4f;
		skipWaypointDistance = 0.4f;
		
		m_animation.Play(m_animNamePanicRun);
		
		m_animMode = AnimMode.PanicRun;
	}

	void StartPanic() {
		if (m_animMode == AnimMode.Panic) {
			return;
		}
		
		canMove = false;
		canTurn = false;
		
		m_animation.Play(m_animNamePanic);
		
		m_animMode = AnimMode.Panic;
	}

	/// <summary>
	/// Scans the burning list, skipping null entries, and keeps the nearest qualifying fire by XZ
	/// distance. The !found test makes the first hit overwrite whatever threatDistance came in.
	/// </summary>
	bool IsInDanger(ref Vector3 threatPosition, ref float threatDistance) {
		if (!GameGlobals.fireActive) {
			return false;
		}

		if (m_fireWaterSystem.burningObjectsList == null) {
			return false;
		}

		bool found = false;
		for (int i=0; i<m_fireWaterSystem.burningObjectsList.Length; i++) {
			if (m_fireWaterSystem.burningObjectsList[i] == null) {
				continue;
			}

			FireObject fireObject = m_fireWaterSystem.burningObjectsList[i].GetComponent<FireObject>();
			if (IsCloseToFire(fireObject)) {
				float distance = Pathfinding.Mathfx.MagnitudeXZ(this.transform.position, fireObject.transform.position);
				if (!found || distance < threatDistance) {
					threatPosition = fireObject.transform.position;
					threatDistance = distance;
				}
				found = true;
			}
		}

		return found;
	}

	bool IsCloseToFire(FireObject fireObject) {
		if (fireObject != null && fireObject.status) {
			// Works in the fire's local space, so its rotation and scale shape both the vertical
			// band and the radius.
			Vector3 p = fireObject.transform.InverseTransformPoint(this.transform.position);
			// Only characters between -1 and 2 local units of height around the fire count, which
			// ignores fires on other floors.
			if (p.y > -1f && p.y < 2f) {
				Vector3 firePosition = fireObject.transform.position;
				// The radius grows with averageTemperature up to 400, then caps at 50. For
				// example, 200 gives a factor of 0.5 and a radius of 25, compared as 625 against
				// the squared XZ offset.
				float fireSizeFactor = Mathf.Min(fireObject.averageTemperature / 400f, 1f);
				float triggerDistance = fireSizeFactor * CULLING_DISTANCE;
				float triggerDistanceXZ = p.x * p.x + p.z * p.z;
				if (triggerDistanceXZ < triggerDistance * triggerDistance) {
					return true;
				}
			}
		}
		
		return false;
	}

	void CreateFleePath(Vector3 avoidPosition) {
		int searchLength = FLEE_PATH_SEARCH_MIN + Random.Range(0, FLEE_PATH_SEARCH_RANGE);
		int spread = FLEE_PATH_SPREAD_MIN + Random.Range(0, FLEE_PATH_SPREAD_RANGE);
		CalcFleePath(avoidPosition, searchLength, spread);
	}

	void CreateRandomPath() {

		int searchLength = RANDOM_PATH_SEARCH_MIN + Random.Range(0, RANDOM_PATH_SEARCH_RANGE);
		int spread = RANDOM_PATH_SPREAD_MIN + Random.Range(0, RANDOM_PATH_SPREAD_RANGE);
		CalcRandomPath(searchLength, spread);
	}

	void CreateSmallRandomPath() {
		
		int searchLength = SMALL_RANDOM_PATH_SEARCH_MIN + Random.Range(0, SMALL_RANDOM_PATH_SEARCH_RANGE);
		int spread = SMALL_RANDOM_PATH_SPREAD_MIN + Random.Range(0, SMALL_RANDOM_PATH_SPREAD_RANGE);
		CalcRandomPath(searchLength, spread);
	}

	/// <summary>
	/// A character holds at most one shout; the previous instance is stopped and destroyed before a
	/// new one starts.
	/// </summary>
	void StopVocal() {
		if (m_vocalCurrent != null) {
			m_vocalCurrent.GetComponent<AudioSource>().Stop();
			Destroy(m_vocalCurrent);
		}
	}

	void PlayVocalMale(int index) {
		StopVocal();

		// Clones the sfx_vocal template and activates the clone only after its clip is set.
		m_vocalCurrent = (GameObject) Instantiate(m_vocalMain);
		m_vocalCurrent.transform.position = this.transform.position + 1.5f * this.transform.up;
		m_vocalCurrent.GetComponent<AudioSource>().clip = m_crowdController.vocalsMale[index];
		m_vocalCurrent.active = true;
	}

	void PlayVocalFemale(int index) {
		StopVocal();
		
		m_vocalCurrent = (GameObject) Instantiate(m_vocalMain);
		m_vocalCurrent.transform.position = this.transform.position + 1.5f * this.transform.up;
		m_vocalCurrent.GetComponent<AudioSource>().clip = m_crowdController.vocalsFemale[index];
		m_vocalCurrent.active = true;
	}
}
