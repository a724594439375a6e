// Stand-in for Unity 4's UnityEngine.GUIStyle, GUIStyleState, RectOffset (engine stand-in; no Unity here): plain settings, sizes are estimated.
using System;

namespace UnityEngine
{
	public sealed class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = new Color(0f, 0f, 0f, 1f);
		internal GUIStyleState Copy() { return (GUIStyleState)MemberwiseClone(); }
	}

	public sealed class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() {}
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
		public Rect Add(Rect r) { return new Rect(r.x - left, r.y - top, r.width + horizontal, r.height + vertical); }
		public Rect Remove(Rect r) { return new Rect(r.x + left, r.y + top, r.width - horizontal, r.height - vertical); }
		internal RectOffset Copy() { return (RectOffset)MemberwiseClone(); }
		public override string ToString() { return "RectOffset (l:" + left + " r:" + right + " t:" + top + " b:" + bottom + ")"; }
	}

	public sealed class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
		public RectOffset border = new RectOffset(), margin = new RectOffset(), padding = new RectOffset(), overflow = new RectOffset();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, richText = true, stretchWidth = true, stretchHeight;
		public TextClipping clipping;
		public ImagePosition imagePosition;
		public Vector2 contentOffset;
		public float fixedWidth, fixedHeight;

		static GUIStyle s_None;
		public static GUIStyle none { get { return s_None ?? (s_None = new GUIStyle { name = "none" }); } }

		public GUIStyle() {}
		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
			wordWrap = other.wordWrap; richText = other.richText; stretchWidth = other.stretchWidth; stretchHeight = other.stretchHeight;
			clipping = other.clipping; imagePosition = other.imagePosition; contentOffset = other.contentOffset; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
			normal = other.normal.Copy(); hover = other.hover.Copy(); active = other.active.Copy(); focused = other.focused.Copy();
			onNormal = other.onNormal.Copy(); onHover = other.onHover.Copy(); onActive = other.onActive.Copy(); onFocused = other.onFocused.Copy();
			border = other.border.Copy(); margin = other.margin.Copy(); padding = other.padding.Copy(); overflow = other.overflow.Copy();
		}

		// A style name passed where a style is expected is looked up in the current skin.
		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }

		int Size { get { return fontSize > 0 ? fontSize : font != null ? font.fontSize : 13; } }
		/// <summary>
		/// Estimated as 1.25 times the font size rather than read from font metrics as in Unity;
		/// with no size and no font, 13 * 1.25 = 16.25 rounds to 16.
		/// </summary>
		public float lineHeight { get { return Mathf.Round(Size * 1.25f); } }

		// Estimate: ~0.55 em per character, 1.25 em per line.
		public Vector2 CalcSize(GUIContent content)
		{
			string t = content == null ? "" : content.text ?? "";
			int lines = 1, longest = 0, run = 0;
			foreach (char c in t) { if (c == '\n') { lines++; run = 0; } else if (++run > longest) longest = run; }
			float w = longest * Size * 0.55f + padding.horizontal, h = lines * lineHeight + padding.vertical;
			if (content != null && content.image != null) { w += content.image.width; h = Math.Max(h, content.image.height + padding.vertical); }
			return new Vector2(fixedWidth > 0f ? fixedWidth : w, fixedHeight > 0f ? fixedHeight : h);
		}
		public float CalcHeight(GUIContent content, float width)
		{
			if (fixedHeight > 0f) return fixedHeight;
			Vector2 s = CalcSize(content);
			if (!wordWrap || width <= 0f || s.x <= width) return s.y;
			return s.y * Mathf.Ceil((s.x - padding.horizontal) / Math.Max(1f, width - padding.horizontal));
		}
		public void CalcMinMaxWidth(GUIContent content, out float minWidth, out float maxWidth) { minWidth = maxWidth = CalcSize(content).x; }

		/// <summary>
		/// All three Draw overloads are empty and render nothing, unlike Unity, which draws the
		/// style's background and content into the rect.
		/// </summary>
		public void Draw(Rect position, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) {}
		public void Draw(Rect position, GUIContent content, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) {}
		public void Draw(Rect position, GUIContent content, int controlID) {}
		public override string ToString() { return "GUIStyle '" + name + "'"; }
	}
}
