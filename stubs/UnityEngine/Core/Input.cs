// Stand-in for Unity 4's UnityEngine.Input and KeyCode (engine stand-in; no Unity here): the state comes from the Player.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Key and mouse state comes from SetKey, SetMouseButton and SetMousePosition, and BeginFrame
	/// copies it so it holds steady for a frame. KeyCode here lacks Unity's joystick codes, and
	/// axes jump straight to their target value instead of being smoothed.
	/// </summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43,
		Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> wanted = new HashSet<KeyCode>();
		static HashSet<KeyCode> now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		static Vector3 mouseWanted, mouseNow, mouseBefore;

		// The Player's side: what is held, where the mouse is.
		public static void SetKey(KeyCode key, bool down) { if (down) wanted.Add(key); else wanted.Remove(key); }
		public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }
		public static void SetMousePosition(Vector3 position) { mouseWanted = position; }
		internal static void BeginFrame()
		{
			before = now; now = new HashSet<KeyCode>(wanted);
			mouseBefore = mouseNow; mouseNow = mouseWanted;
		}

		public static Vector3 mousePosition { get { return mouseNow; } }
		public static bool anyKey { get { return now.Count > 0; } }
		public static bool anyKeyDown { get { return now.Any(k => !before.Contains(k)); } }
		/// <summary>
		/// This is always empty in this stub, unlike Unity, which returns the characters typed
		/// during the frame.
		/// </summary>
		public static string inputString { get { return ""; } }
		public static bool GetKey(KeyCode key) { return now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return now.Contains(key) && !before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !now.Contains(key) && before.Contains(key); }
		public static bool GetKey(string name) { return GetKey(Parse(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(Parse(name)); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static void ResetInputAxes() { wanted.Clear(); now.Clear(); before.Clear(); }

		// Key names as Unity's input manager writes them: "a", "1", "up", "left shift", "[+]", "f1", "space".
		public static KeyCode Parse(string name)
		{
			name = name.Trim().ToLowerInvariant();
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			if (name.Length == 3 && name[0] == '[' && name[2] == ']')
			{
				char c = name[1];
				if (char.IsDigit(c)) return KeyCode.Keypad0 + (c - '0');
				switch (c) { case '+': return KeyCode.KeypadPlus; case '-': return KeyCode.KeypadMinus; case '*': return KeyCode.KeypadMultiply; case '/': return KeyCode.KeypadDivide; case '.': return KeyCode.KeypadPeriod; }
			}
			switch (name)
			{
				case "up": return KeyCode.UpArrow; case "down": return KeyCode.DownArrow; case "left": return KeyCode.LeftArrow; case "right": return KeyCode.RightArrow;
				case "left shift": return KeyCode.LeftShift; case "right shift": return KeyCode.RightShift;
				case "left ctrl": return KeyCode.LeftControl; case "right ctrl": return KeyCode.RightControl;
				case "left alt": return KeyCode.LeftAlt; case "right alt": return KeyCode.RightAlt;
				case "enter": return KeyCode.KeypadEnter; case "page up": return KeyCode.PageUp; case "page down": return KeyCode.PageDown;
			}
			foreach (KeyCode k in Enum.GetValues(typeof(KeyCode))) if (k.ToString().ToLowerInvariant() == name.Replace(" ", "")) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		// Unity's default input settings.
		static float Keys(KeyCode neg1, KeyCode neg2, KeyCode pos1, KeyCode pos2)
		{
			return (GetKey(pos1) || GetKey(pos2) ? 1f : 0f) - (GetKey(neg1) || GetKey(neg2) ? 1f : 0f);
		}
		/// <summary>
		/// In this stub Horizontal and Vertical jump straight to -1, 0 or 1 in a single frame.
		/// Unity smooths keyboard axes over a few frames, so GetAxis and GetAxisRaw only agree
		/// here.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal": return Keys(KeyCode.A, KeyCode.LeftArrow, KeyCode.D, KeyCode.RightArrow);
				case "Vertical": return Keys(KeyCode.S, KeyCode.DownArrow, KeyCode.W, KeyCode.UpArrow);
				case "Mouse X": return (mouseNow.x - mouseBefore.x) * 0.1f;
				case "Mouse Y": return (mouseNow.y - mouseBefore.y) * 0.1f;
				// This is always 0 in this stub, unlike Unity, which returns the scroll-wheel
				// movement for the frame.
				case "Mouse ScrollWheel": return 0f;
				case "Jump": case "Fire1": case "Fire2": case "Fire3": case "Submit": case "Cancel": return GetButton(axisName) ? 1f : 0f;
			}
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		static KeyCode[] Button(string name)
		{
			switch (name)
			{
				case "Jump": return new[] { KeyCode.Space };
				case "Fire1": return new[] { KeyCode.LeftControl, KeyCode.Mouse0 };
				case "Fire2": return new[] { KeyCode.LeftAlt, KeyCode.Mouse1 };
				case "Fire3": return new[] { KeyCode.LeftShift, KeyCode.Mouse2 };
				case "Submit": return new[] { KeyCode.Return, KeyCode.KeypadEnter, KeyCode.Space };
				case "Cancel": return new[] { KeyCode.Escape };
			}
			throw new ArgumentException("Input Button " + name + " is not setup.");
		}
		public static bool GetButton(string buttonName) { return Button(buttonName).Any(GetKey); }
		public static bool GetButtonDown(string buttonName) { return Button(buttonName).Any(GetKeyDown); }
		public static bool GetButtonUp(string buttonName) { return Button(buttonName).Any(GetKeyUp); }
	}
}
