using UnityEngine;

// Auf "MainCamera": freie Flugkamera (PLAYER_MODE.FREEFLIGHT, Cheat-Modus).
// Maus schaut, Pfeile/WASD fliegen, Bild hoch/runter steigt und sinkt, Umschalt fliegt schneller.
public class FreeflightCamera : MonoBehaviour
{
	public float speed = 20.0f;
	public float fastFactor = 5.0f;
	public float sensitivity = 5.0f;

	private float m_yaw;
	private float m_pitch;

	void OnEnable()
	{
		Vector3 angles = transform.eulerAngles;
		m_yaw = angles.y;
		// DeltaAngle turns 350 into -10, so the pitch clamp starts from the current view.
		m_pitch = Mathf.DeltaAngle(0.0f, angles.x);
	}

	void Update()
	{
		Settings settings = Settings.Instance;
		float factor = sensitivity * settings.GetMouseSensitivityFactor();
		float invert = settings.GetMouseAxisInverted() ? -1.0f : 1.0f;
		m_yaw += Input.GetAxis("Mouse X") * factor;
		// The clamp to plus or minus 89 degrees keeps the camera from flipping over the vertical.
		m_pitch = Mathf.Clamp(m_pitch - Input.GetAxis("Mouse Y") * factor * invert, -89.0f, 89.0f);
		transform.rotation = Quaternion.Euler(m_pitch, m_yaw, 0.0f);

		float v = speed * Time.deltaTime;
		if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
		{
			v *= fastFactor;
		}
		Vector3 move = transform.forward * Input.GetAxis("Vertical") + transform.right * Input.GetAxis("Horizontal");
		// PageUp and PageDown move along world up, independent of pitch.
		if (Input.GetKey(KeyCode.PageUp))
		{
			move += Vector3.up;
		}
		if (Input.GetKey(KeyCode.PageDown))
		{
			move -= Vector3.up;
		}
		transform.position += move * v;
	}
}
