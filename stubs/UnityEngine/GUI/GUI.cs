// Stand-in for Unity 4's UnityEngine.GUI (engine stand-in; no Unity here): immediate-mode controls are recorded for the Player (GUIDriver), nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Controls here draw nothing. Each one records its screen rect and shown text with GUIDriver,
	/// which answers whether a button was pressed or what a field or slider now holds. Unlike
	/// Unity, every GUIStyle argument is ignored. Groups, scroll views and windows only move the
	/// coordinate origin by pushing and popping an offset stack, so they never clip their contents.
	/// Window functions run inline, and their rect comes back unchanged, as dragging, focus order
	/// and window stacking are no-ops. Unlike Unity, BeginScrollView gives back the scroll position
	/// it was given, since input never scrolls it, and ScrollTo does nothing.
	/// DrawTextureWithTexCoords ignores its texture coordinates and records the whole texture.
	/// </summary>
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static GUISkin s_Skin, s_Default;
		public static GUISkin skin { get { return s_Skin ?? (s_Default ?? (s_Default = new GUISkin { name = "Default" })); } set { s_Skin = value; } }
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static bool enabled = true, changed;
		public static int depth;
		public static string tooltip = "";

		// Group / scroll view offsets: current origin of GUI coordinates before GUI.matrix.
		static float s_OX, s_OY;
		static readonly Stack<Vector2> s_Groups = new Stack<Vector2>();

		internal static void ResetState()
		{
			s_Skin = null; color = backgroundColor = contentColor = Color.white; matrix = Matrix4x4.identity;
			enabled = true; changed = false; depth = 0; tooltip = "";
			s_Groups.Clear(); s_OX = s_OY = 0f;
			GUILayout.Reset();
		}
		internal static Rect ToScreen(Rect r)
		{
			float x = r.x + s_OX, y = r.y + s_OY;
			Vector3 a = matrix.MultiplyPoint(new Vector3(x, y, 0f)), b = matrix.MultiplyPoint(new Vector3(x + r.width, y + r.height, 0f));
			return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
		}
		internal static Vector2 Offset { get { return new Vector2(s_OX, s_OY); } }
		static void Push(float dx, float dy) { s_Groups.Push(new Vector2(s_OX, s_OY)); s_OX += dx; s_OY += dy; }
		static void Pop() { if (s_Groups.Count == 0) return; Vector2 o = s_Groups.Pop(); s_OX = o.x; s_OY = o.y; }
		static GUIContent C(string t) { return new GUIContent(t); }
		static GUIContent C(Texture t) { return new GUIContent(t); }

		public static void Label(Rect position, string text) { Label(position, C(text), null); }
		public static void Label(Rect position, Texture image) { Label(position, C(image), null); }
		public static void Label(Rect position, GUIContent content) { Label(position, content, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, C(text), style); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Label(position, C(image), style); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { GUIDriver.Add("Label", position, content?.Shown, false); }

		public static void Box(Rect position, string text) { Box(position, C(text), null); }
		public static void Box(Rect position, Texture image) { Box(position, C(image), null); }
		public static void Box(Rect position, GUIContent content) { Box(position, content, null); }
		public static void Box(Rect position, string text, GUIStyle style) { Box(position, C(text), style); }
		public static void Box(Rect position, Texture image, GUIStyle style) { Box(position, C(image), style); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { GUIDriver.Add("Box", position, content?.Shown, false); }

		public static bool Button(Rect position, string text) { return Button(position, C(text), null); }
		public static bool Button(Rect position, Texture image) { return Button(position, C(image), null); }
		public static bool Button(Rect position, GUIContent content) { return Button(position, content, null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, C(text), style); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, C(image), style); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Pressed("Button", position, content); }

		public static bool RepeatButton(Rect position, string text) { return RepeatButton(position, C(text), null); }
		public static bool RepeatButton(Rect position, Texture image) { return RepeatButton(position, C(image), null); }
		public static bool RepeatButton(Rect position, GUIContent content) { return RepeatButton(position, content, null); }
		public static bool RepeatButton(Rect position, string text, GUIStyle style) { return RepeatButton(position, C(text), style); }
		public static bool RepeatButton(Rect position, Texture image, GUIStyle style) { return RepeatButton(position, C(image), style); }
		public static bool RepeatButton(Rect position, GUIContent content, GUIStyle style) { return Pressed("RepeatButton", position, content); }

		static bool Pressed(string kind, Rect r, GUIContent c)
		{
			if (!GUIDriver.Add(kind, r, c?.Shown, true)) return false;
			changed = true;
			return true;
		}

		public static bool Toggle(Rect position, bool value, string text) { return Toggle(position, value, C(text), null); }
		public static bool Toggle(Rect position, bool value, Texture image) { return Toggle(position, value, C(image), null); }
		public static bool Toggle(Rect position, bool value, GUIContent content) { return Toggle(position, value, content, null); }
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return Toggle(position, value, C(text), style); }
		public static bool Toggle(Rect position, bool value, Texture image, GUIStyle style) { return Toggle(position, value, C(image), style); }
		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style) { return Pressed("Toggle", position, content) ? !value : value; }

		public static string TextField(Rect position, string text) { return GUIDriver.AddText("TextField", position, text, -1, '\0'); }
		public static string TextField(Rect position, string text, int maxLength) { return GUIDriver.AddText("TextField", position, text, maxLength, '\0'); }
		public static string TextField(Rect position, string text, GUIStyle style) { return GUIDriver.AddText("TextField", position, text, -1, '\0'); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return GUIDriver.AddText("TextField", position, text, maxLength, '\0'); }
		public static string TextArea(Rect position, string text) { return GUIDriver.AddText("TextArea", position, text, -1, '\0'); }
		public static string TextArea(Rect position, string text, int maxLength) { return GUIDriver.AddText("TextArea", position, text, maxLength, '\0'); }
		public static string TextArea(Rect position, string text, GUIStyle style) { return GUIDriver.AddText("TextArea", position, text, -1, '\0'); }
		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) { return GUIDriver.AddText("TextArea", position, text, maxLength, '\0'); }
		public static string PasswordField(Rect position, string password, char maskChar) { return GUIDriver.AddText("PasswordField", position, password, -1, maskChar); }
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength) { return GUIDriver.AddText("PasswordField", position, password, maxLength, maskChar); }
		public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) { return GUIDriver.AddText("PasswordField", position, password, -1, maskChar); }
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) { return GUIDriver.AddText("PasswordField", position, password, maxLength, maskChar); }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return GUIDriver.AddSlider("HorizontalSlider", position, value, leftValue, rightValue); }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) { return GUIDriver.AddSlider("HorizontalSlider", position, value, leftValue, rightValue); }
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { return GUIDriver.AddSlider("VerticalSlider", position, value, topValue, bottomValue); }
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb) { return GUIDriver.AddSlider("VerticalSlider", position, value, topValue, bottomValue); }

		public static int Toolbar(Rect position, int selected, string[] texts) { return Grid("Toolbar", position, selected, Contents(texts), 0); }
		public static int Toolbar(Rect position, int selected, Texture[] images) { return Grid("Toolbar", position, selected, Contents(images), 0); }
		public static int Toolbar(Rect position, int selected, GUIContent[] content) { return Grid("Toolbar", position, selected, content, 0); }
		public static int Toolbar(Rect position, int selected, string[] texts, GUIStyle style) { return Grid("Toolbar", position, selected, Contents(texts), 0); }
		public static int Toolbar(Rect position, int selected, Texture[] images, GUIStyle style) { return Grid("Toolbar", position, selected, Contents(images), 0); }
		public static int Toolbar(Rect position, int selected, GUIContent[] content, GUIStyle style) { return Grid("Toolbar", position, selected, content, 0); }
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) { return Grid("SelectionGrid", position, selected, Contents(texts), xCount); }
		public static int SelectionGrid(Rect position, int selected, Texture[] images, int xCount) { return Grid("SelectionGrid", position, selected, Contents(images), xCount); }
		public static int SelectionGrid(Rect position, int selected, GUIContent[] content, int xCount) { return Grid("SelectionGrid", position, selected, content, xCount); }
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style) { return Grid("SelectionGrid", position, selected, Contents(texts), xCount); }
		public static int SelectionGrid(Rect position, int selected, Texture[] images, int xCount, GUIStyle style) { return Grid("SelectionGrid", position, selected, Contents(images), xCount); }
		public static int SelectionGrid(Rect position, int selected, GUIContent[] content, int xCount, GUIStyle style) { return Grid("SelectionGrid", position, selected, content, xCount); }

		internal static GUIContent[] Contents(string[] t) { return t == null ? new GUIContent[0] : Array.ConvertAll(t, C); }
		internal static GUIContent[] Contents(Texture[] t) { return t == null ? new GUIContent[0] : Array.ConvertAll(t, C); }
		// Each entry is recorded as its own control; a clicked entry becomes the selection.
		static int Grid(string kind, Rect r, int selected, GUIContent[] items, int xCount)
		{
			int n = items == null ? 0 : items.Length;
			if (n == 0) return selected;
			if (xCount < 1) xCount = n;
			int rows = (n + xCount - 1) / xCount;
			float w = r.width / xCount, h = r.height / rows;
			for (int i = 0; i < n; i++)
				if (GUIDriver.Add(kind, new Rect(r.x + (i % xCount) * w, r.y + (i / xCount) * h, w, h), items[i]?.Shown, true) && i != selected) { selected = i; changed = true; }
			return selected;
		}

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true, 0f); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image, scaleMode, true, 0f); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image, scaleMode, alphaBlend, 0f); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { GUIDriver.Add("DrawTexture", position, image != null ? image.name : "", false); }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { DrawTexture(position, image); }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend) { DrawTexture(position, image); }

		public static void BeginGroup(Rect position) { BeginGroup(position, GUIContent.none, GUIStyle.none); }
		public static void BeginGroup(Rect position, string text) { BeginGroup(position, C(text), GUIStyle.none); }
		public static void BeginGroup(Rect position, GUIStyle style) { BeginGroup(position, GUIContent.none, style); }
		public static void BeginGroup(Rect position, string text, GUIStyle style) { BeginGroup(position, C(text), style); }
		public static void BeginGroup(Rect position, GUIContent content, GUIStyle style)
		{
			if (content != null && content.Shown.Length > 0) GUIDriver.Add("Group", position, content.Shown, false);
			Push(position.x, position.y);
		}
		public static void EndGroup() { Pop(); }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return BeginScrollView(position, scrollPosition, viewRect, false, false); }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar) { return BeginScrollView(position, scrollPosition, viewRect, false, false); }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			GUIDriver.Add("ScrollView", position, "", false);
			Push(position.x - scrollPosition.x - viewRect.x, position.y - scrollPosition.y - viewRect.y);
			return scrollPosition;
		}
		public static void EndScrollView() { Pop(); }
		public static void EndScrollView(bool handleScrollWheel) { Pop(); }
		public static void ScrollTo(Rect position) {}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, C(text), null); }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, Texture image) { return Window(id, clientRect, func, C(image), null); }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content) { return Window(id, clientRect, func, content, null); }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return Window(id, clientRect, func, C(text), style); }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, Texture image, GUIStyle style) { return Window(id, clientRect, func, C(image), style); }
		// The window body runs at once, inside a group at the window's rect.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content, GUIStyle style)
		{
			GUIDriver.Add("Window", clientRect, content?.Shown, false);
			Push(clientRect.x, clientRect.y);
			try { if (func != null) func(id); }
			finally { Pop(); }
			return clientRect;
		}
		public static void DragWindow() {}
		public static void DragWindow(Rect position) {}
		public static void BringWindowToFront(int windowID) {}
		public static void BringWindowToBack(int windowID) {}
		public static void FocusWindow(int windowID) {}
		public static void UnfocusWindow() {}

		public static void SetNextControlName(string name) { GUIDriver.NextName = name; }
		public static void FocusControl(string name) { GUIDriver.FocusName = name; }
		public static string GetNameOfFocusedControl() { return GUIDriver.FocusName ?? ""; }
	}
}
