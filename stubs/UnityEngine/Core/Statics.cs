// Stand-ins for Unity 4's Time, Application, Screen, PlayerPrefs, Resources, TextAsset, Debug, SystemInfo, Gizmos and attributes (engine stand-in; no Unity here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Time, Application, Screen and the other statics are plain fields and fixed answers that the
	/// engine loop and game code set and read. Unlike Unity, Time.smoothDeltaTime just mirrors
	/// deltaTime, and fixedTime mirrors time rather than the time of the last FixedUpdate.
	/// Application.isEditor is always false and isPlaying always true.
	/// </summary>
	public static class Time
	{
		public static float deltaTime, time, timeSinceLevelLoad, realtimeSinceStartup;
		public static float fixedDeltaTime = 0.02f, timeScale = 1f, maximumDeltaTime = 0.3333333f;
		public static int frameCount;
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedTime { get { return time; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
	}

	public static class Application
	{
		internal static int loadedLevelIndex = -1;
		public static int loadedLevel { get { return loadedLevelIndex; } }
		public static string loadedLevelName { get { return "Level" + loadedLevelIndex; } }
		public static bool isLoadingLevel { get { return false; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool runInBackground;
		public static int targetFrameRate = -1;
		public static string unityVersion { get { return "4.6.9f1"; } }
		public static string persistentDataPath { get { Directory.CreateDirectory(Engine.DataPath); return Engine.DataPath; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static void LoadLevel(int index) { Engine.RequestLevel(index); }
		/// <summary>
		/// Unlike Unity, which loads a scene by its name, this keeps only the digits of the name
		/// and loads that index. "Level3" loads 3, and a name with no digits throws from int.Parse.
		/// </summary>
		public static void LoadLevel(string name) { Engine.RequestLevel(int.Parse(new string(name.Where(char.IsDigit).ToArray()))); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLevel(index); }
		public static void Quit() { Engine.QuitRequested = true; }
		public static void OpenURL(string url) { Engine.Write("OpenURL: " + url); }
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are writable fields here, where Unity's Screen.width and height are read-only
		/// properties that follow the real window.
		/// </summary>
		public static int width = 1600, height = 900;
		public static bool fullScreen = true, lockCursor, showCursor = true;
		public static float dpi { get { return 96f; } }
		static readonly int[,] modes = { { 1024, 768 }, { 1280, 720 }, { 1280, 1024 }, { 1366, 768 }, { 1600, 900 }, { 1680, 1050 }, { 1920, 1080 } };
		public static Resolution[] resolutions
		{
			get { return Enumerable.Range(0, modes.GetLength(0)).Select(i => new Resolution { width = modes[i, 0], height = modes[i, 1], refreshRate = 60 }).ToArray(); }
		}
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static void SetResolution(int w, int h, bool full) { SetResolution(w, h, full, 0); }
		/// <summary>
		/// The preferred refresh rate is ignored here, and only the fields change, whereas Unity
		/// asks the display for that mode.
		/// </summary>
		public static void SetResolution(int w, int h, bool full, int preferredRefreshRate) { width = w; height = h; fullScreen = full; }
	}

	// Kept as Unity keeps them: one file under the persistent data path, written on each change.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (var line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}
		internal static void Reload() { values = null; }
		public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value))); }
		/// <summary>
		/// Every change rewrites the file at once, whereas Unity keeps changes in memory until Save
		/// or quit.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && int.TryParse(v, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var i) ? i : defaultValue; }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : defaultValue; }
	}

	public class TextAsset : Object
	{
		byte[] data;
		public TextAsset() { data = new byte[0]; }
		public TextAsset(string name, byte[] bytes) { this.name = name; data = bytes; }
		public byte[] bytes { get { return data; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
		public override string ToString() { return text; }
	}

	// Resources.Load reads the files of the Resources folder beside the game assembly.
	public static class Resources
	{
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			// Only TextAsset loads here, so any other requested type gives null, unlike Unity,
			// which loads textures, prefabs and other asset types from Resources.
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			var dir = Path.GetDirectoryName(Path.Combine(Folder, path));
			if (!Directory.Exists(dir)) return null;
			var file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() ?? (File.Exists(Path.Combine(Folder, path)) ? Path.Combine(Folder, path) : null);
			return file == null ? null : new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Write("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.Write("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		// As Unity prints it: the exception, then the script frames of its stack (the stand-in's reflection frames left out).
		public static void LogException(Exception exception)
		{
			var frames = (exception.StackTrace ?? "").Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains(" System.RuntimeMethodHandle."));
			Engine.Write("Exception: " + exception.GetType().Name + ": " + exception.Message + "\n" + string.Join("\n", frames).TrimEnd());
		}
		/// <summary>
		/// The DrawLine, DrawRay and Break methods do nothing here, whereas Unity draws lines in
		/// the Scene view and pauses the Editor on Break.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
		public static void Break() { }
		public static bool isDebugBuild { get { return false; } }
	}

	public static class Gizmos
	{
		public static Color color;
		public static Matrix4x4 matrix;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// These are fixed answers, unlike Unity, which reports the real hardware.
		/// </summary>
		public static bool supportsImageEffects { get { return true; } }
		public static bool supportsRenderTextures { get { return true; } }
		public static int graphicsMemorySize { get { return 2048; } }
		public static int systemMemorySize { get { return 8192; } }
		public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class SerializeField : Attribute { }
	public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
}
