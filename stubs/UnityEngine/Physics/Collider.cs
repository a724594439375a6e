// Stand-in for Unity 4's UnityEngine.Collider, BoxCollider, SphereCollider, CapsuleCollider, MeshCollider and PhysicMaterial (engine stand-in; no Unity here).
using System;

namespace UnityEngine
{
	public enum PhysicMaterialCombine { Average = 0, Multiply = 1, Minimum = 2, Maximum = 3 }

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness;
		public PhysicMaterialCombine frictionCombine, bounceCombine;
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
	}

	// Every shape is seen by the queries as an oriented box (GetBox); spheres and meshes refine the ray test.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial sharedMaterial;
		bool ownMaterial;
		public PhysicMaterial material
		{
			get
			{
				if (!ownMaterial) { sharedMaterial = sharedMaterial != null ? Instantiate<PhysicMaterial>(sharedMaterial) : new PhysicMaterial(); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
		internal override void EngineAwake() { Physics.dirty = true; Physics.version++; }
		internal override void OnCloned() { Physics.dirty = true; Physics.version++; }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent) { var r = t.gameObject.GetComponent<Rigidbody>(); if (r != null) return r; }
				return null;
			}
		}

		// Oriented box in world space: center, rotation, half extents. Default: the transform's unit box.
		internal virtual void GetBox(out Vector3 c, out Quaternion r, out Vector3 h)
		{
			Vector3 s;
			Physics.Pose(transform, out c, out r, out s);
			h = Physics.Abs(s) * 0.5f;
		}
		internal void LocalBox(Vector3 center, Vector3 size, out Vector3 c, out Quaternion r, out Vector3 h)
		{
			Vector3 p, s;
			Physics.Pose(transform, out p, out r, out s);
			c = p + r * Vector3.Scale(s, center); h = Physics.Abs(Vector3.Scale(size, s)) * 0.5f;
		}
		// Capsule (or sphere) box along local axis `dir`; Unity scales the radius by the largest other axis.
		internal void CapsuleBox(Vector3 center, float radius, float height, int dir, out Vector3 c, out Quaternion r, out Vector3 h)
		{
			Vector3 p, s;
			Physics.Pose(transform, out p, out r, out s);
			c = p + r * Vector3.Scale(s, center);
			s = Physics.Abs(s);
			float sa = Physics.A(s, dir), so = Math.Max(Physics.A(s, (dir + 1) % 3), Physics.A(s, (dir + 2) % 3));
			float rr = Math.Abs(radius) * so, hh = Math.Max(Math.Abs(height) * sa * 0.5f, rr);
			h = new Vector3(rr, rr, rr) + Physics.Axis(dir, hh - rr);
		}

		public Bounds bounds
		{
			get
			{
				Vector3 c, h; Quaternion r;
				GetBox(out c, out r, out h);
				var e = Physics.Abs(r * new Vector3(h.x, 0f, 0f)) + Physics.Abs(r * new Vector3(0f, h.y, 0f)) + Physics.Abs(r * new Vector3(0f, 0f, h.z));
				return new Bounds(c, e * 2f);
			}
		}
		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			var b = bounds;
			return Vector3.Max(b.min, Vector3.Min(b.max, position));
		}
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			if (!RayShape(ray.origin, ray.direction, distance, out hitInfo)) return false;
			hitInfo.m_Collider = this;
			return true;
		}

		// Ray test (d normalized). A ray starting inside the shape does not hit it, as in Unity.
		internal virtual bool RayShape(Vector3 o, Vector3 d, float max, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 c, h; Quaternion r;
			GetBox(out c, out r, out h);
			if (!Physics.Near(o, d, max, c, h.magnitude)) return false;
			var ir = Quaternion.Inverse(r);
			float t, s; int axis;
			if (!Physics.RayBoxLocal(ir * (o - c), ir * d, h, max, out t, out axis, out s)) return false;
			hit.m_Distance = t; hit.m_Point = o + d * t; hit.m_Normal = r * Physics.Axis(axis, s);
			return true;
		}
		// Sphere (p1 == p2) or capsule swept along d: the box grown by the radius and the segment's extent. Shapes overlapping at the start are not hit, as in Unity.
		internal bool SweepBox(Vector3 p1, Vector3 p2, float radius, Vector3 d, float max, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 c, h; Quaternion r;
			GetBox(out c, out r, out h);
			var mid = (p1 + p2) * 0.5f;
			if (!Physics.Near(mid, d, max, c, h.magnitude + (p2 - p1).magnitude * 0.5f + radius)) return false;
			var ir = Quaternion.Inverse(r);
			var grown = h + Physics.Abs(ir * (p2 - p1)) * 0.5f + new Vector3(radius, radius, radius);
			float t, s; int axis;
			if (!Physics.RayBoxLocal(ir * (mid - c), ir * d, grown, max, out t, out axis, out s)) return false;
			var lp = Vector3.Max(-h, Vector3.Min(h, ir * (mid + d * t - c)));
			hit.m_Distance = t; hit.m_Point = c + r * lp; hit.m_Normal = r * Physics.Axis(axis, s);
			return true;
		}
		// Sphere (p1 == p2) or capsule overlap: exact for a sphere against the box, conservative at the corners for a capsule.
		internal virtual bool Overlaps(Vector3 p1, Vector3 p2, float radius)
		{
			Vector3 c, h; Quaternion r;
			GetBox(out c, out r, out h);
			var seg = p2 - p1;
			if (!Physics.Near(p1, seg.normalized, seg.magnitude, c, h.magnitude + radius)) return false;
			var ir = Quaternion.Inverse(r);
			Vector3 a = ir * (p1 - c), b = ir * (p2 - c);
			if ((a - b).sqrMagnitude < 1e-12f) return (Vector3.Max(-h, Vector3.Min(h, a)) - a).sqrMagnitude <= radius * radius;
			float t0 = 0f, t1 = 1f;
			for (int i = 0; i < 3; i++)
			{
				float ai = Physics.A(a, i), di = Physics.A(b, i) - ai, hi = Physics.A(h, i) + radius;
				if (Math.Abs(di) < 1e-12f) { if (ai < -hi || ai > hi) return false; continue; }
				float ta = (-hi - ai) / di, tb = (hi - ai) / di;
				if (ta > tb) { float x = ta; ta = tb; tb = x; }
				t0 = Math.Max(t0, ta); t1 = Math.Min(t1, tb);
				if (t0 > t1) return false;
			}
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }
		internal override void GetBox(out Vector3 c, out Quaternion r, out Vector3 h) { LocalBox(center, size, out c, out r, out h); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override void GetBox(out Vector3 c, out Quaternion r, out Vector3 h) { CapsuleBox(center, radius, 0f, 1, out c, out r, out h); }
		internal override bool RayShape(Vector3 o, Vector3 d, float max, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 c, h; Quaternion r;
			GetBox(out c, out r, out h);
			var oc = o - c;
			float b = Vector3.Dot(oc, d), q = oc.sqrMagnitude - h.x * h.x;
			if (q <= 0f) return false;
			float disc = b * b - q;
			if (disc < 0f) return false;
			float t = -b - Mathf.Sqrt(disc);
			if (t < 0f || t > max) return false;
			hit.m_Distance = t; hit.m_Point = o + d * t; hit.m_Normal = (hit.m_Point - c).normalized;
			return true;
		}
		internal override bool Overlaps(Vector3 p1, Vector3 p2, float radius)
		{
			Vector3 c, h; Quaternion r;
			GetBox(out c, out r, out h);
			var seg = p2 - p1;
			float l2 = seg.sqrMagnitude, u = l2 < 1e-12f ? 0f : Mathf.Clamp01(Vector3.Dot(c - p1, seg) / l2);
			float rr = h.x + radius;
			return (p1 + seg * u - c).sqrMagnitude <= rr * rr;
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		/// <summary>
		/// Rays, sweeps and overlaps all meet this capsule as its bounding box, so they can hit
		/// near the corners, where Unity's rounded capsule would be missed.
		/// </summary>
		internal override void GetBox(out Vector3 c, out Quaternion r, out Vector3 h) { CapsuleBox(center, radius, height, direction, out c, out r, out h); }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Neither flag is read here, whereas Unity collides with the convex hull of the mesh when
		/// convex is set.
		/// </summary>
		public bool convex, smoothSphereCollisions;
		/// <summary>
		/// Only rays test the triangles. Sweeps and overlaps meet the box around the mesh bounds,
		/// unlike Unity, which tests them against the mesh shape.
		/// </summary>
		internal override void GetBox(out Vector3 c, out Quaternion r, out Vector3 h)
		{
			// With no mesh, this stub falls back to the transform's unit box, while a Unity
			// MeshCollider with no mesh has no shape to hit.
			if (sharedMesh == null) { base.GetBox(out c, out r, out h); return; }
			var b = sharedMesh.bounds;
			LocalBox(b.center, b.size, out c, out r, out h);
		}
		// Rays test the mesh triangles (both faces) and give the hit's barycentric and texture coordinates.
		internal override bool RayShape(Vector3 o, Vector3 d, float max, out RaycastHit hit)
		{
			hit = new RaycastHit();
			var m = sharedMesh;
			if (m == null) return base.RayShape(o, d, max, out hit);
			var verts = m.vertices; var tris = m.triangles;
			if (verts == null || tris == null || tris.Length < 3) return base.RayShape(o, d, max, out hit);
			Vector3 bc, bh; Quaternion br;
			GetBox(out bc, out br, out bh);
			if (!Physics.Near(o, d, max, bc, bh.magnitude)) return false;
			var t = transform;
			var s = t.lossyScale;
			if (Math.Abs(s.x) < 1e-9f || Math.Abs(s.y) < 1e-9f || Math.Abs(s.z) < 1e-9f) return false;
			// the ray in mesh space; the parameter stays the world distance
			Vector3 lo = t.InverseTransformPoint(o), ld = t.InverseTransformDirection(d);
			ld = new Vector3(ld.x / s.x, ld.y / s.y, ld.z / s.z);
			float best = max; int bi = -1; float bu = 0f, bv = 0f;
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				Vector3 v0 = verts[tris[i]], e1 = verts[tris[i + 1]] - v0, e2 = verts[tris[i + 2]] - v0;
				var p = Vector3.Cross(ld, e2);
				float det = Vector3.Dot(e1, p);
				if (Math.Abs(det) < 1e-12f) continue;
				float inv = 1f / det;
				var tv = lo - v0;
				float u = Vector3.Dot(tv, p) * inv;
				if (u < 0f || u > 1f) continue;
				var q = Vector3.Cross(tv, e1);
				float v = Vector3.Dot(ld, q) * inv;
				if (v < 0f || u + v > 1f) continue;
				float dist = Vector3.Dot(e2, q) * inv;
				if (dist < 0f || dist > best) continue;
				best = dist; bi = i; bu = u; bv = v;
			}
			if (bi < 0) return false;
			int i0 = tris[bi], i1 = tris[bi + 1], i2 = tris[bi + 2];
			Vector3 w0 = t.TransformPoint(verts[i0]);
			var n = Vector3.Cross(t.TransformPoint(verts[i1]) - w0, t.TransformPoint(verts[i2]) - w0).normalized;
			// Back faces are hit too, with the normal turned to face the ray, whereas Unity's
			// raycasts pass through the back faces of a mesh.
			if (Vector3.Dot(n, d) > 0f) n = -n;
			float bw = 1f - bu - bv;
			hit.m_Distance = best; hit.m_Point = o + d * best; hit.m_Normal = n;
			hit.m_Triangle = bi / 3; hit.m_Bary = new Vector3(bw, bu, bv);
			var uv = m.uv; var uv2 = m.uv2;
			if (uv != null && uv.Length == verts.Length) hit.m_UV = uv[i0] * bw + uv[i1] * bu + uv[i2] * bv;
			// no second UV set: fall back to the first one
			if (uv2 == null || uv2.Length != verts.Length) uv2 = uv;
			if (uv2 != null && uv2.Length == verts.Length) hit.m_UV2 = uv2[i0] * bw + uv2[i1] * bu + uv2[i2] * bv;
			return true;
		}
	}
}
