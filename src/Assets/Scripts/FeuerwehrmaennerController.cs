/*
 * Drives the fire station crew: it looks up twenty-three AICharacterFeuerwache children once,
 * alarms the drivers and co-drivers of every vehicle whose alarmierung flag is set while
 * GameGlobals.alarmState is ALARM_AUSRUECKEN, and latches a vehicleReady flag once that vehicle's
 * crew has reached it. Each frame, Update runs the alarm check, then an edge-triggered inspector
 * reset, then the readiness check. The alarmierung and vehicleReady flags are public fields.
 * ResetCharacters clears both sets of flags and resets every character. The crew of the vehicle
 * whose zero-based index is in GameGlobals.player_vehicle is never alarmed.
 */
using System;
using UnityEngine;


public class FeuerwehrmaennerController : MonoBehaviour
{
    /// <summary>
    /// These are indices into m_characters. Drivers for F01 to F11 are 0 to 10, co-drivers for F03
    /// to F09 are 11 to 17, and the five idle walkers are 18 to 22. Awake fills the array in
    /// exactly this layout.
    /// </summary>
    private const int CHARACTER_FAHRER_F01 = 0;
    private const int CHARACTER_FAHRER_F02 = 1;
    private const int CHARACTER_FAHRER_F03 = 2;
    private const int CHARACTER_FAHRER_F04 = 3;
    private const int CHARACTER_FAHRER_F05 = 4;
    private const int CHARACTER_FAHRER_F06 = 5;
    private const int CHARACTER_FAHRER_F07 = 6;
    private const int CHARACTER_FAHRER_F08 = 7;
    private const int CHARACTER_FAHRER_F09 = 8;
    private const int CHARACTER_FAHRER_F10 = 9;
    private const int CHARACTER_FAHRER_F11 = 10;

    private const int CHARACTER_BEIFAHRER_F03 = 11;
    private const int CHARACTER_BEIFAHRER_F04 = 12;
    private const int CHARACTER_BEIFAHRER_F05 = 13;
    private const int CHARACTER_BEIFAHRER_F06 = 14;
    private const int CHARACTER_BEIFAHRER_F07 = 15;
    private const int CHARACTER_BEIFAHRER_F08 = 16;
    private const int CHARACTER_BEIFAHRER_F09 = 17;

    private const int CHARACTER_IDLE_01 = 18;
    private const int CHARACTER_IDLE_02 = 19;
    private const int CHARACTER_IDLE_03 = 20;
    private const int CHARACTER_IDLE_04 = 21;
    private const int CHARACTER_IDLE_05 = 22;

    /// <summary>
    /// The crew count is 11 + 7 = 18 and bounds the alarm loop, so idle characters 18 to 22 are
    /// never alarmed. The total of 23 sizes the array and the reset loops.
    /// </summary>
    private const int NUM_CHARACTERS_FAHRER = 11;
    private const int NUM_CHARACTERS_BEIFAHRER = 7;
    private const int NUM_CHARACTERS_IDLE = 5;

    private const int NUM_CHARACTERS_BESATZUNG = NUM_CHARACTERS_FAHRER + NUM_CHARACTERS_BEIFAHRER;
    private const int NUM_CHARACTERS_TOTAL = NUM_CHARACTERS_FAHRER + NUM_CHARACTERS_BEIFAHRER + NUM_CHARACTERS_IDLE;

    public static readonly Vector3 FEUERWACHE_CENTER = new Vector3(196.5f, 0f, 84f);

    /// <summary>
    /// fakeAlarm raises the global alarm only when none is active. fakeReset resets all characters
    /// on its false-to-true transition.
    /// </summary>
    public bool fakeAlarm;
    public bool fakeReset;

    /// <summary>
    /// CheckAlarm reads these requests every frame. They take effect only while
    /// GameGlobals.alarmState is ALARM_AUSRUECKEN.
    /// </summary>
    public bool alarmierungF01;
    public bool alarmierungF02;
    public bool alarmierungF03;
    public bool alarmierungF04;
    public bool alarmierungF05;
    public bool alarmierungF06;
    public bool alarmierungF07;
    public bool alarmierungF08;
    public bool alarmierungF09;
    public bool alarmierungF10;
    public bool alarmierungF11;

    /// <summary>
    /// CheckVehiclesReady latches these to true. Only ResetCharacters sets them back to false.
    /// </summary>
    public bool vehicleReadyF01;
    public bool vehicleReadyF02;
    public bool vehicleReadyF03;
    public bool vehicleReadyF04;
    public bool vehicleReadyF05;
    public bool vehicleReadyF06;
    public bool vehicleReadyF07;
    public bool vehicleReadyF08;
    public bool vehicleReadyF09;
    public bool vehicleReadyF10;
    public bool vehicleReadyF11;

    /// <summary>
    /// Every other method indexes this array directly by the CHARACTER_ constants, so all 23
    /// entries must be filled in Awake.
    /// </summary>
    private AICharacterFeuerwache[] m_characters;

    /// <summary>
    /// Holds fakeReset as it was on the previous frame, so CheckReset acts only on the rising edge
    /// rather than on every frame the box stays ticked.
    /// </summary>
    private Boolean fakeResetLast = false;

    /// <summary>
    /// Clears every alarm request and readiness flag, then calls Reset on all 23 characters, idle
    /// ones included. GameGlobals.alarmState is left unchanged, so no crew member is alarmed again
    /// until an alarmierung flag is set anew.
    /// </summary>
    public void ResetCharacters()
    {
        alarmierungF01 = false;
        alarmierungF02 = false;
        alarmierungF03 = false;
        alarmierungF04 = false;
        alarmierungF05 = false;
        alarmierungF06 = false;
        alarmierungF07 = false;
        alarmierungF08 = false;
        alarmierungF09 = false;
        alarmierungF10 = false;
        alarmierungF11 = false;

        vehicleReadyF01 = false;
        vehicleReadyF02 = false;
        vehicleReadyF03 = false;
        vehicleReadyF04 = false;
        vehicleReadyF05 = false;
        vehicleReadyF06 = false;
        vehicleReadyF07 = false;
        vehicleReadyF08 = false;
        vehicleReadyF09 = false;
        vehicleReadyF10 = false;
        vehicleReadyF11 = false;

        for (int i = 0; i < NUM_CHARACTERS_TOTAL; ++i)
        {
            m_characters[i].Reset();
        }
    }

    void Awake()
    {

        // Each child must exist under this transform with exactly these names. Find returns null
        // for a missing child, and the chained GetComponent call then throws.
        m_characters = new AICharacterFeuerwache[NUM_CHARACTERS_TOTAL];

        m_characters[CHARACTER_FAHRER_F01] = transform.Find("Fahrer_F01").GetComponent<AICharacterFeuerwache>();

        m_characters[CHARACTER_FAHRER_F02] = transform.Find("Fahrer_F02").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_FAHRER_F03] = transform.Find("Fahrer_F03").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_FAHRER_F04] = transform.Find("Fahrer_F04").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_FAHRER_F05] = transform.Find("Fahrer_F05").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_FAHRER_F06] = transform.Find("Fahrer_F06").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_FAHRER_F07] = transform.Find("Fahrer_F07").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_FAHRER_F08] = transform.Find("Fahrer_F08").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_FAHRER_F09] = transform.Find("Fahrer_F09").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_FAHRER_F10] = transform.Find("Fahrer_F10").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_FAHRER_F11] = transform.Find("Fahrer_F11").GetComponent<AICharacterFeuerwache>();

        m_characters[CHARACTER_BEIFAHRER_F03] = transform.Find("Beifahrer_F03").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_BEIFAHRER_F04] = transform.Find("Beifahrer_F04").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_BEIFAHRER_F05] = transform.Find("Beifahrer_F05").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_BEIFAHRER_F06] = transform.Find("Beifahrer_F06").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_BEIFAHRER_F07] = transform.Find("Beifahrer_F07").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_BEIFAHRER_F08] = transform.Find("Beifahrer_F08").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_BEIFAHRER_F09] = transform.Find("Beifahrer_F09").GetComponent<AICharacterFeuerwache>();

        m_characters[CHARACTER_IDLE_01] = transform.Find("AufWacheLaufen_01").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_IDLE_02] = transform.Find("AufWacheLaufen_02").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_IDLE_03] = transform.Find("AufWacheLaufen_03").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_IDLE_04] = transform.Find("AufWacheLaufen_04").GetComponent<AICharacterFeuerwache>();
        m_characters[CHARACTER_IDLE_05] = transform.Find("AufWacheLaufen_05").GetComponent<AICharacterFeuerwache>();
    }


    void Update()
    {
        // Alarms issued here are undone when CheckReset fires in the same frame. Readiness is
        // checked last, against the characters' state after both.
        CheckAlarm();
        CheckReset();
        CheckVehiclesReady();
    }


    void CheckReset()
    {
        // Fires on the rising edge only: while fakeReset stays true, fakeResetLast is true from
        // the second frame on. Unlike ResetCharacters, this leaves the alarmierung and
        // vehicleReady flags as they are.
        if (fakeReset == true && fakeResetLast == false)
        {
            for (int i = 0; i < NUM_CHARACTERS_TOTAL; ++i)
            {
                m_characters[i].Reset();
            }
        }
        fakeResetLast = fakeReset;
    }


    void CheckAlarm()
    {
        // The fake alarm only moves the state from KEIN_ALARM. It never overrides another alarm
        // state, and clearing fakeAlarm does not end an alarm.
        if (fakeAlarm == true && GameGlobals.alarmState == GameGlobals.AlarmState.KEIN_ALARM)
        {
            GameGlobals.alarmState = GameGlobals.AlarmState.ALARM_AUSRUECKEN;
        }

        if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_AUSRUECKEN)
        {
            // Each of the 18 crew indices is alarmed if any requested vehicle other than the one
            // at player_vehicle (zero-based, so F01 is 0) claims it. F01, F02, F07, F10 and F11
            // alarm only their driver, while the others alarm driver and co-driver. For example,
            // alarmierungF04 true with player_vehicle 2 alarms indices 3 and 12, but with
            // player_vehicle 3 nothing for F04 is alarmed.
            for (int i = 0; i < NUM_CHARACTERS_BESATZUNG; ++i)
            {
                Boolean alarmStarten = false;

                if (alarmierungF01 == true && GameGlobals.player_vehicle != 0
                    && i == CHARACTER_FAHRER_F01)
                {
                    alarmStarten = true;
                }
                if (alarmierungF02 == true && GameGlobals.player_vehicle != 1
                    && i == CHARACTER_FAHRER_F02)
                {
                    alarmStarten = true;
                }
                if (alarmierungF03 == true && GameGlobals.player_vehicle != 2)
                {
                    if (i == CHARACTER_FAHRER_F03 || i == CHARACTER_BEIFAHRER_F03)
                    {
                        alarmStarten = true;
                    }
                }
                if (alarmierungF04 == true && GameGlobals.player_vehicle != 3)
                {
                    if (i == CHARACTER_FAHRER_F04 || i == CHARACTER_BEIFAHRER_F04)
                    {
                        alarmStarten = true;
                    }
                }
                if (alarmierungF05 == true && GameGlobals.player_vehicle != 4)
                {
                    if (i == CHARACTER_FAHRER_F05 || i == CHARACTER_BEIFAHRER_F05)
                    {
                        alarmStarten = true;
                    }
                }
                if (alarmierungF06 == true && GameGlobals.player_vehicle != 5)
                {
                    if (i == CHARACTER_FAHRER_F06 || i == CHARACTER_BEIFAHRER_F06)
                    {
                        alarmStarten = true;
                    }
                }
                if (alarmierungF07 == true && GameGlobals.player_vehicle != 6
                    && i == CHARACTER_FAHRER_F07)
                {
                    alarmStarten = true;
                }
                if (alarmierungF08 == true && GameGlobals.player_vehicle != 7)
                {
                    if (i == CHARACTER_FAHRER_F08 || i == CHARACTER_BEIFAHRER_F08)
                    {
                        alarmStarten = true;
                    }
                }
                if (alarmierungF09 == true && GameGlobals.player_vehicle != 8)
                {
                    if (i == CHARACTER_FAHRER_F09 || i == CHARACTER_BEIFAHRER_F09)
                    {
                        alarmStarten = true;
                    }
                }
                if (alarmierungF10 == true && GameGlobals.player_vehicle != 9
                    && i == CHARACTER_FAHRER_F10)
                {
                    alarmStarten = true;
                }
                if (alarmierungF11 == true && GameGlobals.player_vehicle != 10
                    && i == CHARACTER_FAHRER_F11)
                {
                    alarmStarten = true;
                }

                if (alarmStarten == true)
                {
                    // Skipping characters that are already alarmed keeps Alarm from being called
                    // again every frame while the state stays ALARM_AUSRUECKEN. The loop index is
                    // passed through to Alarm.
                    if (m_characters[i].IsAlarmed() == false)
                    {
                        m_characters[i].Alarm(i);
                    }
                }
            }
        }
    }


    void CheckVehiclesReady()
    {

        // Single-driver vehicles (F01, F02, F07, F10, F11) are ready once their driver reports
        // CarReached, and the others only once driver and co-driver both do. The flags are only
        // ever set here, so readiness stays true even if CarReached later returns false.
        if (m_characters[CHARACTER_FAHRER_F01].CarReached() == true)
        {
            vehicleReadyF01 = true;
        }
        if (m_characters[CHARACTER_FAHRER_F02].CarReached() == true)
        {
            vehicleReadyF02 = true;
        }
        if (m_characters[CHARACTER_FAHRER_F03].CarReached() == true
            && m_characters[CHARACTER_BEIFAHRER_F03].CarReached() == true)
        {
            vehicleReadyF03 = true;
        }
        if (m_characters[CHARACTER_FAHRER_F04].CarReached() == true
            && m_characters[CHARACTER_BEIFAHRER_F04].CarReached() == true)
        {
            vehicleReadyF04 = true;
        }
        if (m_characters[CHARACTER_FAHRER_F05].CarReached() == true
            && m_characters[CHARACTER_BEIFAHRER_F05].CarReached() == true)
        {
            vehicleReadyF05 = true;
        }
        if (m_characters[CHARACTER_FAHRER_F06].CarReached() == true
            && m_characters[CHARACTER_BEIFAHRER_F06].CarReached() == true)
        {
            vehicleReadyF06 = true;
        }
        if (m_characters[CHARACTER_FAHRER_F07].CarReached() == true)
        {
            vehicleReadyF07 = true;
        }
        if (m_characters[CHARACTER_FAHRER_F08].CarReached() == true
            && m_characters[CHARACTER_BEIFAHRER_F08].CarReached() == true)
        {
            vehicleReadyF08 = true;
        }
        if (m_characters[CHARACTER_FAHRER_F09].CarReached() == true
            && m_characters[CHARACTER_BEIFAHRER_F09].CarReached() == true)
        {
            vehicleReadyF09 = true;
        }
        if (m_characters[CHARACTER_FAHRER_F10].CarReached() == true)
        {
            vehicleReadyF10 = true;
        }
        if (m_characters[CHARACTER_FAHRER_F11].CarReached() == true)
        {
            vehicleReadyF11 = true;
        }

    }
}
