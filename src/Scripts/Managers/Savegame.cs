/*
 * Holds the game's persistent state in static fields and serializes it to a binary file in a fixed
 * order. Save writes a version string, then the scalar fields, then each of the MAX_BLENDMAPS
 * blendmap slots. It closes the file and then appends a checksum through Crc32. Load verifies that
 * checksum first and then reads the same sequence back into the statics. GrabBlendmap and
 * CopyBlendmapToTexture move per-pixel alpha data between Texture2D objects and the blendmaps
 * array, so a texture's state survives only if it is grabbed before Save and copied back after
 * Load.
 */
using UnityEngine;
using System.IO;

public static class Savegame
{
	/// <summary>
	/// Save writes this first. Load compares it exactly and rejects any file whose string differs,
	/// so the field layout and this value belong together.
	/// </summary>
	private const string VERSION = "0.1";
	/// <summary>
	/// Sizes the blendmaps array and sets how many slot records Save writes and Load reads, so
	/// changing it changes the file layout.
	/// </summary>
	public const int MAX_BLENDMAPS = 11;
	public static int rank;
	public static int points;

	public static int daysPlayed;
	public static int daysWithoutAccident;

	/// <summary>
	/// Stores one byte per pixel, row by row starting at y = 0, so buffer holds width * height
	/// bytes. The parameterless constructor leaves buffer null.
	/// </summary>
	public class Blendmap
	{
		public int width;
		public int height;
		public byte[] buffer;

		public Blendmap()
		{
			width = 0;
			height = 0;
			buffer = null;
		}

		public Blendmap(int w, int h)
		{
			width = w;
			height = h;
			buffer = new byte[w * h];
		}
	};

	public static float tankstandF01;
	public static float tankstandF04;
	public static float tankstandF05;
	public static float tankstandF06;
	public static float tankstandF07;
	public static float tankstandF08;
	public static float tankstandF09;
	public static float tankstandF10;
	public static float tankstandF11;
	public static float wasserstandF01;
	public static float wasserstandF04;
	public static float wasserstandF05;
	public static float wasserstandF06;
	public static float wasserstandF07;
	public static float wasserstandF08;
	public static float wasserstandF09;
	public static float wasserstandF10;
	public static float wasserstandF11;
	public static float feuerloescherFuellstandF01;
	public static float feuerloescherFuellstandF04;
	public static float feuerloescherFuellstandF05;
	public static float feuerloescherFuellstandF06;
	public static float feuerloescherFuellstandF07;
	public static float feuerloescherFuellstandF08;
	public static float feuerloescherFuellstandF09;
	public static float feuerloescherFuellstandF10;
	public static float feuerloescherFuellstandF11;
	public static float atemluftFuellstandF01;
	public static float atemluftFuellstandF04;
	public static float atemluftFuellstandF05;
	public static float atemluftFuellstandF06;
	public static float atemluftFuellstandF07;
	public static float atemluftFuellstandF08;
	public static float atemluftFuellstandF09;
	public static float atemluftFuellstandF10;
	public static float atemluftFuellstandF11;
	public static float vitalityKondition;
	public static float vitalityKraft;
	public static float vitalityMuedigkeit;
	public static float vitalityPermanentKondition;
	public static float vitalityPermanentKraft;
	public static float vitalityPermanentMuedigkeit;
	/// <summary>
	/// A null entry means the slot is empty. It is written as a single false flag and read back as
	/// null.
	/// </summary>
	public static Blendmap[] blendmaps = new Blendmap[MAX_BLENDMAPS];
	public static int lieblingsBMA;
	public static int lieblingsBMACount;

	public static bool Save(string path)
	{
		bool save_ok = true;
		try
		{
			// FileMode.Create truncates an existing file. BinaryWriter prefixes the string with
			// its length and writes each int and float as four bytes, so the order below must
			// match Load field for field.
			using(BinaryWriter writer = new BinaryWriter(new FileStream(path, FileMode.Create)))
			{
				writer.Write(VERSION);
				writer.Write(rank);
				writer.Write(points);
				writer.Write(daysPlayed);
				writer.Write(daysWithoutAccident);
				writer.Write(tankstandF01);
				writer.Write(tankstandF04);
				writer.Write(tankstandF05);
				writer.Write(tankstandF06);
				writer.Write(tankstandF07);
				writer.Write(tankstandF08);
				writer.Write(tankstandF09);
				writer.Write(tankstandF10);
				writer.Write(tankstandF11);
				writer.Write(wasserstandF01);
				writer.Write(wasserstandF04);
				writer.Write(wasserstandF05);
				writer.Write(wasserstandF06);
				writer.Write(wasserstandF07);
				writer.Write(wasserstandF08);
				writer.Write(wasserstandF09);
				writer.Write(wasserstandF10);
				writer.Write(wasserstandF11);
				writer.Write(feuerloescherFuellstandF01);
				writer.Write(feuerloescherFuellstandF04);
				writer.Write(feuerloescherFuellstandF05);
				writer.Write(feuerloescherFuellstandF06);
				writer.Write(feuerloescherFuellstandF07);
				writer.Write(feuerloescherFuellstandF08);
				writer.Write(feuerloescherFuellstandF09);
				writer.Write(feuerloescherFuellstandF10);
				writer.Write(feuerloescherFuellstandF11);
				writer.Write(atemluftFuellstandF01);
				writer.Write(atemluftFuellstandF04);
				writer.Write(atemluftFuellstandF05);
				writer.Write(atemluftFuellstandF06);
				writer.Write(atemluftFuellstandF07);
				writer.Write(atemluftFuellstandF08);
				writer.Write(atemluftFuellstandF09);
				writer.Write(atemluftFuellstandF10);
				writer.Write(atemluftFuellstandF11);
				writer.Write(vitalityKondition);
				writer.Write(vitalityKraft);
				writer.Write(vitalityMuedigkeit);
				writer.Write(vitalityPermanentKondition);
				writer.Write(vitalityPermanentKraft);
				writer.Write(vitalityPermanentMuedigkeit);
				writer.Write(lieblingsBMA);
				writer.Write(lieblingsBMACount);
				for(int i = 0; i < MAX_BLENDMAPS; ++i)
				{
					WriteBlendmap(i, writer);
				}
			}
		}
		catch
		{
			// Any exception while writing lands here, including one from WriteBlendmap. The file
			// may be left partly written, and no checksum is appended.
			Debug.LogError("Error while creating savegame!");
			save_ok = false;
		}
		
		// Create CRC check
		if(save_ok == true)
		{
			// Runs after the using block has closed the writer, so the checksum step sees the
			// complete file.
			save_ok = Crc32.CalcAndAppendChecksum(path);
			if(save_ok == false)
			{
				Debug.LogError("Error while creating CRC for savegame!");
			}
		}
		
		if(save_ok == true)
		{
			Debug.Log ("Game saved to '" + path + "'");
		}
		
		return save_ok;
	}

	public static void CreateAutosave()
	{
		// Resolves to Autosave.sav in the persistent data directory. The old file is removed
		// before Save writes a new one, and Save's return value is not used here.
		string autosave_path = GetFullPath("Autosave");
		if(System.IO.File.Exists(autosave_path))
		{
			System.IO.File.Delete(autosave_path);
		}
		Save(autosave_path);		
	}

	public static bool Load(string path)
	{
		bool load_ok = true;
		
		//
		// Check savegame integrity
		//
		load_ok = Crc32.VerifyChecksum(path);
		// The checksum is verified before the file is parsed, so a file that fails it leaves every
		// static field unchanged.
		if(load_ok == false)
		{
			Debug.LogError("CRC check failed!");
			return false;
		}
		
		//
		// Load Savegame
		//
		try
		{
			using(BinaryReader reader = new BinaryReader(new FileStream(path, FileMode.Open)))
			{
				// Check version
				string version = reader.ReadString();
				// A version mismatch returns false straight away without logging. No field has
				// been assigned yet at this point.
				if(version != VERSION)
				{
					return false;
				}
				// Fields are assigned as they are read. If an exception occurs partway through,
				// the values read before it stay in the statics.
				rank = reader.ReadInt32();
				points = reader.ReadInt32();
				daysPlayed = reader.ReadInt32();
				daysWithoutAccident = reader.ReadInt32();
				tankstandF01 = reader.ReadSingle();
				tankstandF04 = reader.ReadSingle();
				tankstandF05 = reader.ReadSingle();
				tankstandF06 = reader.ReadSingle();
				tankstandF07 = reader.ReadSingle();
				tankstandF08 = reader.ReadSingle();
				tankstandF09 = reader.ReadSingle();
				tankstandF10 = reader.ReadSingle();
				tankstandF11 = reader.ReadSingle();
				wasserstandF01 = reader.ReadSingle();
				wasserstandF04 = reader.ReadSingle();
				wasserstandF05 = reader.ReadSingle();
				wasserstandF06 = reader.ReadSingle();
				wasserstandF07 = reader.ReadSingle();
				wasserstandF08 = reader.ReadSingle();
				wasserstandF09 = reader.ReadSingle();
				wasserstandF10 = reader.ReadSingle();
				wasserstandF11 = reader.ReadSingle();
				feuerloescherFuellstandF01 = reader.ReadSingle();
				feuerloescherFuellstandF04 = reader.ReadSingle();
				feuerloescherFuellstandF05 = reader.ReadSingle();
				feuerloescherFuellstandF06 = reader.ReadSingle();
				feuerloescherFuellstandF07 = reader.ReadSingle();
				feuerloescherFuellstandF08 = reader.ReadSingle();
				feuerloescherFuellstandF09 = reader.ReadSingle();
				feuerloescherFuellstandF10 = reader.ReadSingle();
				feuerloescherFuellstandF11 = reader.ReadSingle();
				atemluftFuellstandF01 = reader.ReadSingle();
				atemluftFuellstandF04 = reader.ReadSingle();
				atemluftFuellstandF05 = reader.ReadSingle();
				atemluftFuellstandF06 = reader.ReadSingle();
				atemluftFuellstandF07 = reader.ReadSingle();
				atemluftFuellstandF08 = reader.ReadSingle();
				atemluftFuellstandF09 = reader.ReadSingle();
				atemluftFuellstandF10 = reader.ReadSingle();
				atemluftFuellstandF11 = reader.ReadSingle();
				vitalityKondition = reader.ReadSingle();
				vitalityKraft = reader.ReadSingle();
				vitalityMuedigkeit = reader.ReadSingle();
				vitalityPermanentKondition = reader.ReadSingle();
				vitalityPermanentKraft = reader.ReadSingle();
				vitalityPermanentMuedigkeit = reader.ReadSingle();
				lieblingsBMA = reader.ReadInt32();
				lieblingsBMACount = reader.ReadInt32();
				for(int i = 0; i < MAX_BLENDMAPS; ++i)
				{
					ReadBlendmap(i, reader);
				}
			}
		}
		catch
		{
			Debug.LogError("Error while loading savegame!");
			load_ok = false;
		}
		
		if(load_ok == true)
		{
			Debug.Log ("Game loaded from '" + path + "'");
		}
		
		return load_ok;
	}

	/// <summary>
	/// Each slot is written as a bool presence flag, then width, height and the raw buffer.
	/// Write(byte[]) adds no length prefix, so the reader relies on width * height to know how many
	/// bytes follow.
	/// </summary>
	private static void WriteBlendmap(int idx, BinaryWriter writer)
	{
		if(blendmaps[idx] != null)
		{
			writer.Write(true);
			writer.Write(blendmaps[idx].width);
			writer.Write(blendmaps[idx].height);
			writer.Write(blendmaps[idx].buffer);
		}
		else
		{
			writer.Write(false);
		}
	}

	private static void ReadBlendmap(int idx, BinaryReader reader)
	{
		bool exists = reader.ReadBoolean();
		if(exists == true)
		{
			int width = reader.ReadInt32();
			int height = reader.ReadInt32();
			// Multiplied as long so large dimensions cannot overflow. For example, 70000 x 70000
			// gives 4,900,000,000, which is beyond int range; the remaining-bytes test then
			// rejects it instead of the value wrapping.
			long size = (long)width * (long)height;
			long remaining = reader.BaseStream.Length - reader.BaseStream.Position;
			// Rejecting negative sizes and sizes larger than the rest of the stream keeps
			// ReadBytes from over-allocating. Load catches the exception and returns false.
			if(width < 0 || height < 0 || size > remaining)
			{
				throw new InvalidDataException("Invalid blendmap size " + width + "x" + height);
			}
			blendmaps[idx] = new Blendmap(width, height);
			// Replaces the array allocated by the constructor with the bytes read from the file.
			blendmaps[idx].buffer = reader.ReadBytes(width * height);
			Debug.Log("Blendmap " + idx.ToString("00") + " read.");
		}
		else
		{
			blendmaps[idx] = null;
		}
	}
	
	/// <summary>
	/// Transparent black, used for every pixel when a texture is cleared.
	/// </summary>
	private static readonly Color CLEAR_COLOR = new Color(0, 0, 0, 0);

	private static void ClearTexture(Texture2D tex)
	{
		for(int yy = 0; yy < tex.height; ++yy)
		{
			for(int xx = 0; xx < tex.width; ++xx)
			{
				tex.SetPixel(xx, yy, CLEAR_COLOR);
			}
		}
		// SetPixel changes only the CPU copy of the texture; Apply uploads the result so it
		// becomes visible.
		tex.Apply();
	}

	/// <summary>
	/// Keeps only the alpha channel, and the cast truncates: an alpha of 0.5 becomes 127.5 and is
	/// stored as 127. A null texture leaves the slot as it was.
	/// </summary>
	public static void GrabBlendmap(int idx, Texture2D tex)
	{
		if(tex == null)
			return;
		int w = tex.width;
		int h = tex.height;
		// Replaces any earlier blendmap in this slot. idx must lie between 0 and MAX_BLENDMAPS -
		// 1.
		blendmaps[idx] = new Blendmap(w, h);
		int ptr = 0;
		for(int yy = 0; yy < h; ++yy)
		{
			for(int xx = 0; xx < w; ++xx)
			{
				blendmaps[idx].buffer[ptr] = (byte)(tex.GetPixel(xx, yy).a * 255);
				++ptr;
			}
		}
		Debug.Log ("Grabbed blendmap " + idx.ToString("00"));
	}

	public static void CopyBlendmapToTexture(int idx, Texture2D tex)
	{
		if(tex == null)
			return;
		// An empty slot leaves the texture fully transparent rather than keeping its previous
		// contents.
		if(blendmaps[idx] == null)
		{
			ClearTexture(tex);
			return;
		}
		int w = blendmaps[idx].width;
		int h = blendmaps[idx].height;
		if(w != tex.width || h != tex.height)
		{
			ClearTexture(tex);
			return;	// Resolution must match
		}
		int ptr = 0;
		for(int yy = 0; yy < h; ++yy)
		{
			for(int xx = 0; xx < w; ++xx)
			{
				// Restores only alpha, with RGB set to zero. A stored 127 comes back as 127 / 255,
				// about 0.498.
				tex.SetPixel(xx, yy, new Color(0, 0, 0, ((float)blendmaps[idx].buffer[ptr] / 255f)));
				++ptr;
			}
		}
		tex.Apply();
		Debug.Log ("Copied blendmap to texture " + idx.ToString("00"));
	}

	/// <summary>
	/// Replaces any extension with .sav: slot1.dat becomes persistentDataPath/slot1.sav, and
	/// Autosave becomes persistentDataPath/Autosave.sav.
	/// </summary>
	public static string GetFullPath(string filename)
	{
		string savegame_path = Application.persistentDataPath + "/" + filename;
		string extension = Path.GetExtension(savegame_path);
		if(extension.Length > 0)
		{
			savegame_path = savegame_path.Substring(0, savegame_path.Length - extension.Length);
		}
		savegame_path += ".sav";
		return savegame_path;
	}
}
