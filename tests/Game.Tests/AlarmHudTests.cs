using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Alarm = GameGlobals.AlarmState;
using Typ = AlarmControl.EINSATZTYP;

// Alarms (AlarmControl, the alarm places) and HUD (HUDDisplay, MinimapControl) in level 2 as the Player builds it.
public class AlarmHudTests : IDisposable
{
	public void Dispose() { Harness.Reset(); }

	// A day of the ELF driver whose alarm timer (40-320 s at first) has run out: he gets a small fire or a fire-alarm system,
	// as the random numbers fall; tried with further seeds until the wanted kind comes.
	static AlarmControl AlarmOf(Typ kind)
	{
		for (int seed = 1; seed < 20; seed++)
		{
			Day.Start();
			var alarm = Day.Get<AlarmControl>("Main");
			// Day.Start resets the seed to 1, so the seed is set after it; each try restarts the
			// day so that one seed always gives the same draw.
			UnityEngine.Random.seed = seed;
			// Near zero so the alarm comes within the next two frames instead of the 320 s that
			// Day.Start sets.
			alarm.alarmCreateTimer = 0.01f;
			Harness.Frames(2);
			// Every seed must raise an alarm; only its kind may differ.
			Assert.Equal(Alarm.ALARM_AUSRUECKEN, GameGlobals.alarmState);
			if (alarm.einsatztyp == kind) return alarm;
		}
		throw new InvalidOperationException("no alarm " + kind);
	}
	/// <summary>
	/// Counts only sources playing the normal alarm clip; during an alarm eight are expected.
	/// </summary>
	static int Sirens() { return UnityEngine.Object.FindObjectsOfType<AudioSource>().Count(a => a.clip != null && a.clip.name == "sfx_alarm_normal" && a.isPlaying); }

	[Fact]
	public void AnAlarmOfTheElfIsShownAndEndsWhenTheFireIsOut()
	{
		AlarmOf(Typ.BRANDEINSATZ);
		Assert.True(GameGlobals.fireActive);
		// Drawn matches substrings, so the place name between these two parts is not checked.
		Assert.True(Harness.Drawn("Florian 1, bitte kommen! Einsatzort: ") && Harness.Drawn(" Kleinbrand. "));
		Assert.True(Harness.Drawn("Verbleibende Zeit"));
		Assert.Equal(8, Sirens());
		Assert.True(GameObject.Find("HUD/richtungspfeil").activeSelf);
		Assert.False(Day.Get<FeuerwehrmaennerController>("CharactersFeuerwehr").alarmierungF04);	// a small fire is the ELF's alone
		Harness.Frames(65);
		Assert.Same(Day.Get<MusicManager>("MusicManager").trackAlarmSmall, Day.Get<AudioSource>("MusicManager").clip);
		// F closes the order box; the alarm itself goes on.
		Harness.Command("key F");
		Assert.False(Harness.Drawn("bitte kommen"));

		Day.Put(GameGlobals.einsatzPositionInSzene + Vector3.up);	// at the place
		Assert.Equal(Alarm.ALARM_EINSATZ, GameGlobals.alarmState);
		Assert.Equal(0, Sirens());
		Assert.True(Day.Playing("eingetroffen_0"));
		Day.Get<FireWaterSystem>("FireSystem").FireSystemDeleteFire();
		Harness.Frames(2);
		Assert.Equal(Alarm.ALARM_BEENDET, GameGlobals.alarmState);
		Assert.True(Harness.Drawn("Das Feuer ist gelöscht. Einsatz erfolgreich!"));
		int score = GameGlobals.score;
		Harness.Command("key F");
		Assert.Equal(Alarm.KEIN_ALARM, GameGlobals.alarmState);
		// The 100 points come when F closes the result, not when the fire goes out, so the score
		// is read in between.
		Assert.Equal(score + 100, GameGlobals.score);
		Assert.Equal(1, GameGlobals.erfolgreicheEinsaetze);
		Harness.NoExceptions();
	}

	// The HUD speaks the order after the siren: the vehicle's call, the place, the kind, the closing words.
	[Fact]
	public void TheAlarmOrderIsSpoken()
	{
		AlarmOf(Typ.BRANDEINSATZ);
		var hud = Day.Get<HUDDisplay>("HUD");
		foreach (var clip in new[] { hud.sampleEinsatzbefehlFahrzeugID[0], hud.sampleEinsatzbefehlEinsatzort, hud.sampleEinsatzbefehlEinsatztyp, hud.sampleEinsatzbefehlSchlusswort })
		{
			// Each clip gets up to 80 frames from where the wait for the one before ended, so a
			// clip that played and stopped before its turn fails.
			for (int i = 0; i < 80 && !Day.Playing(clip.name); i++) Harness.Frames(1);
			Assert.True(Day.Playing(clip.name), clip.name);
		}
	}

	[Fact]
	public void AFireAlarmSystemAlarmSendsTheFirstFiveVehicles()
	{
		AlarmOf(Typ.BMA);
		var crews = Day.Get<FeuerwehrmaennerController>("CharactersFeuerwehr");
		// Vehicles F01 to F11 in order: only the first five are alarmed.
		Assert.Equal(new[] { true, true, true, true, true, false, false, false, false, false, false }, new[] { crews.alarmierungF01, crews.alarmierungF02,
			crews.alarmierungF03, crews.alarmierungF04, crews.alarmierungF05, crews.alarmierungF06, crews.alarmierungF07, crews.alarmierungF08,
			crews.alarmierungF09, crews.alarmierungF10, crews.alarmierungF11 });
		Assert.True(GameGlobals.missionBMAActive);
		Assert.True(Harness.Drawn("Florian 1, bitte kommen!"));
		Assert.Equal(8, Sirens());
		Harness.NoExceptions();
	}

	[Fact]
	public void ComingTooLateFailsTheDay()
	{
		AlarmOf(Typ.BRANDEINSATZ);
		// 0:00 left, so the mission timer runs out within the 35 frames below.
		GameGlobals.mission_time_minutes = 0;	// the last second of the three minutes
		GameGlobals.mission_time_seconds = 0;
		Harness.Frames(35);
		Assert.Equal(GameGlobals.MAIN_GAME_STATE.SCHICHTENDE, GameGlobals.main_game_state);
		Assert.Equal(GameGlobals.INGAME_EXIT_CONDITION.DAY_END_FAIL, GameGlobals.ingameExitCondition);
		Assert.True(Harness.Drawn("Du warst zu spät am Einsatzort."));
		Harness.NoExceptions();
	}

	[Fact]
	public void NoAlarmComesInTheLastFortyMinutesBeforeEight()
	{
		Day.Start();
		var alarm = Day.Get<AlarmControl>("Main");
		// 7:30 lies inside the forty minutes before eight, so the run-out timer must not raise an
		// alarm.
		Day.SetClock(7, 30);
		alarm.alarmCreateTimer = 0.01f;
		Harness.Frames(10);
		Assert.Equal(Alarm.KEIN_ALARM, GameGlobals.alarmState);
		// The timer stays run out, so after eight the alarm comes within two frames.
		Day.SetClock(9, 0);
		Harness.Frames(2);
		Assert.NotEqual(Alarm.KEIN_ALARM, GameGlobals.alarmState);
	}

	[Fact]
	public void TheHudShowsScoreAndClockAndTheMinimapFollowsTheKeys()
	{
		Day.Start();
		Assert.True(Harness.Drawn("Punkte: " + GameGlobals.score));
		Day.SetClock(13, 7);
		Harness.Frames(1);
		Assert.True(Harness.Drawn("Uhrzeit: 13:07"));

		var display = GameObject.Find("HUD/minimapDisplay");
		var map = GameObject.Find("HUD/minimap").transform;
		var camera = map.Find("minimapCamera").camera;
		Assert.True(display.activeSelf);
		Harness.Command("key Comma");
		Assert.False(display.activeSelf);
		Harness.Command("key Comma");
		Assert.True(display.activeSelf);
		// At 30 frames a second, 30 frames are 1 s: 410 + 500 = 910, hence the range.
		Assert.Equal(410f, camera.orthographicSize);
		Harness.Command("key KeypadMinus 30");	// zoom out, 500 a second
		Assert.InRange(camera.orthographicSize, 880f, 940f);

		Assert.Equal(1, map.Cast<Transform>().Count(t => t.name == "icon_tankstelle(Clone)"));	// the fuel station
		Assert.Equal(2, map.Cast<Transform>().Count(t => t.name == "icon_hydrant(Clone)"));	// the water stations
		// Index 3 of the vehicle list has the minimap icon icon_f04.
		GameGlobals.player_fahrzeug_list[3].transform.position = new Vector3(600f, 0.05f, 300f);	// a TLF away from the station
		Harness.Frames(2);
		var icon = map.Find("icon_f04").localPosition;
		// The icon's local x and z follow the vehicle's world x and z.
		Assert.Equal(600f, icon.x, 0);
		Assert.Equal(300f, icon.z, 0);
		Day.Put(GameGlobals.player_fahrzeug_list[0].transform.Find("enter_position1").position);
		Harness.Command("key E");
		Assert.Equal(-20000f, map.Find("icon_f01").localPosition.x);	// none for the vehicle the player drives
		Harness.NoExceptions();
	}
}
