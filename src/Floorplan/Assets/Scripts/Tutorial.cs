/*
 * Runs a guided tour in which a chef character walks the player through a fixed list of waypoints,
 * with a localized message box and a voice clip at each stop. Awake looks up the player, HUD,
 * sound template, waypoints and chef, and adds the chef to the global AI character list. The owner
 * then calls DoUpdate once per frame, and each call advances one State machine. Each stop goes
 * from message box, through path calculation and walking, to waiting for the player.
 * m_targetWaypoint is the counter all of these states share. PlayVocal creates one voice object at
 * a time and StopVocal removes it.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour 
{
    private enum State
    {
        Init,
        ShowMessageBox,
        WaitUntilMessageBoxClosed,
        ChefWalkWaitForPath,
        ChefWalkToWaypoint,
        ChefWaitAtWaypoint,
        ChefLostPlayer,
        ChefWaitForPlayer,        
        Finished
    };

    /// <summary>
    /// Must match the number of slots InitWaypoints fills. After the last message, m_targetWaypoint
    /// reaches this value and the tour finishes instead of walking on.
    /// </summary>
    private const int NUM_WAYPOINTS = 13;
    private const float CHEF_ANGRY_TIME_MIN = 3.0f;
    private const float CHEF_ANGRY_TIME_MAX = 6.0f;
    /// <summary>
    /// These are indices into chefVocals, so chefVocals needs at least 16 clips. Indices 0 to 13
    /// are the per-stop clips played with the messages, and 14 and 15 are the angry calls.
    /// </summary>
    private const int SFX_CHEF_ANGRY_01 = 14;
    private const int SFX_CHEF_ANGRY_02 = 15;
    
    public AudioClip[] chefVocals;

    private State m_state;
    /// <summary>
    /// Selects the waypoint, the message text and the voice clip. It runs from 0 up to
    /// NUM_WAYPOINTS, one past the last waypoint, for the closing message.
    /// </summary>
    private int m_targetWaypoint;
    /// <summary>
    /// Seconds until the chef plays another angry call while waiting. Time.deltaTime counts it
    /// down, and after each call it is refilled with a random 10 to 20 seconds.
    /// </summary>
    private float m_timeUntilChefIsAngry;

    private GameObject m_player;
    private AICharacterFeuerwache m_chef;
    private HUDDisplay m_hudDisplay;
    private Transform m_dynamicSfx;
    private GameObject m_vocalMain;
    private GameObject m_vocalCurrent;
    private Transform[] m_waypoints = new Transform[NUM_WAYPOINTS];

    /// <summary>
    /// Message k is shown before the walk to waypoint k. The extra entry, index 13, is shown after
    /// the last waypoint is reached, so there are NUM_WAYPOINTS + 1 entries.
    /// </summary>
    static readonly string[] tutorialTexts = new string[] { 
        "ID_TUTORIAL_00",  
        "ID_TUTORIAL_01", 
        "ID_TUTORIAL_02",
        "ID_TUTORIAL_03",
        "ID_TUTORIAL_04", 
        "ID_TUTORIAL_05",
        "ID_TUTORIAL_06",
        "ID_TUTORIAL_07",
        "ID_TUTORIAL_08", 
        "ID_TUTORIAL_09",
        "ID_TUTORIAL_10",
        "ID_TUTORIAL_11",
        "ID_TUTORIAL_12", 
        "ID_TUTORIAL_13" };

	void Awake () 
    {
        m_player = GameObject.Find("Player");
        m_hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
        m_dynamicSfx = GameObject.Find("DynamicSoundEffects").transform;
        m_vocalMain = m_dynamicSfx.Find("sfx_vocal").gameObject;

        InitWaypoints();
        m_chef = transform.Find("Chef").GetComponent<AICharacterFeuerwache>();
        GameGlobals.ai_character_list.Add(m_chef.gameObject);
	}	

	void Start() 
    {
        m_targetWaypoint = 0;
        m_state = State.Init;
	}

    private bool IsFinished()
    {
        return m_state == State.Finished;
    }

    /// <summary>
    /// Turns the player's input controller and motor on or off together, so the player cannot move
    /// while a message is open.
    /// </summary>
    private void SetPlayerEnabled(bool enabled)
    {
        m_player.GetComponent<FPSInputController>().enabled = enabled;
        m_player.GetComponent<CharacterMotor>().enabled = enabled;
    }

    /// <summary>
    /// Returns true only on the call in which the tour reaches Finished. Every later call returns
    /// false at the first check and does nothing else.
    /// </summary>
    public bool DoUpdate()
    {
        if (IsFinished())
        {
            return false;
        }

        switch (m_state)
        {
            case State.Init:
                // The chef idles and the player stays frozen until the first message box is
                // closed.
                m_chef.StartIdle();
                SetPlayerEnabled(false);
                m_state = State.ShowMessageBox;
                break;

            case State.ShowMessageBox:
                PlayVocal(m_targetWaypoint);
                // rotate chef in direction of the player
                if (m_targetWaypoint != 9 && m_targetWaypoint != 10)
                {
                    // Negating the player's forward vector turns the chef to face the player. At
                    // stops 9 and 10, every waiting state except ChefWaitForPlayer skips this
                    // turn.
                    m_chef.RotateTowards(-m_player.transform.forward);
                }
                m_hudDisplay.showF1Button = false;
                m_hudDisplay.showMessageBox = true;
                // For example, after the chef reaches waypoint 1 and the player catches up,
                // m_targetWaypoint is 2 and ID_TUTORIAL_02 is shown.
                m_hudDisplay.messageBoxTextID = tutorialTexts[m_targetWaypoint];
                m_state = State.WaitUntilMessageBoxClosed;
                break;

            case State.WaitUntilMessageBoxClosed:
                // rotate chef in direction of the player
                if (m_targetWaypoint != 9 && m_targetWaypoint != 10)
                {
                    m_chef.RotateTowards(-m_player.transform.forward);
                }
                // Only the F key closes the box. Until then this state repeats every frame and
                // keeps turning the chef.
                if (Input.GetKeyDown(KeyCode.F))
                {
                    // close message box
                    StopVocal();
                    m_hudDisplay.showF1Button = true;
                    m_hudDisplay.showMessageBox = false;
                    m_hudDisplay.helpText = "ID_TUTORIAL_HELP";
                    SetPlayerEnabled(true);
                    // Closing message 8 also sets the global interaction flag, which the vehicle
                    // scripts check before they react to keys.
                    if (m_targetWaypoint == 8)
                    {
                        GameGlobals.playerInteractionEnabled = true;
                    }                    

                    // After the closing message, m_targetWaypoint equals NUM_WAYPOINTS, so the
                    // chef waits in place and the tour ends.
                    if (m_targetWaypoint >= NUM_WAYPOINTS)
                    {
                        m_chef.state = AICharacterFeuerwache.State.WaitInPlace;
                        m_state = State.Finished;
                    }
                    else
                    {
                        // start moving towards next waypoint
                        m_chef.CalcPath(m_waypoints[m_targetWaypoint].position, null);
                        m_state = State.ChefWalkWaitForPath;
                    }
                }
                break;

            case State.ChefWalkWaitForPath:
                // Polls every frame and starts the walk only once the path from CalcPath is
                // complete.
                if (m_chef.IsPathComplete())
                {
                    m_chef.StartWalk();
                    m_state = State.ChefWalkToWaypoint;
                }
                break;

            case State.ChefWalkToWaypoint:
                // The distance check comes before the arrival check. If the player is more than 10
                // units away horizontally, the chef stops and scolds even near the end of the
                // path.
                if (IsPlayerAwayFromChef(10))
                {
                    m_chef.StartIdle();
                    if (m_targetWaypoint == 0)
                    {
                        // At the first waypoint only the first angry clip is used. From the second
                        // waypoint on, Random.value picks either clip with equal odds.
                        PlayVocal(SFX_CHEF_ANGRY_01);
                    }
                    else
                    {
                        if (Random.value < 0.5f)
                        {
                            PlayVocal(SFX_CHEF_ANGRY_01);
                        }
                        else
                        {
                            PlayVocal(SFX_CHEF_ANGRY_02);
                        }
                    }
                    m_timeUntilChefIsAngry = Random.Range(10.0f, 20.0f);
                    m_state = State.ChefWaitForPlayer;
                }
                else if (m_chef.EndOfPathReached())
                {
                    m_chef.StartIdle();
                    m_state = State.ChefWaitAtWaypoint;
                }
                break;

            case State.ChefWaitAtWaypoint:
                // rotate chef in direction of the player
                if (m_targetWaypoint != 9 && m_targetWaypoint != 10)
                {
                    m_chef.RotateTowards(-m_player.transform.forward);
                }
                m_timeUntilChefIsAngry -= Time.deltaTime;
                if (m_timeUntilChefIsAngry <= 0)
                {
                    if (m_targetWaypoint == 0)
                    {
                        PlayVocal(SFX_CHEF_ANGRY_01);
                    }
                    else
                    {
                        if (Random.value < 0.5f)
                        {
                            PlayVocal(SFX_CHEF_ANGRY_01);
                        }
                        else
                        {
                            PlayVocal(SFX_CHEF_ANGRY_02);
                        }
                    }
                    m_timeUntilChefIsAngry = Random.Range(10.0f, 20.0f);
                }
                // The player must come within 3 units horizontally and 1 unit vertically. Then the
                // next stop's message is shown.
                if (IsPlayerCloseToChef(3.0f))
                {
                    StopVocal();
                    m_targetWaypoint++;
                    m_state = State.ShowMessageBox;
                }
                break;

            case State.ChefWaitForPlayer:
                // rotate chef in direction of the player
                m_chef.RotateTowards(-m_player.transform.forward);
                m_timeUntilChefIsAngry -= Time.deltaTime;
                if (m_timeUntilChefIsAngry <= 0)
                {
                    if (m_targetWaypoint == 0)
                    {
                        PlayVocal(SFX_CHEF_ANGRY_01);
                    }
                    else
                    {
                        if (Random.value < 0.5f)
                        {
                            PlayVocal(SFX_CHEF_ANGRY_01);
                        }
                        else
                        {
                            PlayVocal(SFX_CHEF_ANGRY_02);
                        }
                    }
                    m_timeUntilChefIsAngry = Random.Range(10.0f, 20.0f);
                }
                // m_targetWaypoint is not advanced here, so the chef recalculates the path to the
                // same waypoint it was walking to.
                if (IsPlayerCloseToChef(3.0f))
                {
                    StopVocal();
                    // start walking again towards current waypoint
                    m_chef.CalcPath(m_waypoints[m_targetWaypoint].position, null);
                    m_state = State.ChefWalkWaitForPath;
                }
                break;
        }

        if (m_vocalCurrent != null)
        {
            // Keeps the voice object 1.5 units along the chef's up axis, the same offset PlayVocal
            // uses.
            m_vocalCurrent.transform.position = m_chef.transform.position + 1.5f * m_chef.transform.up;
        }

        return IsFinished();
	}

    /// <summary>
    /// Compares the squared XZ distance and also requires less than 1 unit of height difference. A
    /// difference of (2, 0.5, 2) gives 8 &lt; 9 and passes, while a height difference of 1.2 fails.
    /// </summary>
    private bool IsPlayerCloseToChef(float threshold)
    {
        Vector3 posPlayer = m_player.transform.position;
        Vector3 posChef = m_chef.transform.position;
        Vector3 diff = posPlayer - posChef;
        return (diff.x * diff.x + diff.z * diff.z < threshold * threshold) && (Mathf.Abs(diff.y) < 1.0f);
    }

    /// <summary>
    /// Checks horizontal distance only, with no height limit. With threshold 10, a difference of
    /// (8, 0, 7) gives 113 &gt; 100, so the player counts as away.
    /// </summary>
    private bool IsPlayerAwayFromChef(float threshold)
    {
        Vector3 posPlayer = m_player.transform.position;
        Vector3 posChef = m_chef.transform.position;
        Vector3 diff = posPlayer - posChef;
        return (diff.x * diff.x + diff.z * diff.z > threshold * threshold);
    }

    /// <summary>
    /// Fills m_waypoints in tour order from named children. The array slot, not the child name,
    /// decides the visiting order.
    /// </summary>
    private void InitWaypoints()
    {
        Transform waypoints = GameObject.Find("Feuerwache/Waypoints").transform;
        m_waypoints[0] = waypoints.Find( "Fuehrung/01_Stechuhr" );
        m_waypoints[1] = waypoints.Find( "Fuehrung/02_Kueche" );
        m_waypoints[2] = waypoints.Find( "Fuehrung/03_Spielerbuero" );
        m_waypoints[3] = waypoints.Find( "Fuehrung/04_Fitnessraum" );
        m_waypoints[4] = waypoints.Find( "Fuehrung/05_Waschhalle" );
        m_waypoints[5] = waypoints.Find( "Fuehrung/06_Werkbank" );
        m_waypoints[6] = waypoints.Find( "Fuehrung/07_Besprechungsraum" );
        m_waypoints[7] = waypoints.Find( "Fuehrung/08_Leitstand" );
        m_waypoints[8] = waypoints.Find( "Fuehrung/09_Leitstand_Wassertankstelle" );
        m_waypoints[9] = waypoints.Find( "Fuehrung/10_Leitstand_Uebungsgelaende" );
        m_waypoints[10] = waypoints.Find( "Fuehrung/11_Ruheraum" );
        m_waypoints[11] = waypoints.Find( "Fuehrung/12_Fahrzeughalle" );        
        m_waypoints[12] = waypoints.Find( "Fuehrung/13_Fahrzeuguebergabe" );
    }

    /// <summary>
    /// PlayVocal calls this first, so a new clip does not overlap the previous one.
    /// </summary>
    private void StopVocal()
    {
        if (m_vocalCurrent != null)
        {
            m_vocalCurrent.GetComponent<AudioSource>().Stop();
            Destroy(m_vocalCurrent);
        }
    }

    private void PlayVocal(int index)
    {
        StopVocal();

        // Each clip plays on a fresh clone of the sfx_vocal template. The clone is placed at the
        // chef and given its clip before it is activated.
        m_vocalCurrent = (GameObject)Instantiate(m_vocalMain);
        m_vocalCurrent.transform.position = m_chef.transform.position + 1.5f * m_chef.transform.up;
        m_vocalCurrent.GetComponent<AudioSource>().clip = chefVocals[index];
        m_vocalCurrent.active = true;
    }
}
