// Stand-in for Unity 4's UnityEngine.GUILayout, GUILayoutOption (engine stand-in; no Unity here): a plain automatic layout, stacked vertically or horizontally.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal readonly int kind; internal readonly float value;   // kind: 0 Width, 1 Height, 2 MinWidth, 3 MaxWidth, 4 MinHeight, 5 MaxHeight, 6 ExpandWidth, 7 ExpandHeight
		internal GUILayoutOption(int kind, float value) { this.kind = kind; this.value = value; }
	}

	public static class GUILayout
	{
		const float LineHeight = 22f, Spacing = 4f;
		sealed class Group { public float x, y, width, used, extent; public bool horizontal; public int closes; }   // closes: 0 nothing, 1 GUI group (area), 2 scroll view
		static readonly List<Group> s_Stack = new List<Group>();

		internal static void Reset() { s_Stack.Clear(); }
		static Group Top { get { if (s_Stack.Count == 0) s_Stack.Add(new Group { width = Screen.width }); return s_Stack[s_Stack.Count - 1]; } }
		static float? Opt(GUILayoutOption[] o, int kind) { if (o != null) foreach (var x in o) if (x != null && x.kind == kind) return x.value; return null; }

		// Next slot of the current group, in current GUI coordinates.
		static Rect Next(float w, float h)
		{
			Group g = Top;
			// Each control gets its slot at once from the group's running offset, unlike Unity,
			// which measures everything in a Layout pass first and can stretch controls
			// afterwards.
			Rect r = g.horizontal ? new Rect(g.x + g.used, g.y, w, h) : new Rect(g.x, g.y + g.used, w, h);
			g.used += (g.horizontal ? w : h) + Spacing;
			g.extent = Math.Max(g.extent, g.horizontal ? h : w);
			return r;
		}
		static Rect Slot(GUIContent c, GUIStyle s, GUILayoutOption[] o)
		{
			Group g = Top;
			float w = Opt(o, 0) ?? (g.horizontal ? Math.Max(20f, (s ?? GUI.skin.label).CalcSize(c).x + 8f) : g.width);
			return Next(w, Opt(o, 1) ?? LineHeight);
		}
		static void Open(bool horizontal, GUILayoutOption[] o)
		{
			Group g = Top;
			float x = g.horizontal ? g.x + g.used : g.x, y = g.horizontal ? g.y : g.y + g.used;
			s_Stack.Add(new Group { x = x, y = y, horizontal = horizontal, width = Opt(o, 0) ?? (g.horizontal ? 100f : g.width) });
		}
		static void Close()
		{
			// An End call with no open group just returns here, while Unity reports an error for
			// unbalanced layout groups.
			if (s_Stack.Count < 2) return;
			Group g = s_Stack[s_Stack.Count - 1];
			s_Stack.RemoveAt(s_Stack.Count - 1);
			float used = Math.Max(0f, g.used - Spacing);
			if (g.closes == 0) Next(g.horizontal ? used : Math.Max(g.extent, g.width), g.horizontal ? g.extent : used);
			else if (g.closes == 1) GUI.EndGroup();
			else GUI.EndScrollView();
		}
		static GUIContent C(string t) { return new GUIContent(t); }
		static GUIContent C(Texture t) { return new GUIContent(t); }

		public static void Label(string text, params GUILayoutOption[] o) { Label(C(text), null, o); }
		public static void Label(Texture image, params GUILayoutOption[] o) { Label(C(image), null, o); }
		public static void Label(GUIContent content, params GUILayoutOption[] o) { Label(content, null, o); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) { Label(C(text), style, o); }
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] o) { Label(C(image), style, o); }
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] o) { GUI.Label(Slot(content, style, o), content, style); }

		public static void Box(string text, params GUILayoutOption[] o) { Box(C(text), null, o); }
		public static void Box(Texture image, params GUILayoutOption[] o) { Box(C(image), null, o); }
		public static void Box(GUIContent content, params GUILayoutOption[] o) { Box(content, null, o); }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] o) { Box(C(text), style, o); }
		public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] o) { Box(C(image), style, o); }
		public static void Box(GUIContent content, GUIStyle style, params GUILayoutOption[] o) { GUI.Box(Slot(content, style, o), content, style); }

		public static bool Button(string text, params GUILayoutOption[] o) { return Button(C(text), null, o); }
		public static bool Button(Texture image, params GUILayoutOption[] o) { return Button(C(image), null, o); }
		public static bool Button(GUIContent content, params GUILayoutOption[] o) { return Button(content, null, o); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o) { return Button(C(text), style, o); }
		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] o) { return Button(C(image), style, o); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] o) { return GUI.Button(Slot(content, style, o), content, style); }

		public static bool RepeatButton(string text, params GUILayoutOption[] o) { return RepeatButton(C(text), null, o); }
		public static bool RepeatButton(GUIContent content, params GUILayoutOption[] o) { return RepeatButton(content, null, o); }
		public static bool RepeatButton(string text, GUIStyle style, params GUILayoutOption[] o) { return RepeatButton(C(text), style, o); }
		public static bool RepeatButton(GUIContent content, GUIStyle style, params GUILayoutOption[] o) { return GUI.RepeatButton(Slot(content, style, o), content, style); }

		public static bool Toggle(bool value, string text, params GUILayoutOption[] o) { return Toggle(value, C(text), null, o); }
		public static bool Toggle(bool value, GUIContent content, params GUILayoutOption[] o) { return Toggle(value, content, null, o); }
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] o) { return Toggle(value, C(text), style, o); }
		public static bool Toggle(bool value, GUIContent content, GUIStyle style, params GUILayoutOption[] o) { return GUI.Toggle(Slot(content, style, o), value, content, style); }

		public static string TextField(string text, params GUILayoutOption[] o) { return TextField(text, -1, null, o); }
		public static string TextField(string text, int maxLength, params GUILayoutOption[] o) { return TextField(text, maxLength, null, o); }
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] o) { return TextField(text, -1, style, o); }
		/// <summary>
		/// The style is not passed on, so the field is drawn as GUI.TextField's default, unlike
		/// Unity, which draws it with the given style; the styled TextArea below drops its style
		/// the same way.
		/// </summary>
		public static string TextField(string text, int maxLength, GUIStyle style, params GUILayoutOption[] o) { return GUI.TextField(Slot(C(text), style, o), text, maxLength); }
		public static string TextArea(string text, params GUILayoutOption[] o) { return GUI.TextArea(Slot(C(text), null, o), text); }
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.TextArea(Slot(C(text), style, o), text); }
		public static string PasswordField(string password, char maskChar, params GUILayoutOption[] o) { return GUI.PasswordField(Slot(C(password), null, o), password, maskChar); }
		public static string PasswordField(string password, char maskChar, int maxLength, params GUILayoutOption[] o) { return GUI.PasswordField(Slot(C(password), null, o), password, maskChar, maxLength); }

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] o) { return GUI.HorizontalSlider(Slot(null, null, o), value, leftValue, rightValue); }
		public static float VerticalSlider(float value, float topValue, float bottomValue, params GUILayoutOption[] o) { return GUI.VerticalSlider(Slot(null, null, o), value, topValue, bottomValue); }
		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] o) { return GUI.Toolbar(Slot(null, null, o), selected, texts); }
		public static int Toolbar(int selected, GUIContent[] content, params GUILayoutOption[] o) { return GUI.Toolbar(Slot(null, null, o), selected, content); }
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] o) { return SelectionGrid(selected, GUI.Contents(texts), xCount, o); }
		public static int SelectionGrid(int selected, GUIContent[] content, int xCount, params GUILayoutOption[] o)
		{
			int rows = content == null || content.Length == 0 ? 1 : (content.Length + Math.Max(1, xCount) - 1) / Math.Max(1, xCount);
			Group g = Top;
			Rect r = Next(Opt(o, 0) ?? (g.horizontal ? 100f * Math.Max(1, xCount) : g.width), Opt(o, 1) ?? rows * LineHeight);
			return GUI.SelectionGrid(r, selected, content, xCount);
		}

		public static void Space(float pixels) { Group g = Top; g.used += pixels; }
		/// <summary>
		/// Empty here, so it takes no room, whereas Unity's FlexibleSpace expands to fill the space
		/// left in its group.
		/// </summary>
		public static void FlexibleSpace() {}

		public static void BeginHorizontal(params GUILayoutOption[] o) { Open(true, o); }
		/// <summary>
		/// The style and text are ignored, so no background is drawn, unlike Unity, which draws the
		/// style around the group; the other styled BeginHorizontal and BeginVertical overloads do
		/// the same.
		/// </summary>
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] o) { Open(true, o); }
		public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] o) { Open(true, o); }
		public static void EndHorizontal() { Close(); }
		public static void BeginVertical(params GUILayoutOption[] o) { Open(false, o); }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] o) { Open(false, o); }
		public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] o) { Open(false, o); }
		public static void EndVertical() { Close(); }

		public static void BeginArea(Rect screenRect) { BeginArea(screenRect, GUIContent.none, GUIStyle.none); }
		public static void BeginArea(Rect screenRect, string text) { BeginArea(screenRect, C(text), GUIStyle.none); }
		public static void BeginArea(Rect screenRect, GUIStyle style) { BeginArea(screenRect, GUIContent.none, style); }
		public static void BeginArea(Rect screenRect, string text, GUIStyle style) { BeginArea(screenRect, C(text), style); }
		public static void BeginArea(Rect screenRect, GUIContent content, GUIStyle style)
		{
			Group g = Top;
			GUI.BeginGroup(screenRect, content, style);
			s_Stack.Add(new Group { width = screenRect.width, closes = 1 });
		}
		public static void EndArea() { Close(); }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] o) { return BeginScrollView(scrollPosition, false, false, o); }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] o) { return BeginScrollView(scrollPosition, false, false, o); }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] o)
		{
			Group g = Top;
			// Style and the always-show flags are ignored, the view is 200 pixels high without a
			// Height option, and the content rect equals the view rect, so nothing ever scrolls;
			// Unity sizes the content from the controls placed inside.
			Rect r = Next(Opt(o, 0) ?? g.width, Opt(o, 1) ?? 200f);
			scrollPosition = GUI.BeginScrollView(r, scrollPosition, new Rect(0f, 0f, r.width, r.height));
			s_Stack.Add(new Group { width = r.width, closes = 2 });
			return scrollPosition;
		}
		public static void EndScrollView() { Close(); }

		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] o) { return Window(id, screenRect, func, C(text), null, o); }
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, GUIContent content, params GUILayoutOption[] o) { return Window(id, screenRect, func, content, null, o); }
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] o) { return Window(id, screenRect, func, C(text), style, o); }
		/// <summary>
		/// Unlike Unity's GUILayout.Window, the window is not fitted to its contents; the result is
		/// whatever GUI.Window returns.
		/// </summary>
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, GUIContent content, GUIStyle style, params GUILayoutOption[] o)
		{
			return GUI.Window(id, screenRect, i =>
			{
				int depth = s_Stack.Count;
				s_Stack.Add(new Group { y = LineHeight, width = screenRect.width });
				try { if (func != null) func(i); }
				finally { s_Stack.RemoveRange(depth, s_Stack.Count - depth); }
			}, content, style);
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(0, width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(1, height); }
		/// <summary>
		/// Opt is only asked for Width and Height in this file, so MinWidth, MaxWidth, MinHeight,
		/// MaxHeight and both Expand options have no effect here, unlike Unity, where they bound
		/// the computed size.
		/// </summary>
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(2, minWidth); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(3, maxWidth); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(4, minHeight); }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(5, maxHeight); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(6, expand ? 1f : 0f); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(7, expand ? 1f : 0f); }
	}
}
