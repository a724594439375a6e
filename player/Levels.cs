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
			// The airport ground: the casts, character controllers and rigidbodies stand on it.
			Scene.At("Boden", new Vector3(0f, -0.5f, 0f), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(4000f, 1f, 4000f);
			MainScene();
			Vehicles();
			Missions();
			World();
		}
	}
}
