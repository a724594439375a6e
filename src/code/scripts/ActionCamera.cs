/*
 * Places this camera for the action view of the current player vehicle or the robot. Awake caches
 * the mount points under Fahrzeuge_Spieler in an array indexed by GameGlobals.player_vehicle.
 * reset must run before Update so that camPos holds the mount for the active vehicle. Update then
 * copies that mount's pose. Robot mode uses the arm mount instead. Vehicle 8 adds mouse look,
 * clamped to ±60 degrees, around the ladder mount. Vehicle 4 can aim at the front monitor target.
 */
using UnityEngine;

public class ActionCamera : MonoBehaviour {
	
	public float m_sensitivityX = 5.0f;
	public float m_sensitivityY = 5.0f;
	
	/// <summary>
	/// Clamp limits in degrees for the pitch (X) and yaw (Y) offsets used on vehicle 8.
	/// </summary>
	private float m_minAngleX = -60.0f;
	private float m_maxAngleX = 60.0f;
	private float m_minAngleY = -60.0f;
	private float m_maxAngleY = 60.0f;

	
	private GameObject spielerfahrzeuge;
	
	private GameObject[] cameraActionPos;
	
	private GameObject cameraActionTargetFrontwerfer;
	private GameObject cameraActionTargetTL;
	private Transform camPos;
	
	private float m_angleX;
	private float m_angleY;
	
	private Transform m_parent;
	private VehicleControllerTlfFrontwerfer vehicleControllerFrontwerfer;
	private GameObject cameraActionPosRoboter;
	
	void Awake()
	{
		
		spielerfahrzeuge = GameObject.Find("Fahrzeuge_Spieler").gameObject;

		// Eleven slots indexed by vehicle number, where slots 1 and 2 stay null. For a null slot,
		// reset returns early and keeps the previous mount and angles.
		cameraActionPos = new GameObject[11];
		cameraActionPos[0] = spielerfahrzeuge.transform.Find("Florian1_Einsatzleitung/camera_action_pos").gameObject;
		cameraActionPos[3] = spielerfahrzeuge.transform.Find("Florian4_TLF_Einfach/camera_action_pos").gameObject;
		cameraActionPos[4] = spielerfahrzeuge.transform.Find("Florian5_TLF_Frontwerfer/body_main/camera_action_pos").gameObject;
		cameraActionTargetFrontwerfer = spielerfahrzeuge.transform.Find("Florian5_TLF_Frontwerfer/body_main/monitor_horizontal_axis/monitor_vertical_axis/frontwerfer/target").gameObject;
		cameraActionPos[5] = spielerfahrzeuge.transform.Find("Florian6_TLF_Dachwerfer/body_main/dachwerfer_horizontal_axis/dachwerfer/camera_action_pos").gameObject;
		cameraActionPos[6] = spielerfahrzeuge.transform.Find("Florian7_EMF/camera_action_pos").gameObject;
		cameraActionPos[7] = spielerfahrzeuge.transform.Find("Florian8_Wechsellader/camera_action_pos").gameObject;
		cameraActionPos[8] = spielerfahrzeuge.transform.Find("Florian9_Drehleiter/body_main/aufbau_main/leiter_part1/leiter_part2/leiter_part3/camera_action_pos").gameObject;
		cameraActionPos[9] = spielerfahrzeuge.transform.Find("Florian10_Panther/body_main/dachwerfer_horizontal_axis/dachwerfer/camera_action_pos").gameObject;
		cameraActionPos[10] = spielerfahrzeuge.transform.Find("Florian11_Panther/body_main/dachwerfer_arm1/dachwerfer_arm2/camera_action_pos").gameObject;
		cameraActionPosRoboter = spielerfahrzeuge.transform.Find("ABC_Roboter/body_main/hauptachse/arm1/arm2/camera_pos").gameObject;

		vehicleControllerFrontwerfer = spielerfahrzeuge.transform.Find("Florian5_TLF_Frontwerfer").GetComponent<VehicleControllerTlfFrontwerfer>();
	}

	public void reset()
	{
		if(cameraActionPos[GameGlobals.player_vehicle] == null)
		{
			return;
		}
		camPos = cameraActionPos[GameGlobals.player_vehicle].transform;
		// The mouse-look parent is always the ladder mount in slot 8, whatever vehicle is active.
		m_parent = cameraActionPos[8].transform;
		m_angleX = 0;
		m_angleY = 0;
	}
	
	private void Update()
	{
		// The settings factor scales both axes on top of the per-axis sensitivities.
		float factor = Settings.Instance.GetMouseSensitivityFactor();
		
		if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.ROBOTER)
		{
			transform.position = cameraActionPosRoboter.transform.position;
			transform.rotation = cameraActionPosRoboter.transform.rotation;
			return ;
		}
		
		if (GameGlobals.player_vehicle == 8)
		{
			// Vertical mouse input pitches and horizontal input yaws, and both build up across
			// frames until clamped.
			m_angleX -= Input.GetAxis("Mouse Y") * m_sensitivityY * factor;
			m_angleY += Input.GetAxis("Mouse X") * m_sensitivityX * factor;
			
			// During pause the offsets reset, so the view falls back to the mount's own
			// orientation.
			if(GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.PAUSE)
			{
				m_angleX = 0;
				m_angleY = 0;
			}
			
			m_angleX = Mathf.Clamp(m_angleX, m_minAngleX, m_maxAngleX);
			m_angleY = Mathf.Clamp(m_angleY, m_minAngleY, m_maxAngleY);
			
			Vector3 pos = Vector3.zero;
			Quaternion rot = Quaternion.identity;
			
			if (m_parent != null)
			{
				pos = m_parent.position;
				rot = m_parent.rotation;
			}
			
			transform.position = pos;
			// Yaw turns about the world vertical outside the mount rotation, while pitch turns
			// about the mount's own right axis inside it.
			transform.rotation =
				Quaternion.AngleAxis(m_angleY, Vector3.up) *
				rot *
				Quaternion.AngleAxis(m_angleX, Vector3.right);
		}
		else if( GameGlobals.player_vehicle == 4)
		{
			transform.position = camPos.position;
			transform.rotation = camPos.rotation;
			// Monitor mode 2 turns the camera toward the target under the front monitor. Other
			// modes keep the mount's rotation.
			if(vehicleControllerFrontwerfer.monitor_mode == 2)
			{
				transform.LookAt(cameraActionTargetFrontwerfer.transform);
			}
			
		}
		else
		{
			transform.position = camPos.position;
			transform.rotation = camPos.rotation;
		}
	}
}
