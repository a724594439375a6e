// Stand-in for Unity 4's UnityEngine.GUIContent (engine stand-in; no Unity here): text / image / tooltip of a GUI control.
namespace UnityEngine
{
	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public static GUIContent none = new GUIContent("");

		public GUIContent() {}
		public GUIContent(string text) : this(text, null, "") {}
		public GUIContent(Texture image) : this("", image, "") {}
		public GUIContent(string text, Texture image) : this(text, image, "") {}
		public GUIContent(string text, string tooltip) : this(text, null, tooltip) {}
		public GUIContent(Texture image, string tooltip) : this("", image, tooltip) {}
		public GUIContent(string text, Texture image, string tooltip) { this.text = text ?? ""; this.image = image; this.tooltip = tooltip ?? ""; }
		public GUIContent(GUIContent src) { if (src != null) { text = src.text; image = src.image; tooltip = src.tooltip; } }

		// What the Player sees as the control's text: the text, else the image's name.
		internal string Shown { get { return !string.IsNullOrEmpty(text) ? text : image != null ? image.name ?? "" : ""; } }
		public override string ToString() { return text; }
	}
}
