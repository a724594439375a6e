// The levels, built in code where Unity would load a scene: 1 the menu, 2 the main game (level 0, the intro, holds none of our scripts).
using System;
using UnityEngine;

static partial class Levels
{
	public static void Register() { Engine.LevelBuilder = Build; }

	public static void Build(int level)
	{
		Scene.Clear();
		if (level == 1) Menu();
		else if (level == 2)
		{
			MainScene();
			Vehicles();
			Missions();
			World();
		}
	}
}
