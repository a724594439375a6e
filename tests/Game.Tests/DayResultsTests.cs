/*
 * Ends a day without playing it: EndDay writes the day's rank, score, counters, scoring flags and
 * exit condition into GameGlobals and loads level 1, whose menu then scores the day. The tests
 * read the result screen from the last GUI pass, the new rank and score from GameGlobals, and the
 * autosave back from disk; Dispose resets the scene between tests.
 */
using System;
using UnityEngine;
using Xunit;
using Exit = GameGlobals.INGAME_EXIT_CONDITION;

// Level 2 ends a day (results in GameGlobals, exit condition, LoadLevel(1)); the menu scores it, autosaves and shows it.
public class DayResultsTests : IDisposable
{
	public void Dispose() { Menus.Clear(); }

	// The menu was left for a new game (no last day), then the day ends with these results.
	internal static void EndDay(Exit how, int rank, int score, string flag = null)
	{
		// Start builds the menu once; Clear then destroys its objects and restores the starting
		// globals, so the load at the end builds a fresh menu that finds the exit condition set
		// below.
		Menus.Start();
		Menus.Clear();
		// Every bool whose name starts with missionFail or wegrechtVerstoss, or ends with
		// Instandsetzung, is forced false, so the one flag raised below is the only one the
		// scoring sees.
		foreach (var f in typeof(GameGlobals).GetFields())
			if (f.FieldType == typeof(bool) && (f.Name.StartsWith("missionFail") || f.Name.StartsWith("wegrechtVerstoss") || f.Name.EndsWith("Instandsetzung"))) f.SetValue(null, false);
		GameGlobals.einsaetzeMitFehlerhafterBeleuchtung = 0;
		GameGlobals.zaunkontrolleOK = true;
		if (flag != null) typeof(GameGlobals).GetField(flag).SetValue(null, true);
		GameGlobals.rang = rank;
		GameGlobals.score = score;
		GameGlobals.spieltage = 3;
		GameGlobals.unfallfreieTage = 2;
		GameGlobals.ingameExitCondition = how;
		Engine.LoadLevelNow(1);
		Harness.Frames(40);
	}

	/// <summary>
	/// Row one: 1020 - 50 = 970, still rank 0 and 30 short of 1000. Row two drops rank 2 to 1 and
	/// sets the score to 0. Row three: 950 + 100 = 1050 raises rank 0 to 1 and starts the score
	/// again at 0.
	/// </summary>
	[Theory]
	[InlineData(Exit.DAY_END_NORMAL, "unnoetigeInstandsetzung", 0, 1020, 0, 970, "noch 30 Punkte")]		// penalty 50 keeps it under 1000
	[InlineData(Exit.DAY_END_FAIL, "missionFailTankLeer", 2, 100, 1, 0, "mit leerem Tank")]					// 100 - 250 < 0: degraded
	[InlineData(Exit.DAY_END_NORMAL, "richtigeInstandsetzung", 0, 950, 1, 0, "Bonus für richtige Instandsetzung")]	// bonus 100: promoted
	public void DayEndScoresRanksAndAutosaves(Exit how, string flag, int rank, int score, int newRank, int newScore, string shown)
	{
		EndDay(how, rank, score, flag);
		Assert.True(Harness.Drawn(how == Exit.DAY_END_FAIL ? "Schicht vorzeitig beendet" : "Schichtende"));
		Assert.True(Harness.Drawn(shown));
		Assert.Equal(newRank, GameGlobals.rang);
		Assert.Equal(newScore, GameGlobals.score);
		// Set to -1 first, so the checks below only pass if Load reads the values from the file.
		Savegame.rank = Savegame.points = Savegame.daysPlayed = -1;
		// The path lies under the fresh data folder Reset made, so the autosave must have been
		// written during this test.
		Assert.True(Savegame.Load(Savegame.GetFullPath("Autosave")));
		Assert.Equal(new[] { newRank, newScore, 3 }, new[] { Savegame.rank, Savegame.points, Savegame.daysPlayed });
		Harness.NoExceptions();
	}

	[Fact]
	public void ANormalDayEndsAtTheDemoScreen()
	{
		EndDay(Exit.DAY_END_NORMAL, 0, 300);
		Menus.Click("Weiter");
		Assert.True(Harness.Drawn("Das war die Demoversion."));
		Menus.Click("Schließen");
		Assert.True(Harness.Drawn("Neues Spiel"));
		Assert.Equal(1, Application.loadedLevel);
	}

	// A day ends at the punch clock with a soiled vehicle and points; a new game after it starts from nothing.
	[Fact]
	public void ASecondNewGameStartsFromNothing()
	{
		Day.Start();
		var dirt = Day.Get<CarDirtManager>("Main");
		Assert.True(Fleet.Soil(GameGlobals.player_fahrzeug_list[0].GetComponent<VehicleController>(), dirt) > 0.01f);
		GameGlobals.rang = 2;
		GameGlobals.score = 500;
		Day.SetClock(7, 59);
		Harness.Frames(25);
		Day.Put(new Vector3(184f, 1f, 128f));	// at the punch clock
		Harness.Command("key G");
		Harness.Command("key F");
		Harness.Frames(40);
		Menus.Click("Weiter");
		Menus.Click("Schließen");
		Menus.Click("Neues Spiel");
		Menus.Click("Nein");
		// Although the ended day left rank 2 and 500 points, choosing a new game sets all four
		// counters to 0.
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { GameGlobals.rang, GameGlobals.score, GameGlobals.spieltage, GameGlobals.unfallfreieTage });
		for (int i = 0; i < 200 && Application.loadedLevel != 2; i++) Harness.Frames(1);
		Harness.Frames(3);
		Assert.Equal(0f, Day.Get<CarDirtManager>("Main").carDirtStatus[0]);
		Harness.NoExceptions();
	}

	[Fact]
	public void TheTutorialEndContinuesIntoTheGame()
	{
		EndDay(Exit.TUTORIAL_END, 0, 0);
		Assert.True(Harness.Drawn("Ende des Einführungstags"));
		Menus.Click("Weiter");
		Harness.Frames(60);
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(GameGlobals.neues_spiel);
	}
}
