// Stand-in for Unity 4 Standard Assets' MouseLook (no Unity here): turns the transform from the "Mouse X"/"Mouse Y" axes.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15f, sensitivityY = 15f;
	public float minimumX = -360f, maximumX = 360f, minimumY = -60f, maximumY = 60f;
	float rotationY;

	void Update()
	{
		if (axes == RotationAxes.MouseX)
		{
			transform.Rotate(0f, Input.GetAxis("Mouse X") * sensitivityX, 0f);
			return;
		}
		rotationY = Mathf.Clamp(rotationY + Input.GetAxis("Mouse Y") * sensitivityY, minimumY, maximumY);
		float yaw = transform.localEulerAngles.y;
		if (axes == RotationAxes.MouseXAndY) yaw += Input.GetAxis("Mouse X") * sensitivityX;
		transform.localEulerAngles = new Vector3(-rotationY, yaw, 0f);
	}
}
