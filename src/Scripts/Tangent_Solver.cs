/*
 * Computes per-vertex tangents for a mesh from its positions, normals and UVs and writes them to
 * mesh.tangents. Each triangle adds its UV-derived u and v directions to its three vertices. A
 * second pass makes the summed u direction orthonormal to the normal and stores handedness in w.
 */
using UnityEngine;

public static class TangentSolver 
{
		public static void CalcTangents(Mesh mesh)
		{
			int    vertexCount   = mesh.vertexCount;
			int    triangleCount = mesh.triangles.Length / 3;
			
			Vector3[] Vertices  = mesh.vertices;
			Vector3[] Normals   = mesh.normals;
			Vector2[] UVs       = mesh.uv;

			int[] Triangles = mesh.triangles;
			
			Vector4[] Tangents = new Vector4[vertexCount];

			Vector3[] tan1 = new Vector3[vertexCount];
			Vector3[] tan2 = new Vector3[vertexCount];
			
			int tris = 0;
			for ( int i = 0; i < triangleCount; i ++ ) {
				int i1 = Triangles[tris + 0];
				int i2 = Triangles[tris + 1];
				int i3 = Triangles[tris + 2];
				Vector3 v1 = Vertices[i1];
				Vector3 v2 = Vertices[i2];
				Vector3 v3 = Vertices[i3];
				Vector2 w1 = UVs[i1];
				Vector2 w2 = UVs[i2];
				Vector2 w3 = UVs[i3];

				float x1 = v2.x - v1.x;
				float x2 = v3.x - v1.x;
				float y1 = v2.y - v1.y;
				float y2 = v3.y - v1.y;
				float z1 = v2.z - v1.z;
				float z2 = v3.z - v1.z;

				float s1 = w2.x - w1.x;
				float s2 = w3.x - w1.x;
				float t1 = w2.y - w1.y;
				float t2 = w3.y - w1.y;

				float div = s1 * t2 - s2 * t1;
				// A triangle whose UV edges are degenerate gives div 0; r then becomes 0, so that
				// triangle adds nothing instead of dividing by zero.
				float r = div == 0.0f ? 0.0f : 1.0f / div;

				// Example: positions (0,0,0), (1,0,0), (0,1,0) with the same UVs give s1=1, t2=1,
				// s2=t1=0 and div 1, so sdir is (1,0,0) and tdir is (0,1,0).
				Vector3 sdir = new Vector3((t2 * x1 - t1 * x2) * r, (t2 * y1 - t1 * y2) * r, (t2 * z1 - t1 * z2) * r);
				Vector3 tdir = new Vector3((s1 * x2 - s2 * x1) * r, (s1 * y2 - s2 * y1) * r, (s1 * z2 - s2 * z1) * r);
				
				tan1[i1] += sdir;
				tan1[i2] += sdir;
				tan1[i3] += sdir;
				
				tan2[i1] += tdir;
				tan2[i2] += tdir;
				tan2[i3] += tdir;
				
				tris += 3;
			}

			for ( int i = 0; i < vertexCount; i ++ ) {
				Vector3 n = Normals[i];
				Vector3 t    = tan1[i];
				
				Vector3.OrthoNormalize(ref n, ref t);

				Tangents[i].x = t.x;
				Tangents[i].y = t.y;
				Tangents[i].z = t.z;

				Tangents[i].w = (Vector3.Dot(Vector3.Cross(n, t), tan2[i]) < 0.0f) ? -1.0f : 1.0f;
			}

			mesh.tangents = Tangents;

		}
}
