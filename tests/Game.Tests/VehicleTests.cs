using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Mode = GameGlobals.PLAYER_MODE;
using Held = GameGlobals.PLAYER_OBJECT;
using Alarm = GameGlobals.AlarmState;

// Level 2's fire vehicles: the player's vehicles (VehicleController and its nine kinds, CarInput, VehicleExit, ExtraWheels),
// their lights and dirt (FahrzeugBeleuchtung, Rundumleuchte, Scheinwerfer, CarDirtManager), the AI's vehicles
// (VehicleAIController kinds, AIDriverFeuerwehr, AIDriverSimple, AIPath, AISensor).
public class VehicleTests : IDisposable
{
	/// <summary>
	/// Every test loads its own level, so the harness is reset after each one.
	/// </summary>
	public void Dispose() { Harness.Reset(); }

	// ---- the player's vehicles ----

	[Theory]
	[InlineData(0)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)] [InlineData(7)] [InlineData(8)] [InlineData(9)] [InlineData(10)]
	public void EachVehicleIsEnteredDrivenAndLeft(int v)
	{
		// Vehicles 1 and 2 have no briefing key in Fleet's Pick, so they are not among the cases.
		var car = Fleet.Start(v);
		var t = car.transform;
		var input = car.GetComponent<CarInput>();
		Fleet.Enter(car);
		Assert.Equal(Mode.FAHREN, GameGlobals.player_mode);
		Assert.True(input.enabled);
		var cockpit = t.Find("body_main/cockpit");	// the inside view hides the body, not the cockpit or the collider under it
		Assert.False(t.Find("body_main").renderer.enabled);
		Assert.True(cockpit.gameObject.activeInHierarchy && cockpit.renderer.enabled && GameGlobals.player_fahrzeug_colmesh_list[v].activeInHierarchy);
		Vector3 from = t.position, ahead = t.forward;
		float fuel = GameGlobals.fahrzeugTankstand[v];
		Input.SetKey(KeyCode.W, true);
		// 60 frames are 2 s; at 4 m/s² that is ½·4·2² = 8 m, inside the 6-20 m checked below.
		Harness.Frames(60);
		Harness.Command("key E");	// no getting out while it rolls
		Input.SetKey(KeyCode.W, false);
		Assert.Equal(Mode.FAHREN, GameGlobals.player_mode);
		Assert.InRange(Vector3.Dot(t.position - from, ahead), 6f, 20f);	// 2 s at up to 4 m/s²
		Assert.True(GameGlobals.fahrzeugTankstand[v] < fuel);
		// Getting out works only once it stands.
		Fleet.Stop(car);
		Harness.Command("key E");
		Assert.Equal(Mode.LAUFEN, GameGlobals.player_mode);
		Assert.False(input.enabled);
		Assert.InRange(Vector3.Distance(Day.Player.transform.position, t.position), 1f, 4f);
		Harness.NoExceptions();
	}

	// VehicleExit tries the left side, then the right one; with both blocked the driver stays in.
	[Fact]
	public void TheDriverGetsOutOnAFreeSideOnly()
	{
		var car = Fleet.Start(0);
		var t = car.transform;
		var door = t.Find("exit_position");
		float side = door.GetComponent<VehicleExit>().sweepDist;
		Fleet.Enter(car);
		// This wall stands 2.5 m to the left of the centre and blocks the left exit.
		var left = Wall(t.position - 2.5f * t.right);
		Harness.Command("key E");
		Assert.Equal(Mode.LAUFEN, GameGlobals.player_mode);
		// Checked to two decimals.
		Assert.Equal(side, Vector3.Dot(Day.Player.transform.position - door.position, t.right), 2);	// out on the right
		Harness.Frames(30);
		Fleet.Enter(car);
		Wall(t.position + 2.5f * t.right);
		Harness.Command("key E");
		// With both sides walled, E leaves the driver in.
		Assert.Equal(Mode.FAHREN, GameGlobals.player_mode);
		// DestroyImmediate removes the wall before the next E; Destroy would only take effect at
		// the end of the frame.
		UnityEngine.Object.DestroyImmediate(left);
		Harness.Command("key E");
		Assert.Equal(Mode.LAUFEN, GameGlobals.player_mode);
		Assert.Equal(-side, Vector3.Dot(Day.Player.transform.position - door.position, t.right), 2);	// the left side first
		Harness.NoExceptions();
	}
	static GameObject Wall(Vector3 at)
	{
		var wall = new GameObject("wall", typeof(BoxCollider));
		// The centre is raised 1 m, so the 3 m high box runs from 0.5 m below the point to 2.5 m
		// above it.
		wall.transform.position = at + Vector3.up;
		wall.GetComponent<BoxCollider>().size = new Vector3(1f, 3f, 8f);
		return wall;
	}

	[Fact]
	public void ARunDryTankStopsTheVehicleAndEndsTheDay()
	{
		var car = Fleet.Start(0);
		Fleet.Enter(car);
		Input.SetKey(KeyCode.W, true);
		Harness.Frames(30);
		GameGlobals.fahrzeugTankstand[0] = 0.001f;	// the last drops
		Harness.Frames(30);
		// The tank stops at exactly 0, never below.
		Assert.Equal(0f, GameGlobals.fahrzeugTankstand[0]);
		Assert.True(car.kraftstofftank_leer);
		for (int i = 0; i < 200 && !GameGlobals.missionFailTankLeer; i++) Harness.Frames(1);	// the keys no longer drive it: it rolls out
		Input.SetKey(KeyCode.W, false);
		Assert.True(car.rigidbody.velocity.magnitude < 0.2f);
		// The end of the day takes effect within two frames.
		Harness.Frames(2);
		Assert.Equal(GameGlobals.MAIN_GAME_STATE.SCHICHTENDE, GameGlobals.main_game_state);
		Assert.Equal(GameGlobals.INGAME_EXIT_CONDITION.DAY_END_FAIL, GameGlobals.ingameExitCondition);
		Assert.True(Harness.Drawn("Dein Tank ist leer."));
		Harness.NoExceptions();
	}

	// R starts the pump (the vehicle is held), the key swings the monitor out, the water system takes its litres a second
	// from the tank; R again stops the pump and the vehicle drives again.
	[Theory]
	[InlineData(4, "Alpha1", 20f)]	// TLF front monitor
	[InlineData(5, "Alpha2", 20f)]	// TLF roof turret
	[InlineData(9, "Alpha1", 20f)]	// Panther F10 bumper monitor
	[InlineData(9, "Alpha2", 30f)]	// Panther F10 roof turret
	[InlineData(10, "Alpha1", 20f)]	// Panther F11 bumper monitor
	[InlineData(10, "Alpha2", 30f)]	// Panther F11 big roof turret
	[InlineData(10, "Alpha3", 25f)]	// Panther F11 small roof turret
	public void ThePumpFeedsTheMonitorsAndTheWaterGoesDown(int v, string monitor, float litresPerSecond)
	{
		var car = Fleet.Start(v);
		var input = car.GetComponent<CarInput>();
		// A full tank leaves room for the drain to be measured.
		GameGlobals.wasserfuellstand[v] = GameGlobals.wasserfuellstandMax[v];
		Fleet.Enter(car);
		Harness.Command("key R");
		// A running pump holds the vehicle, so its driving input is off.
		Assert.False(input.enabled);
		Harness.Frames(130);	// the pump runs up
		Harness.Command("key " + monitor);
		float full = GameGlobals.wasserfuellstand[v];
		// The level first drops once the monitor is out; this waits up to 300 frames for that.
		for (int i = 0; i < 300 && GameGlobals.wasserfuellstand[v] == full; i++) Harness.Frames(1);	// the monitor swings out
		float before = GameGlobals.wasserfuellstand[v];
		Harness.Frames(30);
		// 30 frames are 1 s, so the level falls by one second's litres, checked to whole litres,
		// e.g. 30 for Alpha2 on vehicle 9.
		Assert.Equal(before - litresPerSecond, GameGlobals.wasserfuellstand[v], 0);
		Harness.Command("key W 30");
		Assert.True(car.rigidbody.velocity.magnitude < 0.1f);	// held while pumping
		Harness.Command("key R");
		// The pump takes up to 400 frames to stop; only then does the input come back.
		for (int i = 0; i < 400 && !input.enabled; i++) Harness.Frames(1);
		Assert.True(input.enabled);
		float after = GameGlobals.wasserfuellstand[v];
		Harness.Frames(10);
		// Once the pump is stopped, no more water is taken.
		Assert.Equal(after, GameGlobals.wasserfuellstand[v]);
		Harness.NoExceptions();
	}

	[Fact]
	public void ThePumpStartsOnlyAtAStandstillAndStopsWhenTheTankRunsDry()
	{
		// Cast to read angriffSystemMode.
		var car = (VehicleControllerTlfFrontwerfer)Fleet.Start(4);
		var input = car.GetComponent<CarInput>();
		// 30 litres at the front monitor's 20 a second run dry in 1.5 s, well within the 300-frame
		// loop.
		GameGlobals.wasserfuellstand[4] = 30f;
		Fleet.Enter(car);
		Input.SetKey(KeyCode.W, true);
		Harness.Frames(20);
		Harness.Command("key R");
		Input.SetKey(KeyCode.W, false);
		Assert.Equal(0, car.angriffSystemMode);	// not while driving
		Fleet.Stop(car);
		Harness.Command("key R");
		Harness.Frames(130);
		Harness.Command("key Alpha1");
		for (int i = 0; i < 300 && GameGlobals.wasserfuellstand[4] > 0f; i++) Harness.Frames(1);
		// The water level stops at exactly 0, never below.
		Assert.Equal(0f, GameGlobals.wasserfuellstand[4]);
		for (int i = 0; i < 400 && !input.enabled; i++) Harness.Frames(1);	// the pump stops by itself
		Assert.Equal(0, car.angriffSystemMode);
		Assert.True(input.enabled);
		Harness.Command("key R");
		Assert.True(Harness.Drawn("Der Wassertank ist leer!"));
		// R with an empty tank shows the message and leaves the pump off.
		Assert.Equal(0, car.angriffSystemMode);
		Harness.NoExceptions();
	}

	// On foot at a roller shutter (or the command car's boot, the EMF's rear door): E opens it, then the key hands out the tool.
	[Theory]
	[InlineData(0, "position_kofferraum", "F", Held.FEUERLOESCHER)]
	[InlineData(3, "position_klappe_links_absperrhut", "H", Held.ABSPERRHUT)]
	[InlineData(4, "position_klappe_rechts", "F", Held.HOLSTRAHLROHR)]
	[InlineData(5, "position_klappe_links_besen_bindemittel", "G", Held.BESEN)]
	[InlineData(6, "position_hecktuere", "G", Held.GEIGERZAEHLER)]
	[InlineData(8, "position_klappe_links_schlauch", "F", Held.HOLSTRAHLROHR)]
	public void OnFootTheShuttersOpenAndHandOutTheEquipment(int v, string place, string key, Held tool)
	{
		var car = Fleet.Start(v);
		Day.Put(car.transform.Find(place).position);
		Harness.Command("key E");
		Harness.Frames(60);	// the shutter rolls up
		Harness.Command("key " + key);
		Assert.Equal(tool, GameGlobals.playerHoldsObject);
		Harness.NoExceptions();
	}

	// The swap-body truck lowers its container with R (the arm's "runter"), then the container's shutters open on foot.
	[Fact]
	public void TheSwapBodyComesDownWithRAndOpensForItsTools()
	{
		var car = (VehicleControllerWechsellader)Fleet.Start(7);
		// The markers are children of the container, so they move with the hook arm and are looked
		// up again after it comes down.
		var box = car.transform.Find("body_main/hubarm_animation/master_null/hubarm:hubarm_part1/hubarm:hubarm_part2/hubarm:hubarm_part3/hubarm:hubarm_part4/container_null/container");
		Day.Put(box.Find("position_klappe_links").position);
		Harness.Command("key E");
		Assert.False(car.containerUnten);	// up on the truck: shut
		Fleet.Enter(car);
		Harness.Command("key R");
		Assert.False(car.GetComponent<CarInput>().enabled);
		for (int i = 0; i < 400 && !car.containerUnten; i++) Harness.Frames(1);
		Assert.True(car.containerUnten);
		// Mode 3 once the container is down.
		Assert.Equal(3, car.containerMode);
		Fleet.Stop(car);
		Harness.Command("key E");
		Day.Put(box.Find("position_klappe_links").position);
		Harness.Command("key E");
		Harness.Frames(60);
		Day.Put(box.Find("position_absperrhut").position);
		Harness.Command("key H");
		Assert.Equal(Held.ABSPERRHUT, GameGlobals.playerHoldsObject);
		Harness.NoExceptions();
	}

	// The turntable ladder: R puts the outriggers down, lifts the basket and the ladder; the arrows swing it; R puts it all back.
	[Fact]
	public void TheLadderIsSetUpWithRAndSwungWithTheArrows()
	{
		var car = (VehicleControllerDrehleiter)Fleet.Start(8);
		var input = car.GetComponent<CarInput>();
		Fleet.Enter(car);
		Harness.Command("key R");
		// Setting up takes up to 900 frames; putting it back takes up to 1500.
		for (int i = 0; i < 900 && car.angriffSystemMode != 5; i++) Harness.Frames(1);
		Assert.Equal(5, car.angriffSystemMode);
		Assert.False(input.enabled);
		var aufbau = car.transform.Find("body_main/aufbau_main");
		float turn = aufbau.localEulerAngles.y;
		Harness.Command("key LeftArrow 30");
		// Checked to one decimal.
		Assert.NotEqual(turn, aufbau.localEulerAngles.y, 1);
		Harness.Command("key R");
		for (int i = 0; i < 1500 && car.angriffSystemMode != 0; i++) Harness.Frames(1);
		Assert.Equal(0, car.angriffSystemMode);
		Assert.True(input.enabled);
		Harness.NoExceptions();
	}

	// ExtraWheels: the ladder truck's middle axle copies the turn and the height of the back wheels.
	[Fact]
	public void TheMiddleAxleFollowsTheBackWheels()
	{
		Day.Start();
		var car = GameGlobals.player_fahrzeug_list[8].transform;
		Transform back = car.Find("wheel_back_left/tire_back_left"), middle = car.Find("wheel_middle_left/tire_middle_left");
		back.localRotation = Quaternion.Euler(40f, 0f, 0f);
		back.position += new Vector3(0f, 0.2f, 0f);
		Harness.Frames(1);
		// One frame after the back tyre is turned and raised, the middle tyre matches it, so the
		// copy happens every frame.
		Assert.Equal(0f, Quaternion.Angle(back.rotation, middle.rotation), 2);
		Assert.Equal(back.position.y, middle.position.y, 4);
	}

	// ---- lights and dirt ----

	[Fact]
	public void TheLightKeysSwitchTheLightsAndTheSiren()
	{
		var car = Fleet.Start(0);
		var t = car.transform;
		var lights = car.GetComponent<FahrzeugBeleuchtung>();
		Fleet.Enter(car);
		Harness.Command("key Q");
		Light head = t.Find("frontscheinwerfer_links").light, blueL = t.Find("blaulicht_links").light, blueR = t.Find("blaulicht_rechts").light;
		Assert.True(head.enabled);
		// The headlight's 1.5 falls with its dirt: at dirt 0.2 it is 1.5 × 0.8 = 1.2.
		Assert.Equal(1.5f * (1f - lights.frontLightLeftDirtStatus), head.intensity, 3);
		Assert.Equal(Color.white, t.Find("body_main").renderer.materials[13].color);	// the ELF's headlight glass
		Harness.Command("key V");
		bool lOn = false, lOff = false, rOn = false, rOff = false;
		// In no frame may both blue lights be on at once.
		for (int i = 0; i < 30; i++) { Harness.Frames(1); lOn |= blueL.enabled; lOff |= !blueL.enabled; rOn |= blueR.enabled; rOff |= !blueR.enabled; Assert.False(blueL.enabled && blueR.enabled); }
		Assert.True(lOn && lOff && rOn && rOff);	// flashing in turn
		Harness.Command("key B");
		// The siren sound is one child of soundPosMartinshorn while it plays, none once it is off.
		Assert.Equal(1, t.Find("soundPosMartinshorn").childCount);
		Harness.Command("key X");	// hazard lights: the indicator keys do nothing
		Harness.Frames(60);	// (past the end of the blinker sound's clip: it loops on)
		Harness.Command("key Y");
		Assert.True(lights.warnblinklichtActive);
		Assert.False(lights.blinkerLinksActive);
		Harness.Command("key X");
		Harness.Command("key Y");
		Assert.True(lights.blinkerLinksActive);
		Harness.Command("key C");
		Assert.True(lights.blinkerRechtsActive && !lights.blinkerLinksActive);
		// The same keys switch the headlights, blue lights and siren off again.
		foreach (var k in new[] { "Q", "V", "B" }) Harness.Command("key " + k);
		Harness.Frames(1);
		Assert.False(head.enabled || blueL.enabled || blueR.enabled);
		Assert.Equal(0, t.Find("soundPosMartinshorn").childCount);
		Harness.Command("key E");
		Assert.Equal(Mode.LAUFEN, GameGlobals.player_mode);
		Harness.NoExceptions();
	}

	// The station's beacons (alarm only) turn at 450° a second while the vehicles turn out, and stand still otherwise.
	[Fact]
	public void TheStationBeaconsTurnWhileTheVehiclesTurnOut()
	{
		Day.Start();
		var reflektor = GameObject.Find("Feuerwache_Beleuchtung/Rundumleuchte_01/reflektor").transform;
		Harness.Frames(10);
		Assert.Equal(0f, reflektor.localEulerAngles.y);
		GameGlobals.alarmState = Alarm.ALARM_AUSRUECKEN;
		Harness.Frames(10);
		// 10 frames are 1/3 s; at 450° a second that is 150°.
		Assert.Equal(150f, reflektor.localEulerAngles.y, 0);
		GameGlobals.alarmState = Alarm.ALARM_EINSATZ;
		Harness.Frames(2);
		// Once the alarm state changes, the beacon is back at 0.
		Assert.Equal(0f, reflektor.localEulerAngles.y);
	}

	// The station's floodlights shine from 21 to 8 o'clock, and only within 400 m of the camera.
	[Fact]
	public void TheFloodlightsShineAtNightNearTheCamera()
	{
		Day.Start();
		var spot = GameObject.Find("Feuerwache_Beleuchtung/Scheinwerfer_01").light;
		// The camera is 30 m away, so in daylight only the clock keeps the light off.
		Day.Eye(spot.transform.position + new Vector3(0f, -6f, 30f));
		Harness.Frames(2);
		Assert.False(spot.enabled);
		Day.SetClock(21, 0);
		Harness.Frames(2);
		Assert.True(spot.enabled);
		// 410 m is beyond the 400 m range.
		Day.Eye(spot.transform.position + new Vector3(410f, -6f, 0f));
		Harness.Frames(2);
		Assert.False(spot.enabled);
	}

	// Driving soils the vehicle's dirt map; the end of the day keeps the maps for the next one, unless the vehicle is below the driver's rank.
	[Fact]
	public void DrivingDirtiesTheVehicleAndTheDirtStaysForTheNextDay()
	{
		var car = Fleet.Start(0);
		var dirt = Day.Get<CarDirtManager>("Main");
		dirt.getPlayerCarDirtMapStatus();
		Assert.Equal(0f, dirt.carDirtStatus[0]);
		float soiled = Fleet.Soil(car, dirt);
		Assert.True(soiled > 0.01f);
		Day.SetClock(7, 59);	// the end of the shift at the punch clock
		Harness.Frames(25);
		Day.Put(new Vector3(184f, 1f, 128f));
		Harness.Command("key G");
		Harness.Command("key F");
		// The day's end at the punch clock loads level 1.
		Assert.Equal(1, Application.loadedLevel);
		Day.Start();
		dirt = Day.Get<CarDirtManager>("Main");
		// Checked to two decimals, since the bytes step by 1/255 ≈ 0.004.
		Assert.Equal(soiled, dirt.carDirtStatus[0], 2);	// (kept as bytes)
		Day.Start(1);	// a day as TLF driver: the crews clean the vehicles below his rank
		dirt = Day.Get<CarDirtManager>("Main");
		Assert.Equal(0f, dirt.carDirtStatus[0]);
		dirt.GrabBlendmaps();	// (clean maps for the tests after this one)
		Harness.NoExceptions();
	}

	// The high-pressure cleaner (taken at the wash bay) washes the dirt map where its jet hits: swept from 3 m over every side of a car
	// made all dirty, it leaves only the map's seams its code skips (column 0, row 171, column 256 below it: under 0.5 %).
	[Fact]
	public void TheCleanerWashesTheDirtOff()
	{
		var car = Fleet.Start(0);
		var dirt = Day.Get<CarDirtManager>("Main");
		dirt.makeAllCarsDirty();
		Day.Put(GameObject.Find("Geraetschaften/hochdruckreiniger_01").transform.position);
		Harness.Command("key F");
		Assert.Equal(Held.HOCHDRUCKREINIGER, GameGlobals.playerHoldsObject);
		var look = GameObject.Find("MainCamera").transform;	// the player's view, the jet's nozzle before it, held here (not at his eye)
		// Without this, the camera script would put the view back every frame.
		Day.Player.transform.Find("FirstPersonCamPos").GetComponent<FirstPersonCamera>().enabled = false;
		var jet = Day.Get<FireWaterSystem>("FireSystem").hochdruckreinigerDuese.transform;
		var box = car.transform.Find("dirt_map_collision_mesh").collider.bounds;
		Input.SetKey(KeyCode.Mouse0, true);
		Harness.Frames(10);	// the pump runs up
		for (int k = 0; k < 6; k++)	// each side in rows and columns closer than the 32 pixels the jet cleans (the mesh's u runs along x, else y)
		{
			// k/2 picks the face's axis; u and v are the two other axes, spread over the face.
			int axis = k / 2, u = axis == 0 ? 1 : 0, v = axis == 2 ? 1 : 2;
			// Even k is the positive face, odd k the negative one.
			var n = Vector3.zero; n[axis] = k % 2 == 0 ? 1f : -1f;
			look.rotation = Quaternion.LookRotation(-n);
			for (int i = 0; i < 9; i++)
				for (int j = 0; j < 6; j++)
				{
					var at = box.center + Vector3.Scale(box.extents, n);
					// i = 0..8 gives (i + 0.5)/4.5 - 1 from -0.89 to 0.89: 9 rows across the face.
					at[u] += box.extents[u] * ((i + 0.5f) / 4.5f - 1f);
					// j = 0..5 gives (j + 0.5)/3 - 1 from -0.83 to 0.83: 6 columns.
					at[v] += box.extents[v] * ((j + 0.5f) / 3f - 1f);
					// The camera moves by the nozzle's offset from the target, so the nozzle, not
					// the camera, ends 3 m out from the face.
					look.position += at + 3f * n - jet.position;
					Harness.Frames(1);
				}
		}
		Input.SetKey(KeyCode.Mouse0, false);
		dirt.getPlayerCarDirtMapStatus();
		Assert.InRange(dirt.carDirtStatus[0], 0f, 0.005f);
		// The headlights' dirt is washed off too.
		Assert.Equal(0f, car.GetComponent<FahrzeugBeleuchtung>().frontLightLeftDirtStatus);
		Harness.NoExceptions();
	}

	// ---- the AI's vehicles ----

	// A fire-alarm system alarm of the ELF driver sends F02-F05: as their crews are aboard they turn out with blue lights and
	// follow their paths towards the place; the alarm's end puts them back into the station.
	[Fact]
	public void AlarmedVehiclesDriveTowardsThePlaceAndComeBackWhenItEnds()
	{
		Fleet.Alarm(AlarmControl.EINSATZTYP.BMA);
		var crews = Day.Get<FeuerwehrmaennerController>("CharactersFeuerwehr");
		// The ready flags are set directly instead of waiting for the crews to walk to the
		// vehicles.
		crews.vehicleReadyF02 = crews.vehicleReadyF03 = crews.vehicleReadyF04 = crews.vehicleReadyF05 = true;	// (the crews board)
		// Indices 1-4 are F02-F05.
		var sent = new[] { 1, 2, 3, 4 }.Select(i => GameGlobals.player_fahrzeug_list[i]).ToArray();
		var home = GameGlobals.player_fahrzeug_list.Select(c => c.transform.position).ToArray();
		Harness.Frames(30);
		Assert.True(sent.All(c => c.GetComponent<AIDriverFeuerwehr>().IsDriving()));
		var left = sent.Select(Fleet.Remaining).ToArray();
		Harness.Frames(240);
		for (int i = 0; i < sent.Length; i++)
		{
			Assert.True(Fleet.Remaining(sent[i]) < left[i] - 20f, sent[i].name);	// (they leave one after the other by the forecourt)
			Assert.True(sent[i].GetComponent<FahrzeugBeleuchtung>().blaulichtActive, sent[i].name);	// within 3-7 s
		}
		for (int i = 5; i < 11; i++) Assert.Equal(home[i], GameGlobals.player_fahrzeug_list[i].transform.position);	// not alarmed: they stay

		Day.Put(GameGlobals.einsatzPositionInSzene + Vector3.up);	// the player at the place: the fire-alarm system is checked
		GameGlobals.missionBMAActive = false;
		Harness.Frames(3);
		Assert.Equal(Alarm.KEIN_ALARM, GameGlobals.alarmState);
		for (int i = 1; i < 5; i++)
		{
			var c = GameGlobals.player_fahrzeug_list[i];
			// Checked to whole metres.
			Assert.Equal(0f, Vector3.Distance(home[i], c.transform.position), 0);
			Assert.False(c.GetComponent<AIDriverFeuerwehr>().IsDriving());
			Assert.False(c.GetComponent<FahrzeugBeleuchtung>().blaulichtActive);
		}
		var tlf = GameGlobals.player_fahrzeug_list[3].GetComponent<VehicleAIControllerTlfEinfach>();
		Day.Put(tlf.transform.Find("position_klappe_links_absperrhut").position);	// back home, a shutter opened on foot stays open
		Harness.Command("key E");
		Harness.Frames(120);
		Assert.True(tlf.klappeLinksOffen);
		Harness.NoExceptions();
	}

	// At a fire the monitor trucks swing out their monitor at the scene and spray at the nearest fire, until it is out.
	[Theory]
	[InlineData(4, "body_main/monitor_horizontal_axis/monitor_vertical_axis/frontwerfer/aiParticles")]
	[InlineData(5, "body_main/dachwerfer_horizontal_axis/dachwerfer/aiParticles")]
	[InlineData(9, "body_main/monitorAchse1/monitorAchse2/frontwerfer/aiParticles")]
	[InlineData(10, "body_main/monitorAchse1/monitorAchse2/frontwerfer/aiParticles")]
	public void AtTheSceneTheMonitorTrucksSprayAtTheFire(int v, string water)
	{
		var car = Fleet.Send(v, FireObject.FIRETYP.TRAINING_PALETTENBRAND);
		var driver = car.GetComponent<AIDriverFeuerwehr>();
		var spray = car.transform.Find(water).GetComponent<ParticleSystem>();
		// Arriving takes up to 1200 frames.
		for (int i = 0; i < 1200 && !driver.TargetReached(); i++) Harness.Frames(1);
		Assert.True(driver.TargetReached());
		Harness.Frames(220);	// within 3-7 s: siren off, hazard lights on; the monitor out
		var lights = car.GetComponent<FahrzeugBeleuchtung>();
		Assert.True(!lights.martinshornActive && lights.warnblinklichtActive);
		Assert.True(spray.enableEmission);
		Day.Get<FireWaterSystem>("FireSystem").FireSystemDeleteFire();
		for (int i = 0; i < 150 && spray.enableEmission; i++) Harness.Frames(1);	// they look for a fire every 3 s
		Assert.False(spray.enableEmission);
		Harness.NoExceptions();
	}

	// AISensor and AIDriverSimple: a fire truck standing in the way (the vehicles pass through each other) stops it; gone, it drives on.
	[Fact]
	public void TheAIDriverStopsForAFireTruckInItsWay()
	{
		var car = Fleet.Send(3, FireObject.FIRETYP.TRAINING_PALETTENBRAND);
		var other = GameGlobals.player_fahrzeug_list[5].transform;
		var home = other.position;
		// 20 m ahead and 20 m to the right, standing across the truck's way.
		other.position = car.transform.position + 20f * car.transform.forward + 20f * car.transform.right;	// on its way: out of the garage, right to the west gate
		other.rotation = Quaternion.LookRotation(car.transform.right);
		Harness.Frames(250);
		float gap = Vector3.Distance(car.transform.position, other.position);
		// It stops 7-15 m short of the other truck.
		Assert.InRange(gap, 7f, 15f);
		Assert.True(car.rigidbody.velocity.magnitude < 0.1f);
		// Once the other truck is back home, the stopped one must be above 3 m/s within 60 frames.
		other.position = home;
		Harness.Frames(60);
		Assert.True(car.rigidbody.velocity.magnitude > 3f);
		Assert.True(car.GetComponent<AIDriverFeuerwehr>().IsDriving());
		Harness.NoExceptions();
	}

	// AIObstacle and AIDriverSimple: the player's parked vehicle (his layer) on the way from the garage exit to the forecourt's gate:
	// the truck steers round it and drives on.
	[Fact]
	public void TheAIDriverSteersRoundThePlayersParkedVehicle()
	{
		var car = Fleet.Send(3, FireObject.FIRETYP.TRAINING_PALETTENBRAND);
		var elf = GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].transform;
		var t = car.transform;
		// The truck is out of the hall once its z is 66 or less.
		for (int i = 0; i < 300 && t.position.z > 66f; i++) Harness.Frames(1);	// out of the hall at its exit
		var gate = GameGlobals.alarmEinsatzort.anfahrtspunkte[3].position;	// its first approach point: the gate
		var line = new Ray(t.position, new Vector3(gate.x - t.position.x, 0f, gate.z - t.position.z));
		// 25 m along the line to the gate and 0.5 m to its right, so the parked vehicle blocks the
		// line.
		elf.position = line.GetPoint(25f) + 0.5f * Vector3.Cross(Vector3.up, line.direction);
		elf.rotation = Quaternion.LookRotation(line.direction);
		float aside = 0f;
		// This is how far the truck is past the parked vehicle, measured along the line.
		Func<float> along = () => Vector3.Dot(t.position - elf.position, line.direction);
		for (int i = 0; i < 300 && along() < 10f; i++)
		{
			Harness.Frames(1);
			// While level with the vehicle, this records the truck's largest distance from the
			// line.
			if (Mathf.Abs(along()) < 4f) aside = Mathf.Max(aside, Vector3.Cross(line.direction, t.position - line.origin).magnitude);	// beside it
		}
		// 3-8 m aside: it went round, not through.
		Assert.InRange(aside, 3f, 8f);
		Assert.True(along() >= 10f);	// past it
		Assert.True(car.rigidbody.velocity.magnitude > 5f);
		Harness.NoExceptions();
	}

	// AIDriverSimple's fuzzy rules (to the hotel): full throttle on the straight, the brakes when fast, then the stop at the path's end.
	[Fact]
	public void TheAIDriverBrakesForTheTurnAndStopsAtItsTarget()
	{
		var car = Fleet.Send(3, FireObject.FIRETYP.BAR_STUHL);
		GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].transform.position = new Vector3(400f, 0.05f, 84f);	// the player's vehicle off its way: the trucks steer round it
		var driver = car.GetComponent<AIDriverFeuerwehr>();
		var control = car.GetComponent<CarControl>();
		float slowGas = 0f, fastGas = 0f, brake = 0f;
		for (int i = 0; i < 1800 && !driver.TargetReached(); i++)
		{
			Harness.Frames(1);
			float speed = car.rigidbody.velocity.magnitude;
			if (speed > 1f && speed < 3f) slowGas = Mathf.Max(slowGas, control.motorInput);
			// 16 m/s is about 58 km/h; gas is sampled only while not braking.
			if (speed > 16f && control.brakeInput < 0.01f) fastGas = Mathf.Max(fastGas, control.motorInput);
			if (speed > 12f) brake = Mathf.Max(brake, control.brakeInput);
		}
		Assert.True(driver.TargetReached());
		Assert.InRange(slowGas, 0.75f, 0.85f);	// slow: high acceleration
		Assert.InRange(fastGas, 0.3f, 0.5f);	// fast (60 km/h): low acceleration
		Assert.InRange(brake, 0.5f, 0.8f);	// fast in a sharp curve: the brakes
		Assert.True(car.rigidbody.velocity.magnitude < 0.5f);
		// It stops between 1 m past and 3 m short of the path's end.
		Assert.InRange(Fleet.Remaining(car), -1f, 3f);
		Harness.NoExceptions();
	}
}

// Level 2 for the vehicle tests.
static class Fleet
{
	// A day of the top rank, who picks his vehicle at the briefing (keys 1-9 for F01, F04-F11), then hears it to its end.
	static readonly string[] Pick = { "Alpha1", "", "", "Alpha2", "Alpha3", "Alpha4", "Alpha5", "Alpha6", "Alpha7", "Alpha8", "Alpha9" };
	public static VehicleController Start(int vehicle)
	{
		Harness.Reset();
		GameGlobals.neues_spiel = false;
		GameGlobals.skip_tutorial = true;
		// Rank 7 is the top rank, the one who picks his vehicle.
		GameGlobals.rang = 7;
		Engine.LoadLevelNow(2);
		Harness.Frames(3);
		Day.Get<AlarmControl>("Main").alarmCreateTimer = 320f;	// no alarm within a test
		Harness.Command("key F");
		Harness.Frames(32);
		// The key is pressed after the first F opens the pick; each step waits 32 frames.
		Harness.Command("key " + Pick[vehicle]);
		Harness.Frames(32);
		// Three more F hear the briefing to its end, so the day is running.
		for (int i = 0; i < 3; i++) { Harness.Command("key F"); Harness.Frames(32); }
		Assert.Equal(GameGlobals.MAIN_GAME_STATE.TAGESABLAUF, GameGlobals.main_game_state);
		Assert.Equal(vehicle, GameGlobals.player_vehicle);
		return GameGlobals.player_fahrzeug_list[vehicle].GetComponent<VehicleController>();
	}
	public static void Enter(VehicleController car) { Day.Put(car.enterPosition1.transform.position); Harness.Command("key E"); }
	// Brakes until it stands.
	public static void Stop(VehicleController car)
	{
		Input.SetKey(KeyCode.S, true);
		// It brakes only while moving forward faster than 0.3 m/s, for at most 200 frames, so S
		// never drives it backwards.
		for (int i = 0; i < 200 && Vector3.Dot(car.rigidbody.velocity, car.transform.forward) > 0.3f; i++) Harness.Frames(1);
		Input.SetKey(KeyCode.S, false);
		Harness.Frames(2);
	}

	// Drives it for 5 s, gets out: its dirt then.
	public static float Soil(VehicleController car, CarDirtManager dirt)
	{
		Enter(car);
		// 150 frames of W are 5 s.
		Harness.Command("key W 150");
		Stop(car);
		Harness.Command("key E");
		Harness.Frames(30);	// (the exit place is held for a second)
		dirt.getPlayerCarDirtMapStatus();
		return dirt.carDirtStatus[GameGlobals.player_vehicle];
	}

	// An alarm of the ELF driver (its timer run out) of the given kind, tried with further seeds until it comes.
	public static AlarmControl Alarm(AlarmControl.EINSATZTYP kind)
	{
		// Each seed gets a fresh day; seeds 1-29 are tried before giving up.
		for (int seed = 1; seed < 30; seed++)
		{
			Day.Start();
			var alarm = Day.Get<AlarmControl>("Main");
			// The seed is set after the day has started and before the timer runs out, so the
			// alarm's kind follows from the seed.
			UnityEngine.Random.seed = seed;
			alarm.alarmCreateTimer = 0.01f;
			Harness.Frames(2);
			if (alarm.einsatztyp == kind) return alarm;
		}
		throw new InvalidOperationException("no alarm " + kind);
	}

	// One AI vehicle sent alone to a fire at the place nearest to it, the monitor trucks told to use their monitors, its crew aboard.
	public static GameObject Send(int vehicle, FireObject.FIRETYP fire)
	{
		Day.Start();
		Day.Get<FireWaterSystem>("FireSystem").createFire(fire);
		// The place whose position is nearest to the fire's place in the scene.
		GameGlobals.alarmEinsatzort = GameGlobals.einsatzorte.OrderBy(o => Vector3.Distance(o.position, GameGlobals.einsatzPositionInSzene)).First();
		GameGlobals.werferfahrzeugeUseWerfer = true;
		var crews = Day.Get<FeuerwehrmaennerController>("CharactersFeuerwehr");
		// Vehicle indices start at 0 while the F numbers start at 1: vehicle 3 sets
		// "vehicleReadyF04".
		typeof(FeuerwehrmaennerController).GetField("vehicleReadyF" + (vehicle + 1).ToString("00")).SetValue(crews, true);
		return GameGlobals.player_fahrzeug_list[vehicle];
	}
	// The way left along its AI path.
	public static float Remaining(GameObject car)
	{
		var path = car.GetComponent<AIDriverFeuerwehr>().path;
		// The total length minus the distance already covered along the path.
		return path.GetTotalLength() - path.MapPointToPathDistance(car.transform.position);
	}
}
