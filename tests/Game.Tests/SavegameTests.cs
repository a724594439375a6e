/*
 * Saving is driven through the day results dialog's menus, and Savegame.Save and Load are called
 * directly for a round trip and for damaged files. The tests share Savegame's static fields (rank,
 * points, blendmaps), so Dispose clears the menus and blend map slot 0, and the direct tests begin
 * with Harness.Reset. For the version and size damages the checksum is written again with Crc32,
 * so the file's own reader, not the checksum, has to refuse it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Savegames from the day results dialog (the demo's only way; loading is off in its menu), and Savegame's own calls.
public class SavegameTests : IDisposable
{
	public void Dispose() { Menus.Clear(); Savegame.blendmaps[0] = null; }

	/// <summary>
	/// Clicks through save, new slot and save, types the name, then confirms; the day results
	/// dialog must already be showing, as EndDay leaves it.
	/// </summary>
	static void SaveAs(string name)
	{
		Menus.Click("Speichern");
		Menus.Click("Neuer Spielstand");
		Menus.Click("Speichern");
		Harness.Command("type " + name);
		Menus.Click("OK");
	}

	[Fact]
	public void ASavedGameIsListedAndKeepsTheResults()
	{
		DayResultsTests.EndDay(GameGlobals.INGAME_EXIT_CONDITION.DAY_END_NORMAL, 1, 400);
		SaveAs("Wache");
		Assert.True(Harness.Drawn("Schichtende"));
		Menus.Click("Speichern");
		Assert.True(Harness.Drawn("Wache.sav") && Harness.Drawn("Autosave.sav"));
		// Zeroed so that the 400 seen after Load can only come from the file.
		Savegame.points = 0;
		Assert.True(Savegame.Load(Savegame.GetFullPath("Wache")));
		Assert.Equal(400, Savegame.points);
		Harness.NoExceptions();
	}

	[Fact]
	public void OverwriteAsksFirstAndDeleteRemovesTheFile()
	{
		DayResultsTests.EndDay(GameGlobals.INGAME_EXIT_CONDITION.DAY_END_NORMAL, 1, 400);
		SaveAs("Wache");
		// A second save under the same name brings up the overwrite question.
		SaveAs("Wache");
		Assert.True(Harness.Drawn("Diesen Spielstand überschreiben?"));
		Menus.Click("Ja");
		Assert.True(Harness.Drawn("Schichtende"));
		Menus.Click("Speichern");
		Menus.Click("Wache.sav");
		Menus.Click("Löschen");
		Assert.True(Harness.Drawn("wirklich löschen?"));
		Menus.Click("Ja");
		Assert.False(File.Exists(Savegame.GetFullPath("Wache")));
		Assert.True(File.Exists(Savegame.GetFullPath("Autosave")));
		Harness.NoExceptions();
	}

	[Fact]
	public void LoadGivesBackWhatSaveWrote()
	{
		Harness.Reset();
		string path = Savegame.GetFullPath("roundtrip.xyz");
		// The path always ends in .sav, whatever extension is passed: "roundtrip.xyz" gives
		// "roundtrip.sav".
		Assert.EndsWith("roundtrip.sav", path);
		Savegame.rank = 3; Savegame.points = 777; Savegame.daysWithoutAccident = 4;
		Savegame.tankstandF11 = 12.5f; Savegame.atemluftFuellstandF01 = 0.25f; Savegame.vitalityPermanentMuedigkeit = 0.7f; Savegame.lieblingsBMACount = 2;
		Savegame.blendmaps[0] = new Savegame.Blendmap(3, 2) { buffer = new byte[] { 1, 2, 3, 4, 5, 255 } };
		Assert.True(Savegame.Save(path));
		// Every value is cleared so that each assertion below needs Load to restore it.
		Savegame.rank = Savegame.points = Savegame.daysWithoutAccident = Savegame.lieblingsBMACount = 0;
		Savegame.tankstandF11 = Savegame.atemluftFuellstandF01 = Savegame.vitalityPermanentMuedigkeit = 0f;
		Savegame.blendmaps[0] = null;
		Assert.True(Savegame.Load(path));
		Assert.Equal(new[] { 3, 777, 4, 2 }, new[] { Savegame.rank, Savegame.points, Savegame.daysWithoutAccident, Savegame.lieblingsBMACount });
		Assert.Equal(new[] { 12.5f, 0.25f, 0.7f }, new[] { Savegame.tankstandF11, Savegame.atemluftFuellstandF01, Savegame.vitalityPermanentMuedigkeit });
		Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 255 }, Savegame.blendmaps[0].buffer);
		// Slot 1 was never filled, so it is still null after loading.
		Assert.Null(Savegame.blendmaps[1]);
	}

	// Damages: a flipped bit (in the data, in the checksum), a cut file, no file: the checksum refuses them;
	// another version or a blend map larger than the file, with a right checksum: the reader refuses them.
	[Theory]
	[InlineData("flip", 100)]
	[InlineData("flip", -1)]
	[InlineData("cut", 10)]
	[InlineData("missing", 0)]
	[InlineData("version", 3)]
	[InlineData("size", 200)]
	public void LoadRefusesADamagedFile(string damage, int at)
	{
		Harness.Reset();
		string path = Savegame.GetFullPath("damaged");
		Savegame.rank = 5;
		Savegame.blendmaps[0] = new Savegame.Blendmap(2, 2);
		Assert.True(Savegame.Save(path));
		Savegame.rank = 42;
		var b = File.ReadAllBytes(path);
		// A negative offset counts from the end: -1 in a 100-byte file becomes 99, the last byte.
		if (at < 0) at += b.Length;
		if (damage == "flip") b[at] ^= 0x10;
		if (damage == "cut") b = b.Take(b.Length - at).ToArray();
		// The last four bytes are removed before the edit, and CalcAndAppendChecksum appends four
		// fresh ones afterwards.
		if (damage == "version" || damage == "size") { b = b.Take(b.Length - 4).ToArray(); b[at] ^= 0x7F; }	// "0.1" -> "0.N"; blend map width 2 -> 0x7F000002
		File.WriteAllBytes(path, b);
		if (damage == "version" || damage == "size") Assert.True(Crc32.CalcAndAppendChecksum(path));
		if (damage == "missing") File.Delete(path);
		Assert.False(Savegame.Load(path));
		// The size damage is left out of this check; for every other damage, a refused load keeps
		// rank at 42.
		if (damage != "size") Assert.Equal(42, Savegame.rank);
		Harness.NoExceptions();
	}
}
