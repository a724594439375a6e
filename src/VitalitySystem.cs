using UnityEngine;

// Auf dem Objekt "Main": Kondition, Kraft und Muedigkeit (1 = ausgeruht) des Spielers.
// Die Dauerwerte (vitalityPermanent*) aendern sich nur am Tagesende durch Training, Ueberstunden und Kaffee;
// waehrend des Tages kommen kurzfristige Werte dazu (Sprinten, Training, Schlafen, Kaffee, der lange Tag).
// Ergebnis: GameGlobals.vitalityKondition/Kraft/Muedigkeit (Laufgeschwindigkeit in MainGame) und playerVitality (HUD).
public class VitalitySystem : MonoBehaviour
{
	private const float MUEDIGKEIT_PRO_STUNDE = 0.02f;		// der Tag macht muede
	private const float SCHLAF_PRO_STUNDE = 0.1f;			// Schlafen erholt
	private const float KAFFEE = 0.1f;						// je Tasse, kurzfristig
	private const float SPRINT_PRO_SEKUNDE = 0.01f;			// Sprinten kostet Kondition ...
	private const float ERHOLUNG_PRO_SEKUNDE = 0.02f;		// ... die im Gehen zurueckkommt
	private const float TRAINING_ERSCHOEPFUNG = 0.2f;		// direkt nach einer Trainingseinheit
	private const float ERHOLUNG_PRO_STUNDE = 0.1f;
	private const float TRAINING_GEWINN = 0.03f;			// je Einheit am Tagesende (hoechstens 3)
	private const float OHNE_TRAINING = 0.01f;
	private const float NACHTRUHE = 0.1f;
	private const float UEBERSTUNDE = 0.05f;

	private bool m_dayActive;
	private int m_kaffee;
	private int m_konditionstraining;
	private int m_krafttraining;
	private float m_ueberstunden;

	// Zu Beginn eines Arbeitstags: Tageswerte aus den Dauerwerten, Zaehler auf 0.
	public void dayStartVitalitySet()
	{
		GameGlobals.vitalityKaffeeGetrunken = 0;
		GameGlobals.vitalityKrafttraining = 0;
		GameGlobals.vitalityKonditionstraining = 0;
		GameGlobals.vitalityUeberstunden = 0;
		m_kaffee = 0;
		m_konditionstraining = 0;
		m_krafttraining = 0;
		m_ueberstunden = 0.0f;

		GameGlobals.vitalityDailyKondition = GameGlobals.vitalityPermanentKondition;
		GameGlobals.vitalityDailyKraft = GameGlobals.vitalityPermanentKraft;
		GameGlobals.vitalityDailyMuedigkeit = GameGlobals.vitalityPermanentMuedigkeit;
		GameGlobals.vitalityDailyShortTimeKondition = 0.0f;
		GameGlobals.vitalityDailyShortTimeKraft = 0.0f;
		GameGlobals.vitalityDailyShortTimeMuedigkeit = 0.0f;

		m_dayActive = true;
		Recalc();
	}

	// Am Tagesende: Training, Ueberstunden und Kaffee veraendern die Dauerwerte; sie sind dann die aktuellen Werte.
	public void dayEndVitalitySet()
	{
		// At most three sessions count, for up to +0.09 a day, while a day without any training
		// costs 0.01. Kondition and Kraft never drop below 0.2.
		int kondition = Mathf.Min(GameGlobals.vitalityKonditionstraining, 3);
		int kraft = Mathf.Min(GameGlobals.vitalityKrafttraining, 3);
		GameGlobals.vitalityPermanentKondition = Mathf.Clamp(GameGlobals.vitalityPermanentKondition
			+ (kondition > 0 ? kondition * TRAINING_GEWINN : -OHNE_TRAINING), 0.2f, 1.0f);
		GameGlobals.vitalityPermanentKraft = Mathf.Clamp(GameGlobals.vitalityPermanentKraft
			+ (kraft > 0 ? kraft * TRAINING_GEWINN : -OHNE_TRAINING), 0.2f, 1.0f);
		// mehr als zwei Tassen Kaffee stoeren die Nachtruhe
		float kaffee = Mathf.Max(0, GameGlobals.vitalityKaffeeGetrunken - 2) * 0.02f;
		// Example: 1 overtime hour and 4 coffees give +0.1 - 0.05 - 0.04 = +0.01, kept within 0.5
		// to 1.
		GameGlobals.vitalityPermanentMuedigkeit = Mathf.Clamp(GameGlobals.vitalityPermanentMuedigkeit
			+ NACHTRUHE - GameGlobals.vitalityUeberstunden * UEBERSTUNDE - kaffee, 0.5f, 1.0f);

		GameGlobals.vitalityKondition = GameGlobals.vitalityPermanentKondition;
		GameGlobals.vitalityKraft = GameGlobals.vitalityPermanentKraft;
		GameGlobals.vitalityMuedigkeit = GameGlobals.vitalityPermanentMuedigkeit;
		GameGlobals.playerVitality = Mathf.Clamp01((GameGlobals.vitalityKondition + GameGlobals.vitalityKraft + GameGlobals.vitalityMuedigkeit) / 3.0f);

		m_dayActive = false;
	}

	void Update()
	{
		if (!m_dayActive)
		{
			return;
		}

		// vergangene Spielzeit in Stunden
		float hours = 0.0f;
		if (GameGlobals.visky != null)
		{
			// Game hours are 0 while the clock is stopped or there is no sky, so tiredness, sleep
			// and overtime pause then.
			hours = Time.deltaTime * GameGlobals.visky.time_speed / 3600.0f;
		}

		bool schlafen = (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.SCHLAFEN);
		if (schlafen)
		{
			// The Min with 0 means sleep removes the day's tiredness but also cuts any coffee
			// boost to zero.
			GameGlobals.vitalityDailyShortTimeMuedigkeit = Mathf.Min(0.0f, GameGlobals.vitalityDailyShortTimeMuedigkeit + SCHLAF_PRO_STUNDE * hours);
		}
		else
		{
			GameGlobals.vitalityDailyShortTimeMuedigkeit -= MUEDIGKEIT_PRO_STUNDE * hours;
			if (GameGlobals.visky != null && (GameGlobals.visky.time_hour >= 22 || GameGlobals.visky.time_hour < 6))
			{
				m_ueberstunden += hours;
				// Counts game time between 22 and 6 while awake, truncated to whole hours.
				GameGlobals.vitalityUeberstunden = (int)m_ueberstunden;
			}
		}

		// neue Tasse Kaffee
		while (m_kaffee < GameGlobals.vitalityKaffeeGetrunken)
		{
			m_kaffee++;
			GameGlobals.vitalityDailyShortTimeMuedigkeit += KAFFEE;
		}

		// neue Trainingseinheiten erschoepfen zunaechst
		while (m_konditionstraining < GameGlobals.vitalityKonditionstraining)
		{
			// These loops catch up, one unit at a time, with counters raised elsewhere, such as by
			// Sport. dayStartVitalitySet sets both sides back to 0.
			m_konditionstraining++;
			GameGlobals.vitalityDailyShortTimeKondition -= TRAINING_ERSCHOEPFUNG;
		}
		while (m_krafttraining < GameGlobals.vitalityKrafttraining)
		{
			m_krafttraining++;
			GameGlobals.vitalityDailyShortTimeKraft -= TRAINING_ERSCHOEPFUNG;
		}

		// Sprinten
		if (GameGlobals.playerRunning && GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN)
		{
			// Sprinting drains by real seconds, not game hours, so it also works with the clock
			// stopped.
			GameGlobals.vitalityDailyShortTimeKondition -= SPRINT_PRO_SEKUNDE * Time.deltaTime;
		}
		else
		{
			GameGlobals.vitalityDailyShortTimeKondition = Mathf.Min(0.0f, GameGlobals.vitalityDailyShortTimeKondition + ERHOLUNG_PRO_SEKUNDE * Time.deltaTime);
		}
		// Kraft exhaustion fades only with game time; 0.2 takes two game hours.
		GameGlobals.vitalityDailyShortTimeKraft = Mathf.Min(0.0f, GameGlobals.vitalityDailyShortTimeKraft + ERHOLUNG_PRO_STUNDE * hours);

		Recalc();
	}

	private void Recalc()
	{
		GameGlobals.vitalityKondition = Mathf.Clamp01(GameGlobals.vitalityDailyKondition + GameGlobals.vitalityDailyShortTimeKondition);
		GameGlobals.vitalityKraft = Mathf.Clamp01(GameGlobals.vitalityDailyKraft + GameGlobals.vitalityDailyShortTimeKraft);
		// The limit of 1.1 lets coffee lift tiredness above rested, but the HUD value uses at most
		// 1.
		GameGlobals.vitalityMuedigkeit = Mathf.Clamp(GameGlobals.vitalityDailyMuedigkeit + GameGlobals.vitalityDailyShortTimeMuedigkeit, 0.0f, 1.1f);
		GameGlobals.playerVitality = Mathf.Clamp01((GameGlobals.vitalityKondition + GameGlobals.vitalityKraft + Mathf.Min(1.0f, GameGlobals.vitalityMuedigkeit)) / 3.0f);
	}
}
