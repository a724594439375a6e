/*
 * Drives a non-player character through a per-frame state machine that follows the player,
 * searches for and keeps a distance from fires, wanders near a fire, or waits for the player to
 * carry a person. Reset picks an entry state from behaviour, and Update advances the current state
 * once per frame. Every path request (CalcPath, CalcFleePath, CalcRandomPath) is followed by a
 * waiting state that polls IsPathComplete and then GetPath().error before moving. StartIdle,
 * StartWalk and StartRun switch movement settings and crossfade animations, and m_animMode records
 * which one ran last. Start must run before Reset does anything useful, because Reset restores the
 * pose that Start records.
 */
using UnityEngine;

/// <summary>
/// Awake, Start and Update hide the AICharacter versions with new and call the base versions first,
/// so the base class's per-frame work runs before this class reads path results.
/// </summary>
public class AICharacterEinsatz : AICharacter 
{
  // ==============================================
  // constants

  private const float TURN_TO_PLAYER_DISTANCE = 100.0f;

  /// <summary>
  /// Radius around the start position that counts as back at the start in Follow_WalkBackToCar.
  /// </summary>
  private const float CAR_REACHED_DISTANCE = 2.0f;

  /// <summary>
  /// Stop radius while running to a fire, and the radius at which fleeing ends. It is lerped by
  /// temperature / 400 clamped to 1: temperature 200 gives 3 + 0.5 * 7 = 6.5 units, and 400 or more
  /// gives 10.
  /// </summary>
  private const float SAFE_FIRE_DISTANCE_MIN = 3.0f;
  private const float SAFE_FIRE_DISTANCE_MAX = 10.0f;

  /// <summary>
  /// Flee radius checked while standing at a fire, using the same lerp: it is 2 + 7t against 3 + 7t
  /// for the safe radius. A character that stopped at the safe radius is therefore not inside the
  /// danger radius until the temperature rises or a nearer fire is found.
  /// </summary>
  private const float DANGER_FIRE_DISTANCE_MIN = 2.0f;
  private const float DANGER_FIRE_DISTANCE_MAX = 9.0f;

  /// <summary>
  /// FOLLOW_DISTANCE_FAR (15) switches Walk to Run and is also the minimum distance for
  /// teleporting. FOLLOW_DISTANCE_NEAR (5) switches Run back to Walk, so between 5 and 15 the
  /// current gait is kept. FOLLOW_REPATH_INTERVAL is in seconds.
  /// </summary>
  private const int FOLLOW_MAX_PATH_ERRORS = 5;
  private const float FOLLOW_REPATH_INTERVAL = 2.0f;
  private const float FOLLOW_STOP_DISTANCE = 3.0f;
  private const float FOLLOW_DISTANCE_FAR = 15.0f;
  private const float FOLLOW_DISTANCE_NEAR = 5.0f;

  /// <summary>
  /// Seconds between fire rescans while standing at a fire. FAIL_DISTANCE_TO_FIRE is the fixed
  /// radius that triggers fleeing in the SearchFail states, whatever the temperature.
  /// </summary>
  private const float LOOK_FOR_FIRE_INTERVAL = 2.0f;
  private const float FAIL_DISTANCE_TO_FIRE = 7.0f;

  /// <summary>
  /// Seconds a SearchFail character waits before picking a new random path. Each wait is drawn with
  /// the float Random.Range, which includes both ends.
  /// </summary>
  private const float WAIT_IN_PLACE_TIME_MIN = 3.0f;
  private const float WAIT_IN_PLACE_TIME_MAX = 5.0f;

  /// <summary>
  /// Each flee request uses min + Random.Range(0, range) with the int overload, whose upper bound
  /// is exclusive: search length 10000..19999 and spread 5000..9999.
  /// </summary>
  private const int FLEE_PATH_SEARCH_MIN = 10000;
  private const int FLEE_PATH_SEARCH_RANGE = 10000;
  private const int FLEE_PATH_SPREAD_MIN = 5000;
  private const int FLEE_PATH_SPREAD_RANGE = 5000;

  /// <summary>
  /// Random-path requests use the same scheme: search length 10000..19999 and spread 5000..9999.
  /// </summary>
  private const int RAND_PATH_SEARCH_MIN = 10000;
  private const int RAND_PATH_SEARCH_RANGE = 10000;
  private const int RAND_PATH_SPREAD_MIN = 5000;
  private const int RAND_PATH_SPREAD_RANGE = 5000;

  // ==============================================
  // enums

  private enum State
  {
    /// <summary>
    /// Reset enters the *_Init state matching behaviour. Update has no case for DoNothing, so a
    /// character that falls back to it stays idle until the next Reset.
    /// </summary>
    Init,
    DoNothing,

    /// <summary>
    /// Follow states. Medic_Init also hands over into these.
    /// </summary>
    Follow_Init,
    Follow_RetryCalcPath,
    Follow_WaitPathToPlayerComplete,
    Follow_MoveToPlayer,
    Follow_StandNearPlayer,
    Follow_WaitPathToCarComplete,
    Follow_WalkBackToCar,

    /// <summary>
    /// SearchFire cycle: path to the nearest fire, stop at the safe radius, rescan periodically,
    /// flee when inside the danger radius, and stop again once safe.
    /// </summary>
    SearchFire_Init,
    SearchFire_WaitPathToFireComplete,
    SearchFire_RunToFire,
    SearchFire_FireReached,
    SearchFire_WaitFleePathComplete,
    SearchFire_FleeFromFire,

    /// <summary>
    /// SearchFail cycle: walk toward the fire once, then alternate random walks and waits, fleeing
    /// whenever within FAIL_DISTANCE_TO_FIRE. The fire is located only once, in SearchFail_Init.
    /// </summary>
    SearchFail_Init,
    SearchFail_WaitPathToFireComplete,
    SearchFail_WalkTowardsFire,
    SearchFail_WaitRandomPathComplete,
    SearchFail_WalkRandomly,
    SearchFail_WalkAwayFromFire,
    SearchFail_WaitInPlace,
    
    /// <summary>
    /// Waits for the player condition, then continues in the Follow_* states. No Follow state leads
    /// back here, so after the hand-over the character behaves as Follow until the next Reset.
    /// </summary>
    Medic_Init,
  };

  private enum AnimMode
  {
    /// <summary>
    /// None exists only between Reset clearing the mode and its StartIdle call. Clearing it lets
    /// StartIdle pass its early return.
    /// </summary>
    None,
    Idle,
    Walk,
    Run,
  };

  // ==============================================
  // properties

  public bool saniTestFlag = false;

  /// <summary>
  /// type is read only in Awake, to choose animation clips. behaviour is read only in Reset, to
  /// choose the entry state.
  /// </summary>
  public AICharacterEinsatzType type;
  public AICharacterEinsatzBehaviour behaviour;
  
  private State m_state;
  /// <summary>
  /// Each Start* method returns early when this already equals its mode, so calling them repeatedly
  /// does not restart blends.
  /// </summary>
  private AnimMode m_animMode;

  private string m_animNameIdle;
  private string m_animNameWalk;
  private string m_animNameRun;

  /// <summary>
  /// Captured in Start. Restored by Reset, and by the teleport after a failed path back to the
  /// start.
  /// </summary>
  private Vector3 m_startPosition;
  private Quaternion m_startRotation;

  /// <summary>
  /// Found lazily with GameObject.Find("Player") and cached once found.
  /// </summary>
  private GameObject m_player;
  /// <summary>
  /// m_pathErrors counts consecutive failed path results while following. m_repathTimer counts down
  /// the seconds until the next follow path request.
  /// </summary>
  private int m_pathErrors;
  private float m_repathTimer;

  /// <summary>
  /// Results of the last FindNearestFire call. That call overwrites them even when it finds
  /// nothing, and the distance checks use them until the next scan.
  /// </summary>
  private int m_fireID;
  private Vector3 m_firePosition;
  private float m_fireTemperature;
  private float m_lookForFireTimer;
  private float m_waitInPlaceTimer;

  /// <summary>
  /// Set in Awake. FindNearestFire reads its burningObjectsList.
  /// </summary>
  private FireWaterSystem m_fireWaterSystem;

  // ==============================================
  // helper functions

  private Vector3 GetPlayerPosition()
  {
    // Every follow distance check and path target that uses this helper measures to a point 0.75
    // units below the player's transform. m_player must be non-null.
    return m_player.transform.position - 0.75f * Vector3.up;
  }

  private Vector3 GetPlayerDirection()
  {
    // Used only for the teleport: the character is placed 2 units behind the player and faces the
    // same way.
    return m_player.transform.forward;
  }

  // ==============================================
  // interface

  public void Reset()
  {
    // Clears the inherited path fields before choosing a state, so a result from an earlier
    // request cannot satisfy a new waiting state.
    m_path = null;
    m_pathComplete = false;
    m_pathErrors = 0;
    m_repathTimer = FOLLOW_REPATH_INTERVAL;
    // Clearing the mode makes the StartIdle call at the end actually stop movement and play idle,
    // even if the character was already idle.
    m_animMode = AnimMode.None;

    // reset character
    transform.rotation = m_startRotation;
    transform.position = m_startPosition + 0.1f * Vector3.up; // allow some vertical wiggle

    // reset fire
    m_lookForFireTimer = LOOK_FOR_FIRE_INTERVAL;
    // The value is overwritten again before each SearchFail_WaitInPlace, so this one only sets the
    // timer's starting value.
    m_waitInPlaceTimer = Random.Range(WAIT_IN_PLACE_TIME_MIN, WAIT_IN_PLACE_TIME_MAX);

    // A behaviour value not listed here leaves m_state unchanged.
    switch (behaviour)
    {
      case AICharacterEinsatzBehaviour.Idle:
        m_state = State.DoNothing;
        break;

      case AICharacterEinsatzBehaviour.Follow:
        m_state = State.Follow_Init;
        break;

      case AICharacterEinsatzBehaviour.SearchFire:
        m_state = State.SearchFire_Init;
        break;

      case AICharacterEinsatzBehaviour.SearchFail:
        m_state = State.SearchFail_Init;
        break;
        
      case AICharacterEinsatzBehaviour.Medic:
        m_state = State.Medic_Init;
        break;
    }

    // start in idle mode
    StartIdle();
  }

  public new void Awake()
  {
    // Clip names are fixed here by type. A type not listed leaves them null.
    base.Awake();

    switch (type)
    {
      case AICharacterEinsatzType.Normal:
        m_animNameIdle = "arbeitsanzug_helm_idle_stand";
        m_animNameWalk = "arbeitsanzug_helm_walk1";
        m_animNameRun = "arbeitsanzug_helm_run";
        break;

      case AICharacterEinsatzType.Atemschutz:
        m_animNameIdle = "arbeitsanzug_atemschutz_idle_stand";
        m_animNameWalk = "arbeitsanzug_atemschutz_walk1";
        m_animNameRun = "arbeitsanzug_atemschutz_run";
        break;

      case AICharacterEinsatzType.Schutzanzug:
        // Schutzanzug uses the same clip for run and walk, so for this type StartRun only changes
        // speed and steering values.
        m_animNameIdle = "idle";
        m_animNameRun  = "walk";
        m_animNameWalk = "walk";
        break;

      case AICharacterEinsatzType.Sanitaeter:
        m_animNameIdle = "arbeitsanzug_idle_stand";
        m_animNameRun = "arbeitsanzug_run";
        m_animNameWalk = "arbeitsanzug_walk1";
        break;
    }

    // Runs once per character. GameObject.Find returns null if no object has this name, and the
    // GetComponent call then throws.
    m_fireWaterSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
  }

  public new void Start()
  {
    base.Start();

    // The pose is recorded after base.Start, and Reset then restores it, so the first Reset leaves
    // the character 0.1 units above where it was placed.
    m_startRotation = transform.rotation;
    m_startPosition = transform.position;

    Reset();
  }

  public new void Update()
  {
    // Update handles one state per frame. A transition takes effect on the next frame.
    base.Update();

    switch (m_state)
    {
      case State.SearchFire_Init:
        {
          // If no fire qualifies, the character goes idle for good, in DoNothing.
          if (FindNearestFire(out m_fireID, out m_firePosition, out m_fireTemperature))
          {
            CalcPath(m_firePosition);
            m_state = State.SearchFire_WaitPathToFireComplete;
          }
          else
          {
            StartIdle();
            m_state = State.DoNothing;
          }
        }
        break;

      case State.SearchFire_WaitPathToFireComplete:
        {
          if (IsPathComplete())
          {
            // A path error also ends SearchFire in DoNothing. Whatever the result, the rescan
            // timer restarts.
            if (!GetPath().error)
            {
              StartRun();
              m_state = State.SearchFire_RunToFire;
            }
            else
            {
              StartIdle();
              m_state = State.DoNothing;
            }

            m_lookForFireTimer = LOOK_FOR_FIRE_INTERVAL;
          }
        }
        break;

      case State.SearchFire_RunToFire:
        {
          // when we get close enough to the fire, stop and look for fire
          float fTemp = Mathf.Min(m_fireTemperature / 400.0f, 1.0f);
          Vector3 fireToCharacter = transform.position - m_firePosition;
          float sqrDistToFire = fireToCharacter.sqrMagnitude;
          float minDistToFire = Mathf.Lerp(SAFE_FIRE_DISTANCE_MIN, SAFE_FIRE_DISTANCE_MAX, fTemp);
          if (sqrDistToFire < minDistToFire * minDistToFire)
          {
            StartIdle();
            m_state = State.SearchFire_FireReached;
            m_lookForFireTimer = LOOK_FOR_FIRE_INTERVAL;
          }
        }
        break;

      case State.SearchFire_FireReached:
        {
          // rotate towards fire
          Vector3 dirToFire = m_firePosition - transform.position;
          RotateTowards(dirToFire.normalized);

          // look for the nearest fire every now and then
          m_lookForFireTimer -= Time.deltaTime;
          if (m_lookForFireTimer <= 0.0f)
          {
            // The rescan may return a different, nearer fire. Its position then replaces the one
            // the character faces.
            if (FindNearestFire(out m_fireID, out m_firePosition, out m_fireTemperature))
            {
              float fTemp = Mathf.Min(m_fireTemperature / 400.0f, 1.0f);
              Vector3 fireToCharacter = transform.position - m_firePosition;
              float sqrDistToFire = fireToCharacter.sqrMagnitude;
              float minDistToFire = Mathf.Lerp(DANGER_FIRE_DISTANCE_MIN, DANGER_FIRE_DISTANCE_MAX, fTemp);

              // Temperature 400 gives a danger radius of 9. The character flees only if the
              // nearest fire is within 9 units; otherwise it keeps standing and rescans after
              // another interval.
              if (sqrDistToFire < minDistToFire * minDistToFire)
              {
                CalcFleePath(m_firePosition);
                m_state = State.SearchFire_WaitFleePathComplete;
              }
            }
            else
            {
              StartIdle();
              m_state = State.DoNothing;
            }

            m_lookForFireTimer = LOOK_FOR_FIRE_INTERVAL;
          }
        }
        break;

      case State.SearchFire_WaitFleePathComplete:
        {
          // A flee-path error gives up into DoNothing rather than staying near the fire.
          if (IsPathComplete())
          {
            if (!GetPath().error)
            {
              StartWalk();
              m_state = State.SearchFire_FleeFromFire;
            }
            else
            {
              StartIdle();
              m_state = State.DoNothing;
            }
          }
        }
        break;

      case State.SearchFire_FleeFromFire:
        {
          // when we reach the end of the path or far enough away, stop and look for fire
          float fTemp = Mathf.Min(m_fireTemperature / 400.0f, 1.0f);
          Vector3 fireToCharacter = transform.position - m_firePosition;
          float sqrDistToFire = fireToCharacter.sqrMagnitude;
          float safeDistToFire = Mathf.Lerp(SAFE_FIRE_DISTANCE_MIN, SAFE_FIRE_DISTANCE_MAX, fTemp);
          // Either ending the path or passing the safe radius returns the character to
          // SearchFire_FireReached, where rescanning continues.
          if (EndOfPathReached() || sqrDistToFire > safeDistToFire * safeDistToFire)
          {
            StartIdle();
            m_state = State.SearchFire_FireReached;
            m_lookForFireTimer = LOOK_FOR_FIRE_INTERVAL;
          }
        }
        break;

      case State.SearchFail_Init:
        {
          // The position found here is used by every later SearchFail state, because SearchFail
          // never rescans.
          if (FindNearestFire(out m_fireID, out m_firePosition, out m_fireTemperature))
          {
            CalcPath(m_firePosition);
            m_state = State.SearchFail_WaitPathToFireComplete;
          }
          else
          {
            StartIdle();
            m_state = State.DoNothing;
          }
        }
        break;

      case State.SearchFail_WaitPathToFireComplete:
        {
          if (IsPathComplete())
          {
            // Unlike SearchFire, a path error does not stop the character: it falls back to
            // wandering.
            if (!GetPath().error)
            {
              StartWalk();
              m_state = State.SearchFail_WalkTowardsFire;
            }
            else
            {
              CalcRandomPath();
              m_state = State.SearchFail_WaitRandomPathComplete;
            }
          }
        }
        break;

      case State.SearchFail_WalkTowardsFire:
        {
          // when we get close enough to the fire, flee
          Vector3 fireToCharacter = transform.position - m_firePosition;
          float sqrDistToFire = fireToCharacter.sqrMagnitude;
          // The radius is fixed at 7 units, so the squared check is against 49 whatever the
          // temperature.
          if (sqrDistToFire < FAIL_DISTANCE_TO_FIRE * FAIL_DISTANCE_TO_FIRE)
          {
            CalcFleePath(m_firePosition);
            m_state = State.SearchFail_WalkAwayFromFire;
          }
        }
        break;

      case State.SearchFail_WaitRandomPathComplete:
        {
          if (IsPathComplete())
          {
            // A random-path error ends SearchFail in DoNothing.
            if (!GetPath().error)
            {
              StartWalk();
              m_state = State.SearchFail_WalkRandomly;
            }
            else
            {
              StartIdle();
              m_state = State.DoNothing;
            }
          }
        }
        break;

      case State.SearchFail_WalkRandomly:
        {
          // if we get close to the fire, flee
          Vector3 fireToCharacter = transform.position - m_firePosition;
          float sqrDist = fireToCharacter.sqrMagnitude;
          float minDist = FAIL_DISTANCE_TO_FIRE;

          // The fire check comes before the end-of-path check, so a walk that ends within 7 units
          // of the fire leads to a flee rather than a wait.
          if (sqrDist < minDist * minDist)
          {
            CalcFleePath(m_firePosition);
            m_state = State.SearchFail_WalkAwayFromFire;
          }
          else if (EndOfPathReached())
          {
            StartIdle();
            m_waitInPlaceTimer = UnityEngine.Random.Range(WAIT_IN_PLACE_TIME_MIN, WAIT_IN_PLACE_TIME_MAX);
            m_state = State.SearchFail_WaitInPlace;
          }
        }
        break;

      case State.SearchFail_WalkAwayFromFire:
        {
          if (EndOfPathReached())
          {
            // Each arrival draws a fresh 3..5 s wait.
            StartIdle();
            m_waitInPlaceTimer = UnityEngine.Random.Range(WAIT_IN_PLACE_TIME_MIN, WAIT_IN_PLACE_TIME_MAX);
            m_state = State.SearchFail_WaitInPlace;
          }
        }
        break;

      case State.SearchFail_WaitInPlace:
        {
          if (m_player == null)
          {
            m_player = GameObject.Find("Player");
          }

          // While waiting, the character turns to face the player if one exists within 100 units.
          if (m_player != null)
          {
            Vector3 dist = (transform.position - GetPlayerPosition());
            float sqrDist = dist.sqrMagnitude;

            if (sqrDist < TURN_TO_PLAYER_DISTANCE * TURN_TO_PLAYER_DISTANCE)
            {
              Vector3 playerToCharacter = (GetPlayerPosition() - transform.position);
              RotateTowards(playerToCharacter.normalized);
            }
          }

          m_waitInPlaceTimer -= Time.deltaTime;
          if (m_waitInPlaceTimer <= 0.0f)
          {
            // Requesting a new random path makes waiting and wandering repeat indefinitely.
            CalcRandomPath();
            m_state = State.SearchFail_WaitRandomPathComplete;
          }
        }
        break;

      case State.Follow_Init:
        {
          // While the player mode is invalid, the character idles and stays in this state,
          // rechecking every frame.
          if (IsPlayerModeValid())
          {
            if (m_player == null)
            {
              m_player = GameObject.Find("Player");
            }

            if (m_player != null)
            {
              Vector3 distToPlayer = (transform.position - GetPlayerPosition());
              float sqrDist = distToPlayer.sqrMagnitude;

              if (sqrDist < TURN_TO_PLAYER_DISTANCE * TURN_TO_PLAYER_DISTANCE)
              {
                Vector3 playerToCharacter = (GetPlayerPosition() - transform.position);
                RotateTowards(playerToCharacter.normalized);
              }

              // Within 3 units, no path is requested. The character stays here facing the player.
              if (sqrDist > FOLLOW_STOP_DISTANCE * FOLLOW_STOP_DISTANCE)
              {
                // find path to player
                m_pathErrors = 0;
                m_repathTimer = 0.0f;
                CalcPath(GetPlayerPosition());
                m_state = State.Follow_WaitPathToPlayerComplete;
              }
            }
          }
          else
          {
            StartIdle();
          }
        }
        break;

      case State.Follow_WaitPathToPlayerComplete:
        {
          // The mode is checked before the path result, so a pending path is abandoned as soon as
          // the mode becomes invalid.
          if (!IsPlayerModeValid())
          {
            // go to idle/init state
            StartIdle();
            m_state = State.Follow_Init;
          }
          else if (IsPathComplete())
          {
            // On success the character enters Follow_MoveToPlayer still in whatever animation mode
            // it had. That state's anim switch then starts walking.
            if (!GetPath().error)
            {
              m_pathErrors = 0;
              m_repathTimer = 0.0f;
              m_state = State.Follow_MoveToPlayer;
            }
            else
            {
              // error -> try again
              StartIdle();
              m_pathErrors++;
              // The first four consecutive errors are retried after the repath interval. From the
              // fifth on, the character is moved only if it is more than 15 units away (squared
              // 225); otherwise this branch changes no state.
              if (m_pathErrors < FOLLOW_MAX_PATH_ERRORS)
              {
                m_state = State.Follow_RetryCalcPath;
              }
              else
              {
                // failed -> teleport
                float sqrDist = (transform.position - GetPlayerPosition()).sqrMagnitude;
                if (sqrDist > FOLLOW_DISTANCE_FAR * FOLLOW_DISTANCE_FAR)
                {
                  m_pathErrors = 0;
                  m_repathTimer = 0.0f;
                  // no path to player -> jump to player, look into same direction
                  transform.position = GetPlayerPosition() - 2.0f * GetPlayerDirection();
                  transform.rotation = Quaternion.LookRotation(GetPlayerDirection());
                  m_state = State.Follow_StandNearPlayer;
                }
              }
            }

            // This runs after every branch, so the 0 set above is replaced. The next repath, or
            // retry, happens 2 s later.
            m_repathTimer = FOLLOW_REPATH_INTERVAL;
          }
        }
        break;

      case State.Follow_MoveToPlayer:
        {
          if (!IsPlayerModeValid())
          {
            // walk back to start (car)
            CalcPath(m_startPosition);
            m_state = State.Follow_WaitPathToCarComplete;
          }
          else
          {
            float sqrDist = (transform.position - GetPlayerPosition()).sqrMagnitude;

            // 3 units squared is 9. At or inside that, the character stops.
            if (sqrDist <= FOLLOW_STOP_DISTANCE * FOLLOW_STOP_DISTANCE)
            {
              // arrived at player
              StartIdle();
              m_state = State.Follow_StandNearPlayer;
            }
            else
            {
              // change anim state according to distance (with hysteresis)
              switch (m_animMode)
              {
                case AnimMode.Idle:
                  if (sqrDist > FOLLOW_STOP_DISTANCE * FOLLOW_STOP_DISTANCE)
                  {
                    StartWalk();
                  }
                  break;

                case AnimMode.Walk:
                  if (sqrDist > FOLLOW_DISTANCE_FAR * FOLLOW_DISTANCE_FAR)
                  {
                    StartRun();
                  }
                  break;

                case AnimMode.Run:
                  if (sqrDist < FOLLOW_DISTANCE_NEAR * FOLLOW_DISTANCE_NEAR)
                  {
                    StartWalk();
                  }
                  break;
              }

              // recalc path to player every now and then
              m_repathTimer -= Time.deltaTime;
              // Every 2 s a new path to the player's current position is requested, going back
              // through the waiting state.
              if (m_repathTimer <= 0.0f)
              {
                CalcPath(GetPlayerPosition());
                m_state = State.Follow_WaitPathToPlayerComplete;
              }
            }
          }
        }
        break;

      case State.Follow_StandNearPlayer:
        {
          if (!IsPlayerModeValid())
          {
            // walk back to start (car)
            CalcPath(m_startPosition);
            m_state = State.Follow_WaitPathToCarComplete;
          }
          else
          {
            // rotate
            Vector3 playerToCharacter = (GetPlayerPosition() - transform.position);
            RotateTowards(playerToCharacter.normalized);

            // move if too far
            Vector3 dist = transform.position - m_player.transform.position;
            float sqrDist = dist.sqrMagnitude;
            if (sqrDist > FOLLOW_STOP_DISTANCE * FOLLOW_STOP_DISTANCE)
            {
              CalcPath(GetPlayerPosition());
              m_state = State.Follow_WaitPathToPlayerComplete;
            }
          }
        }
        break;

      case State.Follow_RetryCalcPath:
        {
          // no player check here, so setting state to idle later works
          if (GameGlobals.player_mode != GameGlobals.PLAYER_MODE.LAUFEN)
          {
            m_state = State.Follow_Init;
          }
          else
          {
            // try recalculating the path to the player
            m_repathTimer -= Time.deltaTime;
            // The timer was set to the repath interval after the failed result, so each retry
            // waits about 2 s.
            if (m_repathTimer <= 0.0f)
            {
              CalcPath(GetPlayerPosition());
              m_state = State.Follow_WaitPathToPlayerComplete;
            }
          }
        }
        break;

      case State.Follow_WaitPathToCarComplete:
        {
          if (IsPathComplete())
          {
            if (!GetPath().error)
            {
              // Returning to the start always uses walking.
              if (m_animMode != AnimMode.Walk)
              {
                StartWalk();
              }

              m_state = State.Follow_WalkBackToCar;
            }
            else
            {
              // failed: teleport back to car, then back into idle mode
              transform.position = m_startPosition;
              transform.rotation = m_startRotation;
              m_state = State.Follow_Init;
            }
          }
        }
        break;

      case State.Follow_WalkBackToCar:
        {
          // If the mode becomes valid again while walking back, the character turns back toward
          // the player.
          if (IsPlayerModeValid())
          {
            float sqrDist = (transform.position - GetPlayerPosition()).sqrMagnitude;

            if (sqrDist <= FOLLOW_STOP_DISTANCE * FOLLOW_STOP_DISTANCE)
            {
              StartIdle();
              m_state = State.Follow_StandNearPlayer;
            }
            else if (sqrDist > FOLLOW_STOP_DISTANCE * FOLLOW_STOP_DISTANCE)
            {
              // walk to player
              m_pathErrors = 0;
              m_repathTimer = 0.0f;
              CalcPath(GetPlayerPosition());
              m_state = State.Follow_WaitPathToPlayerComplete;
            }
          }
          else
          {
            float sqrDist = (transform.position - m_startPosition).sqrMagnitude;

            // Arrival means within 2 units (squared 4) of the recorded start position. Follow_Init
            // then waits for a valid mode.
            if (sqrDist < CAR_REACHED_DISTANCE * CAR_REACHED_DISTANCE)
            {
              // we're back at the car: back to state init
              StartIdle();
              m_state = State.Follow_Init;
            }
          }
        }
        break;
        
      case State.Medic_Init:
        {
          // Requires the LAUFEN mode and either the player holding a PERSON object or
          // saniTestFlag. It then repeats Follow_Init's approach logic and hands over to
          // Follow_WaitPathToPlayerComplete.
          if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN)
          {
            if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.PERSON
                || saniTestFlag == true)
            {
              if (m_player == null)
              {
                m_player = GameObject.Find("Player");
              }

              Vector3 distToPlayer = (transform.position - GetPlayerPosition());
              float sqrDist = distToPlayer.sqrMagnitude;

              if (sqrDist < TURN_TO_PLAYER_DISTANCE * TURN_TO_PLAYER_DISTANCE)
              {
                Vector3 playerToCharacter = (GetPlayerPosition() - transform.position);
                RotateTowards(playerToCharacter.normalized);
              }

              if (sqrDist > FOLLOW_STOP_DISTANCE * FOLLOW_STOP_DISTANCE)
              {
                // find path to player
                m_pathErrors = 0;
                m_repathTimer = 0.0f;
                CalcPath(GetPlayerPosition());
                m_state = State.Follow_WaitPathToPlayerComplete;
              }
            }
          }
        }
        break;
    }
  }

  public void StartIdle()
  {
    // Disables movement and turning, then crossfades to idle over 0.2 s. When the mode is None, it
    // takes the run branch.
    if (m_animMode == AnimMode.Idle)
      return;

    // stop moving, turning
    canMove = false;
    canTurn = false;

    // play animation
    if (m_animMode == AnimMode.Walk)
    {
      m_animation.Blend(m_animNameWalk, 0.0f, 0.2f);
      m_animation.Blend(m_animNameIdle, 1.0f, 0.2f);
    }
    else
    {
      m_animation.Blend(m_animNameRun, 0.0f, 0.2f);
      m_animation.Blend(m_animNameIdle, 1.0f, 0.2f);
    }

    m_animation.Play(m_animNameIdle);

    m_animMode = AnimMode.Idle;
  }

  public void StartWalk()
  {
    // Sets the walking movement values, then crossfades from idle or run into the walk clip over
    // 0.2 s.
    if (m_animMode == AnimMode.Walk)
      return;

    // start moving, turning
    canMove = true;
    canTurn = true;
    moveSpeed = 1.6f;
    turningSpeed = 2.2f;
    forwardLook = 0.3f;
    slowDownDistance = 0.2f;
    skipWaypointDistance = 0.2f;

    // play animation
    if (m_animMode == AnimMode.Idle)
    {
      m_animation.Blend(m_animNameIdle, 0.0f, 0.2f);
      m_animation.Blend(m_animNameWalk, 1.0f, 0.2f);
    }
    else
    {
      m_animation.Blend(m_animNameRun, 0.0f, 0.2f);
      m_animation.Blend(m_animNameWalk, 1.0f, 0.2f);
    }

    m_animMode = AnimMode.Walk;
  }

  /// <summary>
  /// Running doubles the walking speed (1.6 to 3.2), look-ahead and waypoint distances, and turns
  /// faster. Coming from None, it takes the walk branch.
  /// </summary>
  public void StartRun()
  {
    if (m_animMode == AnimMode.Run)
      return;

    // start moving, turning
    canMove = true;
    canTurn = true;
    moveSpeed = 3.2f;
    turningSpeed = 2.8f;
    forwardLook = 0.6f;
    slowDownDistance = 0.4f;
    skipWaypointDistance = 0.4f;

    // play animation
    if (m_animMode == AnimMode.Idle)
    {
      m_animation.Blend(m_animNameIdle, 0.0f, 0.2f);
      m_animation.Blend(m_animNameRun, 1.0f, 0.2f);
    }
    else
    {
      m_animation.Blend(m_animNameWalk, 0.0f, 0.2f);
      m_animation.Blend(m_animNameRun, 1.0f, 0.2f);
    }

    m_animMode = AnimMode.Run;
  }

  // returns the closest fire to the character
  private bool FindNearestFire(out int fireID, out Vector3 firePosition, out float fireTemperature)
  {
    // The outputs are reset first, so a false result leaves callers with ID -1, a zero position
    // and temperature 0.
    fireID = -1;
    firePosition = Vector3.zero;
    fireTemperature = 0.0f;

    // do nothing if fire is not active
    if (GameGlobals.fireActive == false)
    {
      return false;
    }

    if (m_fireWaterSystem.burningObjectsList == null
        || m_fireWaterSystem.burningObjectsList.Length == 0)
    {
      return false;
    }

    bool found = false;
    float nearestDist = Mathf.Infinity;

    for (int i = 0; i < m_fireWaterSystem.burningObjectsList.Length; i++)
    {
      // Null entries, objects without a FireObject, and objects with an averageTemperature of 0 or
      // below are skipped. The nearest remaining one is chosen by squared distance from its
      // transform, and on a tie the first in the list wins.
      if (m_fireWaterSystem.burningObjectsList[i] != null)
      {
        FireObject fo = m_fireWaterSystem.burningObjectsList[i].GetComponent<FireObject>();
        if (fo != null && fo.averageTemperature > 0.0f)
        {
          Vector3 pos = fo.transform.position;
          float distToChar = (pos - transform.position).sqrMagnitude;
          if (distToChar < nearestDist)
          {
            fireID = fo.fireObjectID;
            fireTemperature = fo.averageTemperature;
            firePosition = pos;
            found = true;

            nearestDist = distToChar;
          }
        }
      }
    }

    return found;
  }

  /// <summary>
  /// Draws a random search length and spread, then passes them with the position to avoid to the
  /// three-argument CalcFleePath overload.
  /// </summary>
  private void CalcFleePath(Vector3 avoidPosition)
  {
    int searchLength = FLEE_PATH_SEARCH_MIN + Random.Range(0, FLEE_PATH_SEARCH_RANGE);
    int spread = FLEE_PATH_SPREAD_MIN + Random.Range(0, FLEE_PATH_SPREAD_RANGE);

    CalcFleePath(avoidPosition, searchLength, spread);
  }

  /// <summary>
  /// Draws a random search length and spread for the two-argument CalcRandomPath overload.
  /// </summary>
  private void CalcRandomPath()
  {
    int searchLength = RAND_PATH_SEARCH_MIN + Random.Range(0, RAND_PATH_SEARCH_RANGE);
    int spread = RAND_PATH_SPREAD_MIN + Random.Range(0, RAND_PATH_SPREAD_RANGE);

    CalcRandomPath(searchLength, spread);
  }

  /// <summary>
  /// Only FAHREN and FREEFLIGHT are invalid; every other mode counts as valid. Follow_RetryCalcPath
  /// uses a stricter check that accepts only LAUFEN.
  /// </summary>
  private bool IsPlayerModeValid()
  {
    bool valid = true;

    if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN)
      valid = false;
    else if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FREEFLIGHT)
      valid = false;

    return valid;
  }
}
