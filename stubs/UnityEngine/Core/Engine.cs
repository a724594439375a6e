// The engine stand-in's frame loop (Unity itself is not here): levels, messages to scripts, coroutines, invokes, destruction.
// The Player registers LevelBuilder and calls Step() once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<int> LevelBuilder;
		public static event Action<string> Log;
		public static bool QuitRequested;
		/// <summary>
		/// Each Step advances game time by this fixed amount times Time.timeScale, whatever real
		/// time passed, unlike Unity, where deltaTime is the measured frame time.
		/// </summary>
		public static float FrameTime = 1f / 30f;
		static string dataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "Feuerwehr", "Flughafen");
		// Application.persistentDataPath: savegames and PlayerPrefs.
		public static string DataPath { get { return dataPath; } set { dataPath = value; PlayerPrefs.Reload(); } }
		static bool building;
		static int pendingLevel = -1;
		static AsyncOperation pendingOp;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly Dictionary<(Type, string), bool> hooks = new Dictionary<(Type, string), bool>();
		static float fixedAccum;

		class InvokeEntry { public MonoBehaviour mb; public string name; public float due, repeat; }

		internal static void Write(string line)
		{
			if (Log != null) Log(line); else Console.WriteLine(line);
		}

		// ---- levels ----
		public static void LoadLevelNow(int level)
		{
			foreach (var g in GameObject.all.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad) g.DestroyNow();
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.mb.destroyed);
			toDestroy.RemoveAll(p => p.Key.destroyed);
			Application.loadedLevelIndex = level;
			Time.timeSinceLevelLoad = 0f;
			fixedAccum = 0f;	// each level starts its fixed steps afresh, whatever frames came before
			building = true;
			try { if (LevelBuilder != null) LevelBuilder(level); }
			finally { building = false; }
			foreach (var g in GameObject.all.ToArray())
				if (!g.destroyed && g.transform.parent == null) Activate(g);
		}
		internal static AsyncOperation RequestLevel(int level)
		{
			pendingLevel = level;
			pendingOp = new AsyncOperation();
			return pendingOp;
		}
		public static void MakePrefab(GameObject template)
		{
			foreach (var t in template.transform.Tree()) t.gameObject.isAsset = true;
		}

		// ---- the frame ----
		public static void Step()
		{
			Time.frameCount++;
			float dt = FrameTime * Time.timeScale;
			Time.deltaTime = dt;
			Time.time += dt;
			Time.timeSinceLevelLoad += dt;
			// Here realtimeSinceStartup also advances by FrameTime per Step, instead of following
			// the wall clock as in Unity.
			Time.realtimeSinceStartup += FrameTime;
			Input.BeginFrame();
			var list = Behaviours();
			RunStarts(list);
			fixedAccum += dt;
			// This catch-up loop has no limit on fixed steps per frame, unlike Unity, which caps
			// them through Time.maximumDeltaTime.
			while (fixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				fixedAccum -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				// Here built-in components step before the scripts' FixedUpdate, whereas Unity
				// runs the scripts' FixedUpdate before its internal physics update.
				foreach (var c in Builtins("EngineFixedUpdate")) Guard(c.EngineFixedUpdate);
				Call(list, "FixedUpdate");
				Time.deltaTime = dt;
			}
			Call(list, "Update");
			RunInvokes();
			RunCoroutines();
			Call(list, "LateUpdate");
			foreach (var c in Builtins("EngineUpdate")) Guard(c.EngineUpdate);
			Camera.RenderFrame();
			GUIDriver.BeginPass();
			// OnGUI runs once per Step here, while Unity calls it several times per frame, once
			// for each GUI event such as layout and repaint.
			try { Call(list, "OnGUI"); }
			finally { GUIDriver.EndPass(); }
			RunDestroys();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel; var op = pendingOp;
				pendingLevel = -1; pendingOp = null;
				LoadLevelNow(level);
				op.done = true;
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var g in GameObject.all.ToArray())
				if (!g.isAsset && g.activeInHierarchy)
					foreach (var c in g.components) if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}
		static IEnumerable<Component> Builtins(string hook)
		{
			var list = new List<Component>();
			foreach (var g in GameObject.all.ToArray())
				if (!g.isAsset && g.activeInHierarchy)
					foreach (var c in g.components)
						if (!(c is MonoBehaviour) && HasHook(c.GetType(), hook) && (!(c is Behaviour b) || b.enabled)) list.Add(c);
			return list;
		}
		static bool HasHook(Type t, string hook)
		{
			if (!hooks.TryGetValue((t, hook), out var has))
				hooks[(t, hook)] = has = t.GetMethod(hook, BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof(Component);
			return has;
		}
		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.awoken && mb.go.activeInHierarchy; }
		static void RunStarts(List<MonoBehaviour> list)
		{
			foreach (var mb in list)
				if (!mb.started && Live(mb)) { mb.started = true; Invoke(mb, "Start", null); }
		}
		static void Call(List<MonoBehaviour> list, string message)
		{
			foreach (var mb in list)
				if (Live(mb))
				{
					if (!mb.started) { mb.started = true; Invoke(mb, "Start", null); if (!Live(mb)) continue; }
					if (message == "OnGUI") { if (FindMethod(mb.GetType(), message, 0) == null) continue; GUIDriver.BeginScript(); }
					Invoke(mb, message, null);
				}
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out var m)) return m;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[(type, name, args)] = m;
		}
		static bool Invoke(MonoBehaviour mb, string name, object arg)
		{
			var m = FindMethod(mb.GetType(), name, arg == null ? 0 : 1) ?? (arg != null ? FindMethod(mb.GetType(), name, 0) : null);
			if (m == null) return false;
			object result = null;
			Guard(() => result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }));
			if (result is IEnumerator e) StartCoroutine(mb, e, name);
			return true;
		}
		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); }
		}
		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			if (!go.activeInHierarchy) return;
			bool any = false;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) any |= Invoke(mb, name, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		public static Type FindType(string name)
		{
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
			{
				var t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		// ---- activation ----
		internal static void Activate(GameObject root)
		{
			if (building) return;
			foreach (var t in root.transform.Tree().ToList())
			{
				var g = t.gameObject;
				if (g.isAsset || !g.activeInHierarchy) continue;
				foreach (var c in g.components.ToArray())
				{
					if (c.destroyed || !g.activeInHierarchy) continue;
					var mb = c as MonoBehaviour;
					if (mb != null && !mb.awoken) { mb.awoken = true; Invoke(mb, "Awake", null); }
					if (c is Behaviour b && b.enabled && !b.enabledState && !c.destroyed && g.activeInHierarchy)
					{
						b.enabledState = true;
						if (mb != null) Invoke(mb, "OnEnable", null);
					}
				}
			}
		}
		internal static void Deactivate(GameObject root, bool recursive = true)
		{
			foreach (var t in (recursive ? root.transform.Tree() : new[] { root.transform }).ToList())
				foreach (var c in t.gameObject.components.ToArray())
					if (c is Behaviour b && b.enabledState)
					{
						b.enabledState = false;
						if (c is MonoBehaviour mb) { Invoke(mb, "OnDisable", null); StopCoroutines(mb, x => true); }
					}
		}
		internal static void ActivityChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || go.isAsset || building) return;
			if (now) Activate(go); else Deactivate(go);
		}
		internal static void EnabledChanged(Behaviour b)
		{
			if (b.go == null || b.go.isAsset || building || !b.go.activeInHierarchy) return;
			var mb = b as MonoBehaviour;
			if (mb != null && !mb.awoken) return;
			if (b.enabled && !b.enabledState) { b.enabledState = true; if (mb != null) Invoke(mb, "OnEnable", null); }
			else if (!b.enabled && b.enabledState) { b.enabledState = false; if (mb != null) Invoke(mb, "OnDisable", null); }
		}

		// ---- destruction ----
		internal static void ScheduleDestroy(Object obj, float delay) { toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }
		static void RunDestroys()
		{
			var due = toDestroy.Where(p => p.Value <= Time.time).ToList();
			toDestroy.RemoveAll(p => p.Value <= Time.time);
			foreach (var p in due)
				if (!p.Key.destroyed)
				{
					if (p.Key is Component c && !(c is Transform)) DestroyComponent(c);
					else p.Key.DestroyNow();
				}
		}
		internal static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b && b.enabledState)
			{
				b.enabledState = false;
				if (c is MonoBehaviour m) Invoke(m, "OnDisable", null);
			}
			if (c is MonoBehaviour mb) { if (mb.awoken) Invoke(mb, "OnDestroy", null); StopCoroutines(mb, x => true); invokes.RemoveAll(i => i.mb == mb); }
			c.destroyed = true;
			if (!(c is Transform)) c.go.components.Remove(c);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = owner, routine = routine, methodName = name };
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}
		static void Advance(Coroutine co)
		{
			bool more = false;
			Guard(() => more = co.routine.MoveNext());
			if (!more) { co.done = true; return; }
			var y = co.routine.Current;
			co.waitingFor = y;
			if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
			else if (y is IEnumerator nested) co.waitingFor = StartCoroutine(co.owner, nested, null);
		}
		static bool Ready(Coroutine co)
		{
			var y = co.waitingFor;
			if (y is WaitForSeconds) return Time.time >= co.resumeAt;
			if (y is Coroutine c) return c.done;
			// Any other YieldInstruction resumes at the next coroutine pass after Update, whereas
			// Unity resumes WaitForEndOfFrame after rendering and WaitForFixedUpdate after the
			// fixed step.
			if (y == null || y is YieldInstruction && !(y is AsyncOperation)) return true;
			var p = y.GetType().GetProperty("isDone");
			return p == null || (bool)p.GetValue(y);
		}
		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (Ready(co)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}
		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines) if (c.owner == mb && which(c)) c.done = true;
		}

		// ---- invokes ----
		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { mb = mb, name = name, due = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name) { invokes.RemoveAll(i => i.mb == mb && (name == null || i.name == name)); }
		internal static bool IsInvoking(MonoBehaviour mb, string name) { return invokes.Any(i => i.mb == mb && (name == null || i.name == name)); }
		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.mb.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.due) continue;
				if (i.repeat > 0f) i.due += i.repeat; else invokes.Remove(i);
				if (!Invoke(i.mb, i.name, null)) Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called.");
			}
		}
	}
}
