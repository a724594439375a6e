/*
 * Searches for a free spot beside a vehicle where the player can step out. CheckExit tries the
 * configured side or sides, left before right, and each side test sweeps a player-sized upright
 * capsule sideways; on success it writes the exit position and facing into the ref arguments.
 */
using UnityEngine;

public class VehicleExit : MonoBehaviour
{
    private const int LAYER_DEFAULT = 0;
	private const int LAYER_VEHICLES = 13, LAYER_BODEN = 20, LAYER_CHARACTERS = 21;
	/// <summary>
	/// Mask of layers 0, 13, 20 and 21: 1 + 8192 + 1048576 + 2097152 = 3153921; the shift operator
	/// binds tighter than the bitwise or.
	/// </summary>
	private const int LAYER_MASK = 1 << LAYER_VEHICLES | 1 << LAYER_BODEN | 1 << LAYER_CHARACTERS | 1 << LAYER_DEFAULT;
    public ExitDirection exitDirection = ExitDirection.LeftAndRight;
    public float sweepDist = 1.5f;
    public float playerHeight = 2.0f;
    public float playerRadius = 0.4f;
    
    public enum ExitDirection
    {
        Left,
        Right,
        LeftAndRight
    }
    
    /// <summary>
    /// Returns false and leaves position and rotation untouched when no checked side is free.
    /// </summary>
    public bool CheckExit( ref Vector3 position, ref Quaternion rotation)
    {
        bool found = false;
        switch (exitDirection)
        {
            case ExitDirection.Left:
                found = CheckLeft(ref position, ref rotation);
                break;
            case ExitDirection.Right:
                found = CheckRight(ref position, ref rotation);
                break;
            case ExitDirection.LeftAndRight:
                found = CheckLeft(ref position, ref rotation);
                if (!found)
                    found = CheckRight(ref position, ref rotation);
                break;
        }
        return found;
    }
    
    private bool CheckLeft( ref Vector3 position, ref Quaternion rotation)
    {
        float playerHeight = this.playerHeight;
        // Left is the negative right axis flattened onto the ground plane and normalized, so a
        // tilted vehicle still sweeps horizontally.
        Vector3 tempDir = new Vector3(-transform.right.x, 0f, -transform.right.z).normalized;
        // The capsule's end centres lie half the height above and below the pivot; with the
        // defaults 2.0 and 0.4 it spans 2.8 vertically.
        Vector3 point1 = transform.position + 0.5f * playerHeight * Vector3.up;
        Vector3 point2 = transform.position - 0.5f * playerHeight * Vector3.up;
        
        if (!Physics.CapsuleCast(point1, point2, playerRadius, tempDir, sweepDist, LAYER_MASK))
        {
            // The exit point lies sweepDist to the side at pivot height and faces the vehicle's
            // forward direction.
            position = transform.position + sweepDist * tempDir;
            rotation = Quaternion.LookRotation(transform.forward);
            return true;
        }
        return false;
    }

    private bool CheckRight( ref Vector3 position, ref Quaternion rotation)
    {
        float playerHeight = this.playerHeight;
        // Mirror of CheckLeft along the positive right axis.
        Vector3 tempDir = new Vector3(transform.right.x, 0f, transform.right.z).normalized;
        Vector3 point1 = transform.position + 0.5f * playerHeight * Vector3.up;
        Vector3 point2 = transform.position - 0.5f * playerHeight * Vector3.up;
        
        if (!Physics.CapsuleCast(point1, point2, playerRadius, tempDir, sweepDist, LAYER_MASK))
        {
            position = transform.position + sweepDist * tempDir;
            rotation = Quaternion.LookRotation(transform.forward);
            return true;
        }
        return false;
    }
}
