/*
 * Casts one ray per frame from this transform and records the first object hit in obstacle,
 * classified by its layer. The sensor type fixes the ray length and layer mask in Start, and the
 * ray direction in Update. obstacle is cleared at the start of every Update, so it only describes
 * the current frame. Other code reads it from the public field or through GetInfoString.
 */
using UnityEngine;

public class AISensor : MonoBehaviour
{
    private const float RAY_LENGTH_FRONT = 30f;
    private const float RAY_LENGTH_FRONT_LEFT = 25f;
    private const float RAY_LENGTH_FRONT_RIGHT = 25f;
    private const float RAY_LENGTH_LEFT = 3f;
    private const float RAY_LENGTH_RIGHT = 3f;
    private const int LAYER_DEFAULT = 0;
    private const int LAYER_PLAYER = 16;
    private const int LAYER_VEHICLES = 13;
    private const int LAYER_CHARACTERS = 21;
    private const int LAYER_PLAYER_VEHICLE = 22;
    /// <summary>
    /// Front rays hit players, vehicles, characters and the player vehicle; LAYER_MASK_2 adds the
    /// default layer, so only the side rays detect walls.
    /// </summary>
    private const int LAYER_MASK_1 = (1<<LAYER_PLAYER) | (1<<LAYER_VEHICLES) | (1<<LAYER_CHARACTERS) | (1<<LAYER_PLAYER_VEHICLE);
    private const int LAYER_MASK_2 = (1<<LAYER_PLAYER) | (1<<LAYER_VEHICLES) | (1<<LAYER_CHARACTERS) | (1<<LAYER_DEFAULT) | (1<<LAYER_PLAYER_VEHICLE);          
    public AISensorType type;
    public bool debugDraw;
    public AIObstacle obstacle = new AIObstacle();
    /// <summary>
    /// Starting mask and length: a type not handled in Start keeps these and casts forward for 10
    /// units against all layers.
    /// </summary>
    private int m_layerMask = -1;
    private float m_rayLength = 10f;
    
    /// <summary>
    /// Reports None (Infinity) when nothing was hit this frame.
    /// </summary>
    public string GetInfoString ()
    {
        return obstacle.type.ToString() + " (" + obstacle.hitDistance.ToString() + ")";
    }
    
    private void Start ()
    {
        switch (type)
        {
            case AISensorType.Front:
                m_layerMask = LAYER_MASK_1;
                m_rayLength = RAY_LENGTH_FRONT;
                break;
            case AISensorType.Left:
                m_layerMask = LAYER_MASK_2;
                m_rayLength = RAY_LENGTH_LEFT;
                break;
            case AISensorType.Right:
                m_layerMask = LAYER_MASK_2;
                m_rayLength = RAY_LENGTH_RIGHT;
                break;
            case AISensorType.FrontLeft:
                m_layerMask = LAYER_MASK_1;
                m_rayLength = RAY_LENGTH_FRONT_LEFT;
                break;
            case AISensorType.FrontRight:
                m_layerMask = LAYER_MASK_1;
                m_rayLength = RAY_LENGTH_FRONT_RIGHT;
                break;
            default:
                break;
        }
    }
    
    private void Update ()
    {
        obstacle.Clear();
        Vector3 origin = transform.position;
        Vector3 direction = transform.forward;
        switch (type)
        {
            case AISensorType.Left:
                direction = -transform.right;
                break;
            case AISensorType.Right:
                direction = transform.right;
                break;
            case AISensorType.FrontLeft:
                // Forward minus 0.45 times right, normalised: about 24 degrees to the left of
                // forward; FrontRight mirrors it to the right.
                direction = Vector3.Normalize(transform.forward - 0.45f*transform.right);
                break;
            case AISensorType.FrontRight:
                direction = Vector3.Normalize(transform.forward + 0.45f*transform.right);
                break;
        }
        RaycastHit hit;
        // Only the first hit along the ray counts, so a near object hides anything behind it.
        if (Physics.Raycast(origin, direction, out hit, m_rayLength, m_layerMask))
        {   
            int layer = hit.collider.gameObject.layer;
            switch (layer)
            {
                case LAYER_PLAYER:
                    obstacle.type = AIObstacleType.Character;
                    break;
                case LAYER_VEHICLES:
                    // Vehicles with the Feuerwehr tag on the collider or on any parent count as
                    // FireTruck, and all others as DekoCar.
                    if (IsTaggedAsFireTruck(hit.collider.transform))
                        obstacle.type = AIObstacleType.FireTruck;
                    else
                        obstacle.type = AIObstacleType.DekoCar;
                    break;
                case LAYER_PLAYER_VEHICLE:
                    obstacle.type = AIObstacleType.FireTruck;
                    break;
                case LAYER_CHARACTERS:
                    obstacle.type = AIObstacleType.Character;
                    break;
                case LAYER_DEFAULT:
                    obstacle.type = AIObstacleType.Wall;
                    break;
            }
            // Hits on layers not mapped above can only come from the unrestricted default mask;
            // they leave the obstacle cleared.
            if (obstacle.type != AIObstacleType.None)
            {
                obstacle.layer = layer;
                obstacle.transform = hit.collider.transform;
                obstacle.rigidbody = hit.rigidbody;
                obstacle.hitPoint = hit.point;
                obstacle.hitNormal = hit.normal;
                obstacle.hitDistance = hit.distance;
                // get velocity
                if (obstacle.rigidbody != null)
                    obstacle.velocity = obstacle.rigidbody.velocity;
                else if (obstacle.type == AIObstacleType.Character)
                {
                    CharacterController c = obstacle.transform.GetComponentInChildren<CharacterController>();
                    if (c != null)
                        obstacle.velocity = c.velocity;
                    else
                        obstacle.velocity = Vector3.zero;
                }
            }
        }
        // Cyan shows the full ray when nothing was found, and red ends at the hit point.
        if (debugDraw)
        {
            if (obstacle.type == AIObstacleType.None)
                Debug.DrawLine(origin, (origin+(m_rayLength*direction)), Color.cyan);
            else
                Debug.DrawLine(origin, obstacle.hitPoint, Color.red);
        }
    }
    
    /// <summary>
    /// Walks from trs up through its parents and returns true at the first object tagged Feuerwehr.
    /// </summary>
    private static bool IsTaggedAsFireTruck (Transform trs)
    {
        for (Transform t = trs; t != null; t = t.parent)
        {
            if (t.gameObject.tag == "Feuerwehr")
                return true;
        }
        return false;
    }
}
