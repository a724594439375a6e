// Stand-in for Unity 4's GUIElement, GUIText, GUITexture and TextMesh (engine stand-in; no Unity here): on-screen text/images kept as data; GUIDriver lists the visible ones.
namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		// Screen rect in pixels, y up (as Unity's GetScreenRect).
		public Rect GetScreenRect() { return PixelRect(); }
		public Rect GetScreenRect(Camera camera) { return PixelRect(); }
		public bool HitTest(Vector3 screenPosition) { Rect r = PixelRect(); return screenPosition.x >= r.x && screenPosition.x < r.x + r.width && screenPosition.y >= r.y && screenPosition.y < r.y + r.height; }
		public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
		internal virtual Rect PixelRect() { return new Rect(0f, 0f, 0f, 0f); }
		internal virtual string Shown { get { return ""; } }
	}

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public Font font;
		public Material material;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public float lineSpacing = 1f, tabSize = 4f;
		public Vector2 pixelOffset;
		public Color color = Color.white;
		public bool richText = true;

		internal override string Shown { get { return text ?? ""; } }
		// Position is in viewport space; the size is estimated from the text (0.55 em a character, 1.25 em a line).
		internal override Rect PixelRect()
		{
			var style = new GUIStyle { fontSize = fontSize > 0 ? fontSize : 16, font = font };
			Vector2 size = style.CalcSize(new GUIContent(text ?? ""));
			Vector3 p = transform.position;
			int col = (int)anchor % 3, row = (int)anchor / 3;
			float x = p.x * Screen.width + pixelOffset.x - size.x * col / 2f, yTop = p.y * Screen.height + pixelOffset.y + size.y * row / 2f;
			return new Rect(x, yTop - size.y, size.x, size.y);
		}
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public RectOffset border = new RectOffset();

		internal override string Shown { get { return texture != null ? texture.name ?? "" : ""; } }
		// Unity: viewport position, localScale as a fraction of the screen, plus pixelInset.
		internal override Rect PixelRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w / 2f + pixelInset.x, p.y * Screen.height - h / 2f + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public float offsetZ, characterSize = 1f, lineSpacing = 1f, tabSize = 4f;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public bool richText = true;
		public Color color = Color.white;
	}
}
