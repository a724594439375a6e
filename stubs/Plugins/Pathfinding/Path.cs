// Stand-in for the A* Pathfinding Project 3.0.x path types (Path, RandomPath, FleePath, NNConstraint, OnPathDelegate; no Unity here).
// Paths are straight: vectorPath = [start, end]. Search lengths are A* costs, 1000 per metre (Int3 precision).
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class NNConstraint
	{
		public int graphMask = -1;
		public bool constrainWalkability = true, walkable = true;
		public static NNConstraint Default { get { return new NNConstraint(); } }
		public static NNConstraint None { get { return new NNConstraint { constrainWalkability = false }; } }
	}

	public class Path
	{
		public Vector3 startPoint, endPoint;
		public Vector3[] vectorPath;
		public bool error;
		public NNConstraint nnConstraint = NNConstraint.Default;
		public OnPathDelegate callback;

		public Path(Vector3 start, Vector3 end, OnPathDelegate callbackDelegate)
		{
			startPoint = start; endPoint = end; callback = callbackDelegate;
		}

		internal virtual void Calculate() { vectorPath = new[] { startPoint, endPoint }; }

		// True if p lies on a walkable node of a graph in the mask, or no such graph has nodes.
		internal bool OnGraph(Vector3 p)
		{
			var graphs = AstarPath.active != null ? AstarPath.active.graphs : null;
			int mask = nnConstraint != null ? nnConstraint.graphMask : -1;
			bool any = false;
			for (int i = 0; graphs != null && i < graphs.Length; i++)
			{
				var g = graphs[i] as RecastGraph;
				if (g == null || g.nodes.Length == 0 || (mask & (1 << i)) == 0) continue;
				any = true;
				if (g.NodeAt(p) != null) return true;
			}
			return !any;
		}
	}

	// Ends (searchLength + up to spread) / 1000 metres away in a random XZ direction, preferring ends on the graph.
	public class RandomPath : Path
	{
		public int searchLength, spread = 5000;
		public float aimStrength;

		public RandomPath(Vector3 start, int length, OnPathDelegate callbackDelegate) : base(start, start, callbackDelegate) { searchLength = length; }

		protected virtual Vector3 Aim() { return Vector3.zero; }

		internal override void Calculate()
		{
			float dist = (searchLength + Random.value * spread) / 1000f;
			Vector3 aim = Aim(), first = startPoint;
			for (int i = 0; i < 9; i++)
			{
				var r = Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.up) * Vector3.forward;
				Vector3 dir;
				if (aim == Vector3.zero) dir = r;
				else if (aimStrength >= 1f) dir = Quaternion.AngleAxis(((i & 1) == 1 ? 22.5f : -22.5f) * ((i + 1) / 2), Vector3.up) * aim;
				else dir = aim * aimStrength + r * (1f - Mathf.Max(aimStrength, 0f));
				dir.y = 0;
				if (dir.sqrMagnitude < 1e-6f) dir = r;
				var end = startPoint + dir.normalized * dist;
				if (i == 0) first = end;
				if (OnGraph(end)) { endPoint = end; base.Calculate(); return; }
			}
			endPoint = first;
			base.Calculate();
		}
	}

	// Ends (searchLength + up to spread) / 1000 metres away from avoidPoint; other directions within 90 degrees if that end is off the graph.
	public class FleePath : RandomPath
	{
		public Vector3 avoidPoint;

		public FleePath(Vector3 start, Vector3 avoid, int length, OnPathDelegate callbackDelegate) : base(start, length, callbackDelegate)
		{
			avoidPoint = avoid; aimStrength = 1f;
		}

		protected override Vector3 Aim()
		{
			var d = startPoint - avoidPoint;
			d.y = 0;
			return d.sqrMagnitude < 1e-6f ? Vector3.zero : d.normalized;
		}
	}
}
