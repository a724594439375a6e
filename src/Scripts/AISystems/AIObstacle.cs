/*
 * Holds the result of one sensor ray: what kind of object was hit, where, in which direction its
 * surface faces, and how fast it moves.
 */
using UnityEngine;

public class AIObstacle
{
    public AIObstacleType type;
    public int layer;
    public Transform transform;
    public Rigidbody rigidbody;
    public Vector3 velocity;
    public Vector3 hitPoint;
    public Vector3 hitNormal;
    public float hitDistance;
    
    public AIObstacle ()
    {
        Clear();
    }
    
    /// <summary>
    /// Resets to the no-hit state; hitDistance becomes infinity, so any real hit compares as
    /// closer. layer is not reset and means something only when type is not None.
    /// </summary>
    public void Clear ()
    {
        type = AIObstacleType.None;
        transform = null;
        hitPoint = Vector3.zero;
        hitNormal = Vector3.forward;
        hitDistance = Mathf.Infinity;
        rigidbody = null;
        velocity = Vector3.zero;
    }
    
    /// <summary>
    /// Copies every field into an existing instance instead of sharing this one.
    /// </summary>
    public void Clone (ref AIObstacle dst)
    {
        dst.type = type;
        dst.layer = layer;
        dst.transform = transform;
        dst.rigidbody = rigidbody;
        dst.velocity = velocity;
        dst.hitPoint = hitPoint;
        dst.hitNormal = hitNormal;
        dst.hitDistance = hitDistance;
    }
}
