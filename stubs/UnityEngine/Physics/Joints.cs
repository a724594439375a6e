// Stand-in for Unity 4's UnityEngine.Joint, HingeJoint, FixedJoint, SpringJoint, JointSpring, JointMotor and JointLimits (engine stand-in; no Unity here). Settings only: joints are not simulated.
namespace UnityEngine
{
	public struct JointSpring { public float spring, damper, targetPosition; }
	public struct JointMotor { public float targetVelocity, force; public bool freeSpin; }
	public struct JointLimits { public float min, max, minBounce, maxBounce; }

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, axis = Vector3.right, connectedAnchor;
		public bool autoConfigureConnectedAnchor = true;
		public float breakForce = Mathf.Infinity, breakTorque = Mathf.Infinity;
	}

	public class HingeJoint : Joint
	{
		public JointMotor motor;
		public JointLimits limits;
		public JointSpring spring;
		public bool useMotor, useLimits, useSpring;
		public float angle { get { return 0f; } }
		public float velocity { get { return 0f; } }
	}

	public class FixedJoint : Joint { }

	public class SpringJoint : Joint
	{
		public float spring = 10f, damper = 0.2f, minDistance, maxDistance;
	}
}
