// Stand-in for Edy's Vehicle Physics CarControl (no Unity here): a kinematic bicycle model on the Rigidbody's velocity and rotation.
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CarControl : MonoBehaviour
{
	public float steerInput, motorInput, brakeInput, handbrakeInput;
	public int gearInput = 1;	// -1 reverse, else forward
	public float steerMax = 45f;	// degrees at steerInput 1
	public float motorMax = 4f, brakeMax = 8f, maxSpeed = 40f, wheelBase = 3.5f, grip = 8f;	// m/s², m/s², m/s, m, m/s² sideways

	Vector3 lastSet;
	bool hasLast;

	void OnDisable() { hasLast = false; }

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
		var h = new Vector3(vel.x, 0f, vel.z);
		if (hasLast)
		{
			// A body without WheelColliders slides on its collider (friction up to about g*dt a step); a car rolls, so such a loss
			// is given back. Bigger changes (a script setting the velocity, an impulse) are kept.
			var was = new Vector3(lastSet.x, 0f, lastSet.z) * Mathf.Clamp01(1f - rb.drag * dt);
			if ((h - was).magnitude <= 1.5f * Physics.gravity.magnitude * dt && h.sqrMagnitude <= was.sqrMagnitude + 1e-4f) h = was;
		}
		float v = Vector3.Dot(h, fwd);
		float drive = Mathf.Clamp(motorInput, -1f, 1f) * (gearInput < 0 ? -1f : 1f) * motorMax;
		v += drive * dt;
		float stop = Mathf.Clamp01(brakeInput) * brakeMax + Mathf.Clamp01(handbrakeInput) * brakeMax + (drive == 0f ? 0.3f : 0f);
		v = Mathf.Clamp(Mathf.MoveTowards(v, 0f, stop * dt), -maxSpeed, maxSpeed);
		float rate = v * Mathf.Tan(Mathf.Clamp(steerInput, -1f, 1f) * steerMax * Mathf.Deg2Rad) / wheelBase;	// rad/s
		float most = Mathf.Abs(v) > 0.1f ? grip / Mathf.Abs(v) : float.MaxValue;	// the tyres hold at most grip sideways
		float yaw = Mathf.Clamp(rate, -most, most) * Mathf.Rad2Deg * dt;
		var turn = Quaternion.AngleAxis(yaw, Vector3.up);
		t.rotation = turn * t.rotation;
		rb.velocity = lastSet = turn * fwd * v + Vector3.up * vel.y;	// no side slip
		hasLast = true;
		// This is zeroed every step, so collisions never spin or tip this car. In Edy's, the
		// Rigidbody rolls freely on its WheelColliders.
		rb.angularVelocity = Vector3.zero;
	}
}
