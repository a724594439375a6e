// Stand-in for Unity's HeadLookController example script (no Unity here): keeps the look target, bends no bones.
using UnityEngine;

public class HeadLookController : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
}
