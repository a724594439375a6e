/*
 * Records this object's own movement into an AIPath as waypoints. Q toggles recording and the
 * cursor lock. While recording, a point is appended at most once per timeInterval, and only when
 * the object has moved at least minDistance since the last appended point; the first point skips
 * the distance check. An on-screen box shows the state and the point count.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIRecorder : MonoBehaviour
{
    public AIPath path;
    public float timeInterval = 0.5f;
    public float minDistance = 3f;
    private float m_elapsedTime;
    private bool m_isRecording;
    private Vector3 m_lastPosition = Vector3.zero;
    
    private void Start ()
    {
        if (path == null)
        {
            Debug.Log("AIRecorder ("+gameObject.name+"): Please assign a path for recording!");
            enabled = false;
            return;
        }
        m_lastPosition = transform.position;
    }
    
    private void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            m_isRecording = !m_isRecording;
            Screen.lockCursor = m_isRecording;
        }
        if (m_isRecording)
        {
            m_elapsedTime += Time.deltaTime;
            // The timer resets only when a point is added, so once the interval has passed, the
            // distance test repeats every frame until the object has moved far enough.
            if (m_elapsedTime >= timeInterval)
            {
                bool oke;
                if (path.GetNumPoints() == 0)
                    oke = true;
                else
                {
                    float dist = Vector3.Distance(transform.position, m_lastPosition);
                    oke = dist >= minDistance;            
                }
                if (oke)
                {
                    AddWaypoint(path, transform.position);
                    m_elapsedTime = 0;
                    m_lastPosition = transform.position;
                }
            }
        }
    }
    
    private void OnGUI ()
    {
        // A 200 by 90 box, centred horizontally and 10 pixels from the top, holding two label
        // rows.
        Rect r = new Rect((Screen.width-200)/2, 10, 200, 90);
        
        Rect r1 = new Rect(r.xMin+10, r.yMin+20, r.width-20, 30);
        Rect r2 = new Rect(r.xMin+10, r.yMin+50, r.width-20, 30);
        GUIStyle redStyle = new GUIStyle(GUI.skin.FindStyle("label"));
        redStyle.fontStyle = FontStyle.Bold;
        redStyle.normal.textColor = Color.red;
        redStyle.alignment = TextAnchor.MiddleCenter;
        GUIStyle greenStyle = new GUIStyle(GUI.skin.FindStyle("label"));
        greenStyle.fontStyle = FontStyle.Bold;
        greenStyle.normal.textColor = Color.green;
        greenStyle.alignment = TextAnchor.MiddleCenter;
        GUI.Box(r, "Waypoint Recorder");
        if (m_isRecording)
        {   
            GUI.Label(r1, "Press Q to stop recording.", redStyle);
            GUI.Label(r2, path.GetNumPoints().ToString() + " points", redStyle);
        }
        else
        {
            GUI.Label(r1, "Press Q to start recording.", greenStyle);
        }
    }
    
    // helper
    private void AddWaypoint (AIPath path, Vector3 position)
    {
        // Replaces the array with a copy one element longer; normals, lengths and segment count
        // are not recomputed here, so Precalculate has to run before the path is queried.
        List<Vector3> tmp = new List<Vector3>(path.points);
        tmp.Add(position);
        path.points = tmp.ToArray();
    }
}
