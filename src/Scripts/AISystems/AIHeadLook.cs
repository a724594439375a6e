/*
 * Picks a nearby character for the head to look at and writes that point into the
 * HeadLookController every frame. Start collects every other CharacterController once.
 * FindBestTarget filters them by horizontal distance, height difference and facing. Update then
 * clamps the chosen point vertically around the eyes, or falls back to a point straight ahead.
 * FindBestTarget also refreshes the flags and distance behind the public getters, so those reflect
 * the last Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIHeadLook : MonoBehaviour
{
    /// <summary>
    /// Local offset of the eyes, converted to world space each frame; its world height anchors the
    /// vertical clamp.
    /// </summary>
    public Vector3 eyePosition = new Vector3(0, 2.12f, 0.24f);
    /// <summary>
    /// How far the look target may rise above the eye height; limitDown sets how far it may drop
    /// below, in world units.
    /// </summary>
    public float limitUp = 0.2f;
    public float limitDown = 0.1f;
    /// <summary>
    /// Offset along the object's up axis for the idle target; negative values tilt the gaze down.
    /// </summary>
    public float defaultHeight = -0.2f;
    /// <summary>
    /// Horizontal range in which targets are accepted; both ends are inclusive.
    /// </summary>
    public float maxDistance = 5.0f;
    public float minDistance = 0.3f;
    public float maxHeightDiff = 0.5f;
    /// <summary>
    /// When set, the first Player-tagged candidate that passes the filters wins, even if another
    /// character is closer.
    /// </summary>
    public bool preferPlayer = true;
    private List<Transform> m_targets;
    private HeadLookController m_headLookController;
    private bool m_lookingAtPlayer;
    private bool m_lookingAtCharacter;
    private float m_distanceToTarget;

    public bool IsLookingAtPlayer ()
    {
        return m_lookingAtPlayer;
    }
    public bool IsLookingAtCharacter ()
    {
        return m_lookingAtCharacter;
    }
    public float GetDistanceToTarget ()
    {
        return m_distanceToTarget;
    }

    /// <summary>
    /// Disables the script when no HeadLookController is attached, so Update never runs without
    /// one.
    /// </summary>
    private void Awake ()
    {
        m_headLookController = GetComponent<HeadLookController>();
        if (m_headLookController == null)
        {
            Debug.LogError(gameObject.name+": Unable to find attached HeadLookControlled! Script has been disabled.");
            enabled = false;
            return;
        }
    }

    /// <summary>
    /// The target list is built only here, so characters that appear later are never considered;
    /// finding none disables the script.
    /// </summary>
    private void Start ()
    {
        // find all characters except me
        CharacterController[] controllers = FindObjectsOfType(
                typeof(CharacterController)) as CharacterController[];
        if (controllers != null)
        {
            m_targets = new List<Transform>();
            for (int i=0; i < controllers.Length; ++i)
            {
                // Comparing instance IDs leaves this object's own controller out.
                if (controllers[i].gameObject.GetInstanceID() != gameObject.GetInstanceID()) 
                    m_targets.Add(controllers[i].transform);
            }
        }
        if (m_targets == null || m_targets.Count == 0)
        {
            Debug.LogError(gameObject.name+": Unable to find any targets! Script has been disabled.");
            enabled = false;
            return;
        }
    }

    private void Update () 
    {
        Vector3 target;
        Transform chosenTarget = FindBestTarget();
        Vector3 eyePos = transform.TransformPoint(eyePosition);
        if (chosenTarget != null)
        {
            // Example: with the eyes at world height 2.12 and the default limits, the target
            // height is clamped to between 2.02 and 2.32.
            float pitchUp = eyePos.y + limitUp;
            float pitchDown = eyePos.y - limitDown;
            target = chosenTarget.transform.position;
            target.y = Mathf.Clamp(target.y, pitchDown, pitchUp);
        }
        else
        {
            // Without a target the gaze goes one unit ahead of the eyes, moved 0.2 down along the
            // up axis with the default defaultHeight.
            target = eyePos + transform.forward + defaultHeight * transform.up;
        }
        m_headLookController.target = target;
    }

    /// <summary>
    /// Squared distance on the ground plane only; height is checked separately against
    /// maxHeightDiff.
    /// </summary>
    private float SqrDistanceXZ (Vector3 a, Vector3 b)
    {
        float dx = a.x - b.x;
        float dz = a.z - b.z;
        return dx*dx + dz*dz;
    }

    /// <summary>
    /// Scans all targets and keeps the nearest one that passes, or stops at the first preferred
    /// player. The getter state is reset first, so with no match both flags are false and the
    /// distance is infinite.
    /// </summary>
    private Transform FindBestTarget ()
    {
        m_lookingAtPlayer = false;
        m_lookingAtCharacter = false;
        m_distanceToTarget = Mathf.Infinity;
        float smallestSqrDist = float.MaxValue;
        Transform chosenTarget = null;
        Vector3 myPosition = transform.position;
        for (int i=0; i < m_targets.Count; ++i)
        {
            Transform target = m_targets[i];
            if (target == null)
                continue;
            if (!target.gameObject.active)
                continue;
            Vector3 direction = target.position - myPosition;
            float sqrDist = SqrDistanceXZ(target.position, myPosition);
            // Example: dx 3 and dz 4 give 25, which equals 5 squared, so the target is still
            // accepted.
            if (sqrDist < minDistance*minDistance || sqrDist > maxDistance*maxDistance)
                continue;
            if (Mathf.Abs(target.position.y - myPosition.y) > maxHeightDiff)
                continue; 
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            // The dot product must be strictly positive, so targets exactly beside the object or
            // behind it are dropped.
            bool isInFrontOf = 0f < Vector3.Dot(direction.normalized, forward);
            if (!isInFrontOf)
                continue;
            if (preferPlayer && target.gameObject.tag == "Player")
            {
                m_lookingAtPlayer = true;
                smallestSqrDist = sqrDist;
                chosenTarget = target;
                // Breaking here skips any remaining, possibly closer, characters.
                break;
            }
            else if (sqrDist < smallestSqrDist)
            {
                smallestSqrDist = sqrDist;
                chosenTarget = target;
            }
        }
        if (chosenTarget != null)
        {
            if (!m_lookingAtPlayer)
                m_lookingAtCharacter = true;
            // The stored distance is horizontal, matching the filter above.
            m_distanceToTarget = Mathf.Sqrt(smallestSqrDist);
        }
        return chosenTarget;
    }
}
