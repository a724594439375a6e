// Level 2, the missions, the fire and the player's equipment: "FireSystem" with its fire prefabs and one preset per fire type,
// a burnable object for each fire type the alarms light, "Missionen" with the sixteen missions and their locations, "HUD_objects" with the
// hand-held tools, the station's equipment, cones, metal detectors, the cockpit radio and the ABC robot.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FT = FireObject.FIRETYP;
using FS = FireObject.FIRE_TYP_SIZE;

static partial class Levels
{
	const string MI = "Missionen/";

	/// <summary>
	/// BurnableObjects must run before MissionLocations: the alarm detectors are placed beside the
	/// burnable objects' final ring positions.
	/// </summary>
	static void Missions()
	{
		FireSystemObjects();
		BurnableObjects();
		MissionLocations();
		EquipmentObjects();
	}

	// ---- helpers ----
	// A new child at a local position, also where a sibling has the same name ("location", "startingPoint").
	static GameObject MKid(GameObject parent, string name, Vector3 local, params Type[] types)
	{
		var go = new GameObject(name, types);
		// Setting the parent keeps the world position, so the local position is set only after it.
		go.transform.parent = parent.transform;
		go.transform.localPosition = local;
		return go;
	}
	static GameObject MKid(string path, float x, float y, float z, params Type[] types)
	{
		var go = Scene.Obj(path, types);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}
	// A visible part: a renderer with its own blank materials.
	static GameObject MLook(GameObject go, int materials = 1)
	{
		// An object that already has a renderer keeps it and its materials, and the count asked
		// for has no effect, so a second call changes nothing.
		if (go.GetComponent<Renderer>() != null) return go;
		go.AddComponent<MeshFilter>();
		var m = new Material[materials];
		for (int i = 0; i < materials; i++) m[i] = Scene.Mat(go.name);
		go.AddComponent<MeshRenderer>().sharedMaterials = m;
		return go;
	}
	static Texture[] MTex(string name, int count)
	{
		var t = new Texture[count];
		// Names count from 0: MTex("fire1", 8) asks for "fire1_0" to "fire1_7".
		for (int i = 0; i < count; i++) t[i] = Scene.Tex(name + "_" + i);
		return t;
	}
	// A point on a circle round the airport's middle.
	static Vector3 MRing(int i, int n, float radius, float turn = 0f)
	{
		// turn shifts every point by that fraction of one step. With n = 30 a step is 12°, so turn
		// 0.5 puts point 1 at 18°. y is always 0, and the caller adds the centre.
		float a = (i + turn) * 2f * Mathf.PI / n;
		return new Vector3(radius * Mathf.Cos(a), 0f, radius * Mathf.Sin(a));
	}
	// A named alarm place (Level2Main's ortNamen), moved `weg` metres further from the station: the alarms are named after the nearest one.
	static Vector3 MOrt(string ort, float weg = 0f)
	{
		// ort must be one of ortNamen, or IndexOf gives -1 and the lookup throws. ortPos[12] is
		// the station the distance is measured from.
		var p = ortPos[Array.IndexOf(ortNamen, ort)];
		// A place 300 m east of the station with weg 30 ends up 330 m east. For the station itself
		// the direction is zero, so weg has no effect there.
		return p + (p - ortPos[12]).normalized * weg;
	}
	static readonly string[] fern = { "VORFELD", "FRACHTZENTRUM", "TANKLAGER", "PARKHAUS", "HOTEL" };	// the places more than 400 m from the station
	// The named place a burnable belongs to, by the start of its fire type's name (first word the place); the rest is luggage in terminal B.
	static readonly string[] brandOrte = { "HANGAR HANGAR HELICOPTER SPORTFLUG", "TANKLAGER OELTANK GASTANK CHEMIE", "WERKSTATT MOTOROEL SICHERUNG TRANSFORMATOR",
		"FRACHTZENTRUM CARGO EUROPALETTE BOX PAKET KARTON", "VORFELD FAHRWERK PRIVATJET GANGWAY", "TOWER WASSERTURM", "HOTEL BAR KISSEN SCHLAFSACK",
		"TERMINAL_A VENT ASCHENBECHER SITZBANK", "TERMINAL_B MUELLEIMER_TERMINAL", "PARKHAUS MUELL", "GEPAECKHALLE GEPAECKROLLER KOFFER ROLLKOFFER HARTSCHALEN REISETASCHE GOLFTASCHE" };
	static string BrandOrt(string n)
	{
		// The first matching prefix wins, in list order: "MUELLEIMER_TERMINAL…" goes to TERMINAL_B
		// before PARKHAUS's shorter "MUELL" can catch it. Each entry's first word is only the
		// place, and it matches only where it is repeated, as "HANGAR" is.
		foreach (var o in brandOrte) foreach (var p in o.Split(' ').Skip(1)) if (n.StartsWith(p)) return o.Split(' ')[0];
		return "TERMINAL_B";
	}

	// The size class of a fire type: how far its flames reach, how hot it gets.
	static FS FireSize(FT t)
	{
		string n = t.ToString();
		// These are checked before the LARGE prefixes, which would otherwise catch "CRASH_747…" by
		// "CRASH" and "OELTANK_01" by "OELTANK".
		if (n.StartsWith("HANGAR") || n.StartsWith("CRASH_747") || n.StartsWith("CRASH_ANTONOV") || n.StartsWith("NOTLANDUNG") || n == "WASSERTURM" || n == "OELTANK_01" || n == "OELTANK_02_LARGE") return FS.VERY_LARGE;
		foreach (var p in new[] { "CRASH", "TRIEBWERK", "FAHRWERK", "TANK", "PRIVATJET", "HELICOPTER", "SPORTFLUG", "GANGWAY", "TRANSFORMATOR", "KABINENBRAND", "CARGO", "UNFALL", "OELTANK", "GASTANK", "TRAINING_AUTO" })
			if (n.StartsWith(p)) return FS.LARGE;
		// Checked after the LARGE list, so "TRAINING_AUTO…" stays LARGE and only the other
		// training types fall to MEDIUM.
		foreach (var p in new[] { "MUELLCONTAINER", "SICHERUNGSKASTEN", "VENT", "BAR_TISCH", "GEPAECKROLLER", "CHEMIE", "EUROPALETTE", "SITZBANK", "BOX_GROSS", "TRAINING", "EXPLOSION", "BENZINFASS" })
			if (n.StartsWith(p)) return FS.MEDIUM;
		// These are exact names, so "MUELLEIMER_TERMINAL" is not "MUELLEIMER" and ends up SMALL.
		if (n == "ASCHENBECHER" || n == "MUELLEIMER" || n.StartsWith("HAND") || n == "KOSMETIKKOFFER" || n == "LAPTOPTASCHE") return FS.VERY_SMALL;
		return FS.SMALL;
	}
	// A FireObject of that type on the object: its size class and the reach within which it heats its neighbours.
	static FireObject MBurn(GameObject go, FT t)
	{
		var f = go.AddComponent<FireObject>();
		f.fireTyp = t;
		f.fireTypSize = FireSize(t);
		// There is one reach per size number from 0 to 4, and a size number outside that range
		// throws here.
		f.radius = new[] { 2f, 3f, 5f, 10f, 20f }[(int)f.fireTypSize];
		return f;
	}
	// An explosive charge that goes off once a burning neighbour reaches it.
	static FireObject MBlast(GameObject go, FT t, float size, bool atOnce)
	{
		var f = MBurn(MLook(go), t);
		f.explosive = true; f.explosionTyp = 1; f.explosionSize = size; f.inflameOnActivate = atOnce;
		return f;
	}

	// ---- the fire and water system ----
	static void FireSystemObjects()
	{
		var fs = Scene.Add<FireWaterSystem>("FireSystem");
		foreach (var n in new[] { "funkenschlag", "smokeplane", "indoorsmokeplane", "waterplane", "watersmokeplane", "watergroundplane" })
			MLook(Scene.Obj("FireSystem/" + n)).SetActive(false);
		for (int i = 1; i <= 4; i++)
		{
			var a = MLook(Scene.Obj("FireSystem/fireplane_0" + i)).AddComponent<FireTextureAnimator>();
			a.textures = MTex("fire" + i, 8); a.speed = 10f;
			a.gameObject.SetActive(false);
		}
		for (int i = 1; i <= 2; i++)
		{
			var e = MLook(Scene.Obj("FireSystem/explosion" + i)).AddComponent<Explosion>();
			e.textures = MTex("explosion" + i, 8); e.speed = 8f;
			e.gameObject.SetActive(false);
		}
		MLook(Scene.Obj("FireSystem/explosionShockwave", typeof(ExplosionShockwave))).SetActive(false);
		Scene.Obj("FireSystem/fireLight", typeof(Light), typeof(FireLight)).SetActive(false);
		fs.indoorSmokeMaterial = Scene.Mat("indoor_smoke");	// (the fire and explosion sounds they copy are among MainScene's DynamicSoundEffects)

		// One preset per fire type: a starting point and a ring of fire points as big as the type's flames (local offsets; the presets sit at the origin).
		var types = (FT[])Enum.GetValues(typeof(FT));
		// The array is indexed by the enum's number, so the FIRETYP values must run from 0 to
		// Length-1 without gaps, or the store below throws.
		fs.firePresets = new GameObject[types.Length];
		foreach (var t in types)
		{
			var p = Scene.Obj("FireSystem/FirePresets/" + t, typeof(FirePreset));
			p.GetComponent<FirePreset>().firePosition = new Transform[0];
			fs.firePresets[(int)t] = p;
			// Size number 2 gives 2 + 2·2 = 6 fire points, 60° apart on a 1.2 m circle and 0.5 m
			// up. Size 0 gives 2 points 0.15 m out.
			int size = (int)FireSize(t), n = 2 + 2 * size;
			float r = new[] { 0.15f, 0.4f, 1.2f, 3f, 6f }[size];
			MKid(p, "startingPoint", new Vector3(0f, 0.5f, 0f));
			for (int k = 0; k < n; k++) MKid(p, "firePoint", new Vector3(r * Mathf.Cos(k * 2f * Mathf.PI / n), 0.5f, r * Mathf.Sin(k * 2f * Mathf.PI / n)));
		}
	}

	// Burnable objects in the scene, one for each fire type the alarms and the training light (the missions bring their own),
	// each on a ring round the named place it belongs to, too far apart for a fire to spread between them (the training's pallet and car
	// on the training ground); some with a neighbour the fire can spread to.
	static void BurnableObjects()
	{
		var orte = new Dictionary<string, List<FireObject>>();
		foreach (FT t in Enum.GetValues(typeof(FT)))
		{
			string n = t.ToString();
			// These types get no scene object here. The missions bring their own, and EXPLOSION
			// and BENZINFASS are made only as charges: the crash templates and the drum beside the
			// oil tank.
			if (n.StartsWith("CRASH") || n.StartsWith("TRIEBWERK") || n.StartsWith("TANK") || n.StartsWith("NOTLANDUNG") || n.StartsWith("KABINENBRAND") ||
				n.StartsWith("UNFALL") || n.StartsWith("ONLY") || t == FT.EXPLOSION || t == FT.BENZINFASS) continue;
			var pos = Vector3.zero;
			// The training car goes at x −8 m and every other training type at +8 m, both 12 m
			// along z. Neither takes part in the rings below.
			if (n.StartsWith("TRAINING")) pos = Scene.Obj("Training").transform.position + new Vector3(t == FT.TRAINING_AUTO_BRAND ? -8f : 8f, 0f, 12f);
			var go = Scene.At("Brandobjekte/" + n, pos);
			var fire = MBurn(MLook(go), t);
			if (!n.StartsWith("TRAINING"))
			{
				string ort = BrandOrt(n);
				if (!orte.ContainsKey(ort)) orte[ort] = new List<FireObject>();
				orte[ort].Add(fire);
			}
			// Only types whose name ends in "_INSIDE" get the barrels, and the barrels start
			// inactive.
			if (n.EndsWith("_INSIDE"))
			{
				// the hangar's radioactive barrels (MissionRadioaktiveObjete checks them once the fire is out)
				var faesser = MKid(go, "faesser_radioaktiv", Vector3.zero);
				// Six barrels stand 2.5 m apart along x, from −6 to 6.5 m, at z 5 m.
				for (int k = 0; k < 6; k++) MLook(MKid(faesser, "fass_0" + (k + 1), new Vector3(-6f + 2.5f * k, 0.5f, 5f)));
				faesser.SetActive(false);
			}
		}
		foreach (var o in orte)
		{
			var f = o.Value;
			var gap = new float[f.Count];	// the arc between a fire and the next
			float ring = 0f, a = 0f;
			// Each gap is 1.2 times the two neighbours' reaches, and the ring's radius makes its
			// circumference the sum of the gaps. Reaches 5, 10 and 5 give gaps 18, 18 and 12, a
			// circumference of 48 and a radius of about 7.6 m. A single fire sits 0.38 of its
			// reach from the place.
			for (int k = 0; k < f.Count; k++) { gap[k] = 1.2f * (f[k].radius + f[(k + 1) % f.Count].radius); ring += gap[k] / (2f * Mathf.PI); }
			// The angle grows by fire k's gap before k moves on, so fire k+1 lies that arc further
			// round: in the example 135°, then another 135°.
			for (int k = 0; k < f.Count; a += gap[k] / ring, k++)
				f[k].transform.position = MOrt(o.Key) + new Vector3(Mathf.Cos(a), 0f, Mathf.Sin(a)) * ring;
		}
		// neighbours: bin bags beside the waste container, a petrol drum that explodes beside the oil tank
		MBurn(MLook(MKid(Scene.Obj("Brandobjekte/MUELLCONTAINER"), "muellsack", new Vector3(1.5f, 0f, 0f))), FT.MUELLSACK_A);
		MBlast(MKid(Scene.Obj("Brandobjekte/OELTANK_01"), "benzinfass", new Vector3(2.5f, 0f, 0f)), FT.BENZINFASS, 3f, false);
	}

	// ---- the missions ----
	static void MissionLocations()
	{
		// Oil spill: 16 accident sites with a burning car beside the places more than 350 m from the station, 30 plain spill places beside the others.
		var oel = Scene.Add<MissionOelfleck>("Missionen");
		oel.oelfleckPrefab1 = oel.oelfleckPrefab2 = Scene.Prefab("oelfleck", typeof(MeshRenderer), typeof(Oelfleck));
		for (int i = 1; i <= 16; i++)
		{
			// i / 5 is integer division, so sites 1–4 lie 30 m out, 5–9 40 m, 10–14 50 m and 15–16
			// 60 m, cycling through the five far places. Site 7, for example, is TANKLAGER at 40
			// m.
			var site = Scene.At(MI + "MissionenOelfleck/Brand/position_" + i.ToString("00"), MOrt(fern[i % 5], 30f + 10f * (i / 5)));
			MLook(MKid(site, "unfallwagen", new Vector3(0f, 0f, 3f)));
			MKid(site, "oelfleck_01", new Vector3(3f, 0f, -2f));
			// The four fire types from UNFALL_01 on are used in turn, so site 5 takes UNFALL_01
			// again. They must follow one another in the enum.
			MBurn(MKid(site, "fire", new Vector3(0f, 0f, 3f)), FT.UNFALL_01 + (i - 1) % 4);
		}
		// The sites use ortPos[13] to ortPos[23] in turn (i % 11), each offset on a 30 m circle:
		// 30 points 12° apart, shifted by half a step. ortPos needs at least 24 entries.
		for (int i = 1; i <= 30; i++) Scene.At(MI + "MissionenOelfleck/Einfach/position_" + i.ToString("00"), ortPos[13 + i % 11] + MRing(i, 30, 30f, 0.5f));

		// Automatic fire alarms: a detector and its reset switch beside burnable objects (so a real fire can break out near them).
		var bma = Scene.Add<MissionBMA>("Missionen");
		bma.einsatzbefehle = Scene.Clips("vocal_einsatzbefehl_bma", 4, 3f);
		bma.einsatzbehltexte = new[] { "ID_ALARMBEFEHL_EINSATZTYP_BMA_01", "ID_ALARMBEFEHL_EINSATZTYP_BMA_02", "ID_ALARMBEFEHL_EINSATZTYP_BMA_LIEBLING_01", "ID_ALARMBEFEHL_EINSATZTYP_BMA_LIEBLING_02" };
		bma.einsatzabmelden = Scene.Clips("vocal_einsatzabmelden_bma", 4, 3f);
		int b = 1;
		foreach (var near in new[] { "KARTON_01", "VENT_1A", "SICHERUNGSKASTEN_01", "BAR_TISCH_GROSS", "KOFFER_01", "HANGAR_KLEIN_INSIDE" })
		{
			// These are bma_01 to bma_06, each 6 m along x from the burnable object it watches.
			var m = MLook(Scene.At(MI + "MissionenBMA/bma_0" + b++, Scene.Obj("Brandobjekte/" + near).transform.position + new Vector3(6f, 0f, 0f)));
			MLook(MKid(MKid(m, "rauchmelder", new Vector3(0f, 3f, 0f)), "flare_gruen", Vector3.zero));
			// Find recovers the detector made one line up, because the nested call kept only its
			// flare. A green and a red flare hang on the detector, and a red one 1.4 m above the
			// switch.
			MLook(MKid(m.transform.Find("rauchmelder").gameObject, "flare_rot", Vector3.zero));
			MLook(MKid(MKid(m, "rauchmelderSchalter", new Vector3(1.5f, 0f, 0f)), "flare_rot", new Vector3(0f, 1.4f, 0f)));
		}

		// Refuelling watch: three tankers and the two fires as templates, the stands of the 707s and 757s at the terminals and on the apron.
		var tank = Scene.Add<MissionTanksicherung>("Missionen");
		tank.sampleListEinsatzbefehlEinsatztyp = Scene.Clips("vocal_einsatztyp_betankungssicherung", 2, 3f);
		tank.pos707 = new Transform[3]; tank.pos757 = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			// Stand i of each type lies at ortPos[13 + i], the 707's 25 m to one side along x and
			// the 757's 25 m to the other.
			tank.pos707[i] = Scene.At(MI + "MissionenTanksicherung/stand_707_0" + (i + 1), ortPos[13 + i] + new Vector3(-25f, 0f, 0f)).transform;
			tank.pos757[i] = Scene.At(MI + "MissionenTanksicherung/stand_757_0" + (i + 1), ortPos[13 + i] + new Vector3(25f, 0f, 0f)).transform;
			var tw = MLook(Scene.Obj(MI + "MissionenTanksicherung/Tankwagen_0" + (i + 1)));
			MBurn(tw, FT.TANKWAGEN);
			MLook(MKid(tw, "markierung", new Vector3(-4f, 0.05f, 0f)));
			// The tankers, with their fire and ground marker, are inactive templates.
			tw.SetActive(false);
		}
		MBurn(Scene.Obj(MI + "MissionenTanksicherung/fire707"), FT.TANKSICHERUNG_707).gameObject.SetActive(false);
		MBurn(Scene.Obj(MI + "MissionenTanksicherung/fire757"), FT.TANKSICHERUNG_757).gameObject.SetActive(false);

		// Engine fire, overheated landing gear, emergency landing: the planes come from the airport traffic; here the texts, voices, fans and markers.
		var tw2 = Scene.Add<MissionTriebwerkbrand>("Missionen");
		tw2.vocalEinsatzTypFrachtmaschine = Scene.Clips("vocal_triebwerkbrand_fracht", 2, 3f);
		tw2.vocalEinsatzTypLinienmaschine = Scene.Clips("vocal_triebwerkbrand_linie", 2, 3f);
		tw2.vocalEinsatzTypPassagiermaschine = Scene.Clips("vocal_triebwerkbrand_passagier", 2, 3f);
		tw2.textEinsatzTypFrachtmaschine = new[] { "ID_ALARMBEFEHL_EINSATZTYP_TRIEBWERKBRAND_LINKS_FRACHTMASCHINE", "ID_ALARMBEFEHL_EINSATZTYP_TRIEBWERKBRAND_RECHTS_FRACHTMASCHINE" };
		tw2.textEinsatzTypLinienmaschine = new[] { "ID_ALARMBEFEHL_EINSATZTYP_TRIEBWERKBRAND_LINKS_LINIENMASCHINE", "ID_ALARMBEFEHL_EINSATZTYP_TRIEBWERKBRAND_RECHTS_LINIENMASCHINE" };
		tw2.textEinsatzTypPassagiermaschine = new[] { "ID_ALARMBEFEHL_EINSATZTYP_TRIEBWERKBRAND_LINKS_PASSAGIERMASCHINE", "ID_ALARMBEFEHL_EINSATZTYP_TRIEBWERKBRAND_RECHTS_PASSAGIERMASCHINE" };
		tw2.vocalEntwarnung = Scene.Clip("vocal_entwarnung_triebwerk", 3f);
		var fw = Scene.Add<MissionFahrwerkueberhitzung>("Missionen");
		fw.vocalEinsatzTypFrachtmaschine = Scene.Clip("vocal_fahrwerk_fracht", 3f); fw.textEinsatzTypFrachtmaschine = "ID_ALARMBEFEHL_EINSATZTYP_FAHRWERK_FRACHTMASCHINE";
		fw.vocalEinsatzTypLinienmaschine = Scene.Clip("vocal_fahrwerk_linie", 3f); fw.textEinsatzTypLinienmaschine = "ID_ALARMBEFEHL_EINSATZTYP_FAHRWERK_LINIENMASCHINE";
		fw.vocalEinsatzTypPassagiermaschine = Scene.Clip("vocal_fahrwerk_passagier", 3f); fw.textEinsatzTypPassagiermaschine = "ID_ALARMBEFEHL_EINSATZTYP_FAHRWERK_PASSAGIERMASCHINE";
		fw.vocalEntwarnung = Scene.Clip("vocal_entwarnung_fahrwerk", 3f);
		for (int i = 1; i <= 3; i++)
		{
			MLook(MKid(MLook(Scene.Obj(MI + "MissionenFahrwerkueberhitzung/druckventilator" + i)), "luefter", new Vector3(0f, 0.5f, 0f)));
			MLook(Scene.Obj(MI + "MissionenFahrwerkueberhitzung/markierung_rot" + i));
			MLook(Scene.Obj(MI + "MissionenFahrwerkueberhitzung/markierung_gruen" + i));
		}
		string[] models = { "frachtmaschine_757", "frachtmaschine_antonov", "notlandung", "passagiermaschine_707", "passagiermaschine_747", "passagiermaschine_a320", "passagiermaschine_bae", "privatjet_01", "privatjet_02" };
		// This array runs index for index with models, so both must keep the same length and
		// order.
		FT[] bodies = { FT.TRIEBWERKBRAND_LINKS_757, FT.TRIEBWERKBRAND_LINKS_ANTONOV, FT.NOTLANDUNG_757, FT.TRIEBWERKBRAND_LINKS_707, FT.TRIEBWERKBRAND_LINKS_747,
			FT.TRIEBWERKBRAND_LINKS_A320, FT.TRIEBWERKBRAND_LINKS_BAE, FT.TRIEBWERKBRAND_LINKS_PRIVATJET1, FT.TRIEBWERKBRAND_LINKS_PRIVATJET2 };
		for (int i = 0; i < models.Length; i++) MBurn(Scene.Obj("AI_Flugzeuge/Flugzeuge/" + models[i] + "/body_main"), bodies[i]);	// the plane models the airport traffic copies
		var nl = Scene.Add<MissionNotlandung>("Missionen");
		nl.vocalEinsatzTyp = Scene.Clip("vocal_notlandung", 3f); nl.textEinsatzTyp = "ID_ALARMBEFEHL_EINSATZTYP_NOTLANDUNG";
		Scene.Add<SfxVolumeSet>("DynamicSoundEffects/sfx_flugzeug_rutscht");	// the sliding plane's sound fades through it

		// Cabin fire in an A320 and the four crashes: "location" markers (with the runway each one closes) and the wreck as inactive templates under baseSetup.
		Scene.Add<MissionKabinenbrandA320>("Missionen");
		for (int i = 0; i < 3; i++)
			MKid(Scene.Obj(MI + "MissionenKabinenbrand"), "location", MOrt(fern[i], 40f), typeof(EinsatzRollfeldBlock)).GetComponent<EinsatzRollfeldBlock>().RollfeldToBlock = (EinsatzRollfeldBlock.Rollfeld)i;
		MBurn(MLook(Scene.Obj(MI + "MissionenKabinenbrand/baseSetup/flugzeug_main")), FT.KABINENBRAND_A320_01);
		// It is deactivated only after its parts are set up, so the template stays hidden.
		Scene.Obj(MI + "MissionenKabinenbrand/baseSetup").SetActive(false);
		Scene.Add<MissionCrashHeli>("Missionen");
		Scene.Add<MissionCrashPassagiermaschine>("Missionen");
		Scene.Add<MissionCrashSportmaschine>("Missionen");
		Scene.Add<MissionCrashFrachtmaschine>("Missionen");
		MCrash("MissionenCrashHeli", FT.CRASH_HELI_PART1, 6, "PARKHAUS TANKLAGER HOTEL");
		MCrash("MissionenCrash747", FT.CRASH_747_PART1, 10, "VORFELD HOTEL FRACHTZENTRUM");
		MCrash("MissionenCrashSportflugzeug", FT.CRASH_SPORTFLUGZEUG_PART1, 6, "FRACHTZENTRUM PARKHAUS VORFELD");
		MCrash("MissionenCrashAntonov", FT.CRASH_ANTONOV_PART1, 5, "TANKLAGER VORFELD PARKHAUS");

		// Leaking barrels, container and suitcase (hazmat): six locations each (beside these places) with the liquid, the marker for the pump and the pump.
		Scene.Add<MissionAuslaufendeFaesser>("Missionen").MAX_LOCATIONS = 6;
		Scene.Add<MissionAuslaufendeContainer>("Missionen").MAX_LOCATIONS = 6;
		Scene.Add<MissionAuslaufendeKoffer>("Missionen").MAX_LOCATIONS = 6;
		string[] abc = { "MissionenAuslaufendeFaesser", "MissionenAuslaufendeContainer", "MissionenAuslaufendeKoffer" };
		string[] abcOrte = { "TANKLAGER WERKSTATT HANGAR FRACHTZENTRUM PARKHAUS HOTEL", "FRACHTZENTRUM VORFELD GEPAECKHALLE HANGAR TANKLAGER WERKSTATT",
			"TERMINAL_A TERMINAL_B GEPAECKHALLE HOTEL PARKHAUS VORFELD" };
		for (int m = 0; m < 3; m++)
			for (int i = 1; i <= 6; i++)
			{
				string loc = MI + abc[m] + "/location_0" + i;
				// Each mission's i-th place comes from its own list of six. MRing(m, 3, 12f) sets
				// the three missions a third of a turn apart on a 12 m circle, so a place used by
				// two of them, such as HANGAR or GEPAECKHALLE, keeps their locations 20.8 m apart.
				Scene.At(loc, MOrt(abcOrte[m].Split(' ')[i - 1]) + MRing(m, 3, 12f));
				MLook(MKid(loc + "/object_main", 0f, 0f, 0f));
				// The barrels' liquid hangs under the barrel itself. For the container and the
				// suitcase it sits directly under the location.
				MLook(MKid(loc + (m == 0 ? "/object_main/fluessigkeit" : "/fluessigkeit"), 1.5f, 0.05f, 0f));
				MLook(MKid(loc + "/markierung", 2.5f, 0.05f, 1.5f));
				MLook(MKid(loc + "/pumpe_fass", 2.5f, 0f, 1.5f));
				MLook(MKid(loc + "/pumpe_fass/schlauch", -0.5f, 0f, 0f));
			}

		// Rescue: the victims and the paramedic, the victims' places on the hangar roofs and inside (offsets in the burning hangar).
		Scene.Add<MissionBergung>("Missionen");
		MLook(Scene.Obj(MI + "MissionenBergung/opfer"));
		MLook(Scene.Obj(MI + "MissionenBergung/opfer_liegend"));
		MLook(Scene.Obj(MI + "MissionenBergung/sanitaeter", typeof(Animation)));
		for (int i = 1; i <= 8; i++)
		{
			// Roof places are 8 m apart on the large hangar (x −20 to 36, 15 m up) and 4 m apart
			// on the small one (x −14 to 14, 9 m up).
			MKid(MI + "MissionenBergung/dlk_opferpos_hangar_gross_0" + i, -28f + 8f * i, 15f, 20f);
			MKid(MI + "MissionenBergung/dlk_opferpos_hangar_klein_0" + i, -18f + 4f * i, 9f, 12f);
		}
		for (int i = 1; i <= 5; i++)
		{
			// Ground places run from x −12 to 20 m in the large hangar and from −8 to 12 m in the
			// small one.
			MKid(MI + "MissionenBergung/opfer_tlf_hangar_gross_0" + i, -20f + 8f * i, 0f, -10f);
			MKid(MI + "MissionenBergung/opfer_tlf_hangar_klein_0" + i, -12f + 4f * i, 0f, -6f);
		}

		// Radioactive barrels in a burning hangar (no alarm starts it: MissionRadioaktiveObjete.initMission): the tick mark it copies.
		Scene.Add<MissionRadioaktiveObjete>("Missionen");
		MLook(Scene.Obj(MI + "MissionenRadioaktiveObjekte/haekchen")).SetActive(false);
	}

	// A crash site: three locations (no runway, runway 06/24, runway 14L/32R) 50 m beyond these places, each with the places of the parts and of the
	// explosion, and the wreck as inactive templates: the burning parts and an explosive charge that goes off as soon as the first part burns.
	static void MCrash(string holder, FT part1, int parts, string orte)
	{
		var h = Scene.Obj(MI + holder);
		for (int i = 0; i < 3; i++)
		{
			// orte needs at least three words. Location i takes the i-th word and closes runway
			// value i.
			var loc = MKid(h, "location", MOrt(orte.Split(' ')[i], 50f), typeof(EinsatzRollfeldBlock));
			loc.GetComponent<EinsatzRollfeldBlock>().RollfeldToBlock = (EinsatzRollfeldBlock.Rollfeld)i;
			// Parts sit in rows of four, 6 m apart. With 10 parts, 1–4 are at z 0, 5–8 at z 6 and
			// 9–10 at z 12.
			for (int k = 1; k <= parts; k++) MKid(loc, "crash_part" + k, new Vector3(6f * ((k - 1) % 4), 0f, 6f * ((k - 1) / 4)));
			MKid(loc, "explosion", new Vector3(3f, 0f, -3f));
		}
		var setup = Scene.Obj(MI + holder + "/baseSetup");
		// Part k takes the k-th type from part1 on, so each crash's part types must follow one
		// another in the enum.
		for (int k = 1; k <= parts; k++) MBurn(MLook(Scene.Obj(MI + holder + "/baseSetup/crash_part" + k)), part1 + (k - 1));
		MBlast(Scene.Obj(MI + holder + "/baseSetup/explosion"), FT.EXPLOSION, 4f, true);
		setup.SetActive(false);
	}

	// ---- the player's equipment ----
	static void EquipmentObjects()
	{
		// The hand-held tools in front of the camera (HUDArmsObjects hands the three nozzles to the fire system, which hangs them on the camera:
		// their places here, with HUD_objects at the origin, are their places before the camera).
		var arms = Scene.Add<HUDArmsObjects>("HUD_objects");
		arms.textureArmNormal = Scene.Tex("hud_arm_normal");
		arms.textureArmABCSchutz = Scene.Tex("hud_arm_abcschutz");
		arms.materialHudArme = Scene.Mat("hud_arme");
		foreach (var p in ("hud_hochdruckreiniger/arm_hochdruckreiniger hud_feuerloescher/arm_rechts hud_holstrahlrohr_an/griff/arm_rechts hud_holstrahlrohr_aus/griff/arm_rechts " +
			"hud_person_bergen/arm hud_absperrhut/arm_links hud_absperrhut/arm_rechts hud_besen_an/arm_links hud_besen_aus/arm_links hud_bindemittel_an/arm_links " +
			"hud_bindemittel_an/arm_rechts hud_bindemittel_aus/arm_links hud_bindemittel_aus/arm_rechts hud_bleibehaelter/arm_links hud_bleibehaelter/arm_rechts " +
			"hud_geigerzaehler/arm_rechts hud_geigerzaehler/glass hud_geigerzaehler/zeiger hud_pumpe/arm_links hud_druckventilator/luefter hud_druckventilator/arm_links " +
			"hud_druckventilator/arm_rechts hud_atemluftflasche/arm_links hud_atemluftflasche/arm_rechts hud_schraubenschluessel").Split(' '))
			MLook(Scene.Obj("HUD_objects/" + p));
		MKid("HUD_objects/hud_hochdruckreiniger/duese", 0.25f, -0.3f, 0.9f);
		MKid("HUD_objects/hud_feuerloescher/arm_links/duese", -0.2f, -0.3f, 0.8f);
		MKid("HUD_objects/hud_holstrahlrohr_an/duese", 0.2f, -0.25f, 1f);
		var hdr = Scene.Obj("HUD_objects/hud_hochdruckreiniger");
		hdr.AddComponent<AudioSource>().clip = Scene.Clip("sfx_hochdruckreiniger_start", 1.7f);
		var run = hdr.AddComponent<AudioSource>(); run.clip = Scene.Clip("sfx_hochdruckreiniger_run", 4f); run.loop = true;
		// Both sources, the start sound and the running loop, are kept from playing by themselves
		// when the object is enabled.
		foreach (var a in hdr.GetComponents<AudioSource>()) a.playOnAwake = false;
		Scene.Sound("HUD_objects/hud_schraubenschluessel", 14f);	// the repair lasts while this plays
		Scene.Sound("HUD_objects/hud_feuerloescher", 4f).loop = true;
		Scene.Sound("HUD_objects/hud_holstrahlrohr_an", 4f).loop = true;
		Scene.Sound("HUD_objects/hud_geigerzaehler", 2f).loop = true;

		// What the player takes and puts back in the station: the cleaners in the wash hall, the tool at the workbench, the extinguisher and
		// breathing-air racks in the vehicle hall, the cone template.
		arms.sceneObjectHochdruckreiniger1 = MLook(Scene.At("Geraetschaften/hochdruckreiniger_01", new Vector3(219f, 0.5f, 95f)));
		arms.sceneObjectHochdruckreiniger2 = MLook(Scene.At("Geraetschaften/hochdruckreiniger_02", new Vector3(225f, 0.5f, 95f)));
		arms.sceneObjectWerkzeug = MLook(Scene.At("Geraetschaften/werkzeug", new Vector3(212f, 1f, 101f)));
		arms.sceneObjectLagerFeuerloescher = MLook(Scene.At("Geraetschaften/lager_feuerloescher", new Vector3(182f, 1f, 97f)));
		arms.sceneObjectLagerAtemluftflasche = MLook(Scene.At("Geraetschaften/lager_atemluftflasche", new Vector3(186f, 1f, 97f)));
		MLook(Scene.Obj("Geraetschaften/absperrhut", typeof(Absperrhut))).SetActive(false);
		MLook(Scene.Obj("Feuerwache/colmesh_waschradius")).transform.position = new Vector3(222f, 0.05f, 92f);

		// Metal detector gates at the terminal's security check, the radio in the command car's cockpit.
		for (int i = 1; i <= 2; i++)
		{
			// The two gates stand 4 m apart, at z 226 and 230.
			var gate = MLook(Scene.At("Terminal/Sicherheitskontrolle/metaldetector_0" + i, new Vector3(470f, 0f, 222f + 4f * i), typeof(MetalDetector)));
			MKid(gate, "light", new Vector3(0f, 1.4f, 0f), typeof(Light)).GetComponent<Light>().range = 3f;
		}
		// The radio gets two blank materials.
		MLook(MKid(FZ + "Florian1_Einsatzleitung/funkgeraet", 0.3f, 1.2f, 1.5f, typeof(BOSFunkgeraet)), 2);

		// The ABC robot (the EMF carries it and sets it down): its body's box, tracks, four wheels, the turning axle with two arms, the hand that takes samples.
		string R = FZ + "ABC_Roboter";
		var rob = Scene.At(R, new Vector3(204f, 0.1f, 76f), typeof(Rigidbody), typeof(RoboterKetten));
		rob.GetComponent<Rigidbody>().mass = 150f;
		var ketten = rob.GetComponent<RoboterKetten>();
		ketten.material = Scene.Mat("roboter_ketten"); ketten.textures = MTex("roboter_kette", 4); ketten.normalMaps = MTex("roboter_kette_normal", 4);
		// The box is 0.6 × 0.2 × 1 m around body_main, 0.15 m above the robot's origin.
		MLook(MKid(R + "/body_main", 0f, 0.15f, 0f, typeof(BoxCollider))).GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.2f, 1f);
		var rc = rob.AddComponent<RoboterControl>();
		rc.engineSound = rob.AddComponent<AudioSource>(); rc.engineSound.clip = Scene.Clip("sfx_roboter_motor", 3f); rc.engineSound.loop = true;
		rc.jointSound = rob.AddComponent<AudioSource>(); rc.jointSound.clip = Scene.Clip("sfx_roboter_gelenk", 2f); rc.jointSound.loop = true;
		// Neither sound plays by itself, and both loop once started.
		rc.engineSound.playOnAwake = rc.jointSound.playOnAwake = false;
		rc.centerOfMass = MKid(R + "/centerOfMass", 0f, 0.1f, 0f).transform;
		// Each wheel sits as high as its radius, 0.15 m, and the four are ±0.35 m sideways and
		// ±0.4 m along the body.
		WheelCollider Wheel(string n, float x, float z) { var w = MKid(R + "/" + n, x, 0.15f, z, typeof(WheelCollider)).GetComponent<WheelCollider>(); w.radius = 0.15f; return w; }
		rc.wheelColliderFL = Wheel("wheel_fl", -0.35f, 0.4f); rc.wheelColliderFR = Wheel("wheel_fr", 0.35f, 0.4f);
		rc.wheelColliderRL = Wheel("wheel_rl", -0.35f, -0.4f); rc.wheelColliderRR = Wheel("wheel_rr", 0.35f, -0.4f);
		MKid(R + "/body_main/camera_target", 0f, 0.5f, 0f);
		MLook(MKid(R + "/body_main/hauptachse", 0f, 0.25f, 0.1f));
		MLook(MKid(R + "/body_main/hauptachse/arm1", 0f, 0.15f, 0.1f));
		MLook(MKid(R + "/body_main/hauptachse/arm1/arm2", 0f, 0.6f, 0.3f));
		MKid(R + "/body_main/hauptachse/arm1/arm2/scheinwerfer", 0f, 0.1f, 0.4f, typeof(Light));
		MKid(R + "/body_main/hauptachse/arm1/arm2/camera_pos", 0f, 0.15f, 0.3f);
		MLook(MKid(R + "/body_main/hauptachse/arm1/arm2/hand", 0f, 0f, 0.6f));
		MKid(R + "/body_main/hauptachse/arm1/arm2/hand/hand_pos", 0f, 0f, 0.2f);
	}
}
