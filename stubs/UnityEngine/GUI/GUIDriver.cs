// Stand-in for Unity's GUI input side (engine stand-in; no Unity here): records each OnGUI pass and feeds the Player's clicks and typing back to GUI controls.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public sealed class GUIControl
	{
		public string Kind, Text, Name;   // Name: GUI.SetNextControlName
		public Rect Rect;                 // screen rect (after groups, scroll views and GUI.matrix)
		public bool Enabled = true;       // GUI.enabled when drawn
		internal bool Interactive;
		internal int Slot = -1;           // ordinal among the text inputs of the pass
		public override string ToString() { return Kind + " \"" + Text + "\" (" + Rect.x + ", " + Rect.y + ", " + Rect.width + ", " + Rect.height + ")" + (Enabled ? "" : " disabled"); }
	}

	public static class GUIDriver
	{
		static List<GUIControl> s_Cur = new List<GUIControl>(), s_Last = new List<GUIControl>();
		sealed class Pending { public string Kind, Text; public int Index; }
		static readonly List<Pending> s_Clicks = new List<Pending>();
		static string s_Typed;
		static int s_SlideIndex = -1, s_TypeSlot, s_TextSlot, s_FocusSlot = -1;
		static float s_SlideValue;
		internal static string NextName, FocusName;

		public static IReadOnlyList<GUIControl> LastPass { get { return s_Last; } }

		// Clicks the first enabled button/toggle/toolbar entry/text input of the last pass whose text is `text` (else contains it, ignoring case).
		// The control drawn first with that text reacts in the next pass (several clicks may wait for the same pass). A text input gets the focus for Type().
		public static bool Click(string text)
		{
			if (text == null) return false;
			GUIControl c = Find(text, true) ?? (text.Length > 0 ? Find(text, false) : null);
			if (c == null) return false;
			Press(c, -1);
			return true;
		}
		// Clicks control number `index` of LastPass (for image-only or unnamed buttons).
		public static bool Click(int index)
		{
			if (index < 0 || index >= s_Last.Count || !s_Last[index].Interactive || !s_Last[index].Enabled) return false;
			Press(s_Last[index], index);
			return true;
		}
		// Sets slider number `index` of LastPass to value in the next pass.
		public static bool Slide(int index, float value)
		{
			if (index < 0 || index >= s_Last.Count || !s_Last[index].Kind.EndsWith("Slider")) return false;
			s_SlideIndex = index; s_SlideValue = value;
			return true;
		}
		// Replaces the text of the focused text input in the next pass: the last clicked one, else the GUI.FocusControl one, else the first drawn.
		public static void Type(string text)
		{
			s_Typed = text ?? ""; s_TypeSlot = 0;
			if (s_FocusSlot >= 0) s_TypeSlot = s_FocusSlot;
			else if (FocusName != null)
				foreach (GUIControl c in s_Last) if (c.Slot >= 0 && c.Name == FocusName) { s_TypeSlot = c.Slot; break; }
		}
		// Controls of the last pass, one a line (for logs and tests).
		public static string Dump() { return string.Join("\n", s_Last); }

		static GUIControl Find(string text, bool exact)
		{
			foreach (GUIControl c in s_Last)
				if (c.Interactive && c.Enabled && (exact ? c.Text == text : c.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)) return c;
			return null;
		}
		static void Press(GUIControl c, int index)
		{
			if (c.Slot >= 0) { s_FocusSlot = c.Slot; return; }
			s_Clicks.Add(new Pending { Kind = c.Kind, Text = c.Text, Index = index });
		}

		internal static void BeginPass()
		{
			s_Cur = new List<GUIControl>();
			s_TextSlot = 0;
			GUIUtility.s_NextId = 1;
			BeginScript();
		}
		// Unity resets GUI state (skin, matrix, colours, groups...) at the start of each script's OnGUI.
		internal static void BeginScript()
		{
			GUI.ResetState();
			Event.NewRepaint();
		}
		internal static void EndPass()
		{
			foreach (Object o in Object.FindObjectsOfType(typeof(GUIElement)))
			{
				var e = (GUIElement)o;
				if (!e.isActiveAndEnabled) continue;
				Rect r = e.GetScreenRect();
				s_Cur.Add(new GUIControl { Kind = e.GetType().Name, Text = e.Shown, Rect = new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height) });
			}
			s_Last = s_Cur;
			s_Clicks.Clear(); s_SlideIndex = -1; s_Typed = null;
		}

		// Records a control (rect in current GUI coordinates); true when it is the one the Player clicked.
		internal static bool Add(string kind, Rect r, string text, bool interactive, int slot = -1)
		{
			var c = new GUIControl { Kind = kind, Text = text ?? "", Rect = GUI.ToScreen(r), Enabled = GUI.enabled, Name = NextName, Interactive = interactive, Slot = slot };
			NextName = null;
			int index = s_Cur.Count;
			s_Cur.Add(c);
			if (!interactive || !c.Enabled) return false;
			int i = s_Clicks.FindIndex(p => p.Kind == kind && (p.Index >= 0 ? p.Index == index : p.Text == c.Text));
			if (i < 0) return false;
			s_Clicks.RemoveAt(i);
			return true;
		}
		internal static string AddText(string kind, Rect r, string value, int maxLength, char mask)
		{
			value = value ?? "";
			int slot = s_TextSlot++;
			if (s_Typed != null && slot == s_TypeSlot && GUI.enabled) { if (value != s_Typed) GUI.changed = true; value = s_Typed; s_Typed = null; }
			if (maxLength >= 0 && value.Length > maxLength) value = value.Substring(0, maxLength);
			Add(kind, r, mask != '\0' ? new string(mask, value.Length) : value, true, slot);
			return value;
		}
		internal static float AddSlider(string kind, Rect r, float value, float a, float b)
		{
			if (s_Cur.Count == s_SlideIndex && GUI.enabled) { if (value != s_SlideValue) GUI.changed = true; value = s_SlideValue; s_SlideIndex = -1; }
			float lo = Math.Min(a, b), hi = Math.Max(a, b);
			value = value < lo ? lo : value > hi ? hi : value;
			Add(kind, r, value.ToString("0.###", CultureInfo.InvariantCulture), false);
			return value;
		}
	}
}
