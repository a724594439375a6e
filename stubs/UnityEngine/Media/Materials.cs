// Stand-in for Unity 4's Material, Shader, Mesh, GL and Graphics (engine stand-in; no Unity here): values are stored, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		internal static readonly Dictionary<string, object> globals = new Dictionary<string, object>();
		internal int passes = 1;
		/// <summary>
		/// Always true here, while Unity answers false when the hardware cannot run the shader.
		/// </summary>
		public bool isSupported { get { return true; } }
		public int maximumLOD = -1;
		public static int globalMaximumLOD = -1;
		public int renderQueue = 2000;

		public Shader() { }
		public Shader(string name) { this.name = name; }
		// There are no shader assets here: Find hands out one shader object per name.
		public static Shader Find(string name)
		{
			if (name == null) return null;
			// Any non-null name gets a shader, while Unity's Find returns null for a name it does
			// not know.
			if (!found.TryGetValue(name, out var s) || s == null) found[name] = s = new Shader(name);
			return s;
		}
		public static int PropertyToID(string name)
		{
			if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
			return id;
		}
		public static void SetGlobalColor(string propertyName, Color color) { globals[propertyName] = color; }
		public static void SetGlobalFloat(string propertyName, float value) { globals[propertyName] = value; }
		public static void SetGlobalVector(string propertyName, Vector4 vec) { globals[propertyName] = vec; }
		public static void SetGlobalTexture(string propertyName, Texture tex) { globals[propertyName] = tex; }
		public static void SetGlobalMatrix(string propertyName, Matrix4x4 mat) { globals[propertyName] = mat; }
		public static void WarmupAllShaders() { }
	}

	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		Dictionary<string, Vector4> texST = new Dictionary<string, Vector4>();	// (scale.x, scale.y, offset.x, offset.y)
		internal Renderer owner;	// the renderer this copy was made for by Renderer.material(s)
		public Shader shader;
		public int renderQueue = -1;
		public string[] shaderKeywords = new string[0];

		public Material(Shader shader) { this.shader = shader; name = ""; props["_Color"] = Color.white; }
		public Material(Material source) { name = source.name; CopyPropertiesFromMaterial(source); shader = source.shader; renderQueue = source.renderQueue; }
		// Unity 4 also builds a material from shader source text.
		public Material(string contents)
		{
			var m = Regex.Match(contents ?? "", "Shader\\s*\"([^\"]*)\"");
			shader = new Shader(m.Success ? m.Groups[1].Value : "") { passes = Math.Max(1, Regex.Matches(contents ?? "", "\\bPass\\b").Count) };
			name = ""; props["_Color"] = Color.white;
		}
		internal override Object CloneShallow()
		{
			var m = (Material)base.CloneShallow();
			m.props = new Dictionary<string, object>(props); m.texST = new Dictionary<string, Vector4>(texST); m.owner = null;
			return m;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public int passCount { get { return shader != null ? shader.passes : 1; } }

		T Get<T>(string n, T dflt) { return props.TryGetValue(n, out var v) && v is T t ? t : dflt; }
		/// <summary>
		/// Unity answers from the properties the shader declares; here a property counts once it
		/// has been set, and "_MainTex" counts for every material.
		/// </summary>
		public bool HasProperty(string propertyName) { return props.ContainsKey(propertyName) || propertyName == "_MainTex"; }
		public void SetColor(string propertyName, Color color) { props[propertyName] = color; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.clear); }
		public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetInt(string propertyName, int value) { props[propertyName] = (float)value; }
		public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
		public void SetVector(string propertyName, Vector4 vector) { props[propertyName] = vector; }
		public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
		public void SetMatrix(string propertyName, Matrix4x4 matrix) { props[propertyName] = matrix; }
		public Matrix4x4 GetMatrix(string propertyName) { return Get(propertyName, Matrix4x4.identity); }
		public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		Vector4 ST(string n) { return texST.TryGetValue(n, out var v) ? v : new Vector4(1f, 1f, 0f, 0f); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { var v = ST(propertyName); v.z = offset.x; v.w = offset.y; texST[propertyName] = v; }
		public Vector2 GetTextureOffset(string propertyName) { var v = ST(propertyName); return new Vector2(v.z, v.w); }
		public void SetTextureScale(string propertyName, Vector2 scale) { var v = ST(propertyName); v.x = scale.x; v.y = scale.y; texST[propertyName] = v; }
		public Vector2 GetTextureScale(string propertyName) { var v = ST(propertyName); return new Vector2(v.x, v.y); }
		/// <summary>
		/// Only checks the pass index against passCount, while Unity also activates that pass for
		/// drawing.
		/// </summary>
		public bool SetPass(int pass) { return pass >= 0 && pass < passCount; }
		public void CopyPropertiesFromMaterial(Material mat)
		{
			props = new Dictionary<string, object>(mat.props); texST = new Dictionary<string, Vector4>(mat.texST);
		}
		/// <summary>
		/// Only the main colour is blended here, while Unity interpolates all colour and float
		/// properties from start to end.
		/// </summary>
		public void Lerp(Material start, Material end, float t) { color = Color.Lerp(start.color, end.color, t); }
		public void EnableKeyword(string keyword) { if (!shaderKeywords.Contains(keyword)) shaderKeywords = shaderKeywords.Concat(new[] { keyword }).ToArray(); }
		public void DisableKeyword(string keyword) { shaderKeywords = shaderKeywords.Where(k => k != keyword).ToArray(); }
	}

	public sealed class Mesh : Object
	{
		Vector3[] verts = new Vector3[0], norms = new Vector3[0];
		Vector2[] uvs = new Vector2[0], uvs2 = new Vector2[0];
		Vector4[] tans = new Vector4[0];
		Color[] cols = new Color[0];
		int[] tris = new int[0];
		public Bounds bounds;
		internal Component owner;	// the MeshFilter this copy was made for by MeshFilter.mesh
		public Mesh() { name = ""; }
		static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }
		internal override Object CloneShallow() { var m = (Mesh)base.CloneShallow(); m.owner = null; return m; }	// arrays are only replaced, never changed in place

		public Vector3[] vertices { get { return Copy(verts); } set { verts = Copy(value); RecalculateBounds(); } }
		public Vector3[] normals { get { return Copy(norms); } set { norms = Copy(value); } }
		public Vector4[] tangents { get { return Copy(tans); } set { tans = Copy(value); } }
		public Vector2[] uv { get { return Copy(uvs); } set { uvs = Copy(value); } }
		public Vector2[] uv1 { get { return uv2; } set { uv2 = value; } }
		public Vector2[] uv2 { get { return Copy(uvs2); } set { uvs2 = Copy(value); } }
		public Color[] colors { get { return Copy(cols); } set { cols = Copy(value); } }
		/// <summary>
		/// Unlike Unity, which refuses triangle indices that point past the vertex array, this
		/// setter accepts any indices.
		/// </summary>
		public int[] triangles { get { return Copy(tris); } set { tris = Copy(value); RecalculateBounds(); } }
		public int vertexCount { get { return verts.Length; } }
		/// <summary>
		/// Always one submesh and the setter is ignored, so the submesh index given to GetTriangles
		/// and SetTriangles has no effect, unlike Unity.
		/// </summary>
		public int subMeshCount { get { return 1; } set { } }
		public int[] GetTriangles(int submesh) { return triangles; }
		public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }
		public void Clear() { Clear(true); }
		public void Clear(bool keepVertexLayout)
		{
			verts = new Vector3[0]; norms = new Vector3[0]; uvs = new Vector2[0]; uvs2 = new Vector2[0]; tans = new Vector4[0]; cols = new Color[0]; tris = new int[0];
			bounds = new Bounds();
		}
		public void RecalculateBounds()
		{
			if (verts.Length == 0) { bounds = new Bounds(); return; }
			Vector3 lo = verts[0], hi = verts[0];
			foreach (var v in verts) { lo = Vector3.Min(lo, v); hi = Vector3.Max(hi, v); }
			bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
		}
		// Area-weighted face normals summed per vertex.
		public void RecalculateNormals()
		{
			var n = new Vector3[verts.Length];
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				Vector3 a = verts[tris[i]], b = verts[tris[i + 1]], c = verts[tris[i + 2]];
				var f = Vector3.Cross(b - a, c - a);
				n[tris[i]] += f; n[tris[i + 1]] += f; n[tris[i + 2]] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			norms = n;
		}
		public void Optimize() { }
		public void MarkDynamic() { }
	}

	// Immediate-mode drawing: nothing is drawn; Begin/End balance is kept so misuse shows.
	public static class GL
	{
		public const int TRIANGLES = 4, TRIANGLE_STRIP = 5, QUADS = 7, LINES = 1;
		static int depth, mode = -1;
		public static int vertexCount;	// vertices sent since the last Begin (record)
		public static Matrix4x4 modelview = Matrix4x4.identity;
		public static void PushMatrix() { depth++; }
		public static void PopMatrix() { if (--depth < 0) { depth = 0; Debug.LogError("GL.PopMatrix without PushMatrix"); } }
		public static void LoadOrtho() { }
		public static void LoadIdentity() { }
		public static void LoadPixelMatrix() { }
		public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
		public static void LoadProjectionMatrix(Matrix4x4 mat) { }
		public static void MultMatrix(Matrix4x4 mat) { }
		public static void Viewport(Rect pixelRect) { }
		public static void Begin(int m) { mode = m; vertexCount = 0; }
		public static void End() { mode = -1; }
		public static void Vertex3(float x, float y, float z) { vertexCount++; }
		public static void Vertex(Vector3 v) { vertexCount++; }
		public static void TexCoord2(float x, float y) { }
		public static void TexCoord(Vector3 v) { }
		public static void MultiTexCoord2(int unit, float x, float y) { }
		public static void MultiTexCoord(int unit, Vector3 v) { }
		public static void Color(Color c) { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
		public static void ClearWithSkybox(bool clearDepth, Camera camera) { }
	}

	public static class Graphics
	{
		public static int blitCount;	// record
		/// <summary>
		/// Unity copies the source into dest; here only blitCount and RenderTexture.active change.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { blitCount++; RenderTexture.active = dest; }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { Blit(source, dest, mat, -1); }
		/// <summary>
		/// The pass argument is ignored, and the only effect of the material is that its _MainTex
		/// becomes the source; Unity draws with the shader, and draws all passes when the pass is
		/// -1.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { Blit(source, dest); if (mat != null) mat.SetTexture("_MainTex", source); }
		public static void Blit(Texture source, Material mat) { Blit(source, null, mat, -1); }
		public static void Blit(Texture source, Material mat, int pass) { Blit(source, null, mat, pass); }
		public static void DrawTexture(Rect screenRect, Texture texture) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat = null) { }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer) { }
		public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer, Camera camera) { }
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera) { }
		public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { }
		public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { }
		public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
	}
}
