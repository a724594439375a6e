/*
 * Stateless static helpers for AI code. They cover angle conversion, signed heading angles,
 * triangle lookups on a recast nav-mesh graph, closing-time estimates, point-to-segment distances,
 * in-place shuffling, a nearest-fire search and a gizmo circle. Only the fire search reads global
 * state, and only the shuffle uses Unity's random generator.
 */
using UnityEngine;
using System;

public static class AIUtility
{
	public static float CosFromDegrees(float angle)
	{
		return Mathf.Cos(Mathf.Deg2Rad* angle);
	}

	public static float DegreesFromCos(float cos)
	{
		return Mathf.Rad2Deg*Mathf.Acos(cos);
	}
	
	/// <summary>
	/// Gives the unsigned angle from a to b, signed by which side of the vertical plane through a
	/// that b lies on. With a forward, b to the right gives +90 and b to the left gives -90. A b
	/// directly behind gives -180.
	/// </summary>
	public static float CalcAngleBetween(Vector3 a, Vector3 b)
	{
		Vector3 horizontalNormal = Vector3.Cross(Vector3.up, a);
		float angle = Vector3.Angle(b, a);
		float sign = Vector3.Dot(b, horizontalNormal) > 0f ? 1f : -1f;
		return sign * angle;
	}
	

	/// <summary>
	/// Scans every node and returns the area of the first triangle containing the point, or -1 if
	/// none does. The winding of each triangle is normalised first, so containment reduces to three
	/// same-direction edge tests.
	/// </summary>
	public static int GetNavMeshAreaOfPoint(Pathfinding.RecastGraph graph, Vector3 point)
	{
		int navMeshArea = -1;

		for (int nodeIndex = 0; nodeIndex < graph.nodes.Length; nodeIndex++)
		{
			Pathfinding.MeshNode node = graph.nodes[nodeIndex] as Pathfinding.MeshNode;
			int vertexIndex1 = node.v1;
			int vertexIndex2 = node.v2;
			int vertexIndex3 = node.v3;
			// enforce clockwise node triangle order
			if (!Pathfinding.Polygon.IsClockwise(graph.vertices[vertexIndex1], graph.vertices[vertexIndex2], graph.vertices[vertexIndex3]))
			{
				int temp = vertexIndex2;
				vertexIndex2 = vertexIndex3;
				vertexIndex3 = temp;
			}

			bool pointOnTriangle = 
				Pathfinding.Polygon.IsClockwise(graph.vertices[vertexIndex1], graph.vertices[vertexIndex2], point) && 
				Pathfinding.Polygon.IsClockwise(graph.vertices[vertexIndex2], graph.vertices[vertexIndex3], point) && 
				Pathfinding.Polygon.IsClockwise(graph.vertices[vertexIndex3], graph.vertices[vertexIndex1], point);
			if (pointOnTriangle)
			{
				navMeshArea = node.area;
				break;
			}
		}
	
		return navMeshArea;
	}
	
	

	/// <summary>
	/// Uses the same triangle test as GetNavMeshAreaOfPoint but stops at the first hit.
	/// </summary>
	public static bool IsPointOnNavMesh(Pathfinding.RecastGraph graph, Vector3 point)
	{
		for (int nodeIndex = 0; nodeIndex < graph.nodes.Length; nodeIndex++)
		{
			Pathfinding.MeshNode node = graph.nodes[nodeIndex] as Pathfinding.MeshNode;
			int vertexIndex1 = node.v1;
			int vertexIndex2 = node.v2;
			int vertexIndex3 = node.v3;
			// enforce clockwise node triangle order
			if (!Pathfinding.Polygon.IsClockwise(graph.vertices[vertexIndex1], graph.vertices[vertexIndex2], graph.vertices[vertexIndex3]))
			{
				int temp = vertexIndex2;
				vertexIndex2 = vertexIndex3;
				vertexIndex3 = temp;
			}

			bool pointOnTriangle = 
				Pathfinding.Polygon.IsClockwise(graph.vertices[vertexIndex1], graph.vertices[vertexIndex2], point) && 
				Pathfinding.Polygon.IsClockwise(graph.vertices[vertexIndex2], graph.vertices[vertexIndex3], point) && 
				Pathfinding.Polygon.IsClockwise(graph.vertices[vertexIndex3], graph.vertices[vertexIndex1], point);
			if (pointOnTriangle)
			{
				return true;
			}
		}
		return false;
	}
	

	/// <summary>
	/// Gives the time of closest approach: the position difference projected onto the
	/// relative-velocity direction, divided by the relative speed. Suppose pos1 is (10,0,0) and at
	/// rest, and pos2 is at the origin moving at (2,0,0). That gives a projection of 10 and a
	/// result of 5. A negative value means the approach lies in the past. A relative speed with
	/// square below 0.001 returns 0.
	/// </summary>
	public static float PredictTimeOfCollision(Vector3 pos1, Vector3 vel1, Vector3 pos2, Vector3 vel2)
	{
		Vector3 velDiff = vel2 - vel1;
		
		float velDiffSqrMag = velDiff.sqrMagnitude;
		if (velDiffSqrMag < 0.001f)
		{
			return 0f;
		}
		
		float velDiffMag = Mathf.Sqrt(velDiffSqrMag);
		Vector3 velDiffDir = velDiff / velDiffMag;
		
		Vector3 posDiff = pos1 - pos2;
		float posDiffProjLength = Vector3.Dot(velDiffDir, posDiff);
		float timeToCollision = posDiffProjLength / velDiffMag;
		
		return timeToCollision;
	}

	public static float PredictTimeOfCollision(Rigidbody a, Rigidbody b)
	{
		return PredictTimeOfCollision(a.position, a.velocity, b.position, b.velocity);
	}

	/// <summary>
	/// normal must be the unit direction from a to b, and length the distance between them. The
	/// projection is clamped to an endpoint. With a at the origin and b at (10,0,0), point (4,3,0)
	/// gives projection 4 and distance 3. Point (-2,0,0) gives distance 2 to a.
	/// </summary>
	public static float PointToSegmentDistance(Vector3 point, Vector3 a, Vector3 b, Vector3 normal, float length)
	{
		Vector3 p = point - a;
		float proj = Vector3.Dot(normal, p);

		if (proj < 0)
		{
			return (point - a).magnitude;
		}
		
		if (proj > length)
		{
			return (point - b).magnitude;
		}

		Vector3 nearestP = a + normal*proj;
		return Vector3.Distance(point, nearestP);
	}
	

	/// <summary>
	/// Same as the overload above, and also returns the nearest point on the segment.
	/// </summary>
	public static float PointToSegmentDistance(Vector3 point, Vector3 a, Vector3 b, Vector3 normal, float length, out Vector3 nearestPoint)
	{
		Vector3 p = point - a;
		float proj = Vector3.Dot(normal, p);

		if (proj < 0)
		{
			nearestPoint = a;
			return (point - a).magnitude;
		}
		
		if (proj > length)
		{
			nearestPoint = b;
			return (point - b).magnitude;
		}

		nearestPoint = a + normal*proj;
		return Vector3.Distance(point, nearestPoint);
	}
	
	
	/// <summary>
	/// projection is clamped to [0, length], so it is the distance along the segment to the nearest
	/// point.
	/// </summary>
	public static float PointToSegmentDistance(Vector3 point, Vector3 a, Vector3 b, Vector3 normal, float length, out float projection)
	{
		Vector3 p = point - a;
		projection = Vector3.Dot(normal, p);

		if (projection < 0)
		{
			projection = 0f;
			return (point - a).magnitude;
		}
		
		if (projection > length)
		{
			projection = length;
			return (point - b).magnitude;
		}

		Vector3 nearestP = a + normal*projection;
		return Vector3.Distance(point, nearestP);
	}

	/// <summary>
	/// A Fisher–Yates shuffle, so every permutation is equally likely if Random.Range is uniform.
	/// Arrays of length 0 or 1 are left unchanged.
	/// </summary>
	public static void ShuffleIntArray(int[] arr)
	{
		// Loops through array backwards and picks random elem smaller than current loop index to swap
		for (int i = arr.Length-1; i >= 1; i--)
		{
			int swapIndex = UnityEngine.Random.Range(0, i+1); // range excludes max
			if (swapIndex != i)
			{
				int tmp = arr[i];
				arr[i] = arr[swapIndex];
				arr[swapIndex] = tmp;
			}
		}
	}
	
	
	/// <summary>
	/// Returns false with a zero position when fire is globally off or the list is null or empty.
	/// Otherwise it picks the entry with averageTemperature above 0 closest to head by squared
	/// distance. It skips nulls and entries without FireObject, and on ties keeps the earlier
	/// entry.
	/// </summary>
	public static bool FindNearestFire(FireWaterSystem fireWaterSystem, GameObject head, out Vector3 firePosition)
	{
		firePosition = Vector3.zero;

		if (GameGlobals.fireActive == false)
		{
			return false;
		}
		
		if (fireWaterSystem.burningObjectsList == null || fireWaterSystem.burningObjectsList.Length == 0)
		{
			return false;
		}

		bool fireFound = false;
		float nearestDistSqr = float.PositiveInfinity;
		
		for (int i = 0; i < fireWaterSystem.burningObjectsList.Length; i++)
		{
			if (fireWaterSystem.burningObjectsList[i] != null)
			{
				FireObject fireObject = fireWaterSystem.burningObjectsList[i].GetComponent<FireObject>();
				
				if (fireObject != null && fireObject.averageTemperature > 0f)
				{
					Vector3 fireTarget = fireObject.transform.position;
					float distSqr = (fireTarget - head.transform.position).sqrMagnitude;
					
					if (distSqr < nearestDistSqr)
					{
						fireFound = true;
						firePosition = fireTarget;
						nearestDistSqr = distSqr;
					}
				}
			}
		}

		return fireFound;
	}

	/// <summary>
	/// Draws a 16-segment polygon in the horizontal plane at position.y. The loop runs 17 times so
	/// that the last point closes the circle.
	/// </summary>
	public static void DrawGizmoCircle(Vector3 position, float radius)
	{
		float coss = 0f;
		float sins = 1f;
		float cosa = Mathf.Sin(Mathf.Deg2Rad* 22.5f);
		float sina = Mathf.Cos(Mathf.Deg2Rad* 22.5f);
		Vector3 pLast = Vector3.zero;
		for (int i=0; i<(360/22.5f)+1; i++)
		{
			Vector3 pNext;
			pNext.x = position.x + radius * -sins;
			pNext.y = position.y;
			pNext.z = position.z + radius * coss;
			if (i > 0)
			{
				Gizmos.DrawLine(pLast, pNext);
			}
			// Angle-difference identities step the angle by 22.5 degrees from the previous sine
			// and cosine, with no trig call per point.
			float x = cosa*sins+sina*coss;
			float z = sina*sins-cosa*coss;
			sins = z;
			coss = x;
			pLast = pNext;
		}
	}
}
