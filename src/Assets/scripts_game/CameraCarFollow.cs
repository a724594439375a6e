/*
 * Acts as a third-person chase camera. reset chooses the target and spacing from GameGlobals: the
 * robot's camera_target child in ROBOTER mode, otherwise the current player vehicle with
 * per-vehicle height and distance. LateUpdate eases the camera's yaw and height toward the target,
 * places it distance units behind the target's heading, and aims it at the target. The settings
 * change only when reset is called, and LateUpdate does nothing until target is set.
 */
using UnityEngine;

public class CameraCarFollow : MonoBehaviour
{
	
	public Transform target;
	
	private float height = 4.0f;
	private float distance = 5.0f;
	private float heightDamping = 2.0f;
	private float rotationDamping = 3.0f;
	
	private float m_wantedRotationAngle;
	private float m_wantedHeight;
	private float m_currentRotationAngle;
	private float m_currentHeight;
	private Quaternion m_currentRotation;
	
	private GameObject spielerfahrzeuge;
	
	private GameObject roboterTargetPos;
	
	void Awake(){
		spielerfahrzeuge = GameObject.Find("Fahrzeuge_Spieler");
		roboterTargetPos = spielerfahrzeuge.transform.Find("ABC_Roboter/body_main/camera_target").gameObject;
	}
	
	public void reset(){
		// This lookup runs before the mode check, so player_vehicle must index
		// player_fahrzeug_list even in ROBOTER mode.
		target = GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].transform;
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.ROBOTER){
			target = roboterTargetPos.transform;
			height = 1.5f;	distance = 2.0f;	heightDamping = 2.0f;	rotationDamping = 3.0f;
		}else{
			// Vehicles 1 and 2 and any index above 8 fall through to the last branch, with
			// distance 8.
			if(GameGlobals.player_vehicle == 0){ height = 3.0f;	distance = 5.5f;	heightDamping = 2.0f;	rotationDamping = 3.0f;
			}else if(GameGlobals.player_vehicle == 3 | GameGlobals.player_vehicle == 4 | GameGlobals.player_vehicle == 5){ height = 4.0f;	distance = 7.0f;	heightDamping = 2.0f;	rotationDamping = 3.0f;
			}else if(GameGlobals.player_vehicle == 6){ height = 3.0f;	distance = 5.5f;	heightDamping = 2.0f;	rotationDamping = 3.0f;
			}else if(GameGlobals.player_vehicle == 7){ height = 4.0f;	distance = 7.0f;	heightDamping = 2.0f;	rotationDamping = 3.0f;
			}else if(GameGlobals.player_vehicle == 8){ height = 4.0f;	distance = 7.0f;	heightDamping = 2.0f;	rotationDamping = 3.0f;
			}else{ height = 4.0f;	distance = 8.0f;	heightDamping = 2.0f;	rotationDamping = 3.0f; }
		}
	}
	
	// Update is called once per frame
	void LateUpdate()
	{
		if(!target)
			return;
		
		m_wantedRotationAngle = target.eulerAngles.y;
		m_wantedHeight = target.position.y + height;
		m_currentRotationAngle = transform.eulerAngles.y;
		m_currentHeight = transform.position.y;
		
		// The factor is damping times deltaTime. At 60 fps, 3 × 0.0167 ≈ 0.05, so about 5% of the
		// remaining yaw gap closes each frame. LerpAngle takes the short way across 0/360.
		m_currentRotationAngle = Mathf.LerpAngle(m_currentRotationAngle, m_wantedRotationAngle, rotationDamping * Time.deltaTime);
		m_currentHeight = Mathf.Lerp(m_currentHeight, m_wantedHeight, heightDamping * Time.deltaTime);
		
		m_currentRotation = Quaternion.Euler(0, m_currentRotationAngle, 0);
		transform.position = target.position;
		
		// The offset uses only the eased yaw, so the target's pitch and roll do not move the
		// camera. The next line then replaces the height with the eased value.
		transform.position -= m_currentRotation * Vector3.forward * distance;
		
		transform.position = new Vector3(transform.position.x, m_currentHeight, transform.position.z);
		
		// LookAt runs after positioning, so the camera's pitch comes from the height difference to
		// the target.
		transform.LookAt(target);
	}
}
