// Stand-in for Unity 4's UnityEngine.Physics, RaycastHit, Collision and ContactPoint (engine stand-in; no Unity here): scene queries against the colliders' shapes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Vector3 m_Point, m_Normal;
		internal float m_Distance;
		internal Collider m_Collider;
		internal Vector2 m_UV, m_UV2;
		internal Vector3 m_Bary;
		internal int m_Triangle;
		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Collider collider { get { return m_Collider; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
		public Transform transform { get { var r = rigidbody; return r != null ? r.transform : m_Collider != null ? m_Collider.transform : null; } }
		public Vector3 barycentricCoordinate { get { return m_Bary; } set { m_Bary = value; } }
		public int triangleIndex { get { return m_Triangle; } }
		// Only a MeshCollider whose mesh has the UV set gives texture coordinates (else zero), as in Unity.
		public Vector2 textureCoord { get { return m_UV; } }
		public Vector2 textureCoord2 { get { return m_UV2; } }
		/// <summary>
		/// lightmapCoord returns the raw second UV set here. Unity also applies the hit renderer's
		/// lightmap tiling and offset to it, so the two agree only for a renderer whose lightmap
		/// scale is one and offset zero.
		/// </summary>
		public Vector2 lightmapCoord { get { return m_UV2; } }
	}

	public struct ContactPoint
	{
		internal Vector3 m_Point, m_Normal;
		internal Collider m_This, m_Other;
		public Vector3 point { get { return m_Point; } }
		public Vector3 normal { get { return m_Normal; } }
		public Collider thisCollider { get { return m_This; } }
		public Collider otherCollider { get { return m_Other; } }
	}

	public class Collision
	{
		internal Vector3 m_RelativeVelocity;
		internal Collider m_Collider;
		internal ContactPoint[] m_Contacts = new ContactPoint[0];
		public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
		public Collider collider { get { return m_Collider; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
		public ContactPoint[] contacts { get { return m_Contacts; } }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
		public const int kIgnoreRaycastLayer = 4, kDefaultRaycastLayers = -5, kAllLayers = -1;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public static float bounceThreshold = 2f, sleepVelocity = 0.15f, sleepAngularVelocity = 0.14f, maxAngularVelocity = 7f;
		public static int solverIterationCount = 6;
		/// <summary>
		/// Unity 4's raycasts hit trigger colliders by default. Here, while this is false, Usable
		/// rejects triggers, so every cast and overlap in this class passes over them.
		/// </summary>
		internal static bool hitTriggers = false; // the game has no trigger logic; queries skip triggers

		// ---- collider registry: rebuilt when a collider is added or cloned; activity, layers and destruction are checked per query ----
		static readonly List<Collider> colliders = new List<Collider>();
		internal static bool dirty = true;
		internal static int version; // bumped when a collider is added or cloned
		internal static List<Collider> Colliders()
		{
			if (dirty)
			{
				dirty = false;
				colliders.Clear();
				foreach (var g in GameObject.all)
					if (!g.destroyed && !g.isAsset)
						foreach (var c in g.components) if (c is Collider col && !c.destroyed) colliders.Add(col);
			}
			return colliders;
		}
		internal static bool Usable(Collider c, int mask)
		{
			var g = c.go;
			return !c.destroyed && c.enabled && !(c is WheelCollider) && (hitTriggers || !c.isTrigger) && (object)g != null && !g.isAsset && ((1 << g.layer) & mask) != 0 && g.activeInHierarchy;
		}

		// ---- layer matrix and pair ignores (they matter for the engine's own contacts: character, wheels, bodies) ----
		static readonly int[] layerIgnore = new int[32];
		static readonly HashSet<long> pairIgnore = new HashSet<long>();
		static long Pair(Collider a, Collider b) { int x = a.GetInstanceID(), y = b.GetInstanceID(); return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x; }
		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (ignore) { layerIgnore[layer1] |= 1 << layer2; layerIgnore[layer2] |= 1 << layer1; }
			else { layerIgnore[layer1] &= ~(1 << layer2); layerIgnore[layer2] &= ~(1 << layer1); }
		}
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return (layerIgnore[layer1] & (1 << layer2)) != 0; }
		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (ignore) pairIgnore.Add(Pair(collider1, collider2)); else pairIgnore.Remove(Pair(collider1, collider2));
		}
		internal static int CollisionMask(int layer) { return ~layerIgnore[layer & 31]; }
		internal static bool Ignored(Collider a, Collider b) { return pairIgnore.Count > 0 && pairIgnore.Contains(Pair(a, b)); }

		// ---- casts: a ray (radius 0, p1 == p2) or a swept sphere/capsule; nearest hit in `best`, all hits in `all` if given ----
		internal static bool Cast(Vector3 p1, Vector3 p2, float radius, Vector3 dir, float max, int mask, Func<Collider, bool> skip, List<RaycastHit> all, out RaycastHit best)
		{
			best = new RaycastHit();
			float dl = dir.magnitude;
			if (dl < 1e-9f || max < 0f) return false;
			dir /= dl;
			bool found = false;
			foreach (var c in Colliders())
			{
				if (!Usable(c, mask) || (skip != null && skip(c))) continue;
				RaycastHit h;
				bool hit = radius <= 0f && p1 == p2 ? c.RayShape(p1, dir, max, out h) : c.SweepBox(p1, p2, radius, dir, max, out h);
				if (!hit) continue;
				h.m_Collider = c;
				if (all != null) all.Add(h);
				if (!found || h.m_Distance < best.m_Distance) { best = h; found = true; }
			}
			return found;
		}
		static RaycastHit[] CastAll(Vector3 p1, Vector3 p2, float radius, Vector3 dir, float max, int mask)
		{
			var list = new List<RaycastHit>();
			RaycastHit h;
			Cast(p1, p2, radius, dir, max, mask, null, list, out h);
			return list.ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit h; return Cast(origin, origin, 0f, direction, distance, layerMask, null, null, out h);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, origin, 0f, direction, distance, layerMask, null, null, out hitInfo);
		}
		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(ray.origin, ray.direction, distance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray.origin, ray.origin, 0f, ray.direction, distance, layerMask, null, null, out hitInfo);
		}
		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return CastAll(ray.origin, ray.origin, 0f, ray.direction, distance, layerMask); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return CastAll(origin, origin, 0f, direction, distance, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) { return Raycast(start, end - start, (end - start).magnitude, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) { return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask); }

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, origin, radius, direction, distance, layerMask, null, null, out hitInfo);
		}
		public static bool SphereCast(Ray ray, float radius, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { RaycastHit h; return SphereCast(ray.origin, radius, ray.direction, out h, distance, layerMask); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return SphereCast(ray.origin, radius, ray.direction, out hitInfo, distance, layerMask); }
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return CastAll(ray.origin, ray.origin, radius, ray.direction, distance, layerMask); }
		public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit h; return Cast(point1, point2, radius, direction, distance, layerMask, null, null, out h);
		}
		public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(point1, point2, radius, direction, distance, layerMask, null, null, out hitInfo);
		}
		public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return CastAll(point1, point2, radius, direction, distance, layerMask); }

		// ---- overlaps ----
		internal static List<Collider> Overlap(Vector3 p1, Vector3 p2, float radius, int mask, bool firstOnly)
		{
			var list = new List<Collider>();
			foreach (var c in Colliders())
				if (Usable(c, mask) && c.Overlaps(p1, p2, radius)) { list.Add(c); if (firstOnly) break; }
			return list;
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) { return Overlap(position, position, radius, layerMask, false).ToArray(); }
		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers) { return Overlap(position, position, radius, layerMask, true).Count > 0; }
		public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask = DefaultRaycastLayers) { return Overlap(start, end, radius, layerMask, true).Count > 0; }

		// World position, rotation and lossy scale in one walk up the parents (same composition as Transform's).
		internal static void Pose(Transform t, out Vector3 p, out Quaternion r, out Vector3 s)
		{
			var up = t.parent;
			if (up == null) { p = t.localPosition; r = t.localRotation; s = t.localScale; return; }
			Vector3 pp, ps; Quaternion pr;
			Pose(up, out pp, out pr, out ps);
			p = pp + pr * Vector3.Scale(ps, t.localPosition); r = pr * t.localRotation; s = Vector3.Scale(ps, t.localScale);
		}
		// Quick reject: can a ray/sweep from o along d (length max) come within `reach` of c?
		internal static bool Near(Vector3 o, Vector3 d, float max, Vector3 c, float reach)
		{
			var oc = c - o;
			float t = Vector3.Dot(oc, d);
			t = t < 0f ? 0f : t > max ? max : t;
			return (oc - d * t).sqrMagnitude <= reach * reach;
		}

		// ---- box helpers (an oriented box: center c, rotation r, half extents h) ----
		internal static float A(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
		internal static Vector3 Axis(int i, float s) { return i == 0 ? new Vector3(s, 0f, 0f) : i == 1 ? new Vector3(0f, s, 0f) : new Vector3(0f, 0f, s); }
		// Entry distance of a ray (local origin o, local direction d) into the box of half extents h; false on a miss, or when the ray starts inside (Unity skips those).
		internal static bool RayBoxLocal(Vector3 o, Vector3 d, Vector3 h, float max, out float t, out int axis, out float sign)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			t = 0f; axis = -1; sign = 0f;
			for (int i = 0; i < 3; i++)
			{
				float oi = A(o, i), di = A(d, i), hi = A(h, i);
				if (Math.Abs(di) < 1e-12f) { if (oi < -hi || oi > hi) return false; continue; }
				float t1 = (-hi - oi) / di, t2 = (hi - oi) / di, s = -1f;
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; s = 1f; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (axis < 0 || tmin < 0f || tmin > max) return false;
			t = tmin;
			return true;
		}
	}
}
