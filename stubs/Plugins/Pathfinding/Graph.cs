// Stand-in for the A* Pathfinding Project 3.0.x graph types (NavGraph, RecastGraph, Node, MeshNode, Polygon; no Unity here).
// Graph data format (the TextAsset "NavMesh/Graph", src/Resources/NavMesh/Graph.txt, read by AstarData.DeserializeGraphs):
//   plain UTF-8 text, one item a line, tokens split by blanks, '#' starts a comment, numbers with '.' as decimal point.
//   g [name]      starts a new graph; graph index = order (lines before the first g go to graph 0)
//   v x y z       a vertex in world metres (y up); indices count from 0 within the graph
//   p i j k ...   a walkable convex polygon of 3+ vertex indices, either winding; fanned into triangles (i j k) (i k l) ...
//   Each triangle is a MeshNode. Nodes sharing an edge are connected; each connected set gets an area number 1, 2, ...
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Pathfinding
{
	public class Node
	{
		public Vector3 position;
		public bool walkable = true;
		public int tags, area;
	}

	public class MeshNode : Node
	{
		public int v1, v2, v3;
	}

	public class NavGraph
	{
		public string name;
		public Node[] nodes = new Node[0];
	}

	public class RecastGraph : NavGraph
	{
		public Vector3[] vertices = new Vector3[0];

		// The walkable node whose triangle holds p (seen from above), or null.
		public MeshNode NodeAt(Vector3 p)
		{
			foreach (var n in nodes)
			{
				var m = n as MeshNode;
				if (m == null || !m.walkable) continue;
				Vector3 a = vertices[m.v1], b = vertices[m.v2], c = vertices[m.v3];
				if (!Polygon.IsClockwise(a, b, c)) { var t = b; b = c; c = t; }
				if (Side(a, b, p) >= 0 && Side(b, c, p) >= 0 && Side(c, a, p) >= 0) return m;	// edges count as inside
			}
			return null;
		}

		static float Side(Vector3 a, Vector3 b, Vector3 c) { return (c.x - a.x) * (b.z - a.z) - (b.x - a.x) * (c.z - a.z); }

		internal static NavGraph[] Parse(string text)
		{
			var graphs = new List<NavGraph>();
			RecastGraph g = null;
			List<Vector3> verts = null;
			List<Node> nodes = null;
			Action close = () => { if (g != null) { g.vertices = verts.ToArray(); g.nodes = nodes.ToArray(); FloodFill(g); } };
			int lineNo = 0;
			foreach (var raw in text.Split('\n'))
			{
				lineNo++;
				var line = raw;
				int hash = line.IndexOf('#');
				if (hash >= 0) line = line.Substring(0, hash);
				var tok = line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
				if (tok.Length == 0) continue;
				if (tok[0] == "g" || g == null)
				{
					close();
					g = new RecastGraph { name = tok[0] == "g" && tok.Length > 1 ? tok[1] : "RecastGraph" };
					verts = new List<Vector3>(); nodes = new List<Node>();
					graphs.Add(g);
					if (tok[0] == "g") continue;
				}
				if (tok[0] == "v" && tok.Length == 4)
					verts.Add(new Vector3(F(tok[1]), F(tok[2]), F(tok[3])));
				else if (tok[0] == "p" && tok.Length >= 4)
				{
					var idx = new int[tok.Length - 1];
					for (int i = 0; i < idx.Length; i++)
					{
						idx[i] = int.Parse(tok[i + 1], CultureInfo.InvariantCulture);
						if (idx[i] < 0 || idx[i] >= verts.Count) throw new FormatException("NavMesh line " + lineNo + ": no vertex " + idx[i]);
					}
					for (int i = 1; i + 1 < idx.Length; i++)
					{
						var n = new MeshNode { v1 = idx[0], v2 = idx[i], v3 = idx[i + 1] };
						n.position = (verts[n.v1] + verts[n.v2] + verts[n.v3]) / 3f;
						nodes.Add(n);
					}
				}
				else throw new FormatException("NavMesh line " + lineNo + ": " + raw.Trim());
			}
			close();
			return graphs.ToArray();
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		// Area = connected component over shared edges, numbered from 1.
		static void FloodFill(RecastGraph g)
		{
			var parent = new int[g.nodes.Length];
			for (int i = 0; i < parent.Length; i++) parent[i] = i;
			Func<int, int> find = null;
			find = i => parent[i] == i ? i : (parent[i] = find(parent[i]));
			var edges = new Dictionary<long, int>();
			for (int i = 0; i < g.nodes.Length; i++)
			{
				var m = (MeshNode)g.nodes[i];
				int[] v = { m.v1, m.v2, m.v3 };
				for (int e = 0; e < 3; e++)
				{
					int a = Math.Min(v[e], v[(e + 1) % 3]), b = Math.Max(v[e], v[(e + 1) % 3]);
					long key = ((long)a << 32) | (uint)b;
					int other;
					if (edges.TryGetValue(key, out other)) parent[find(i)] = find(other); else edges[key] = i;
				}
			}
			var areas = new Dictionary<int, int>();
			for (int i = 0; i < g.nodes.Length; i++)
			{
				int r = find(i), a;
				if (!areas.TryGetValue(r, out a)) areas[r] = a = areas.Count + 1;
				g.nodes[i].area = a;
			}
		}
	}

	public static class Polygon
	{
		// True if a, b, c turn clockwise seen from above (+y), in the XZ plane.
		public static bool IsClockwise(Vector3 a, Vector3 b, Vector3 c)
		{
			return (c.x - a.x) * (b.z - a.z) - (b.x - a.x) * (c.z - a.z) > 0;
		}
	}
}
