/*
 * Drives level 2 through the game's own loop. Each test either goes through the menu into a new
 * game or, through Day.Start, loads a further day past the morning briefing. It then moves the
 * player, presses keys and steps frames, and checks GameGlobals, components, drawn text and
 * playing clips. Day holds the shared helpers that find objects, read and set the sky clock, place
 * and turn the player, and list the enabled cameras. Dispose registers the levels again and resets
 * the harness, so each test begins from the starting globals and an empty scene.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameGlobals.MAIN_GAME_STATE;
using Mode = GameGlobals.PLAYER_MODE;
using Exit = GameGlobals.INGAME_EXIT_CONDITION;

// Level 2 as the Player builds it: day cycle (MainGame, VisSky, MusicManager, VitalitySystem), tutorial, training,
// gym, fuel and water, pause dialog, cameras.
public class MainGameTests : IDisposable
{
	/// <summary>
	/// Harness.Reset registers the levels only on its first call, so they are registered again here
	/// after every test; one test replaces Engine.LevelBuilder.
	/// </summary>
	public void Dispose() { Levels.Register(); Harness.Reset(); }

	[Fact]
	public void TheMainGameRunsFromTheMenuWithoutErrors()
	{
		Day.FromMenu(false);
		Harness.Frames(300);
		// After 300 frames the state is still the briefing, which only moves on with F.
		Assert.Equal(State.BESPRECHUNG, GameGlobals.main_game_state);
		Assert.True(Harness.Drawn("Weiter mit F"));
		Harness.NoExceptions();
	}

	[Fact]
	public void TheBriefingAdvancesWithFAndThenTheClockRuns()
	{
		Day.FromMenu(false);
		var sky = Day.Sky;
		int start = Day.Minutes();
		Assert.Equal(8, sky.time_hour);
		foreach (var text in new[] { "Guten Morgen!", "Du fährst heute den Einsatzleitwagen, Florian 1.", "Dein Fahrzeug ist sauber", "Prüfe vor der Schicht" })
		{
			Harness.Frames(30);
			Assert.True(Harness.Drawn(text), text);	// until F is pressed
			Harness.Command("key F");
			// The 32 frames after each F let the next box appear before the next check.
			Harness.Frames(32);
		}
		Assert.Equal(State.TAGESABLAUF, GameGlobals.main_game_state);
		Assert.True(GameGlobals.playerInteractionEnabled);
		Assert.InRange(Day.Minutes() - start, 0, 1);	// the clock stood during the briefing
		Assert.Equal(96f, sky.time_speed);				// a normal day: 96 game seconds a second
		Harness.Frames(190);
		// At the 30 frames a second the other timings here assume, 190 frames are about 6.3 s;
		// times 96 that is about 608 game seconds, roughly ten game minutes.
		Assert.InRange(Day.Minutes() - start, 9, 11);
		var music = Day.Get<AudioSource>("MusicManager");
		Assert.True(music.isPlaying && music.clip == Day.Get<MusicManager>("MusicManager").trackIdle);
		Assert.Equal(sky.cloudColor, Day.Get<CloudCam>("VisSky/CloudCam").cloudMaterial.GetColor("_TintColor"));	// the clouds take the sky's tint
		Harness.NoExceptions();
	}

	[Fact]
	public void SleepingRunsTheClockFasterAndWakesFourHoursLater()
	{
		Day.Start();
		var sky = Day.Sky;
		Day.Put(new Vector3(208f, 4.25f, 112f));	// at the bed
		int start = Day.Minutes();
		Harness.Command("key E");
		Assert.Equal(Mode.SCHLAFEN, GameGlobals.player_mode);
		// Sleeping multiplies the normal 96 by 25, giving 2400 game seconds a second.
		Assert.Equal(96f * 25f, sky.time_speed);
		Assert.False(Day.Player.activeSelf);
		// Four hours are 14400 game seconds, which at 2400 is 6 real seconds or about 180 frames;
		// the 400-frame limit only bounds the wait.
		for (int i = 0; i < 400 && GameGlobals.main_game_state == State.SCHLAFEN; i++) Harness.Frames(1);
		Assert.Equal(State.TAGESABLAUF, GameGlobals.main_game_state);
		Assert.Equal(Mode.LAUFEN, GameGlobals.player_mode);
		Assert.InRange(Day.Minutes() - start, 240, 242);
		Assert.Equal(96f, sky.time_speed);
		Assert.Equal(0, GameGlobals.sleepingTimeLeft);
		Assert.True(Day.Player.activeSelf);
		Harness.NoExceptions();
	}

	[Fact]
	public void ThePunchClockEndsTheShiftOnlyFromEightOn()
	{
		Day.Start();
		int days = GameGlobals.spieltage, safeDays = GameGlobals.unfallfreieTage;
		float kondition = GameGlobals.vitalityPermanentKondition;
		Day.Put(new Vector3(184f, 1f, 128f));	// at the punch clock
		Harness.Command("key G");
		// Before 8:00 the punch clock only shows this refusal, which F then closes.
		Assert.True(Harness.Drawn("Deine Schicht ist noch nicht vorbei."));
		Harness.Command("key F");
		Assert.False(Harness.Drawn("Deine Schicht ist noch nicht vorbei."));
		// From 7:59, 25 frames are about 0.8 s, some 80 game seconds, so the clock passes 8:00 and
		// clocking out becomes allowed.
		Day.SetClock(7, 59);
		Harness.Frames(25);
		Assert.True(GameGlobals.schichtBeendenErlaubt);
		// F1 shows the help with the clock-out hint; the second F1 closes it before G is pressed.
		Harness.Command("key F1");
		Assert.True(Harness.Drawn("Stemple an der Stechuhr aus (G)"));
		Harness.Command("key F1");
		Harness.Command("key G");
		Assert.Equal(State.SCHICHTENDE, GameGlobals.main_game_state);
		Assert.Equal(Exit.DAY_END_NORMAL, GameGlobals.ingameExitCondition);
		Assert.True(Harness.Drawn("Du hast ausgestempelt, deine Schicht ist zu Ende."));
		Harness.Command("key F");
		Assert.Equal(1, Application.loadedLevel);
		// A normal day end adds one played day and one accident-free day.
		Assert.Equal(days + 1, GameGlobals.spieltage);
		Assert.Equal(safeDays + 1, GameGlobals.unfallfreieTage);
		// The 0.6 set by Day.Start loses 0.01 on a day without training, giving 0.59; the value
		// never falls below 0.2.
		Assert.Equal(Mathf.Max(kondition - 0.01f, 0.2f), GameGlobals.vitalityPermanentKondition, 4);	// no training today
		Harness.NoExceptions();
	}

	[Fact]
	public void ForgettingToClockOutEndsTheDayAtNoon()
	{
		Day.Start();
		// The clock passes 8:00 first, from which clocking out is allowed, and then 12:00, where
		// the day ends without the punch clock.
		Day.SetClock(7, 59);
		Harness.Frames(25);
		Day.SetClock(11, 59);
		Harness.Frames(25);
		Assert.Equal(State.SCHICHTENDE, GameGlobals.main_game_state);
		Assert.Equal(Exit.DAY_END_NORMAL, GameGlobals.ingameExitCondition);
		Assert.True(Harness.Drawn("Du hast vergessen auszustempeln."));
		Assert.True(Day.Playing("schichtzwangsende"));
		Harness.NoExceptions();
	}

	[Fact]
	public void AnOverturnedVehicleEndsTheDayAsFailed()
	{
		Day.Start();
		int days = GameGlobals.spieltage;
		GameGlobals.player_fahrzeug_list[0].transform.rotation = Quaternion.Euler(0f, 180f, 180f);	// on its roof
		// The 100 frames, about 3.3 s, give the game time to end the day on the overturned
		// vehicle.
		Harness.Frames(100);
		Assert.Equal(State.SCHICHTENDE, GameGlobals.main_game_state);
		Assert.Equal(Exit.DAY_END_FAIL, GameGlobals.ingameExitCondition);
		Assert.True(Harness.Drawn("Du hast einen Unfall gebaut."));
		Harness.Command("key F");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(days + 1, GameGlobals.spieltage);
		// An accident still counts as a played day, but it sets the accident-free days back to 0.
		Assert.Equal(0, GameGlobals.unfallfreieTage);
		Harness.NoExceptions();
	}

	[Fact]
	public void TheTutorialChiefShowsHisBoxesAlongTheTour()
	{
		Day.FromMenu(true);
		Assert.Equal(State.TUTORIAL_MAIN, GameGlobals.main_game_state);
		Assert.True(Harness.Drawn("Willkommen bei der Flughafenfeuerwehr!"));
		Assert.True(Day.Playing("chef_0"));
		Assert.False(Day.Player.GetComponent<CharacterMotor>().enabled);	// held while the chief speaks
		Harness.Command("key F");
		Assert.False(Harness.Drawn("Willkommen bei der Flughafenfeuerwehr!"));
		Assert.True(Day.Player.GetComponent<CharacterMotor>().enabled);
		var chief = GameObject.Find("Tutorial/Chef").transform;
		var stop = GameObject.Find("Feuerwache/Waypoints/Fuehrung/01_Stechuhr").transform.position;
		// Waits up to 300 frames until the chief is within 1 m of the first tour stop.
		for (int i = 0; i < 300 && Vector3.Distance(chief.position, stop) > 1f; i++) Harness.Frames(1);	// he walks to the punch clock
		// The box waits for the player: the chief alone at the stop shows nothing.
		Assert.False(Harness.Drawn("Hier ist die Stechuhr."));
		Day.Put(chief.position + new Vector3(2f, 0f, 0f));	// the player comes to him
		// With the player 2 m from the chief, the box is expected within 100 frames.
		for (int i = 0; i < 100 && !Harness.Drawn("Hier ist die Stechuhr."); i++) Harness.Frames(1);
		Assert.True(Harness.Drawn("Hier ist die Stechuhr."));
		Harness.NoExceptions();
	}

	// The last two stops of the tour, between the parked vehicles: the vehicle hall, then the handover in front of it; the last box ends the tour.
	[Fact]
	public void TheTutorialChiefWalksToTheLastStopsAndTheTourEnds()
	{
		Day.FromMenu(true);
		// Setting the tutorial's private waypoint index to 11 skips the tour ahead to its last
		// stops.
		Scene.Set(Day.Get<Tutorial>("Tutorial"), "m_targetWaypoint", 11);	// (the first eleven stops seen)
		var chief = GameObject.Find("Tutorial/Chef").transform;
		chief.position = new Vector3(196f, 1f, 96f);	// on his way from the rest room
		foreach (var text in new[] { "Das ist die Fahrzeughalle.", "Das war der Rundgang." })
		{
			Harness.Command("key F");	// he walks on, the player after him
			// Each frame the player is put 2 m behind the chief, against his facing, so the chief,
			// who waits for the player, keeps walking; 450 frames bound each leg.
			for (int i = 0; i < 450 && !Harness.Drawn(text); i++) { Day.Player.transform.position = chief.position - 2f * chief.forward; Harness.Frames(1); }
			Assert.True(Harness.Drawn(text), text + " " + chief.position);
		}
		Harness.Command("key F");
		Assert.Equal(State.TUTORIAL_TAG, GameGlobals.main_game_state);
		Harness.NoExceptions();
	}

	[Fact]
	public void TrainingStartsTheFireAndFailsWhenTheTimeRunsOut()
	{
		Day.Start();
		GameGlobals.player_fahrzeug_list[0].transform.position = GameObject.Find("Training").transform.position + new Vector3(0f, 0.05f, 0f);	// the ELF on the ground
		Day.Put(new Vector3(187f, 4.25f, 107f));	// at the training starter
		// F at the starter opens the exercise list; Alpha1 picks the pallet fire and the next F
		// starts it.
		Harness.Command("key F");
		Assert.Equal(State.TRAINING, GameGlobals.main_game_state);
		Assert.True(Harness.Drawn("1. Palettenbrand löschen"));
		Harness.Command("key Alpha1");
		Assert.True(Harness.Drawn("Lösche die brennende Palette mit dem Feuerlöscher aus dem ELF"));
		Harness.Command("key F");
		Assert.True(GameGlobals.fireActive);
		Assert.True(Harness.Drawn("Die Übung beginnt in 10 Sekunden."));
		// 305 frames, about 10.2 s, run past the 10 s countdown; the timer then shows 1 of its
		// 1:30 minutes left.
		Harness.Frames(305);
		Assert.True(Harness.Drawn("Verbleibende Zeit"));
		Assert.Equal(1, GameGlobals.mission_time_minutes);
		GameGlobals.mission_time_minutes = 0;	// the last second of the 1:30
		GameGlobals.mission_time_seconds = 0;
		// With 0:00 left, 35 frames, just over a second, run the timer out.
		Harness.Frames(35);
		Assert.True(Harness.Drawn("Die Zeit ist abgelaufen. Übung nicht bestanden."));
		// F closes the failure box, and the exercise and the fire end with it.
		Harness.Command("key F");
		Assert.False(GameGlobals.uebungActive);
		Assert.False(GameGlobals.fireActive);
		Assert.Equal(State.TAGESABLAUF, GameGlobals.main_game_state);
		Harness.NoExceptions();
	}

	[Theory]
	[InlineData(0, "Dein Fahrzeug muss am Übungsgelände stehen.")]		// the ELF parked in the station
	[InlineData(3, "Mit diesem Fahrzeug ist keine Übung möglich.")]	// rank 3 drives the EMF
	public void TrainingIsRefusedWithoutAFittingVehicleAtTheGround(int rank, string text)
	{
		// The rank picks the vehicle: rank 0 gets the ELF, still parked in the station, and rank 3
		// gets the EMF.
		Day.Start(rank);
		Day.Put(new Vector3(187f, 4.25f, 107f));
		Harness.Command("key F");
		Assert.True(Harness.Drawn(text));
		Assert.False(GameGlobals.fireActive);
		// The second F closes the refusal, and no exercise starts.
		Harness.Command("key F");
		Assert.False(GameGlobals.uebungActive);
		Assert.Equal(State.TAGESABLAUF, GameGlobals.main_game_state);
		Harness.NoExceptions();
	}

	[Fact]
	public void TheTreadmillTrainsConditionAndGivesThePlayerBack()
	{
		Day.Start();
		var cam = GameObject.Find("MainCamera").transform;
		Day.Put(new Vector3(174f, 1f, 113f));	// on treadmill 1
		Harness.Command("key F");
		Assert.Equal(State.SPORT, GameGlobals.main_game_state);
		// On the treadmill the main camera hangs under the treadmill's reference point and the
		// player is hidden.
		Assert.Same(GameObject.Find("Feuerwache/Fitnessraum/Laufband1/CameraRefPos").transform, cam.parent);
		Assert.False(Day.Player.activeSelf);
		Assert.True(GameObject.Find("HUD/fortschrittsbalken/leiste").activeSelf);
		// 160 frames are about 5.3 s, a little past the 5 s the bar needs.
		Harness.Frames(160);	// 5 s to 100 %
		Assert.Equal(1, GameGlobals.vitalityKonditionstraining);
		Assert.True(GameGlobals.vitalityKondition < GameGlobals.vitalityDailyKondition);	// tired for now
		Assert.Equal(State.TAGESABLAUF, GameGlobals.main_game_state);
		Assert.Equal(Mode.LAUFEN, GameGlobals.player_mode);
		// Leaving the treadmill unparents the camera and shows the player again.
		Assert.Null(cam.parent);
		Assert.True(Day.Player.activeSelf);
		Harness.NoExceptions();
	}

	[Theory]
	[InlineData(0, "Tankstellen/Tankstelle_Wache", true, false)]			// fuel for the ELF
	[InlineData(1, "Tankstellen/Wassertankstelle_Wache", false, true)]	// water for the TLF of rank 1
	[InlineData(0, "Tankstellen/Wassertankstelle_Wache", false, false)]	// the ELF carries no water
	public void HoldingEAtTheStationFillsTheVehicle(int rank, string station, bool fuel, bool water)
	{
		Day.Start(rank);
		int v = GameGlobals.player_vehicle;
		// The tank at 10 l and the water tank half full leave room to fill during the 60 frames.
		GameGlobals.fahrzeugTankstand[v] = 10f;
		GameGlobals.wasserfuellstand[v] = GameGlobals.wasserfuellstandMax[v] / 2f;
		float water0 = GameGlobals.wasserfuellstand[v];
		var at = GameObject.Find(station).transform.position;
		// The vehicle stands 6 m along -z from the station and 0.05 m above it, and the player
		// stands 1 m above the station.
		GameGlobals.player_fahrzeug_list[v].transform.position = at + new Vector3(0f, 0.05f, -6f);
		Day.Put(at + Vector3.up);
		// E is held down for 60 frames, about 2 s; releasing it plus one more frame stops the
		// filling and its sounds.
		Input.SetKey(KeyCode.E, true);
		Harness.Frames(60);
		Assert.Equal(fuel, Day.Playing("sfx_kraftstoff_tanken"));
		Assert.Equal(water, Day.Playing("sfx_wasser_tanken"));
		Input.SetKey(KeyCode.E, false);
		Harness.Frames(1);
		// 2 s at 4000 l an hour add about 2.2 l: 10 + 2 × 4000 / 3600 ≈ 12.2, checked to one
		// decimal.
		Assert.Equal(fuel ? 10f + 60f / 30f * 4000f / 3600f : 10f, GameGlobals.fahrzeugTankstand[v], 1);	// 4000 l an hour
		// 2 s at 400 l a second add 800 l when water is filled.
		Assert.Equal(water ? water0 + 60f / 30f * 400f : water0, GameGlobals.wasserfuellstand[v], 0);		// 400 l a second
		Assert.Equal(Mode.LAUFEN, GameGlobals.player_mode);
		Assert.False(Day.Playing("sfx_kraftstoff_tanken") || Day.Playing("sfx_wasser_tanken"));
		Harness.NoExceptions();
	}

	[Fact]
	public void ThePauseDialogKeepsTheSettingsAndContinuesOrQuits()
	{
		Day.Start();
		// Escape pauses: timeScale 0 stops game time while the dialog is still drawn.
		Harness.Command("key Escape");
		Assert.Equal(State.PAUSE, GameGlobals.main_game_state);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Harness.Drawn("Das Spiel ist angehalten."));
		// The master volume slider acts on AudioListener.volume at once.
		Day.Slide("Gesamtlautstärke:", 0.5f);
		Assert.Equal(0.5f, AudioListener.volume);
		Day.Slide("Musik:", 0.25f);
		Day.Slide("Mausempfindlichkeit:", 0.75f);
		Harness.Command("click Weiterspielen");
		Harness.Frames(1);
		Assert.Equal(State.TAGESABLAUF, GameGlobals.main_game_state);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Harness.Drawn("Das Spiel ist angehalten."));
		Assert.Equal(0.25f, GameGlobals.music_volume);
		var s = Settings.Instance;
		Engine.DataPath = Engine.DataPath;	// read back from the disk
		// Restore puts the defaults back in memory, so Load must read the music and mouse values
		// from the stored settings.
		s.Restore();
		Assert.True(s.Load());
		Assert.Equal(0.25f, s.GetMusicVolume());
		Assert.Equal(0.75f, s.GetMouseSensitivity());

		Harness.Command("key Escape");
		Harness.Command("key Escape");	// Esc closes it again
		Harness.Frames(1);
		Assert.Equal(State.TAGESABLAUF, GameGlobals.main_game_state);
		Harness.Command("key Escape");
		// Going to the main menu sets the exit condition to MANUAL_EXIT and loads level 1 within
		// 60 frames.
		Harness.Command("click Zum Hauptmenü");
		Harness.Frames(60);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(Exit.MANUAL_EXIT, GameGlobals.ingameExitCondition);
		Assert.True(Harness.Drawn("Neues Spiel"));
		Harness.NoExceptions();
	}

	[Fact]
	public void EnteringAndLeavingTheVehicleSwitchesTheCameras()
	{
		Day.Start();
		var cam = GameObject.Find("MainCamera");
		var elf = GameGlobals.player_fahrzeug_list[0].transform;
		// Standing at enter_position1 lets E put the player into the ELF.
		Day.Put(elf.Find("enter_position1").position);
		Harness.Command("key E");
		Assert.Equal(Mode.FAHREN, GameGlobals.player_mode);
		Assert.False(Day.Player.activeSelf);
		// Inside the vehicle, the inside camera is the only one of the five checked cameras that
		// is enabled.
		Assert.Equal(new[] { typeof(VehicleInsideCamera) }, Day.Cameras(cam));
		Harness.Frames(5);
		Assert.InRange(Vector3.Distance(cam.transform.position, elf.position), 0f, 4f);	// in the cab
		// F6, F7 and F8 each switch to a different single camera: follow, outside and action.
		Harness.Command("key F6");
		Assert.Equal(new[] { typeof(CameraCarFollow) }, Day.Cameras(cam));
		Harness.Frames(30);
		Assert.InRange(Vector3.Distance(cam.transform.position, elf.position), 4f, 40f);	// behind it
		Harness.Command("key F7");
		Assert.Equal(new[] { typeof(VehicleOutsideCamera) }, Day.Cameras(cam));
		Harness.Command("key F8");
		Assert.Equal(new[] { typeof(ActionCamera) }, Day.Cameras(cam));
		Harness.Command("key E");
		Assert.Equal(Mode.LAUFEN, GameGlobals.player_mode);
		// On foot, none of the five vehicle and free-flight cameras stays enabled.
		Assert.Empty(Day.Cameras(cam));
		Assert.True(Day.Player.activeSelf);
		Assert.InRange(Vector3.Distance(Day.Player.transform.position, elf.position), 0.5f, 6f);
		Harness.Command("key W 30");	// on foot the camera is at the player's eye again
		// Checked to two decimals: the main camera sits on the player's eye point.
		Assert.Equal(0f, Vector3.Distance(cam.transform.position, Day.Player.transform.Find("FirstPersonCamPos").position), 2);
		Harness.NoExceptions();
	}

	[Fact]
	public void TheDevelopersBuildShowsTheActiveVehicleAndFliesFree()
	{
		// The level builder builds each level as usual and, for level 2 only, sets cheat_version
		// on the MainGame component that Scene.Add gives for Main.
		Engine.LevelBuilder = level => { Levels.Build(level); if (level == 2) Scene.Add<MainGame>("Main").cheat_version = true; };
		Day.Start();
		var cam = GameObject.Find("MainCamera");
		Assert.True(Harness.Drawn("Aktives Fahrzeug: Einsatzleitung Florian 1"));
		Harness.Command("key KeypadMultiply");	// next vehicle
		Assert.Equal(3, GameGlobals.player_vehicle);
		Assert.True(Harness.Drawn("Aktives Fahrzeug: TLF Einfach Florian 4"));
		// Alpha0 enters free flight, and Alpha9 later returns to walking.
		Harness.Command("key Alpha0");
		Assert.Equal(Mode.FREEFLIGHT, GameGlobals.player_mode);
		Assert.Equal(new[] { typeof(FreeflightCamera) }, Day.Cameras(cam));
		Assert.False(Day.Player.activeSelf);
		var from = cam.transform.position;
		// PageUp is held 30 frames, about 1 s, so at 20 m a second the camera rises about 20 m.
		Harness.Command("key PageUp 30");
		Assert.InRange(cam.transform.position.y - from.y, 15f, 25f);	// 20 m a second
		Harness.Command("key Alpha9");
		Assert.Equal(Mode.LAUFEN, GameGlobals.player_mode);
		Assert.Empty(Day.Cameras(cam));
		Assert.True(Day.Player.activeSelf);
		Harness.NoExceptions();
	}
}

// Level 2 for these tests: loaded from the menu or as a further day, the briefing, the player's place, the clock.
static class Day
{
	/// <summary>
	/// Menus.Start resets and builds the menu. After the tutorial answer, the load is awaited for
	/// up to 200 frames, then 3 more frames let level 2 start.
	/// </summary>
	public static void FromMenu(bool tutorial)
	{
		Menus.Start();
		Menus.Click("Neues Spiel");
		Menus.Click(tutorial ? "Ja" : "Nein");
		for (int i = 0; i < 200 && Application.loadedLevel != 2; i++) Harness.Frames(1);
		Harness.Frames(3);
		Assert.Equal(2, Application.loadedLevel);
	}
	// A further day at this rank, as the menu starts it after a savegame, past the morning briefing.
	public static void Start(int rank = 0)
	{
		Harness.Reset();
		// Not a new game and no tutorial, as after loading a savegame.
		GameGlobals.neues_spiel = false;
		GameGlobals.skip_tutorial = true;
		GameGlobals.rang = rank;
		GameGlobals.vitalityPermanentKondition = GameGlobals.vitalityPermanentKraft = 0.6f;	// as the new game left them
		GameGlobals.vitalityPermanentMuedigkeit = 1f;
		// Loaded directly, without the menu; the 3 frames let level 2 start.
		Engine.LoadLevelNow(2);
		Harness.Frames(3);
		Get<AlarmControl>("Main").alarmCreateTimer = 320f;	// the latest first alarm: none comes within a test (sleep counts 6 times)
		// Four F presses, 32 frames apart, close the four briefing boxes.
		for (int i = 0; i < 4; i++) { Harness.Command("key F"); Harness.Frames(32); }
		Assert.Equal(State.TAGESABLAUF, GameGlobals.main_game_state);
	}
	public static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }
	public static VisSky Sky { get { return Get<VisSky>("VisSky"); } }
	public static GameObject Player { get { return GameGlobals.player.gameObject; } }
	/// <summary>
	/// Minutes since midnight, so 8:05 gives 485 and a difference between readings spans the hour.
	/// </summary>
	public static int Minutes() { return Sky.time_hour * 60 + Sky.time_minutes; }
	public static void SetClock(int hour, int minutes) { Sky.time_hour = hour; Sky.time_minutes = minutes; }
	/// <summary>
	/// Two frames let the game act on the new position.
	/// </summary>
	public static void Put(Vector3 at) { Player.transform.position = at; Harness.Frames(2); }
	// The player on foot stands so that his eye, where the camera follows him, is at this point.
	public static void Eye(Vector3 at)
	{
		// The eye's local offset is subtracted from the target, and the camera is set to the point
		// at once, without waiting for a frame.
		Player.transform.position = at - Player.transform.Find("FirstPersonCamPos").localPosition;
		GameObject.Find("MainCamera").transform.position = at;
	}
	// The player on foot turns with the mouse (1.5 degrees a pixel) until he looks at a point.
	public static void LookAt(Vector3 at)
	{
		var eye = Player.transform.Find("FirstPersonCamPos");
		var d = at - eye.position;
		// Atan2(x, z) gives the heading measured from +z; DeltaAngle turns it into the shortest
		// signed turn from the eye's current yaw, within -180 to 180.
		float yaw = Mathf.DeltaAngle(eye.eulerAngles.y, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg);
		// Pitch is negated because a positive x rotation looks down; using the horizontal length
		// keeps it between -90 and 90.
		float pitch = Mathf.DeltaAngle(eye.eulerAngles.x, -Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg);
		// Both angles are divided by 1.5 degrees a pixel, so a 90 degree turn right is 60 pixels;
		// the vertical sign is flipped back for the mouse, and InvariantCulture keeps a dot as the
		// decimal separator.
		Harness.Command(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1} 5", yaw / 1.5f, -pitch / 1.5f));
	}
	/// <summary>
	/// True if any AudioSource in the scene is playing a clip of that name.
	/// </summary>
	public static bool Playing(string clip) { return UnityEngine.Object.FindObjectsOfType<AudioSource>().Any(a => a.clip != null && a.clip.name == clip && a.isPlaying); }
	public static Type[] Cameras(GameObject cam)
	{
		// Returns the enabled ones among these five camera components on the main camera, in this
		// fixed order, and is empty when all are off.
		return new[] { typeof(FreeflightCamera), typeof(VehicleInsideCamera), typeof(VehicleOutsideCamera), typeof(ActionCamera), typeof(CameraCarFollow) }
			.Where(t => ((Behaviour)cam.GetComponent(t)).enabled).ToArray();
	}
	// The first slider after the label that starts with `label`.
	public static void Slide(string label, float value)
	{
		// Finds the label in the last GUI pass, then steps forward to the first horizontal slider
		// after it.
		var pass = GUIDriver.LastPass.ToList();
		int i = pass.FindIndex(c => c.Text.StartsWith(label));
		while (i >= 0 && pass[i].Kind != "HorizontalSlider") i++;
		Assert.True(GUIDriver.Slide(i, value), label);
		Harness.Frames(1);
	}
}
