// Stand-in for Unity 4's UnityEngine.Random (engine stand-in; no Unity here).
using System;

namespace UnityEngine
{
	// Deterministic xorshift128 generator; a fixed start seed keeps runs reproducible.
	public sealed class Random
	{
		static int s_seed;
		static uint sx, sy, sz, sw;

		static Random() { seed = 12345; }

		public static int seed
		{
			get { return s_seed; }
			set
			{
				s_seed = value;
				sx = (uint)value;
				sy = sx * 1812433253u + 1u;
				sz = sy * 1812433253u + 1u;
				sw = sz * 1812433253u + 1u;
				if ((sx | sy | sz | sw) == 0u) sw = 1u;
			}
		}

		static uint Next()
		{
			uint t = sx ^ (sx << 11);
			sx = sy; sy = sz; sz = sw;
			sw = sw ^ (sw >> 19) ^ t ^ (t >> 8);
			return sw;
		}

		// 0..1 inclusive.
		public static float value { get { return (Next() & 0x7FFFFFu) / 8388607f; } }

		// Inclusive of both ends.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// min inclusive, max exclusive (returns min when equal).
		public static int Range(int min, int max)
		{
			if (min < max) return min + (int)(Next() % (uint)((long)max - min));
			if (min > max) return min - (int)(Next() % (uint)((long)min - max));
			return min;
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
				return v;
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				Vector2 v;
				do v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
				return v;
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				Vector3 v;
				do v = insideUnitSphere; while (v.sqrMagnitude < 1e-6f);
				return v.normalized;
			}
		}

		public static Quaternion rotation
		{
			get
			{
				// uniform: random point of the 4D unit sphere
				Vector4 v;
				do v = new Vector4(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f || v.sqrMagnitude < 1e-6f);
				v = v.normalized;
				return new Quaternion(v.x, v.y, v.z, v.w);
			}
		}
	}
}
