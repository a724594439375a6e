// Runs the game as the Player does: the levels it builds, the frames it steps, the commands it takes; collects the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared static state; test parallelization is disabled for the assembly because of it.
/// </summary>
static class Harness
{
	public static readonly List<string> Log = new List<string>();
	static bool registered;

	// GameGlobals as the game starts, read when the tests are loaded (arrays copied): each test begins from them, not from what the
	// test before left.
	static Dictionary<FieldInfo, object> globals;
	/// <summary>
	/// Runs when the module loads, before a test can change GameGlobals. Constants and readonly
	/// fields are left out since they cannot be set back.
	/// </summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void ReadGlobals()
	{
		globals = typeof(GameGlobals).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => !f.IsLiteral && !f.IsInitOnly)
			.ToDictionary(f => f, f => f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null));
	}
	static void RestoreGlobals()
	{
		// Cloned again, so a test writing into an array never changes the snapshot.
		foreach (var g in globals) g.Key.SetValue(null, g.Value is Array a ? a.Clone() : g.Value);
	}

	// No objects left from another test (the menu keeps its own across loads), the game's starting globals, default settings,
	// the same random numbers, a fresh data folder (savegames, PlayerPrefs) and a fresh log.
	public static void Reset()
	{
		// Subscribed once only; a second subscription would log every line twice.
		if (!registered) { Engine.Log += Log.Add; Levels.Register(); registered = true; }
		// Deletes only a folder named by this harness.
		if (Engine.DataPath.Contains("ffs-tests-") && Directory.Exists(Engine.DataPath)) Directory.Delete(Engine.DataPath, true);
		Engine.DataPath = Path.Combine(Path.GetTempPath(), "ffs-tests-" + Guid.NewGuid().ToString("N"));
		// Roots only, since destroying a root takes its children; the t check skips objects
		// already destroyed.
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform))) if (t && t.parent == null) UnityEngine.Object.DestroyImmediate(t.gameObject);
		RestoreGlobals();
		Settings.Instance.Restore();
		UnityEngine.Random.seed = 1;
		Engine.QuitRequested = false;
		// The pause dialog sets it to 0.
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Log.Clear();
	}
	public static void Menu() { Reset(); Engine.LoadLevelNow(1); Program.Frames(60); }
	public static void Command(string line) { Assert.True(Program.Command(line), line); }
	public static void Frames(int n) { Program.Frames(n); }
	/// <summary>
	/// Only the last GUI pass counts; matches substrings.
	/// </summary>
	public static bool Drawn(string text) { return GUIDriver.LastPass.Any(c => c.Text != null && c.Text.Contains(text)); }
	public static string[] Exceptions() { return Log.Where(l => l.StartsWith("Exception:")).ToArray(); }
	public static void NoExceptions() { Assert.Empty(Exceptions()); }
}
