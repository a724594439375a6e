// Stand-in for Unity 4's UnityEngine.LayerMask (engine stand-in; no Unity here).
namespace UnityEngine
{
	// Bit set of layers (bit n = layer n), interchangeable with int.
	public struct LayerMask
	{
		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }
	}
}
