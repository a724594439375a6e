using System;
using System.IO;

// CRC-32 (IEEE 802.3, wie zip/png) fuer die Spielstaende: Savegame haengt sie an und prueft sie beim Laden.
// Die Pruefsumme steht als 4 Bytes (little endian) am Dateiende.
public static class Crc32
{
	private static readonly uint[] s_table = CreateTable();

	private static uint[] CreateTable()
	{
		uint[] table = new uint[256];
		for (uint i = 0; i < 256; ++i)
		{
			uint c = i;
			for (int k = 0; k < 8; ++k)
			{
				c = ((c & 1) != 0) ? (0xEDB88320u ^ (c >> 1)) : (c >> 1);
			}
			table[i] = c;
		}
		return table;
	}

	public static uint Calc(byte[] data, int offset, int count)
	{
		uint crc = 0xFFFFFFFFu;
		for (int i = offset; i < offset + count; ++i)
		{
			crc = s_table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
		}
		return crc ^ 0xFFFFFFFFu;
	}

	// Berechnet die CRC der ganzen Datei und haengt sie an.
	public static bool CalcAndAppendChecksum(string path)
	{
		try
		{
			byte[] data = File.ReadAllBytes(path);
			uint crc = Calc(data, 0, data.Length);
			using (FileStream stream = new FileStream(path, FileMode.Append, FileAccess.Write))
			{
				byte[] tail = { (byte)crc, (byte)(crc >> 8), (byte)(crc >> 16), (byte)(crc >> 24) };
				stream.Write(tail, 0, 4);
			}
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	// true, wenn die letzten 4 Bytes die CRC des Rests sind.
	public static bool VerifyChecksum(string path)
	{
		try
		{
			byte[] data = File.ReadAllBytes(path);
			if (data.Length < 4)
			{
				return false;
			}
			int length = data.Length - 4;
			uint stored = (uint)(data[length] | (data[length + 1] << 8) | (data[length + 2] << 16) | (data[length + 3] << 24));
			return stored == Calc(data, 0, length);
		}
		catch (Exception)
		{
			return false;
		}
	}
}
