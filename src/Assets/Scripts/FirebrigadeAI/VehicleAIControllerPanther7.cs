/*
 * Animates a water-cannon vehicle on top of the shared AI vehicle controller. After base.Update,
 * each frame runs a front-monitor state machine, sets both particle emitters from two flags and
 * keeps the paired axles' wheels in step. Awake looks up every part by hierarchy path and puts the
 * monitor at its home pose of -90 degrees horizontal and 0 vertical. Once the driver has reached
 * its target, fire is active and the global switch allows it, the monitor swings out to 0 degrees,
 * re-picks the nearest fire every 3 seconds and sweeps around it. With no fire left it turns back
 * home and goes idle again, and reset stops both emitters, drops the monitor sound and restores
 * the home pose.
 */
using System;

using UnityEngine;

public class VehicleAIControllerPanther7 : VehicleAIController
{
	/// <summary>
	/// Wheel and tire objects for two front and two rear axles; Update copies poses between the
	/// paired axles on each side.
	/// </summary>
	GameObject wheelVorne1Links;
	GameObject wheelVorne1Rechts;
	GameObject wheelVorne2Links;
	GameObject wheelVorne2Rechts;
	GameObject wheelHinten1Links;
	GameObject wheelHinten1Rechts;
	GameObject wheelHinten2Links;
	GameObject wheelHinten2Rechts;
	GameObject tireVorne1Links;
	GameObject tireVorne1Rechts;
	GameObject tireVorne2Links;
	GameObject tireVorne2Rechts;	
	GameObject tireHinten1Links;
	GameObject tireHinten1Rechts;
	GameObject tireHinten2Links;
	GameObject tireHinten2Rechts;
	GameObject bodenduesen;
	GameObject kastenLinks;
	GameObject kastenRechts;
	
	/// <summary>
	/// Drives the monitor particle emission each frame; it is true from the end of the swing-out
	/// until no fire is found or reset runs.
	/// </summary>
	bool monitorWerferActive;
	
	/** Rotation of the dachwerfer, used for automation */
	private float dachwerfer_rot_horizonal;
	private float dachwerfer_rot_vertical;
	/** Mode of the dachwerfer, used for automation */
	public int dachwerfer_mode;
	/** GameObject of the dachwerfer of the, used for automation*/
	private GameObject dachwerfer_vertical_axis;
	/** GameObject of the dachwerfer of the, used for automation*/
	private GameObject dachwerfer_horizontal_axis;
	/** Activates/Deactivates the dachwerfer, used for automation */
	public bool dachwerfer_active;

	private GameObject monitorAchse1;
	private GameObject monitorAchse2;

	private GameObject cockpit;
	
	/** aiParticle gameobject from monitor  */
	public ParticleSystem partSystemMonitor;
	/** aiParticle gameobject from dachwerfer */
	public ParticleSystem partSystemWerfer;

	/** gameobject for monitor sound */
	public GameObject monitorSound;
	/** gameobject for dachwerfer sound */
	public GameObject dachwerferSound;

	/// <summary>
	/// Monitor state: 0 idle at home, 1 swinging out from -90 to 0 degrees, 2 aiming and sweeping
	/// at a fire, 3 returning home.
	/// </summary>
	private int			m_monitorMode;
	private float		m_monitorHorzAngle;
	private float		m_monitorVertAngle;
	/// <summary>
	/// Nearest fire in world space, refreshed together with the derived distance and target angles
	/// whenever m_monitorTargetTimer runs out.
	/// </summary>
	private Vector3		m_monitorTargetPos;
	private float		m_monitorTargetDist;
	private float		m_monitorHorzTargetAngle;
	private float		m_monitorVertTargetAngle;
	private float		m_monitorTargetTimer;
	/// <summary>
	/// Sweep sub-states for each axis cycle 4,5,6,7,8,1,2,3: wait, rise to the upper limit, wait,
	/// fall back to target, wait, fall to the lower limit, wait, rise back to target. Mode 0 is the
	/// first approach, which enters the cycle at 4 or 8 by coin toss.
	/// </summary>
	private int			m_monitorHorzMoveMode;
	private float		m_monitorHorzMoveLimit;
	private float		m_monitorHorzMoveTimer;
	private int			m_monitorVertMoveMode;
	private float		m_monitorVertMoveLimit;
	private float		m_monitorVertMoveTimer;

	/// <summary>
	/// Looked up once by the scene object name FireSystem and passed to the nearest-fire search.
	/// </summary>
	private FireWaterSystem		m_fireWaterSystem;

	public override void Awake()
	{
		base.Awake();
		
		// Every path below must exist in the model, since Transform.Find returns null for a
		// missing child and the .gameObject access then throws.
		tireVorne1Links=		transform.Find("wheel_front1_left/tire_front1_left").gameObject;
		tireVorne1Rechts=		transform.Find("wheel_front1_right/tire_front1_right").gameObject;
		tireVorne2Links=		transform.Find("wheel_front2_left/tire_front2_left").gameObject;
		tireVorne2Rechts=		transform.Find("wheel_front2_right/tire_front2_right").gameObject;
		tireHinten1Links=		transform.Find("wheel_back1_left/tire_back1_left").gameObject;
		tireHinten1Rechts=		transform.Find("wheel_back1_right/tire_back1_right").gameObject;
		tireHinten2Links=		transform.Find("wheel_back2_left/tire_back2_left").gameObject;
		tireHinten2Rechts=		transform.Find("wheel_back2_right/tire_back2_right").gameObject;
		
		wheelVorne1Links=		transform.Find("wheel_front1_left").gameObject;
		wheelVorne1Rechts=		transform.Find("wheel_front1_right").gameObject;
		wheelVorne2Links=		transform.Find("wheel_front2_left").gameObject;
		wheelVorne2Rechts=		transform.Find("wheel_front2_right").gameObject;
		wheelHinten1Links=		transform.Find("wheel_back1_left").gameObject;
		wheelHinten1Rechts=		transform.Find("wheel_back1_right").gameObject;
		wheelHinten2Links=		transform.Find("wheel_back2_left").gameObject;
		wheelHinten2Rechts=		transform.Find("wheel_back2_right").gameObject;

		monitorAchse1 = transform.Find("body_main/monitorAchse1").gameObject;
		monitorAchse2 = transform.Find("body_main/monitorAchse1/monitorAchse2").gameObject;
		partSystemMonitor = monitorAchse2.transform.Find("frontwerfer/aiParticles").gameObject.GetComponent<ParticleSystem>();
	
		sfxMotorStart = DynamicSoundEffects.transform.Find("sfx_motorPantherStart").gameObject;
		sfxMotorRun = DynamicSoundEffects.transform.Find("sfx_motorPantherRun").gameObject;
		sfxMotorStop = DynamicSoundEffects.transform.Find("sfx_motorPantherStop").gameObject;
		soundPosMotor = transform.Find("soundPosMotor").gameObject;
		
		// cockpit of the panther
		cockpit =		transform.Find("body_main/cockpit").gameObject;
		cockpit.SetActiveRecursively(false);
		
		bodenduesen =	transform.Find("body_main/bodenduesen").gameObject;
		kastenLinks = 	transform.Find("body_main/kasten_links").gameObject;
		kastenRechts = transform.Find("body_main/kasten_rechts").gameObject;

		
		m_fireWaterSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
		
		// for the sound of the water pump
		soundmode_pumpenmotor = -1;
		sound_counter_pumpenmotor = 0.0f;
		soundPosPumpe = transform.Find("soundPosPumpe").gameObject;

		//Werfer
		monitorWerferActive = false;
		// Home pose: monitor turned to -90 degrees horizontally and level; mode 3 returns to
		// exactly these values and reset restores them.
		m_monitorMode = 0;
		m_monitorHorzAngle = -90.0f;
		m_monitorVertAngle = 0.0f;
		// Written here so the model shows the home pose before the first Update.
		monitorAchse1.transform.localEulerAngles = new Vector3(0.0f, m_monitorHorzAngle, 0.0f);
		monitorAchse2.transform.localEulerAngles = new Vector3(m_monitorVertAngle, 0.0f, 0.0f);

		dachwerfer_horizontal_axis	= transform.Find("body_main/dachwerfer_horizontal_axis").gameObject;
		dachwerfer_vertical_axis	= transform.Find("body_main/dachwerfer_horizontal_axis/dachwerfer").gameObject;
		dachwerfer_rot_horizonal	= 0;
		dachwerfer_rot_vertical		= 0;
		dachwerfer_mode				= 0;	
		dachwerfer_active			= false;
		partSystemWerfer			= dachwerfer_vertical_axis.transform.Find("aiParticles").gameObject.GetComponent<ParticleSystem>();
	}

	public override void initAICar()
	{
		base.initAICar();
		// The cockpit is hidden again after base.initAICar, so it stays off whatever state base
		// initialisation leaves it in.
		cockpit.SetActiveRecursively(false);	
	}
	
	public override void reset()
	{
		base.reset();
	
		// A reset in the middle of spraying leaves no orphaned sound instance behind.
		if (this.monitorSound != null)
		{
			UnityEngine.Object.Destroy(this.monitorSound);
			this.monitorSound = null;
		}
	
		// turn off Werfer
		monitorWerferActive = false;
		dachwerfer_active = false;
		// Update sets both emitters again each frame from dachwerfer_active and
		// monitorWerferActive, which is why those flags are cleared just above.
		this.partSystemWerfer.enableEmission = false;
		this.partSystemMonitor.enableEmission = false;
		// Sweep sub-states are not reset here; entering mode 2 sets them back to 0.
		m_monitorMode = 0;
		m_monitorHorzAngle = -90.0f;
		m_monitorVertAngle = 0.0f;
		monitorAchse1.transform.localEulerAngles = new Vector3(0.0f, m_monitorHorzAngle, 0.0f);
		monitorAchse2.transform.localEulerAngles = new Vector3(m_monitorVertAngle, 0.0f, 0.0f);
	}
	
	public override void Update()
	{
		base.Update();
	
		// Modes 0 to 2 only advance while this holds; otherwise the monitor keeps its pose and
		// emission state.
		if(aiDriver.TargetReached() && GameGlobals.werferfahrzeugeUseWerfer)
		{
			// check if we've got to move The turret
			if (m_monitorMode == 0 && GameGlobals.fireActive)
			{
				// Fire must be active to start the swing-out, but once started the sequence does
				// not check it again.
				m_monitorMode = 1;
			}
			if (m_monitorMode == 1)
			{
				// The swing-out runs at 20 degrees per second, so going from -90 to 0 takes 4.5
				// seconds.
				m_monitorHorzAngle += Time.deltaTime * 20.0f;
				if (m_monitorHorzAngle >= 0.0f)
				{
					m_monitorHorzAngle = 0.0f;
					// The sound is parented to the nozzle's particle object at local zero so it
					// follows the monitor.
					monitorSound = (GameObject)GameObject.Instantiate(sfxMonitor);
					monitorSound.transform.parent = partSystemMonitor.gameObject.transform;
					monitorSound.transform.localPosition = Vector3.zero;
					monitorSound.active = true;
					m_monitorMode = 2;
					m_monitorTargetPos = Vector3.zero;
					// A timer of 0 makes the mode 2 block, which runs later in this same frame,
					// pick a target at once.
					m_monitorTargetTimer = 0.0f;
					m_monitorHorzMoveMode = 0;
					m_monitorVertMoveMode = 0;
					
					monitorWerferActive = true;
				}
			}
			if (m_monitorMode == 2)
			{
				// Every now and then calc the Alpha and Beta angles from the target
				m_monitorTargetTimer -= Time.deltaTime;
				if (m_monitorTargetTimer <= 0.0f)
				{
					// repeat after 3 secs
					m_monitorTargetTimer = 3.0f;
					// calculate target position
					if (AIUtility.FindNearestFire(m_fireWaterSystem, gameObject, out m_monitorTargetPos) == false)
					{
						// With no fire found, the monitor goes silent, stops spraying and hands
						// over to mode 3; the switches below still run once this frame with the
						// old targets.
						if (this.monitorSound != null)
						{
							UnityEngine.Object.Destroy(this.monitorSound);
							this.monitorSound = null;
						}			
						m_monitorMode = 3;
						
						monitorWerferActive = false;
					}
					else
					{
						// In vehicle-local space, z is the distance ahead and x is the offset to
						// the side.
						Vector3 targetPos = transform.InverseTransformPoint(m_monitorTargetPos);
						// Only forward distance counts, clamped to 0..100, so a fire behind the
						// vehicle gives 0.
						m_monitorTargetDist = Mathf.Clamp(targetPos.z, 0.0f, 100.0f);
						// Bearing from straight ahead, clamped to ±45 degrees; for example x=10,
						// z=10 gives 45, and x=-5, z=50 gives about -5.7.
						m_monitorHorzTargetAngle = Mathf.Clamp(Mathf.Atan2(targetPos.x, targetPos.z) * Mathf.Rad2Deg,-45.0f, 45.0f);
						// Tilt eases from 5 at distance 0 to -45 at 100 along a 2.2 power curve.
						// For example, 50 gives 0.5^2.2 ≈ 0.218 and 5 - 50*0.218 ≈ -5.9, so near
						// fires change the tilt little.
						m_monitorVertTargetAngle = Mathf.Lerp(5.0f, -45.0f, Mathf.Pow(m_monitorTargetDist / 100.0f, 2.2f));			
					}
				}
				
				// Move the monitor platform and tilt the monitor
				switch (m_monitorHorzMoveMode)
				{
				case 0:	// move horizontally to target
					bool horzOk = false;
					// Mode 1 always leaves the angle at 0, so the sign of the target decides the
					// direction of this first approach.
					if (m_monitorHorzTargetAngle < 0.0f)
					{
						m_monitorHorzAngle -= 12.0f * Time.deltaTime;
						if (m_monitorHorzAngle <= m_monitorHorzTargetAngle)
						{
							m_monitorHorzAngle = m_monitorHorzTargetAngle;
							horzOk = true;
						}
					}
					else
					{
						m_monitorHorzAngle += 12.0f * Time.deltaTime;
						if (m_monitorHorzAngle >= m_monitorHorzTargetAngle)
						{
							m_monitorHorzAngle = m_monitorHorzTargetAngle;
							horzOk = true;
						}
					}
					if (horzOk)
					{
						// The monitor dwells 5 to 10 seconds at the target, then sweeps toward the
						// upper side (mode 4) or the lower side (mode 8).
						m_monitorHorzMoveTimer = UnityEngine.Random.Range(5.0f, 10.0f);
						if (UnityEngine.Random.value < 0.5f)
						{
							m_monitorHorzMoveMode = 4;	// move to another angle
						}
						else
						{
							m_monitorHorzMoveMode = 8;	// move to another angle
						}
					}				
					break;

				case 1:	// move to move limit
					m_monitorHorzAngle -= 12.0f * Time.deltaTime;
					if (m_monitorHorzAngle <= m_monitorHorzMoveLimit)
					{
						m_monitorHorzAngle = m_monitorHorzMoveLimit;
						m_monitorHorzMoveTimer = UnityEngine.Random.Range(3.0f, 6.0f);
						m_monitorHorzMoveMode = 2;	// wait for a while
					}				
					break;

				case 2:	// wait a while before moving to target
					m_monitorHorzMoveTimer -= Time.deltaTime;
					if (m_monitorHorzMoveTimer <= 0.0f)
					{
						m_monitorHorzMoveMode = 3;	// move to target
					}	
					break;

				case 3:	// move horizontally to target
					m_monitorHorzAngle += 12.0f * Time.deltaTime;
					// This compares with the current target, which the 3-second refresh may have
					// moved since the limit was chosen. The angle is therefore set to the target
					// as soon as it is at or past it; case 7 works the same way.
					if (m_monitorHorzAngle >= m_monitorHorzTargetAngle)
					{
						m_monitorHorzAngle = m_monitorHorzTargetAngle;
						m_monitorHorzMoveTimer = UnityEngine.Random.Range(5.0f, 10.0f);
						m_monitorHorzMoveMode = 4;	// move to another angle
					}					
					break;

				case 4:	// wait a while before moving to another angle
					m_monitorHorzMoveTimer -= Time.deltaTime;
					if (m_monitorHorzMoveTimer <= 0.0f)
					{
						// Upper limit is 10 to 20 degrees past the target, clamped to ±45. For
						// example, target 10 and a roll of 15 give 25, reached in 1.25 seconds at
						// 12 degrees per second; with a target of 45 the limit is also 45 and mode
						// 5 ends in one frame.
						m_monitorHorzMoveLimit = Mathf.Clamp(m_monitorHorzTargetAngle + UnityEngine.Random.Range(10.0f, 20.0f), -45.0f, 45.0f);
						m_monitorHorzMoveMode = 5;	// move to new angle
					}	
					break;

				case 5:	// move to move limit
					m_monitorHorzAngle += 12.0f * Time.deltaTime;
					if (m_monitorHorzAngle >= m_monitorHorzMoveLimit)
					{
						m_monitorHorzAngle = m_monitorHorzMoveLimit;
						m_monitorHorzMoveTimer = UnityEngine.Random.Range(3.0f, 6.0f);
						m_monitorHorzMoveMode = 6;	// wait for a while
					}						
					break;

				case 6:	// wait a while before moving to target
					m_monitorHorzMoveTimer -= Time.deltaTime;
					if (m_monitorHorzMoveTimer <= 0.0f)
					{
						m_monitorHorzMoveMode = 7;	// move to target
					}	
					break;

				case 7:	// move horizontally to target
					m_monitorHorzAngle -= 12.0f * Time.deltaTime;
					if (m_monitorHorzAngle <= m_monitorHorzTargetAngle)
					{
						m_monitorHorzAngle = m_monitorHorzTargetAngle;
						m_monitorHorzMoveTimer = UnityEngine.Random.Range(5.0f, 10.0f);
						m_monitorHorzMoveMode = 8;	// move to another angle
					}					
					break;

				case 8:	// wait a while before moving to another angle
					m_monitorHorzMoveTimer -= Time.deltaTime;
					if (m_monitorHorzMoveTimer <= 0.0f)
					{
						// Lower limit is 10 to 20 degrees below the target, with the same clamp.
						m_monitorHorzMoveLimit = Mathf.Clamp(m_monitorHorzTargetAngle - UnityEngine.Random.Range(10.0f, 20.0f), -45.0f, 45.0f);
						m_monitorHorzMoveMode = 1;	// move to new angle
					}	
					break;
				}
				
				// ---- Vertical
				switch (m_monitorVertMoveMode)
				{
				// Same sweep cycle as the horizontal one, with a narrower band: 1 to 5 degrees
				// above the target and 5 to 10 below.
				case 0:	// move vertically to target
					bool vertOk = false;
					if (m_monitorVertTargetAngle < 0.0f)
					{
						m_monitorVertAngle -= 12.0f * Time.deltaTime;
						if (m_monitorVertAngle <= m_monitorVertTargetAngle)
						{
							m_monitorVertAngle = m_monitorVertTargetAngle;
							vertOk = true;
						}
					}
					else
					{
						m_monitorVertAngle += 12.0f * Time.deltaTime;
						if (m_monitorVertAngle >= m_monitorVertTargetAngle)
						{
							m_monitorVertAngle = m_monitorVertTargetAngle;
							vertOk = true;
						}
					}
					if (vertOk)
					{
						m_monitorVertMoveTimer = UnityEngine.Random.Range(5.0f, 10.0f);
						if (UnityEngine.Random.value < 0.5f)
						{
							m_monitorVertMoveMode = 4;	// move to another angle
						}
						else
						{
							m_monitorVertMoveMode = 8;	// move to another angle
						}
					}						
					break;
				case 1:	// move to move limit
					m_monitorVertAngle -= 12.0f * Time.deltaTime;
					if (m_monitorVertAngle <= m_monitorVertMoveLimit)
					{
						m_monitorVertAngle = m_monitorVertMoveLimit;
						m_monitorVertMoveTimer = UnityEngine.Random.Range(3.0f, 6.0f);
						m_monitorVertMoveMode = 2;	// wait for a while
					}				
					break;

				case 2:	// wait a while before moving to target
					m_monitorVertMoveTimer -= Time.deltaTime;
					if (m_monitorVertMoveTimer <= 0.0f)
					{
						m_monitorVertMoveMode = 3;	// move to target
					}	
					break;

				case 3:	// move vertically to target
					m_monitorVertAngle += 12.0f * Time.deltaTime;
					if (m_monitorVertAngle >= m_monitorVertTargetAngle)
					{
						m_monitorVertAngle = m_monitorVertTargetAngle;
						m_monitorVertMoveTimer = UnityEngine.Random.Range(5.0f, 10.0f);
						m_monitorVertMoveMode = 4;	// move to another angle
					}					
					break;

				case 4:	// wait a while before moving to another angle
					m_monitorVertMoveTimer -= Time.deltaTime;
					if (m_monitorVertMoveTimer <= 0.0f)
					{
						m_monitorVertMoveLimit = Mathf.Clamp(m_monitorVertTargetAngle + UnityEngine.Random.Range(1.0f, 5.0f), -45.0f, 45.0f);
						m_monitorVertMoveMode = 5;	// move to new angle
					}	
					break;

				case 5:	// move to move limit
					m_monitorVertAngle += 12.0f * Time.deltaTime;
					if (m_monitorVertAngle >= m_monitorVertMoveLimit)
					{
						m_monitorVertAngle = m_monitorVertMoveLimit;
						m_monitorVertMoveTimer = UnityEngine.Random.Range(3.0f, 6.0f);
						m_monitorVertMoveMode = 6;	// wait for a while
					}						
					break;

				case 6:	// wait a while before moving to target
					m_monitorVertMoveTimer -= Time.deltaTime;
					if (m_monitorVertMoveTimer <= 0.0f)
					{
						m_monitorVertMoveMode = 7;	// move to target
					}	
					break;

				case 7:	// move vertically to target
					m_monitorVertAngle -= 12.0f * Time.deltaTime;
					if (m_monitorVertAngle <= m_monitorVertTargetAngle)
					{
						m_monitorVertAngle = m_monitorVertTargetAngle;
						m_monitorVertMoveTimer = UnityEngine.Random.Range(5.0f, 10.0f);
						m_monitorVertMoveMode = 8;	// move to another angle
					}					
					break;

				case 8:	// wait a while before moving to another angle
					m_monitorVertMoveTimer -= Time.deltaTime;
					if (m_monitorVertMoveTimer <= 0.0f)
					{
						m_monitorVertMoveLimit = Mathf.Clamp(m_monitorVertTargetAngle - UnityEngine.Random.Range(5.0f, 10.0f), -45.0f, 45.0f);
						m_monitorVertMoveMode = 1;	// move to new angle
					}	
					break;
				}
			}
		}
		
		// The return home runs whether or not the driver and global switch conditions hold.
		if (m_monitorMode == 3)
		{
			// move the monitor back to home position
			m_monitorHorzAngle -= Time.deltaTime * 20.0f;
			if (m_monitorHorzAngle <= -90.0f)
			{
				m_monitorHorzAngle = -90.0f;
			}
			// The vertical angle moves toward 0 from either side at 20 degrees per second.
			if (m_monitorVertAngle > 0.0f)
			{
				m_monitorVertAngle -= Time.deltaTime * 20.0f;
				if (m_monitorVertAngle <= 0.0f)
				{
					m_monitorVertAngle = 0.0f;
				}
			}
			else if (m_monitorVertAngle < 0.0f)
			{
				m_monitorVertAngle += Time.deltaTime * 20.0f;
				if (m_monitorVertAngle >= 0.0f)
				{
					m_monitorVertAngle = 0.0f;
				}			
			}
			// The exact comparison holds because both angles are clamped to exactly these values
			// above.
			if (m_monitorVertAngle == 0.0f && m_monitorHorzAngle == -90.0f)
			{
				m_monitorMode = 0;
			}
		}
		// Transforms are rewritten from the stored angles every frame, so the angle fields are the
		// only source of the monitor pose.
		monitorAchse1.transform.localEulerAngles = new Vector3(0.0f, m_monitorHorzAngle, 0.0f);
		monitorAchse2.transform.localEulerAngles = new Vector3(m_monitorVertAngle, 0.0f, 0.0f);
	
		// particle system update
		partSystemWerfer.enableEmission = dachwerfer_active;
		partSystemMonitor.enableEmission = monitorWerferActive;
		
		// These three parts are hidden on every frame, overriding anything that activates them in
		// between.
		bodenduesen.active = false;
		kastenLinks.active = false;
		kastenRechts.active = false;

		// Panther Wheels
		// Back
		tireHinten1Links.transform.localEulerAngles = tireHinten2Links.transform.localEulerAngles;
		wheelHinten1Links.transform.localPosition = new Vector3(wheelHinten1Links.transform.localPosition.x,
			wheelHinten2Links.transform.localPosition.y,
			wheelHinten1Links.transform.localPosition.z);
					
		tireHinten1Rechts.transform.localEulerAngles = tireHinten2Rechts.transform.localEulerAngles;
		wheelHinten1Rechts.transform.localPosition = new Vector3(wheelHinten1Rechts.transform.localPosition.x,
			wheelHinten2Rechts.transform.localPosition.y,
			wheelHinten1Rechts.transform.localPosition.z);
				
		// Front
		tireVorne2Links.transform.localEulerAngles = tireVorne1Links.transform.localEulerAngles;
		wheelVorne2Links.transform.localPosition = new Vector3(wheelVorne2Links.transform.localPosition.x,
			wheelVorne1Links.transform.localPosition.y,
			wheelVorne2Links.transform.localPosition.z);
					
		tireVorne2Rechts.transform.localEulerAngles = tireVorne1Rechts.transform.localEulerAngles;
		wheelVorne2Rechts.transform.localPosition = new Vector3(wheelVorne2Rechts.transform.localPosition.x,
			wheelVorne1Rechts.transform.localPosition.y,
			wheelVorne2Rechts.transform.localPosition.z);
				
		// Only the front pair also copies the wheel rotation, so both front axles share the first
		// axle's wheel angle.
		wheelVorne2Links.transform.localEulerAngles = wheelVorne1Links.transform.localEulerAngles;
		wheelVorne2Rechts.transform.localEulerAngles = wheelVorne1Rechts.transform.localEulerAngles;				
	}
}
