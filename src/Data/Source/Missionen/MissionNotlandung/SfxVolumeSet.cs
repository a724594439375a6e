using UnityEngine;

// Haelt die Lautstaerke eines Sound-Objekts auf sfxVolume * Effektlautstaerke; Missionen blenden ueber sfxVolume aus.
public class SfxVolumeSet : MonoBehaviour
{
	public float sfxVolume = 1.0f;

	private AudioSource m_audio;

	void Awake()
	{
		m_audio = GetComponent<AudioSource>();
		Apply();
	}

	void Update()
	{
		Apply();
	}

	private void Apply()
	{
		if (m_audio != null)
		{
			m_audio.volume = Mathf.Clamp01(sfxVolume) * GameGlobals.sfx_volume;
		}
	}
}
