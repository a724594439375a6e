// Stand-in for Unity 4's textures (engine stand-in; no Unity here): Texture, Texture2D with real CPU pixels, RenderTexture, Cubemap, MovieTexture.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14 }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum RenderTextureFormat { ARGB32, Depth, ARGBHalf, Shadowmap, RGB565, ARGB4444, ARGB1555, Default, DefaultHDR = 9, ARGBFloat = 11, RGFloat = 12, RGHalf = 13, RFloat = 14, RHalf = 15, R8 = 16 }
	public enum RenderTextureReadWrite { Default, Linear, sRGB }
	public enum CubemapFace { PositiveX, NegativeX, PositiveY, NegativeY, PositiveZ, NegativeZ }

	public class Texture : Object
	{
		int w, h;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
		public TextureWrapMode wrapMode;
		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel = 1;
		public float mipMapBias;
		public static int masterTextureLimit;
		public static AnisotropicFiltering anisotropicFiltering = AnisotropicFiltering.Enable;
		public Vector2 texelSize { get { return new Vector2(1f / width, 1f / height); } }
	}

	// Pixels are kept as 8-bit RGBA, row 0 at the bottom, as Unity keeps a readable texture's CPU copy:
	// SetPixel quantizes to 1/255, GetPixel sees the change at once (Apply only "uploads").
	public class Texture2D : Texture
	{
		int w, h;
		byte[] px;
		public TextureFormat format { get; private set; }
		public int mipmapCount { get; private set; }
		public int applyCount;	// how many times Apply was called (record)

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Init(width, height, format, mipmap); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }
		// Player helper: a named texture filled with one colour.
		public static Texture2D Blank(string name, int width, int height, Color fill)
		{
			var t = new Texture2D(width, height) { name = name };
			for (int i = 0; i < width * height; i++) t.Put(i, fill);
			return t;
		}

		void Init(int width, int height, TextureFormat f, bool mipmap)
		{
			w = Math.Max(width, 0); h = Math.Max(height, 0); format = f;
			px = new byte[w * h * 4];
			// a new texture is blank: opaque formats start black and opaque, the others fully clear
			if (f == TextureFormat.RGB24 || f == TextureFormat.RGB565 || f == TextureFormat.DXT1) for (int i = 3; i < px.Length; i += 4) px[i] = 255;
			int n = 1; for (int s = Math.Max(w, h); mipmap && s > 1; s >>= 1) n++;
			mipmapCount = n;
		}
		internal override Object CloneShallow() { var t = (Texture2D)base.CloneShallow(); t.px = (byte[])px.Clone(); return t; }

		public override int width { get { return w; } set { } }
		public override int height { get { return h; } set { } }

		static byte B(float v) { return (byte)(v <= 0f ? 0 : v >= 1f ? 255 : (int)(v * 255f + 0.5f)); }
		void Put(int i, Color c)
		{
			i *= 4;
			switch (format)
			{
				case TextureFormat.Alpha8: px[i] = px[i + 1] = px[i + 2] = 255; px[i + 3] = B(c.a); return;
				// RGB565 and compressed DXT1 and DXT5 are all stored as full 8-bit RGBA here, so
				// SetPixel works on them and keeps 8-bit precision; Unity rejects SetPixel on
				// compressed formats and keeps RGB565 at 5 and 6 bits per channel.
				case TextureFormat.RGB24: case TextureFormat.RGB565: case TextureFormat.DXT1: px[i + 3] = 255; break;
				default: px[i + 3] = B(c.a); break;
			}
			px[i] = B(c.r); px[i + 1] = B(c.g); px[i + 2] = B(c.b);
		}
		Color At(int i) { i *= 4; return new Color(px[i] / 255f, px[i + 1] / 255f, px[i + 2] / 255f, px[i + 3] / 255f); }
		int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Clamp) { x = Math.Min(Math.Max(x, 0), w - 1); y = Math.Min(Math.Max(y, 0), h - 1); }
			else { x %= w; if (x < 0) x += w; y %= h; if (y < 0) y += h; }
			return y * w + x;
		}

		public Color GetPixel(int x, int y) { return w == 0 || h == 0 ? Color.clear : At(Index(x, y)); }
		public void SetPixel(int x, int y, Color color) { if (w > 0 && h > 0) Put(Index(x, y), color); }
		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * w - 0.5f, fy = v * h - 0.5f;
			int x = (int)Math.Floor(fx), y = (int)Math.Floor(fy);
			float tx = fx - x, ty = fy - y;
			return Color.Lerp(Color.Lerp(GetPixel(x, y), GetPixel(x + 1, y), tx), Color.Lerp(GetPixel(x, y + 1), GetPixel(x + 1, y + 1), tx), ty);
		}
		public Color[] GetPixels() { return GetPixels(0, 0, w, h); }
		/// <summary>
		/// The mip level is ignored and the full-size pixels are returned; Unity returns the pixels
		/// of that level.
		/// </summary>
		public Color[] GetPixels(int miplevel) { return GetPixels(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			var r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
			return r;
		}
		public void SetPixels(Color[] colors) { SetPixels(0, 0, w, h, colors); }
		/// <summary>
		/// The mip level is ignored and the full-size image is written, unlike Unity, which writes
		/// the given level.
		/// </summary>
		public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (colors == null || colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
			for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}
		public Color32[] GetPixels32()
		{
			var r = new Color32[w * h];
			for (int i = 0; i < r.Length; i++) r[i] = new Color32(px[4 * i], px[4 * i + 1], px[4 * i + 2], px[4 * i + 3]);
			return r;
		}
		public void SetPixels32(Color32[] colors)
		{
			for (int i = 0; i < w * h && i < colors.Length; i++) Put(i, new Color(colors[i].r / 255f, colors[i].g / 255f, colors[i].b / 255f, colors[i].a / 255f));
		}
		public void Apply() { applyCount++; }
		public void Apply(bool updateMipmaps) { applyCount++; }
		/// <summary>
		/// makeNoLongerReadable is ignored, so GetPixel keeps working afterwards; in Unity the CPU
		/// copy is freed and later reads fail.
		/// </summary>
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { applyCount++; }
		public bool Resize(int width, int height) { Init(width, height, format, mipmapCount > 1); return true; }
		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { Init(width, height, format, hasMipMap); return true; }

		// Reads from the current render target; nothing is drawn here, so that target holds the clear colour
		// of the camera being rendered (or of the main camera), black if there is none.
		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			var cam = Camera.current ?? Camera.main;
			Color c = RenderTexture.active != null ? Color.clear : cam != null ? cam.backgroundColor : Color.black;
			for (int j = 0; j < (int)source.height; j++)
				for (int i = 0; i < (int)source.width; i++)
				{
					int x = destX + i, y = destY + j;
					if (x >= 0 && y >= 0 && x < w && y < h) Put(y * w + x, c);
				}
		}

		// A minimal PNG (8-bit RGBA, top row first).
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--) { raw.WriteByte(0); raw.Write(px, y * w * 4, w * 4); }
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var o = new MemoryStream();
			o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var hdr = new byte[13];
			BE(hdr, 0, w); BE(hdr, 4, h); hdr[8] = 8; hdr[9] = 6;
			Chunk(o, "IHDR", hdr); Chunk(o, "IDAT", z.ToArray()); Chunk(o, "IEND", new byte[0]);
			return o.ToArray();
		}
		static void BE(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream o, string type, byte[] data)
		{
			var b = new byte[12 + data.Length];
			BE(b, 0, data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			Buffer.BlockCopy(data, 0, b, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1));
			}
			BE(b, 8 + data.Length, (int)~crc);
			o.Write(b, 0, b.Length);
		}
	}

	// No GPU here: a render texture has a size and a format, no pixels.
	public class RenderTexture : Texture
	{
		static readonly List<RenderTexture> temporaries = new List<RenderTexture>();
		public static RenderTexture active;
		public static int TemporaryCount { get { return temporaries.Count; } }	// Player/test helper: temporaries not yet released
		public RenderTextureFormat format;
		public int depth, antiAliasing = 1;
		public bool isPowerOfTwo, isCubemap, useMipMap, enableRandomWrite;
		bool created;

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
		{
			this.width = width; this.height = height; this.depth = depth; this.format = format;
		}
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default,
			RenderTextureReadWrite readWrite = RenderTextureReadWrite.Default, int antiAliasing = 1)
		{
			// Each call makes a new texture, while Unity reuses released temporaries of a matching
			// size and format.
			var rt = new RenderTexture(width, height, depthBuffer, format) { antiAliasing = antiAliasing, name = "TempBuffer" };
			temporaries.Add(rt);
			return rt;
		}
		public static void ReleaseTemporary(RenderTexture temp) { if (!ReferenceEquals(temp, null)) { temporaries.Remove(temp); temp.created = false; } }
		public bool Create() { created = true; return true; }
		public void Release() { created = false; }
		public bool IsCreated() { return created; }
		public void DiscardContents() { }
		public void MarkRestoreExpected() { }
		public void SetGlobalShaderProperty(string propertyName) { Shader.SetGlobalTexture(propertyName, this); }
		/// <summary>
		/// Always zero, while Unity returns a half-texel offset on Direct3D 9.
		/// </summary>
		public Vector2 GetTexelOffset() { return Vector2.zero; }
	}

	public class Cubemap : Texture
	{
		public TextureFormat format { get; private set; }
		public int renderCount;	// faces rendered into it by Camera.RenderToCubemap (record)
		public Cubemap(int size, TextureFormat format, bool mipmap) { width = height = size; this.format = format; }
		public void Apply() { }
	}

	// A movie that is not decoded: Play/Stop only keep time; a duration of 0 means "plays until stopped".
	public class MovieTexture : Texture
	{
		float started = -1f, pausedAt = -1f;
		public bool loop;
		public float duration { get; private set; }
		public AudioClip audioClip { get; set; }
		/// <summary>
		/// Always true, while Unity reports false until a streamed movie has loaded enough to play.
		/// </summary>
		public bool isReadyToPlay { get { return true; } }
		public MovieTexture() { }
		public MovieTexture(string name, float duration) { this.name = name; this.duration = duration; }
		public void Play() { if (pausedAt >= 0f) started = Time.time - pausedAt; else if (!isPlaying) started = Time.time; pausedAt = -1f; }
		public void Stop() { started = -1f; pausedAt = -1f; }
		public void Pause() { if (isPlaying) pausedAt = Time.time - started; started = -1f; }
		public bool isPlaying { get { return started >= 0f && (loop || duration <= 0f || Time.time - started < duration); } }
	}
}
