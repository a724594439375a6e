// Stand-in for the A* Pathfinding Project 3.0.x Pathfinding.Mathfx helpers and the LocalAvoidance component (no Unity here).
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

// Moves its CharacterController; the stand-in does no avoidance between agents.
[RequireComponent(typeof(CharacterController))]
public class LocalAvoidance : MonoBehaviour
{
	public void SimpleMove(Vector3 desiredMovement) { GetComponent<CharacterController>().SimpleMove(desiredMovement); }
}
