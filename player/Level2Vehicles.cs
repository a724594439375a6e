// Level 2, the vehicles: the eleven fire-brigade vehicles under "Fahrzeuge_Spieler" (player and AI controllers, lights, sensors,
// the parts their scripts look up), the garage exits of the AI drivers, the station's beacons and floodlights and a parked car.
using System;
using UnityEngine;
using Typ = FahrzeugBeleuchtung.Fahrzeugtyp;

static partial class Levels
{
	/// <summary>
	/// Every vehicle path and each loose part below uses this prefix; the trailing slash lets a
	/// name be appended directly.
	/// </summary>
	const string FZ = "Fahrzeuge_Spieler/";
	// Part lists: a path below the vehicle, with a mark for what it holds:
	// ! renderer, * light, ~ Animation "open"/"close", % particle system, # dirt collider (layer 10, for the cleaner).
	const string Cockpit = "body_main/cockpit! body_main/cockpit/lenkrad! body_main/cockpit/tacho/nadel body_main/cockpit/tankanzeige/nadel body_main/cockpit/drehzahlmesser/nadel ";
	/// <summary>
	/// Like every list constant that is joined to another, it ends with a space so the next list
	/// starts as a new item; unmarked entries only get an object made for them.
	/// </summary>
	const string Wheels4 = "wheel_front_left/tire_front_left wheel_front_right/tire_front_right wheel_back_left/tire_back_left wheel_back_right/tire_back_right ";
	/// <summary>
	/// The short wheel names are matched explicitly by the wheel loop in Vehicle: "wheel_rl" is
	/// neither front nor middle, so it sits at the back, and it ends in "l", so it goes on the
	/// left.
	/// </summary>
	const string WheelsR = "wheel_fl/reifen_fl wheel_fr/reifen_fr wheel_rl/reifen_rl wheel_rr/reifen_rr ";
	/// <summary>
	/// The three shutter entries marked ~ each get open and close clips of 1.5 s through Parts.
	/// </summary>
	const string Klappen = "position_klappe_links_absperrhut position_klappe_links_besen_bindemittel position_klappe_rechts position_klappe_hinten " +
		"body_main/anim_klappe_links~ body_main/anim_klappe_rechts~ body_main/anim_klappe_hinten~ body_main/Feuerwehrmann_Beifahrer body_main/cockpit/cockpit_shadow_cast! body_main/cockpit/wassertankanzeige/nadel ";
	/// <summary>
	/// The Panthers have eight wheels, so this list replaces Wheels4; front1/front2 and back1/back2
	/// are told apart by the wheel loop.
	/// </summary>
	const string Panther = "body_main/cockpit/shadow_cast! wheel_front1_left/tire_front1_left wheel_front1_right/tire_front1_right wheel_front2_left/tire_front2_left wheel_front2_right/tire_front2_right " +
		"wheel_back1_left/tire_back1_left wheel_back1_right/tire_back1_right wheel_back2_left/tire_back2_left wheel_back2_right/tire_back2_right position_klappe_links position_klappe_rechts " +
		"body_main/klappe_links_setup~ body_main/klappe_rechts_setup~ body_main/details body_main/radaufhaengung_vorne body_main/radaufhaengung_hinten body_main/bodenduesen " +
		"body_main/kasten_links body_main/kasten_rechts body_main/monitorAchse1/monitorAchse2/frontwerfer/duese body_main/monitorAchse1/monitorAchse2/frontwerfer/aiParticles% body_main/dirt_map_collision_mesh# ";
	/// <summary>
	/// This is used twice: with "!" appended as a rendered part, and as the root that Under
	/// prefixes to the swap body's own parts.
	/// </summary>
	const string Container = "body_main/hubarm_animation/master_null/hubarm:hubarm_part1/hubarm:hubarm_part2/hubarm:hubarm_part3/hubarm:hubarm_part4/container_null/container";
	const string Leiter = "body_main/aufbau_main/leiter_part1";

	// Where the interaction and helper points sit on a vehicle (local, metres; the vehicle looks along +z).
	const string PartPlaces = "enter_position1 -1.6 1 1.8, enter_position2 1.6 1 1.8, exit_position 0 1 1.8, position_motorhaube 0 1 3.2, soundPosMotor 0 1 2.8, " +
		"soundPosPumpe 0 1 -2, soundPosMartinshorn 0 2.6 2, frontscheinwerfer_links -0.8 0.8 3.6, frontscheinwerfer_rechts 0.8 0.8 3.6, " +
		"blaulicht_links -0.7 2.8 2.5, blaulicht_rechts 0.7 2.8 2.5, rueckfahrscheinwerfer_links -0.8 0.8 -3.6, rueckfahrscheinwerfer_rechts 0.8 0.8 -3.6, " +
		"position_kofferraum 0 1 -3.4, position_hecktuere 0 1 -3.4, position_seitentuere 1.6 1 0.5, position_roboter 0 0.1 -5, " +
		"position_klappe_links_absperrhut -1.7 1 -0.5, position_klappe_links_besen_bindemittel -1.7 1 -1.5, position_klappe_links_schlauch -1.7 1 -2, " +
		"position_klappe_links -1.7 1 -1, position_klappe_rechts 1.7 1 -1, position_klappe_hinten 0 1 -4.2, " +
		"sensor_front 0 0.8 4.3, sensor_front/left -0.8 0 0, sensor_front/right 0.8 0 0, sensor_front_left -1 0.8 4.3, sensor_front_right 1 0.8 4.3, " +
		"sensor_left -1.4 0.8 0, sensor_right 1.4 0.8 0, character_position_01 -3 0 0, character_position_02 3 0 0, character_position_03 0 0 -6.5, " +
		"body_main/aufbau_main 0 2.6 -1.5, body_main/aufbau_main/position_zugang_leiter 0 -1.6 -3.5";

	/// <summary>
	/// The index given to each vehicle sets its x position and is cast to AIDriverSimple.CarID and
	/// CarInput.FAHRZEUG, so the order here must match those enums.
	/// </summary>
	static void Vehicles()
	{
		// At 4.2 m the ELF is under the 5 m threshold, so it gets 2500 kg and 22 m/s; index 0 puts
		// it at x 162.
		Vehicle(0, "Florian1_Einsatzleitung", typeof(VehicleControllerELF), typeof(VehicleAIControllerELF), Typ.ELF, 4.2f,
			Cockpit + Wheels4 + "body_main/cockpit/cockpit_shadow_cast! body_main/cockpit/motorhaube! body_main/cockpit/temperaturanzeige/nadel position_kofferraum dirt_map_collision_mesh# camera_action_pos");
		// With no player type, the ambulances get only the AI controller: no CarInput, player
		// controller or VehicleExit.
		Vehicle(1, "Florian2_Notarztwagen", null, typeof(VehicleAIControllerNaw), Typ.NAW, 4.5f, Wheels4);
		Vehicle(2, "Florian3_Rettungswagen", null, typeof(VehicleAIControllerRTW), Typ.RTW, 5f, Wheels4);
		Vehicle(3, "Florian4_TLF_Einfach", typeof(VehicleControllerTlfEinfach), typeof(VehicleAIControllerTlfEinfach), Typ.TLF_NORMAL, 7f,
			Cockpit + Wheels4 + Klappen + "body_main/kleinteile1 body_main/kleinteile2 body_main/radaufhaengung dirt_map_collision_mesh# camera_action_pos");
		Vehicle(4, "Florian5_TLF_Frontwerfer", typeof(VehicleControllerTlfFrontwerfer), typeof(VehicleAIControllerTlfFrontwerfer), Typ.TLF_FRONTWERFER, 7f,
			Cockpit + Wheels4 + Klappen + "body_main/kleinteile1 body_main/kleinteile2 body_main/radaufhaengung dirt_map_collision_mesh# body_main/camera_action_pos " +
			"body_main/monitor_horizontal_axis/monitor_vertical_axis/frontwerfer/duese body_main/monitor_horizontal_axis/monitor_vertical_axis/frontwerfer/aiParticles% " +
			"body_main/monitor_horizontal_axis/monitor_vertical_axis/frontwerfer/target");
		Vehicle(5, "Florian6_TLF_Dachwerfer", typeof(VehicleControllerTlfDachwerfer), typeof(VehicleAIControllerTlfDachwerfer), Typ.TLF_DACHWERFER, 7f,
			Cockpit + Wheels4 + Klappen + "body_main/kleinteile body_main/radaufhaengung dirt_map_collision_mesh# body_main/dachwerfer_horizontal_axis/dachwerfer/duese " +
			"body_main/dachwerfer_horizontal_axis/dachwerfer/aiParticles% body_main/dachwerfer_horizontal_axis/dachwerfer/camera_action_pos");
		Scene.Add<SkinnedMeshRenderer>(FZ + "Florian7_EMF/body_main/Fahrer/fman_mask_12_4_12_helm/jrig00");
		Vehicle(6, "Florian7_EMF", typeof(VehicleControllerEMF), typeof(VehicleAIControllerEmf), Typ.EINSATZMESSFAHRZEUG, 5f,
			Cockpit + WheelsR + "body_main/cockpit/cockpit_shadow_cast! body_main/cockpit/motorhaube! body_main/cockpit/temperaturanzeige/nadel position_hecktuere position_seitentuere " +
			"position_roboter body_main/computerPosition body_main/hecktuere_links body_main/hecktuere_rechts body_main/tuere_seite body_main/roboter " +
			"body_main/dirt_map_collision_mesh# camera_action_pos");
		// This runs after Vehicle has turned the whole vehicle by 180°; the rotation here is local
		// to it, and Places never touches rotations.
		Scene.Obj(FZ + "Florian7_EMF/position_roboter").transform.localRotation = Quaternion.Euler(0f, 180f, 0f);	// the robot is set down facing out
		// Under turns "rollklappen_animation~" into "<Container>/rollklappen_animation~", so the
		// mark stays at the end, where Parts looks for it.
		Vehicle(7, "Florian8_Wechsellader", typeof(VehicleControllerWechsellader), typeof(VehicleAIControllerWechsellader), Typ.WECHSELLADER, 8f,
			Cockpit + WheelsR + "body_main/cockpit/cockpit_shadow_cast! wheel_ml wheel_mr body_main/Feuerwehrmann_Beifahrer body_main/details body_main/radaufhaengungen " +
			"dirt_map_collision_main# camera_action_pos " + Container + "! " + Under(Container, "position_klappe_links position_klappe_rechts position_klappe_hinten position_absperrhut " +
			"position_besen_bindemittel position_bleibehaelter position_pumpe rollklappen_animation~ heckklappe container_innen/pumpe_schlauch"));
		// The swap-body arm gets its own pair of 6 s clips instead of the open/close pair Parts
		// gives to ~ parts.
		Anim(FZ + "Florian8_Wechsellader/body_main/hubarm_animation", "runter", "rauf", 6f);
		// The part name is the whole container path, which Transform.Find walks level by level;
		// the position is local to the container's own parent, container_null.
		Places(FZ + "Florian8_Wechsellader", Container + " 0 1.7 -1.2");
		// These positions are local to the container, so the swap body's hatches move with it when
		// the arm lifts it.
		Places(FZ + "Florian8_Wechsellader/" + Container, "position_klappe_links -1.7 -0.7 0, position_klappe_rechts 1.7 -0.7 0, position_klappe_hinten 0 -0.7 -3.4, " +
			"position_absperrhut -1.7 -0.7 1, position_besen_bindemittel -1.7 -0.7 -1, position_bleibehaelter 1.7 -0.7 1, position_pumpe 1.7 -0.7 -1");
		// At 9 m the ladder gets 14000 kg and 16.7 m/s; its middle wheels are placed at -0.3 of
		// the half length by the wheel loop.
		Vehicle(8, "Florian9_Drehleiter", typeof(VehicleControllerDrehleiter), typeof(VehicleAIControllerDrehleiter), Typ.DREHLEITER, 9f,
			Cockpit + Wheels4 + "body_main/cockpit/cockpit_shadow_cast! body_main/standbeine_links_part1! body_main/standbeine_links_part1/standbeine_links_part2 " +
			"body_main/standbeine_rechts_part1! body_main/standbeine_rechts_part1/standbeine_rechts_part2 body_main/aufbau_main/luefterblatt body_main/aufbau_main/zylinder_part1 " +
			"body_main/aufbau_main/position_zugang_leiter body_main/kleinteile body_main/radaufhaengungen body_main/Feuerwehrmann_Beifahrer position_klappe_rechts " +
			"position_klappe_links_absperrhut position_klappe_links_schlauch body_main/anim_klappe_links~ body_main/anim_klappe_rechts~ dirt_map_collision_mesh# " +
			"wheel_middle_left/tire_middle_left wheel_middle_right/tire_middle_right " + Leiter + "! " + Under(Leiter, "zylinder_part2 drehleiter_endpos_unten " +
			"leiter_part2/leiter_part3/drehleiter_colliderpos leiter_part2/leiter_part3/drehleiter_endpos_oben leiter_part2/leiter_part3/kabine/korb_exit_pos leiter_part2/leiter_part3/camera_action_pos"));
		Scene.Add<ExtraWheels>(FZ + "Florian9_Drehleiter").combinedWheels = false;
		// The two mast lights are marked *, so each becomes a disabled spot light.
		Vehicle(9, "Florian10_Panther", typeof(VehicleControllerPanther7), typeof(VehicleAIControllerPanther7), Typ.PANTHER, 9f,
			Cockpit + Panther + "body_main/dachwerfer_horizontal_axis/dachwerfer/duese body_main/dachwerfer_horizontal_axis/dachwerfer/aiParticles% " +
			"body_main/dachwerfer_horizontal_axis/dachwerfer/camera_action_pos body_main/lichtmast/arm1/arm2/arm3/arm4/kopf/light1* body_main/lichtmast/arm1/arm2/arm3/arm4/kopf/light2*");
		// Both Panthers share Typ.PANTHER for their lights but get different controller types.
		Vehicle(10, "Florian11_Panther", typeof(VehicleControllerPanther), typeof(VehicleAIControllerPanther), Typ.PANTHER, 9f,
			Cockpit + Panther + Under("body_main/dachwerfer_arm1/dachwerfer_arm2", "camera_action_pos dachwerfer_klein_part1/dachwerfer_klein_part2/duese " +
			"dachwerfer_gross_part1/dachwerfer_gross_part2/duese dachwerfer_gross_part1/dachwerfer_gross_part2/aiParticles%"));

		// Loose parts the vehicles move around: the swap body's collider, the ladder's colliders, the ABC robot's place (its parts are the robot's).
		// The swap body's collider sits inside its truck: vehicles (layer 13) do not collide with vehicles or with the dirt meshes (layer 10).
		Physics.IgnoreLayerCollision(13, 13);
		Physics.IgnoreLayerCollision(13, 10);
		// The crews (layer 21) walk straight to their doors (no navmesh routing here), past the vehicles' bodies (13, the player's 22) and dirt meshes.
		foreach (int layer in new[] { 10, 13, 22 }) Physics.IgnoreLayerCollision(21, layer);
		// Putting it on layer 13 keeps the body from colliding with the truck that carries it.
		Scene.Add<BoxCollider>(FZ + "WechselladerContainerCollider").size = new Vector3(2.5f, 2.6f, 6f);
		Scene.Obj(FZ + "WechselladerContainerCollider").layer = 13;
		// Its dirt collider is a child on layer 10 with its own box mesh.
		Parts(FZ + "WechselladerContainerCollider", "dirt_map_collision_container#");
		// The ladder's two boxes are sized here; their layer is not set in this code.
		Scene.Add<BoxCollider>(FZ + "DrehleiterColmesh/colmesh_leiter").size = new Vector3(1.2f, 0.6f, 12f);
		Scene.Add<BoxCollider>(FZ + "DrehleiterColmesh/colmesh_leiterende").size = new Vector3(1.5f, 1.2f, 1.5f);
		Scene.Obj(FZ + "ABC_Roboter");

		// The station's beacons (lit while the vehicles turn out), its floodlights and a visitor's car on the car park.
		for (int i = 0; i < 2; i++)
		{
			Scene.Obj("Feuerwache_Beleuchtung/Rundumleuchte_0" + (i + 1) + "/reflektor", typeof(MeshRenderer));
			// The two beacons stand 40 m apart, at x 178 and 218.
			Scene.At("Feuerwache_Beleuchtung/Rundumleuchte_0" + (i + 1), new Vector3(178f + 40f * i, 4f, 76f), typeof(Rundumleuchte)).GetComponent<Rundumleuchte>().alarmOnly = true;
			// The floodlights stand at x 175 and 220, 8 m up, and are made spot lights.
			Scene.At("Feuerwache_Beleuchtung/Scheinwerfer_0" + (i + 1), new Vector3(175f + 45f * i, 8f, 74f), typeof(Light), typeof(Scheinwerfer)).GetComponent<Light>().type = LightType.Spot;
		}
		// The car's light parts are made before Scene.At places the car, the same order that
		// Vehicle keeps.
		Parts("Parkplatz/PKW_01", "spotlight_scheinwerfer_links* spotlight_scheinwerfer_rechts*");
		var car = Scene.At("Parkplatz/PKW_01", new Vector3(230f, 0f, 120f), typeof(MeshRenderer));
		// Slots 1 to 6 of these eight materials are handed to the lighting component below; slots
		// 0 and 7 are not.
		car.GetComponent<Renderer>().materials = Mats(8);
		var lights = car.AddComponent<Fahrzeug_Beleuchtung_Normale_Fahrzeuge>();
		lights.mat_frontscheinwerfer = 1; lights.mat_rueckleuchten = 2; lights.mat_bremslicht = 3; lights.mat_blinker_links = 4; lights.mat_blinker_rechts = 5; lights.mat_rueckfahrscheinwerfer = 6;
	}

	// One vehicle: body, physics, lights, the AI driver with its sensors and garage exit, the controllers and the listed parts.
	static void Vehicle(int index, string name, Type player, Type ai, Typ typ, float length, string parts)
	{
		// Vehicles stand 7 m apart, from x 162 for index 0 to x 232 for index 10, and all are 2.5
		// m wide.
		string path = FZ + name;
		var pos = new Vector3(162f + 7f * index, 0.05f, 84f);
		var go = Scene.Obj(path);	// built at the origin, placed last: a child made later keeps its world position
		go.tag = "Feuerwehr";
		go.layer = 13;
		var body = go.AddComponent<Rigidbody>();
		// The test is strict: the RTW at exactly 5 m counts as heavy, getting 14000 kg and 16.7
		// m/s.
		body.mass = length < 5f ? 2500f : 14000f;
		var control = go.AddComponent<CarControl>();
		control.steerMax = 35f;
		control.maxSpeed = length < 5f ? 22f : 16.7f;	// m/s: 80 and 60 km/h, the AI driver's top speed too
		go.AddComponent<CarSettings>(); go.AddComponent<CarVisuals>();
		// Two anti-roll bar components are added, both left at their defaults here.
		go.AddComponent<CarAntiRollBar>(); go.AddComponent<CarAntiRollBar>();
		var lights = go.AddComponent<FahrzeugBeleuchtung>();
		lights.fahrzeugtyp = typ;
		lights.playerVehicle = true;
		go.AddComponent<Seeker>();
		var driver = go.AddComponent<AIDriverFeuerwehr>();
		// The index is cast straight to the enum, so CarID member n must belong to vehicle n.
		driver.carID = (AIDriverSimple.CarID)index;
		// The driver takes km/h: 22 m/s gives 79.2 and 16.7 m/s gives 60.12.
		driver.maxSpeed = control.maxSpeed * 3.6f;
		// The AI type must be a Component type, or AddComponent fails.
		go.AddComponent(ai);
		if (player != null)
		{
			var input = go.AddComponent<CarInput>();
			input.fahrzeug = (CarInput.FAHRZEUG)index;
			// Both the input and the player controller start disabled, so only the AI parts are
			// active when the level is built.
			input.enabled = false;
			// The cast throws if the player type does not derive from VehicleController.
			var vc = (VehicleController)go.AddComponent(player);
			vc.enabled = false;
			vc.max_Speed = control.maxSpeed;
			// The clip names carry the vehicle index, so each vehicle has its own radio samples, 2
			// s long.
			vc.sampleListFahrzeugFreiAufFunk = Scene.Clip("fahrzeug_frei_auf_funk_" + index, 2f);
			vc.sampleListFahrzeugFreiAufWache = Scene.Clip("fahrzeug_frei_auf_wache_" + index, 2f);
			// These parts must exist before the Find below; if exit_position were missing, Find
			// would return null and .gameObject would throw. Places later moves it to (0, 1, 1.8).
			Parts(path, "exit_position position_motorhaube enter_position1 enter_position2");
			var exit = go.transform.Find("exit_position").gameObject.AddComponent<VehicleExit>();	// from the middle, 2 m out: clear of the body either side
			exit.exitDirection = VehicleExit.ExitDirection.LeftAndRight;
			exit.sweepDist = 2f;
		}
		// The body takes 20 materials; Mats gives its first eight the same names as the 8-slot
		// parts.
		var main = Scene.Obj(path + "/body_main", typeof(MeshRenderer));
		main.GetComponent<Renderer>().materials = Mats(20);
		var col = Scene.Obj(path + "/body_main/colmesh", typeof(BoxCollider));
		col.layer = 13;
		var box = col.GetComponent<BoxCollider>();
		// The box is as long as the vehicle and 3 m high; centred at 1.6 m, it reaches from 0.1 m
		// to 3.1 m.
		box.size = new Vector3(2.5f, 3f, length);
		box.center = new Vector3(0f, 1.6f, 0f);
		// sensor_front/center has no entry in PartPlaces, so it stays at its parent's origin,
		// while left and right sit 0.8 m to either side.
		Parts(path, "frontscheinwerfer_links* frontscheinwerfer_rechts* blaulicht_links* blaulicht_rechts* rueckfahrscheinwerfer_links* rueckfahrscheinwerfer_rechts* " +
			"soundPosMotor soundPosPumpe soundPosMartinshorn body_main/lightconesFront! sensor_front sensor_front/left sensor_front/center sensor_front/right sensor_left sensor_right " +
			"sensor_front_left sensor_front_right character_position_01 character_position_02 character_position_03 " + parts);
		// sensor_front itself gets no AISensor; only its three children do, along with the four
		// outer sensors.
		foreach (var s in new[] { "sensor_front/left", "sensor_front/center", "sensor_front/right", "sensor_left", "sensor_right", "sensor_front_left", "sensor_front_right" })
		{
			var sensor = Scene.Add<AISensor>(path + "/" + s);
			// The three children of sensor_front fall through to Front.
			sensor.type = s == "sensor_left" ? AISensorType.Left : s == "sensor_right" ? AISensorType.Right : s == "sensor_front_left" ? AISensorType.FrontLeft : s == "sensor_front_right" ? AISensorType.FrontRight : AISensorType.Front;
		}
		// it stands on its wheels (wheel_*, the tires below them): left or right, and along the body by front, middle or back
		foreach (Transform w in go.transform)
		{
			string n = w.name;
			if (!n.StartsWith("wheel_")) continue;
			// For a 9 m vehicle, a front wheel lands at 0.7·9·0.5 = 3.15 m, front2 at 1.35 m,
			// middle or back1 at -1.35 m, and back at -3.15 m.
			float along = n.Contains("front2") ? 0.3f : n.Contains("front") || n == "wheel_fl" || n == "wheel_fr" ? 0.7f : n.Contains("middle") || n.Contains("back1") || n.EndsWith("_ml") || n.EndsWith("_mr") ? -0.3f : -0.7f;
			// 1.1 m sideways keeps the wheels inside the 1.25 m half width; 0.55 m up is just over
			// the 0.5 m radius.
			w.localPosition = new Vector3(n.Contains("left") || n.EndsWith("l") ? -1.1f : 1.1f, 0.55f, along * length * 0.5f);
			w.gameObject.layer = 13;
			// On layer 13 the wheels ignore the body, since 13 does not collide with 13.
			w.gameObject.AddComponent<WheelCollider>().radius = 0.5f;
		}
		// Places skips names a vehicle lacks (the ELF has no hatches), so the one shared table
		// serves every vehicle; it must run after Parts has made the parts.
		Places(path, PartPlaces);
		go.transform.position = pos;
		// Turning by 180° makes the local +z front face -z, toward the exit at z 64.
		go.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		// its garage exit lies 20 m straight out on the forecourt, whose gates beside the station lead to the alarm places (Level2Main's approaches)
		Scene.At("Garagenausfahrten/" + driver.carID, new Vector3(pos.x, 0f, 64f));
	}

	// The parts of a list (see the marks above), made at the vehicle's origin with what their mark asks for.
	static void Parts(string root, string list)
	{
		// RemoveEmptyEntries drops the gaps left by trailing spaces; an empty item would make
		// item[Length - 1] throw.
		foreach (var item in list.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
		{
			char mark = item[item.Length - 1];
			// Only one of the five marks is stripped; any other last character stays part of the
			// name.
			string part = "!*~%#".IndexOf(mark) >= 0 ? item.Substring(0, item.Length - 1) : item;
			var go = Scene.Obj(root + "/" + part);
			// Each guard (here and for * and #) checks for an existing component, so a part listed
			// twice does not get a second renderer, light or collider.
			if (mark == '!' && go.GetComponent<Renderer>() == null) go.AddComponent<MeshRenderer>().materials = Mats(8);
			if (mark == '*' && go.GetComponent<Light>() == null) { var l = go.AddComponent<Light>(); l.type = LightType.Spot; l.enabled = false; }
			if (mark == '~') Anim(root + "/" + part, "open", "close", 1.5f);
			if (mark == '%') Scene.Add<ParticleSystem>(root + "/" + part).enableEmission = false;
			// Each dirt part gets a fresh mesh from DirtMesh, not a shared one.
			if (mark == '#' && go.GetComponent<MeshCollider>() == null) { go.layer = 10; go.AddComponent<MeshCollider>().sharedMesh = DirtMesh(); }
		}
	}

	// Local positions of existing parts: "path x y z, ...".
	static void Places(string root, string list)
	{
		var t = Scene.Obj(root).transform;
		// Every entry needs a name and three numbers, separated by single spaces; Trim removes the
		// space after each comma.
		foreach (var item in list.Split(','))
		{
			var v = item.Trim().Split(' ');
			// A missing part is skipped silently.
			var part = t.Find(v[0]);
			if (part != null) part.localPosition = new Vector3(F(v[1]), F(v[2]), F(v[3]));
		}
	}
	/// <summary>
	/// The invariant culture makes "-1.6" parse with a dot whatever the machine's locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }
	/// <summary>
	/// For example, Under("r", "a b~") gives "r/a r/b~"; the list must be single-spaced, or an item
	/// becomes a bare "r/".
	/// </summary>
	static string Under(string root, string list) { return root + "/" + string.Join(" " + root + "/", list.Split(' ')); }

	/// <summary>
	/// The names run from vehicle_mat_0 to vehicle_mat_(n-1), so lists of different lengths share
	/// their first names.
	/// </summary>
	static Material[] Mats(int n)
	{
		var m = new Material[n];
		for (int i = 0; i < n; i++) m[i] = Scene.Mat("vehicle_mat_" + i);
		return m;
	}

	// An Animation with two clips of the given length (legacy animation, as the vehicles' shutters and swap-body arm use).
	static void Anim(string path, string a, string b, float seconds)
	{
		var anim = Scene.Add<Animation>(path);
		// With playAutomatically off, neither clip plays on start.
		anim.playAutomatically = false;
		// Each clip is registered under its own name, so it can be played as "open", "rauf" and so
		// on.
		foreach (var n in new[] { a, b }) anim.AddClip(new AnimationClip(n, seconds), n);
	}

	// The vehicle's skin as a box the cleaner's ray can hit: six faces, each with its own part of the 512x512 dirt map.
	static Mesh DirtMesh()
	{
		var m = new Mesh { name = "dirt_map_box" };
		// Each face has its own 4 vertices, so no corner shares a UV: 6·4 = 24 vertices and 6·2·3
		// = 36 indices.
		var v = new Vector3[24]; var uv = new Vector2[24]; var t = new int[36];
		for (int f = 0; f < 6; f++)
		{
			// Faces 0 and 1 are +x and -x, 2 and 3 are +y and -y, 4 and 5 are +z and -z; even
			// faces get s = +1.
			int axis = f / 2; float s = f % 2 == 0 ? 1f : -1f;
			for (int k = 0; k < 4; k++)
			{
				// The two low bits of k give the corners: k 0 is (-1, -1), k 1 is (1, -1), k 2 is
				// (-1, 1) and k 3 is (1, 1).
				float a = (k & 1) == 0 ? -1f : 1f, b = (k & 2) == 0 ? -1f : 1f;
				var p = axis == 0 ? new Vector3(s, a, b) : axis == 1 ? new Vector3(a, s, b) : new Vector3(a, b, s);
				// The half extents make a fixed box 2.5 m wide, 3 m high and 7 m long, lifted 1.5
				// m so that it stands from y 0 to 3, whatever the vehicle's length.
				v[f * 4 + k] = Vector3.Scale(p, new Vector3(1.25f, 1.5f, 3.5f)) + new Vector3(0f, 1.5f, 0f);
				// The map is split into 2 columns (face sign) by 3 rows (axis): face 3, the -y
				// face, covers u 0.5 to 1 and v 1/3 to 2/3.
				uv[f * 4 + k] = new Vector2((f % 2 + (a + 1f) * 0.5f) * 0.5f, (axis + (b + 1f) * 0.5f) / 3f);
			}
			// This picks the order that makes every face wind clockwise when seen from outside,
			// which Unity treats as the front; the y faces and the negative faces swap it because
			// their (a, b) axes run the other way round.
			int[] q = (axis == 1) == (s > 0) ? new[] { 0, 2, 1, 1, 2, 3 } : new[] { 0, 1, 2, 2, 1, 3 };
			for (int k = 0; k < 6; k++) t[f * 6 + k] = f * 4 + q[k];
		}
		// The vertices are set before the triangles, so every index already points at an existing
		// vertex when triangles are assigned.
		m.vertices = v; m.uv = uv; m.triangles = t;
		return m;
	}
}
