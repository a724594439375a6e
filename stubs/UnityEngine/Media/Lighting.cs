// Stand-in for Unity 4's Light, RenderSettings, QualitySettings and LightmapSettings (engine stand-in; no Unity here): values are kept, nothing is lit.
using System;

namespace UnityEngine
{
	public enum LightType { Spot, Directional, Point, Area }
	public enum LightShadows { None, Hard, Soft }
	public enum LightRenderMode { Auto, ForcePixel, ForceVertex }
	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }
	public enum ShadowProjection { CloseFit, StableFit }
	public enum LightmapsMode { Single, Dual, Directional }

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f, range = 10f, spotAngle = 30f, shadowStrength = 1f, shadowBias = 0.05f, shadowSoftness = 4f, shadowSoftnessFade = 1f;
		public LightShadows shadows;
		public int cullingMask = -1;
		public Flare flare;
		public Texture cookie;
		public float cookieSize = 10f;
		public LightRenderMode renderMode;
		public Vector2 areaSize = Vector2.one;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300f, haloStrength = 0.5f, flareStrength = 1f;
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static Material skybox;
	}

	public static class QualitySettings
	{
		static int level = 5;
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		/// <summary>
		/// The applyExpensiveChanges flag is ignored and the index is only clamped to the names
		/// list, whereas Unity uses that flag to decide whether costly changes such as
		/// anti-aliasing are applied at once.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Math.Max(0, Math.Min(index, names.Length - 1)); }
		public static QualityLevel currentLevel { get { return (QualityLevel)level; } set { SetQualityLevel((int)value); } }
		public static void IncreaseLevel(bool applyExpensiveChanges = false) { SetQualityLevel(level + 1); }
		public static void DecreaseLevel(bool applyExpensiveChanges = false) { SetQualityLevel(level - 1); }
		public static int pixelLightCount = 4, antiAliasing, vSyncCount = 1, maxQueuedFrames = 2, masterTextureLimit, shadowCascades = 4;
		public static float shadowDistance = 150f, lodBias = 2f, maximumLODLevel;
		public static ShadowProjection shadowProjection = ShadowProjection.StableFit;
		public static AnisotropicFiltering anisotropicFiltering = AnisotropicFiltering.ForceEnable;
		public static bool softVegetation = true;
	}

	public sealed class LightmapData { public Texture2D lightmapFar, lightmapNear; }
	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
		public static LightmapsMode lightmapsMode;
	}
}
