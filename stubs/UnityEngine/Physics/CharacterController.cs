// Stand-in for Unity 4's UnityEngine.CharacterController, CollisionFlags and ControllerColliderHit (engine stand-in; no Unity here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public class ControllerColliderHit
	{
		internal CharacterController m_Controller;
		internal Collider m_Collider;
		internal Vector3 m_Point, m_Normal, m_MoveDirection;
		internal float m_MoveLength;
		public CharacterController controller { get { return m_Controller; } }
		public Collider collider { get { return m_Collider; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
		public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Vector3 point { get { return m_Point; } }
		public Vector3 normal { get { return m_Normal; } }
		public Vector3 moveDirection { get { return m_MoveDirection; } }
		public float moveLength { get { return m_MoveLength; } }
	}

	// A vertical capsule. Move: a capsule sweep for the horizontal part (raised by stepOffset, slides along what it hits),
	// then a ray down (or up) from the capsule centre for the vertical part: it stands on the first collider below.
	public class CharacterController : Collider
	{
		/// <summary>
		/// Move never reads slopeLimit, skinWidth or minMoveDistance. Unlike Unity, the controller
		/// climbs any slope, and a motion below minMoveDistance still moves it.
		/// </summary>
		public float radius = 0.5f, height = 2f, slopeLimit = 45f, stepOffset = 0.3f, skinWidth = 0.08f, minMoveDistance;
		public Vector3 center;
		public bool detectCollisions = true;
		Vector3 vel;
		bool grounded;
		CollisionFlags flags;
		float fallSpeed;
		public Vector3 velocity { get { return vel; } }
		public bool isGrounded { get { return grounded; } }
		public CollisionFlags collisionFlags { get { return flags; } }

		internal override void GetBox(out Vector3 c, out Quaternion r, out Vector3 h) { CapsuleBox(center, radius, height, 1, out c, out r, out h); }

		public CollisionFlags Move(Vector3 motion)
		{
			if (!enabled || go == null || !go.activeInHierarchy) return CollisionFlags.None;
			// This fixed gap takes the place of skinWidth, which Unity uses to keep the capsule
			// apart from what it touches.
			const float skin = 0.01f;
			var t = transform;
			Vector3 start = t.position, pos = start;
			Vector3 c, h; Quaternion r;
			GetBox(out c, out r, out h);
			float rad = Math.Min(h.x, h.z), hh = h.y;
			var offset = c - start;
			int mask = Physics.CollisionMask(go.layer);
			Func<Collider, bool> skip = o => o == this || Physics.Ignored(o, this);
			var hits = new List<ControllerColliderHit>();
			CollisionFlags fl = CollisionFlags.None;
			RaycastHit hit;

			var rest = new Vector3(motion.x, 0f, motion.z);
			for (int i = 0; i < 3 && rest.sqrMagnitude > 1e-12f; i++)
			{
				var cc = pos + offset;
				float len = rest.magnitude;
				var dir = rest / len;
				float top = hh - rad, low = Math.Min(-hh + rad + stepOffset, top);
				if (!Physics.Cast(cc + Vector3.up * low, cc + Vector3.up * top, rad, dir, len + skin, mask, skip, null, out hit)) { pos += rest; break; }
				float go2 = Math.Min(Math.Max(0f, hit.m_Distance - skin), len);
				pos += dir * go2;
				fl |= CollisionFlags.Sides;
				hits.Add(new ControllerColliderHit { m_Controller = this, m_Collider = hit.m_Collider, m_Point = hit.m_Point, m_Normal = hit.m_Normal, m_MoveDirection = dir, m_MoveLength = len });
				var n = new Vector3(hit.m_Normal.x, 0f, hit.m_Normal.z);
				rest = dir * (len - go2);
				if (n.sqrMagnitude < 1e-8f) break;
				n.Normalize();
				rest -= n * Vector3.Dot(rest, n);
			}

			float dy = motion.y;
			var ctr = pos + offset;
			if (dy <= 0f)
			{
				if (Physics.Cast(ctr, ctr, 0f, Vector3.down, hh - dy + skin, mask, skip, null, out hit))
				{
					pos.y += hit.m_Point.y - (ctr.y - hh);
					fl |= CollisionFlags.Below;
					hits.Add(new ControllerColliderHit { m_Controller = this, m_Collider = hit.m_Collider, m_Point = hit.m_Point, m_Normal = hit.m_Normal, m_MoveDirection = Vector3.down, m_MoveLength = -dy });
				}
				else pos.y += dy;
			}
			else if (Physics.Cast(ctr, ctr, 0f, Vector3.up, hh + dy, mask, skip, null, out hit))
			{
				pos.y += Math.Max(0f, hit.m_Distance - hh - skin);
				fl |= CollisionFlags.Above;
			}
			else pos.y += dy;

			t.position = pos;
			vel = Time.deltaTime > 0f ? (pos - start) / Time.deltaTime : Vector3.zero;
			flags = fl;
			grounded = (fl & CollisionFlags.Below) != 0;
			foreach (var x in hits) go.SendMessage("OnControllerColliderHit", x, SendMessageOptions.DontRequireReceiver);
			return fl;
		}

		// Speed in m/s; its y is ignored and gravity builds up while not grounded.
		public bool SimpleMove(Vector3 speed)
		{
			float dt = Time.deltaTime;
			fallSpeed = grounded ? Physics.gravity.y * dt : fallSpeed + Physics.gravity.y * dt;
			Move(new Vector3(speed.x * dt, fallSpeed * dt, speed.z * dt));
			return grounded;
		}
	}
}
