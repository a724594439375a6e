// Stand-in for the A* Pathfinding Project 3.0.x AstarPath component and its AstarData (graph holder; no Unity here).
using UnityEngine;
using Pathfinding;

public delegate void OnGraphDelegate(AstarPath script);

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;
	public static OnGraphDelegate OnGraphsUpdated;
	public AstarData astarData = new AstarData();
	public NavGraph[] graphs { get { return astarData.graphs; } }

	// Real A* sets active in Awake; here the ctor does it, at AddComponent time, so that earlier Awakes (MainGame's) find it too.
	public AstarPath() { active = this; }
	void OnDestroy() { if (active == this) active = null; }
	void LateUpdate() { Seeker.ProcessQueue(); }

	// Applied at once (A* queues it to its next update), then OnGraphsUpdated fires.
	public void UpdateGraphs(GraphUpdateObject ob)
	{
		foreach (var g in graphs)
			if (g != null && g.nodes != null)
				foreach (var n in g.nodes)
					if (n != null && ob.bounds.Contains(n.position))
						if (ob.modifyTag) n.tags = ob.setTag;
		if (OnGraphsUpdated != null) OnGraphsUpdated(this);
	}
}

namespace Pathfinding
{
	public class AstarData
	{
		public NavGraph[] graphs = new NavGraph[0];

		// Reads the text format described in Graph.cs.
		public void DeserializeGraphs(byte[] bytes)
		{
			graphs = RecastGraph.Parse(System.Text.Encoding.UTF8.GetString(bytes));
		}
	}

	public class GraphUpdateObject
	{
		public Bounds bounds;
		public bool modifyTag;
		public int setTag;
		public GraphUpdateObject() { }
		public GraphUpdateObject(Bounds b) { bounds = b; }
	}
}
