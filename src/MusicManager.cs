using UnityEngine;

// Auf dem Objekt "MusicManager": spielt die Hintergrundmusik und blendet zwischen den Stuecken ueber.
public class MusicManager : MonoBehaviour
{
	public AudioClip trackIdle;			// Wachalltag
	public AudioClip trackAlarmSmall;	// kleiner Einsatz
	public AudioClip trackAlarmBig;		// Grosseinsatz

	private const float FADE_TIME = 2.0f;

	private AudioSource m_source;
	private AudioClip m_nextTrack;
	private bool m_switching;
	private float m_fade;

	void Awake()
	{
		m_source = GetComponent<AudioSource>();
		if (m_source == null)
		{
			m_source = gameObject.AddComponent<AudioSource>();
		}
		m_source.loop = true;
		m_source.playOnAwake = false;
		m_fade = 0.0f;
	}

	// Blendet das laufende Stueck aus und 'track' ein; null = Musik ausblenden.
	public void startMusic(AudioClip track)
	{
		if (!m_switching && track != null && m_source.clip == track && m_source.isPlaying)
		{
			return;
		}
		m_nextTrack = track;
		m_switching = true;
	}

	void Update()
	{
		if (m_switching)
		{
			m_fade -= Time.deltaTime / FADE_TIME;
			if (m_fade <= 0.0f || !m_source.isPlaying)
			{
				m_fade = 0.0f;
				m_switching = false;
				m_source.Stop();
				m_source.clip = m_nextTrack;
				if (m_nextTrack != null)
				{
					m_source.Play();
				}
			}
		}
		else if (m_fade < 1.0f)
		{
			m_fade = Mathf.Min(1.0f, m_fade + Time.deltaTime / FADE_TIME);
		}
		m_source.volume = m_fade * GameGlobals.music_volume;
	}
}
