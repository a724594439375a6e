/*
 * Hands out positions from a PointArray on the same object and tracks which ones are occupied.
 * Awake marks every point free and shuffles an index order. GetRandomStartPosition cycles through
 * that order, and SelectRandomPoint returns a free point. Callers report occupancy through
 * MarkPointAsBlocked and MarkPointAsFree.
 */
using UnityEngine;
using System;

public class AIZone : MonoBehaviour
{
	private PointArray m_pointArray;
	
	private bool[] m_pointsFree;
	
	private int[] m_randomOrder;
	/// <summary>
	/// Cursor into m_randomOrder that points at the next start position.
	/// </summary>
	private int m_nextStartIndex;
	
	
	private void Awake()
	{
		m_pointArray = GetComponent<PointArray>();
		m_pointsFree = new bool[m_pointArray.Count];
		for (int i=0; i<m_pointsFree.Length; i++)
		{
			m_pointsFree[i] = true;
		}
		
		m_randomOrder = new int[m_pointArray.Count];
		for (int i=0; i<m_randomOrder.Length; i++)
		{
			m_randomOrder[i] = i;
		}
		AIUtility.ShuffleIntArray(m_randomOrder);
		m_nextStartIndex = 0;
	}
	
	
	public int GetNumPoints()
	{
		return m_pointArray.Count;
	}
	
	
	/// <summary>
	/// Indices out of range are ignored, including the -1 that SelectRandomPoint can return.
	/// </summary>
	public void MarkPointAsFree(int index)
	{
		if (index >= 0 && index < m_pointsFree.Length)
		{
			m_pointsFree[index] = true;
		}
	}
	
	
	public void MarkPointAsBlocked(int index)
	{		
		if (index >= 0 && index < m_pointsFree.Length)
		{
			m_pointsFree[index] = false;
		}
	}
	
	
	public Vector3 GetRandomStartPosition(out int startIdx)
	{
		// Start positions ignore the free flags, and the same shuffled sequence repeats. With 3
		// points the cursor runs 0, 1, 2, 0.
		startIdx = m_randomOrder[m_nextStartIndex];
		Vector3 startPos = m_pointArray[m_randomOrder[m_nextStartIndex]];
		m_nextStartIndex = (m_nextStartIndex + 1) % m_randomOrder.Length;
		return startPos;
	}
	

	public int SelectRandomPoint(int pointIndexToExclude, out Vector3 pos)
	{
		pos = Vector3.zero;
		
		// A random start point spreads the picks across the free points instead of always
		// favouring index 0.
		int startIdx = UnityEngine.Random.Range(0, m_pointArray.Count);
		
		for (int i=0; i<m_pointArray.Count; i++)
		{
			int id = (startIdx+i) % m_pointArray.Count;
			
			// Only use a free point that is not the excluded point.
			// If there are multiple, use the first from a random start index.
			if (id != pointIndexToExclude && m_pointsFree[id])
			{
				pos = m_pointArray[id];
				return id;
			}
		}
		
		// No free point exists other than the excluded one, and pos stays zero.
		return -1;
	}
}
