using UnityEngine;

public class CarInput : MonoBehaviour {
	/// <summary>
	/// Values are used as array indices here and in CarDirtManager and GameGlobals, so their order
	/// and numbers must stay in step.
	/// </summary>
	public enum FAHRZEUG {
		F01_ELF = 0,
		F02_NAW = 1,
		F03_RTW = 2,
		F04_TLF = 3,
		F05_TLF = 4,
		F06_TLF = 5,
		F07_EMF = 6,
		F08_WECHSELLADER = 7,
		F09_DLK = 8,
		F10_PANTHER = 9,
		F11_PANTHER = 10
	}

	public CarInput.FAHRZEUG fahrzeug;

	/// <summary>
	/// Speed in velocity units below which the car counts as stopped.
	/// </summary>
	private const float HALT_THRESHOLD = 0.2f;
	private bool m_backwards = false;
	private CarControl m_carControl;
	private FahrzeugBeleuchtung m_fahrzeugbeleuchtung;
	
	void Start () {
		m_backwards = false;
		m_carControl = GetComponent<CarControl>();
		m_fahrzeugbeleuchtung = gameObject.GetComponent<FahrzeugBeleuchtung>();
	}

	void Update () {
		float forward_velocity = Vector3.Dot(m_carControl.rigidbody.velocity, m_carControl.transform.forward);
		float sideway_velocity = Vector3.Dot(m_carControl.rigidbody.velocity, m_carControl.transform.right);
		float forward_speed = Mathf.Abs(forward_velocity);
		float sideways_speed = Mathf.Abs(sideway_velocity);

		// Empty fuel tank
		if (GameGlobals.fahrzeugTankstand [(int)fahrzeug] <= 0) {
			m_carControl.gearInput = 0;
			m_carControl.motorInput = 0.0f;
			m_carControl.brakeInput = 0.1f;
			// Set mission fail if the car has stopped
			if (forward_speed < HALT_THRESHOLD) {
				// Uses forward speed only, so sliding sideways still fails the mission.
				GameGlobals.missionFailTankLeer = true;
			}
			return;
		}

		// Calculate whether the car has stopped
		bool has_stopped = forward_speed < HALT_THRESHOLD && sideways_speed < HALT_THRESHOLD;

		// Get horizontal and vertical inputs
		float tHorizontal = Mathf.Clamp(Input.GetAxis("Horizontal"), -1, 1);
		float tVerical = Mathf.Clamp(Input.GetAxis("Vertical"), -1, 1);

		// Set steering input
		m_carControl.steerInput = tHorizontal;

		// Process vertical input
		if (tVerical > 0) {
			// Pressing forward
			if (!m_backwards) {
				// If not currently reversing
				m_carControl.gearInput = 1;
				m_carControl.motorInput = tVerical;
				m_carControl.brakeInput = 0;
			} else {
				// If currently reversing
				m_carControl.gearInput = -1;
				m_carControl.motorInput = 0;
				m_carControl.brakeInput = tVerical; // Braking while you are reversing == accelerating forward
				if (has_stopped) {
					// Stop reversing if we are velocity is zero
					m_backwards = false; // Reversing is finished
				}
			}
		} else if (tVerical < 0) {
			// Pressing back
			if (m_backwards) {
				// If currently reversing
				m_carControl.gearInput = -1;
				// Reverse drive is limited to 75% of the input.
				m_carControl.motorInput = -tVerical * 0.75f;
				m_carControl.brakeInput = 0;
			} else {
				// If not already reversing
				m_carControl.gearInput = 1;
				m_carControl.motorInput = 0;
				m_carControl.brakeInput = -tVerical;
				if (has_stopped) {
					m_backwards = true; // Start reversing if stopped
				}
			}
		} else {
			// Not pressing back or forward
			// Neutral
			m_carControl.gearInput = 0;
			m_carControl.motorInput = 0;
			m_carControl.brakeInput = 0.1f; // Do this brake to prevent the car from sliding
			if (has_stopped && m_backwards) {
				// Stop reversing if we are velocity is zero
				m_backwards = false; // Reversing is finished
			}

		}

		// Get the handbrake input
		m_carControl.handbrakeInput = Mathf.Clamp(Input.GetAxis("Jump"), 0, 1);
		// Requiring vertical input keeps the constant 0.1 neutral brake from lighting the brake
		// lights.
		if (m_carControl.handbrakeInput > 0 || (m_carControl.brakeInput > 0 && tVerical != 0)) {
			// Use the brake lights if handbrake or brakes are pressed
			m_fahrzeugbeleuchtung.bremslichterActive = true;
		} else {
			m_fahrzeugbeleuchtung.bremslichterActive = false;
		}

		// Unflip car
		if (has_stopped && Input.GetKeyDown (KeyCode.Backspace)) {
			// Scaling the impulse by mass gives the same velocity change for any vehicle: 5 up and
			// 4 backwards.
			float flipForceMultiplier = 5 * this.rigidbody.mass;
			float moveForceMultiplier = 4 * this.rigidbody.mass;
			this.rigidbody.AddForce(
				flipForceMultiplier * Vector3.up
				- moveForceMultiplier * this.transform.forward,
				ForceMode.Impulse);
		}
	}
}
