// Level 2, the world around the player: the air traffic ("AI_Flugzeuge", "HelicoptersAnimated") and the apron vehicles,
// the people (the station's crew "CharactersFeuerwehr" and its waypoints, the responders "CharactersEinsatz", the passengers "CharactersCrowd",
// rabbits), the station's gates, doors, fire-pole doors and lifts, the fence check, the terminal, the tower, trees, weather and night sounds.
// Runway ends as the alarm places have them: 06 (-1200,-200) / 24 (1600,300), 14R (-300,500) / 32L (900,-700), 14L (-100,700) / 32R (1100,-500).
using System;
using UnityEngine;
using FT = AIVehiclesMotorSound.FahrzeugTyp;
using Car = AIDriverSimple.CarID;

static partial class Levels
{
	/// <summary>
	/// The runway's end is found by name in this array, so the spellings here must match the
	/// suffixes of the plane names built in Airport, lowercase included.
	/// </summary>
	static readonly string[] rwyNames = { "06", "24", "14r", "32l", "14l", "32r" };	// end i lies opposite end i^1
	static readonly Vector3[] rwyEnds = { new Vector3(-1200, 0, -200), new Vector3(1600, 0, 300), new Vector3(-300, 0, 500), new Vector3(900, 0, -700),
		new Vector3(-100, 0, 700), new Vector3(1100, 0, -500) };
	// The station's 41 standard waypoints (FeuerwacheWaypoints order): name x y z facing; ground floor y 0, upper floor y 3.25.
	const string stationSpots = "Aushang_Draussen 190 0 74 180|Aushang_EG_01 182 0 110 0|Aushang_EG_02 200 0 110 0|Aushang_Leitstand 185 3.25 104 180|" +
		"Regal_Fahrzeughalle 165 0 93 0|Getraenkeautomat_EG_01 186 0 121 270|Getraenkeautomat_Kueche 193 3.25 127 0|Getraenkeautomat_OG1 192 3.25 129 0|" +
		"Getraenkeautomat_OG2 210 3.25 117 90|Hof_Hydrant 150 0 70 270|Hof_Showcase 200 0 62 180|Hof_Stromverteiler_01 145 0 90 270|Hof_Stromverteiler_02 145 0 110 270|" +
		"Hof_Stromverteiler_03 250 0 110 90|Hof_Wassertankstelle 234 0 80 90|Kleiderschrank_Fahrzeughalle_01 170 0 94 0|Kleiderschrank_Fahrzeughalle_02 222 0 94 0|" +
		"Kleiderschrank_Leitstand 191 3.25 104 180|Kleiderschrank_OG_01 200 3.25 132 0|Kleiderschrank_EG 190 0 132 0|Kueche_Herd 188 3.25 126 0|" +
		"Kueche_Kaffeemaschine 189.5 3.25 124.5 0|Kueche_Kollege 192 3.25 122 270|Kueche_Mikrowelle 191.5 3.25 124.5 0|Kueche_Tellerregal 186 3.25 123 270|" +
		"Leitstand_01 187 3.25 108 180|Leitstand_02 190 3.25 108 180|Snackautomat_Kueche 194 3.25 124 90|Hof_Stromverteiler_04 250 0 130 90|Umkleide_Spind_01 208 0 120 0|" +
		"Umkleide_Spind_02 210 0 120 0|Umkleide_Spind_03 212 0 120 0|Vitrine_EG_01 196 0 112 0|WC_EG_01 178 0 124 270|Hof_Strasse_01 170 0 55 90|Hof_Strasse_02 225 0 55 270|" +
		"Werkstatt_Spind_01 215 0 104 0|Werkstatt_Spind_02 217 0 104 0|Werkstatt_Werkbank_01 211 0 100 180|Werkstatt_Werkbank_02 213 0 100 180|Werkstatt_Werkzeug 219 0 100 90";

	static void World()
	{
		Airport();
		ApronTraffic();
		StationCrew();
		People();
		StationWorld();
		AirportWorld();
		// AufzugControl starts its copies with Play() and does not switch them on: these templates stay on, silent until played
		foreach (var n in new[] { "aufzug_tuere", "aufzug_ding", "aufzug_start", "aufzug_stop" })
		{
			var a = Scene.Add<AudioSource>("DynamicSoundEffects/sfx_" + n);
			a.playOnAwake = false;
			a.gameObject.SetActive(true);
		}
	}

	// ---- helpers ----
	static GameObject WAt(string path, float x, float y, float z, float yaw = 0f)
	{
		var go = Scene.At(path, new Vector3(x, y, z));
		go.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
		return go;
	}
	// A child at a local place, turned as its parent (a new child keeps its world place, the origin, when Scene.Obj parents it).
	static GameObject WLocal(string path, float x, float y, float z)
	{
		var go = Scene.Obj(path);
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		return go;
	}
	// A visible part with its own blank material; a new one sits at its parent's origin.
	static GameObject WLook(string path, bool skinned = false)
	{
		var go = Scene.Obj(path);
		// An object that already has a renderer is returned untouched, so a second call keeps its
		// material and its place.
		if (go.GetComponent<Renderer>() != null) return go;
		(skinned ? (Renderer)go.AddComponent<SkinnedMeshRenderer>() : go.AddComponent<MeshRenderer>()).sharedMaterials = new[] { Scene.Mat(go.name) };
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}
	static Animation WAnim(GameObject go, float length, params string[] loops)
	{
		var a = go.AddComponent<Animation>();
		// The states only play when something starts them; WLoop relies instead on the component
		// playing its default clip by itself.
		a.playAutomatically = false;
		foreach (var n in loops) a.AddState(n, length).wrapMode = WrapMode.Loop;
		return a;
	}
	// A looping clip that plays by itself whenever the object is active.
	static void WLoop(GameObject go, string clip, float length)
	{
		var a = go.AddComponent<Animation>();
		a.clip = new AnimationClip(clip, length) { wrapMode = WrapMode.Loop };
		a.AddClip(a.clip, clip);
	}
	static Texture[] WTex(string name, int n) { var t = new Texture[n]; for (int i = 0; i < n; i++) t[i] = Scene.Tex(name + i); return t; }
	// Transforms at the given points (a route); they stay where they are built.
	static Transform[] WRoute(string path, params Vector3[] points)
	{
		var t = new Transform[points.Length];
		// Children are named 01, 02, … in route order, so the order of the points is the order
		// they are driven.
		for (int i = 0; i < points.Length; i++) t[i] = Scene.At(path + "/" + (i + 1).ToString("00"), points[i]).transform;
		return t;
	}
	// A person: capsule with the feet at the origin, path seeker, animations and a skinned body (layer 21, the characters).
	static GameObject WPerson(string path, Vector3 pos, string body, params string[] clips)
	{
		var go = Scene.Obj(path, typeof(CharacterController), typeof(Seeker), typeof(LocalAvoidance));
		var cc = go.GetComponent<CharacterController>();
		// The centre is half the height, so the capsule runs from the feet at y 0 to 1.8 m.
		cc.center = new Vector3(0f, 0.9f, 0f); cc.height = 1.8f; cc.radius = 0.3f;
		go.layer = 21;
		WAnim(go, 1.2f, clips);
		WLook(path + "/" + body, true);
		// The person is moved only after the body is made, so the body moves with it.
		go.transform.position = pos;
		return go;
	}

	// ---- planes on the three runways ----
	static void Airport()
	{
		const string A = "AI_Flugzeuge/";
		Scene.Add<GameControlAirport>("AI_Flugzeuge");
		// the plane models that the traffic control copies into every arrival and departure, then removes
		foreach (var m in new[] { "frachtmaschine_757", "frachtmaschine_antonov", "notlandung", "passagiermaschine_707", "passagiermaschine_747",
			"passagiermaschine_a320", "passagiermaschine_bae", "privatjet_01", "privatjet_02" })
		{
			string b = A + "Flugzeuge/" + m + "/body_main";
			WLook(b);
			WLocal(b + "/fahrwerk_luefer_refpos_vorne", 0f, 0f, 12f);
			WLocal(b + "/fahrwerk_luefer_refpos_hinten_links", -4f, 0f, -2f);
			WLocal(b + "/fahrwerk_luefer_refpos_hinten_rechts", 4f, 0f, -2f);
		}
		var names = new System.Collections.Generic.List<string>();
		foreach (var t in new[] { "707", "747", "757", "a320", "bae146", "antonov", "notlandung_757" })
			foreach (var r in new[] { "06", "14l", "24", "32r" }) names.Add(t + "_" + r);
		foreach (var t in new[] { "privatjet1", "privatjet2" })
			foreach (var r in new[] { "14r", "32l" }) names.Add(t + "_" + r);
		for (int k = 0; k < names.Count; k++)
		{
			string n = names[k], rwy = n.Substring(n.LastIndexOf('_') + 1);
			// IndexOf gives -1 for an unknown suffix, and rwyEnds[-1] would throw; every suffix
			// built above is listed in rwyNames.
			int e = Array.IndexOf(rwyNames, rwy);
			// Stands fill rows of 16, 28 m apart, with rows 70 m apart: k 17 gives x 288, z 510.
			// The 32 names fill two rows, at z 440 and 510.
			Vector3 a = rwyEnds[e], b = rwyEnds[e ^ 1], dir = (b - a).normalized, stand = new Vector3(260f + 28f * (k % 16), 0f, 440f + 70f * (k / 16));
			// The gate lies 50 m short of the stand in z, and the runway exit 70% of the way from
			// the landing end.
			Vector3 gate = stand - new Vector3(0f, 0f, 50f), exit = Vector3.Lerp(a, b, 0.7f);
			// arrival: the landing animation ends on the runway, 60% down; then the plane taxis to its stand (20 m/s: the clock runs 96 times faster)
			string an = A + "AI_Flugzeuge_Anflug/" + n + "_anflug";
			// Only planes on 06/24 (ends 0 and 1) have the rotation_null level in their path.
			var park = Scene.Obj(an + "/MasterNull/" + (e < 2 ? "rotation_null/" : "") + "ref_cube/flugzeug").AddComponent<FlugzeugPlayer>();
			var arr = Scene.At(an, Vector3.Lerp(a, b, 0.6f));	// placed after its children are made, so they go with it
			arr.transform.rotation = Quaternion.LookRotation(dir);
			WAnim(arr, 0f).AddState("landung", 30f);
			// The route is the exit, a point 120 m from the exit toward the stand, the gate, then
			// the stand.
			park.wegpunkte = WRoute(A + "Rollwege/" + n + "_anflug", exit, exit + (stand - exit).normalized * 120f, gate, stand);
			// There is one speed per waypoint, four as in the route above; keep the two lengths
			// equal.
			park.geschwindigkeit = new[] { 0f, 0f, 0f, 3f };
			park.rollGeschwindigkeit = 20f;
			// departure: from the stand to the runway's start, take-off run, climb
			var dep = Scene.At(A + "AI_Flugzeuge_Abflug/" + n + "_abflug", stand).AddComponent<FlugzeugPlayer>();
			// Five points: the gate, 150 m short of the runway start toward the stand, the start
			// itself, 1500 m down the runway, then 3500 m out and 300 m up.
			dep.wegpunkte = WRoute(A + "Rollwege/" + n + "_abflug", gate, a + (stand - a).normalized * 150f, a, a + dir * 1500f, a + dir * 3500f + Vector3.up * 300f);
			dep.geschwindigkeit = new[] { 3f, 0f, 8f, 70f, 85f };
			dep.rollGeschwindigkeit = 20f; dep.beschleunigung = 3f;
		}
		// helicopters on their round trips; the traffic control switches them on
		for (int i = 1; i <= 2; i++)
		{
			string h = "HelicoptersAnimated/Hubschrauber_0" + i;
			// The helicopters start 80 m up at x 500 and x 1100, both at z 350.
			var heli = WAt(h, -100f + 600f * i, 80f, 350f);
			WLoop(heli, "rundflug", 90f);
			WLook(h + "/body_main");
			heli.SetActive(false);
		}
	}

	// ---- apron vehicles driving between the free points of their zone ----
	static void ApronTraffic()
	{
		var apron = WZone("Vorfeld", 360, 330, 420, 330, 480, 330, 540, 330, 600, 330, 660, 330, 360, 400, 420, 400, 480, 400, 540, 400, 600, 400, 660, 400);
		var cargo = WZone("Frachtzentrum", -260, 120, -220, 120, -180, 120, -140, 120, -260, 180, -200, 180, -140, 180);
		var yard = WZone("Feuerwache", 262, 110, 262, 130, 262, 150, 285, 110, 285, 130, 285, 150);
		WZoneCar("Passagierbus", Car.Passagierbus, FT.LKW, apron, 0, 12f);
		WZoneCar("Tankwagen", Car.Tankwagen, FT.LKW, apron, 2, 10f);
		WZoneCar("Cateringfahrzeug", Car.Cateringfahrzeug, FT.TRANSPORTER, apron, 4, 5f);
		WZoneCar("CateringtruckOben", Car.CateringtruckOben, FT.LKW, apron, 7, 8f);
		WZoneCar("CateringtruckUnten", Car.CateringtruckUnten, FT.LKW, apron, 9, 8f);
		WZoneCar("MobileGangway1", Car.MobileGangway1, FT.LKW, apron, 6, 8f);
		WZoneCar("MobileGangway2", Car.MobileGangway2, FT.LKW, apron, 11, 8f);
		WZoneCar("Flugzeugschlepper1", Car.Flugzeugschlepper1, FT.LKW, cargo, 0, 7f);
		WZoneCar("Flugzeugschlepper2", Car.Flugzeugschlepper2, FT.LKW, cargo, 5, 7f);
		WZoneCar("Frachtladebuehne1", Car.Frachtladebuehne1, FT.LKW, cargo, 2, 9f);
		WZoneCar("Frachtladebuehne2", Car.Frachtladebuehne2, FT.LKW, cargo, 6, 9f);
		WZoneCar("Vorfeldaufsicht", Car.Vorfeldaufsicht, FT.PKW, yard, 0, 4.5f);
		WZoneCar("Einweiser", Car.Einweiser, FT.PKW, yard, 4, 4.5f);
		// the developers' path recorder (Q), switched off as in the game; it writes into its own path
		var rec = Scene.Add<AIRecorder>("AI_Fahrzeuge/Vorfeldaufsicht");
		rec.path = Scene.Add<AIPath>("AI_Fahrzeuge/Aufnahme");
		rec.path.points = new Vector3[0];
		rec.enabled = false;
	}

	static AIZone WZone(string name, params float[] xz)
	{
		var pa = Scene.Add<PointArray>("AI_Fahrzeuge/Zonen/" + name);
		// Values come in x,z pairs; an odd trailing value is dropped.
		pa.points = new Vector3[xz.Length / 2];
		for (int i = 0; i < pa.points.Length; i++) pa.points[i] = new Vector3(xz[2 * i], 0f, xz[2 * i + 1]);
		// The zone sits on the same object as its points, and WZoneCar reads the points back
		// through the zone.
		return Scene.Add<AIZone>("AI_Fahrzeuge/Zonen/" + name);
	}

	// An apron vehicle (the AI driver's car parts as the fire vehicles have them), parked on point `at` of its zone.
	static void WZoneCar(string name, Car id, FT sound, AIZone zone, int at, float length)
	{
		string p = "AI_Fahrzeuge/" + name;
		// Every car's `at` must be below its zone's point count (12, 7 and 6 here), and each car
		// starts on a different point.
		var go = Scene.At(p, zone.GetComponent<PointArray>()[at] + Vector3.up * 0.05f, typeof(Rigidbody), typeof(CarControl), typeof(CarSettings), typeof(CarVisuals), typeof(Seeker));
		go.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		go.AddComponent<CarAntiRollBar>(); go.AddComponent<CarAntiRollBar>();
		// Only the cars shorter than 6 m (5 and 4.5 m here) get the light mass.
		go.GetComponent<Rigidbody>().mass = length < 6f ? 2000f : 9000f;
		var control = go.GetComponent<CarControl>();
		control.steerMax = 35f; control.maxSpeed = 14f;
		var driver = go.AddComponent<AIDriverZone>();
		driver.zone = zone; driver.carID = id; driver.maxSpeed = 40f; driver.nextWaypointIndex = at;
		go.AddComponent<AIVehiclesMotorSound>().fahrzeugTyp = sound;
		WLook(p + "/body_main");
		var box = WLocal(p + "/body_main/colmesh", 0f, 0f, 0f).AddComponent<BoxCollider>();
		box.gameObject.layer = 13;
		// The box is as long as the car; its centre at half its 2.6 m height puts its bottom at
		// the body's origin.
		box.size = new Vector3(2.4f, 2.6f, length); box.center = new Vector3(0f, 1.3f, 0f);
		// The motor sits 1 m inside the front end: a 12 m car puts it at z 5.
		WLocal(p + "/body_main/sound_motor", 0f, 1f, length / 2f - 1f);
		// The front sensors lie 0.8 m beyond the nose: 6.8 m for a 12 m car.
		float f = length / 2f + 0.8f;
		WLocal(p + "/sensor_front", 0f, 0.8f, f);
		WLocal(p + "/sensor_front/left", -0.8f, 0f, 0f); WLocal(p + "/sensor_front/center", 0f, 0f, 0f); WLocal(p + "/sensor_front/right", 0.8f, 0f, 0f);
		WLocal(p + "/sensor_front_left", -1f, 0.8f, f); WLocal(p + "/sensor_front_right", 1f, 0.8f, f);
		WLocal(p + "/sensor_left", -1.5f, 0.8f, 0f); WLocal(p + "/sensor_right", 1.5f, 0.8f, 0f);
		foreach (var s in new[] { "sensor_front/left", "sensor_front/center", "sensor_front/right", "sensor_left", "sensor_right", "sensor_front_left", "sensor_front_right" })
			Scene.Add<AISensor>(p + "/" + s).type = s == "sensor_left" ? AISensorType.Left : s == "sensor_right" ? AISensorType.Right :
				s == "sensor_front_left" ? AISensorType.FrontLeft : s == "sensor_front_right" ? AISensorType.FrontRight : AISensorType.Front;
	}

	// ---- the station's crew, their waypoints and the responders ----
	static void StationCrew()
	{
		var spots = stationSpots.Split('|');
		Scene.Add<FeuerwacheWaypoints>("Feuerwache/Waypoints");
		foreach (var s in spots)
		{
			var v = s.Split(' ');
			WAt("Feuerwache/Waypoints/Standard/" + v[0], WF(v[1]), WF(v[2]), WF(v[3]), WF(v[4]));
		}
		// the vehicles' doors (vehicle i stands at x 162+7i, z 84, nose to -z): driver on the world's +x side
		for (int i = 0; i < 11; i++)
		{
			float x = 162f + 7f * i;
			WAt("Feuerwache/Waypoints/Fahrzeuge/F" + (i + 1).ToString("00") + "_Fahrertuere", x + 1.7f, 0f, 82f, 270f);
			// Only vehicles F03 to F09 get a co-driver's door, seven in all, one for each
			// co-driver.
			if (i >= 2 && i <= 8) WAt("Feuerwache/Waypoints/Fahrzeuge/F" + (i + 1).ToString("00") + "_Beifahrertuere", x - 1.7f, 0f, 82f, 90f);
		}

		// 11 drivers, 7 co-drivers, 5 who only walk about; they start at the first 23 spots (on the ground)
		Scene.Obj("CharactersFeuerwehr", typeof(FeuerwehrmaennerController));
		var talk = Scene.Clips("feuerwehrmann_vocal_", 62, 2f);
		var skins = WTex("feuerwehrmann_skin_", 4);
		for (int i = 0; i < 23; i++)
		{
			// i 0–10 gives Fahrer_F01–F11, i 11–17 gives Beifahrer_F03–F09 (matching the co-driver
			// doors), and i 18–22 gives AufWacheLaufen_01–05.
			string n = i < 11 ? "Fahrer_F" + (i + 1).ToString("00") : i < 18 ? "Beifahrer_F" + (i - 8).ToString("00") : "AufWacheLaufen_0" + (i - 17);
			var v = spots[i].Split(' ');
			string path = "CharactersFeuerwehr/" + n;
			// Only x and z are taken from the spot; the person is placed at height 0.
			var go = WPerson(path, new Vector3(WF(v[1]), 0f, WF(v[3])), "fmanMask_compl_final_only_nothing/jrig00", "normal_idle_stand", "normal_work", "normal_walk",
				"normal_run", "arbeitsanzug_idle_stand", "arbeitsanzug_walk1", "arbeitsanzug_run");
			go.AddComponent<HeadLookController>(); go.AddComponent<AIHeadLook>().maxHeightDiff = 1.5f;	// the player's pivot is 1 m above their feet
			go.AddComponent<AICharacterFeuerwache>().type = AICharacterFeuerwacheType.Normal;
			go.AddComponent<CharactersFeuerwehrTalk>().vocalSamples = talk;
			Scene.Add<CharactersRandomize>(path + "/fmanMask_compl_final_only_nothing/jrig00").textures = skins;
		}
		// colleagues sitting in the control room and in the kitchen
		foreach (var s in new[] { "Leitstand_Sitzend 188.5 3.25 107 180 s", "Kueche_Sitzend_01 190 3.25 121 0 k", "Kueche_Sitzend_02 191.5 3.25 121 0 k" })
		{
			var v = s.Split(' ');
			string path = "CharactersFeuerwehrSitzend/" + v[0];
			var go = WAt(path, WF(v[1]), WF(v[2]), WF(v[3]), WF(v[4]));
			WLoop(go, "sitzen_idle", 4f);
			WLook(path + "/body", true);
			var t = go.AddComponent<CharactersFeuerwehrTalk>();
			t.vocalSamples = talk; t.zumWagenLaufen = false; t.sitzend = v[5] == "s"; t.kuecheSitzend = v[5] == "k";
		}

		// the responders the AI vehicles set down at an incident: copied from these inactive models
		var einsatz = Scene.Obj("CharactersEinsatz").AddComponent<EinsatzkraefteController>();
		einsatz.vocals = Scene.Clips("einsatzkraft_vocal_", 8, 2f);
		foreach (AICharacterEinsatzType t in Enum.GetValues(typeof(AICharacterEinsatzType)))
		{
			string path = "CharactersEinsatz/AI_Einsatzkraft_" + t;
			var go = WPerson(path, Vector3.zero, "body", "arbeitsanzug_helm_idle_stand", "arbeitsanzug_helm_walk1", "arbeitsanzug_helm_run", "arbeitsanzug_atemschutz_idle_stand",
				"arbeitsanzug_atemschutz_walk1", "arbeitsanzug_atemschutz_run", "idle", "walk", "arbeitsanzug_idle_stand", "arbeitsanzug_walk1", "arbeitsanzug_run");
			go.AddComponent<HeadLookController>(); go.AddComponent<AIHeadLook>().maxHeightDiff = 1.5f;
			go.AddComponent<AICharacterEinsatz>().type = t;
			var talker = go.AddComponent<CharactersFeuerwehrTalk>();
			talker.vocalSamples = talk; talker.zumWagenLaufen = false;
			// Exactly one of the two flags is set: the Sanitaeter gets the second, every other
			// type the first.
			talker.einsatzCharacter = t != AICharacterEinsatzType.Sanitaeter; talker.einsatzCharacterSani = t == AICharacterEinsatzType.Sanitaeter;
			Scene.Add<CharactersRandomize>(path + "/body").textures = skins;
			go.SetActive(false);
		}
	}

	/// <summary>
	/// The invariant culture reads "3.25" with a dot whatever the machine's locale is.
	/// </summary>
	static float WF(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	// ---- passengers in the terminal and visitors in front of the station, rabbits in the grass ----
	static void People()
	{
		var crowd = Scene.Obj("CharactersCrowd").AddComponent<CrowdController>();
		crowd.vocalsMale = Scene.Clips("crowd_male_", 8, 2f);
		crowd.vocalsFemale = Scene.Clips("crowd_female_", 8, 2f);
		var looks = WTex("passagier_", 4);
		for (int i = 0; i < 16; i++)
		{
			// The type cycles through the enum's values 0, 1 and 2.
			var type = (AICharacterCrowdType)(i % 3);
			// Twelve stand in the terminal, 6 to a row, 15 m apart with rows 12 m apart (i 7 gives
			// 415, 247). The last four stand 6 m apart at z 60, from x 150.
			var pos = i < 12 ? new Vector3(400f + 15f * (i % 6), 0f, 235f + 12f * (i / 6)) : new Vector3(150f + 6f * (i - 12), 0f, 60f);
			var go = WPerson("CharactersCrowd/Passant_" + (i + 1).ToString("00"), pos, "body", "idle1", "idle2", "walk", "run", "run_panik",
				"female_Idle", "female_walk", "female_run", "female_panic_run", "female_panic");
			var c = go.AddComponent<AICharacterCrowd>();
			c.type = type; c.textures = looks;
		}
		float[] rabbits = { 150, 40, 262, 170, 120, 160, -400, 60, 700, 520, 300, -200 };
		// Six rabbits from the x,z pairs, each turned 60° more than the last.
		for (int i = 0; i < rabbits.Length / 2; i++)
		{
			string r = "Kaninchen/Kaninchen_0" + (i + 1);
			WAt(r, rabbits[2 * i], 0f, rabbits[2 * i + 1], 60f * i).AddComponent<Rabbit>();
			WAnim(WLook(r + "/rabbit", true), 1f, "lookOut", "walk", "run");
		}
	}

	// ---- the station: gates, doors, fire-pole doors, lifts, the broom locker, the fence check ----
	static void StationWorld()
	{
		// the 11 hall gates in front of the vehicles and the wash hall's two; the gate's box is a trigger (its size is what counts)
		var tore = Scene.Add<TorMotion>("Feuerwache/Tore");
		tore.tagOpen = 0; tore.tagClosed = 1;
		for (int i = 0; i < 13; i++)
		{
			string t = "Feuerwache/Tore/" + (i < 11 ? "tor_" + (i + 1).ToString("00") : "tor_waschanlage_0" + (i - 10));
			// Hall gates share the vehicles' x (162+7i) at z 79, 5 m in front of them. The wash
			// hall's two stand at x 246, turned 90°.
			var go = i < 11 ? WAt(t, 162f + 7f * i, 0f, 79f) : WAt(t, 246f, 0f, i == 11 ? 88f : 100f, 90f);
			var anim = WAnim(go, 0f);
			anim.AddState("open", 4f); anim.AddState("close", 4f);
			var box = WLook(t + "/torblatt").AddComponent<BoxCollider>();
			// With the centre at half the 4.5 m height, the box stands on the ground.
			box.size = new Vector3(6f, 4.5f, 0.3f); box.center = new Vector3(0f, 2.25f, 0f); box.isTrigger = true;
			// Four points across the gate at x -2.25, -0.75, 0.75 and 2.25, 0.1 m above the box's
			// top.
			for (int k = 0; k < 4; k++) WLocal(t + "/raycastPos" + (k + 1), -2.25f + 1.5f * k, 4.6f, 0f);
		}
		// swing doors between the hall and the rooms, and in the corridors
		float[] doors = { 182, 1, 96, 200, 1, 96, 215, 1, 96, 184, 1, 125, 206, 1, 118, 196, 5, 116, 206, 5, 122 };
		// Values come in x,y,z triples: y 1 is the ground floor, y 5 upstairs.
		for (int i = 0; i < doors.Length / 3; i++)
			WLook("Feuerwache/Tueren/tuer_0" + (i + 1)).AddComponent<TuerMotion>().transform.position = new Vector3(doors[3 * i], doors[3 * i + 1], doors[3 * i + 2]);
		// the fire pole's doors upstairs open when the alarm sounds
		WAt("Feuerwache/Rutschstange", 196.5f, 3.25f, 100f).AddComponent<RutschstangenTueren>();
		WLook("Feuerwache/Rutschstange/tuere_links").transform.localPosition = new Vector3(-0.6f, 0f, 0f);
		WLook("Feuerwache/Rutschstange/tuere_rechts").transform.localPosition = new Vector3(0.6f, 0f, 0f);
		// the lift by the stairs (4 m up) and the joke lift that goes sideways
		Scene.Obj("EasterEggs", typeof(EasterEggs));
		WLift("Feuerwache/Aufzug", new Vector3(199f, 0f, 121f), false);
		WLift("Feuerwache/Aufzug_Gag", new Vector3(216f, 0f, 132f), true);
		// the broom creature in the changing room's locker
		WAt("Feuerwache/Umkleide/BesenWesen", 213.5f, 0f, 122f, 180f).AddComponent<BesenWesen>();
		foreach (var p in new[] { "auge_links -0.1 1.7 0", "auge_rechts 0.1 1.7 0", "tuere 0 1 -0.3" })
		{
			var v = p.Split(' ');
			WLook("Feuerwache/Umkleide/BesenWesen/" + v[0]).transform.localPosition = new Vector3(WF(v[1]), WF(v[2]), WF(v[3]));
		}
		// the fence check: holes appear at some of 40 places round the airport fence (the object stays at the origin)
		var zaun = Scene.Add<Zaunkontrolle>("Zaunkontrolle");
		zaun.vocalListSpieler = Scene.Clips("zaunkontrolle_loch_", 3, 2f);
		zaun.vocalLeitstand = Scene.Clip("zaunkontrolle_leitstand", 3f);
		for (int i = 0; i < 40; i++)
		{
			var hole = new GameObject("lochpos");
			hole.transform.parent = zaun.transform;
			// Ten holes to a side, u 0 to 0.9, so each corner of the 3600 × 3000 rectangle is used
			// once: i 15 lies at (1800, 0, 0).
			float u = (i % 10) / 10f;
			hole.transform.localPosition = i < 10 ? new Vector3(-1800f + 3600f * u, 0f, -1500f) : i < 20 ? new Vector3(1800f, 0f, -1500f + 3000f * u)
				: i < 30 ? new Vector3(1800f - 3600f * u, 0f, 1500f) : new Vector3(-1800f, 0f, 1500f - 3000f * u);
		}
	}

	// A lift: cabin with its doors and inner button, the doors of both stops (bottom/top, or left/right for the joke lift), outer buttons and door sensors.
	static void WLift(string p, Vector3 pos, bool gag)
	{
		Scene.At(p, pos).AddComponent<AufzugControl>().gagAufzug = gag;
		WLook(p + "/kabine").AddComponent<BoxCollider>().size = new Vector3(2f, 0.1f, 2f);	// its floor, a little above the floors it stops at
		foreach (var lr in new[] { "links", "rechts" })
		{
			WLook(p + "/kabine/tuere_" + lr + "_part1");
			WLook(p + "/kabine/tuere_" + lr + "_part1/tuere_" + lr + "_part2");
		}
		WLocal(p + "/kabine/positionTasteInnen", 0.6f, 1f, 0.6f);
		WLook(p + "/kabine/positionTasteInnen/Cube");
		string[] stops = gag ? new[] { "links", "rechts" } : new[] { "unten", "oben" };
		for (int s = 0; s < 2; s++)
		{
			// The first letter is made capital, so "unten" gives positionTasteAussenUnten.
			string stop = char.ToUpper(stops[s][0]) + stops[s].Substring(1);
			// The second stop moves along x for the joke lift and 4 m up for the other. The button
			// and sensor sit 1 m above their stop's floor.
			float x = gag && s == 1 ? -4.966599f : 0f, y = !gag && s == 1 ? 4f : 0f, eye = !gag && s == 1 ? 5f : 1f;
			foreach (var lr in new[] { "links", "rechts" })
			{
				string d = p + "/tuere_" + stops[s] + "_" + lr + "_part1";
				WLook(d).transform.localPosition = new Vector3(x, y, -1f);
				WLook(d + "/tuere_" + stops[s] + "_" + lr + "_part2");
			}
			// The outer button is 1.2 m beside the door and 0.3 m further out.
			WLocal(p + "/positionTasteAussen" + stop, x + 1.2f, eye, -1.3f);
			WLocal(p + "/sensorTuere" + stop, x, eye, -1f);
		}
	}

	// ---- terminal, tower, trees, weather, night sounds ----
	static void AirportWorld()
	{
		// terminal announcements: a gong, then one of 25 announcements (26th: during an alarm) from the speakers near the player
		var pa = WAt("Terminal/Durchsagen", 480f, 0f, 220f).AddComponent<TerminalDurchsagen>();
		pa.durchsagenAudioClips = Scene.Clips("terminal_durchsage_", 26, 6f);
		float[] speakers = { 400, 240, 440, 260, 480, 240, 520, 200, 560, 180, 600, 170 };
		for (int i = 0; i < 6; i++) WAt("Terminal/Durchsagen/position_0" + (i + 1), speakers[2 * i], 6f, speakers[2 * i + 1]);
		// the baggage belt: its strip mesh gets tangents for the normal-mapped belt; its hum keeps to the effects volume
		var belt = WAt("Terminal/Gepaeckband", 500f, 0.8f, 215f);
		var mesh = new Mesh { name = "gepaeckband" };
		mesh.vertices = new[] { new Vector3(-6, 0, -0.5f), new Vector3(6, 0, -0.5f), new Vector3(-6, 0, 0.5f), new Vector3(6, 0, 0.5f) };
		mesh.normals = new[] { Vector3.up, Vector3.up, Vector3.up, Vector3.up };
		// u runs 0 to 12 along the 12 m strip, so the texture repeats once per metre.
		mesh.uv = new[] { new Vector2(0, 0), new Vector2(12, 0), new Vector2(0, 1), new Vector2(12, 1) };
		// Clockwise as seen from above, so the strip faces up.
		mesh.triangles = new[] { 0, 2, 1, 1, 2, 3 };
		// Tangents come from the vertices, normals, uvs and triangles, so this goes after all of
		// them are set.
		TangentSolver.CalcTangents(mesh);
		belt.AddComponent<MeshFilter>().sharedMesh = mesh;
		var band = Scene.Mat("gepaeckband");
		belt.AddComponent<MeshRenderer>().sharedMaterial = band;
		// The belt gets the same material the renderer draws with.
		belt.AddComponent<Gepaeckband>().bandMaterial = band;
		var hum = Scene.Sound("Terminal/Gepaeckband", 5f);
		hum.loop = true; hum.playOnAwake = true;
		belt.AddComponent<SfxVolumeSet>().sfxVolume = 0.5f;

		// the tower: the LOD manager shows the detailed model within 250 m, the low one stands in for it out to 400 m; the radar turns
		var tower = WLook("Tower");
		tower.transform.position = new Vector3(350f, 0f, 120f);
		var hi = Scene.Prefab("tower_detail", typeof(MeshRenderer), typeof(LodStatic));
		// LodStatic reads distance only in Start, so it is set here, before Start runs; later
		// changes are not seen.
		hi.GetComponent<LodStatic>().distance = 250f;
		tower.AddComponent<LODSpecialCase>().highDetailObject = hi;
		WLook("Tower/radar").transform.localPosition = new Vector3(0f, 42f, 0f);
		Scene.Add<TowerRadar>("Tower/radar");
		for (int i = 0; i < 3; i++) WLook("SzeneMain/Hangar_0" + (i + 1)).AddComponent<LodStatic>().transform.position = new Vector3(40f + 60f * i, 0f, 300f);

		// trees where the plant map's alpha is full: a band along the map's edges, far from the runways
		var plants = Texture2D.Blank("plant_position_map", 256, 256, Color.clear);
		// A 12-pixel band on every edge (244 = 256 − 12) is the only place trees may stand.
		for (int y = 0; y < 256; y++) for (int x = 0; x < 256; x++) if (x < 12 || x >= 244 || y < 12 || y >= 244) plants.SetPixel(x, y, Color.green);
		Scene.Obj("SzeneMain/Pflanzen");
		var trees = Scene.Add<TreeCreator>("SzeneMain/Baeume");
		trees.plant_position_map = plants;
		trees.treePrefabs = new GameObject[3];
		for (int i = 0; i < 3; i++) trees.treePrefabs[i] = Scene.Prefab("baum_0" + (i + 1), typeof(MeshRenderer), typeof(LodStatic));

		// a thunderstorm's flash far out; its thunder comes from one of four sounds
		var flash = WLook("Weather/blitz");
		flash.transform.position = new Vector3(1800f, 400f, 1500f);
		flash.AddComponent<Light>().type = LightType.Point;
		var blitz = flash.AddComponent<Blitz>();
		var thunder = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			var a = Scene.Sound("Weather/sfx_donner_0" + (i + 1), 6f);
			a.playOnAwake = true;
			a.gameObject.AddComponent<SfxVolumeSet>(); a.gameObject.AddComponent<SfxAutoDestroy>();
			a.gameObject.SetActive(false);
			thunder[i] = a.gameObject;
		}
		blitz.sfxThunder1 = thunder[0]; blitz.sfxThunder2 = thunder[1]; blitz.sfxThunder3 = thunder[2]; blitz.sfxThunder4 = thunder[3];

		// wind and rain (loudness from the sky and from the indoor map: the station's building is indoors), crickets at night, an owl
		var weather = Scene.Obj("SoundFXBG/wetter");
		foreach (var n in new[] { "wind", "regen" })
		{
			var a = weather.AddComponent<AudioSource>();
			a.clip = Scene.Clip(n, 20f); a.loop = true;
		}
		var map = Texture2D.Blank("weather_map", 1024, 1024, Color.white);
		// The map spans 5296.6 m from x −2816.8 and z 2648.3 down, with higher z on higher rows. x
		// 140–260 gives columns 571–594, and z 95–135 gives rows 530–538.
		Func<float, int> px = x => (int)((x + 2816.8f) / 5296.6f * 1024f), row = z => 1023 - (int)((2648.3f - z) / 5296.6f * 1024f);
		// These cleared pixels mark the station's building as indoors.
		for (int x = px(140f); x <= px(260f); x++) for (int z = row(95f); z <= row(135f); z++) map.SetPixel(x, z, Color.clear);
		weather.AddComponent<BGWeatherSfx>().weatherMap = map;
		var crickets = Scene.Sound("SoundFXBG/grillen", 8f);
		crickets.loop = true; crickets.volume = 0.6f;
		crickets.gameObject.AddComponent<BGSoundFX>().grillen = true;
		var owl = Scene.Sound("SoundFXBG/eule", 3f);
		owl.gameObject.AddComponent<BGSoundFX>().eule = true;
		float[] owls = { 120, 160, 280, 40, 150, 20, 260, 170 };
		for (int i = 0; i < 4; i++)	// the owl's four places, marks under eulenPos
			Scene.At("SoundFXBG/eulenPos/pos_0" + (i + 1), new Vector3(owls[2 * i], 10f, owls[2 * i + 1]));
	}
}

// A static object the LOD manager shows within `distance` of the camera (the game's scenery registered itself the same way).
class LodStatic : MonoBehaviour
{
	public float distance = 500f;
	/// <summary>
	/// The object is registered once, with the distance it has when Start runs.
	/// </summary>
	void Start() { GameGlobals.lodManager.insertStaticObject(gameObject, distance); }
}
