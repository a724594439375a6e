using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Alarm = GameGlobals.AlarmState;
using Held = GameGlobals.PLAYER_OBJECT;
using FT = FireObject.FIRETYP;

// Missions, fire and water, the player's equipment, in level 2 as the Player builds it.
public class MissionTests : IDisposable
{
	/// <summary>
	/// Keys set with Input.SetKey stay down until released. A test that fails with the button held
	/// would otherwise carry it into the next test.
	/// </summary>
	public void Dispose() { Input.SetKey(KeyCode.Mouse0, false); Input.SetKey(KeyCode.W, false); Input.SetKey(KeyCode.S, false); Harness.Reset(); }

	// A day at this rank whose alarm control has picked this alarm (its create call runs the mission's initMission), as alarmUpdate does.
	static AlarmControl Raise(string create, int rank, int seed = 1)
	{
		Day.Start(rank);
		var alarm = Day.Get<AlarmControl>("Main");
		// The seed is set after Day.Start and before the create call, so the alarm's random
		// choices repeat for the same seed.
		UnityEngine.Random.seed = seed;
		// The create methods are private and take no arguments, hence reflection and a null
		// argument list.
		typeof(AlarmControl).GetMethod(create, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(alarm, null);
		GameGlobals.alarmState = Alarm.ALARM_WAIT_FOR_EVENT;
		return alarm;
	}
	// Raise, trying seeds until the alarm's place closes no runway.
	static void RaiseWhereNoRunwayCloses(string create, int rank)
	{
		// Up to 19 seeds. If none fits, the last raise stays and the test goes on with it.
		for (int seed = 1; seed < 20; seed++)
		{
			Raise(create, rank, seed);
			if (!GameGlobals.sperreLandbahn06_24 && !GameGlobals.sperreLandbahn32R_14L && !GameGlobals.sperreLandbahn32L_14R) break;
		}
	}
	/// <summary>
	/// True if any of the |-separated static bool fields is set. A name that is no public field
	/// makes GetField return null, and the GetValue call throws.
	/// </summary>
	static bool Flag(string names) { return names.Split('|').Any(n => (bool)typeof(GameGlobals).GetField(n).GetValue(null)); }
	static FireWaterSystem Fire { get { return Day.Get<FireWaterSystem>("FireSystem"); } }
	// ---- each mission from its alarm; a few seconds of it ----

	// active: the mission's flag (the airport's missions: asked for, or given a plane); readyFrames: within how many frames the alarm
	// turns out (0: when the airport's traffic brings a plane or frees a runway, or the wreck is placed)
	[Theory]
	[InlineData("createOelfleckStrasseAlarm", 0, "missionOelfleckActive", 5)]
	[InlineData("createOelfleckStrasseBrandAlarm", 0, "missionOelfleckActive", 5)]
	[InlineData("createBMAAlarm", 0, "missionBMAActive", 5)]
	[InlineData("createTanksicherungAlarm", 0, "missionTanksicherungActive", 5)]
	[InlineData("createFlugzeugTriebwerkbrandAlarm", 0, "burning_mission_wanted|burning_mission_active", 0)]
	[InlineData("createFlugzeugFahrwerkueberhitzung", 0, "fahrwerk_mission_wanted|fahrwerk_mission_active", 0)]
	[InlineData("createFlugzeugNotlandungAlarm", 0, "notlandung_mission_wanted|notlandung_mission_active", 0)]
	[InlineData("createKabinenbrandA320Alarm", 0, "missionKabinenbrandA320Active", 0)]
	[InlineData("createCrashHeliAlarm", 0, "missionCrashHeliActive", 0)]
	[InlineData("createCrashPassagiermaschineAlarm", 0, "missionCrashPassagiermaschineActive", 0)]
	[InlineData("createCrashSportmaschineAlarm", 0, "missionCrashSportmaschineActive", 0)]
	[InlineData("createCrashFrachtmaschineAlarm", 0, "missionCrashFrachtmaschineActive", 0)]
	[InlineData("createEMFAuslaufendeFaesserAlarm", 3, "missionAuslaufendeFaesserActive", 5)]
	[InlineData("createEMFAuslaufendeContainerAlarm", 3, "missionAuslaufendeContainerActive", 5)]
	[InlineData("createEMFAuslaufendeKofferAlarm", 3, "missionAuslaufendeKofferActive", 5)]
	[InlineData("createTLFBergungsAlarm", 1, "bergungActive", 5)]
	[InlineData("createDLKBergungsAlarm", 5, "bergungActive", 5)]
	public void EachMissionStartsFromItsAlarmAndRuns(string create, int rank, string active, int readyFrames)
	{
		// The chained assignment sets both the global and before to zero.
		var before = GameGlobals.einsatzPositionInSzene = Vector3.zero;	// no place yet (a test before may have left the same one)
		Raise(create, rank);
		int f = 0;
		// f ends as the number of frames waited, at most 300, and is the value checked against
		// readyFrames.
		for (; f < 300 && GameGlobals.alarmState == Alarm.ALARM_WAIT_FOR_EVENT; f++) Harness.Frames(1);
		Assert.True(Flag(active), active);
		// Airport missions whose flag is "wanted" until a plane comes get no place from the alarm
		// alone, so the place is checked only for the others. The engine fire (0, "_mission_")
		// skips the check; the heli crash (0, no "_mission_") has it.
		if (readyFrames > 0 || !active.Contains("_mission_"))
		{
			Assert.NotEqual(before, GameGlobals.einsatzPositionInSzene);	// the mission's place, beside the place the alarm names (the crews stop there)
			Assert.InRange(Vector3.Distance(GameGlobals.alarmEinsatzort.position, GameGlobals.einsatzPositionInSzene), 0f, 80f);
		}
		if (readyFrames > 0)
		{
			Assert.InRange(f, 0, readyFrames);
			Assert.Equal(Alarm.ALARM_AUSRUECKEN, GameGlobals.alarmState);
			Assert.True(Harness.Drawn("bitte kommen!"));
		}
		// The remaining frames, so every case runs 300 frames in all.
		Harness.Frames(300 - f);
		Harness.NoExceptions();
	}

	// The emergency landing: 26 s after its alarm the plane slides to a stop (its sound) and burns; 30 s on, the sound fades out.
	// The player at the place and the fire out, the alarm ends with its text; the mission done, the plane leaves once he is away.
	[Fact]
	public void TheEmergencyLandingEndsAndThePlaneLeaves()
	{
		Raise("createFlugzeugNotlandungAlarm", 0);
		var mission = Day.Get<MissionNotlandung>("Missionen");
		Time.timeScale = 10f;	// the mission's minute in a few hundred frames
		for (int i = 0; i < 300 && mission.missionMode != 6; i++) Harness.Frames(1);
		Time.timeScale = 1f;
		Assert.Equal(6, mission.missionMode);
		var air = Day.Get<GameControlAirport>("AI_Flugzeuge");
		// Single throws unless exactly one landed emergency plane exists.
		var plane = air.flugzeuge.Single(p => p.notlandung && p.mode == 301);	// landed
		var at = GameGlobals.einsatzPositionInSzene;
		Day.Put(at + Vector3.up);
		Fire.FireSystemDeleteFire();
		Harness.Frames(3);
		Assert.True(Harness.Drawn("Die notgelandete Maschine ist gesichert."));
		Assert.True(GameGlobals.notlandung_mission_done);
		Assert.Equal(301, plane.mode);	// it stays while he is near
		Harness.Command("key F");
		Day.Put(new Vector3(196f, 1f, 100f));	// back at the station
		Harness.Frames(2);
		Assert.Equal(999, plane.mode);	// gone, its runway freed
		Assert.False(plane.anflugGO.activeSelf);
		Harness.NoExceptions();
	}

	// The cabin fire in an A320 (at a place that closes no runway) turns out the command cars and the big tankers F05 and F06 with the TLF driver.
	[Fact]
	public void ACabinFireSendsTheBigTankers()
	{
		RaiseWhereNoRunwayCloses("createKabinenbrandA320Alarm", 1);
		Time.timeScale = 10f;	// the wreck's timer
		for (int i = 0; i < 300 && GameGlobals.alarmState == Alarm.ALARM_WAIT_FOR_EVENT; i++) Harness.Frames(1);
		Assert.Equal(Alarm.ALARM_AUSRUECKEN, GameGlobals.alarmState);
		var crews = Day.Get<FeuerwehrmaennerController>("CharactersFeuerwehr");
		// The order is F01 to F11: F01, F02, F03, F05 and F06 are alarmed; F04 and F07 to F11 are
		// not.
		Assert.Equal(new[] { true, true, true, false, true, true, false, false, false, false, false }, new[] { crews.alarmierungF01, crews.alarmierungF02,
			crews.alarmierungF03, crews.alarmierungF04, crews.alarmierungF05, crews.alarmierungF06, crews.alarmierungF07, crews.alarmierungF08,
			crews.alarmierungF09, crews.alarmierungF10, crews.alarmierungF11 });
		Harness.NoExceptions();
	}

	// The engine fire and the overheated landing gear of a passenger plane: the alarm names a passenger plane, in text and voice.
	[Theory]
	[InlineData("createFlugzeugTriebwerkbrandAlarm", "Triebwerk einer Passagiermaschine.", "vocal_triebwerkbrand_passagier")]
	[InlineData("createFlugzeugFahrwerkueberhitzung", "Überhitztes Fahrwerk an einer Passagiermaschine.", "vocal_fahrwerk_passagier")]
	public void APassengerPlanesAlarmNamesAPassengerPlane(string create, string text, string voice)
	{
		Raise(create, 0);
		var air = Day.Get<GameControlAirport>("AI_Flugzeuge");
		// Every approach is moved to hour 99, so only the plane chosen below is due.
		foreach (var p in air.flugzeuge) p.anflugHour = 99;
		// A plane waiting (mode 0) on a free runway, of a type whose enum value is not above
		// PASSAGIERMASCHINE_BAE.
		var plane = air.flugzeuge.First(p => !p.notlandung && p.mode == 0 && air.landebahnFrei[p.bahn] && p.typ <= GameGlobals.FLUGZEUG_TYP.PASSAGIERMASCHINE_BAE);
		plane.anflugHour = plane.anflugMinute = 0;	// the next to land
		for (int i = 0; i < 30 && GameGlobals.alarmState == Alarm.ALARM_WAIT_FOR_EVENT; i++) Harness.Frames(1);
		Assert.True(Harness.Drawn(text));
		var hud = Day.Get<HUDDisplay>("HUD");
		// The voice is matched by the clip name's prefix.
		Assert.StartsWith(voice, hud.sampleEinsatzbefehlEinsatztyp.name);
		Harness.NoExceptions();
	}

	// MissionRadioaktiveObjete has no alarm: its public call lights a hangar and shows the barrels inside; the fire out, each barrel is
	// marked with the Geiger counter (F) and the mission ends. A second call begins again with its fire.
	[Fact]
	public void TheRadioactiveBarrelsMissionLightsAHangarWithItsBarrels()
	{
		Day.Start();
		var mission = Day.Get<MissionRadioaktiveObjete>("Missionen");
		// This mission is started by its public call directly, since no alarm creates it.
		mission.initMission();
		Assert.True(GameGlobals.missionRadioaktiveObjekteActive);
		Assert.True(GameGlobals.fireActive);
		var hangar = GameGlobals.fireObject;
		Assert.StartsWith("HANGAR_", hangar.name);
		Assert.True(hangar.transform.Find("faesser_radioaktiv").gameObject.activeSelf);
		Harness.Frames(100);
		Fire.FireSystemDeleteFire();
		Harness.Frames(2);
		Assert.True(Harness.Drawn("Das Feuer ist aus. Prüfe jetzt die Fässer"));
		Harness.Command("key F");
		GameGlobals.playerHoldsObject = Held.GEIGERZAEHLER;
		// Empty slots in the barrel list are skipped.
		foreach (var barrel in mission.radioactiveObjects.Where(b => b != null))
		{
			Day.Eye(barrel.transform.position + Vector3.up);
			Harness.Frames(1);
			Harness.Command("key F");
		}
		Harness.Frames(1);
		Assert.False(GameGlobals.missionRadioaktiveObjekteActive);

		mission.initMission();
		Harness.Frames(5);
		Assert.True(GameGlobals.missionRadioaktiveObjekteActive);
		Harness.Command("key F1");
		Assert.True(Harness.Drawn("Lösche den Brand in der Halle."));
		Harness.NoExceptions();
	}

	// The oil spill (MissionOelfleck + Oelfleck): the broom does nothing on fresh oil; the binding agent, spread over the spill with the
	// left button (HUDArmsObjects), binds it; after the message the broom sweeps it up; the spill goes and the alarm ends with its score.
	[Fact]
	public void TheOilSpillIsBoundThenSweptUpAndTheAlarmEnds()
	{
		Raise("createOelfleckStrasseAlarm", 0);
		Harness.Frames(3);
		Harness.Command("key F");	// the order read
		var spill = GameGlobals.oelfleck;
		var hud = Day.Get<HUDDisplay>("HUD");
		// The player stands 3.2 m on the -z side. With the identity rotation he faces +z, toward
		// the spill.
		Day.Put(spill.transform.position + new Vector3(0f, 1f, -3.2f));
		Day.Player.transform.rotation = Quaternion.identity;
		Assert.Equal(Alarm.ALARM_EINSATZ, GameGlobals.alarmState);
		GameGlobals.playerHoldsObject = Held.BESEN;	// (as the TLF's shutter hands them out)
		Input.SetKey(KeyCode.Mouse0, true);
		Harness.Frames(30);
		Assert.Equal(Oelfleck.State.Verteilen, spill.state);
		// The broom on unbound oil leaves the state at Verteilen and adds no progress.
		Assert.Equal(0f, hud.progressValue);
		GameGlobals.playerHoldsObject = Held.BINDEMITTEL;
		Sweep(spill);
		Assert.Equal(Oelfleck.State.Aufkehren, spill.state);
		Input.SetKey(KeyCode.Mouse0, false);
		Harness.Frames(2);
		Assert.True(hud.showMessageBox);
		Assert.False(GameGlobals.oelfleckPaintActive);
		Harness.Command("key F");
		Assert.False(hud.showMessageBox);
		GameGlobals.playerHoldsObject = Held.BESEN;
		Input.SetKey(KeyCode.Mouse0, true);
		Sweep(spill);
		Input.SetKey(KeyCode.Mouse0, false);
		Assert.Equal(Oelfleck.State.Finished, spill.state);
		Harness.Frames(3);
		Assert.False(GameGlobals.missionOelfleckActive);
		// Unity's == reports a destroyed object as null while the C# reference still exists, so
		// Assert.Null would fail here.
		Assert.True(spill == null);
		Assert.Equal(Alarm.ALARM_BEENDET, GameGlobals.alarmState);
		int score = GameGlobals.score;
		Harness.Command("key F");
		Assert.Equal(Alarm.KEIN_ALARM, GameGlobals.alarmState);
		Assert.True(GameGlobals.score > score);
		Harness.NoExceptions();
	}
	// The player walks the spill (5 m across) in rows as wide as the brush, half a second on each spot.
	static void Sweep(Oelfleck spill)
	{
		var c = spill.transform.position;
		// The rows are at x = -1.8, -0.6, 0.6 and 1.8 (the next, 3.0, is past 2), and each row has
		// five spots from z = -2.5 to 1.5. That makes 20 spots of 26 frames each.
		for (float x = -1.8f; x < 2f; x += 1.2f)
			for (float z = -2.5f; z < 2.5f; z += 1f)
			{
				Day.Player.transform.position = c + new Vector3(x, 1f, z);
				Harness.Frames(26);
			}
	}

	// Leaking suitcases (MissionAuslaufendeKoffer) of a harmless substance: the robot's hand takes the sample, the EMF's computer analyses it,
	// the pump at the marker pumps the liquid off, the pump goes back into the EMF; the closing box says so, not that special forces take over.
	[Fact]
	public void LeakingSuitcasesOfAHarmlessSubstanceArePumpedOff()
	{
		var field = typeof(MissionAuslaufendeKoffer).GetField("substanzTextID", BindingFlags.NonPublic | BindingFlags.Instance);
		// Raises again with the next seed until the substance is not the highly dangerous one,
		// whose closing box differs.
		for (int seed = 1; seed < 20; seed++)
		{
			Raise("createEMFAuslaufendeKofferAlarm", 3, seed);
			if (!((string)field.GetValue(Day.Get<MissionAuslaufendeKoffer>("Missionen"))).EndsWith("HOCHGEFAEHRLICH")) break;
		}
		Harness.Frames(5);
		Harness.Command("key F");	// the order read
		Day.Put(GameGlobals.einsatzPositionInSzene + Vector3.up);
		Assert.Equal(Alarm.ALARM_EINSATZ, GameGlobals.alarmState);
		// The first active location_0* under the mission's parent is taken as the place.
		var place = GameObject.FindObjectsOfType<Transform>().First(t => t.name.StartsWith("location_0") && t.parent.name == "MissionenAuslaufendeKoffer" && t.gameObject.activeInHierarchy);
		var robot = GameObject.Find("Fahrzeuge_Spieler").transform.Find("ABC_Roboter");
		// The robot is shifted by the offset from its hand to the liquid, so the hand ends on the
		// liquid.
		robot.position += place.Find("fluessigkeit").position - robot.Find("body_main/hauptachse/arm1/arm2/hand/hand_pos").position;
		Harness.Frames(2);
		Assert.True(Harness.Drawn("Probe entnommen!"));
		Harness.Command("key F");
		// Index 6 is the EMF, the car Fleet.Start(6) gives in the robot test.
		GameGlobals.emfComputerPosition = GameGlobals.player_fahrzeug_list[6].transform.Find("body_main/computerPosition").gameObject;
		GameGlobals.playerUsesEMFComputer = true;	// (as the EMF's side door does on F)
		Harness.Frames(2);
		Assert.True(Harness.Drawn("Analyse: "));
		Harness.Command("key F");
		GameGlobals.playerHoldsObject = Held.PUMPE;	// (as the EMF hands it out)
		Day.Put(place.Find("markierung").position + Vector3.up);
		Harness.Command("key F");
		Time.timeScale = 10f;	// 10 s of pumping
		for (int i = 0; i < 60 && !Harness.Drawn("Die Flüssigkeit ist abgepumpt."); i++) Harness.Frames(1);
		Time.timeScale = 1f;
		Harness.Command("key F");
		Day.Eye(place.Find("pumpe_fass").position + Vector3.up);
		Harness.Command("key F");
		Assert.Equal(Held.PUMPE, GameGlobals.playerHoldsObject);
		GameGlobals.playerHoldsObject = Held.NICHTS;	// (back in the EMF)
		Harness.Frames(2);
		Assert.False(GameGlobals.missionAuslaufendeKofferActive);
		Assert.True(Harness.Drawn("Die Einsatzstelle ist gesichert. Einsatz beendet."));
		Harness.NoExceptions();
	}

	// A crash (MissionCrashHeli at a place that closes no runway): the wreck shows and burns once the camera is far, the alarm comes;
	// the fire out, the mission and the alarm end.
	[Fact]
	public void AHelicopterCrashBurnsUntilTheFireIsOut()
	{
		RaiseWhereNoRunwayCloses("createCrashHeliAlarm", 0);
		var mission = Day.Get<MissionCrashHeli>("Missionen");
		Assert.Equal(2, mission.missionMode);
		bool wave = false, flash = false;
		for (int i = 0; i < 600 && GameGlobals.alarmState == Alarm.ALARM_WAIT_FOR_EVENT; i++)
		{
			Harness.Frames(1);
			wave |= GameObject.Find("explosionShockwave(Clone)") != null;
			flash |= GameObject.Find("explosion2(Clone)") != null;
		}
		Assert.True(wave && flash);	// the charge among the parts went off as the first part caught fire
		Assert.Equal(Alarm.ALARM_AUSRUECKEN, GameGlobals.alarmState);
		Assert.True(GameGlobals.fireActive);
		var wreck = GameObject.Find("Missionen/MissionenCrashHeli/runningMission");
		Assert.True(wreck.activeInHierarchy);
		Assert.True(wreck.GetComponentsInChildren<FireObject>()[0].status);
		Assert.Null(wreck.transform.Find("explosion(Clone)"));
		Day.Put(GameGlobals.einsatzPositionInSzene + Vector3.up);
		Assert.Equal(Alarm.ALARM_EINSATZ, GameGlobals.alarmState);
		Harness.Frames(100);
		Assert.True(GameGlobals.missionCrashHeliActive);
		Fire.FireSystemDeleteFire();
		Harness.Frames(3);
		Assert.False(GameGlobals.missionCrashHeliActive);
		Assert.Equal(Alarm.ALARM_BEENDET, GameGlobals.alarmState);
		Harness.NoExceptions();
	}

	// A crash or cabin fire on a runway closes it as soon as the airport's traffic frees it; the mission over, the runway opens again.
	[Theory]
	[InlineData("createCrashHeliAlarm")]
	[InlineData("createCrashPassagiermaschineAlarm")]
	[InlineData("createCrashSportmaschineAlarm")]
	[InlineData("createCrashFrachtmaschineAlarm")]
	[InlineData("createKabinenbrandA320Alarm")]
	public void ARunwayClosedForAMissionOpensWhenItEnds(string create)
	{
		Func<bool> closed = () => GameGlobals.statusLandebahnGesperrt06_24 || GameGlobals.statusLandebahnGesperrt32R_14L || GameGlobals.statusLandebahnGesperrt32L_14R;
		for (int seed = 1; seed < 20; seed++)
		{
			UnityEngine.Random.seed = seed;	// the day's traffic too: the runway may be taken by a landing plane
			Raise(create, 0, seed);
			// RollFeldSperren is private. It is called directly, in place of waiting for traffic
			// to free the runway.
			typeof(GameControlAirport).GetMethod("RollFeldSperren", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Day.Get<GameControlAirport>("AI_Flugzeuge"), null);	// as a plane frees its runway
			if (closed()) break;
		}
		Assert.True(closed());
		Time.timeScale = 10f;	// the wreck's timer
		for (int i = 0; i < 300 && GameGlobals.alarmState == Alarm.ALARM_WAIT_FOR_EVENT; i++) Harness.Frames(1);
		Assert.True(GameGlobals.fireActive);
		Harness.Frames(30);
		Assert.True(closed());
		Fire.FireSystemDeleteFire();
		Harness.Frames(3);
		Assert.False(closed());
		Harness.NoExceptions();
	}

	// The apron crash of a passenger plane calls out all ten AI vehicles: they leave the station by their garage exits and all reach the place.
	[Fact]
	public void AllTenVehiclesReachTheApronCrash()
	{
		RaiseWhereNoRunwayCloses("createCrashPassagiermaschineAlarm", 0);
		Assert.Equal("ID_EINSATZORT_VORFELD", GameGlobals.alarmEinsatzort.textEinsatzort);
		// Skip(1) leaves out index 0, the player's command car. The other ten are the AI trucks.
		var trucks = GameGlobals.player_fahrzeug_list.Skip(1).Select(c => c.GetComponent<AIDriverFeuerwehr>()).ToArray();
		for (int i = 0; i < 3000 && !trucks.All(t => t.TargetReached()); i++) Harness.Frames(1);
		// Assert.Empty on the names, so a failure lists the trucks that did not arrive.
		Assert.Empty(trucks.Where(t => !t.TargetReached()).Select(t => t.name));
		Harness.NoExceptions();
	}

	// ---- fire and water ----

	// The extinguisher from the station's rack; the player walks to the burning pallet, aims with the mouse, and its powder cools the fire out.
	[Fact]
	public void TheExtinguisherPutsOutTheBurningPallet()
	{
		Day.Start();
		Fire.createFire(FT.TRAINING_PALETTENBRAND);
		var pallet = GameGlobals.fireObject.GetComponent<FireObject>();
		Harness.Frames(100);
		Assert.True(pallet.status && pallet.averageTemperature > 0f);
		Day.Put(Day.Get<HUDArmsObjects>("HUD_objects").sceneObjectLagerFeuerloescher.transform.position);
		Harness.Command("key F");
		Assert.Equal(Held.FEUERLOESCHER, GameGlobals.playerHoldsObject);
		var at = pallet.transform.position;
		var player = Day.Player.transform;
		Day.Put(at + new Vector3(12f, 1f, -5f));
		Day.LookAt(at);
		Input.SetKey(KeyCode.W, true);
		// Walks with W for at most 300 frames, until within 3.5 m of the pallet.
		for (int i = 0; i < 300 && Vector3.Distance(player.position, at) > 3.5f; i++) Harness.Frames(1);
		Input.SetKey(KeyCode.W, false);
		Assert.InRange(Vector3.Distance(player.position, at), 2.5f, 3.5f);
		var cam = GameObject.Find("MainCamera").transform;
		// Equal to two decimal places: the first-person camera sits at FirstPersonCamPos.
		Assert.Equal(0f, Vector3.Distance(cam.position, player.Find("FirstPersonCamPos").position), 2);
		float full = GameGlobals.feuerloescherFuellstandHolding;
		Day.LookAt(at + (player.position - at).normalized * 5f);	// aimed away from it, at the ground behind the player: the fire burns on
		Input.SetKey(KeyCode.Mouse0, true);
		Harness.Frames(50);
		Assert.True(Fire.feuerloescherActive);
		Assert.True(GameGlobals.fireActive && pallet.status);
		// 2 a second over the 50 frames. The lower bound of 48 frames allows two frames before the
		// powder starts. With a deltaTime of 0.02, between 1.92 and 2.0 is used.
		Assert.InRange(full - GameGlobals.feuerloescherFuellstandHolding, 2f * 48 * Time.deltaTime, 2f * 50 * Time.deltaTime);	// 2 a second
		Day.LookAt(at);
		for (int i = 0; i < 500 && GameGlobals.fireActive; i++) Harness.Frames(1);
		Assert.False(GameGlobals.fireActive);
		Assert.False(pallet.status);
		Input.SetKey(KeyCode.Mouse0, false);
		Harness.Frames(1);
		Assert.False(Fire.feuerloescherActive);
		Harness.NoExceptions();
	}

	// The fire hurts the player who stands in it, the more the nearer he is to its flames: more in its middle than a metre out.
	[Fact]
	public void TheFireHurtsThePlayerMostInItsMiddle()
	{
		Day.Start();
		Fire.createFire(FT.TRAINING_PALETTENBRAND);
		var pallet = GameGlobals.fireObject.GetComponent<FireObject>();
		Harness.Frames(100);
		Func<Vector3, float> hurt = at =>
		{
			Day.Put(at);
			GameGlobals.playerDamage = 0f;
			Harness.Frames(60);
			return GameGlobals.playerDamage;
		};
		// Each call puts the player at a spot, zeroes the damage and measures 60 frames there.
		float middle = hurt(pallet.fireCenterWorldPos), aside = hurt(pallet.fireCenterWorldPos + Vector3.right);
		Assert.True(middle > aside && aside > 0f);
		Harness.NoExceptions();
	}

	// A burning waste container heats the bin bags 1.5 m beside it (by its heat over the fourth power of the distance), not the
	// objects beyond its reach; the bags wait for their ignition temperature.
	[Fact]
	public void AFireHeatsItsNeighbourButNotTheObjectsFarAway()
	{
		Day.Start();
		var bags = GameObject.Find("Brandobjekte/MUELLCONTAINER/muellsack").GetComponent<FireObject>();
		var far = GameObject.Find("Brandobjekte/MUELLEIMER").GetComponent<FireObject>();
		Fire.createFire(FT.MUELLCONTAINER);
		Assert.True(GameGlobals.fireActive);
		Harness.Frames(150);
		// Two readings 150 frames apart show the heating still rising.
		float warm = bags.heatingTemperature;
		Harness.Frames(150);
		Assert.True(warm > 0f && bags.heatingTemperature > warm);
		Assert.Equal(FireObject.ObjectMode.WAIT_FOR_HEATING, bags.objectMode);
		Assert.False(bags.status);
		// Exactly zero: nothing of the container's heat reaches the far bin.
		Assert.Equal(0f, far.heatingTemperature);
		Harness.NoExceptions();
	}

	// GasPreset (a vehicle's gas tank preset; nothing in the game uses it yet): it keeps the world places of its explosionStartPos children and drops them.
	[Fact]
	public void AGasPresetKeepsItsExplosionStartPositions()
	{
		Day.Start();
		var car = new GameObject("gas_car");
		car.transform.position = new Vector3(10f, 0f, 20f);
		foreach (var x in new[] { -1f, 1f }) MKid(car, "explosionStartPos", new Vector3(x, 1f, 0f));
		MKid(car, "body", Vector3.zero);
		var gas = car.AddComponent<GasPreset>();
		Harness.Frames(1);
		// The parent at (10, 0, 20) plus the locals (-1, 1, 0) and (1, 1, 0) gives (9, 1, 20) and
		// (11, 1, 20).
		Assert.Equal(new[] { new Vector3(9f, 1f, 20f), new Vector3(11f, 1f, 20f) }, gas.explosionStartPositions);
		// The explosionStartPos children are gone; only body remains.
		Assert.Equal(new[] { "body" }, car.transform.Cast<Transform>().Select(t => t.name).ToArray());
	}
	static GameObject MKid(GameObject parent, string name, Vector3 local)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = local;
		return go;
	}

	// ---- the player's equipment ----

	// Cones (HUDArmsObjects, Absperrhut): taken from the TLF's shutter with H, set down with the left button a metre ahead on the ground,
	// taken up again with H; no more than ten.
	[Fact]
	public void ConesAreSetDownAndTakenUpAgain()
	{
		var car = Fleet.Start(3);
		// The count is a global, so it is zeroed here in case an earlier test left cones out.
		GameGlobals.countAbsperrhuete = 0;
		Day.Put(car.transform.Find("position_klappe_links_absperrhut").position);
		Harness.Command("key E");
		Harness.Frames(60);
		Harness.Command("key H");
		Assert.Equal(Held.ABSPERRHUT, GameGlobals.playerHoldsObject);
		var player = Day.Player.transform;
		Day.Put(player.position - 4f * car.transform.right);
		Harness.Command("key Mouse0");
		Assert.Equal(Held.NICHTS, GameGlobals.playerHoldsObject);
		Assert.Equal(1, GameGlobals.countAbsperrhuete);
		var cone = GameGlobals.absperrhuetePlaced[0];
		Assert.True(cone.activeSelf && cone.GetComponent<Absperrhut>());
		var ahead = player.position + player.forward;
		// One metre ahead of the player, with y set to 0 on the ground.
		Assert.Equal(new Vector3(ahead.x, 0f, ahead.z), cone.transform.position);
		Harness.Command("key H");
		Assert.Equal(Held.ABSPERRHUT, GameGlobals.playerHoldsObject);
		Assert.Equal(0, GameGlobals.countAbsperrhuete);
		Assert.True(cone == null);
		// With ten out, the click keeps the cone in the player's hand.
		GameGlobals.countAbsperrhuete = 10;	// ten are out
		Harness.Command("key Mouse0");
		Assert.Equal(Held.ABSPERRHUT, GameGlobals.playerHoldsObject);
		GameGlobals.countAbsperrhuete = 0;
		Harness.NoExceptions();
	}

	// The metal detector gate at the security check blinks and sounds for 4 s when the player walks through it.
	[Fact]
	public void TheMetalDetectorRingsWhenThePlayerWalksThrough()
	{
		Day.Start();
		var gate = GameObject.Find("Terminal/Sicherheitskontrolle/metaldetector_01");
		var light = gate.transform.Find("light").light;
		Day.Put(gate.transform.position + new Vector3(0f, 1f, -3f));
		Assert.False(light.enabled);
		Day.Put(gate.transform.position + new Vector3(0f, 1f, 0f));
		bool on = false, off = false;
		// on latches the first lit frame. off becomes true only when a dark frame follows it.
		for (int i = 0; i < 100; i++) { Harness.Frames(1); on |= light.enabled; off |= on && !light.enabled; }
		Assert.True(on && off);	// blinking
		Day.Put(gate.transform.position + new Vector3(0f, 1f, 3f));
		Harness.Frames(200);
		Assert.False(light.enabled);
		Harness.NoExceptions();
	}

	// The command car's radio chatters every 3-9 s while the player sits in the cab with the inside camera; with the follow camera it stays silent.
	[Fact]
	public void TheCockpitRadioChattersOnlyWithTheInsideCamera()
	{
		Day.Start();
		var sounds = GameObject.Find("DynamicSoundEffects").transform;
		Func<int> chatter = () => sounds.Cast<Transform>().Count(t => t.name.StartsWith("sfx_funk") && t.name.EndsWith("(Clone)"));
		Day.Put(GameGlobals.player_fahrzeug_list[0].transform.Find("enter_position1").position);
		Harness.Command("key E");
		// Waits up to 500 frames for the first radio clip. Exactly one plays at a time.
		for (int i = 0; i < 500 && chatter() == 0; i++) Harness.Frames(1);
		Assert.Equal(1, chatter());
		Harness.Command("key F6");
		int heard = 0;
		for (int i = 0; i < 460; i++) { Harness.Frames(1); heard = Math.Max(heard, chatter()); }
		// The clip from before F6 may still be counted, but no second one joins it.
		Assert.True(heard <= 1);
		Harness.NoExceptions();
	}

	// The EMF's rear door gives out the ABC robot (H), facing out: the player steers it, its tracks run, its axle turns (X), its light
	// switches (Q); driven back through the EMF it stays on the ground.
	[Fact]
	public void TheRobotLeavesTheEmfAndDrives()
	{
		var car = Fleet.Start(6);
		Day.Put(car.transform.Find("position_hecktuere").position);
		Harness.Command("key E");
		Harness.Frames(60);
		Harness.Command("key H");
		Assert.Equal(GameGlobals.PLAYER_MODE.ROBOTER, GameGlobals.player_mode);
		var robot = GameObject.Find("Fahrzeuge_Spieler/ABC_Roboter");
		Assert.True(robot.activeSelf);
		var outward = robot.transform.forward;
		// A positive dot product puts the robot on the side of the car its forward points to.
		Assert.True(Vector3.Dot(outward, robot.transform.position - car.transform.position) > 0f);
		var control = robot.GetComponent<RoboterControl>();
		var ketten = robot.GetComponent<RoboterKetten>();
		var start = robot.transform.position;
		var tex = ketten.material.GetTexture("_MainTex");
		Harness.Command("key W 25");
		Assert.True(Vector3.Dot(robot.transform.position - start, robot.transform.forward) > 0.5f);
		// A different texture object shows that the tracks are animated.
		Assert.NotSame(tex, ketten.material.GetTexture("_MainTex"));
		Assert.True(robot.rigidbody.velocity.magnitude <= control.maxSpeed + 0.01f);
		var axle = robot.transform.Find("body_main/hauptachse");
		float turn = axle.localEulerAngles.y;
		Harness.Command("key X 30");
		Assert.NotEqual(turn, axle.localEulerAngles.y, 1);
		Harness.Command("key Q");
		Assert.True(control.scheinwerferStatus);
		Input.SetKey(KeyCode.S, true);
		float back = 10f;
		for (int i = 0; i < 150; i++)
		{
			Harness.Frames(1);
			Assert.True(robot.transform.position.y > 0f, "sunk");
			// The smallest distance along outward since the start. A negative value means it was
			// driven back past the car's centre.
			back = Mathf.Min(back, Vector3.Dot(robot.transform.position - car.transform.position, outward));
		}
		Assert.True(back < 0f);	// it went into the EMF
		Harness.NoExceptions();
	}
}
