/*
 * Stores a driving route as a polyline of points with a radius, derives a unit direction and a
 * length for each segment, and answers nearest-point queries against it. Segment i runs from point
 * i to point i+1; on a cyclic path one more segment joins the last point back to the first.
 * Precalculate must follow any change to points, because the mapping methods read the normals,
 * lengths and segment count it produces; the create, smooth, ground and load methods call it
 * themselves. Routes can be saved to and loaded from a small binary file and drawn as gizmos
 * during play in the editor.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class AIPath : MonoBehaviour
{
    /// <summary>
    /// First value of a saved file; loading rejects any other string.
    /// </summary>
    private const string FILE_VERSION = "Version 1.0";
    public bool debugDraw;
    public Vector3[] points;
    /// <summary>
    /// Unit direction of each segment from its start point to its end point, filled by
    /// Precalculate.
    /// </summary>
    public Vector3[] normals;
    public float[] lengths;
    public Color color = new Color32(255, 220, 0, 160);
    public bool cyclic = true;
    /// <summary>
    /// Half-width of the route; MapPointToPath reports how far a point lies beyond it.
    /// </summary>
    public float radius = 3f;
    private int m_numSegments;
    private float m_totalLength;
    
    /// <summary>
    /// Gives paths set up in the inspector their segment data; a path without points stays
    /// unprocessed.
    /// </summary>
    public void Awake ()
    {
        if (points != null)
            Precalculate();
    }
    
    public void Clear ()
    {
        points = null;
        normals = null;
        lengths = null;
        m_numSegments = 0;
        m_totalLength = 0f;
    }
    
    public int GetNumPoints ()
    {
        return points == null ? 0 : points.Length;
    }
    
    public int GetNumSegments ()
    {
        return m_numSegments;
    }
    
    public float GetTotalLength ()
    {
        return m_totalLength;
    }
    
    /// <summary>
    /// Copies the list, so later changes to it do not affect the path, then rebuilds the segment
    /// data.
    /// </summary>
    public void CreateFromPointList (List<Vector3> pointList, float radius, bool cyclic)
    {
        this.radius = radius;
        this.cyclic = cyclic;
        points = new Vector3[pointList.Count];
        for (int i=0; i < pointList.Count; ++i)
            points[i] = pointList[i];
        Precalculate();
    }
    
    public void CreateFromPointArray (Vector3[] pointArray, float radius, bool cyclic)
    {
        this.radius = radius;
        this.cyclic = cyclic;
        points = new Vector3[pointArray.Length];
        for (int i=0; i < pointArray.Length; ++i)
            points[i] = pointArray[i];
        Precalculate();
    }
    
    /// <summary>
    /// Flattens every point to height 0 and rebuilds the lengths, which shrink for sloped segments.
    /// </summary>
    public void MovePointsToGround ()
    {
        if (points != null)
        {
            for (int i=0; i < points.Length; ++i)
                points[i].y = 0f;
            Precalculate();
        }
    }
    
    /// <summary>
    /// Tests every segment and returns the closest point found, with its segment index and
    /// direction. outside is the distance to that point minus radius: with radius 3, a point 5
    /// units away gives 2, and a negative value means inside. With no segments it returns the
    /// origin with segment -1.
    /// </summary>
    public Vector3 MapPointToPath (Vector3 point, out AIPathInfo pathInfo)
    {
        Vector3 result = Vector3.zero;
        float minDist = float.MaxValue;
        pathInfo.segment = -1;
        pathInfo.tangent = Vector3.zero;
        for (int i=0; i < m_numSegments; ++i)
        {
            // find pos on outward normal line from point to path
            Vector3 closestPoint;
            float dist = AIUtility.PointToSegmentDistance(point, points[i], points[(i+1)%points.Length],
                                                       normals[i], lengths[i], out closestPoint);
            if (dist < minDist)
            {
                minDist = dist;
                result = closestPoint;
                pathInfo.segment = i;
                pathInfo.tangent = normals[i];
            }
        }
        pathInfo.outside = (result - point).magnitude - radius;
        return result;
    }
   
    /// <summary>
    /// Same as MapPointToPath, but only over segments current-lookBack up to current+lookAhead-1,
    /// wrapped around the segment count. Example: with 10 segments, current 0, lookBack 2 and
    /// lookAhead 3, it checks segments 8, 9, 0, 1 and 2. The wrap happens on non-cyclic paths too.
    /// </summary>
    public Vector3 MapPointToPathFast (Vector3 point, int current, int lookBack, 
                                       int lookAhead, out AIPathInfo pathInfo)
    {
        Vector3 result = Vector3.zero;
        float minDist = float.MaxValue;
        pathInfo.segment = -1;
        pathInfo.tangent = Vector3.zero;
        int start = current - lookBack;
        int end = current + lookAhead;
        for (int j = start; j < end; ++j)
        {
            int i = AdjustSegmentIndex(j);
            // find pos on outward normal line from point to path
            Vector3 closestPoint;
            float dist = AIUtility.PointToSegmentDistance(point, points[i], points[(i+1)%points.Length],
                                                       normals[i], lengths[i], out closestPoint);
            if (dist < minDist)
            {
                minDist = dist;
                result = closestPoint;
                pathInfo.segment = i;
                pathInfo.tangent = normals[i];
            }
        }
        pathInfo.outside = (result - point).magnitude - radius;
        return result;
    }

    /// <summary>
    /// Distance along the route to the closest point: the summed lengths of all segments before the
    /// nearest one, plus the out value PointToSegmentDistance gives for it. Example: lengths 4 and
    /// 6, with the nearest point on segment 1 and an out value of 2, give 6.
    /// </summary>
    public float MapPointToPathDistance (Vector3 point)
    {
        float minDist = float.MaxValue;
        float dist = 0f;
        float totalDist = 0f;
        for (int i=0; i < m_numSegments; ++i)
        {
            // find pos on outward normal line from point to path
            float pointDist;
            float currDist = AIUtility.PointToSegmentDistance(point, 
                                    points[i], points[(i+1)%points.Length],
                                    normals[i], lengths[i], out pointDist);
            if (currDist < minDist)
            {
                minDist = currDist;   
                dist = totalDist + pointDist;
            }
            // get distance along path
            totalDist += lengths[i];
        }
        return dist;
    }
    
    // return the index to the next waypoint position
    public int IndexOfNearestPointInFront (Transform trs)
    {
        // Returns the closest point whose local z is positive, meaning it lies in front of trs, or
        // -1 if none does. A point is tested for being in front only after it beats the current
        // best distance.
        int best = -1;
        float minDist = float.MaxValue;
        for (int i=0; i < points.Length; ++i)
        {
            float dist = (trs.position - points[i]).sqrMagnitude;
            if (dist < minDist)
            {
                Vector3 toWayPoint = trs.InverseTransformPoint(points[i]);
                if (toWayPoint.z > 0)
                {
                    best = i;
                    minDist = dist;
                }
            }
        }
        return best;
    }
    
    // return the index to the next waypoint position
    public int IndexOfNearestPointInFrontFast (Transform trs, int current, int lookBack, int lookAhead)
    {
        // Same search, limited to points current-lookBack up to current+lookAhead-1, wrapped
        // around the point count.
        int best = -1;
        float minDist = float.MaxValue;
        int start = current - lookBack;
        int end = current + lookAhead;
        for (int j = start; j < end; ++j)
        {
            int i = AdjustPointIndex(j);
            float dist = (trs.position - points[i]).sqrMagnitude;
            if (dist < minDist)
            {
                Vector3 toWayPoint = trs.InverseTransformPoint(points[i]);
                if (toWayPoint.z > 0)
                {
                    best = i;
                    minDist = dist;
                }
            }
        }
        return best;
    }
    
    /// <summary>
    /// Example: points (0,0,0) and (3,0,4) give length 5 and direction (0.6,0,0.8). A cyclic path
    /// of n points has n segments and an open one has n-1.
    /// </summary>
    public void Precalculate ()
    {
        m_numSegments = cyclic ? points.Length : (points.Length - 1);
        normals = new Vector3[m_numSegments];
        lengths = new float[m_numSegments];
        m_totalLength = 0f;
        for (int i=0; i < m_numSegments; ++i)
        {
            // The modulo only matters for the closing segment of a cyclic path, which wraps back
            // to point 0.
            normals[i] = points[(i+1)%points.Length] - points[i];
            lengths[i] = normals[i].magnitude;      
            normals[i] /= lengths[i];
            m_totalLength += lengths[i];
        }
    }
    
    /// <summary>
    /// Resamples the polyline, then smooths it. Each original segment is cut into
    /// floor(length/maxSegmentLength) pieces, at least one: a length of 10 with a maximum of 3 adds
    /// points at 0, 1/3 and 2/3 of the way. Paths with fewer than 3 points are left unchanged.
    /// </summary>
    public void Smooth (int numIterations, float strength, float maxSegmentLength)
    {
        if (points == null || points.Length < 3)
            return;
        List<Vector3> pointList = new List<Vector3>();
        for (int i=0; i < points.Length-1; ++i)
        {
            float distance = Vector3.Distance(points[i], points[i+1]);
            int num = Mathf.Max(1, Mathf.FloorToInt(distance/maxSegmentLength));
            Vector3 direction = points[i+1] - points[i];
            for (int j=0; j < num; ++j)
            {
                pointList.Add(points[i] + direction * (j/(float)num));
            }
        }
        // The loop stops before the last point, so it is added once here; the closing segment of a
        // cyclic path is not subdivided.
        pointList.Add(points[points.Length-1]);
        // Each pass moves every inner point toward the midpoint of its neighbours by strength (0
        // leaves it in place, 1 puts it on the midpoint); the two end points never move.
        for (int k=0; k < numIterations; ++k)
        {
            Vector3 prev = pointList[0];
            for (int i=1; i < pointList.Count-1; ++i)
            {
                // save keeps the unsmoothed value, so the next point averages against this pass's
                // input rather than an already moved neighbour.
                Vector3 save = pointList[i];
                pointList[i] = Vector3.Lerp(save, (prev + pointList[i+1])/2f, strength);
                prev = save;
            }
        }
        points = pointList.ToArray();
        Precalculate();
    }
    
    /// <summary>
    /// Reads, in this order: the version string, the cyclic flag, the radius, the colour as four
    /// bytes RGBA, the point count, and three floats per point. The order must match SaveToFile. A
    /// version mismatch returns false before any field is changed.
    /// </summary>
    public bool LoadFromFile (string filename)
    {
        using (FileStream stream = new FileStream(filename, FileMode.Open))
        {
            if (stream == null)
                return false;
            BinaryReader r = new BinaryReader(stream);
            try
            {
                if (r == null)
                    return false;
                string version = r.ReadString();
                if (version != FILE_VERSION)
                {
                    r.Close();
                    return false;
                }
                cyclic = r.ReadBoolean();
                radius = r.ReadSingle();
                Color32 c;
                c.r = r.ReadByte();
                c.g = r.ReadByte();
                c.b = r.ReadByte();
                c.a = r.ReadByte();
                color = (Color)c;
                int size = r.ReadInt32();
                points = new Vector3[size];
                for (int i=0; i < size; ++i)
                {
                    float x = r.ReadSingle();
                    float y = r.ReadSingle();
                    float z = r.ReadSingle();
                    points[i] = new Vector3(x, y, z);
                }
                r.Close();
                Precalculate();
            }
            finally
            {   
                if (r != null)
                    ((System.IDisposable)r).Dispose();
            }
        }
        return true;
    }
    
    /// <summary>
    /// Writes the same layout LoadFromFile reads; the colour goes through Color32, so it is stored
    /// at byte precision.
    /// </summary>
    public bool SaveToFile (string filename)
    {
        using (FileStream stream = new FileStream(filename, FileMode.Create))
        {
            if (stream == null)
                return false;
            BinaryWriter w = new BinaryWriter(stream);
            try
            {
                if (w == null)
                    return false;
                w.Write(FILE_VERSION);
                w.Write(cyclic);
                w.Write(radius);
                Color32 c = (Color32)color;
                w.Write(c.r);
                w.Write(c.g);
                w.Write(c.b);
                w.Write(c.a);
                w.Write(points.Length);
                for (int i=0; i < points.Length; ++i)
                {
                    w.Write(points[i].x);
                    w.Write(points[i].y);
                    w.Write(points[i].z);
                }
            }
            finally
            {   
                if (w != null)
                    ((System.IDisposable)w).Dispose();
            }
        }
        return true;
    }
    
    /// <summary>
    /// Wraps any index into 0..count-1; with 5 points, -2 becomes 3 and 7 becomes 2.
    /// </summary>
    private int AdjustPointIndex (int index)
    {
        int count = points.Length;
        while (index < 0)
            index += count;
        for (; index > count - 1; index -= count) ;
        return index;
    }
    
    /// <summary>
    /// Same wrap, over the segment count.
    /// </summary>
    private int AdjustSegmentIndex (int index)
    {
        while (index < 0)
            index += m_numSegments;
        for (; index > m_numSegments - 1; index -= m_numSegments) ;
        return index;
    }
    
    // draw path for debugging purposes
    void OnDrawGizmos ()
    {
        if (points == null)
            return;
        // Draws only during play in the editor with debugDraw on; the closing line appears only on
        // cyclic paths with more than two points.
        if (debugDraw && Application.isEditor && Application.isPlaying)
        {
            if (points.Length > 1)
            {    
                Gizmos.color = color;
                for (int i=0; i < points.Length - 1; ++i)
                    Gizmos.DrawLine(points[i], points[i+1]);
                if (cyclic && points.Length > 2)
                    Gizmos.DrawLine(points[0], points[points.Length-1]);
            }
        }
    }
}
