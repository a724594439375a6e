// Stand-in for the A* Pathfinding Project 3.0.x Pathfinding.Mathfx helpers and the LocalAvoidance component (no Unity here).
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public static class Mathfx
	{
		public static float SqrMagnitudeXZ(Vector3 a, Vector3 b) { float x = a.x - b.x, z = a.z - b.z; return x * x + z * z; }
		public static float MagnitudeXZ(Vector3 a, Vector3 b) { return Mathf.Sqrt(SqrMagnitudeXZ(a, b)); }

		// Position of the foot of point on the line start-end as a factor of start->end (0 = start, 1 = end, unclamped).
		public static float NearestPointFactor(Vector3 lineStart, Vector3 lineEnd, Vector3 point)
		{
			var d = lineEnd - lineStart;
			float sq = d.sqrMagnitude;
			return sq <= 0f ? 0f : Vector3.Dot(point - lineStart, d) / sq;
		}

		// Distance from point to the segment start-end.
		public static float DistancePointSegmentStrict(Vector3 lineStart, Vector3 lineEnd, Vector3 point)
		{
			float t = Mathf.Clamp01(NearestPointFactor(lineStart, lineEnd, point));
			return Vector3.Distance(lineStart + (lineEnd - lineStart) * t, point);
		}
	}
}

// Moves its CharacterController at the wanted velocity, bent sideways from the agents it would come closer to than both radii within delta seconds.
// responability = the share of the dodge this agent takes (0: others dodge it); maxSpeedScale caps the speed at that multiple of the wish.
[RequireComponent(typeof(CharacterController))]
public class LocalAvoidance : MonoBehaviour
{
	public float delta = 0.5f, radius = 0.5f, responability = 0.5f, maxSpeedScale = 1.5f;
	public Vector3 velocity;
	static readonly List<LocalAvoidance> agents = new List<LocalAvoidance>();

	void OnEnable() { if (!agents.Contains(this)) agents.Add(this); }
	void OnDisable() { agents.Remove(this); }

	/// <summary>
	/// This pushes straight sideways by the overlap at closest approach. A*'s LocalAvoidance
	/// instead picks a velocity outside the other agents' velocity obstacles.
	/// </summary>
	public void SimpleMove(Vector3 desiredMovement)
	{
		var v = desiredMovement;
		v.y = 0f;
		var pos = transform.position;
		float t = Mathf.Max(delta, 0.01f);
		if (responability > 0f)
			foreach (var o in agents.ToArray())
			{
				if (o == null) { agents.Remove(o); continue; }
				if (o == this) continue;
				var r0 = o.transform.position - pos;
				var rv = o.velocity - v;
				r0.y = rv.y = 0f;
				float tc = rv.sqrMagnitude > 1e-8f ? Mathf.Clamp(-Vector3.Dot(r0, rv) / rv.sqrMagnitude, 0f, t) : 0f;
				var rel = r0 + rv * tc;	// at the closest approach within delta
				float min = radius + o.radius, dist = rel.magnitude;
				if (dist >= min) continue;
				// dodge sideways (to the right when head-on), keep going forward
				var dir = v.sqrMagnitude > 1e-8f ? v.normalized : (dist > 1e-4f ? rel / dist : Vector3.forward);
				var side = -rel - dir * Vector3.Dot(-rel, dir);
				if (side.magnitude < 0.05f) side = Vector3.Cross(Vector3.up, dir);
				v += side.normalized * ((min - dist) / t * responability);
			}
		float cap = desiredMovement.magnitude * maxSpeedScale;
		if (v.magnitude > cap) v = v.normalized * cap;
		velocity = v;
		GetComponent<CharacterController>().SimpleMove(v);
	}
}
