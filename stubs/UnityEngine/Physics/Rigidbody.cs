// Stand-in for Unity 4's UnityEngine.Rigidbody, ForceMode, RigidbodyConstraints, RigidbodyInterpolation, CollisionDetectionMode and ConstantForce (engine stand-in; no Unity here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }

	// Integrates its own velocity in EngineFixedUpdate (semi-implicit Euler about the centre of mass). Contacts:
	// grounded WheelColliders below it (impulses), and a plain ground clamp of its collider bounds. No body-body collisions.
	public class Rigidbody : Component
	{
		Vector3 vel, angVel, force, torque, dv, dw, angAcc;
		float massValue = 1f;
		bool sleeping, comSet, inertiaSet;
		int measured = -1;
		Vector3 com, inertia, inertiaPerMass;
		public float drag, angularDrag = 0.05f, maxAngularVelocity = 7f, sleepVelocity = 0.15f, sleepAngularVelocity = 0.14f;
		public bool useGravity = true, isKinematic, detectCollisions = true;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		public int solverIterationCount = 6;
		public Quaternion inertiaTensorRotation = Quaternion.identity;

		public Vector3 velocity { get { return vel; } set { vel = value; sleeping = false; } }
		public Vector3 angularVelocity { get { return angVel; } set { angVel = value; sleeping = false; } }
		public float mass { get { return massValue; } set { massValue = Math.Max(value, 1e-7f); } }
		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
		}
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		/// <summary>
		/// MovePosition and MoveRotation (next line) set the transform at once. Unity applies them
		/// during the next physics step instead.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
		// Local offset (no scale) from the transform's origin; by default the centre of the attached colliders' box.
		public Vector3 centerOfMass { get { Measure(); return com; } set { com = value; comSet = true; } }
		public Vector3 worldCenterOfMass { get { var t = transform; return t.position + t.rotation * centerOfMass; } }
		public Vector3 inertiaTensor { get { if (inertiaSet) return inertia; Measure(); return inertiaPerMass * massValue; } set { inertia = value; inertiaSet = true; } }

		/// <summary>
		/// A body goes to sleep here only through Sleep(), because EngineFixedUpdate never sets
		/// sleeping. Unity also puts a body to sleep by itself once its speeds stay below the sleep
		/// thresholds.
		/// </summary>
		public void Sleep() { sleeping = true; vel = angVel = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }

		// ---- forces, applied at the next fixed step ----
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) force += f;
			else if (mode == ForceMode.Acceleration) force += f * massValue;
			else if (mode == ForceMode.Impulse) dv += f / massValue;
			else dv += f;
			sleeping = false;
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(f), mode); }
		public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeForce(new Vector3(x, y, z), mode); }
		public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) torque += t;
			else if (mode == ForceMode.Acceleration) angAcc += t;
			else if (mode == ForceMode.Impulse) dw += InvI(t, transform.rotation, inertiaTensor);
			else dw += t;
			sleeping = false;
		}
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddRelativeTorque(Vector3 t, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(t), mode); }
		public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeTorque(new Vector3(x, y, z), mode); }
		public void AddForceAtPosition(Vector3 f, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Acceleration) { f *= massValue; mode = ForceMode.Force; }
			else if (mode == ForceMode.VelocityChange) { f *= massValue; mode = ForceMode.Impulse; }
			AddForce(f, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, f), mode);
		}
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			var c = worldCenterOfMass;
			float dist = (c - explosionPosition).magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float k = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			AddForce((c - (explosionPosition - Vector3.up * upwardsModifier)).normalized * (explosionForce * k), mode);
		}
		public Vector3 GetPointVelocity(Vector3 worldPoint) { return vel + Vector3.Cross(angVel, worldPoint - worldCenterOfMass); }
		public Vector3 GetRelativePointVelocity(Vector3 relativePoint) { return GetPointVelocity(transform.TransformPoint(relativePoint)); }
		public void SetDensity(float density)
		{
			float v = 0f;
			foreach (var c in OwnColliders()) { Vector3 bc, h; Quaternion r; c.GetBox(out bc, out r, out h); v += 8f * h.x * h.y * h.z; }
			if (v > 0f) mass = density * v;
		}
		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			var own = OwnColliders();
			if (own.Count == 0) return transform.position;
			var b = Union(own);
			return Vector3.Max(b.min, Vector3.Min(b.max, position));
		}

		// ---- helpers ----
		internal List<Collider> OwnColliders()
		{
			var list = new List<Collider>();
			foreach (var c in GetComponentsInChildren<Collider>())
				if (!(c is WheelCollider) && !c.isTrigger && c.enabled && c.attachedRigidbody == this) list.Add(c);
			return list;
		}
		static Bounds Union(List<Collider> cs) { var b = cs[0].bounds; for (int i = 1; i < cs.Count; i++) b.Encapsulate(cs[i].bounds); return b; }
		// Default centre of mass and inertia: a solid box around the attached colliders, in body axes; redone when colliders change.
		void Measure()
		{
			if (measured == Physics.version) return;
			measured = Physics.version;
			var t = transform;
			var ir = Quaternion.Inverse(t.rotation); var p = t.position;
			bool any = false; Vector3 lo = Vector3.zero, hi = Vector3.zero;
			foreach (var c in OwnColliders())
			{
				Vector3 bc, h; Quaternion r;
				c.GetBox(out bc, out r, out h);
				var rel = ir * r; var lc = ir * (bc - p);
				var e = Physics.Abs(rel * new Vector3(h.x, 0f, 0f)) + Physics.Abs(rel * new Vector3(0f, h.y, 0f)) + Physics.Abs(rel * new Vector3(0f, 0f, h.z));
				if (!any) { lo = lc - e; hi = lc + e; any = true; }
				else { lo = Vector3.Min(lo, lc - e); hi = Vector3.Max(hi, lc + e); }
			}
			var half = any ? (hi - lo) * 0.5f : new Vector3(0.5f, 0.5f, 0.5f);
			if (!comSet) com = any ? (lo + hi) * 0.5f : Vector3.zero;
			inertiaPerMass = new Vector3(half.y * half.y + half.z * half.z, half.x * half.x + half.z * half.z, half.x * half.x + half.y * half.y) / 3f;
		}
		Vector3 InvI(Vector3 x, Quaternion rot, Vector3 I)
		{
			var r = rot * inertiaTensorRotation;
			var l = Quaternion.Inverse(r) * x;
			return r * new Vector3(I.x > 0f ? l.x / I.x : 0f, I.y > 0f ? l.y / I.y : 0f, I.z > 0f ? l.z / I.z : 0f);
		}
		void ClearForces() { force = torque = dv = dw = angAcc = Vector3.zero; }

		internal override void EngineFixedUpdate()
		{
			float dt = Time.fixedDeltaTime;
			if (dt <= 0f) return;
			if (isKinematic || sleeping) { ClearForces(); return; }
			var t = transform;
			var rot = t.rotation; var I = inertiaTensor; var comLocal = centerOfMass;
			var comW = t.position + rot * comLocal;
			vel += force / massValue * dt + dv;
			angVel += InvI(torque, rot, I) * dt + angAcc * dt + dw;
			if (useGravity) vel += Physics.gravity * dt;
			ClearForces();
			SolveWheels(dt, comW, rot, I);
			vel *= Mathf.Clamp01(1f - drag * dt);
			angVel *= Mathf.Clamp01(1f - angularDrag * dt);
			if (angVel.magnitude > maxAngularVelocity) angVel = angVel.normalized * maxAngularVelocity;
			var cs = constraints;
			if ((cs & RigidbodyConstraints.FreezePositionX) != 0) vel.x = 0f;
			if ((cs & RigidbodyConstraints.FreezePositionY) != 0) vel.y = 0f;
			if ((cs & RigidbodyConstraints.FreezePositionZ) != 0) vel.z = 0f;
			if ((cs & RigidbodyConstraints.FreezeRotationX) != 0) angVel.x = 0f;
			if ((cs & RigidbodyConstraints.FreezeRotationY) != 0) angVel.y = 0f;
			if ((cs & RigidbodyConstraints.FreezeRotationZ) != 0) angVel.z = 0f;
			comW += vel * dt;
			float w = angVel.magnitude;
			if (w > 1e-9f) rot = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angVel / w) * rot;
			t.rotation = rot;
			t.position = comW - rot * comLocal;
			GroundClamp(dt);
		}

		// ---- wheels: sequential impulses at the contact points (support towards the rest travel, side grip, brake; motor as a push) ----
		struct Contact { public WheelCollider w; public Vector3 r, n, f, s; public float mn, mf, ms, bias, brake, muS, an, af, asd; }
		float Meff(Vector3 r, Vector3 d, Quaternion rot, Vector3 I)
		{
			float k = 1f / massValue + Vector3.Dot(Vector3.Cross(InvI(Vector3.Cross(r, d), rot, I), r), d);
			return k > 1e-12f ? 1f / k : 0f;
		}
		void Push(Vector3 j, Vector3 r, Quaternion rot, Vector3 I) { vel += j / massValue; angVel += InvI(Vector3.Cross(r, j), rot, I); }
		Vector3 PointVel(Vector3 r) { return vel + Vector3.Cross(angVel, r); }

		bool SolveWheels(float dt, Vector3 comW, Quaternion rot, Vector3 I)
		{
			var wheels = GetComponentsInChildren<WheelCollider>();
			if (wheels.Length == 0) return false;
			var list = new List<Contact>();
			foreach (var w in wheels)
			{
				if (w.attachedRigidbody != this) continue;
				if (!w.Probe(this)) { w.rpmValue *= 0.98f; continue; }
				var h = w.groundHit;
				float rad = Math.Max(w.radius, 0.01f), tp = w.suspensionSpring.targetPosition;
				float ride = w.suspensionDistance * (tp > 0f ? Math.Min(tp, 1f) : 0.5f); // rest travel; 0 is taken as mid-travel
				var c = new Contact { w = w, r = h.point - comW, n = w.transform.up, f = h.forwardDir, s = h.sidewaysDir };
				c.mn = Meff(c.r, c.n, rot, I); c.mf = Meff(c.r, c.f, rot, I); c.ms = Meff(c.r, c.s, rot, I);
				// The support impulse never reads suspensionSpring.spring or damper, unlike Unity,
				// whose suspension force comes from them. Instead it steers the wheel toward rest
				// travel at a fifth of the gap per step. For example, with suspensionDistance 0.3,
				// radius 0.5, hitDistance 0.7 and ride 0.15, the gap is -0.05; at dt 0.02 that
				// makes bias -0.5 m/s.
				c.bias = (w.suspensionDistance + w.radius - w.hitDistance - ride) * 0.2f / dt;
				c.brake = Math.Abs(w.brakeTorque) / rad * dt;
				c.muS = w.sidewaysFriction.stiffness;
				Push(c.f * (w.motorTorque / rad * dt), c.r, rot, I);
				list.Add(c);
			}
			for (int it = 0; it < 8; it++)
				for (int i = 0; i < list.Count; i++)
				{
					var c = list[i];
					float old = c.an;
					c.an = Math.Max(0f, old + c.mn * (c.bias - Vector3.Dot(PointVel(c.r), c.n)));
					Push(c.n * (c.an - old), c.r, rot, I);
					// Side grip, and forward grip below, are capped at stiffness times the support
					// impulse. The friction curves' extremum and asymptote points are never read
					// here, whereas Unity shapes wheel friction by those slip curves.
					float lim = c.muS * c.an;
					old = c.asd;
					c.asd = Mathf.Clamp(old - c.ms * Vector3.Dot(PointVel(c.r), c.s), -lim, lim);
					Push(c.s * (c.asd - old), c.r, rot, I);
					lim = Math.Min(c.brake + 0.015f * c.an, c.w.forwardFriction.stiffness * c.an); // brake plus rolling resistance
					old = c.af;
					c.af = Mathf.Clamp(old - c.mf * Vector3.Dot(PointVel(c.r), c.f), -lim, lim);
					Push(c.f * (c.af - old), c.r, rot, I);
					list[i] = c;
				}
			foreach (var c in list)
			{
				var pv = PointVel(c.r);
				float vf = Vector3.Dot(pv, c.f);
				// rpm follows the contact's forward ground speed, and wheel mass plays no part. In
				// Unity, by contrast, the wheel's spin has its own inertia and can slip against
				// the ground. Also, forwardSlip below holds a force (impulse over dt) and
				// sidewaysSlip a sideways speed, rather than Unity's slip values.
				c.w.rpmValue = vf / (2f * Mathf.PI * Math.Max(c.w.radius, 0.01f)) * 60f;
				c.w.groundHit.force = c.an / dt;
				c.w.groundHit.forwardSlip = c.af / dt;
				c.w.groundHit.sidewaysSlip = Vector3.Dot(pv, c.s);
			}
			return list.Count > 0;
		}

		// ---- plain ground contact, on wheels or not: the bottom of the collider bounds rests on what is below ----
		void GroundClamp(float dt)
		{
			var own = OwnColliders();
			if (own.Count == 0) return;
			var b = Union(own);
			RaycastHit h;
			if (!Physics.Cast(b.center, b.center, 0f, Vector3.down, b.extents.y + 0.01f, Physics.CollisionMask(go.layer), c => c.attachedRigidbody == this, null, out h)) return;
			float pen = b.extents.y - h.m_Distance;
			if (pen > 0f) transform.position += Vector3.up * pen;
			var n = h.m_Normal;
			float vn = Vector3.Dot(vel, n);
			if (vn < 0f) vel -= n * vn;
			// sliding friction only with a PhysicMaterial set: a script-driven car resting on its body box must still move
			var mat = own[0].sharedMaterial;
			if (mat != null)
			{
				float dec = mat.dynamicFriction * Physics.gravity.magnitude * dt;
				var vt = vel - n * Vector3.Dot(vel, n);
				vel -= vt.magnitude <= dec ? vt : vt.normalized * dec;
			}
			angVel *= Mathf.Clamp01(1f - 5f * dt);
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force, relativeForce, torque, relativeTorque;
		internal override void EngineFixedUpdate()
		{
			var rb = GetComponent<Rigidbody>();
			if (rb == null) return;
			rb.AddForce(force); rb.AddRelativeForce(relativeForce); rb.AddTorque(torque); rb.AddRelativeTorque(relativeTorque);
		}
	}
}
