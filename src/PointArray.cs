/*
 * Holds a list of world points with a display colour. It can drop the points onto the ground, save
 * and load them in a versioned binary file, and check them against a pathfinding navigation mesh.
 * The file holds the version string, four colour bytes in RGBA order, a 32-bit count and then x,
 * y, z floats for each point; LoadFromFile reads the fields in the same order SaveToFile writes
 * them. TestNavMesh needs a scene object named "A*" with an AstarPath component whose graphs are
 * loaded.
 */
using UnityEngine;
using System.IO;

public class PointArray : MonoBehaviour {

    private const string FILE_VERSION = "Version 1.0";

    public Vector3[] points;
    public Color color = Color.blue;
    public LayerMask groundLayers = 1;

    public int Count {
        // A null array counts as empty, so Count is 0 after Clear.
        get { return points != null ? points.Length : 0; }
    }

    public Vector3 this[int index] {
        get { return points[index]; }
        set { points[index] = value; }
    }

    public void Clear() {
        points = null;
    }

    public void RestOnGround(bool useRaycast = false) {
        if (points == null) {
            return;
        }

        if (useRaycast) {
            int movedPoints = 0;
            for (int i = 0; i < points.Length; i++) {

                RaycastHit hit;
                // The ray starts 0.1 above the point and reaches 10.1 down, so ground from 0.1
                // above to 10 below the point is found; points without a hit keep their height.
                if (Physics.Raycast(points[i] + 0.1f * Vector3.up, Vector3.down, out hit, 10.1f, (int)groundLayers)) {
                    points[i].y = hit.point.y;
                    movedPoints++;
                }

                Debug.Log("Moved " + movedPoints + " points.");
            }
        } else {
            for (int i = 0; i < points.Length; i++) {
                // Without raycasting, every point is put on the plane y = 0.
                points[i].y = 0.0f;
            }
        }
    }

    public bool LoadFromFile(string filename) {
        using (FileStream stream = new FileStream(filename, FileMode.Open)) {
            if (stream == null) {
                return false;
            }

            BinaryReader reader = new BinaryReader(stream);
            using (reader) {
                if (reader == null) {
                    return false;
                }

                string fileVersion = reader.ReadString();
                // On a version mismatch it returns false before anything is assigned, so color and
                // points keep their old values.
                if (fileVersion != FILE_VERSION) {
                    reader.Close();
                    return false;
                }

                Color32 color32 = new Color32();
                color32.r = reader.ReadByte();
                color32.g = reader.ReadByte();
                color32.b = reader.ReadByte();
                color32.a = reader.ReadByte();
                color = color32;

                int pointCount = reader.ReadInt32();

                // The array is replaced only after the header has been read; a file with fewer
                // floats than the count makes ReadSingle throw.
                points = new Vector3[pointCount];
                for (int i = 0; i < pointCount; i++) {
                    float x = reader.ReadSingle();
                    float y = reader.ReadSingle();
                    float z = reader.ReadSingle();
                    points[i] = new Vector3(x, y, z);
                }

                reader.Close();
            }
        }

        return true;
    }

	public bool SaveToFile(string filename)
	{
	    using (FileStream stream = new FileStream(filename, FileMode.Create)) {
			if (stream == null) {
				return false;
			}

			BinaryWriter writer = new BinaryWriter(stream);
			using (writer) {
				if (writer == null) {
					return false;
				}
				
				writer.Write(FILE_VERSION);

				// Converting to Color32 rounds each channel to a byte, so a colour that is saved
				// and reloaded may differ slightly.
				Color32 c32 = (Color32)color;
				writer.Write(c32.r);
				writer.Write(c32.g);
				writer.Write(c32.b);
				writer.Write(c32.a);

			    writer.Write(Count);
			    for (int i = 0; i < Count; i++) {
			        writer.Write(points[i].x);
			        writer.Write(points[i].y);
			        writer.Write(points[i].z);
			    }
			}
		}
		return true;
	}

	//returns -1 if no problem arise, otherwise returns the first point which is an issue
	public int TestNavMesh(int graphIndex)
	{
		var astarPath = GameObject.Find("A*").GetComponent<AstarPath>();
		if(astarPath == null || astarPath.graphs == null || graphIndex >= astarPath.graphs.Length)
		{
			Debug.Log ("Test failed! Please make sure the NavMesh has been loaded.");
			return -1;
		}
		
		var graph = astarPath.graphs[graphIndex] as Pathfinding.RecastGraph;
		
		// One counter per area id; ids outside 0 to 255 are not counted, so they can never become
		// the majority.
		int[] areaPointCount = new int[256];
		{
			for(int i=0; i<256; ++i)
				areaPointCount[i] = 0;
		}
		{
			for (int i = 0; i < points.Length; i++) 
			{
				int area = AIUtility.GetNavMeshAreaOfPoint(graph, points[i]);
				if(area >= 0 && area <= 255)
					++areaPointCount[area];
			}
		}
		
		int majorArea = 0;
		int majorAreaCount = areaPointCount[0];
		// Strict greater-than keeps the lowest id on a tie; for example, points in areas 2, 2, 3,
		// 2, 3 give majority area 2.
		for(int i=1; i<256; ++i)
		{
			if(areaPointCount[i] > majorAreaCount)
			{
				majorArea = i;
				majorAreaCount = areaPointCount[i];
			}
		}
		
		// Returns the first index that is off the mesh or lies in another area; with the areas in
		// the example above it returns 2.
		for (int i = 0; i < points.Length; i++) 
		{
			if(!AIUtility.IsPointOnNavMesh(graph, points[i]))
			{
				Debug.Log(gameObject.name + ": Point with index " + i + " is outside the navigation mesh!");
				return i;
			}

			int area = AIUtility.GetNavMeshAreaOfPoint(graph, points[i]);
			if(area != majorArea)
			{
				Debug.Log(gameObject.name + ": Point with index " + i + " is inside area " + area + " (most are in area " + majorArea + ").");
				return i;
			}
		}
		
		Debug.Log(gameObject.name + ": Everything is OK.");
		return -1;
	}
}
