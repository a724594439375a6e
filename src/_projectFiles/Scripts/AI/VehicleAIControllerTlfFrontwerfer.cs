/*
 * Extends VehicleAIController with a two-axis water nozzle that aims itself at fires, and with
 * three hatches the player can open to take equipment. Update runs every frame in a fixed order.
 * It calls the base update, then rollklappenControll to advance the hatch animations. It then runs
 * the nozzle state machine in monitor_mode and writes the nozzle angles and particle emission.
 * Last, it reads player input, which sets the request flags that rollklappenControll consumes on
 * the next frame. Awake caches every child object the other methods use, so it must run first, and
 * reset returns the nozzle to rest and asks any open hatch to close.
 */
using System;
using UnityEngine;

public class VehicleAIControllerTlfFrontwerfer : VehicleAIController
{
	private int angriffSystemMode;

	/// <summary>
	/// Yaw in degrees written to monitor_horizontal_axis every frame; -90 is the rest pose, and
	/// while aiming it stays between -45 and 45 because every target and limit is clamped to that
	/// range.
	/// </summary>
	private float monitor_rot_horizontal;

	/// <summary>
	/// Pitch in degrees written to monitor_vertical_axis; 0 is the rest pose, and the aiming
	/// targets lie between -45 and 5.
	/// </summary>
	private float monitor_rot_vertical;

	/// <summary>
	/// Nozzle state: 0 at rest, 1 turning out from -90 to 0, 2 aiming and sweeping, 3 turning back
	/// to rest.
	/// </summary>
	private int monitor_mode;

	private GameObject monitor_vertical_axis;

	private GameObject monitor_horizontal_axis;

	private ParticleSystem partSystemMonitor;

	/// <summary>
	/// Copied into the particle emission at the end of each Update that gets past the driving
	/// check; it is set true only on entering mode 2 and false on leaving it.
	/// </summary>
	private bool monitor_active;

	private float monitor_werfer_angle;

	/// <summary>
	/// Each Offen flag turns true only after the open animation has finished and false only after
	/// the close animation has finished, so it is still true while a hatch is closing.
	/// </summary>
	public bool klappeLinksOffen;

	public bool klappeRechtsOffen;

	public bool klappeHintenOffen;

	/// <summary>
	/// Request flags that rollklappenControll acts on only in the matching state: open requests in
	/// mode 0, close requests in mode 2; it clears a flag when it starts the animation.
	/// </summary>
	public bool klappeLinksStartOpenAnim;

	public bool klappeRechtsStartOpenAnim;

	public bool klappeHintenStartOpenAnim;

	public bool klappeLinksStartCloseAnim;

	public bool klappeRechtsStartCloseAnim;

	public bool klappeHintenStartCloseAnim;

	/// <summary>
	/// Hatch state per side: 0 closed, 1 opening, 2 open, 3 closing.
	/// </summary>
	private int klappeLinksMode;

	private int klappeRechtsMode;

	private int klappeHintenMode;

	private GameObject position_klappe_links;

	private GameObject position_klappe_rechts;

	private GameObject position_klappe_hinten;

	private GameObject position_klappe_links_absperrhut;

	private GameObject position_klappe_links_besen_bindemittel;

	private GameObject cockpit;

	private GameObject beifahrer;

	private Animation rollklappenAnimLinks;

	private Animation rollklappenAnimRechts;

	private Animation rollklappenAnimHinten;

	/// <summary>
	/// Sound instance created when the nozzle starts spraying and destroyed when no fire is found
	/// or on reset; null while idle.
	/// </summary>
	private GameObject monitorSound;

    /// <summary>
    /// World position of the current target, filled by AIUtility.FindNearestFire.
    /// </summary>
    private Vector3 m_monitorTargetPos;

    /// <summary>
    /// Forward distance to the target in the vehicle's local space, clamped to 0..100; it controls
    /// the pitch target.
    /// </summary>
    private float m_monitorTargetDist;

    private float m_monitorHorzTargetAngle;

    private float m_monitorVertTargetAngle;

    /// <summary>
    /// Countdown to the next fire search; each search resets it to 3 seconds.
    /// </summary>
    private float m_monitorTargetTimer;

    /// <summary>
    /// Horizontal sweep state: 0 first approach, then the cycle 4 pause, 5 right, 6 pause, 7 back,
    /// 8 pause, 1 left, 2 pause, 3 back, and again 4.
    /// </summary>
    private int m_monitorHorzMoveMode;

    /// <summary>
    /// Outer angle of the current sweep stroke, picked at random beside the target angle and
    /// clamped to -45..45.
    /// </summary>
    private float m_monitorHorzMoveLimit;

    /// <summary>
    /// Pause length in seconds for the current stop state of the sweep, counted down per frame.
    /// </summary>
    private float m_monitorHorzMoveTimer;

    /// <summary>
    /// Vertical sweep state, with the same 0..8 cycle as the horizontal one but up and down.
    /// </summary>
    private int m_monitorVertMoveMode;

    private float m_monitorVertMoveLimit;

    private float m_monitorVertMoveTimer;

    private FireWaterSystem m_fireWaterSystem;

    /// <summary>
    /// Each path passed to Find must exist under the vehicle; Find returns null for a missing
    /// child, and .gameObject then throws.
    /// </summary>
    public override void Awake()
	{
		base.Awake();
		position_klappe_links = base.transform.Find("position_klappe_links_absperrhut").gameObject;
		position_klappe_rechts = base.transform.Find("position_klappe_rechts").gameObject;
		position_klappe_hinten = base.transform.Find("position_klappe_hinten").gameObject;
		position_klappe_links_absperrhut = base.transform.Find("position_klappe_links_absperrhut").gameObject;
		position_klappe_links_besen_bindemittel = base.transform.Find("position_klappe_links_besen_bindemittel").gameObject;
		rollklappenAnimLinks = base.transform.Find("body_main/anim_klappe_links").gameObject.GetComponent<Animation>();
		rollklappenAnimRechts = base.transform.Find("body_main/anim_klappe_rechts").gameObject.GetComponent<Animation>();
		rollklappenAnimHinten = base.transform.Find("body_main/anim_klappe_hinten").gameObject.GetComponent<Animation>();
		sfxMotorStart = DynamicSoundEffects.transform.Find("sfx_motorLkwStart").gameObject;
		sfxMotorRun = DynamicSoundEffects.transform.Find("sfx_motorLkwRun").gameObject;
		sfxMotorStop = DynamicSoundEffects.transform.Find("sfx_motorLkwStop").gameObject;
		soundPosMotor = base.transform.Find("soundPosMotor").gameObject;
		cockpit = base.transform.Find("body_main/cockpit").gameObject;
		// The cockpit and co-driver are hidden here and again in initAICar, so they stay hidden
		// when the car is re-initialised.
		cockpit.SetActiveRecursively(false);
		beifahrer = base.transform.Find("body_main/Feuerwehrmann_Beifahrer").gameObject;
		beifahrer.SetActiveRecursively(false);
		soundmode_pumpenmotor = -1;
		sound_counter_pumpenmotor = 0f;
		soundPosPumpe = base.transform.Find("soundPosPumpe").gameObject;
		// Looked up by name in the scene; without an object named FireSystem this line throws, and
		// the fire search needs this reference.
		m_fireWaterSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
		monitor_horizontal_axis = base.transform.Find("body_main/monitor_horizontal_axis").gameObject;
		monitor_vertical_axis = base.transform.Find("body_main/monitor_horizontal_axis/monitor_vertical_axis").gameObject;
		// Rest pose: yaw -90 and pitch 0, the same pose reset restores and mode 3 returns to.
		monitor_mode = 0;
		monitor_rot_horizontal = -90f;
		monitor_rot_vertical = 0f;
		monitor_active = false;
		partSystemMonitor = monitor_vertical_axis.transform.Find("frontwerfer/aiParticles").gameObject.GetComponent<ParticleSystem>();
	}

	/// <summary>
	/// Calls the base setup, then hides the cockpit and co-driver again.
	/// </summary>
	public override void initAICar()
	{
		base.initAICar();
		cockpit.SetActiveRecursively(false);
		beifahrer.SetActiveRecursively(false);
	}

	/// <summary>
	/// Runs one four-state machine per hatch each frame: a request flag starts an animation, and
	/// the state changes only when Animation.isPlaying reports the clip has finished; a request
	/// made mid-animation stays pending until the state accepts it.
	/// </summary>
	private void rollklappenControll()
	{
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
			// Offen is set only here, after the open clip ends, so equipment stays out of reach
			// while the hatch is still opening.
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
		else if (klappeLinksMode == 3 && !rollklappenAnimLinks.isPlaying)
		{
			klappeLinksMode = 0;
			klappeLinksOffen = false;
		}
		// The right and rear hatches use the same state machine with their own fields and
		// Animation components.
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
		else if (klappeRechtsMode == 3 && !rollklappenAnimRechts.isPlaying)
		{
			klappeRechtsMode = 0;
			klappeRechtsOffen = false;
		}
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
		else if (klappeHintenMode == 3 && !rollklappenAnimHinten.isPlaying)
		{
			klappeHintenMode = 0;
			klappeHintenOffen = false;
		}
	}

	/// <summary>
	/// Returns the nozzle to rest at once and asks each hatch that is opening or open to close; the
	/// sweep fields are not reset here because the switch to mode 2 resets them.
	/// </summary>
	public override void reset()
	{
		base.reset();
		if (monitorSound != null)
		{
			UnityEngine.Object.Destroy(monitorSound);
			monitorSound = null;
		}
		monitor_mode = 0;
		monitor_active = false;
		monitor_rot_horizontal = -90f;
		monitor_rot_vertical = 0f;
		// Written straight to the transforms so the rest pose shows even before the next Update
		// writes it.
		monitor_vertical_axis.transform.localEulerAngles = new Vector3(monitor_rot_vertical, 0f, 0f);
		monitor_horizontal_axis.transform.localEulerAngles = new Vector3(0f, monitor_rot_horizontal, 0f);
		partSystemMonitor.enableEmission = false;
		// A hatch still opening (mode 1) keeps its close request until its open clip ends and it
		// reaches mode 2; only then does the close clip play. Hatches that are closed or already
		// closing get no request.
		klappeLinksStartCloseAnim = (klappeLinksMode == 1) || (klappeLinksMode == 2);
		klappeRechtsStartCloseAnim = (klappeRechtsMode == 1) || (klappeRechtsMode == 2);
		klappeHintenStartCloseAnim = (klappeHintenMode == 1) || (klappeHintenMode == 2);
	}

	/// <summary>
	/// The order matters: hatch requests set by input at the bottom are applied by
	/// rollklappenControll on the next frame.
	/// </summary>
	public override void Update()
	{
		base.Update();
		rollklappenControll();
		// While the AI drives, nothing below runs, so the nozzle angles, emission and player
		// interaction all keep their last state.
		if (aiDriver.IsDriving())
		{
			return;
		}
		// Modes 1 and 2 advance only at the target with the global nozzle option on; mode 3 below
		// runs whenever the vehicle is not driving.
		if (aiDriver.TargetReached() && GameGlobals.werferfahrzeugeUseWerfer)
		{
			// If fireActive stays true while no fire is found, the nozzle repeats this loop: it
			// turns out, finds nothing, turns back and starts again.
			if (monitor_mode == 0 && GameGlobals.fireActive)
			{
				monitor_mode = 1;
			}
			if (monitor_mode == 1)
			{
				// Turning out at 20 degrees per second takes 4.5 seconds from -90 to 0.
				monitor_rot_horizontal += Time.deltaTime * 20f;
				if (monitor_rot_horizontal >= 0f)
				{
					monitor_rot_horizontal = 0f;
					// The sound is parented to the particle object at local zero so it follows the
					// nozzle as it turns.
					monitorSound = (GameObject)UnityEngine.Object.Instantiate(sfxMonitor);
					monitorSound.transform.parent = partSystemMonitor.gameObject.transform;
					monitorSound.transform.localPosition = Vector3.zero;
					monitorSound.active = true;
					monitor_mode = 2;
					monitor_active = true;
                    // Timer 0 forces a fire search on the first frame of mode 2, so the target
                    // angles are set before the sweep switches read them. Both sweeps restart from
                    // their approach state.
                    m_monitorTargetPos = Vector3.zero;
                    m_monitorTargetTimer = 0.0f;
                    m_monitorHorzMoveMode = 0;
                    m_monitorVertMoveMode = 0;
				}
			}
            if (monitor_mode == 2)
            {
                // The timer is decremented and tested in one step, so a search runs once every 3
                // seconds.
                if ((m_monitorTargetTimer -= Time.deltaTime) <= 0.0f)
                {
                    m_monitorTargetTimer = 3f;
                    // With no fire, the nozzle stops spraying at once and mode 3 turns it back to
                    // rest.
                    if (!AIUtility.FindNearestFire(m_fireWaterSystem, this.gameObject, out m_monitorTargetPos))
                    {
                        // no fires were found, switch frontwerfer off
                        if (monitorSound != null)
                        {
                            UnityEngine.Object.Destroy(monitorSound);
                            monitorSound = null;
                        }
                        monitor_mode = 3;
                        monitor_active = false;
                    }
                    else
                    {
                        // The target is converted into the vehicle's local space, so z is distance
                        // ahead and x is offset to the side.
                        Vector3 targetPos = this.transform.InverseTransformPoint(m_monitorTargetPos);
                        // A target behind the vehicle has negative z and clamps to distance 0,
                        // which gives the highest pitch of 5.
                        m_monitorTargetDist = Mathf.Clamp(targetPos.z, 0.0f, 100f);
                        // Example: local x = 10 and z = 10 gives atan2 = 45 degrees; x = 30 and z
                        // = 10 gives about 71.6, which clamps to 45.
                        m_monitorHorzTargetAngle = Mathf.Clamp(Mathf.Atan2(targetPos.x, targetPos.z) * Mathf.Rad2Deg, -45.0f, 45.0f);
                        // Pitch falls with distance on a curve: distance 0 gives 5, distance 100
                        // gives -45, and distance 50 gives 0.5^2.2 ≈ 0.218, so 5 - 50·0.218 ≈
                        // -5.9.
                        m_monitorVertTargetAngle = Mathf.Lerp(5.0f, -45.0f, Mathf.Pow(m_monitorTargetDist / 100.0f, 2.2f));
                    }
                }

                // do sweeping movements around the target
                switch (m_monitorHorzMoveMode)
                {
                    // All horizontal moves run at 12 degrees per second. The target angle can
                    // change every 3 seconds, so the return steps compare against the newest
                    // target and may finish on the next frame.
                    case 0:
                        // move to initial horizontal position first
                        bool arrivedAtTargetAngle = false;
                        if (m_monitorHorzTargetAngle < 0.0f)
                        {
                            monitor_rot_horizontal -= 12.0f * Time.deltaTime;
                            if (monitor_rot_horizontal <= m_monitorHorzTargetAngle)
                            {
                                monitor_rot_horizontal = m_monitorHorzTargetAngle;
                                arrivedAtTargetAngle = true;
                            }
                        }
                        else
                        {
                            monitor_rot_horizontal += 12.0f * Time.deltaTime;
                            if (monitor_rot_horizontal >= m_monitorHorzTargetAngle)
                            {
                                monitor_rot_horizontal = m_monitorHorzTargetAngle;
                                arrivedAtTargetAngle = true;
                            }
                        }
                        // After the first approach the cycle starts in a pause state, so the
                        // nozzle holds on the target for 5 to 10 seconds before it starts
                        // sweeping.
                        if (arrivedAtTargetAngle)
                        {
                            // fetch timer and move direction
                            m_monitorHorzMoveTimer = UnityEngine.Random.Range(5.0f, 10.0f);
                            if (UnityEngine.Random.value < 0.5f)
                            {
                                // move right first
                                m_monitorHorzMoveMode = 4;

                            }
                            else
                            {
                                // move left first
                                m_monitorHorzMoveMode = 8;
                            }
                        }
                        break;
                    case 1:
                        // move left
                        monitor_rot_horizontal -= 12.0f * Time.deltaTime;
                        // Reaching the limit clamps the angle onto it and starts a 3 to 6 second
                        // pause.
                        if (monitor_rot_horizontal <= m_monitorHorzMoveLimit)
                        {
                            monitor_rot_horizontal = m_monitorHorzMoveLimit;
                            m_monitorHorzMoveTimer = UnityEngine.Random.Range(3.0f, 6.0f);
                            m_monitorHorzMoveMode = 2;
                        }
                        break;
                    case 2:
                        // stop
                        if ((m_monitorHorzMoveTimer -= Time.deltaTime) <= 0.0f)
                        {
                            m_monitorHorzMoveMode = 3;
                        }
                        break;
                    case 3:
                        // move right to center
                        monitor_rot_horizontal += 12.0f * Time.deltaTime;
                        // If a new search moved the target left of the current angle, this test
                        // already passes and the nozzle jumps to the new target.
                        if (monitor_rot_horizontal >= m_monitorHorzTargetAngle)
                        {
                            monitor_rot_horizontal = m_monitorHorzTargetAngle;
                            m_monitorHorzMoveTimer = UnityEngine.Random.Range(5.0f, 10.0f);
                            m_monitorHorzMoveMode = 4;
                        }
                        break;
                    case 4:
                        // stop
                        if ((m_monitorHorzMoveTimer -= Time.deltaTime) <= 0.0f)
                        {
                            // Example: target 30 plus a random 15 gives 45; target 40 plus 15
                            // gives 55, which clamps to 45. With the target at 45 the limit equals
                            // it, so mode 5 ends at once.
                            m_monitorHorzMoveLimit = Mathf.Clamp(m_monitorHorzTargetAngle + UnityEngine.Random.Range(10.0f, 20.0f), -45.0f, 45.0f);
                            m_monitorHorzMoveMode = 5;
                        }
                        break;
                    case 5:
                        // move right
                        monitor_rot_horizontal += 12.0f * Time.deltaTime;
                        if (monitor_rot_horizontal >= m_monitorHorzMoveLimit)
                        {
                            monitor_rot_horizontal = m_monitorHorzMoveLimit;
                            m_monitorHorzMoveTimer = UnityEngine.Random.Range(3.0f, 6.0f);
                            m_monitorHorzMoveMode = 6;
                        }
                        break;
                    case 6:
                        // stop
                        if ((m_monitorHorzMoveTimer -= Time.deltaTime) <= 0.0f)
                        {
                            m_monitorHorzMoveMode = 7;
                        }
                        break;
                    case 7:
                        // move back to center
                        monitor_rot_horizontal -= 12.0f * Time.deltaTime;
                        if (monitor_rot_horizontal <= m_monitorHorzTargetAngle)
                        {
                            monitor_rot_horizontal = m_monitorHorzTargetAngle;
                            m_monitorHorzMoveTimer = UnityEngine.Random.Range(5.0f, 10.0f);
                            m_monitorHorzMoveMode = 8;
                        }
                        break;
                    case 8:
                        // stop
                        if ((m_monitorHorzMoveTimer -= Time.deltaTime) <= 0.0f)
                        {
                            // Mirror of the right stroke: target 10 minus 15 gives a left limit of
                            // -5.
                            m_monitorHorzMoveLimit = Mathf.Clamp(m_monitorHorzTargetAngle - UnityEngine.Random.Range(10.0f, 20.0f), -45.0f, 45.0f);
                            m_monitorHorzMoveMode = 1;
                        }
                        break;
                }
                // Same cycle for pitch at 12 degrees per second, with smaller strokes: 1 to 5
                // degrees up and 5 to 10 degrees down from the target.
                switch (m_monitorVertMoveMode)
                {
                    case 0:
                        // move to initial vertical position first
                        bool arrivedAtTargetAngle = false;
                        if (m_monitorVertTargetAngle < 0.0f)
                        {
                            monitor_rot_vertical -= 12.0f * Time.deltaTime;
                            if (monitor_rot_vertical <= m_monitorVertTargetAngle)
                            {
                                monitor_rot_vertical = m_monitorVertTargetAngle;
                                arrivedAtTargetAngle = true;
                            }
                        }
                        else
                        {
                            monitor_rot_vertical += 12.0f * Time.deltaTime;
                            if (monitor_rot_vertical >= m_monitorVertTargetAngle)
                            {
                                monitor_rot_vertical = m_monitorVertTargetAngle;
                                arrivedAtTargetAngle = true;
                            }
                        }
                        if (arrivedAtTargetAngle)
                        {
                            // fetch timer and move direction
                            m_monitorVertMoveTimer = UnityEngine.Random.Range(5.0f, 10.0f);
                            if (UnityEngine.Random.value < 0.5f)
                            {
                                // move up first
                                m_monitorVertMoveMode = 4;

                            }
                            else
                            {
                                // move down first
                                m_monitorVertMoveMode = 8;
                            }
                        }
                        break;
                    case 1:
                        // move down
                        monitor_rot_vertical -= 12.0f * Time.deltaTime;
                        if (monitor_rot_vertical <= m_monitorVertMoveLimit)
                        {
                            monitor_rot_vertical = m_monitorVertMoveLimit;
                            m_monitorVertMoveTimer = UnityEngine.Random.Range(3.0f, 6.0f);
                            m_monitorVertMoveMode = 2;
                        }
                        break;
                    case 2:
                        // stop
                        if ((m_monitorVertMoveTimer -= Time.deltaTime) <= 0.0f)
                        {
                            m_monitorVertMoveMode = 3;
                        }
                        break;
                    case 3:
                        // move up to center
                        monitor_rot_vertical += 12.0f * Time.deltaTime;
                        if (monitor_rot_vertical >= m_monitorVertTargetAngle)
                        {
                            monitor_rot_vertical = m_monitorVertTargetAngle;
                            m_monitorVertMoveTimer = UnityEngine.Random.Range(5.0f, 10.0f);
                            m_monitorVertMoveMode = 4;
                        }
                        break;
                    case 4:
                        // stop
                        if ((m_monitorVertMoveTimer -= Time.deltaTime) <= 0.0f)
                        {
                            // Example: pitch target -5.9 plus 3 gives an upper limit of -2.9.
                            m_monitorVertMoveLimit = Mathf.Clamp(m_monitorVertTargetAngle + UnityEngine.Random.Range(1.0f, 5.0f), -45.0f, 45.0f);
                            m_monitorVertMoveMode = 5;
                        }
                        break;
                    case 5:
                        // move up
                        monitor_rot_vertical += 12.0f * Time.deltaTime;
                        if (monitor_rot_vertical >= m_monitorVertMoveLimit)
                        {
                            monitor_rot_vertical = m_monitorVertMoveLimit;
                            m_monitorVertMoveTimer = UnityEngine.Random.Range(3.0f, 6.0f);
                            m_monitorVertMoveMode = 6;
                        }
                        break;
                    case 6:
                        // stop
                        if ((m_monitorVertMoveTimer -= Time.deltaTime) <= 0.0f)
                        {
                            m_monitorVertMoveMode = 7;
                        }
                        break;
                    case 7:
                        // move back to center
                        monitor_rot_vertical -= 12.0f * Time.deltaTime;
                        if (monitor_rot_vertical <= m_monitorVertTargetAngle)
                        {
                            monitor_rot_vertical = m_monitorVertTargetAngle;
                            m_monitorVertMoveTimer = UnityEngine.Random.Range(5.0f, 10.0f);
                            m_monitorVertMoveMode = 8;
                        }
                        break;
                    case 8:
                        // stop
                        if ((m_monitorVertMoveTimer -= Time.deltaTime) <= 0.0f)
                        {
                            // Example: pitch target -40 minus 8 gives -48, which clamps to -45.
                            m_monitorVertMoveLimit = Mathf.Clamp(m_monitorVertTargetAngle - UnityEngine.Random.Range(5.0f, 10.0f), -45.0f, 45.0f);
                            m_monitorVertMoveMode = 1;
                        }
                        break;
                }
            }
		}
		// Turns back at 20 degrees per second and clamps each axis exactly onto its rest value;
		// the exact clamps make the equality test below reliable.
		if (monitor_mode == 3)
		{
			monitor_rot_horizontal -= Time.deltaTime * 20f;
			if (monitor_rot_horizontal <= -90f)
			{
				monitor_rot_horizontal = -90f;
			}
			if (monitor_rot_vertical > 0f)
			{
				monitor_rot_vertical -= Time.deltaTime * 20f;
				if (monitor_rot_vertical <= 0f)
				{
					monitor_rot_vertical = 0f;
				}
			}
			else if (monitor_rot_vertical < 0f)
			{
				monitor_rot_vertical += Time.deltaTime * 20f;
				if (monitor_rot_vertical >= 0f)
				{
					monitor_rot_vertical = 0f;
				}
			}
			// The nozzle returns to mode 0 only once both axes are at rest, and from there it can
			// start again when fireActive is set.
			if (monitor_rot_vertical == 0f && monitor_rot_horizontal == -90f)
			{
				monitor_mode = 0;
			}
		}
		// The angles are applied every frame that gets past the driving check, including the
		// frames in modes 0 and 3.
		monitor_vertical_axis.transform.localEulerAngles = new Vector3(monitor_rot_vertical, 0f, 0f);
		monitor_horizontal_axis.transform.localEulerAngles = new Vector3(0f, monitor_rot_horizontal, 0f);
		// Emission follows monitor_active, so the spray stops the moment mode 3 begins, while the
		// nozzle is still turning back.
		partSystemMonitor.enableEmission = monitor_active;
		// The three hatch zones are checked on their own, so one key press can act on two hatches
		// when the player stands within reach of both.
		if (GameGlobals.player_mode == 0 && GameGlobals.playerInteractionEnabled)
		{
			// The player must be within 1.5 units of the hatch point.
			if (Distance(position_klappe_links.transform.position, player.transform.position, 1.5f))
			{
				// E toggles a hatch only when no animation is running; when E is not pressed, the
				// matching open or close prompt flag is set on hudDisplay.
				if (klappeLinksMode == 0 || klappeLinksMode == 2)
				{
					if (Input.GetKeyDown(KeyCode.E))
					{
						if (klappeLinksOffen)
						{
							klappeLinksStartCloseAnim = true;
						}
						else
						{
							klappeLinksStartOpenAnim = true;
						}
					}
					else if (!klappeLinksOffen)
					{
						hudDisplay.interactionRollklappeOeffnen = true;
					}
					else
					{
						hudDisplay.interactionRollklappeSchliessen = true;
					}
				}
				// Equipment is reachable only while the hatch counts as open, which includes its
				// closing animation, and only while neither message box is shown.
				if (klappeLinksOffen && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey)
				{
					if (Distance(player.transform.position, position_klappe_links_absperrhut.transform.position, 1f))
					{
						// When the player holds nothing, H picks up the item; when they hold the
						// same item, only the sound method is called and playerHoldsObject is left
						// as it is; any other held object ignores the key.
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
							hudDisplay.interactionAbsperrhut = true;
						}
					}
					// This point offers two items: G for BESEN and F for BINDEMITTEL, both checked
					// on the same frame and each with the same pickup rule.
					if (Distance(player.transform.position, position_klappe_links_besen_bindemittel.transform.position, 1f))
					{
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
			if (Distance(position_klappe_rechts.transform.position, player.transform.position, 1.5f))
			{
				if (klappeRechtsMode == 0 || klappeRechtsMode == 2)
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
					else if (!klappeRechtsOffen)
					{
						hudDisplay.interactionRollklappeOeffnen = true;
					}
					else
					{
						hudDisplay.interactionRollklappeSchliessen = true;
					}
				}
				if (klappeRechtsOffen && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey)
				{
					// Unlike the other pickups, F here calls the sound method for any held object,
					// but it changes the held object and turns on the water display only when the
					// hands are empty.
					if (Input.GetKeyDown(KeyCode.F))
					{
						if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
						{
							hudArmsObjects.putObjectsBackPlaySound();
							GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.HOLSTRAHLROHR;
							hudDisplay.wasserstandanzeigeActive = true;
							GameGlobals.hohlstrahlrohrVehicle = 4;
						}
						else
						{
							hudArmsObjects.putObjectsBackPlaySound();
						}
					}
					else
					{
						hudDisplay.interactionHohlstrahlrohr = true;
					}
				}
			}
			// The rear hatch toggles the breathing gear with F and offers DRUCKLUEFTER with G.
			if (Distance(position_klappe_hinten.transform.position, player.transform.position, 1.5f))
			{
				if (klappeHintenMode == 0 || klappeHintenMode == 2)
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
					else if (!klappeHintenOffen)
					{
						hudDisplay.interactionRollklappeOeffnen = true;
					}
					else
					{
						hudDisplay.interactionRollklappeSchliessen = true;
					}
				}
				if (klappeHintenOffen && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey)
				{
					if (Input.GetKeyDown(KeyCode.F))
					{
						// The gear is put on only if neither gear flag is set and no
						// ATEMLUFTFLASCHE is held; the fill level is then copied from slot 4 into
						// the holding value.
						if (!GameGlobals.atemschutz && !GameGlobals.abcschutz && GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE)
						{
							GameGlobals.atemschutz = true;
							GameGlobals.atemluftFuellstandHolding = GameGlobals.atemluftFuellstand[4];
						}
						else
						{
							// Also reached when abcschutz is set; the holding value is written
							// back to slot 4 either way, and a held ATEMLUFTFLASCHE is released.
							GameGlobals.atemschutz = false;
							GameGlobals.atemluftFuellstand[4] = GameGlobals.atemluftFuellstandHolding;
							if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE)
							{
								GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
							}
						}
					}
					else
					{
						hudDisplay.interactionAtemschutz = true;
					}
					// Same pickup rule as the other items: pick up with empty hands, only the
					// sound when holding DRUCKLUEFTER, nothing otherwise.
					if (Input.GetKeyDown(KeyCode.G))
					{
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
