// Stand-in for Unity 4's UnityEngine.GUISkin (engine stand-in; no Unity here): the built-in styles plus named custom styles.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unity's GUISkin derives from ScriptableObject, but this one derives straight from Object, so
	/// a skin here cannot be passed where a ScriptableObject is expected.
	/// </summary>
	public sealed class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = S("box", TextAnchor.UpperCenter), label = S("label", TextAnchor.UpperLeft, true), textField = S("textfield", TextAnchor.MiddleLeft),
			textArea = S("textarea", TextAnchor.UpperLeft, true), button = S("button", TextAnchor.MiddleCenter), toggle = S("toggle", TextAnchor.MiddleLeft),
			window = S("window", TextAnchor.UpperCenter), horizontalSlider = S("horizontalslider"), horizontalSliderThumb = S("horizontalsliderthumb"),
			verticalSlider = S("verticalslider"), verticalSliderThumb = S("verticalsliderthumb"), horizontalScrollbar = S("horizontalscrollbar"),
			horizontalScrollbarThumb = S("horizontalscrollbarthumb"), horizontalScrollbarLeftButton = S("horizontalscrollbarleftbutton"),
			horizontalScrollbarRightButton = S("horizontalscrollbarrightbutton"), verticalScrollbar = S("verticalscrollbar"),
			verticalScrollbarThumb = S("verticalscrollbarthumb"), verticalScrollbarUpButton = S("verticalscrollbarupbutton"),
			verticalScrollbarDownButton = S("verticalscrollbardownbutton"), scrollView = S("scrollview");
		public GUIStyle[] customStyles = new GUIStyle[0];

		static GUIStyle S(string n, TextAnchor a = TextAnchor.UpperLeft, bool wrap = false) { return new GUIStyle { name = n, alignment = a, wordWrap = wrap }; }

		// Built-in names first, then custom styles; case-insensitive as in Unity. Null when missing.
		public GUIStyle FindStyle(string styleName)
		{
			if (styleName == null) return null;
			switch (styleName.ToLowerInvariant())
			{
				case "box": return box; case "label": return label; case "textfield": return textField; case "textarea": return textArea;
				case "button": return button; case "toggle": return toggle; case "window": return window;
				case "horizontalslider": return horizontalSlider; case "horizontalsliderthumb": return horizontalSliderThumb;
				case "verticalslider": return verticalSlider; case "verticalsliderthumb": return verticalSliderThumb;
				case "horizontalscrollbar": return horizontalScrollbar; case "horizontalscrollbarthumb": return horizontalScrollbarThumb;
				case "horizontalscrollbarleftbutton": return horizontalScrollbarLeftButton; case "horizontalscrollbarrightbutton": return horizontalScrollbarRightButton;
				case "verticalscrollbar": return verticalScrollbar; case "verticalscrollbarthumb": return verticalScrollbarThumb;
				case "verticalscrollbarupbutton": return verticalScrollbarUpButton; case "verticalscrollbardownbutton": return verticalScrollbarDownButton;
				case "scrollview": return scrollView;
			}
			if (customStyles != null)
				foreach (GUIStyle s in customStyles)
					if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			return null;
		}

		// As Unity: a missing style is reported and GUIStyle.none comes back.
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s = FindStyle(styleName);
			if (s != null) return s;
			Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return GUIStyle.none;
		}
	}
}
