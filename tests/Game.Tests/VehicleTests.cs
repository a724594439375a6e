using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using Mode = GameGlobals.PLAYER_MODE;

public class VehicleTests : IDisposable
{
	readonly ITestOutputHelper output;
	public VehicleTests(ITestOutputHelper o) { output = o; }
	public void Dispose() { Harness.Reset(); }

	[Fact]
	public void ExploreAI()
	{
		var sw = System.Diagnostics.Stopwatch.StartNew();
		AlarmControl alarm = null;
		for (int seed = 1; seed < 20; seed++)
		{
			Day.Start();
			alarm = Day.Get<AlarmControl>("Main");
			UnityEngine.Random.seed = seed;
			alarm.alarmCreateTimer = 0.01f;
			Harness.Frames(2);
			if (alarm.einsatztyp == AlarmControl.EINSATZTYP.BMA) break;
		}
		output.WriteLine("alarm " + alarm.einsatztyp + " " + sw.ElapsedMilliseconds + " target " + GameGlobals.alarmEinsatzort.position);
		var cars = new[] { 1, 2, 3, 4 }.Select(i => GameGlobals.player_fahrzeug_list[i]).ToArray();
		var fc = Day.Get<FeuerwehrmaennerController>("CharactersFeuerwehr");
		for (int f = 0; f < 2000; f += 100)
		{
			Harness.Frames(100);
			fc.vehicleReadyF03 = fc.vehicleReadyF04 = fc.vehicleReadyF05 = true;
			output.WriteLine(f + ":");
			foreach (var c in cars) output.WriteLine("   " + Info(c));
		}
		foreach (var l in Harness.Log) output.WriteLine(l);
		output.WriteLine("time " + sw.ElapsedMilliseconds);
	}

	static string Info(GameObject c)
	{
		var d = c.GetComponent<AIDriverFeuerwehr>();
		var tgt = GameGlobals.alarmEinsatzort.anfahrtspunkte[(int)d.carID];
		string r = c.name + " " + (tgt == null ? "-" : Vector3.Distance(c.transform.position, tgt.position).ToString("f0")) + (d.IsDriving() ? " D" : "") + (d.TargetReached() ? " T" : "") + " v" + c.rigidbody.velocity.magnitude.ToString("f1");
		r += " " + typeof(AIDriverSimple).GetField("m_state", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(d) + " " + c.transform.position;
		if (d.path != null) r += " len " + d.path.GetTotalLength() + " at " + d.path.MapPointToPathDistance(c.transform.position) + " pts " + string.Join(" ", d.path.points.Select(q => q.ToString()));
		r += " sens " + string.Join(",", c.GetComponentsInChildren<AISensor>().Where(z => z.obstacle.type != AIObstacleType.None).Select(z => z.name + ":" + z.obstacle.type + ":" + (z.obstacle.transform == null ? "" : z.obstacle.transform.name) + ":" + z.obstacle.hitDistance.ToString("f1")));
		return r;
	}

	[Theory]
	[InlineData(0)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)] [InlineData(7)] [InlineData(8)] [InlineData(9)] [InlineData(10)]
	public void Explore(int v)
	{
		var sw = System.Diagnostics.Stopwatch.StartNew();
		var vc = Fleet.Start(v);
		output.WriteLine("start " + sw.ElapsedMilliseconds + " vehicle " + GameGlobals.player_vehicle + " " + vc.GetType().Name);
		var t = vc.transform;
		var p0 = t.position;
		Day.Put(t.Find("enter_position1").position);
		Harness.Command("key E");
		output.WriteLine("mode " + GameGlobals.player_mode);
		Harness.Command("key W 60");
		output.WriteLine("moved " + (t.position - p0) + " speed " + vc.currentSpeed + " fuel " + GameGlobals.fahrzeugTankstand[v]);
		Harness.Frames(120);
		output.WriteLine("after stop " + (t.position - p0) + " speed " + vc.currentSpeed);
		Harness.Command("key E");
		output.WriteLine("mode " + GameGlobals.player_mode + " player " + Day.Player.transform.position + " veh " + t.position);
		foreach (var l in Harness.Log) output.WriteLine(l);
		output.WriteLine("time " + sw.ElapsedMilliseconds);
	}
}

// The top rank's day: at the briefing he picks his vehicle (keys 1-9), then the briefing runs to its end.
static class Fleet
{
	static readonly KeyCode[] Pick = { KeyCode.Alpha1, 0, 0, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8, KeyCode.Alpha9 };
	public static VehicleController Start(int vehicle)
	{
		Harness.Reset();
		GameGlobals.neues_spiel = false;
		GameGlobals.skip_tutorial = true;
		GameGlobals.rang = 7;
		Engine.LoadLevelNow(2);
		Harness.Frames(3);
		Day.Get<AlarmControl>("Main").alarmCreateTimer = 320f;
		Harness.Command("key F");
		Harness.Frames(32);
		Harness.Command("key " + Pick[vehicle]);
		Harness.Frames(32);
		for (int i = 0; i < 3; i++) { Harness.Command("key F"); Harness.Frames(32); }
		Assert.Equal(GameGlobals.MAIN_GAME_STATE.TAGESABLAUF, GameGlobals.main_game_state);
		Assert.Equal(vehicle, GameGlobals.player_vehicle);
		return GameGlobals.player_fahrzeug_list[vehicle].GetComponent<VehicleController>();
	}
}
