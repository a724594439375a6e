/*
 * Drives a multi-axle vehicle whose roof-mounted monitor automatically aims water at the nearest
 * fire once its AI driver has reached its target, then swings back to a rest pose when no fire is
 * found. Awake caches child objects by hierarchy path and sets the monitor to its rest angles;
 * reset() restores the same pose and stops emission and sound. Each Update first runs the base
 * controller, then advances the monitor state machine (m_monitorMode 0 to 3), which stores yaw and
 * pitch in fields and writes them to monitorAchse1 and monitorAchse2. It then mirrors the emission
 * flags onto the particle systems and copies rotation and height between paired wheels, so one
 * wheel of each pair follows its partner.
 */
using UnityEngine;

public class VehicleAIControllerPanther : VehicleAIController
{
	// ---------------------------------------------------------------------
	private bool monitorWerferActive=false;
	private bool dachWerferGrossActive=false;
	
	// ---------------------------------------------------------------------
	private GameObject wheelVorne1Links;
	private GameObject wheelVorne1Rechts;
	private GameObject wheelVorne2Links;
	private GameObject wheelVorne2Rechts;
	private GameObject wheelHinten1Links;
	private GameObject wheelHinten1Rechts;
	private GameObject wheelHinten2Links;
	private GameObject wheelHinten2Rechts;
	
	private GameObject tireVorne1Links;
	private GameObject tireVorne1Rechts;
	private GameObject tireVorne2Links;
	private GameObject tireVorne2Rechts;
	private GameObject tireHinten1Links;
	private GameObject tireHinten1Rechts;
	private GameObject tireHinten2Links;
	private GameObject tireHinten2Rechts;
	
	private GameObject bodenduesen;
	private GameObject kastenLinks;
	private GameObject kastenRechts;
	private GameObject dachwerferArm1;
	private GameObject dachwerferArm2;
	private GameObject werferGrossPart1;
	private GameObject werferGrossPart2;
	private GameObject monitorAchse1;
	private GameObject monitorAchse2;
	private GameObject cockpit;
		
	/// <summary>
	/// Public, but Awake overwrites both with the aiParticles components found under the monitor
	/// and the large roof unit.
	/// </summary>
	public ParticleSystem partSystemMonitor;
	public ParticleSystem partSystemWerferGross;
	
	public GameObject monitorSound;  
	public GameObject werferGrossSound;
	
	// ---------------------------------------------------------------------
	private int m_monitorMode;
	/// <summary>
	/// Degrees: the horizontal angle becomes monitorAchse1's local Y rotation, the vertical angle
	/// monitorAchse2's local X rotation.
	/// </summary>
	private float m_monitorHorzAngle;
	private float m_monitorVertAngle;
	private Vector3 m_monitorTargetPos;
	private float m_monitorTargetDist;
	/// <summary>
	/// Recomputed every 3 seconds while aiming; the horizontal value is clamped to -45..45, the
	/// vertical one lies between 5 and -45.
	/// </summary>
	private float m_monitorHorzTargetAngle;
	private float m_monitorVertTargetAngle;
	private float m_monitorTargetTimer;
	/// <summary>
	/// Sweep states 0 to 8 for each axis; the limit is the temporary turning point of a sweep and
	/// the timer counts down holds.
	/// </summary>
	private int m_monitorHorzMoveMode;
	private float m_monitorHorzMoveLimit;
	private float m_monitorHorzMoveTimer;
	private int m_monitorVertMoveMode;
	private float m_monitorVertMoveLimit;
	private float m_monitorVertMoveTimer;

	private FireWaterSystem m_fireWaterSystem;

	// ---------------------------------------------------------------------
	
	public override void Awake ()
	{
		// Base setup runs before the lookups below.
		base.Awake();

		// 8x Reifen am Fahrzeug (zwecks Achsenneigungsberechnungn)
		tireVorne1Links		= transform.Find("wheel_front1_left/tire_front1_left").gameObject;
		tireVorne1Rechts	= transform.Find("wheel_front1_right/tire_front1_right").gameObject;
		tireVorne2Links		= transform.Find("wheel_front2_left/tire_front2_left").gameObject;
		tireVorne2Rechts	= transform.Find("wheel_front2_right/tire_front2_right").gameObject;
		tireHinten1Links	= transform.Find("wheel_back1_left/tire_back1_left").gameObject;
		tireHinten1Rechts	= transform.Find("wheel_back1_right/tire_back1_right").gameObject;
		tireHinten2Links	= transform.Find("wheel_back2_left/tire_back2_left").gameObject;
		tireHinten2Rechts	= transform.Find("wheel_back2_right/tire_back2_right").gameObject;		

		wheelVorne1Links	= transform.Find("wheel_front1_left").gameObject;
		wheelVorne1Rechts	= transform.Find("wheel_front1_right").gameObject;
		wheelVorne2Links	= transform.Find("wheel_front2_left").gameObject;
		wheelVorne2Rechts	= transform.Find("wheel_front2_right").gameObject;
		wheelHinten1Links	= transform.Find("wheel_back1_left").gameObject;
		wheelHinten1Rechts	= transform.Find("wheel_back1_right").gameObject;
		wheelHinten2Links	= transform.Find("wheel_back2_left").gameObject;
		wheelHinten2Rechts	= transform.Find("wheel_back2_right").gameObject;
		
		dachwerferArm1		= transform.Find("body_main/dachwerfer_arm1").gameObject;
		dachwerferArm2		= transform.Find("body_main/dachwerfer_arm1/dachwerfer_arm2").gameObject;
		werferGrossPart1	= transform.Find("body_main/dachwerfer_arm1/dachwerfer_arm2/dachwerfer_gross_part1").gameObject;
		werferGrossPart2	= transform.Find("body_main/dachwerfer_arm1/dachwerfer_arm2/dachwerfer_gross_part1/dachwerfer_gross_part2").gameObject;
		
		monitorAchse1		= transform.Find("body_main/monitorAchse1").gameObject;
		monitorAchse2		= transform.Find("body_main/monitorAchse1/monitorAchse2").gameObject;
		// Relies on monitorAchse2 and werferGrossPart2 being found above, so these lookups must
		// stay after them.
		partSystemMonitor	= monitorAchse2.transform.Find("frontwerfer/aiParticles").gameObject.GetComponent<ParticleSystem>();
		partSystemWerferGross	= werferGrossPart2.transform.Find("aiParticles").gameObject.GetComponent<ParticleSystem>();
		
		sfxMotorStart		= DynamicSoundEffects.transform.Find("sfx_motorPantherStart").gameObject;
		sfxMotorRun			= DynamicSoundEffects.transform.Find("sfx_motorPantherRun").gameObject;
		sfxMotorStop		= DynamicSoundEffects.transform.Find("sfx_motorPantherStop").gameObject;
		soundPosMotor		= transform.Find("soundPosMotor").gameObject;
		
		cockpit				= transform.Find("body_main/cockpit").gameObject;
		// Hidden here, and again in initAICar.
		cockpit.SetActiveRecursively(false);
		
		bodenduesen			= transform.Find("body_main/bodenduesen").gameObject;
		kastenLinks			= transform.Find("body_main/kasten_links").gameObject;
		kastenRechts		= transform.Find("body_main/kasten_rechts").gameObject;

		// Feuerloeschsystem 
		m_fireWaterSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();

		// Pumpe
		soundmode_pumpenmotor = -1;
		sound_counter_pumpenmotor = 0;
		soundPosPumpe = transform.Find("soundPosPumpe").gameObject;
		
		// Monitor
		monitorWerferActive = false;
		
		// Monitor-Bewegung
		m_monitorMode = 0;
		// Rest pose: yaw -90, pitch 0, written to the transforms at once so the first frame
		// already shows it.
		m_monitorHorzAngle = -90.0f;
		m_monitorVertAngle = 0.0f;
		monitorAchse1.transform.localEulerAngles = new Vector3(0, m_monitorHorzAngle, 0);
		monitorAchse2.transform.localEulerAngles = new Vector3(m_monitorVertAngle, 0, 0);
		
	}
	
	// ---------------------------------------------------------------------
	
	// vor dem Spiel aufgerufen
	public override void initAICar()
	{
		base.initAICar();
		// Hides the cockpit again after base.initAICar, so it stays hidden whatever the base call
		// does.
		cockpit.SetActiveRecursively(false);
	}
	
	// ---------------------------------------------------------------------------
	
	public override void reset()
	{
		base.reset();
		
		// Destroys a monitor sound left from an aim that had not finished, so a new one is not
		// stacked on it next time.
		if(monitorSound != null){
			Destroy(monitorSound);
			monitorSound = null;
		}
		
		monitorWerferActive = false;
		dachWerferGrossActive = false;
		// Emission is also reassigned from these flags in every Update; setting it here stops the
		// jets at once.
		partSystemWerferGross.enableEmission = false;
		partSystemMonitor.enableEmission = false;
			
		// Monitor-Bewegung
		m_monitorMode = 0;
		// Same rest pose as in Awake.
		m_monitorHorzAngle = -90.0f;
		m_monitorVertAngle = 0.0f;
		monitorAchse1.transform.localEulerAngles = new Vector3(0, m_monitorHorzAngle, 0);
		monitorAchse2.transform.localEulerAngles = new Vector3(m_monitorVertAngle, 0, 0);
	}
		
	/* ------------------------------------------------------------------ */
		
	public override void Update ()
	{
		base.Update();
		
		/* Monitor-Steuerung */
		if(aiDriver.TargetReached() && GameGlobals.werferfahrzeugeUseWerfer == true)
		{
			if(m_monitorMode == 0 && GameGlobals.fireActive == true){
				m_monitorMode = 1;
			}
			
			if(m_monitorMode == 1){
				// Hebeschwenk
				m_monitorHorzAngle += Time.deltaTime * 20.0f;
				if(m_monitorHorzAngle >= 0.0f){
					m_monitorHorzAngle = 0.0f;
					
					// start sound
					monitorSound = (GameObject)Instantiate(sfxMonitor);
					monitorSound.transform.parent = partSystemMonitor.gameObject.transform;
					monitorSound.transform.localPosition = Vector3.zero;
					monitorSound.active = true;
					
					// next mode
					m_monitorMode = 2;
					// Timer 0 makes the first aim happen in this same frame's stage 2 block, and
					// both axes restart in state 0 so they first move onto the fire.
					m_monitorTargetPos = Vector3.zero;
					m_monitorTargetTimer = 0;
					m_monitorHorzMoveMode = 0;
					m_monitorVertMoveMode = 0;
					
					// werfer an
					monitorWerferActive = true;
				}
			}
			
			if(m_monitorMode == 2){

				// Anpeilen des Brandes  
				if((m_monitorTargetTimer -= Time.deltaTime) <= 0){
					m_monitorTargetTimer = 3.0f;

					// No fire found: the sound is removed, the jet is turned off and stage 3
					// swings the monitor back.
					if(!AIUtility.FindNearestFire(m_fireWaterSystem, gameObject, out m_monitorTargetPos)){
						
						// blubb, Brand ist aus
						// Monitor verschwenken und Sound ausmachen
						
						if(monitorSound != null){
							Destroy(monitorSound);
							monitorSound = null;
						}
						
						m_monitorMode = 3;
						monitorWerferActive = false;
						
					}else{

						// Brandziel gefunden
						// Berechnung der Schwenkwinkel

						Vector3 l = transform.InverseTransformPoint(m_monitorTargetPos);
						// Only forward distance counts; a target behind the vehicle gives 0,
						// capped at 100.
						m_monitorTargetDist = Mathf.Clamp(l.z, 0.0f, 100.0f);
						// Example: local (10, 0, 10) gives atan2 45 degrees, kept at the 45 limit;
						// a target behind gives over 90 degrees and is clamped to 45 or -45.
						m_monitorHorzTargetAngle = Mathf.Clamp(Mathf.Atan2(l.x, l.z) * Mathf.Rad2Deg, -45.0f, 45.0f);
						// Pitch falls with distance on a 2.2 power curve: 0 gives 5, 50 gives
						// about 5 - 50 x 0.218 = -5.9, and 100 gives -45.
						m_monitorVertTargetAngle = Mathf.Lerp(5.0f, -45.0f, Mathf.Pow(m_monitorTargetDist / 100.0f, 2.2f)); 

					}			
				}
				
				// something is burning great

				bool reachedTarget;
							
				// State 0 turns toward the target, then randomly starts the cycle at 4 or 8. The
				// cycle is 4 hold, 5 up to target plus 10..20, 6 hold, 7 back, 8 hold, 1 down to
				// target minus 10..20, 2 hold, 3 back, 4 again, all at 12 degrees per second.
				switch(m_monitorHorzMoveMode){
				case 0:
					reachedTarget = false;
					
					if(m_monitorHorzTargetAngle < 0){
						m_monitorHorzAngle -= 12 * Time.deltaTime;
						if(m_monitorHorzAngle <= m_monitorHorzTargetAngle){
							m_monitorHorzAngle = m_monitorHorzTargetAngle;
							reachedTarget = true;
						}
					}else{
						m_monitorHorzAngle += 12 * Time.deltaTime;
						if(m_monitorHorzAngle >= m_monitorHorzTargetAngle){
							m_monitorHorzAngle = m_monitorHorzTargetAngle;
							reachedTarget = true;
						}
					}
					
					// Random.value below 0.5 picks the upward sweep first, otherwise the downward
					// one.
					if(reachedTarget){
						m_monitorHorzMoveTimer = Random.Range(5.0f, 10.0f);
						if(Random.value < 0.5f){
							m_monitorHorzMoveMode = 4;
						}else{
							m_monitorHorzMoveMode = 8;
						}
					}
					break;
					
				case 1:
					m_monitorHorzAngle -= 12 * Time.deltaTime;
					if(m_monitorHorzAngle <= m_monitorHorzMoveLimit){
						m_monitorHorzAngle = m_monitorHorzMoveLimit;
						m_monitorHorzMoveTimer = Random.Range(3.0f, 6.0f);
						m_monitorHorzMoveMode = 2;
					}
					break;
					
				case 2:
					if((m_monitorHorzMoveTimer -= Time.deltaTime) <= 0){
						m_monitorHorzMoveMode = 3;
					}
					break;
					
				case 3:
					m_monitorHorzAngle += 12 * Time.deltaTime;
					// Moves only upward; if the target was recomputed below the current angle, the
					// first step already passes the test and the angle jumps to the target.
					if(m_monitorHorzAngle >= m_monitorHorzTargetAngle){
						m_monitorHorzAngle = m_monitorHorzTargetAngle;
						m_monitorHorzMoveTimer = Random.Range(5.0f, 10.0f);
						m_monitorHorzMoveMode = 4;
					}
					break;
					
				case 4:
					if((m_monitorHorzMoveTimer -= Time.deltaTime) <= 0){
						// Example: target 40 plus 15 gives 55, clamped to 45, so the sweep never
						// leaves the -45..45 range.
						m_monitorHorzMoveLimit = Mathf.Clamp(m_monitorHorzTargetAngle + Random.Range(10.0f, 20.0f), -45.0f, 45.0f);
						m_monitorHorzMoveMode = 5;
					}
					break;
					
				case 5:
					m_monitorHorzAngle += 12 * Time.deltaTime;
					if(m_monitorHorzAngle >= m_monitorHorzMoveLimit){
						m_monitorHorzAngle = m_monitorHorzMoveLimit;
						m_monitorHorzMoveTimer = Random.Range(3.0f, 6.0f);
						m_monitorHorzMoveMode = 6;
					}
					break;
					
				case 6:
					if((m_monitorHorzMoveTimer -= Time.deltaTime) <= 0){
						m_monitorHorzMoveMode = 7;
					}
					break;
					
				case 7:
					m_monitorHorzAngle -= 12 * Time.deltaTime;
					if(m_monitorHorzAngle <= m_monitorHorzTargetAngle){
						m_monitorHorzAngle = m_monitorHorzTargetAngle;
						m_monitorHorzMoveTimer = Random.Range(5.0f, 10.0f);
						m_monitorHorzMoveMode = 8;
					}
					break;
					
				case 8:
					if((m_monitorHorzMoveTimer -= Time.deltaTime) <= 0){
						m_monitorHorzMoveLimit = Mathf.Clamp(m_monitorHorzTargetAngle - Random.Range(10.0f, 20.0f), -45.0f, 45.0f);
						m_monitorHorzMoveMode = 1;
					}
					break;
				}
				
				
				// Vertikale Schwenkung
				
				switch(m_monitorVertMoveMode){
				case 0:
					reachedTarget = false;
					
					if(m_monitorVertTargetAngle < 0){
						m_monitorVertAngle -= 12 * Time.deltaTime;
						if(m_monitorVertAngle <= m_monitorVertTargetAngle){
							m_monitorVertAngle = m_monitorVertTargetAngle;
							reachedTarget = true;
						}
					}else{
						m_monitorVertAngle += 12 * Time.deltaTime;
						if(m_monitorVertAngle >= m_monitorVertTargetAngle){
							m_monitorVertAngle = m_monitorVertTargetAngle;
							reachedTarget = true;
						}
					}
					
					if(reachedTarget){
						m_monitorVertMoveTimer = Random.Range(5.0f, 10.0f);
						if(Random.value < 0.5f){
							m_monitorVertMoveMode = 4;
						}else{
							m_monitorVertMoveMode = 8;
						}	
					}
					
					break;
					
				case 1:
					m_monitorVertAngle -= 12 * Time.deltaTime;
					if(m_monitorVertAngle <= m_monitorVertMoveLimit){
						m_monitorVertAngle = m_monitorVertMoveLimit;
						m_monitorVertMoveTimer = Random.Range(3.0f, 6.0f);
						m_monitorVertMoveMode = 2;
					}
					break;
					
				case 2:
					if((m_monitorVertMoveTimer -= Time.deltaTime) <= 0){
						m_monitorVertMoveMode = 3;
					}
					break;
					
				case 3:
					m_monitorVertAngle += 12 * Time.deltaTime;
					if(m_monitorVertAngle >= m_monitorVertTargetAngle){
						m_monitorVertAngle = m_monitorVertTargetAngle;
						m_monitorVertMoveTimer = Random.Range(5.0f, 10.0f);
						m_monitorVertMoveMode = 4;
					}
					break;
					
				case 4:
					if((m_monitorVertMoveTimer -= Time.deltaTime) <= 0){
						// Example: target -5.9 plus 3 gives a turning point of -2.9.
						m_monitorVertMoveLimit = Mathf.Clamp(m_monitorVertTargetAngle + Random.Range(1.0f, 5.0f), -45.0f, 45.0f);
						m_monitorVertMoveMode = 5;
					}
					break;
					
				case 5:
					m_monitorVertAngle += 12 * Time.deltaTime;
					if(m_monitorVertAngle >= m_monitorVertMoveLimit){
						m_monitorVertAngle = m_monitorVertMoveLimit;
						m_monitorVertMoveTimer = Random.Range(3.0f, 6.0f);
						m_monitorVertMoveMode = 6;
					}
					break;
					
				case 6:
					if((m_monitorVertMoveTimer -= Time.deltaTime) <= 0){
						m_monitorVertMoveMode = 7;
					}
					break;
					
				case 7:
					
					m_monitorVertAngle -= 12 * Time.deltaTime;
					if(m_monitorVertAngle <= m_monitorVertTargetAngle){
						m_monitorVertAngle = m_monitorVertTargetAngle;
						m_monitorVertMoveTimer = Random.Range(5.0f, 10.0f);
						m_monitorVertMoveMode = 8;
					}
					break;
					
				case 8:
					if((m_monitorVertMoveTimer -= Time.deltaTime) <= 0){
						m_monitorVertMoveLimit = Mathf.Clamp(m_monitorVertTargetAngle - Random.Range(5.0f, 10.0f), -45.0f, 45.0f);
						m_monitorVertMoveMode = 1;
					}
					break;
				}
				
			}
		}	
		
		// Runs whether or not the driver's target is still reached, so the monitor always returns
		// to rest once stage 3 starts.
		if(m_monitorMode == 3){
			
			// zurueckschwenken
			m_monitorHorzAngle -= Time.deltaTime * 20.0f;
			// Yaw only decreases here; while aiming it stays within -45..45, so it always lies
			// above -90 when this stage begins.
			if(m_monitorHorzAngle <= -90.0f){
				m_monitorHorzAngle = -90.0f;
			}
			
			if(m_monitorVertAngle > 0){
				m_monitorVertAngle -= Time.deltaTime * 20.0f;
				if(m_monitorVertAngle <= 0){
					m_monitorVertAngle = 0;
				}
			}else if(m_monitorVertAngle < 0){
				m_monitorVertAngle += Time.deltaTime * 20.0f;
				if(m_monitorVertAngle >= 0){
					m_monitorVertAngle = 0;
				}
			}
			
			// Exact comparison works because both angles are set to exactly -90 and 0 when they
			// reach their ends.
			if(m_monitorVertAngle == 0 && m_monitorHorzAngle == -90){
				m_monitorMode = 0;
			}
		}
		
		// Written every frame in every stage, so the fields are the only source of the monitor's
		// rotation.
		monitorAchse1.transform.localEulerAngles = new Vector3(0, m_monitorHorzAngle, 0);
		monitorAchse2.transform.localEulerAngles = new Vector3(m_monitorVertAngle, 0, 0);
		
		// ---------------------------------------------------------------------
		
		// Dach-Steuerung

		partSystemWerferGross.enableEmission = dachWerferGrossActive;
		partSystemMonitor.enableEmission = monitorWerferActive;

		// -------------------------------------------------------------------------
		
		bodenduesen.active=false;
		kastenLinks.active=false;
		kastenRechts.active=false;
		
		// hintere Reifen und Achse synchron bewegen
		tireHinten1Links.transform.localEulerAngles = tireHinten2Links.transform.localEulerAngles;
		wheelHinten1Links.transform.localPosition = new Vector3(wheelHinten1Links.transform.localPosition.x,
																wheelHinten2Links.transform.localPosition.y,
																wheelHinten1Links.transform.localPosition.z);
		
		tireHinten1Rechts.transform.localEulerAngles = tireHinten2Rechts.transform.localEulerAngles;
		wheelHinten1Rechts.transform.localPosition = new Vector3(wheelHinten1Rechts.transform.localPosition.x,
																wheelHinten2Rechts.transform.localPosition.y,
																wheelHinten1Rechts.transform.localPosition.z);
		
		// vordere Achse synchronisieren
		tireVorne2Links.transform.localEulerAngles = tireVorne1Links.transform.localEulerAngles;
		wheelVorne2Links.transform.localPosition = new Vector3(wheelVorne2Links.transform.localPosition.x, 
																wheelVorne1Links.transform.localPosition.y, 
																wheelVorne2Links.transform.localPosition.z);
		
		tireVorne2Rechts.transform.localEulerAngles = tireVorne1Rechts.transform.localEulerAngles;
		wheelVorne2Rechts.transform.localPosition = new Vector3(wheelVorne2Rechts.transform.localPosition.x, 
																wheelVorne1Rechts.transform.localPosition.y, 
																wheelVorne2Rechts.transform.localPosition.z);
		
		// alle Rad-Positionen innerhalb der Achse synchronisieren
		wheelVorne2Links.transform.localEulerAngles = wheelVorne1Links.transform.localEulerAngles;
		wheelVorne2Rechts.transform.localEulerAngles = wheelVorne1Rechts.transform.localEulerAngles;
	}
	
}
