// Stand-in for Unity 4's UnityEngine.Font (engine stand-in; no Unity here): a named asset, nothing is rasterised.
namespace UnityEngine
{
	public sealed class Font : Object
	{
		public string[] fontNames = new string[0];
		public int fontSize = 16;
		public Font() {}
		public Font(string name) { this.name = name; fontNames = new[] { name }; }
		public bool HasCharacter(char c) { return true; }
		public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) {}
	}
}
