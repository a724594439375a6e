/*
 * Each LateUpdate, this orbits the camera around its target from a yaw, pitch and distance built
 * up from mouse input and scaled by the Settings mouse factor. Reset picks the target, and robot
 * mode has a target only if Awake found ABC_Roboter.
 */
using UnityEngine;

// Auf "MainCamera": Aussenkamera (F7), kreist um das Spielerfahrzeug bzw. im Robotermodus um den ABC-Roboter.
// Maus dreht um das Ziel, das Mausrad zoomt. Reset() nimmt das aktuelle Ziel und stellt sich dahinter.
public class VehicleOutsideCamera : MonoBehaviour
{
	public float sensitivity = 5.0f;
	public float distanceVehicle = 12.0f;
	public float distanceRoboter = 4.0f;
	public float minDistance = 2.0f;
	public float maxDistance = 40.0f;

	private Transform m_roboter;
	private Transform m_target;
	private float m_distance;
	private float m_yaw;
	private float m_pitch;

	void Awake()
	{
		GameObject fahrzeuge = GameObject.Find("Fahrzeuge_Spieler");
		if (fahrzeuge != null)
		{
			m_roboter = fahrzeuge.transform.Find("ABC_Roboter");
		}
	}

	public void Reset()
	{
		m_target = null;
		m_yaw = 0.0f;
		m_pitch = 15.0f;
		if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.ROBOTER)
		{
			m_target = m_roboter;
			m_distance = distanceRoboter;
		}
		else
		{
			int index = GameGlobals.player_vehicle;
			if (index >= 0 && index < GameGlobals.player_fahrzeug_list.Length && GameGlobals.player_fahrzeug_list[index] != null)
			{
				m_target = GameGlobals.player_fahrzeug_list[index].transform;
			}
			m_distance = distanceVehicle;
		}
		if (m_target != null)
		{
			// The starting yaw equals the target's heading, so with a pitch of 15 the first frame
			// places the camera behind and above the target.
			m_yaw = m_target.eulerAngles.y;
			LateUpdate();
		}
	}

	void LateUpdate()
	{
		if (m_target == null)
		{
			return;
		}
		Settings settings = Settings.Instance;
		float factor = sensitivity * settings.GetMouseSensitivityFactor();
		float invert = settings.GetMouseAxisInverted() ? -1.0f : 1.0f;
		m_yaw += Input.GetAxis("Mouse X") * factor;
		// Pitch stays between 0 and 80 degrees, so the camera never drops below the level of the
		// look-at point.
		m_pitch = Mathf.Clamp(m_pitch - Input.GetAxis("Mouse Y") * factor * invert, 0.0f, 80.0f);
		m_distance = Mathf.Clamp(m_distance - Input.GetAxis("Mouse ScrollWheel") * 10.0f, minDistance, maxDistance);

		Vector3 lookAt = m_target.position + Vector3.up * (m_target == m_roboter ? 0.5f : 1.5f);
		Quaternion rotation = Quaternion.Euler(m_pitch, m_yaw, 0.0f);
		// The camera sits m_distance back along its own forward axis from the look-at point; at
		// yaw and pitch 0 with distance 12, that is 12 m straight behind.
		transform.position = lookAt - rotation * Vector3.forward * m_distance;
		transform.rotation = rotation;
	}
}
