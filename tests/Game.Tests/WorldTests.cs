using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Level 2's world as the Player builds it: airport traffic, characters, station and airport world.
public class WorldTests : IDisposable
{
	/// <summary>
	/// Tests change static globals (object detail, effects volume) that outlive a test, so each
	/// test puts them back to the defaults the other tests assume.
	/// </summary>
	public void Dispose() { Harness.Reset(); GameGlobals.object_detail = GameGlobals.objectDetailMed; GameGlobals.sfx_volume = 1f; }

	static GameControlAirport Airport { get { return Day.Get<GameControlAirport>("AI_Flugzeuge"); } }
	// Where the player looks from: on foot no script moves the camera, so the tests put it where he would stand.
	static Transform Cam { get { return GameObject.Find("MainCamera").transform; } }
	// Runs frames until the condition holds (at most n).
	static void Until(Func<bool> done, int n) { for (int i = 0; i < n && !done(); i++) Harness.Frames(1); Assert.True(done()); }
	// One plane waiting on a free runway (the one whose runway start is nearest the stands, if it can) lands now or never, and leaves
	// as soon as it is parked; all others stay where they are for the day.
	static GameControlAirport.Flugzeug OnlyPlane(bool due)
	{
		var air = Airport;
		// Hour 99 lies beyond any day, so no plane lands or leaves unless it is set again below.
		foreach (var p in air.flugzeuge) p.anflugHour = p.abflugHour = 99;
		// Only planes that wait (mode 0), are no emergency landing and have a free runway qualify.
		// false sorts before true, so planes whose runway start is ROLLFELD_14L come first. First
		// throws if none qualifies.
		var f = air.flugzeuge.Where(p => !p.notlandung && p.mode == 0 && air.landebahnFrei[p.bahn]).OrderBy(p => p.abflugUnfallort != GameGlobals.UNFALLORT.ROLLFELD_14L).First();
		f.anflugHour = due ? 0 : 99; f.anflugMinute = 0;
		// A departure at 0:00 is already past, so the plane leaves as soon as it has parked.
		f.abflugHour = 0; f.abflugMinute = 0;
		return f;
	}

	// A plane due lands on its runway (closed to others meanwhile), taxis to its stand, and, its departure due, taxis out, takes off and climbs out.
	[Fact]
	public void APlaneLandsTaxisToItsStandAndTakesOff()
	{
		Day.Start();
		var air = Airport;
		var f = OnlyPlane(true);
		Time.timeScale = 30f;	// minutes of the game's clock in a few hundred frames
		Harness.Frames(1);
		Assert.Equal(1, f.mode);	// landing
		Assert.True(f.anflugGO.activeSelf && f.anflugAnim.isPlaying);
		Assert.False(air.landebahnFrei[f.bahn]);
		f.anflugAnim["landung"].normalizedTime = 1f;	// touched down
		var park = f.anflugPlayerEinparken;
		Until(() => f.mode == 3, 2000);
		Assert.InRange(Vector3.Distance(park.wegpunkte.Last().position, park.transform.position), 0f, 0.01f);	// at its stand
		Assert.True(air.landebahnFrei[f.bahn]);	// freed 20 s after the landing
		Until(() => f.mode == 4, 2000);
		Assert.False(f.anflugGO.activeSelf);
		Until(() => f.mode == 5, 3000);
		var dep = f.abflugPlayerAusparken;
		Assert.InRange(Vector3.Distance(dep.wegpunkte.Last().position, dep.transform.position), 0f, 0.01f);	// climbed out
		Assert.False(air.landebahnFrei[f.bahn]);
		Until(() => air.landebahnFrei[f.bahn], 100);
		Harness.NoExceptions();
	}

	// The departure time is reckoned from the arrival: 30 to 59 minutes later (hours counted from the start of the shift).
	[Fact]
	public void EachPlaneLeavesHalfAnHourToAnHourAfterItLands()
	{
		Day.Start();
		foreach (var f in Airport.flugzeuge.Where(p => !p.notlandung))
			Assert.InRange(f.abflugHour * 60 + f.abflugMinute - f.anflugHour * 60 - f.anflugMinute, 30, 59);
	}

	// A mission that wants a plane books the next one to land (an emergency landing its own plane, at once) and is told where it stands.
	[Theory]
	[InlineData("fahrwerk", 100)]
	[InlineData("burning", 200)]
	[InlineData("notlandung", 300)]
	public void AMissionThatWantsAPlaneBooksTheNextLanding(string mission, int mode)
	{
		Day.Start();
		// The emergency landing brings its own plane, so the ordinary plane is left never due and
		// cannot be booked instead.
		var f = OnlyPlane(mission != "notlandung");
		// Reads the mission's static fields by name, e.g. "burning" + "_mission_active". A missing
		// field fails the test with a null reference.
		Func<string, object> g = n => typeof(GameGlobals).GetField(mission + n).GetValue(null);
		typeof(GameGlobals).GetField(mission + "_mission_wanted").SetValue(null, true);
		Harness.Frames(1);
		// Single also proves that exactly one plane was booked; none or two throw.
		var booked = Airport.flugzeuge.Single(p => p.mode == mode);
		Assert.True(mission == "notlandung" ? booked.notlandung : booked == f);
		Assert.False((bool)g("_mission_wanted"));
		Assert.True((bool)g("_mission_active"));
		Assert.Same(booked.anflugGO.transform.Find("MasterNull").GetComponentInChildren<FlugzeugPlayer>().transform, g("_flugzeug_transform"));
		Assert.Equal(booked.anflugUnfallort, g("_mission_rollfeld"));
		Assert.False((bool)g("_mission_playable"));
		booked.anflugAnim["landung"].normalizedTime = 1f;
		Harness.Frames(2);
		Assert.True((bool)g("_mission_playable"));	// landed: the mission can start
		// After touching down, the booked mode moves on by one, e.g. 200 to 201.
		Assert.Equal(mode + 1, booked.mode);
		Assert.False(booked.anflugPlayerEinparken.enabled);	// it stays on the runway
		if (mission == "fahrwerk") Assert.Equal(booked.luefterVorne.position.x, GameGlobals.fahrwerk_vorne_xpos);
		Harness.NoExceptions();
	}

	// Apron vehicles: each drives from its point to a free one of its zone, waits there 5 to 15 s and goes on; the engine sounds only near the camera.
	[Fact]
	public void ApronVehiclesDriveBetweenFreePointsOfTheirZoneAndSoundNearTheCamera()
	{
		Day.Start();
		var car = Day.Get<AIDriverZone>("AI_Fahrzeuge/Tankwagen");
		var yard = Day.Get<AIDriverZone>("AI_Fahrzeuge/Vorfeldaufsicht");
		Assert.True(Sound(yard) && !Sound(car));	// the camera is in the station, by the yard
		Day.Eye(car.transform.position + Vector3.up * 5f);
		Harness.Frames(1);
		Assert.True(Sound(car) && !Sound(yard));
		Day.Eye(new Vector3(-1500f, 50f, -1500f));	// far off: the apron's traffic goes on as the player does not see it
		var points = car.zone.GetComponent<PointArray>().points;
		int at = car.nextWaypointIndex;
		Until(() => car.nextWaypointIndex != at, 1000);
		int to = car.nextWaypointIndex;
		Until(() => Vector3.Distance(car.transform.position, points[to]) < 3f, 1000);	// there
		var stop = car.transform.position;
		// The harness runs about 30 frames a second, so 140 frames are about 4.7 s, just under the
		// shortest wait of 5 s.
		Harness.Frames(140);
		Assert.Equal(to, car.nextWaypointIndex);
		Assert.InRange(Vector3.Distance(car.transform.position, stop), 0f, 0.1f);	// waits
		// 140 + 320 frames are about 15.3 s, just over the longest wait of 15 s.
		Until(() => car.nextWaypointIndex != to, 320);	// and goes on
		Assert.False(Sound(car));
		Harness.NoExceptions();
	}
	/// <summary>
	/// True only when exactly one sound object under sound_motor plays the run clip for the
	/// vehicle's type (truck or car).
	/// </summary>
	static bool Sound(AIDriverZone car)
	{
		var at = car.transform.Find("body_main/sound_motor");
		string clip = car.GetComponent<AIVehiclesMotorSound>().fahrzeugTyp == AIVehiclesMotorSound.FahrzeugTyp.LKW ? "sfx_motorLkwRun" : "sfx_motorPkwRun";
		return at.childCount == 1 && at.GetChild(0).audio.isPlaying && at.GetChild(0).audio.clip.name == clip;
	}

	// The developers' path recorder on the yard car: Q starts it; half a second on it adds the car's place, then each time it has moved 3 m; Q stops it.
	[Fact]
	public void TheRecorderAddsThePlacesOfItsVehicleAtLeastThreeMetresApart()
	{
		Day.Start();
		var rec = Day.Get<AIRecorder>("AI_Fahrzeuge/Vorfeldaufsicht");
		rec.GetComponent<AIDriverZone>().enabled = false;	// moved by hand: 4 m a second
		rec.rigidbody.isKinematic = true;
		rec.enabled = true;
		var car = rec.transform;
		Harness.Frames(1);
		Assert.True(Harness.Drawn("Press Q to start recording."));
		Harness.Command("key Q");
		// 90 frames at 4/30 m each move the car 12 m in 3 s. The first point comes at 0.5 s (2 m),
		// then one every 3 m (0.75 s), at 1.25, 2.0 and 2.75 s. The next would come at 3.5 s,
		// after the loop ends.
		for (int i = 0; i < 90; i++) { car.position += new Vector3(4f / 30f, 0f, 0f); Harness.Frames(1); }
		var p = rec.path.points;
		Assert.Equal(4, p.Length);	// at 0.5 s, then every 0.75 s
		// Points are taken on whole frames, so a gap may be one step of 0.133 m longer than 3 m.
		for (int i = 1; i < p.Length; i++) Assert.InRange(p[i].x - p[i - 1].x, 3f, 3.2f);
		Assert.True(Harness.Drawn("Press Q to stop recording.") && Harness.Drawn("4 points"));
		Harness.Command("key Q");
		// 6 m more after the stop must add nothing.
		for (int i = 0; i < 30; i++) { car.position += new Vector3(0.2f, 0f, 0f); Harness.Frames(1); }
		Assert.Equal(4, rec.path.points.Length);
		Harness.NoExceptions();
	}

	// Tangents run along the texture's u and the sign tells a mirrored v.
	[Theory]
	[InlineData(1f, 1f)]
	[InlineData(-1f, -1f)]
	public void TangentsFollowTheTexturesU(float v, float w)
	{
		var mesh = new Mesh();
		mesh.vertices = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 2), new Vector3(2, 0, 0), new Vector3(2, 0, 2) };
		mesh.normals = new[] { Vector3.up, Vector3.up, Vector3.up, Vector3.up };
		// With v = -1 the texture's v runs against x, so the tangent's w turns to -1 while its
		// direction stays along z.
		mesh.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, v), new Vector2(1, v) };	// u along z, v along x
		mesh.triangles = new[] { 0, 1, 2, 2, 1, 3 };
		TangentSolver.CalcTangents(mesh);
		foreach (var t in mesh.tangents) Assert.Equal(new Vector4(0f, 0f, 1f, w), t);
	}

	// ---- characters ----
	static FeuerwehrmaennerController Crews { get { return Day.Get<FeuerwehrmaennerController>("CharactersFeuerwehr"); } }
	static AICharacterFeuerwache Crew(string name) { return Day.Get<AICharacterFeuerwache>("CharactersFeuerwehr/" + name); }
	// A fire alarm system alarm for the ELF's day (its vehicles F01-F05), tried with seeds until it comes; the camera where the player looks from.
	static void FireAlarm(Vector3 camera)
	{
		for (int seed = 1; seed < 20; seed++)
		{
			Day.Start();
			Day.Eye(camera);
			var alarm = Day.Get<AlarmControl>("Main");
			// The seed is set after the restart, so it governs the draws for the alarm that
			// follows.
			UnityEngine.Random.seed = seed;
			// A nearly spent timer makes the alarm come within the two frames that follow.
			alarm.alarmCreateTimer = 0.01f;
			Harness.Frames(2);
			if (alarm.einsatztyp == AlarmControl.EINSATZTYP.BMA) return;
		}
		// None of seeds 1 to 19 gave a fire alarm system alarm.
		throw new InvalidOperationException("no BMA");
	}

	// On an alarm the crews of the alarmed vehicles run to their doors and report them ready; the reset after the alarm brings them back.
	[Fact]
	public void OnAnAlarmTheCrewsRunToTheirVehiclesDoorsAndReportThemReady()
	{
		FireAlarm(new Vector3(196f, 6f, 100f));	// in the station
		var doors = Day.Get<FeuerwacheWaypoints>("Feuerwache/Waypoints").waypointsFahrzeuge;
		Assert.False(Crew("Fahrer_F01").IsAlarmed());	// the player drives the ELF himself
		Assert.True(Crew("Fahrer_F02").IsAlarmed() && Crew("Fahrer_F04").IsAlarmed() && Crew("Beifahrer_F04").IsAlarmed());
		Assert.False(Crew("Fahrer_F06").IsAlarmed() || Crew("AufWacheLaufen_01").IsAlarmed());	// not their vehicle, not a crew
		Assert.False(Crews.vehicleReadyF04);
		var c = Crews;
		Until(() => c.vehicleReadyF02 && c.vehicleReadyF03 && c.vehicleReadyF04 && c.vehicleReadyF05, 1200);
		Assert.InRange(Vector3.Distance(Crew("Fahrer_F04").transform.position, doors[FeuerwacheWaypoints.WP_F04_FAHRER].position), 0f, 0.3f);
		Assert.InRange(Vector3.Distance(Crew("Beifahrer_F04").transform.position, doors[FeuerwacheWaypoints.WP_F04_BEIFAHRER].position), 0f, 0.3f);
		Assert.False(c.vehicleReadyF01 || c.vehicleReadyF06);
		c.ResetCharacters();
		Assert.False(c.alarmierungF04 || c.vehicleReadyF04 || Crew("Fahrer_F04").IsAlarmed() || Crew("Fahrer_F04").CarReached());
		Assert.Equal(AICharacterFeuerwache.State.Init, Crew("Fahrer_F04").state);
		Assert.Equal(new Vector3(185f, 0.1f, 104f), Crew("Fahrer_F04").transform.position);	// where he stood at the start of the day
		Harness.NoExceptions();
	}

	// Seen from afar (more than 150 m from the station) the crews are in their vehicles at once.
	[Fact]
	public void CrewsFarFromTheCameraBoardAtOnce()
	{
		// More than 150 m from the station: the crews board without walking.
		FireAlarm(new Vector3(600f, 50f, 400f));
		var c = Crews;
		Assert.True(c.vehicleReadyF02 && c.vehicleReadyF03 && c.vehicleReadyF04 && c.vehicleReadyF05);
		Assert.Equal(AICharacterFeuerwache.State.AlarmEinsatzfahrt, Crew("Beifahrer_F03").state);
		Harness.NoExceptions();
	}

	// Passers-by near a fire run away screaming, stand facing it at a distance, and calm down when it is out;
	// whether it broke out while they stood or while they walked.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PassersByFleeAFireScreamingAndFaceItFromAfar(bool walking)
	{
		Day.Start();
		var fire = GameObject.Find("Brandobjekte/MUELLCONTAINER").transform;
		var man = GameObject.Find("CharactersCrowd/Passant_13").transform;
		// 8 m from the fire, well inside the 18.75 m panic radius.
		man.position = fire.position + new Vector3(8f, 0f, 0f);
		Day.Eye(fire.position + new Vector3(0f, 3f, 25f));
		var fs = Day.Get<FireWaterSystem>("FireSystem");
		fs.createFireAtTransform(fire, true);
		Harness.Frames(6);	// it lights
		if (walking) Until(() => man.animation.IsPlaying("walk"), 300);
		Assert.Equal(walking, man.animation.IsPlaying("walk"));
		var fo = fire.GetComponent<FireObject>();
		for (int i = 0; i < fo.fireTemperature.Length; i++) fo.fireTemperature[i] = 150f;	// a fire that has burnt a while: panic within 18.75 m
		// The panic run must start within 5 frames of the heat rising.
		Until(() => man.animation.IsPlaying("run_panik"), 5);
		Until(() => Enumerable.Range(0, 8).Any(i => Day.Playing("crowd_male_" + i)), 300);	// screams
		Until(() => !man.animation.IsPlaying("run_panik"), 300);
		Harness.Frames(1);
		var toFire = fire.position - man.position;
		// He stops outside the panic radius.
		Assert.InRange(toFire.magnitude, 18.75f, 50f);
		// Only the horizontal direction counts, so any height difference does not matter.
		Assert.InRange(Vector3.Dot(man.forward, new Vector3(toFire.x, 0f, toFire.z).normalized), 0.99f, 1.01f);	// looks back at it
		fs.FireSystemDeleteFire();
		Until(() => man.animation.IsPlaying("walk"), 200);
		Harness.NoExceptions();
	}

	// Colleagues look at the player beside them. Responders set down at an incident follow the player on foot (running while far),
	// stop near him looking at him, and walk back to their vehicle when he drives off.
	[Fact]
	public void RespondersFollowThePlayerAndGoBackWhenHeDrives()
	{
		Day.Start();
		var colleague = Crew("AufWacheLaufen_01").transform;
		Day.Put(colleague.position + 2f * colleague.forward + Vector3.up);
		Assert.True(colleague.GetComponent<AIHeadLook>().IsLookingAtPlayer());
		Day.Put(GameGlobals.player_fahrzeug_list[0].transform.Find("enter_position1").position);
		var player = Day.Player.transform;
		// 15 m and 10 m off: about 18 m away on the ground, so he starts by running.
		var start = player.position + new Vector3(-15f, -1f, -10f);
		var man = Day.Get<EinsatzkraefteController>("CharactersEinsatz").CreateCharacter(AICharacterEinsatzType.Normal, AICharacterEinsatzBehaviour.Follow, start, Quaternion.identity);
		var anim = man.animation;
		// Distance on the ground; height is left out.
		Func<Vector3, float> xz = p => new Vector2(p.x - man.transform.position.x, p.z - man.transform.position.z).magnitude;
		Until(() => anim.IsPlaying("arbeitsanzug_helm_run"), 10);
		Until(() => xz(player.position) < 3.5f, 400);
		// 30 more frames check that he stays where he stopped rather than only passing through.
		Harness.Frames(30);
		Assert.InRange(xz(player.position), 2.5f, 3.5f);
		Assert.True(anim.IsPlaying("arbeitsanzug_helm_idle_stand") && !anim.IsPlaying("arbeitsanzug_helm_walk1"));
		Assert.True(man.GetComponent<AIHeadLook>().IsLookingAtPlayer());
		// Standing at the ELF's entry point, E puts the player in to drive, and the responder
		// turns back.
		Harness.Command("key E");
		Assert.Equal(GameGlobals.PLAYER_MODE.FAHREN, GameGlobals.player_mode);
		Until(() => anim.IsPlaying("arbeitsanzug_helm_walk1"), 10);
		Until(() => xz(start) < 2f, 600);
		Harness.NoExceptions();
	}

	// ---- station and airport world ----

	// The player opens and closes a hall gate with E in front of it (not while a vehicle stands in it); swing doors open for whoever comes near.
	[Fact]
	public void TheStationsGatesOpenAndCloseWithEAndItsDoorsOpenForPeople()
	{
		Day.Start();
		var tore = Day.Get<TorMotion>("Feuerwache/Tore");
		var gate = GameObject.Find("Feuerwache/Tore/tor_04");
		Day.Eye(gate.transform.position + new Vector3(0f, 1.7f, -1f));	// where the player looks from in front of it
		Harness.Frames(1);
		Harness.Command("key E");
		// Index 3 is gate tor_04; the list counts from 0.
		Assert.Equal(TorMotion.TOR_OPENING, tore.tor_status[3]);
		Assert.True(gate.animation.IsPlaying("open") && Day.Playing("sfx_gate"));
		Until(() => tore.tor_status[3] == TorMotion.TOR_OPEN, 130);
		var tlf = GameGlobals.player_fahrzeug_list[3].transform;
		var parked = tlf.position;
		// With its nose under the gate, E must leave the gate open.
		tlf.position = parked - new Vector3(0f, 0f, 5f);	// its nose under the gate
		Harness.Frames(1);
		Harness.Command("key E");
		Assert.Equal(TorMotion.TOR_OPEN, tore.tor_status[3]);
		tlf.position = parked;
		Harness.Frames(1);
		Harness.Command("key E");
		Assert.True(gate.animation.IsPlaying("close"));
		Until(() => tore.tor_status[3] == TorMotion.TOR_CLOSED, 130);
		Assert.All(tore.tor_status, s => Assert.Equal(TorMotion.TOR_CLOSED, s));

		var door = GameObject.Find("Feuerwache/Tueren/tuer_01").transform;
		Day.Eye(door.position + new Vector3(1f, 0.7f, 0.5f));
		Harness.Frames(40);
		// localEulerAngles reads 0 to 360, so a turn of -120 degrees reads as 240.
		Assert.Equal(240f, door.localEulerAngles.y, 1);	// wide open: 120 degrees
		Assert.True(Day.Playing("sfx_door_open"));
		Day.Eye(door.position + new Vector3(8f, 0.7f, 0f));
		Harness.Frames(40);
		Assert.Equal(0f, door.localEulerAngles.y, 1);
		Assert.True(Day.Playing("sfx_door_close"));
		Crew("AufWacheLaufen_01").transform.position = door.position + new Vector3(0.5f, -1f, 0.5f);	// a colleague
		Harness.Frames(5);
		// Between -60 and -1 degrees: the door has begun to open for the colleague.
		Assert.InRange(door.localEulerAngles.y, 300f, 359f);
		Harness.NoExceptions();
	}

	// On an alarm for more than a small fire all hall gates open by themselves (the player's E does nothing then) and so do the fire-pole doors.
	[Fact]
	public void AnAlarmOpensAllHallGatesAndTheFirePoleDoors()
	{
		FireAlarm(new Vector3(183f, 1.7f, 78f));	// in front of gate 4
		var tore = Day.Get<TorMotion>("Feuerwache/Tore");
		var left = GameObject.Find("Feuerwache/Rutschstange/tuere_links").transform;
		// The first 11 gates are the halls' gates; the last two are the wash hall's.
		Until(() => tore.tor_status.Take(11).All(t => t == TorMotion.TOR_OPEN), 130);
		Assert.Equal(new[] { TorMotion.TOR_CLOSED, TorMotion.TOR_CLOSED }, tore.tor_status.Skip(11));	// the wash hall's
		Harness.Command("key E");
		Assert.Equal(TorMotion.TOR_OPEN, tore.tor_status[3]);
		Until(() => Mathf.Abs(left.localEulerAngles.y - 90f) < 0.01f, 40);	// at 20 degrees a second
		// The right door turns the other way: -90 degrees reads as 270.
		Assert.Equal(270f, GameObject.Find("Feuerwache/Rutschstange/tuere_rechts").transform.localEulerAngles.y, 1);
		Harness.NoExceptions();
	}

	// F at the lift's inner button: the doors close, the cabin goes 4 m up with the player, the doors open with a ding and he walks out
	// onto the upper floor; F again takes him down, standing on the cabin's floor all the way.
	[Fact]
	public void TheLiftGoesUpAndDownWithF()
	{
		Day.Start();
		var lift = Day.Get<AufzugControl>("Feuerwache/Aufzug");
		var cabin = lift.transform.Find("kabine");
		var player = Day.Player.transform;
		Day.Put(cabin.Find("positionTasteInnen").position);
		Assert.Equal(AufzugControl.AufzugMode.BottomWait, lift.aufzugMode);
		Harness.Command("key F");
		Assert.Equal(AufzugControl.AufzugMode.BottomDoorClose, lift.aufzugMode);
		Assert.True(Day.Playing("sfx_aufzug_tuere"));
		Until(() => lift.aufzugMode == AufzugControl.AufzugMode.MoveUp, 60);
		Assert.True(Day.Playing("sfx_aufzug_start"));
		// TopWait comes only once the cabin has arrived and the doors have opened.
		Until(() => lift.aufzugMode == AufzugControl.AufzugMode.TopWait, 260);
		Assert.Equal(new Vector3(0f, 4f, 0f), cabin.localPosition);
		Assert.True(Day.Playing("sfx_aufzug_ding"));
		Assert.Equal(0.42f, lift.transform.Find("tuere_oben_links_part1").localPosition.x, 1);	// open upstairs
		Assert.InRange(player.position.y, 5f, 5.1f);	// up with it
		player.rotation = Quaternion.Euler(0f, 180f, 0f);
		// Turned about, he walks out of the cabin's door toward lower z.
		Harness.Command("key W 45");	// out of its door
		Assert.True(player.position.z < 119f);
		Assert.Equal(5f, player.position.y, 2);	// on the upper floor
		Day.Put(cabin.Find("positionTasteInnen").position);
		Harness.Command("key F");
		var motor = player.GetComponent<CharacterMotor>();
		// Stops early if the player leaves the cabin floor on the way down; the next assert then
		// fails.
		Until(() => !motor.grounded || lift.aufzugMode == AufzugControl.AufzugMode.BottomWait, 300);
		Assert.True(motor.grounded);
		Assert.Equal(Vector3.zero, cabin.localPosition);
		Assert.InRange(player.position.y, 1f, 1.1f);
		Harness.NoExceptions();
	}

	// Easter eggs: calling the joke lift three times from outside makes its cabin hop; F at the broom locker lets the broom creature look out.
	[Fact]
	public void TheJokeLiftHopsAfterThreeCallsAndTheBroomCreatureLooksOut()
	{
		Day.Start();
		var lift = Day.Get<AufzugControl>("Feuerwache/Aufzug_Gag");
		var eggs = Day.Get<EasterEggs>("EasterEggs");
		var cabin = lift.transform.Find("kabine");
		var right = lift.transform.position + new Vector3(-4.966599f + 1.2f, 1f, -1.3f);	// the outer buttons (their markers are gone)
		var left = lift.transform.position + new Vector3(1.2f, 1f, -1.3f);
		Day.Put(right);
		Harness.Command("key F");	// called to the right: 1
		Until(() => lift.aufzugMode == AufzugControl.AufzugMode.TopWait, 300);
		Day.Put(left);
		Harness.Command("key F");	// 2
		Until(() => lift.aufzugMode == AufzugControl.AufzugMode.BottomWait, 300);
		Day.Put(right);
		Harness.Command("key F");	// 3
		Assert.False(eggs.gagFahrstuhlRunning);
		Until(() => eggs.gagFahrstuhlRunning, 60);	// once the doors are shut
		Until(() => cabin.localPosition.y > 0.1f, 30);	// hops

		var locker = GameObject.Find("Feuerwache/Umkleide/BesenWesen").transform;
		var door = locker.Find("tuere");
		Day.Put(door.position);
		Harness.Command("key F");
		Assert.True(Day.Playing("sfx_besenWesenTuereAuf"));
		// 265 reads as a turn of -95 degrees.
		Until(() => Mathf.Abs(door.localEulerAngles.y - 265f) < 0.01f, 60);	// opened 95 degrees
		Until(() => Day.Playing("sfx_besenWesenOffen"), 60);
		Until(() => locker.Find("auge_links").localEulerAngles.z > 0f, 5);	// its eyes spin
		Until(() => Day.Playing("sfx_besenWesenTuereZu"), 60);
		Until(() => door.localEulerAngles.y == 0f, 60);
		Harness.NoExceptions();
	}

	// The fence check (the ELF's duty): from the ELF within 30 m of a hole, F1 shows its help and F marks it (+50); the control room answers;
	// all found, the check ends.
	[Fact]
	public void FromTheElfThePlayerMarksEachFenceHoleWithF()
	{
		Day.Start();
		var check = GameObject.Find("Zaunkontrolle");
		var holes = check.transform.Cast<Transform>().Where(t => t.name.StartsWith("ausrufezeichen")).ToArray();
		Assert.InRange(holes.Length, 2, 4);
		Assert.Equal(holes.Length, GameGlobals.zaunLoecherNichtGefunden);
		var elf = GameGlobals.player_fahrzeug_list[0].transform;
		Day.Put(elf.Find("enter_position1").position);
		Harness.Command("key E");
		int score = GameGlobals.score;
		// At the station no hole is within 30 m, so F marks nothing.
		Harness.Command("key F");	// at the station: no hole
		Assert.Equal(holes.Length, GameGlobals.zaunLoecherNichtGefunden);
		for (int i = 0; i < holes.Length; i++)
		{
			// 25 m from the hole, inside the 30 m reach.
			elf.position = new Vector3(holes[i].position.x + 25f, 0.1f, holes[i].position.z);
			Harness.Frames(1);
			// The first F1 shows the help and the second hides it again before F marks the hole.
			Harness.Command("key F1");
			Assert.True(Harness.Drawn("Fahre den Zaun ab und markiere jedes Loch mit F."));
			Harness.Command("key F1");
			Harness.Command("key F");
			// A destroyed Unity object compares equal to null.
			Assert.True(holes[i] == null);
			Assert.Equal(holes.Length - i - 1, GameGlobals.zaunLoecherNichtGefunden);
			// 50 points per hole, e.g. the third hole found gives score + 150.
			Assert.Equal(score + 50 * (i + 1), GameGlobals.score);
			Assert.Contains(Enumerable.Range(0, 3), k => Day.Playing("zaunkontrolle_loch_" + k));
			Until(() => Day.Playing("zaunkontrolle_leitstand"), 100);
			Until(() => !Day.Playing("zaunkontrolle_leitstand"), 100);	// the control room has answered
		}
		Assert.False(check.activeSelf);
		Harness.NoExceptions();
	}

	// A gong from the terminal's speakers within 400 m of the player, then an announcement from those within 350 m; during an alarm the alarm one.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheTerminalGongsThenAnnouncesFromTheSpeakersNearby(bool alarm)
	{
		var at = new Vector3(100f, 6f, 240f);	// 300 to 505 m from the six speakers
		// The alarm case restarts the day through FireAlarm with the camera on the same spot.
		if (alarm) FireAlarm(at); else { Day.Start(); Day.Eye(at); }
		var pa = GameObject.Find("Terminal/Durchsagen").transform;
		Func<string, string[]> playing = n => pa.Cast<Transform>().Where(t => t.name.StartsWith(n) && t.audio.isPlaying).Select(t => t.audio.clip.name).ToArray();
		// Up to 950 frames, about 32 s, for the gong to come.
		Until(() => playing("sfx_terminal_bingbong").Length > 0, 950);
		// From this spot three speakers are within 400 m and two within 350 m.
		Assert.Equal(3, playing("sfx_terminal_bingbong").Length);
		Assert.Empty(playing("sfx_terminal_durchsage"));
		Harness.Frames(55);
		var said = playing("sfx_terminal_durchsage");
		Assert.Equal(2, said.Length);
		// Both speakers say the same announcement.
		Assert.Single(said.Distinct());
		Assert.Equal(alarm, said[0] == "terminal_durchsage_25");
		Harness.NoExceptions();
	}

	// Night sounds: crickets fade in from 20:00, the owl calls from 22:00 at one of its places; a quarter as loud while driving.
	// Wind and rain only outdoors (the weather map's alpha), as strong as the sky has them.
	[Fact]
	public void CricketsFromEightTheOwlFromTenAndWindOnlyOutdoors()
	{
		Day.Start();
		var crickets = Day.Get<AudioSource>("SoundFXBG/grillen");
		var owl = Day.Get<AudioSource>("SoundFXBG/eule");
		var places = new[] { new Vector3(120f, 10f, 160f), new Vector3(280f, 10f, 40f), new Vector3(150f, 10f, 20f), new Vector3(260f, 10f, 170f) };	// the marks under eulenPos
		// Two minutes before 20:00: nothing yet.
		Day.SetClock(19, 58);
		Harness.Frames(2);
		Assert.False(crickets.isPlaying || owl.isPlaying);
		Day.SetClock(20, 30);
		Harness.Frames(2);
		Assert.True(crickets.isPlaying);
		Assert.InRange(crickets.volume, 0.6f * 0.5f, 0.6f * 0.52f);	// half faded in
		Assert.False(owl.isPlaying);
		Day.SetClock(22, 0);
		Harness.Frames(2);
		Assert.True(owl.isPlaying && crickets.isPlaying);
		Assert.Contains(owl.transform.position, places);
		float loud = crickets.volume;
		Day.Put(GameGlobals.player_fahrzeug_list[0].transform.Find("enter_position1").position);
		Harness.Command("key E");
		// Inside the vehicle the crickets play at a quarter of their volume.
		Assert.Equal(loud / 4f, crickets.volume, 3);

		var sky = Day.Sky;
		sky.windIntensity = 0.8f; sky.rainIntensity = 0.5f;
		var weather = GameObject.Find("SoundFXBG/wetter").GetComponents<AudioSource>();
		Day.Eye(new Vector3(200f, 6f, 115f));	// in the station
		Harness.Frames(1);
		Assert.Equal(new[] { 0f, 0f }, weather.Select(a => a.volume));
		Day.Eye(new Vector3(300f, 2f, 300f));
		Harness.Frames(1);
		// With wind 0.8 the wind source plays at 0.4; the rain source follows the rain intensity
		// of 0.5.
		Assert.Equal(0.4f, weather[0].volume, 3);
		Assert.Equal(0.5f, weather[1].volume, 3);
		Harness.NoExceptions();
	}

	// The tower: detailed near the camera, the low model farther out, nothing beyond; the hangars within 500 m (less at standard detail).
	[Fact]
	public void TheTowerIsDetailedNearLowFartherAndTheHangarsShowWithinTheirDistance()
	{
		Day.Start();
		var tower = GameObject.Find("Tower");
		var hi = tower.transform.Find("hiPoly").renderer;
		// The last distance, 150 m, checks that coming back near switches to the detailed model
		// again.
		foreach (var (d, near, low) in new[] { (100f, true, false), (270f, false, true), (450f, false, false), (150f, true, false) })
		{
			Day.Eye(tower.transform.position + new Vector3(0f, 2f, d));
			Harness.Frames(1);
			Assert.Equal((near, low), (hi.enabled, tower.renderer.enabled));
		}
		var hangar = GameObject.Find("SzeneMain/Hangar_01");
		Day.Eye(hangar.transform.position + new Vector3(0f, 2f, 400f));
		Harness.Frames(1);
		Assert.True(hangar.renderer.enabled);
		// At standard detail the hangars show within 500 / 1.2 ≈ 416.7 m, so 400 m shows them and
		// 430 m does not.
		Day.Eye(hangar.transform.position + new Vector3(0f, 2f, 430f));	// 500 m / 1.2
		Harness.Frames(1);
		Assert.False(hangar.renderer.enabled);
		Harness.NoExceptions();
	}

	// Trees stand only on the plant map's marked band (along the map's edges), 1 to 2 times their size; fewer at lower object detail.
	[Theory]
	[InlineData(0, 50)]
	[InlineData(1, 76)]
	[InlineData(2, 100)]
	public void TreesGrowOnlyWhereThePlantMapAllowsAsManyAsTheDetailGives(int detail, int count)
	{
		// The detail must be set before the level loads, because the trees are placed while it
		// loads. Dispose restores the default.
		Harness.Reset();
		GameGlobals.object_detail = detail;
		Engine.LoadLevelNow(2);
		var trees = GameObject.Find("SzeneMain/Pflanzen").transform.Cast<Transform>().ToArray();
		Assert.Equal(count, trees.Length);
		foreach (var t in trees)
		{
			var p = t.position;
			Assert.True(p.x < -2816f + 290f || p.x > 2470.3f - 290f || p.z < -1705.8f + 290f || p.z > 1704.7f - 290f, p.ToString());	// 12 of 256 pixels: 250 m
			Assert.InRange(t.localScale.x, 1f, 2f);
		}
	}

	// The lightning flashes at once; its thunder comes a second for every 2500 m the strike is away, and then the flash is gone.
	[Fact]
	public void TheThunderFollowsTheFlashAsLateAsTheStrikeIsFar()
	{
		Harness.Reset();
		Engine.LoadLevelNow(2);
		var flash = GameObject.Find("Weather/blitz");
		var weather = GameObject.Find("Weather").transform;
		// Taken before any frame runs: a strike 5000 m away gives 2 s.
		float delay = Vector3.Distance(Cam.position, flash.transform.position) / 2500f, t0 = Time.time;
		Harness.Frames(3);
		Assert.Equal(6.4f, flash.light.intensity, 3);	// brightening 8 a second
		Harness.Frames(1);
		Assert.Equal(8f * 14f / 15f, flash.light.intensity, 3);	// past the top, fading 2 a second
		Until(() => weather.Cast<Transform>().Any(t => t.name.StartsWith("sfx_donner") && t.gameObject.activeSelf && t.audio.isPlaying), 60);
		// The upper bound allows about two frames of lateness.
		Assert.InRange(Time.time - t0, delay, delay + 0.07f);
		Assert.True(flash == null);
		Harness.NoExceptions();
	}

	// The baggage belt's texture runs 0.6 a second, the radar turns 93 degrees a second, and the belt's hum follows the effects volume of the pause dialog.
	[Fact]
	public void TheBeltRunsTheRadarTurnsAndTheBeltsHumKeepsToTheEffectsVolume()
	{
		Day.Start();
		var belt = Day.Get<Gepaeckband>("Terminal/Gepaeckband").bandMaterial;
		var radar = GameObject.Find("Tower/radar").transform;
		float x = belt.mainTextureOffset.x, a = radar.localEulerAngles.y;
		Harness.Frames(30);
		// 30 frames are one second here: an offset of 0.6.
		Assert.Equal(0.6f, belt.mainTextureOffset.x - x, 3);
		// The angle wraps at 360, so the expected value wraps too.
		Assert.Equal((a + 93f) % 360f, radar.localEulerAngles.y, 1);
		var hum = Day.Get<AudioSource>("Terminal/Gepaeckband");
		Assert.Equal(0.5f * GameGlobals.sfx_volume, hum.volume, 3);
		Harness.Command("key Escape");
		Day.Slide("Effekte:", 0.4f);
		Harness.Command("click Weiterspielen");
		Harness.Frames(1);
		// 0.5 of the effects volume 0.4.
		Assert.Equal(0.2f, hum.volume, 3);
		Harness.NoExceptions();
	}
}
