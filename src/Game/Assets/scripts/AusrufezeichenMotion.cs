/*
 * Bobs the object up and down and spins it about the vertical axis each frame, rebuilding its
 * position from a base captured at start.
 */
using UnityEngine;

public class AusrufezeichenMotion : MonoBehaviour
{
	private Vector3 ausrufezeichen_pos;
	private float ausrufezeichen_rot_angle;
	private float ausrufezeichen_move_angle;

	// Use this for initialization
	void Start ()
	{
		ausrufezeichen_pos = transform.position;
		ausrufezeichen_pos.y = 0;
		ausrufezeichen_rot_angle = 0;
		ausrufezeichen_move_angle = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 new_pos = ausrufezeichen_pos;
		Vector3 new_rot = new Vector3(0, 0, 0);


		// The sine term spans ±0.25, so height swings between 1.25 and 1.75; because y was zeroed
		// at start, the placed height is ignored.
		new_pos.y= ausrufezeichen_pos.y + (Mathf.Sin(ausrufezeichen_move_angle) * 0.25f) + 1.5f;
		ausrufezeichen_move_angle += 3 * Time.deltaTime % 360;

		new_rot.y = ausrufezeichen_rot_angle;
		ausrufezeichen_rot_angle += 60 * Time.deltaTime % 360;

		transform.position = new_pos;
		transform.localEulerAngles = new_rot;
		transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
	}
}
