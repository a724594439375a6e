using UnityEngine;

// Auf den Sound-Vorlagen unter "DynamicSoundEffects": die Skripte kopieren eine Vorlage, schalten sie ein
// und warten (vocal == null, sound == null), bis die Kopie ihren Clip zu Ende gespielt und sich geloescht hat.
public class SfxAutoDestroy : MonoBehaviour
{
	private bool m_played;

	void Update()
	{
		// Destroys only after playback was seen once; looping sources are never removed.
		if (audio.isPlaying)
		{
			m_played = true;
		}
		else if (m_played && !audio.loop)
		{
			Destroy(gameObject);
		}
	}
}
