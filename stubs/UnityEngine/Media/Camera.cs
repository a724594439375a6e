// Stand-in for Unity 4's UnityEngine.Camera (engine stand-in; no Unity here): real projection math on a Screen.width x Screen.height screen, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	[Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2 }
	public enum TransparencySortMode { Default, Perspective, Orthographic }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 5f;
		public int cullingMask = -1, eventMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0.02f);
		public bool orthographic, hdr, useOcclusionCulling = true;
		public RenderTexture targetTexture;
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
		public DepthTextureMode depthTextureMode;
		public TransparencySortMode transparencySortMode;
		public float[] layerCullDistances = new float[32];
		public bool layerCullSpherical;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		float fixedAspect;
		public int renderCount;	// frames this camera "rendered" (record)
		internal override void OnCloned() { layerCullDistances = (float[])layerCullDistances.Clone(); }

		// the enabled camera tagged MainCamera, else the first enabled camera
		public static Camera main
		{
			// When no enabled camera is tagged MainCamera, this falls back to the first enabled
			// one. Unity returns null in that case.
			get { var all = allCameras; return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault(); }
		}
		public static Camera current { get; private set; }
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }
		public static int allCamerasCount { get { return allCameras.Length; } }

		// Screen rectangle in pixels (rect is normalized and clamped to the screen).
		public Rect pixelRect
		{
			get
			{
				float x0 = Mathf.Clamp01(rect.x), y0 = Mathf.Clamp01(rect.y), x1 = Mathf.Clamp01(rect.xMax), y1 = Mathf.Clamp01(rect.yMax);
				float w = TargetW, h = TargetH;
				return new Rect(x0 * w, y0 * h, (x1 - x0) * w, (y1 - y0) * h);
			}
			set { rect = new Rect(value.x / TargetW, value.y / TargetH, value.width / TargetW, value.height / TargetH); }
		}
		float TargetW { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		float TargetH { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect
		{
			get { if (fixedAspect > 0f) return fixedAspect; var r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; }
			set { fixedAspect = value; }
		}
		public void ResetAspect() { fixedAspect = 0f; }
		/// <summary>
		/// Always zero in this stub. Unity reports the camera's velocity from its movement between
		/// frames.
		/// </summary>
		public Vector3 velocity { get { return Vector3.zero; } }

		// camera space: x right, y up, z forward (distance in front of the camera)
		Vector3 ToView(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
		Vector3 FromView(Vector3 v) { return transform.position + transform.rotation * v; }
		// half extents of the view at distance 1 (perspective) or of the box (orthographic)
		float HalfH { get { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var v = ToView(position);
			float hh = HalfH, hw = hh * aspect, d = orthographic ? 1f : v.z;
			if (!orthographic && Math.Abs(d) < 1e-7f) d = 1e-7f;
			return new Vector3(0.5f + 0.5f * v.x / (hw * d), 0.5f + 0.5f * v.y / (hh * d), v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hh = HalfH, hw = hh * aspect, d = orthographic ? 1f : position.z;
			return FromView(new Vector3((position.x * 2f - 1f) * hw * d, (position.y * 2f - 1f) * hh * d, position.z));
		}
		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			var r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			var r = pixelRect;
			return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		// Rays start on the near plane; perspective rays point away from the camera's position.
		public Ray ViewportPointToRay(Vector3 position)
		{
			var near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(near, orthographic ? transform.forward : near - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

		internal bool Sees(Bounds b, int layer)
		{
			if ((cullingMask & (1 << layer)) == 0) return false;
			var v = ToView(b.center);
			float r = b.extents.magnitude, hh = HalfH, hw = hh * aspect;
			// layerCullDistances and layerCullSpherical are not consulted here, so only the near
			// and far planes limit depth. Unity also culls each layer beyond its own distance.
			if (v.z + r < nearClipPlane || v.z - r > farClipPlane) return false;
			float d = orthographic ? 1f : Math.Max(v.z, 0f);
			return Math.Abs(v.x) <= hw * d + r * (orthographic ? 1f : Mathf.Sqrt(1f + hw * hw)) && Math.Abs(v.y) <= hh * d + r * (orthographic ? 1f : Mathf.Sqrt(1f + hh * hh));
		}

		public void CopyFrom(Camera other)
		{
			fieldOfView = other.fieldOfView; nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane; depth = other.depth;
			orthographicSize = other.orthographicSize; orthographic = other.orthographic; cullingMask = other.cullingMask; clearFlags = other.clearFlags;
			backgroundColor = other.backgroundColor; hdr = other.hdr; rect = other.rect; targetTexture = other.targetTexture; renderingPath = other.renderingPath;
			depthTextureMode = other.depthTextureMode; layerCullDistances = (float[])other.layerCullDistances.Clone(); fixedAspect = other.fixedAspect;
			transform.position = other.transform.position; transform.rotation = other.transform.rotation; gameObject.layer = other.gameObject.layer;
		}

		// Rendering draws nothing; it tells the camera's scripts, as Unity does: OnPreRender, OnPostRender, then OnRenderImage(src, dst).
		public void Render() { RenderNow(); }
		public void RenderWithShader(Shader shader, string replacementTag) { RenderNow(); }
		/// <summary>
		/// No replacement is stored, and RenderWithShader above ignores its shader too. In Unity a
		/// replacement shader that has been set stays in effect for later renders of this camera.
		/// </summary>
		public void SetReplacementShader(Shader shader, string replacementTag) { }
		public void ResetReplacementShader() { }
		public bool RenderToCubemap(Cubemap cubemap) { return RenderToCubemap(cubemap, 63); }
		public bool RenderToCubemap(Cubemap cubemap, int faceMask)
		{
			if (cubemap == null) return false;
			for (int i = 0; i < 6; i++) if ((faceMask & (1 << i)) != 0) cubemap.renderCount++;
			return true;
		}
		public bool RenderToCubemap(RenderTexture cubemap) { return cubemap != null; }
		public bool RenderToCubemap(RenderTexture cubemap, int faceMask) { return cubemap != null; }

		// Player hook: one rendered frame, every enabled camera of an active object in depth order.
		public static void RenderFrame()
		{
			foreach (var c in allCameras.OrderBy(c => c.depth).ToList()) if (c && c.isActiveAndEnabled) c.RenderNow();
		}
		void RenderNow()
		{
			var previous = current;
			current = this;
			try
			{
				renderCount++;
				var scripts = GetComponents<MonoBehaviour>();
				Send(scripts, "OnPreCull", null);
				Send(scripts, "OnPreRender", null);
				Send(scripts, "OnPostRender", null);
				if (scripts.Any(s => Engine.FindMethod(s.GetType(), "OnRenderImage", 2) != null))
				{
					var src = RenderTexture.GetTemporary((int)pixelWidth, (int)pixelHeight, 24, hdr ? RenderTextureFormat.ARGBHalf : RenderTextureFormat.Default);
					Send(scripts, "OnRenderImage", new object[] { src, targetTexture });
					RenderTexture.ReleaseTemporary(src);
				}
			}
			finally { current = previous; }
		}
		static void Send(MonoBehaviour[] scripts, string message, object[] args)
		{
			foreach (var s in scripts)
			{
				if (!s || !s.isActiveAndEnabled) continue;
				var m = Engine.FindMethod(s.GetType(), message, args == null ? 0 : args.Length);
				if (m == null) continue;
				try { m.Invoke(s, args); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			}
		}
	}
}
