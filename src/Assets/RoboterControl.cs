using UnityEngine;

/// <summary>
/// Drives the vehicle through four wheel colliders, turns the main axis and two arms, and animates
/// the tracks and sounds from the resulting speeds.
/// </summary>
public class RoboterControl : MonoBehaviour
{

	// Komponenten
	public AudioSource engineSound;
	public AudioSource jointSound;
	public Transform centerOfMass;
	public WheelCollider wheelColliderFL;	// Front Left
	public WheelCollider wheelColliderFR;	// Front Right
	public WheelCollider wheelColliderRL;	// Rear Left
	public WheelCollider wheelColliderRR;	// Rear Right

	// Vorbelegungen
	public float maxSpeed = 20f;
	public float maxSpeedBackwards = 10f;
	public float minSteerAngle = 10f;
	public float maxSteerAngle = 30f;
	public float minMotorTorque = 30f;
	public float maxMotorTorque = 70f;
	public float maxBrakeTorque = 50f;
	public float enginePitchMin = 0.7f;
	public float enginePitchMax = 1.2f;
	public float engineVolumeMin = 0.5f;
	public float engineVolumeMax = 1.0f;
	public float jointPitchMin = 0.7f;
	public float jointPitchMax = 1.0f;
	private const float STOP_THRESHOLD = 0.001f;
	private const float DIRECTION_CHANGE_THRESHOLD = 0.05f;

	private const float HAUPTACHSE_SPEED_MAX = 3.0f;
	private const float HAUPTACHSE_SPEED_LOSS = 5.0f;
	private const float HAUPTACHSE_SPEED_GAIN = 3.0f;
	
	private const float ARM_1_SPEED_MAX = 3.0f;
	private const float ARM_1_SPEED_LOSS = 5.0f;
	private const float ARM_1_SPEED_GAIN = 3.0f;
	private const float ARM_1_ANGLE_MIN = -45.0f;
	private const float ARM_1_ANGLE_MAX = 45.0f;
	
	private const float ARM_2_SPEED_MAX = 3.0f;
	private const float ARM_2_SPEED_LOSS = 5.0f;
	private const float ARM_2_SPEED_GAIN = 3.0f;
	private const float ARM_2_ANGLE_MIN = -45.0f;
	private const float ARM_2_ANGLE_MAX = 45.0f;

	// Anfangswerte
	private float m_sqrSpeed = 0f; // Quadrat der Geschwindigkeit
	private float m_relSpeed = 0f; // Relative Geschwindigkeit: 0..1
	private float m_stopTime = 0f; // Zeit, in der der Wagen still steht
	private float m_steerAngle = 0f; // Lenkwinkel
	private bool m_backwards = false; // Rückwärts fahrend?
	private float m_motorTorque = 0f; // Antriebsdrehmoment
	private float m_brakeTorque = 0f; // Bremsdrehmoment
	private float m_axisVertical = 0f; // Eingabe vertikal
	private float m_axisHorizontal = 0f; // Eingabe horizontal
	private bool m_motorSoundStarted = false; // Motorgeräusch
	private float m_timeSinceMotorStart = 0f;
	private float m_jointVolume = 1f; // Grundlautstärke des Gelenksounds
	
	private RoboterKetten m_kettenAnim; // Animation der Gelenkketten

	private Light scheinwerfer;
	public bool scheinwerferStatus;
	
	private Transform m_hauptachse; // Haupachse (um y-Achse drehen möglich)
	private int m_hauptachseMode = 0; // -1: nach hinten, 0: keine Bewegung, 1: nach vorn
	private float m_hauptachseSpeed = 0f; // Aktuelle Drehgeschwindigkeit
	private float m_hauptachseAngle = 0f; // Aktueller Drehwinkel

	private Transform m_arm1; // Arm 1 (um x-Achse drehen möglich)
	private int m_arm1Mode = 0; // -1: abwärts, 0: keine Bewegung, 1: aufwärts
	private float m_arm1Speed = 0f; // Aktuelle Drehgeschwindigkeit
	private float m_arm1Angle = 0f; // Aktueller Drehwinkel

	private Transform m_arm2; // Arm 2 (um x-Achse drehen möglich)
	private int m_arm2Mode = 0; // -1: abwärts, 0: keine Bewegung, 1: aufwärts
	private float m_arm2Speed = 0f; // Aktuelle Drehgeschwindigkeit
	private float m_arm2Angle = 0f; // Aktueller Drehwinkel

	// Rückgabe: relative Geschwindigkeit: 0=Stillstand .. 1=Maximale Geschwindigkeit
	// Achtung: Liegt die Geschwindigkeit über der erlaubten, so ist der Faktor auf 1 begrenzt!
	public float GetRelSpeed() { return m_relSpeed; }
	
	// Rückgabe: Quadrat der aktuellen Geschwindigkeit
	public float GetSqrSpeed() { return m_sqrSpeed; }
	
	// Rückgabe: Geschwindigkeit in Meter/Sekunde
	public float GetSpeed() { return Mathf.Sqrt(GetSqrSpeed()); }

	// Rückgabe: Geschwindigkeit in Kilometer/Stunde
	public float GetSpeedInKmPerHour() { return GetSpeed() * 3.6f; }
	
	// Rückgabe: Fährt der Wagen vorwärts?
	public bool IsMovingForwards()
	{
		// A zero velocity normalizes to zero, so both IsMovingForwards and IsMovingBackwards
		// return false at rest.
		return (Vector3.Dot(rigidbody.velocity.normalized, transform.forward) > 0f);
	}
	
	// Rückgabe: Fährt der Wagen rückwärts?
	public bool IsMovingBackwards()
	{
		return (Vector3.Dot(rigidbody.velocity.normalized, transform.forward) < 0f);
	}
	
	// Rückgabe: Hat der Wagen angehalten?
	public bool HasStopped()
	{
		return (m_stopTime > 0.3f);
	}

	private void Awake()
	{
		// Komponenten holen
		m_kettenAnim = gameObject.GetComponent<RoboterKetten>();
		m_hauptachse = transform.Find("body_main/hauptachse");
		m_arm1 = transform.Find("body_main/hauptachse/arm1");
		m_arm2 = transform.Find("body_main/hauptachse/arm1/arm2");
		// The inspector volume is captured once, so scaling by the sfx volume each frame never
		// compounds.
		m_jointVolume = jointSound.volume;
		
		// Schwerpunkt tiefer setzen
		rigidbody.centerOfMass = centerOfMass.localPosition;

		scheinwerfer = transform.Find("body_main/hauptachse/arm1/arm2/scheinwerfer").gameObject.GetComponent<Light>();
		scheinwerfer.enabled = false;
		scheinwerferStatus = false;
	}
	
	private void OnEnable()
	{
		// Rücksetzen auf Anfang
		m_hauptachseMode = 0;
		m_hauptachseSpeed = 0f;
		m_hauptachseAngle = 0f;
		m_arm1Mode = 0;
		m_arm1Speed = 0f;
		m_arm1Angle = 0f;
		m_arm2Mode = 0;
		m_arm2Speed = 0f;
		m_arm2Angle = 0f;
		
		// Resetting before the Update calls puts the axis, arms, tracks and sounds in their rest
		// state at once, not one frame later.
		m_kettenAnim.Reset();
		UpdateHauptachse();
		UpdateArm1();
		UpdateArm2();
		UpdateTracks();

		UpdateEngineSound();
		UpdateJointSound();
		if (!engineSound.isPlaying)
		{
			engineSound.Play();
		}
		
		scheinwerferStatus = false;
		scheinwerfer.enabled = false;
	}
	
	private void OnDisable()
	{
		if (engineSound.isPlaying)
		{
			engineSound.Stop();
		}
		if (jointSound.isPlaying)
		{
			jointSound.Stop();
		}
	}

	// User Input
	private void GetInput()
	{
		// Wagen aufrichten, falls die Rücktaste gedrückt wird
		if (Input.GetKeyDown(KeyCode.Backspace))
		{
			Respawn();
		}
		
		// Vorrückwärts- und Lenkbewegung. Wird in jedem Frame aktualisiert.
		m_axisVertical = Input.GetAxis("Vertical");
		m_axisHorizontal = Input.GetAxis("Horizontal");
		
		// Haupachse vor- und rückwärts
		m_hauptachseMode = 0; // Steuerung ist nicht gedrückt
		// Holding both opposing keys leaves the mode at 0.
		if (Input.GetKey(KeyCode.X) && ! Input.GetKey(KeyCode.Y))
		{
			// 'X' gedrückt
			m_hauptachseMode = 1; // Vorwärts
		}
		if (Input.GetKey(KeyCode.Y) && ! Input.GetKey(KeyCode.X))
		{
			// 'Y' gedrückt
			m_hauptachseMode = -1; // Rückwärts
		}
		
		// Arm 1 und Arm 2 auf- und abwärts, solange der Winkelbereich nicht erreicht ist
        m_arm1Mode = 0; // Steuerung ist nicht gedrückt
		m_arm2Mode = 0; // Steuerung ist nicht gedrückt

		// No further drive is requested once an arm reaches its limit. The clamp in UpdateArm1 and
		// UpdateArm2 stops any remaining speed.
		if (m_arm1Angle < ARM_1_ANGLE_MAX && Input.GetKey(KeyCode.C) && ! Input.GetKey(KeyCode.V))
		{
			// 'C' gedrückt
			m_arm1Mode = 1; // Aufwärts
		}
		if (m_arm1Angle > ARM_1_ANGLE_MIN && Input.GetKey(KeyCode.V) && ! Input.GetKey(KeyCode.C))
		{
			// 'V' gedrückt
			m_arm1Mode = -1; // Abwärts
		}
		if (m_arm2Angle < ARM_2_ANGLE_MAX && Input.GetKey(KeyCode.B) && ! Input.GetKey(KeyCode.N))
		{
			// 'B' gedrückt
			m_arm2Mode = 1; // Aufwärts
		}
		if (m_arm2Angle > ARM_2_ANGLE_MIN && Input.GetKey(KeyCode.N) && ! Input.GetKey(KeyCode.B))
		{
			// 'N' gedrückt
			m_arm2Mode = -1; // Abwärts
		}
	}

	private void Update()
	{
		// Geschwindigkeit berechnen
		m_sqrSpeed = this.rigidbody.velocity.sqrMagnitude;
		// The ratio is of squared speeds, so 10 m/s at maxSpeed 20 gives 100/400 = 0.25, not 0.5.
		// It is capped at 1 when faster.
		m_relSpeed = Mathf.Clamp01(m_sqrSpeed / (maxSpeed * maxSpeed));

		// Liegt der Roboter auf dem Kopf, wird er wieder aufgerichtet.
		if (IsFlipped())
		{
			Respawn();
		}

		// Eingaben
		GetInput();

		// Wie lange steht der Wagen schon?
		if (m_sqrSpeed < STOP_THRESHOLD && m_axisVertical == 0f)
		{
			// Wagen steht
			m_stopTime += Time.deltaTime;
		}
		else
		{
			// Wagen fährt noch
			m_stopTime = 0f;
		}
		
		// Lenkwinkel berechnen
		m_steerAngle = m_axisHorizontal * Mathf.Lerp(minSteerAngle, maxSteerAngle, 1f - m_relSpeed);

		// Bremskraft und vor- / rückwärts berechnen
		if (m_axisVertical == 0f)
		{
			// Keine vorwärts- oder Rückwärtseingabe
			m_brakeTorque = maxBrakeTorque;

			// Annähernd Stillstand
			if (m_sqrSpeed < 0.1f)
			{
				this.rigidbody.velocity = this.rigidbody.angularVelocity = Vector3.zero;
			}
		}
		else
		{
			// Bewegung gewünscht
			m_brakeTorque = 0.0f;
			
			// Wechsel nach vorwärts
			if (m_backwards && m_axisVertical > 0f)
			{
				m_brakeTorque = maxBrakeTorque;
				if (m_sqrSpeed < DIRECTION_CHANGE_THRESHOLD)
				{
					m_backwards = false;
				}
			}
			
			// Wechsel nach rückwärts
			if (!m_backwards && m_axisVertical < 0f)
			{
				m_brakeTorque = maxBrakeTorque;
				if (m_sqrSpeed < DIRECTION_CHANGE_THRESHOLD)
				{
					m_backwards = true;
				}
			}
		}
		
		// Kraft des Antriebs berechnen
		float steerPercent = Mathf.Clamp01((Mathf.Abs(m_steerAngle) - minSteerAngle) / (maxSteerAngle - minSteerAngle));
		m_motorTorque = m_axisVertical * Mathf.Lerp(minMotorTorque, maxMotorTorque, steerPercent);
		
		// Haupachse und Arme bewegen
		UpdateHauptachse();
		UpdateArm1();
		UpdateArm2();

		// Ketten bewegen
		UpdateTracks();
		
		// Sound anpassen
		UpdateEngineSound();
		UpdateJointSound();

		// Wagen angekommen
		if (HasStopped())
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}

		// Scheinwerfer anpassen.
		if (Input.GetKeyDown(KeyCode.Q))
		{
			scheinwerferStatus = !scheinwerferStatus;
		}
		// Applied every frame, so an external change of scheinwerferStatus also takes effect.
		scheinwerfer.enabled = scheinwerferStatus;

	}

	private void FixedUpdate()
	{
		ApplyThrottle();
		ApplyBrakes();
		ApplySteering();
		
		// Maximale Geschwindigkeit beachten
		float maxVelocity;
		if (IsMovingBackwards())
		{
			maxVelocity = maxSpeedBackwards;
		}
		else
		{
			maxVelocity = maxSpeed;
		}
		// m_sqrSpeed is the value last computed in Update.
		if (m_sqrSpeed > maxVelocity * maxVelocity)
		{
			rigidbody.velocity = rigidbody.velocity.normalized * maxVelocity;
		}
	}
	
	// Bremskraft auf Wagenräder anwenden
	private void ApplyBrakes()
	{
		wheelColliderFL.brakeTorque = m_brakeTorque;
		wheelColliderFR.brakeTorque = m_brakeTorque;
		wheelColliderRL.brakeTorque = m_brakeTorque;
		wheelColliderRR.brakeTorque = m_brakeTorque;
	}
	
	// Antrieb auf Wagenräder anwenden
	private void ApplyThrottle()
	{
		wheelColliderFL.motorTorque = m_motorTorque;
		wheelColliderFR.motorTorque = m_motorTorque;
		wheelColliderRL.motorTorque = m_motorTorque;
		wheelColliderRR.motorTorque = m_motorTorque;
	}
	
	// Lenkung auf Wagenräder anwenden
	private void ApplySteering()
	{
		wheelColliderFL.steerAngle = m_steerAngle;
		wheelColliderFR.steerAngle = m_steerAngle;
		// The rear wheels steer opposite to the front ones, which tightens the turn.
		wheelColliderRL.steerAngle = -m_steerAngle;
		wheelColliderRR.steerAngle = -m_steerAngle;
	}
	
	// Motorgeräusch aktualisieren
	private void UpdateEngineSound()
	{
		engineSound.pitch = Mathf.Lerp(enginePitchMin, enginePitchMax, m_relSpeed);
		engineSound.volume = Mathf.Lerp(engineVolumeMin, engineVolumeMax, m_relSpeed);
		// Volume is recomputed from the lerp every frame, so this multiplication does not
		// accumulate.
		engineSound.volume *= GameGlobals.sfx_volume;
	}
	
	// Gelenksound aktualisieren
	private void UpdateJointSound()
	{
		float v;
		float tmp = 0f;
		
		// The fastest moving joint, as a 0..1 fraction of its maximum, sets the pitch. The sound
		// stops only when all three joints are still.
		v = Mathf.Abs(m_hauptachseSpeed) / HAUPTACHSE_SPEED_MAX;
		if (v > tmp) tmp = v;
		v = Mathf.Abs(m_arm1Speed) / ARM_1_SPEED_MAX;
		if (v > tmp) tmp = v;
		v = Mathf.Abs(m_arm2Speed) / ARM_2_SPEED_MAX;
		if (v > tmp) tmp = v;
		
		if (tmp > 0f)
		{
			jointSound.pitch = Mathf.Lerp(jointPitchMin, jointPitchMax, tmp);
			if (!jointSound.isPlaying)
			{
				jointSound.Play();
			}
			jointSound.volume = m_jointVolume * Settings.Instance.GetSfxVolume();
		}
		else
		{
			if (jointSound.isPlaying)
			{
				jointSound.Stop();
			}
		}
	}
	
	// Ketten aktualisieren
	private void UpdateTracks()
	{
		// Average wheel rpm, scaled by 3.6 into texture frames per second; 10 rpm gives 36.
		float fps = Mathf.Abs(0.25f * (   wheelColliderFL.rpm 
		                               + wheelColliderFR.rpm
		                               + wheelColliderRL.rpm
		                               + wheelColliderRR.rpm));
		if (fps > float.Epsilon)
		{
			// Bewegung
			if (IsMovingBackwards())
			{
				m_kettenAnim.direction = RoboterKetten.Direction.Forward;
			}
			else
			{
				m_kettenAnim.direction = RoboterKetten.Direction.Backward;
			}
			
			m_kettenAnim.framesPerSecond = fps * 3.6f;
		}
		else
		{
			// Stillstand
			m_kettenAnim.framesPerSecond = 0f;
		}
	}

	private void UpdateHauptachse()
	{
		// Beschleunigung, wenn die Steuerung gedrückt wurde
		if (m_hauptachseMode == 1)
		{
			// Nach vorn
			m_hauptachseSpeed += HAUPTACHSE_SPEED_GAIN * Time.deltaTime;
			if (m_hauptachseSpeed > HAUPTACHSE_SPEED_MAX)
			{
				m_hauptachseSpeed = HAUPTACHSE_SPEED_MAX;
			}
		}
		else if (m_hauptachseMode == -1)
		{
			// Nach hinten
			m_hauptachseSpeed -= HAUPTACHSE_SPEED_GAIN * Time.deltaTime;
			if (m_hauptachseSpeed < -HAUPTACHSE_SPEED_MAX)
			{
				m_hauptachseSpeed = -HAUPTACHSE_SPEED_MAX;
			}
		}
		else if (m_hauptachseSpeed != 0f)
		{
			// Abbremsen
			if (m_hauptachseSpeed > 0f)
			{
				m_hauptachseSpeed -= HAUPTACHSE_SPEED_LOSS * Time.deltaTime;
				// Clamping at zero keeps braking from reversing the motion.
				if (m_hauptachseSpeed < 0f)
				{
					m_hauptachseSpeed = 0f;
				}
			}
			else if (m_hauptachseSpeed < 0f)
			{
				m_hauptachseSpeed += HAUPTACHSE_SPEED_LOSS * Time.deltaTime;
				if (m_hauptachseSpeed > 0f)
				{
					m_hauptachseSpeed = 0f;
				}
			}
		}

		// Drehgeschwindigkeit auf Winkel anwenden
		m_hauptachseAngle += m_hauptachseSpeed;
		// The C# remainder keeps the sign, so the angle stays within (-360, 360).
		m_hauptachseAngle %= 360f;

		// Achse transformieren
		m_hauptachse.localRotation = Quaternion.AngleAxis(m_hauptachseAngle, Vector3.up);
	} // UpdateHauptachse()

	private void UpdateArm1()
	{
		// Beschleunigung, wenn die Steuerung gedrückt wurde
		if (m_arm1Mode == 1)
		{
			// Nach vorn / aufwärts
			m_arm1Speed += ARM_1_SPEED_GAIN * Time.deltaTime;
			if (m_arm1Speed > ARM_1_SPEED_MAX)
			{
				m_arm1Speed = ARM_1_SPEED_MAX;
			}
		}
		else if (m_arm1Mode == -1)
		{
			// Nach hinten / abwärts
			m_arm1Speed -= ARM_1_SPEED_GAIN * Time.deltaTime;
			if (m_arm1Speed < -ARM_1_SPEED_MAX)
			{
				m_arm1Speed = -ARM_1_SPEED_MAX;
			}
		}
		else if (m_arm1Speed != 0f)
		{
			// Abbremsen
			if (m_arm1Speed > 0f)
			{
				m_arm1Speed -= ARM_1_SPEED_LOSS * Time.deltaTime;
				if (m_arm1Speed < 0f)
				{
					m_arm1Speed = 0f;
				}
			}
			else if (m_arm1Speed < 0f)
			{
				m_arm1Speed += ARM_1_SPEED_LOSS * Time.deltaTime;
				if (m_arm1Speed > 0f)
				{
					m_arm1Speed = 0f;
				}
			}
		}

		// Drehgeschwindigkeit auf Winkel anwenden
		m_arm1Angle += m_arm1Speed;
		m_arm1Angle %= 360f;
		// Winkel begrenzen
		m_arm1Angle = Mathf.Clamp(m_arm1Angle, ARM_1_ANGLE_MIN, ARM_1_ANGLE_MAX);

		// Achse transformieren
		m_arm1.localRotation = Quaternion.AngleAxis(m_arm1Angle, Vector3.right);
	} // UpdateArm1()

	private void UpdateArm2()
	{
		// Beschleunigung, wenn die Steuerung gedrückt wurde
		if (m_arm2Mode == 1)
		{
			// Nach vorn / aufwärts
			m_arm2Speed += ARM_2_SPEED_GAIN * Time.deltaTime;
			if (m_arm2Speed > ARM_2_SPEED_MAX)
			{
				m_arm2Speed = ARM_2_SPEED_MAX;
			}
		}
		else if (m_arm2Mode == -1)
		{
			// Nach hinten / abwärts
			m_arm2Speed -= ARM_2_SPEED_GAIN * Time.deltaTime;
			if (m_arm2Speed < -ARM_2_SPEED_MAX)
			{
				m_arm2Speed = -ARM_2_SPEED_MAX;
			}
		}
		else if (m_arm2Speed != 0f)
		{
			// Abbremsen
			if (m_arm2Speed > 0f)
			{
				m_arm2Speed -= ARM_2_SPEED_LOSS * Time.deltaTime;
				if (m_arm2Speed < 0f)
				{
					m_arm2Speed = 0f;
				}
			}
			else if (m_arm2Speed < 0f)
			{
				m_arm2Speed += ARM_2_SPEED_LOSS * Time.deltaTime;
				if (m_arm2Speed > 0f)
				{
					m_arm2Speed = 0f;
				}
			}
		}

		// Drehgeschwindigkeit auf Winkel anwenden
		m_arm2Angle += m_arm2Speed;
		m_arm2Angle %= 360f;
		// Winkel begrenzen
		m_arm2Angle = Mathf.Clamp(m_arm2Angle, ARM_2_ANGLE_MIN, ARM_2_ANGLE_MAX);

		// Achse transformieren
		m_arm2.localRotation = Quaternion.AngleAxis(m_arm2Angle, Vector3.right);
	} // UpdateArm2()
	
	// Rückgabe: ist der Wagen auf dem Kopf?
	private bool IsFlipped()
	{
		// Euler angles read back in 0..360, so 90..270 means tilted more than 90° either way.
		bool xFlipped = transform.localEulerAngles.x > 90f
			&& transform.localEulerAngles.x < 270f;
		
		bool zFlipped = transform.localEulerAngles.z > 90f
			&& transform.localEulerAngles.z < 270f;
		
		return xFlipped || zFlipped;
	}

	// Wagen wieder aufrichten (Respawn)
	private void Respawn()
	{
		// Position & Richtung anpassen
		Vector3 pos;
		// Only the horizontal heading is kept, so the respawn is upright.
		Vector3 dir = transform.forward;
		dir.y = 0f;
		dir.Normalize();
		pos = transform.position - 1f * dir;

		int tries = 0;
		while (true)
		{
			// Ground counts if found from 1 m above down to 2 m below the point. Each miss steps
			// back another metre, and after 101 tries the current position is used.
			if (Physics.Raycast(pos + Vector3.up, -Vector3.up, 3f))
			{
				Debug.DrawRay(pos + Vector3.up, -3f * Vector3.up, Color.magenta);
				break;
			}
			pos -= dir;
			if (++tries > 100)
			{
				pos = transform.position;
				break;
			}
		}

		// Eingaben zurücksetzen
		m_steerAngle = 0f;
		m_hauptachseMode = 0;
		m_hauptachseAngle = 0f;
		m_hauptachseSpeed = 0f;
		m_arm1Mode = 0;
		m_arm1Angle = 0f;
		m_arm1Speed = 0f;
		m_arm2Mode = 0;
		m_arm2Speed = 0f;
		m_arm2Angle = 0f;

		// Position / Rotation zurücksetzen
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		dir = transform.forward;
		dir.y = 0f;
		dir.Normalize();
		// Placed 1 m above the probe point so the wheels do not start inside the ground.
		transform.position = pos + 1f * Vector3.up;
		transform.rotation = Quaternion.LookRotation(dir);
	} // Respawn()
	
} // class RoboterControl
