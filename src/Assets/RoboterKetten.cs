/*
 * Animates a material by cycling through parallel arrays of textures and normal maps, forward or
 * backward. Another script sets direction and framesPerSecond from outside, and Reset rewinds the
 * cycle.
 */
using UnityEngine;

public class RoboterKetten : MonoBehaviour
{
	public enum Direction
	{
		Forward = 0,
		Backward = 1
	}

	public Direction direction;
	public float framesPerSecond;
	public Material material;
	public Texture[] textures;
	public Texture[] normalMaps;
	
	private int m_frame;
	private int m_frameLast;
	private float m_frameTime;

	public void Reset()
	{
		m_frame = 0;
		// This starts unequal to m_frame so that an update which does not step the frame still
		// writes frame 0's textures.
		m_frameLast = 1;
		m_frameTime = 0f;
	}

	private void Start()
	{
		Reset();
	}
	
	private void Update()
	{
		if (framesPerSecond > 0f)
		{
			float spf = 1f / framesPerSecond;
			
			// Texturframes hochzählen
			m_frameTime += Time.deltaTime;
			// Several frames can pass in one long tick. For example, at 30 fps with a deltaTime of
			// 0.1, the frame steps three times and the remainder carries over.
			while (m_frameTime >= spf)
			{
				if (direction == Direction.Forward)
				{
					m_frame = (m_frame + 1) % textures.Length;
				}
				else
				{
					// Texturanzahl x hinzufügen, damit nicht negativ
					--m_frame;
					while (m_frame < 0)
					{
						m_frame += textures.Length;
					}
				}
				m_frameTime -= spf;
			}
	
			// Texturen anwenden
			if (m_frame != m_frameLast)
			{
				material.SetTexture("_MainTex", textures[m_frame]);
				// This uses the same index as textures, so normalMaps needs at least as many
				// entries.
				material.SetTexture("_BumpMap", normalMaps[m_frame]);
				m_frameLast = m_frame;
			}
		}
	} // Update()
} // class RoboterKetten
