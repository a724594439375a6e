// Stand-in for Unity 4 Standard Assets' FPSInputController (no Unity here): feeds the "Horizontal"/"Vertical" axes and "Jump" to the CharacterMotor.
using UnityEngine;

[RequireComponent(typeof(CharacterMotor))]
public class FPSInputController : MonoBehaviour
{
	CharacterMotor motor;

	void Awake() { motor = GetComponent<CharacterMotor>(); }

	void Update()
	{
		var dir = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
		float len = dir.magnitude;
		if (len > 0f)
		{
			len = Mathf.Min(1f, len);
			dir = dir.normalized * (len * len);	// finer control near the centre
		}
		if (motor == null) motor = GetComponent<CharacterMotor>();
		motor.inputMoveDirection = transform.rotation * dir;
		motor.inputJump = Input.GetButton("Jump");
	}
}
