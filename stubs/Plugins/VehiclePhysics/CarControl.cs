// Stand-in for Edy's Vehicle Physics CarControl (no Unity here): a kinematic bicycle model on the Rigidbody's velocity and rotation.
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CarControl : MonoBehaviour
{
	public float steerInput, motorInput, brakeInput, handbrakeInput;
	public int gearInput = 1;	// -1 reverse, else forward
	public float steerMax = 45f;	// degrees at steerInput 1
	public float motorMax = 4f, brakeMax = 8f, maxSpeed = 40f, wheelBase = 3.5f;	// m/s², m/s², m/s, m

	void FixedUpdate()
	{
		var rb = rigidbody;
		if (rb == null || rb.isKinematic) return;
		float dt = Time.fixedDeltaTime;
		var t = transform;
		var fwd = t.forward;
		fwd.y = 0;
		if (fwd.sqrMagnitude < 1e-6f) return;
		fwd.Normalize();
		var vel = rb.velocity;
		float v = Vector3.Dot(vel, fwd);
		float drive = Mathf.Clamp(motorInput, -1f, 1f) * (gearInput < 0 ? -1f : 1f) * motorMax;
		v += drive * dt;
		float stop = Mathf.Clamp01(brakeInput) * brakeMax + Mathf.Clamp01(handbrakeInput) * brakeMax + (drive == 0f ? 0.3f : 0f);
		v = Mathf.Clamp(Mathf.MoveTowards(v, 0f, stop * dt), -maxSpeed, maxSpeed);
		float yaw = v * Mathf.Tan(Mathf.Clamp(steerInput, -1f, 1f) * steerMax * Mathf.Deg2Rad) / wheelBase * Mathf.Rad2Deg * dt;
		var turn = Quaternion.AngleAxis(yaw, Vector3.up);
		t.rotation = turn * t.rotation;
		rb.velocity = turn * fwd * v + Vector3.up * vel.y;	// no side slip
		rb.angularVelocity = Vector3.zero;
	}
}
