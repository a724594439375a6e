// Stand-in for Unity 4's UnityEngine.WheelCollider, WheelHit and WheelFrictionCurve (engine stand-in; no Unity here).
using System;

namespace UnityEngine
{
	public struct WheelFrictionCurve
	{
		public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
	}

	public struct WheelHit
	{
		public Collider collider;
		public Vector3 point, normal, forwardDir, sidewaysDir;
		public float force, forwardSlip, sidewaysSlip;
	}

	// A ray along the wheel's -up of length suspensionDistance + radius. The Rigidbody above it turns grounded wheels into
	// contact impulses (support, motor, brake, side grip) each fixed step; see Rigidbody.SolveWheels. Queries never hit wheels.
	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, suspensionDistance = 0.3f, mass = 1f;
		public JointSpring suspensionSpring = new JointSpring { spring = 5500f, damper = 1000f, targetPosition = 0.5f };
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { extremumSlip = 1f, extremumValue = 20000f, asymptoteSlip = 2f, asymptoteValue = 10000f, stiffness = 1f };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { extremumSlip = 1f, extremumValue = 20000f, asymptoteSlip = 2f, asymptoteValue = 10000f, stiffness = 1f };
		public float motorTorque, brakeTorque, steerAngle;
		internal bool grounded;
		internal WheelHit groundHit;
		internal float rpmValue, hitDistance;
		public float rpm { get { return rpmValue; } }
		public bool isGrounded { get { return grounded; } }
		public bool GetGroundHit(out WheelHit hit) { hit = groundHit; return grounded; }

		internal override void GetBox(out Vector3 c, out Quaternion r, out Vector3 h) { CapsuleBox(center, radius, 0f, 1, out c, out r, out h); }
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal Vector3 SteeredForward { get { var t = transform; return Quaternion.AngleAxis(steerAngle, t.up) * t.forward; } }

		// Casts the suspension ray against the colliders not attached to the wheel's own body.
		internal bool Probe(Rigidbody body)
		{
			grounded = false;
			if (!enabled || go == null || !go.activeInHierarchy) return false;
			var up = transform.up;
			RaycastHit h;
			if (!Physics.Cast(WorldCenter, WorldCenter, 0f, -up, suspensionDistance + radius, Physics.CollisionMask(go.layer),
				c => c == this || (body != null && c.attachedRigidbody == body) || Physics.Ignored(c, this), null, out h)) return false;
			grounded = true;
			hitDistance = h.m_Distance;
			var f = Vector3.ProjectOnPlane(SteeredForward, h.m_Normal).normalized;
			groundHit = new WheelHit { collider = h.m_Collider, point = h.m_Point, normal = h.m_Normal, forwardDir = f, sidewaysDir = Vector3.Cross(h.m_Normal, f) };
			return true;
		}

		internal override void EngineFixedUpdate()
		{
			if (attachedRigidbody != null) return; // the body drives its wheels
			Probe(null);
		}
	}
}
