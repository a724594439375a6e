using UnityEngine;

static partial class Levels
{
	static void World()
	{
	}
}
