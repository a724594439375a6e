// Stand-in for Unity 4 Standard Assets' CharacterMotor (no Unity here): walks, falls and jumps its CharacterController
// and goes with the platform it stands on.
using UnityEngine;

public class CharacterMotorMovement
{
	public float maxForwardSpeed = 10f, maxSidewaysSpeed = 10f, maxBackwardsSpeed = 10f;
	public float maxGroundAcceleration = 30f, maxAirAcceleration = 20f, gravity = 10f, maxFallSpeed = 20f;
	public Vector3 velocity;
}

public class CharacterMotorJumping
{
	public bool enabled = true;
	public float baseHeight = 1f;
}

[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
	public bool canControl = true;
	public Vector3 inputMoveDirection;
	public bool inputJump;
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();
	public bool grounded = true;
	bool lastJump;
	// The moving platform, as Unity's: what it last stood on and its point on it; when that moves, the character goes with it.
	Transform platform;
	Vector3 platformLocal, platformGlobal;

	void FixedUpdate()
	{
		var controller = GetComponent<CharacterController>();
		if (controller == null) return;
		float dt = Time.fixedDeltaTime;
		var vel = movement.velocity;
		var h = new Vector3(vel.x, 0f, vel.z);
		h = Vector3.MoveTowards(h, canControl ? DesiredVelocity() : Vector3.zero, (grounded ? movement.maxGroundAcceleration : movement.maxAirAcceleration) * dt);
		float vy = vel.y;
		bool jump = inputJump && !lastJump;
		lastJump = inputJump;
		if (grounded && jump && jumping.enabled && canControl) { vy = Mathf.Sqrt(2f * jumping.baseHeight * movement.gravity); grounded = false; }
		vy = Mathf.Max(vy - movement.gravity * dt, -movement.maxFallSpeed);
		vel = h + Vector3.up * vy;
		var carried = platform != null ? platform.TransformPoint(platformLocal) - platformGlobal : Vector3.zero;
		if (grounded && carried != Vector3.zero) controller.Move(carried);
		platform = null;
		grounded = (controller.Move(vel * dt) & CollisionFlags.Below) != 0;
		if (platform != null) platformLocal = platform.InverseTransformPoint(platformGlobal = transform.position);
		if (grounded && vel.y < 0f) vel.y = 0f;
		movement.velocity = vel;
	}

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.normal.y > 0f && hit.moveDirection.y < 0f) platform = hit.transform;
	}

	// Input direction scaled to the speed ellipse of forward/backwards/sideways speeds, in world space.
	Vector3 DesiredVelocity()
	{
		var local = transform.InverseTransformDirection(inputMoveDirection);
		local.y = 0f;
		if (local.sqrMagnitude < 1e-8f) return Vector3.zero;
		var d = local.normalized;
		float fb = d.z > 0f ? movement.maxForwardSpeed : movement.maxBackwardsSpeed, side = movement.maxSidewaysSpeed;
		float ex = side > 0f ? d.x / side : 0f, ez = fb > 0f ? d.z / fb : 0f;
		float q = ex * ex + ez * ez;
		float speed = q > 0f ? 1f / Mathf.Sqrt(q) : 0f;
		return transform.TransformDirection(Vector3.ClampMagnitude(local, 1f) * speed);
	}
}
