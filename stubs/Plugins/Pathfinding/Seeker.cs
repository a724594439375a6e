// Stand-in for the A* Pathfinding Project 3.0.x Seeker component (no Unity here): requested paths are computed and called back in LateUpdate.
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class Seeker : MonoBehaviour
{
	public OnPathDelegate pathCallback;
	Path pending;
	OnPathDelegate pendingCallback;
	static readonly List<Seeker> queue = new List<Seeker>();

	// A newer request replaces one not yet computed, as in A*.
	public Path StartPath(Path p, OnPathDelegate callback = null, int graphMask = -1)
	{
		if (p.nnConstraint == null) p.nnConstraint = NNConstraint.Default;
		p.nnConstraint.graphMask = graphMask;
		pending = p;
		pendingCallback = callback;
		if (!queue.Contains(this)) queue.Add(this);
		return p;
	}

	// Any Seeker's LateUpdate, or AstarPath's, serves the whole queue: like A*, a disabled Seeker still gets its path.
	void LateUpdate() { ProcessQueue(); }

	internal static void ProcessQueue()
	{
		var list = queue.ToArray();
		queue.Clear();
		foreach (var s in list)
		{
			if (s == null || s.pending == null) continue;
			Path p = s.pending;
			var cb = s.pendingCallback;
			s.pending = null; s.pendingCallback = null;
			p.Calculate();
			if (p.callback != null) p.callback(p);
			if (cb != null) cb(p);
			if (s.pathCallback != null) s.pathCallback(p);
		}
	}
}
