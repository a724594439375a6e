using UnityEngine;

// Auf "MainCamera": Fahrerblick im Spielerfahrzeug (F5). Sitzt hinter dem Lenkrad und faehrt mit;
// mit der Maus kann man sich umsehen. Reset() nimmt das aktuelle Spielerfahrzeug und schaut nach vorn.
public class VehicleInsideCamera : MonoBehaviour
{
	public float sensitivity = 5.0f;
	public float maxYaw = 110.0f;
	public float maxPitch = 60.0f;
	// Augenpunkt relativ zum Lenkrad (Fahrzeugachsen), sonst relativ zum Fahrzeug
	public Vector3 eyeBehindWheel = new Vector3(0.0f, 0.35f, -0.45f);
	public Vector3 eyeInVehicle = new Vector3(-0.5f, 2.2f, 1.0f);

	private Transform m_vehicle;
	private Transform m_wheel;
	private float m_yaw;
	private float m_pitch;

	public void Reset()
	{
		m_vehicle = null;
		m_wheel = null;
		m_yaw = 0.0f;
		m_pitch = 0.0f;
		int index = GameGlobals.player_vehicle;
		if (index < 0 || index >= GameGlobals.player_fahrzeug_list.Length || GameGlobals.player_fahrzeug_list[index] == null)
		{
			return;
		}
		m_vehicle = GameGlobals.player_fahrzeug_list[index].transform;
		m_wheel = m_vehicle.Find("body_main/cockpit/lenkrad");
		LateUpdate();
	}

	void LateUpdate()
	{
		if (m_vehicle == null)
		{
			return;
		}
		Settings settings = Settings.Instance;
		float factor = sensitivity * settings.GetMouseSensitivityFactor();
		float invert = settings.GetMouseAxisInverted() ? -1.0f : 1.0f;
		m_yaw = Mathf.Clamp(m_yaw + Input.GetAxis("Mouse X") * factor, -maxYaw, maxYaw);
		m_pitch = Mathf.Clamp(m_pitch - Input.GetAxis("Mouse Y") * factor * invert, -maxPitch, maxPitch);

		if (m_wheel != null)
		{
			transform.position = m_wheel.position + m_vehicle.rotation * eyeBehindWheel;
		}
		else
		{
			transform.position = m_vehicle.TransformPoint(eyeInVehicle);
		}
		transform.rotation = m_vehicle.rotation * Quaternion.Euler(m_pitch, m_yaw, 0.0f);
	}
}
