using UnityEngine;

// Himmel auf dem Objekt "VisSky": die Tageszeit und das Wetter des Spieltags.
// Die Uhr laeuft mit time_speed Spielsekunden pro echter Sekunde (0 = angehalten).
// MainGame setzt Uhrzeit, Wolken und Wind fuer den Tag und ruft dann ViskyAwake() und ViskyStart().
public class VisSky : MonoBehaviour
{
	public int time_hour = 12;
	public int time_minutes = 0;
	public float time_speed = 0.0f;

	public int MAX_CLOUDS = 150;			// Wolkenmenge 0 (klar) .. 1200 (bedeckt)
	public float wind_xspeed = 0.0f;		// Windgeschwindigkeit der Wolken
	public float wind_zspeed = 0.0f;
	public bool contrails_active = true;	// Kondensstreifen nur bei klarem Himmel

	public float windIntensity;				// 0..1, fuer Windgeraeusche
	public float rainIntensity;				// 0..1, fuer Regengeraeusche
	public Color cloudColor = Color.white;	// Toenung der Wolken (CloudCam)

	private const int MAX_CLOUDS_OVERCAST = 1200;
	private const float WIND_FULL = 50.0f;

	private float m_seconds;
	private float m_cloudCover;

	void Awake()
	{
		ViskyAwake();
	}

	void Start()
	{
		ViskyStart();
	}

	// Wetter aus Wolkenmenge und Wind ableiten.
	public void ViskyAwake()
	{
		// MAX_CLOUDS 600 gives a cover of 0.5. Rain starts above 0.7, so 1020 clouds give a rain
		// intensity of 0.5.
		m_cloudCover = Mathf.Clamp01((float)MAX_CLOUDS / MAX_CLOUDS_OVERCAST);
		float wind = Mathf.Sqrt(wind_xspeed * wind_xspeed + wind_zspeed * wind_zspeed);
		// A wind of 30 gives 0.6; 50 and above counts as full.
		windIntensity = Mathf.Clamp01(wind / WIND_FULL);
		// Regen erst bei fast bedecktem Himmel
		rainIntensity = Mathf.Clamp01((m_cloudCover - 0.7f) / 0.3f);
		UpdateCloudColor();
	}

	// Uhr auf die volle Minute setzen und den Himmel zur Uhrzeit einstellen.
	public void ViskyStart()
	{
		m_seconds = 0.0f;
		// Also wraps negative hours: -1 becomes 23 and 25 becomes 1.
		time_hour = ((time_hour % 24) + 24) % 24;
		time_minutes = Mathf.Clamp(time_minutes, 0, 59);
		UpdateCloudColor();
	}

	void Update()
	{
		if (time_speed > 0.0f)
		{
			// hoechstens eine Spielminute pro Frame, damit Abfragen wie 8:00 keine Minute verpassen
			m_seconds = Mathf.Min(m_seconds + Time.deltaTime * time_speed, 120.0f);
			if (m_seconds >= 60.0f)
			{
				// The rest is kept, so at high speed the clock falls behind rather than skipping
				// minutes.
				m_seconds -= 60.0f;
				time_minutes++;
				if (time_minutes >= 60)
				{
					time_minutes = 0;
					time_hour++;
					if (time_hour >= 24)
					{
						time_hour = 0;
					}
				}
			}
		}
		UpdateCloudColor();
	}

	// 0 nachts, 1 mittags (Sonne zwischen 6 und 20 Uhr)
	private float GetDaylight()
	{
		float hour = time_hour + (time_minutes + m_seconds / 60.0f) / 60.0f;
		// Peaks at 13:00. At 9:30 it is about 0.71, and before 6 or after 20 it is 0.
		return Mathf.Clamp01(Mathf.Sin((hour - 6.0f) / 14.0f * Mathf.PI));
	}

	private void UpdateCloudColor()
	{
		float grey = 1.0f - 0.5f * m_cloudCover;
		Color day = new Color(grey, grey, grey, 0.3f + 0.7f * m_cloudCover);
		Color night = new Color(0.1f, 0.1f, 0.15f, day.a);
		cloudColor = Color.Lerp(night, day, GetDaylight());
	}
}
