// Stand-in for Unity 4's renderers (engine stand-in; no Unity here): Renderer, MeshFilter, MeshRenderer, SkinnedMeshRenderer, Line/TrailRenderer, Projector, Skybox, LensFlare, Flare.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		static Material defaultMaterial;
		Material[] mats;
		public bool enabled = true, castShadows = true, receiveShadows = true, useLightProbes;
		public int lightmapIndex = -1, sortingOrder;
		public Vector4 lightmapTilingOffset = new Vector4(1f, 1f, 0f, 0f);
		public Transform lightProbeAnchor;

		// Unity gives a renderer no material when added by script; a stand-in scene has no assets, so every
		// renderer starts with one shared default material so that materials[0] is there.
		public Renderer()
		{
			if (ReferenceEquals(defaultMaterial, null)) defaultMaterial = new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" };
			mats = new[] { defaultMaterial };
		}

		// Reading material/materials makes this renderer its own copy of the shared material, as Unity does.
		Material Own(int i)
		{
			var m = mats[i];
			if (m == null || m.owner == this) return m;
			var c = new Material(m) { name = m.name + " (Instance)" };
			c.owner = this;
			var a = (Material[])mats.Clone(); a[i] = c; mats = a;
			return c;
		}
		public Material material { get { return mats.Length > 0 ? Own(0) : null; } set { sharedMaterial = value; } }
		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { var a = mats.Length > 0 ? (Material[])mats.Clone() : new Material[1]; a[0] = value; mats = a; }
		}
		public Material[] materials
		{
			get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
			set { sharedMaterials = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value == null ? new Material[0] : (Material[])value.Clone(); } }

		internal virtual Mesh LocalMesh() { var f = GetComponent<MeshFilter>(); return f != null ? f.sharedMesh : null; }
		// World box of the mesh's local box; without a mesh, a unit cube (as a primitive has).
		public Bounds bounds
		{
			get
			{
				var m = LocalMesh();
				var lb = m != null ? m.bounds : new Bounds(Vector3.zero, Vector3.one);
				Vector3 c = lb.center, e = lb.extents;
				var b = new Bounds(transform.TransformPoint(c - e), Vector3.zero);
				for (int i = 1; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
				return b;
			}
		}
		// Seen by some enabled camera (frustum test of the bounds' sphere).
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy && Camera.allCameras.Any(c => c.Sees(bounds, gameObject.layer)); } }
		public Matrix4x4 localToWorldMatrix { get { return transform.localToWorldMatrix; } }
		public Matrix4x4 worldToLocalMatrix { get { return transform.worldToLocalMatrix; } }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		// Reading mesh makes this filter its own copy of the shared mesh (an empty one if there is none).
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null) sharedMesh = new Mesh { owner = this };
				else if (sharedMesh.owner != this) { var m = Instantiate(sharedMesh); m.name = sharedMesh.name + " Instance"; m.owner = this; sharedMesh = m; }
				return sharedMesh;
			}
			set { sharedMesh = value; }
		}
	}

	public enum SkinQuality { Auto, Bone1, Bone2, Bone4 }
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
		public Transform rootBone;
		public SkinQuality quality;
		public bool updateWhenOffscreen;
		public Bounds localBounds;
		internal override Mesh LocalMesh() { return sharedMesh; }
		public void BakeMesh(Mesh mesh) { if (sharedMesh != null) { mesh.vertices = sharedMesh.vertices; mesh.triangles = sharedMesh.triangles; } }
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];	// record of SetPosition
		public bool useWorldSpace = true;
		public float startWidth = 1f, endWidth = 1f;
		public Color startColor = Color.white, endColor = Color.white;
		public void SetVertexCount(int count) { Array.Resize(ref positions, Math.Max(count, 0)); }
		public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < positions.Length) positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f, startWidth = 1f, endWidth = 1f;
		public bool autodestruct;
	}

	public class Projector : Behaviour
	{
		public float nearClipPlane = 0.1f, farClipPlane = 100f, fieldOfView = 60f, aspectRatio = 1f, orthographicSize = 10f;
		public bool orthographic;
		public int ignoreLayers;
		public Material material;
	}

	public class Skybox : Behaviour { public Material material; }

	public sealed class Flare : Object { }

	public sealed class LensFlare : Behaviour
	{
		public Flare flare;
		public float brightness = 1f;
		public Color color = Color.white;
	}
}
