// Level 2, the core: "Main" (day cycle, alarms, dirt, vitality, gym, pause), "HUD" with its minimap, "MainCamera" and its effects,
// "VisSky", music, the first-person "Player", "DynamicSoundEffects" (the sfx templates), the alarm places, tutorial, training, fuel stations.
// Coordinates: metres on the airport ground; the station centre is (196.5, 0, 84) as the scripts have it, its upper floor at y 4
// where the lift stops (the game's places up there are at y 4.25).
using UnityEngine;

static partial class Levels
{
	static readonly string[] sfxNames = { "alarm_normal", "alarm_grosseinsatz", "aufzug_ding", "aufzug_start", "aufzug_stop", "aufzug_tuere",
		"besenWesenOffen", "besenWesenTuereAuf", "besenWesenTuereZu", "blinker", "bmaBeep", "door_close", "door_open", "explosion_01", "explosion_02",
		"explosion_03", "fire_big", "fire_small", "flugzeug_rutscht", "funk1", "funk2", "gate", "getraenkeautomat", "kaffeemaschine", "kraftstoff_tanken",
		"martinshornGross", "martinshornKlein", "metalDetector", "mikrowelle", "motorLkwRun", "motorLkwStart", "motorLkwStop", "motorPantherRun",
		"motorPantherStart", "motorPantherStop", "motorPkwRun", "motorPkwStart", "motorPkwStop", "motorTransporterRun", "motorTransporterStart",
		"motorTransporterStop", "pumpeRun", "pumpeStart", "pumpeStop", "take_object", "taste", "terminal_bingbong", "terminal_durchsage", "toilette",
		"van_door_close", "van_shiftdoor_close", "van_shiftdoor_open", "vocal", "vocalTalk", "wasser_tanken", "wasserwerfer_gross", "wasserwerfer_klein",
		"wasserwerfer_monitor", "wasserwerfer_nadel" };
	static readonly string[] hudStyles = { "LabelBold", "LargeLabel", "LargeLabelBold" };
	static readonly string[] fahrtNamen = { "f01_elf", "f02_naw", "f03_rtw", "f04_tlf_einfach", "f05_tlf_frontwerfer", "f06_tlf_dachwerfer", "f07_emf",
		"f08_wechsellader", "f09_drehleiter", "f10_panther", "f11_panther" };
	// Alarm places: 0-5 the runways reached by the crews (32L, 14R, 32R, 14L, 24, 06), 6-11 the same for a plane's start, then the ground.
	static readonly string[] ortNamen = { "RWY_32L", "RWY_14R", "RWY_32R", "RWY_14L", "RWY_24", "RWY_06", "RWY_32L_START", "RWY_14R_START",
		"RWY_32R_START", "RWY_14L_START", "RWY_24_START", "RWY_06_START", "FEUERWACHE", "TERMINAL_A", "TERMINAL_B", "VORFELD", "FRACHTZENTRUM",
		"HANGAR", "TANKLAGER", "PARKHAUS", "WERKSTATT", "TOWER", "GEPAECKHALLE", "HOTEL", "UEBUNGSGELAENDE" };
	static readonly Vector3[] ortPos = { new Vector3(900, 0, -700), new Vector3(-300, 0, 500), new Vector3(1100, 0, -500), new Vector3(-100, 0, 700),
		new Vector3(1600, 0, 300), new Vector3(-1200, 0, -200), new Vector3(960, 0, -780), new Vector3(-360, 0, 580), new Vector3(1160, 0, -580),
		new Vector3(-160, 0, 780), new Vector3(1700, 0, 330), new Vector3(-1300, 0, -230), new Vector3(196.5f, 0, 84), new Vector3(420, 0, 250),
		new Vector3(560, 0, 180), new Vector3(480, 0, 380), new Vector3(-200, 0, 150), new Vector3(80, 0, 300), new Vector3(-350, 0, -100),
		new Vector3(650, 0, 50), new Vector3(300, 0, -60), new Vector3(350, 0, 120), new Vector3(500, 0, 100), new Vector3(750, 0, 200), new Vector3(150, 0, 50) };
	static readonly string[] fuehrung = { "01_Stechuhr", "02_Kueche", "03_Spielerbuero", "04_Fitnessraum", "05_Waschhalle", "06_Werkbank",
		"07_Besprechungsraum", "08_Leitstand", "09_Leitstand_Wassertankstelle", "10_Leitstand_Uebungsgelaende", "11_Ruheraum", "12_Fahrzeughalle",
		"13_Fahrzeuguebergabe" };
	static readonly Vector3[] fuehrungPos = { new Vector3(184.5f, 1, 127), new Vector3(190, 4.25f, 124), new Vector3(205, 4.25f, 125),
		new Vector3(176, 1, 118), new Vector3(222, 0, 92), new Vector3(212, 0, 100), new Vector3(196, 4.25f, 119), new Vector3(188, 4.25f, 110),
		new Vector3(190, 4.25f, 106), new Vector3(186, 4.25f, 106), new Vector3(207, 4.25f, 113), new Vector3(193.5f, 0, 90), new Vector3(193.5f, 0, 70) };	// the last two between F5 and F6

	static void MainScene()
	{
		Scene.Obj("Debug");	// editor-only helpers; MainGame destroys it outside the editor
		Scene.Add<AstarPath>("A*");
		MainObject();
		Sounds();
		Hud();
		Cameras();
		PlayerObject();
		Alarmsystem();
		StationParts();
	}

	static void MainObject()
	{
		var main = Scene.Obj("Main");
		var game = main.AddComponent<MainGame>();
		game.meeting_01 = Scene.Clips("meeting_01_", 5, 8f);
		game.meeting_02 = Scene.Clips("meeting_02_", 9, 8f);
		game.meeting_03 = Scene.Clips("meeting_03_", 3, 8f);
		game.meeting_04 = Scene.Clip("meeting_04", 8f);
		game.morgen = Scene.Clips("morgen_", 2, 4f);
		game.schichtzwangsEnde = Scene.Clip("schichtzwangsende", 5f);
		var alarm = main.AddComponent<AlarmControl>();
		alarm.sampleListEinsatzbefehlEinsatzort = Scene.Clips("einsatzbefehl_ort_", ortNamen.Length, 2f);
		alarm.sampleListEinsatzbefehlEinsatztyp = Scene.Clips("einsatzbefehl_typ_", 44, 2f);
		alarm.sampleListEinsatzbefehlSchlusswort = Scene.Clips("einsatzbefehl_schluss_", 5, 2f);
		alarm.sampleListEinsatzortEingetroffen = Scene.Clips("eingetroffen_", 11, 2f);
		alarm.sampleListVerstanden = Scene.Clips("verstanden_", 11, 2f);
		alarm.smapleListFreiAufFunk = Scene.Clips("frei_auf_funk_", 11, 2f);
		var lod = main.AddComponent<LODManager>();
		lod.xMin = -3000f; lod.xMax = 3000f; lod.zMin = -3000f; lod.zMax = 3000f;	// the terrain spans about -2817..2480 x, -2648..2648 z
		main.AddComponent<VitalitySystem>();
		var dirt = main.AddComponent<CarDirtManager>();
		dirt.undergroundMap = Texture2D.Blank("underground_map", 1024, 1024, new Color(0.5f, 0.5f, 0.5f, 0.6f));	// a plain ground: dirty enough to soil
		dirt.dirtBlendMaps = new Texture2D[11];
		foreach (int i in new[] { 0, 3, 4, 5, 6, 7, 8, 9, 10 }) dirt.dirtBlendMaps[i] = Scene.Tex("dirt_blendmap_" + (i + 1), 512, 512);	// no dirt on NAW/RTW
		dirt.dirtBrushes = new Texture2D[4];
		for (int i = 0; i < 4; i++) dirt.dirtBrushes[i] = Texture2D.Blank("dirt_brush_" + i, 32, 32, new Color(0.5f, 0.5f, 0.5f, 0.5f));
		dirt.cleanBrush = Texture2D.Blank("clean_brush", 32, 32, Color.white);
		var sport = main.AddComponent<Sport>();
		sport.Laufband1 = GymDevice("Laufband1", new Vector3(174, 0, 113), "arm_links");
		sport.Laufband2 = GymDevice("Laufband2", new Vector3(174, 0, 116), "arm_links");
		sport.Hantelbank1 = GymDevice("Hantelbank1", new Vector3(178, 0, 113), "hantelstange_animiert", "hantelstange");
		sport.Hantelbank2 = GymDevice("Hantelbank2", new Vector3(178, 0, 116), "hantelstange_animiert", "hantelstange");
		main.AddComponent<PauseDialog>().guiSkin = IngameSkin();

		Scene.Obj("VisSky", typeof(VisSky));
		var music = Scene.Obj("MusicManager", typeof(AudioSource)).AddComponent<MusicManager>();
		music.trackIdle = Scene.Clip("music_idle", 180f);
		music.trackAlarmSmall = Scene.Clip("music_alarm_small", 120f);
		music.trackAlarmBig = Scene.Clip("music_alarm_big", 120f);
	}

	static GUISkin ingameSkin;
	static GUISkin IngameSkin() { return ingameSkin ?? (ingameSkin = Skin("IngameSkin", hudStyles)); }

	static GameObject GymDevice(string name, Vector3 pos, params string[] parts)
	{
		var go = Scene.At("Feuerwache/Fitnessraum/" + name, pos);
		Local("Feuerwache/Fitnessraum/" + name + "/CameraRefPos").transform.localPosition = new Vector3(0, 1.7f, 0);	// eye height over the device
		foreach (var p in parts) Local("Feuerwache/Fitnessraum/" + name + "/" + p, typeof(MeshRenderer));
		return go;
	}

	// A part made under an object already placed: at the object, not at the world origin.
	static GameObject Local(string path, params System.Type[] types)
	{
		var go = Scene.Obj(path, types);
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	// The sound templates: inactive; the scripts copy one, place it and activate it, and it plays (and goes when it is over;
	// the sounds a script stops or fades loop and stay: the blinker, whose template VehicleController plays itself, and the sliding plane).
	static void Sounds()
	{
		foreach (var n in sfxNames)
		{
			bool loop = n.EndsWith("Run") || n.StartsWith("fire_") || n.StartsWith("alarm_") || n.StartsWith("martinshorn") || n.StartsWith("wasserwerfer") || n.EndsWith("_tanken") || n == "blinker" || n == "flugzeug_rutscht";
			var a = Scene.Sound("DynamicSoundEffects/sfx_" + n, n.StartsWith("vocal") ? 3f : loop ? 10f : 1.5f);
			a.playOnAwake = true;
			a.loop = loop;
			if (!loop) a.gameObject.AddComponent<SfxAutoDestroy>();
			a.gameObject.SetActive(false);
		}
		foreach (var n in new[] { "bg_industrial_01", "bg_industrial_02" })
		{
			var a = Scene.Sound(n, 30f);
			a.loop = true; a.playOnAwake = true;
		}
	}

	static void Hud()
	{
		var hud = Scene.Add<HUDDisplay>("HUD");
		hud.guiSkin = IngameSkin();
		hud.progressBarColor = new[] { Color.red, new Color(1f, 0.5f, 0f), Color.yellow, Color.green };
		hud.sampleEinsatzbefehlFahrzeugID = Scene.Clips("einsatzbefehl_florian_", 11, 2f);
		hud.sampleEinsatzAngenommenFahrzeugID = Scene.Clips("einsatz_angenommen_florian_", 11, 2f);
		hud.sampleVerstandenFahrzeugID = Scene.Clips("verstanden_florian_", 11, 2f);
		for (int g = 1; g <= 4; g++)
			for (int k = 1; k <= 16; k++)
				foreach (var s in new[] { "aus", "an" }) Scene.Obj("HUD/ctrl_buttons_0" + g + "/button_" + k.ToString("00") + s, typeof(MeshRenderer));
		for (int k = 1; k <= 5; k++)
			foreach (var s in new[] { "_aus", "_an" }) Scene.Obj("HUD/kameraIcons/button_0" + k + s, typeof(MeshRenderer));
		Scene.Obj("HUD/energybar/bg", typeof(MeshRenderer));
		for (int k = 1; k <= 25; k++) Scene.Obj("HUD/energybar/feld_" + k.ToString("00"), typeof(MeshRenderer));
		foreach (var g in new[] { "loeschmitteltankanzeige", "tacho", "tankanzeige", "wassertankanzeige", "atemluftDisplay" })
			Scene.Obj("HUD/" + g + "/nadel", typeof(MeshRenderer));
		Scene.Obj("HUD/richtungspfeil", typeof(MeshRenderer));
		for (int k = 1; k <= 5; k++)
			foreach (var s in new[] { "_aus", "_an" }) Scene.Obj("HUD/fassanzeige/fass_0" + k + s, typeof(MeshRenderer));
		Scene.Obj("HUD/vitalityanzeige/balken", typeof(MeshRenderer));
		Scene.Obj("HUD/fortschrittsbalken/leiste", typeof(MeshRenderer));
		Scene.Obj("HUD/minimapDisplay", typeof(MeshRenderer));
		Scene.Obj("HUD/minimap/minimapCamera", typeof(Camera)).camera.orthographic = true;
		foreach (var i in new[] { "feuerwache", "hydrant", "tankstelle", "einsatzort", "rollfeld_06", "rollfeld_24", "rollfeld_14l", "rollfeld_14r", "rollfeld_32l", "rollfeld_32r" })
			Scene.Obj("HUD/minimap/icon_" + i, typeof(MeshRenderer));
		for (int k = 1; k <= 11; k++) Scene.Obj("HUD/minimap/icon_f" + k.ToString("00"), typeof(MeshRenderer));
		Scene.Add<MinimapControl>("HUD/minimap");

		var text = Scene.Obj("Textanzeige_Spielerfahrzeug", typeof(GUIText));	// cheat version only: MainGame removes it otherwise
		text.transform.position = new Vector3(0.02f, 0.98f, 0);
		text.AddComponent<TextOutputSpielerfahrzeug>();
		var trophies = Scene.At("Feuerwache/Trophaeen", new Vector3(205, 4.25f, 128));
		foreach (var t in new[] { "elf", "tlf", "tlf_werfer", "emf", "wechsellader", "dlk", "panther", "alle" }) Scene.Obj("Feuerwache/Trophaeen/trophy_" + t, typeof(MeshRenderer));
		trophies.AddComponent<Trophies>();
		Scene.At("Feuerwache/Leitstand/Ueberwachungsmonitor", new Vector3(188, 5.5f, 109), typeof(MeshRenderer))
			.AddComponent<Ueberwachungsmonitor>().videoTexture = new MovieTexture("ueberwachungskamera", 60f);
		Scene.Obj("Zaunkontrolle/ausrufezeichen", typeof(MeshRenderer), typeof(AusrufezeichenMotion));	// the fence-check marker that Zaunkontrolle copies
		// flip-book textures: radar screen in the control room, lit sign over the gates, water basin of the wash hall
		Animated<TextureAnimator>("Feuerwache/Leitstand/Radarschirm");
		Animated<TextureAnimatorSelfIllum>("Feuerwache/Leuchtschrift");
		Animated<TextureNormalAnimator>("Feuerwache/Waschhalle/Wasserbecken");
	}

	static void Animated<T>(string path) where T : Component
	{
		var c = Scene.Add<T>(path);
		var m = Scene.Mat(c.gameObject.name);
		c.gameObject.AddComponent<MeshRenderer>().sharedMaterial = m;
		var t = new Texture[4];
		for (int i = 0; i < 4; i++) t[i] = Scene.Tex(c.gameObject.name + "_" + i);
		Scene.Set(c, "material", m);
		Scene.Set(c, "textures", t);
	}

	static void Cameras()
	{
		var cam = Scene.At("MainCamera", new Vector3(202.2f, 6f, 118.8f), typeof(Camera), typeof(AudioListener));
		cam.tag = "MainCamera";
		cam.camera.farClipPlane = 5000f;
		// MainGame and Sport switch these per player mode; on foot none of them runs
		foreach (var t in new[] { typeof(CameraCarFollow), typeof(ActionCamera), typeof(FreeflightCamera), typeof(VehicleInsideCamera), typeof(VehicleOutsideCamera) })
			((Behaviour)cam.AddComponent(t)).enabled = false;
		cam.AddComponent<CameraAspect>();
		var heat = cam.AddComponent<HeatVisionImageEffect>();
		heat.colorRamp = Scene.Tex("heatvision_ramp", 256, 1);
		heat.compositeShader = Shader.Find("Hidden/HeatVisionComposite");
		heat.replacementShader = Shader.Find("Hidden/HeatVisionReplacement");
		heat.enabled = false;
		var bloom = cam.AddComponent<SimpleBloomImageEffect>();
		bloom.shaderScreenBlend = Shader.Find("Hidden/ScreenBlend");
		bloom.shaderBrightnessFilter = Shader.Find("Hidden/BrightnessFilter");
		bloom.shaderSeparableBlur = Shader.Find("Hidden/SeparableBlur");
		foreach (var t in new[] { typeof(SSAOEffectDepthCutoff), typeof(AntialiasingAsPostEffect), typeof(BloomAndLensFlares), typeof(Tonemapping), typeof(BlurEffect) })
			cam.AddComponent(t);
		cam.GetComponent<BlurEffect>().enabled = false;	// the pause dialog blurs the picture

		var clouds = Scene.Obj("VisSky/CloudCam", typeof(Camera)).AddComponent<CloudCam>();
		clouds.cloud_render_texture = new RenderTexture(16, 16, 0);
		clouds.cloud_texture2d = Scene.Tex("cloud_sample", 16, 16);
		clouds.cloudMaterial = Scene.Mat("clouds");
		var sky = Scene.Obj("VisSky/SkyboxCamera", typeof(Camera)).AddComponent<RenderSkybox>();
		sky.cubemap = new Cubemap(128, TextureFormat.RGB24, false);
		var refl = Scene.Obj("ReflectionCamera", typeof(Camera)).AddComponent<RenderCubemap>();
		refl.cubemap = new Cubemap(128, TextureFormat.RGB24, false);
	}

	static void PlayerObject()
	{
		var player = Scene.At("Player", new Vector3(202.2f, 4.25f, 118.8f), typeof(CharacterController), typeof(CharacterMotor), typeof(FPSInputController));
		player.tag = "Player";	// the colleagues' head-look prefers him
		player.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;
		var eye = Local("Player/FirstPersonCamPos");
		eye.transform.localPosition = new Vector3(0, 0.8f, 0);
		eye.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
		eye.AddComponent<FirstPersonCamera>();
		foreach (var s in new[] { "SpielerSchatten", "SpielerSchattenSchutzanzug" })
		{
			var anim = Local("Player/" + s, typeof(SkinnedMeshRenderer)).AddComponent<Animation>();
			foreach (var a in new[] { "arbeitsanzug_idle_stand", "arbeitsanzug_walk1", "arbeitsanzug_run" }) anim.AddClip(new AnimationClip(a, 1.2f), a);
		}
		player.AddComponent<PlayerShadow>();

		// where the player can use things; MainGame keeps the positions and removes the markers
		Scene.At("PlayerInteractionPositions/Bett", new Vector3(208, 4.25f, 112));
		Scene.At("PlayerInteractionPositions/TrainingStarter", new Vector3(187, 4.25f, 107));
		Scene.At("PlayerInteractionPositions/Kaffeemaschine", new Vector3(189, 4.25f, 126));
		Scene.At("PlayerInteractionPositions/Mikrowelle", new Vector3(191, 4.25f, 126));
		Scene.At("PlayerInteractionPositions/Getraenkeautomat_01", new Vector3(186, 1, 122));
		Scene.At("PlayerInteractionPositions/Getraenkeautomat_02", new Vector3(200, 1, 131));
		Scene.At("PlayerInteractionPositions/Getraenkeautomat_03", new Vector3(192, 4.25f, 130));
		Scene.At("PlayerInteractionPositions/Getraenkeautomat_04", new Vector3(210, 4.25f, 118));
		Scene.At("PlayerInteractionPositions/Toilette_01", new Vector3(179, 1, 126));
		Scene.At("PlayerInteractionPositions/Toilette_02", new Vector3(179, 1, 128));
		Scene.At("PlayerInteractionPositions/Toilette_03", new Vector3(214, 4.25f, 124));
		Scene.At("PlayerInteractionPositions/Toilette_04", new Vector3(214, 4.25f, 126));
		Scene.At("PlayerInteractionPositions/Stechuhr", new Vector3(184, 1, 128));
	}

	// AlarmControl reads the places under "Einsatzorte" (then removes them) and sounds the siren at the station's eight loudspeakers.
	static void Alarmsystem()
	{
		Scene.At("Einsatzorte/Einsatzort_01", ortPos[12]);	// the unused Einsatzorte script looks for this one
		Scene.Add<Einsatzorte>("Einsatzorte");
		for (int i = 0; i < ortNamen.Length; i++)
		{
			string path = "Einsatzorte/Einsatzort_" + (i + 1).ToString("000");
			var ort = Scene.At(path, ortPos[i]).AddComponent<AIWaypoint>();
			ort.textEinsatzort = "ID_EINSATZORT_" + ortNamen[i];
			ort.vocalEinsatzort = Scene.Clip("einsatzort_" + ortNamen[i].ToLowerInvariant(), 2f);
			ort.anfahrtRadiusEinsatzort = i < 12 ? 100f : 50f;
			// each vehicle leaves the station's forecourt (z 60) by the gate on the place's side, then comes to its own stop on the place's side
			// facing that gate, approach then stop: no vehicle turns about or crosses another's way
			var gate = new Vector3(ortPos[i].x > 196.5f ? 275f : 120f, 0f, 60f);
			float r = Mathf.Min(45f, 0.7f * Vector3.Distance(gate, ortPos[i]));	// the approach 45 m out, short of the gate for a place near it
			for (int v = 0; v < 11; v++)
			{
				var dir = Quaternion.Euler(0f, (5 - v) * 15f, 0f) * (gate - ortPos[i]).normalized;
				var first = Scene.At(path + "/anfahrtspunkt_" + fahrtNamen[v], gate).AddComponent<AIWaypoint>();
				var near = Scene.At(path + "/anfahrtspunkt_" + fahrtNamen[v] + "/anfahrt", ortPos[i] + dir * r).AddComponent<AIWaypoint>();
				var stop = Scene.At(path + "/anfahrtspunkt_" + fahrtNamen[v] + "/halt", ortPos[i] + dir * r / 2f).AddComponent<AIWaypoint>();
				first.next = near;
				near.next = stop;
				first.textEinsatzort = near.textEinsatzort = stop.textEinsatzort = ort.textEinsatzort;
				first.vocalEinsatzort = near.vocalEinsatzort = stop.vocalEinsatzort = ort.vocalEinsatzort;
			}
		}
		for (int i = 0; i < 8; i++)
		{
			float a = i * Mathf.PI / 4f;
			Scene.At("Feuerwache/LautsprecherPositionen/lautsprecher_0" + (i + 1), new Vector3(196.5f + 30f * Mathf.Cos(a), 6f, 95f + 30f * Mathf.Sin(a)));
		}
	}

	static void StationParts()
	{
		Scene.Obj("SzeneMain/boden_main_lod_planes", typeof(MeshRenderer));
		// the upper floor (bed, kitchen, control room, training starter) at the lift's top stop, y 4; open over the lift's shaft (x 198-200, z 120-122)
		float[] og = { 183.5f, 215.5f, 104f, 120f, 183.5f, 198f, 120f, 132f, 200f, 215.5f, 120f, 132f, 198f, 200f, 122f, 132f };
		for (int i = 0; i < og.Length; i += 4)
			Scene.At("Feuerwache/Obergeschoss/platte_" + i / 4, new Vector3((og[i] + og[i + 1]) / 2f, 3.75f, (og[i + 2] + og[i + 3]) / 2f), typeof(BoxCollider))
				.GetComponent<BoxCollider>().size = new Vector3(og[i + 1] - og[i], 0.5f, og[i + 3] - og[i + 2]);

		// tutorial: the chief walks the station; his tour stops hang under the station's waypoints
		var tut = Scene.Obj("Tutorial").AddComponent<Tutorial>();
		tut.chefVocals = Scene.Clips("chef_", 16, 6f);
		for (int i = 0; i < fuehrung.Length; i++) Scene.At("Feuerwache/Waypoints/Fuehrung/" + fuehrung[i], fuehrungPos[i]);
		var chef = Scene.At("Tutorial/Chef", new Vector3(184, 1, 131.5f), typeof(CharacterController), typeof(Seeker), typeof(LocalAvoidance));
		var anim = chef.AddComponent<Animation>();
		foreach (var a in new[] { "arbeitsanzug_idle_stand", "normal_work", "arbeitsanzug_walk1", "arbeitsanzug_run" }) anim.AddClip(new AnimationClip(a, 1.2f), a);
		Local("Tutorial/Chef/body", typeof(SkinnedMeshRenderer));
		chef.AddComponent<AICharacterFeuerwache>().type = AICharacterFeuerwacheType.Chef;

		// training ground south-west of the station, farther than the 70 m Training allows from the parked vehicles
		Scene.At("Training", new Vector3(150, 0, 5)).AddComponent<Training>();
		Local("Training/uebungsbereich");

		// fuel pump and water filling point by the station, and a hydrant on the apron
		var fuel = Scene.At("Tankstellen/Tankstelle_Wache", new Vector3(236, 0, 70));
		for (int z = 1; z <= 2; z++)
		{
			Local("Tankstellen/Tankstelle_Wache/zaehlwerk" + z);
			for (int r = 1; r <= 5; r++) Local("Tankstellen/Tankstelle_Wache/zaehlwerk" + z + "/ring" + r, typeof(MeshRenderer));
		}
		fuel.AddComponent<Tankstelle>().tankstellentyp = Tankstelle.TANKSTELLENTYP.TANKSTELLE;
		Scene.At("Tankstellen/Wassertankstelle_Wache", new Vector3(236, 0, 80)).AddComponent<Tankstelle>().tankstellentyp = Tankstelle.TANKSTELLENTYP.WASSERTANKSTELLE;
		Scene.At("Tankstellen/Hydrant_Vorfeld", new Vector3(470, 0, 360)).AddComponent<Tankstelle>().tankstellentyp = Tankstelle.TANKSTELLENTYP.WASSERTANKSTELLE;
	}
}
