/*
 * Runs an AI fire truck that aims a roof-mounted water cannon at the nearest fire and lets the
 * walking player work three roll-up shutters to take equipment. Each frame, Update first advances
 * the shutter animations, then, once the vehicle has stopped at its target, runs the cannon
 * through idle, start, aiming and parking phases. While aiming, two independent sweep state
 * machines move yaw and pitch around angles recomputed every 3 seconds. Finally the turret pose
 * and particle emission are applied, and player key presses near each shutter toggle it or change
 * the held item or breathing gear in GameGlobals.
 */
using UnityEngine;
using System;

public class VehicleAIControllerTlfDachwerfer : VehicleAIController
{

    /// <summary>
    /// World-space position of the nearest fire, refreshed by each search while aiming.
    /// </summary>
    Vector3 m_dachwerferTargetPos;
    /// <summary>
    /// Forward distance to the fire in the truck's local space, clamped to 0..100; it drives the
    /// pitch curve.
    /// </summary>
    float m_dachwerferTargetDist;
    /// <summary>
    /// Yaw the cannon sweeps around, in degrees, limited to -45..45.
    /// </summary>
    float m_dachwerferHorzTargetAngle;
    /// <summary>
    /// Pitch the cannon sweeps around: 5 degrees for a fire right ahead, falling to -45 at 100
    /// units.
    /// </summary>
    float m_dachwerferVertTargetAngle;
    /// <summary>
    /// Countdown to the next fire search; it is reset to 3 seconds after each search.
    /// </summary>
    float m_dachwerferTargetTimer;
    /// <summary>
    /// Step of the yaw sweep: 0 is the first approach, then the loop runs 4,5,6,7,8,1,2,3 and back
    /// to 4.
    /// </summary>
    int m_dachwerferHorzMoveMode;
    /// <summary>
    /// Yaw end point of the current overshoot past the target, in either direction.
    /// </summary>
    float m_dachwerferHorzMoveLimit;
    /// <summary>
    /// Wait time in seconds for the current yaw hold or pause step.
    /// </summary>
    float m_dachwerferHorzMoveTimer;
    /// <summary>
    /// Step of the pitch sweep, using the same numbering as the yaw sweep.
    /// </summary>
    int m_dachwerferVertMoveMode;
    /// <summary>
    /// Pitch end point of the current overshoot above or below the target.
    /// </summary>
    float m_dachwerferVertMoveLimit;
    /// <summary>
    /// Wait time in seconds for the current pitch hold or pause step.
    /// </summary>
    float m_dachwerferVertMoveTimer;
    /// <summary>
    /// Queried in every fire search to get the nearest fire position.
    /// </summary>
    FireWaterSystem m_fireWaterSystem;

    /// <summary>
    /// Nozzle particles; their emission follows dachwerfer_active each frame Update gets past the
    /// driving check.
    /// </summary>
    ParticleSystem partSystemWerfer;

    int angriffSystemMode = 0;
    /// <summary>
    /// Current yaw in degrees, written to the horizontal axis each frame Update gets past the
    /// driving check.
    /// </summary>
    float dachwerfer_rot_horizontal = 0;
    /// <summary>
    /// Current pitch in degrees, written to the vertical axis, which is a child of the horizontal
    /// axis.
    /// </summary>
    float dachwerfer_rot_vertical = 0;
    GameObject dachwerfer_vertical_axis;
    GameObject dachwerfer_horizontal_axis;
    /// <summary>
    /// Cannon phase: 0 idle, 1 start (one frame), 2 aiming, 3 returning both axes to 0.
    /// </summary>
    int dachwerfer_mode = 0;
    /// <summary>
    /// True only while aiming; it switches the nozzle particles on and off.
    /// </summary>
    bool dachwerfer_active = false;

    /// <summary>
    /// Becomes true only once the open animation has finished, not when opening starts.
    /// </summary>
    [HideInInspector]
    public bool klappeLinksOffen = false;
    [HideInInspector]
    public bool klappeRechtsOffen = false;
    [HideInInspector]
    public bool klappeHintenOffen = false;
    /// <summary>
    /// Request flags set by player input or by reset; rollklappenControll consumes them only in the
    /// matching rest state.
    /// </summary>
    [HideInInspector]
    public bool klappeLinksStartOpenAnim = false;
    [HideInInspector]
    public bool klappeRechtsStartOpenAnim = false;
    [HideInInspector]
    public bool klappeHintenStartOpenAnim = false;
    [HideInInspector]
    public bool klappeLinksStartCloseAnim = false;
    [HideInInspector]
    public bool klappeRechtsStartCloseAnim = false;
    [HideInInspector]
    public bool klappeHintenStartCloseAnim = false;
    /// <summary>
    /// Shutter states 0 closed, 1 opening, 2 open, 3 closing; the right and rear shutters use the
    /// same scheme.
    /// </summary>
    int klappeLinksMode = 0;
    int klappeRechtsMode = 0;
    int klappeHintenMode = 0;

    GameObject position_klappe_links;
    GameObject position_klappe_rechts;
    GameObject position_klappe_hinten;
    GameObject position_klappe_links_absperrhut;
    GameObject position_klappe_links_besen_bindemittel;
    GameObject cockpit;
    GameObject beifahrer;

    Animation rollklappenAnimLinks;
    Animation rollklappenAnimRechts;
    Animation rollklappenAnimHinten;

    /// <summary>
    /// Looping pump sound attached to the nozzle while aiming; null whenever no copy exists.
    /// </summary>
    GameObject werferGrossSound;

    /// <summary>
    /// Caches child objects by path, so each path must exist under the vehicle, or .gameObject on a
    /// null Find result throws.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        position_klappe_links = transform.Find("position_klappe_links_absperrhut").gameObject;
        position_klappe_rechts = transform.Find("position_klappe_rechts").gameObject;
        position_klappe_hinten = transform.Find("position_klappe_hinten").gameObject;
        position_klappe_links_absperrhut = transform.Find("position_klappe_links_absperrhut").gameObject;
        position_klappe_links_besen_bindemittel = transform.Find("position_klappe_links_besen_bindemittel").gameObject;

        // Shutter animations are expected to contain clips named "open" and "close".
        rollklappenAnimLinks = transform.Find("body_main/anim_klappe_links").gameObject.GetComponent<Animation>();
        rollklappenAnimRechts = transform.Find("body_main/anim_klappe_rechts").gameObject.GetComponent<Animation>();
        rollklappenAnimHinten = transform.Find("body_main/anim_klappe_hinten").gameObject.GetComponent<Animation>();

        // Inherited pump and engine sound state, initialised here with this truck's own sound
        // objects and positions.
        soundmode_pumpenmotor = -1;
        sound_counter_pumpenmotor = 0f;
        soundPosPumpe = transform.Find("soundPosPumpe").gameObject;

        sfxMotorStart = DynamicSoundEffects.transform.Find("sfx_motorLkwStart").gameObject;
        sfxMotorRun = DynamicSoundEffects.transform.Find("sfx_motorLkwRun").gameObject;
        sfxMotorStop = DynamicSoundEffects.transform.Find("sfx_motorLkwStop").gameObject;
        soundPosMotor = transform.Find("soundPosMotor").gameObject;

        cockpit = transform.Find("body_main/cockpit").gameObject;
        // Cockpit and co-driver are hidden at start; initAICar hides the co-driver again on each
        // re-init.
        cockpit.SetActiveRecursively(false);
        beifahrer = transform.Find("body_main/Feuerwehrmann_Beifahrer").gameObject;
        beifahrer.SetActiveRecursively(false);

        // Needs a scene object named "FireSystem" with a FireWaterSystem component.
        m_fireWaterSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();

        dachwerfer_horizontal_axis = transform.Find("body_main/dachwerfer_horizontal_axis").gameObject;
        // The pitch node is a child of the yaw node, so the pitch applies on top of the yaw.
        dachwerfer_vertical_axis = transform.Find("body_main/dachwerfer_horizontal_axis/dachwerfer").gameObject;
        dachwerfer_rot_horizontal = 0;
        dachwerfer_rot_vertical = 0;
        dachwerfer_mode = 0;
        dachwerfer_active = false;

        // The particle system sits under the pitch node, so it follows both rotations.
        partSystemWerfer = dachwerfer_vertical_axis.transform.Find("aiParticles").gameObject.GetComponent<ParticleSystem>();
    }

    public override void initAICar()
    {
        base.initAICar();

        beifahrer.SetActiveRecursively(false);
    }

    /// <summary>
    /// Advances each shutter by at most one state per call, so a request made this frame starts its
    /// animation right away, while the rest state is reached only after Animation.isPlaying turns
    /// false in a later frame. Requests that arrive in a state that does not read them, for example
    /// a close request while opening, stay set and are served once the shutter reaches that rest
    /// state.
    /// </summary>
    void rollklappenControll()
    {
        //Klappe links
        if (klappeLinksMode == 0)
        {
            if (klappeLinksStartOpenAnim)
            {
                rollklappenAnimLinks.Play("open");
                klappeLinksStartOpenAnim = false;
                klappeLinksMode = 1;
            }
        }
        else if (klappeLinksMode == 1)
        {
            // Polling isPlaying means klappeLinksOffen turns true only after the whole open clip
            // has played.
            if (!rollklappenAnimLinks.isPlaying)
            {
                klappeLinksMode = 2;
                klappeLinksOffen = true;
            }
        }
        else if (klappeLinksMode == 2)
        {
            if (klappeLinksStartCloseAnim)
            {
                rollklappenAnimLinks.Play("close");
                klappeLinksStartCloseAnim = false;
                klappeLinksMode = 3;
            }
        }
        else if (klappeLinksMode == 3)
        {
            // Closing clears the open flag only at the end, so the items stay reachable until the
            // shutter is fully down.
            if (!rollklappenAnimLinks.isPlaying)
            {
                klappeLinksMode = 0;
                klappeLinksOffen = false;
            }
        }

        //Klappe rechts
        if (klappeRechtsMode == 0)
        {
            if (klappeRechtsStartOpenAnim)
            {
                rollklappenAnimRechts.Play("open");
                klappeRechtsStartOpenAnim = false;
                klappeRechtsMode = 1;
            }
        }
        else if (klappeRechtsMode == 1)
        {
            if (!rollklappenAnimRechts.isPlaying)
            {
                klappeRechtsMode = 2;
                klappeRechtsOffen = true;
            }
        }
        else if (klappeRechtsMode == 2)
        {
            if (klappeRechtsStartCloseAnim)
            {
                rollklappenAnimRechts.Play("close");
                klappeRechtsStartCloseAnim = false;
                klappeRechtsMode = 3;
            }
        }
        else if (klappeRechtsMode == 3)
        {
            if (!rollklappenAnimRechts.isPlaying)
            {
                klappeRechtsMode = 0;
                klappeRechtsOffen = false;
            }
        }

        //Klappe hinten
        if (klappeHintenMode == 0)
        {
            if (klappeHintenStartOpenAnim)
            {
                rollklappenAnimHinten.Play("open");
                klappeHintenStartOpenAnim = false;
                klappeHintenMode = 1;
            }
        }
        else if (klappeHintenMode == 1)
        {
            if (!rollklappenAnimHinten.isPlaying)
            {
                klappeHintenMode = 2;
                klappeHintenOffen = true;
            }
        }
        else if (klappeHintenMode == 2)
        {
            if (klappeHintenStartCloseAnim)
            {
                rollklappenAnimHinten.Play("close");
                klappeHintenStartCloseAnim = false;
                klappeHintenMode = 3;
            }
        }
        else if (klappeHintenMode == 3)
        {
            if (!rollklappenAnimHinten.isPlaying)
            {
                klappeHintenMode = 0;
                klappeHintenOffen = false;
            }
        }
    }

    /// <summary>
    /// Returns the vehicle to its start pose: drops the pump sound copy, centres the cannon at
    /// once, stops emission and asks each open or opening shutter to close.
    /// </summary>
    public override void reset() 
    {
        base.reset();

        //werfer

        if (werferGrossSound != null)
        {
            Destroy(werferGrossSound);
            werferGrossSound = null;
        }
        dachwerfer_rot_horizontal = 0;
        dachwerfer_rot_vertical = 0;
        dachwerfer_mode = 0;
        dachwerfer_active = false;
        dachwerfer_vertical_axis.transform.localEulerAngles = new Vector3(dachwerfer_rot_vertical, 0f, 0f);
        dachwerfer_horizontal_axis.transform.localEulerAngles = new Vector3(0f, dachwerfer_rot_horizontal, 0f);

        //Rollklappen
        klappeLinksStartCloseAnim = (klappeLinksMode == 1) || (klappeLinksMode == 2);
        klappeRechtsStartCloseAnim = (klappeRechtsMode == 1) || (klappeRechtsMode == 2);
        klappeHintenStartCloseAnim = (klappeHintenMode == 1) || (klappeHintenMode == 2);

        //ParticleEmitter
        partSystemWerfer.enableEmission = false;
    }

    /// <summary>
    /// Order matters: shutters run even while driving, but the cannon logic and pose writes come
    /// after the IsDriving return, so a moving truck keeps its last turret pose and emission state.
    /// </summary>
    public override void Update()
    {
        base.Update();

        rollklappenControll();

        if (aiDriver.IsDriving()) { return; }
        // Aiming runs only when the AI has reached its target and the global cannon setting allows
        // it.
        if (aiDriver.TargetReached() && GameGlobals.werferfahrzeugeUseWerfer)
        {
            //Dachwerfer
            if (dachwerfer_mode == 0)
            {
                if (GameGlobals.fireActive)
                {
                    dachwerfer_mode = 1;
                }
            }
            // These are separate ifs, so mode 0 can pass through modes 1 and 2 in a single frame
            // when a fire is active.
            if (dachwerfer_mode == 1)
            {
                // One copy of the pump sound per start; it is removed on reset or when no fire is
                // found.
                werferGrossSound = (GameObject)Instantiate(sfxPumpeRun);
                werferGrossSound.transform.parent = partSystemWerfer.gameObject.transform;
                werferGrossSound.transform.localPosition = Vector3.zero;
                werferGrossSound.active = true;

                m_dachwerferTargetPos = Vector3.zero;
                // A zero timer makes the first mode 2 pass search for a fire in this same frame (0
                // - deltaTime <= 0).
                m_dachwerferTargetTimer = 0f;
                // Both sweeps restart at step 0, the direct approach from the current angle.
                m_dachwerferHorzMoveMode = 0;
                m_dachwerferVertMoveMode = 0;
                dachwerfer_mode = 2;
                dachwerfer_active = true;
            }
            if (dachwerfer_mode == 2)
            {
                // Counts down, and every 3 seconds looks for the nearest fire and recomputes the
                // aim angles.
                if ((m_dachwerferTargetTimer -= Time.deltaTime) <= 0f)
                {
                    m_dachwerferTargetTimer = 3f;
                    if (!AIUtility.FindNearestFire(m_fireWaterSystem, gameObject, out m_dachwerferTargetPos))
                    {
                        // No fire left: stop spraying, drop the sound and park the cannon in mode
                        // 3.
                        dachwerfer_mode = 3;
                        dachwerfer_active = false;
                        if (werferGrossSound != null)
                        {
                            Destroy(werferGrossSound);
                            werferGrossSound = null;
                        }
                    }
                    else
                    {
                        // Fire position in the truck's local space, z forward and x sideways.
                        // Example: x=20, z=50 gives distance 50, yaw atan2(20,50)=21.8 degrees and
                        // pitch lerp(5,-45,0.5^2.2=0.218) = about -5.9.
                        Vector3 v = transform.InverseTransformPoint(m_dachwerferTargetPos);
                        // A fire behind the truck (z<0) counts as distance 0, which gives the top
                        // pitch of 5 degrees.
                        m_dachwerferTargetDist = Mathf.Clamp(v.z, 0f, 100f);
                        // Angles past 45 degrees are clamped, so a fire at x=10, z=-10 (135
                        // degrees) is aimed at 45.
                        m_dachwerferHorzTargetAngle = Mathf.Clamp(Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg, -45f, 45f);
                        // Exponent 2.2 keeps the pitch near 5 for close fires and drops it fast
                        // near 100: distance 20 gives about 4.1, distance 80 about -25.9.
                        m_dachwerferVertTargetAngle = Mathf.Lerp(5f, -45f, Mathf.Pow(m_dachwerferTargetDist / 100f, 2.2f));
                    }
                }
                // Yaw moves at 12 degrees per second. After a random pause it overshoots the
                // target by 10..20 degrees one way, holds for 3..6 seconds, returns, pauses, then
                // does the same the other way. The target can change every 3 seconds while a step
                // is running.
                switch (m_dachwerferHorzMoveMode)
                {
                    // Move to target
                    case 0:
                        {
                            bool pointReached = false;
                            // The sign of the target picks the direction, which matches because
                            // the cannon starts this step at 0 after a reset or a finished
                            // parking.
                            if (m_dachwerferHorzTargetAngle < 0f)
                            {
                                dachwerfer_rot_horizontal -= 12f * Time.deltaTime;
                                if (dachwerfer_rot_horizontal <= m_dachwerferHorzTargetAngle)
                                {
                                    dachwerfer_rot_horizontal = m_dachwerferHorzTargetAngle;
                                    pointReached = true;
                                }
                            }
                            else
                            {
                                dachwerfer_rot_horizontal += 12f * Time.deltaTime;
                                if (dachwerfer_rot_horizontal >= m_dachwerferHorzTargetAngle)
                                {
                                    dachwerfer_rot_horizontal = m_dachwerferHorzTargetAngle;
                                    pointReached = true;
                                }
                            }
                            if (pointReached)
                            {
                                m_dachwerferHorzMoveTimer = UnityEngine.Random.Range(5f, 10f);
                                // A coin flip chooses whether the first overshoot goes to the
                                // positive or the negative side.
                                if (UnityEngine.Random.value < 0.5f)
                                {
                                    m_dachwerferHorzMoveMode = 4;
                                }
                                else
                                {
                                    m_dachwerferHorzMoveMode = 8;
                                }
                            }
                        }
                        break;
                    // Hold back for a moment
                    case 1:
                        dachwerfer_rot_horizontal -= 12f * Time.deltaTime;
                        // When the new target is already below the current angle, this check
                        // passes at once and the angle jumps straight to the limit.
                        if (dachwerfer_rot_horizontal <= m_dachwerferHorzMoveLimit)
                        {
                            dachwerfer_rot_horizontal = m_dachwerferHorzMoveLimit;
                            m_dachwerferHorzMoveTimer = UnityEngine.Random.Range(3f, 6f);
                            m_dachwerferHorzMoveMode = 2;
                        }
                        break;
                    case 2:
                        if ((m_dachwerferHorzMoveTimer -= Time.deltaTime) <= 0f)
                        {
                            m_dachwerferHorzMoveMode = 3;
                        }
                        break;
                    // Move back to target
                    case 3:
                        // Only moves upward; if the refreshed target is already below the current
                        // yaw, the angle is set to it in the same frame.
                        dachwerfer_rot_horizontal += 12f * Time.deltaTime;
                        if (dachwerfer_rot_horizontal >= m_dachwerferHorzTargetAngle)
                        {
                            dachwerfer_rot_horizontal = m_dachwerferHorzTargetAngle;
                            m_dachwerferHorzMoveTimer = UnityEngine.Random.Range(5f, 10f);
                            m_dachwerferHorzMoveMode = 4;
                        }
                        break;
                    // Go beyond it in one direction
                    case 4:
                        if ((m_dachwerferHorzMoveTimer -= Time.deltaTime) <= 0f)
                        {
                            // Example: target 40 plus 15 gives 55, clamped to 45, so the overshoot
                            // is shorter near the edge.
                            m_dachwerferHorzMoveLimit = Mathf.Clamp(m_dachwerferHorzTargetAngle + UnityEngine.Random.Range(10f, 20f), -45f, 45f);
                            m_dachwerferHorzMoveMode = 5;
                        }
                        break;
                    case 5:
                        dachwerfer_rot_horizontal += 12f * Time.deltaTime;
                        if (dachwerfer_rot_horizontal >= m_dachwerferHorzMoveLimit)
                        {
                            dachwerfer_rot_horizontal = m_dachwerferHorzMoveLimit;
                            m_dachwerferHorzMoveTimer = UnityEngine.Random.Range(3f, 6f);
                            m_dachwerferHorzMoveMode = 6;
                        }
                        break;
                    // Hold back for a moment
                    case 6:
                        if ((m_dachwerferHorzMoveTimer -= Time.deltaTime) <= 0f)
                        {
                            m_dachwerferHorzMoveMode = 7;
                        }
                        break;
                    case 7:
                        dachwerfer_rot_horizontal -= 12f * Time.deltaTime;
                        if (dachwerfer_rot_horizontal <= m_dachwerferHorzTargetAngle)
                        {
                            dachwerfer_rot_horizontal = m_dachwerferHorzTargetAngle;
                            m_dachwerferHorzMoveTimer = UnityEngine.Random.Range(5f, 10f);
                            m_dachwerferHorzMoveMode = 8;
                        }
                        break;
                    // Go beyond it in other direction
                    case 8:
                        if ((m_dachwerferHorzMoveTimer -= Time.deltaTime) <= 0f)
                        {
                            // The overshoot on the other side is 10..20 degrees below the target,
                            // also clamped to -45..45.
                            m_dachwerferHorzMoveLimit = Mathf.Clamp(m_dachwerferHorzTargetAngle - UnityEngine.Random.Range(10f, 20f), -45f, 45f);
                            m_dachwerferHorzMoveMode = 1;
                        }
                        break;
                }
                // Pitch runs the same cycle as yaw at the same speed, but overshoots only 1..5
                // degrees upward and 5..10 degrees downward.
                switch (m_dachwerferVertMoveMode)
                {
                    // Move to target
                    case 0:
                        {
                            bool pointReached = false;
                            if (m_dachwerferVertTargetAngle < 0f)
                            {
                                dachwerfer_rot_vertical -= 12f * Time.deltaTime;
                                if (dachwerfer_rot_vertical <= m_dachwerferVertTargetAngle)
                                {
                                    dachwerfer_rot_vertical = m_dachwerferVertTargetAngle;
                                    pointReached = true;
                                }
                            }
                            else
                            {
                                dachwerfer_rot_vertical += 12f * Time.deltaTime;
                                if (dachwerfer_rot_vertical >= m_dachwerferVertTargetAngle)
                                {
                                    dachwerfer_rot_vertical = m_dachwerferVertTargetAngle;
                                    pointReached = true;
                                }
                            }
                            if (pointReached)
                            {
                                m_dachwerferVertMoveTimer = UnityEngine.Random.Range(5f, 10f);
                                if (UnityEngine.Random.value < 0.5f)
                                {
                                    m_dachwerferVertMoveMode = 4;
                                }
                                else
                                {
                                    m_dachwerferVertMoveMode = 8;
                                }
                            }
                        }
                        break;
                    // Hold back for a moment
                    case 1:
                        dachwerfer_rot_vertical -= 12f * Time.deltaTime;
                        if (dachwerfer_rot_vertical <= m_dachwerferVertMoveLimit)
                        {
                            dachwerfer_rot_vertical = m_dachwerferVertMoveLimit;
                            m_dachwerferVertMoveTimer = UnityEngine.Random.Range(3f, 6f);
                            m_dachwerferVertMoveMode = 2;
                        }
                        break;
                    case 2:
                        if ((m_dachwerferVertMoveTimer -= Time.deltaTime) <= 0f)
                        {
                            m_dachwerferVertMoveMode = 3;
                        }
                        break;
                    // Move back to target
                    case 3:
                        dachwerfer_rot_vertical += 12f * Time.deltaTime;
                        if (dachwerfer_rot_vertical >= m_dachwerferVertTargetAngle)
                        {
                            dachwerfer_rot_vertical = m_dachwerferVertTargetAngle;
                            m_dachwerferVertMoveTimer = UnityEngine.Random.Range(5f, 10f);
                            m_dachwerferVertMoveMode = 4;
                        }
                        break;
                    // Go beyond it in one direction
                    case 4:
                        if ((m_dachwerferVertMoveTimer -= Time.deltaTime) <= 0f)
                        {
                            // Upward overshoot: a target of -20 gives a limit between -19 and -15.
                            m_dachwerferVertMoveLimit = Mathf.Clamp(m_dachwerferVertTargetAngle + UnityEngine.Random.Range(1f, 5f), -45f, 45f);
                            m_dachwerferVertMoveMode = 5;
                        }
                        break;
                    case 5:
                        dachwerfer_rot_vertical += 12f * Time.deltaTime;
                        if (dachwerfer_rot_vertical >= m_dachwerferVertMoveLimit)
                        {
                            dachwerfer_rot_vertical = m_dachwerferVertMoveLimit;
                            m_dachwerferVertMoveTimer = UnityEngine.Random.Range(3f, 6f);
                            m_dachwerferVertMoveMode = 6;
                        }
                        break;
                    // Hold back for a moment
                    case 6:
                        if ((m_dachwerferVertMoveTimer -= Time.deltaTime) <= 0f)
                        {
                            m_dachwerferVertMoveMode = 7;
                        }
                        break;
                    case 7:
                        dachwerfer_rot_vertical -= 12f * Time.deltaTime;
                        if (dachwerfer_rot_vertical <= m_dachwerferVertTargetAngle)
                        {
                            dachwerfer_rot_vertical = m_dachwerferVertTargetAngle;
                            m_dachwerferVertMoveTimer = UnityEngine.Random.Range(5f, 10f);
                            m_dachwerferVertMoveMode = 8;
                        }
                        break;
                    // Go beyond it in other direction
                    case 8:
                        if ((m_dachwerferVertMoveTimer -= Time.deltaTime) <= 0f)
                        {
                            // Downward overshoot: a target of -40 minus 8 gives -48, clamped to
                            // -45.
                            m_dachwerferVertMoveLimit = Mathf.Clamp(m_dachwerferVertTargetAngle - UnityEngine.Random.Range(5f, 10f), -45f, 45f);
                            m_dachwerferVertMoveMode = 1;
                        }
                        break;
                }
            }

        }

        // Parking runs outside the target-reached block, so it finishes even if the vehicle no
        // longer reports its target as reached, as long as it is not driving.
        if (dachwerfer_mode == 3)
        {
            // Each axis moves toward 0 at 20 degrees per second and is snapped to exactly 0, so
            // the equality test below can pass.
            if (dachwerfer_rot_horizontal > 0)
            {
                dachwerfer_rot_horizontal -= Time.deltaTime * 20;
                if (dachwerfer_rot_horizontal <= 0)
                {
                    dachwerfer_rot_horizontal = 0f;
                }
            }
            else if (dachwerfer_rot_horizontal < 0)
            {
                dachwerfer_rot_horizontal += Time.deltaTime * 20;
                if (dachwerfer_rot_horizontal >= 0)
                {
                    dachwerfer_rot_horizontal = 0f;
                }
            }
            if (dachwerfer_rot_vertical > 0)
            {
                dachwerfer_rot_vertical -= Time.deltaTime * 20;
                if (dachwerfer_rot_vertical <= 0)
                {
                    dachwerfer_rot_vertical = 0f;
                }
            }
            else if (dachwerfer_rot_vertical < 0)
            {
                dachwerfer_rot_vertical += Time.deltaTime * 20;
                if (dachwerfer_rot_vertical >= 0)
                {
                    dachwerfer_rot_vertical = 0f;
                }
            }
            if (dachwerfer_rot_vertical == 0 && dachwerfer_rot_horizontal == 0)
            {
                // Back to idle; mode 0 starts aiming again on the next reached target while a fire
                // is active.
                dachwerfer_mode = 0;
            }
        }

        // The pose is written from the stored angles each frame, so the angle fields are the only
        // source of the turret pose.
        dachwerfer_vertical_axis.transform.localEulerAngles = new Vector3(dachwerfer_rot_vertical, 0f, 0f);
        dachwerfer_horizontal_axis.transform.localEulerAngles = new Vector3(0f, dachwerfer_rot_horizontal, 0f);
        partSystemWerfer.enableEmission = dachwerfer_active;

        //Player wenn im Fahrzeug
        if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN && GameGlobals.playerInteractionEnabled)
        {
            //Rollklappen
            if (Distance(position_klappe_links.transform.position, player.transform.position, 1.5f))
            {
                // Toggling is allowed only at rest (closed or open), so E presses during an
                // animation are ignored.
                if (klappeLinksMode == 0 | klappeLinksMode == 2)
                {
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        // The open flag picks the request, and rollklappenControll plays the
                        // animation on its next call.
                        if (klappeLinksOffen)
                        {
                            klappeLinksStartCloseAnim = true;
                        }
                        else
                        {
                            klappeLinksStartOpenAnim = true;
                        }
                    }
                    else
                    {
                        if (!klappeLinksOffen)
                        {
                            hudDisplay.interactionRollklappeOeffnen = true;
                        }
                        else
                        {
                            hudDisplay.interactionRollklappeSchliessen = true;
                        }
                    }
                }

                // Items are reachable only when fully open and no alarm or wait message box is
                // shown.
                if (klappeLinksOffen && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey)
                {
                    //Absperrhut
                    if (Distance(player.transform.position, position_klappe_links_absperrhut.transform.position, 1f))
                    {
                        // H takes the cone only with empty hands; if the cone is already held,
                        // only the sound call runs here and the held object is not changed in this
                        // method.
                        if (Input.GetKeyDown(KeyCode.H))
                        {
                            if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
                            {
                                hudArmsObjects.putObjectsBackPlaySound();
                                GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.ABSPERRHUT;
                            }
                            else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ABSPERRHUT)
                            {
                                hudArmsObjects.putObjectsBackPlaySound();
                            }
                        }
                        else
                        {
                            // The prompt is raised on every frame without a key press while in
                            // range.
                            hudDisplay.interactionAbsperrhut = true;
                        }
                    }

                    //Besen
                    if (Distance(player.transform.position, position_klappe_links_besen_bindemittel.transform.position, 1f))
                    {
                        // The broom and the binding agent share one spot: G takes the broom and F
                        // the binding agent.
                        if (Input.GetKeyDown(KeyCode.G))
                        {
                            if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
                            {
                                hudArmsObjects.putObjectsBackPlaySound();
                                GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.BESEN;
                            }
                            else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BESEN)
                            {
                                hudArmsObjects.putObjectsBackPlaySound();
                            }
                        }
                        else
                        {
                            hudDisplay.interactionBesen = true;
                        }

                        //Bindemittel
                        if (Input.GetKeyDown(KeyCode.F))
                        {
                            if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
                            {
                                hudArmsObjects.putObjectsBackPlaySound();
                                GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.BINDEMITTEL;
                            }
                            else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BINDEMITTEL)
                            {
                                hudArmsObjects.putObjectsBackPlaySound();
                            }
                        }
                        else
                        {
                            hudDisplay.interactionBindemittel = true;
                        }
                    }
                }

            }

            // Rollklappe rechts offen und Hohlstrahlrohr
            if (Distance(position_klappe_rechts.transform.position, player.transform.position, 1.5f))
            {
                if (klappeRechtsMode == 0 | klappeRechtsMode == 2)
                {
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        if (klappeRechtsOffen)
                        {
                            klappeRechtsStartCloseAnim = true;
                        }
                        else
                        {
                            klappeRechtsStartOpenAnim = true;
                        }
                    }
                    else
                    {
                        if (!klappeRechtsOffen)
                        {
                            hudDisplay.interactionRollklappeOeffnen = true;
                        }
                        else
                        {
                            hudDisplay.interactionRollklappeSchliessen = true;
                        }
                    }
                }

                if (klappeRechtsOffen && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey)
                {
                    if (Input.GetKeyDown(KeyCode.F))
                    {
                        // Taking the pipe also switches on the water level display and records 5
                        // in hohlstrahlrohrVehicle.
                        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
                        {
                            hudArmsObjects.putObjectsBackPlaySound();
                            GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.HOLSTRAHLROHR;
                            hudDisplay.wasserstandanzeigeActive = true;
                            GameGlobals.hohlstrahlrohrVehicle = 5;
                        }
                        else
                        {
                            // Holding any item, including the pipe itself, leads here: only the
                            // sound call runs and playerHoldsObject is not changed in this method.
                            hudArmsObjects.putObjectsBackPlaySound();
                        }

                    }
                    else
                    {
                        hudDisplay.interactionHohlstrahlrohr = true;
                    }
                }
            }


            //Rollklappe Hinten offen
            if (Distance(position_klappe_hinten.transform.position, player.transform.position, 1.5f))
            {
                if (klappeHintenMode == 0 | klappeHintenMode == 2)
                {
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        if (klappeHintenOffen)
                        {
                            klappeHintenStartCloseAnim = true;
                        }
                        else
                        {
                            klappeHintenStartOpenAnim = true;
                        }
                    }
                    else
                    {
                        if (!klappeHintenOffen)
                        {
                            hudDisplay.interactionRollklappeOeffnen = true;
                        }
                        else
                        {
                            hudDisplay.interactionRollklappeSchliessen = true;
                        }
                    }
                }

                if (klappeHintenOffen && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey)
                {
                    //Atemschutz
                    if (Input.GetKeyDown(KeyCode.F))
                    {
                        // Putting the gear on needs neither breathing nor ABC protection active
                        // and no air bottle held; any other case takes it off.
                        if (!GameGlobals.atemschutz && !GameGlobals.abcschutz && GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE)
                        {
                            GameGlobals.atemschutz = true;
                            // The stored fill level in slot 5 is copied into the worn value, and
                            // it is written back when the gear comes off.
                            GameGlobals.atemluftFuellstandHolding = GameGlobals.atemluftFuellstand[5];
                        }
                        else
                        {
                            // This branch also runs when only ABC protection is active; it still
                            // writes the worn level into slot 5.
                            GameGlobals.atemschutz = false;
                            GameGlobals.atemluftFuellstand[5] = GameGlobals.atemluftFuellstandHolding;
                            if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE)
                            {
                                // An air bottle in hand is dropped along with the gear.
                                GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
                            }
                        }
                    }
                    else
                    {
                        hudDisplay.interactionAtemschutz = true;
                    }

                    //Druckluefter
                    if (Input.GetKeyDown(KeyCode.G))
                    {
                        // G takes the fan only with empty hands; if the fan is already held, only
                        // the sound call runs here.
                        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
                        {
                            hudArmsObjects.putObjectsBackPlaySound();
                            GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.DRUCKLUEFTER;
                        }
                        else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.DRUCKLUEFTER)
                        {
                            hudArmsObjects.putObjectsBackPlaySound();
                        }
                    }
                    else
                    {
                        hudDisplay.interactionDruckluefter = true;
                    }
                }
            }

        }


    }

}
