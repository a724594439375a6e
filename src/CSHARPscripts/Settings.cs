/*
 * Keeps the game options in one instance that is created on first use, filled with computed
 * defaults by Restore and then overlaid by Load with whatever PlayerPrefs holds under the
 * versioned key prefix. Save writes every value back and flushes it. The ranged values go through
 * setters that clamp them, and Load uses those setters, so out-of-range numbers left in
 * PlayerPrefs are pulled back into range. Screen and QualitySettings change only when
 * ApplyVideoMode or ApplyQualityLevel is called, whereas setting the length of day writes
 * GameGlobals.schichtlaenge at once.
 */
using UnityEngine;

// Die Spieleinstellungen (Optionen-Dialog im MainMenu, PauseDialog), gespeichert in den PlayerPrefs.
// Load() liest sie, Save() schreibt sie, Restore() setzt die Standardwerte.
// Die Aufzaehlungswerte sind die Stufen, die MainMenu in GameGlobals uebertraegt (0 = niedrig ... 2 = hoch).
public class Settings
{
	/// <summary>
	/// The member names matter as well as their values: ApplyQualityLevel looks each name up in
	/// QualitySettings.names, so renaming one changes which project quality level is chosen.
	/// </summary>
	public enum QualityLevels { Fastest, Fast, Fantastic }
	public enum e_ObjectDetail { LowObjectDetail, MidObjectDetail, HighObjectDetail }
	// = GameGlobals.realtimeReflections: 0 aus (Standbild), 1 eine Seite pro Frame, 2 alle Seiten pro Frame
	public enum CubemapTypes { RealtimePerFrame, Realtime, Static }
	// = GameGlobals.shadowQuality: shadowQualityLow, shadowQualityMed, shadowQualityHigh
	public enum HardShadowValues { Disabled, SixtynSteelBars, Enabled }
	// = GameGlobals.schichtlaenge: 0 kurz, 1 normal, 2 lang
	public enum e_LengthOfDay { Short, Normal, Long }

	/// <summary>
	/// Save writes this number with every call, and Load checks it first; when the stored number
	/// differs, Load reads nothing, so changing it discards all saved options until the next Save.
	/// </summary>
	private const int VERSION = 1;
	/// <summary>
	/// Every PlayerPrefs key this class reads or writes starts with this prefix, so a different
	/// prefix would leave earlier saved values unread.
	/// </summary>
	private const string PREFIX = "FFS_2013_Settings_";

	/// <summary>
	/// Instance creates this on its first access, and nothing in this class replaces it afterwards.
	/// </summary>
	private static Settings s_instance;

	private int m_language;
	/// <summary>
	/// The mode is kept as a plain triple and is not checked against Screen.resolutions here;
	/// IsVideoModeSupported and GetVideoModeIndex do that on request.
	/// </summary>
	private int m_screenWidth;
	private int m_screenHeight;
	private int m_refreshRate;
	private int m_qualityLevel;
	private int m_objectDetail;
	private int m_realtimeReflections;
	private int m_shadowQuality;
	private bool m_ssao;
	private bool m_antialiasing;
	private bool m_hdr;
	/// <summary>
	/// The setters keep the three volumes and m_mouseSensitivity in 0..1 with Clamp01.
	/// </summary>
	private float m_sfxVolume;
	private float m_musicVolume;
	private float m_masterVolume;
	private float m_mouseSensitivity;
	private bool m_mouseAxisInverted;
	private int m_lengthOfDay;

	public static Settings Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new Settings();
			}
			return s_instance;
		}
	}

	private Settings()
	{
		// Restore must run before Load. Load passes each current field as the default of its
		// PlayerPrefs read, so a missing key keeps its computed default, and when nothing is saved
		// at all every value stays at its default.
		Restore();
		Load();
	}

	// Liest die gespeicherten Einstellungen; false (und nichts geaendert), wenn keine da sind.
	public bool Load()
	{
		// A missing Version key and a different version both return before any field is touched;
		// for example, a stored Version of 0 leaves every default in place.
		if (!PlayerPrefs.HasKey(PREFIX + "Version") || PlayerPrefs.GetInt(PREFIX + "Version") != VERSION)
		{
			return false;
		}
		m_language = PlayerPrefs.GetInt(PREFIX + "Language", m_language);
		m_screenWidth = PlayerPrefs.GetInt(PREFIX + "ScreenWidth", m_screenWidth);
		m_screenHeight = PlayerPrefs.GetInt(PREFIX + "ScreenHeight", m_screenHeight);
		m_refreshRate = PlayerPrefs.GetInt(PREFIX + "RefreshRate", m_refreshRate);
		// Going through the setters clamps stored values, so a stored QualityLevel of 7 becomes 2.
		// The level is not passed to AdjustForQualityLevel here, so the separately stored detail
		// values stay as they were saved.
		SetQualityLevel(PlayerPrefs.GetInt(PREFIX + "QualityLevel", m_qualityLevel));
		SetObjectDetail(PlayerPrefs.GetInt(PREFIX + "ObjectDetail", m_objectDetail));
		SetRealtimeReflections(PlayerPrefs.GetInt(PREFIX + "RealtimeReflections", m_realtimeReflections));
		SetShadowQuality(PlayerPrefs.GetInt(PREFIX + "ShadowQuality", m_shadowQuality));
		// Booleans are stored as ints: true is written as 1, and any nonzero value reads back as
		// true.
		m_ssao = PlayerPrefs.GetInt(PREFIX + "SSAO", m_ssao ? 1 : 0) != 0;
		m_antialiasing = PlayerPrefs.GetInt(PREFIX + "Antialiasing", m_antialiasing ? 1 : 0) != 0;
		m_hdr = PlayerPrefs.GetInt(PREFIX + "HDR", m_hdr ? 1 : 0) != 0;
		SetSfxVolume(PlayerPrefs.GetFloat(PREFIX + "SfxVolume", m_sfxVolume));
		SetMusicVolume(PlayerPrefs.GetFloat(PREFIX + "MusicVolume", m_musicVolume));
		SetMasterVolume(PlayerPrefs.GetFloat(PREFIX + "MasterVolume", m_masterVolume));
		SetMouseSensitivity(PlayerPrefs.GetFloat(PREFIX + "MouseSensitivity", m_mouseSensitivity));
		m_mouseAxisInverted = PlayerPrefs.GetInt(PREFIX + "MouseAxisInverted", m_mouseAxisInverted ? 1 : 0) != 0;
		// Loading the length of day also pushes it into GameGlobals.schichtlaenge via
		// SetLengthOfDay.
		SetLengthOfDay(PlayerPrefs.GetInt(PREFIX + "LengthOfDay", m_lengthOfDay));
		return true;
	}

	public void Save()
	{
		PlayerPrefs.SetInt(PREFIX + "Version", VERSION);
		PlayerPrefs.SetInt(PREFIX + "Language", m_language);
		PlayerPrefs.SetInt(PREFIX + "ScreenWidth", m_screenWidth);
		PlayerPrefs.SetInt(PREFIX + "ScreenHeight", m_screenHeight);
		PlayerPrefs.SetInt(PREFIX + "RefreshRate", m_refreshRate);
		PlayerPrefs.SetInt(PREFIX + "QualityLevel", m_qualityLevel);
		PlayerPrefs.SetInt(PREFIX + "ObjectDetail", m_objectDetail);
		PlayerPrefs.SetInt(PREFIX + "RealtimeReflections", m_realtimeReflections);
		PlayerPrefs.SetInt(PREFIX + "ShadowQuality", m_shadowQuality);
		PlayerPrefs.SetInt(PREFIX + "SSAO", m_ssao ? 1 : 0);
		PlayerPrefs.SetInt(PREFIX + "Antialiasing", m_antialiasing ? 1 : 0);
		PlayerPrefs.SetInt(PREFIX + "HDR", m_hdr ? 1 : 0);
		PlayerPrefs.SetFloat(PREFIX + "SfxVolume", m_sfxVolume);
		PlayerPrefs.SetFloat(PREFIX + "MusicVolume", m_musicVolume);
		PlayerPrefs.SetFloat(PREFIX + "MasterVolume", m_masterVolume);
		PlayerPrefs.SetFloat(PREFIX + "MouseSensitivity", m_mouseSensitivity);
		PlayerPrefs.SetInt(PREFIX + "MouseAxisInverted", m_mouseAxisInverted ? 1 : 0);
		PlayerPrefs.SetInt(PREFIX + "LengthOfDay", m_lengthOfDay);
		// PlayerPrefs.Save writes the values to disk now, instead of only when the application
		// quits.
		PlayerPrefs.Save();
	}

	// Standardwerte: deutsch, beste Aufloesung, Qualitaet nach Rechner, volle Lautstaerke, normaler Tag.
	public void Restore()
	{
		m_language = TextManager.LANGUAGE_DE;
		// The default resolution is the largest mode the display reports, as chosen by
		// GetBestVideoMode.
		SetVideoMode(GetBestVideoMode());
		// A machine that passes IsHighEndSystem gets Fantastic (2) and any other gets Fast (1);
		// Fastest is never the default.
		m_qualityLevel = IsHighEndSystem() ? (int)QualityLevels.Fantastic : (int)QualityLevels.Fast;
		// This overwrites object detail, reflections, shadows, SSAO, antialiasing and HDR to match
		// the chosen level, so Restore resets all of those too.
		AdjustForQualityLevel(m_qualityLevel);
		m_sfxVolume = 1.0f;
		m_musicVolume = 0.8f;
		m_masterVolume = 1.0f;
		m_mouseSensitivity = 0.5f;
		m_mouseAxisInverted = false;
		// Because this uses the setter, Restore also resets GameGlobals.schichtlaenge to 1, not
		// only the stored option.
		SetLengthOfDay((int)e_LengthOfDay.Normal);
	}

	public int GetLanguage()
	{
		return m_language;
	}

	// ---- Videomodus ----

	public static string GetVideoModeDesc(Resolution mode)
	{
		// Gives text such as 1920 x 1080 (60 Hz).
		return mode.width + " x " + mode.height + " (" + mode.refreshRate + " Hz)";
	}

	public Resolution GetVideoMode()
	{
		Resolution mode = new Resolution();
		mode.width = m_screenWidth;
		mode.height = m_screenHeight;
		mode.refreshRate = m_refreshRate;
		return mode;
	}

	public void SetVideoMode(Resolution mode)
	{
		m_screenWidth = mode.width;
		m_screenHeight = mode.height;
		m_refreshRate = mode.refreshRate;
	}

	public bool IsVideoModeSupported(Resolution mode)
	{
		return GetVideoModeIndex(mode) >= 0;
	}

	// Index in Screen.resolutions (gleiche Groesse und Bildrate), -1 wenn es den Modus nicht gibt.
	public int GetVideoModeIndex(Resolution mode)
	{
		Resolution[] modes = Screen.resolutions;
		for (int i = 0; i < modes.Length; ++i)
		{
			// All three values must match: a stored 1920 x 1080 at 60 Hz does not match the same
			// size at 59 Hz, and the result is then -1.
			if (modes[i].width == mode.width && modes[i].height == mode.height && modes[i].refreshRate == mode.refreshRate)
			{
				return i;
			}
		}
		return -1;
	}

	public int GetVideoModeCount()
	{
		return Screen.resolutions.Length;
	}

	public void SetVideoModeByIndex(int index)
	{
		Resolution[] modes = Screen.resolutions;
		// An index outside Screen.resolutions leaves the stored mode unchanged, and the caller
		// gets no signal.
		if (index >= 0 && index < modes.Length)
		{
			SetVideoMode(modes[index]);
		}
	}

	// Groesste Aufloesung (bei gleicher Groesse die hoechste Bildrate); ohne Liste die aktuelle.
	public Resolution GetBestVideoMode()
	{
		Resolution[] modes = Screen.resolutions;
		if (modes == null || modes.Length == 0)
		{
			return Screen.currentResolution;
		}
		Resolution best = modes[0];
		for (int i = 1; i < modes.Length; ++i)
		{
			// Pixel counts are multiplied as long. For example, 1920 x 1080 (2,073,600) beats 1680
			// x 1050 (1,764,000), and between two 1920 x 1080 modes at 60 and 75 Hz the 75 Hz one
			// wins; with equal size and rate, the earlier mode is kept.
			long pixels = (long)modes[i].width * modes[i].height;
			long bestPixels = (long)best.width * best.height;
			if (pixels > bestPixels || (pixels == bestPixels && modes[i].refreshRate > best.refreshRate))
			{
				best = modes[i];
			}
		}
		return best;
	}

	public void ApplyVideoMode()
	{
		// This always requests fullscreen with the stored size and refresh rate.
		Screen.SetResolution(m_screenWidth, m_screenHeight, true, m_refreshRate);
	}

	public int GetScreenWidth()
	{
		return m_screenWidth;
	}

	public int GetScreenHeight()
	{
		return m_screenHeight;
	}

	public int GetRefreshRate()
	{
		return m_refreshRate;
	}

	// ---- Qualitaet ----

	// Waehlt die gleichnamige Stufe aus den Qualitaetsstufen des Projekts (sonst die mit dem gleichen Index).
	public void ApplyQualityLevel()
	{
		// For example, if the project's quality names contain Fantastic at position 5, index 5 is
		// used; when no name matches, the raw 0..2 value is used as the index.
		int index = System.Array.IndexOf(QualitySettings.names, ((QualityLevels)m_qualityLevel).ToString());
		// The true argument lets Unity apply expensive changes, such as antialiasing, right away.
		QualitySettings.SetQualityLevel(index >= 0 ? index : m_qualityLevel, true);
	}

	public int GetQualityLevel()
	{
		return m_qualityLevel;
	}

	public void SetQualityLevel(int level)
	{
		// Only the number is stored; AdjustForQualityLevel and ApplyQualityLevel are separate
		// calls.
		m_qualityLevel = Mathf.Clamp(level, (int)QualityLevels.Fastest, (int)QualityLevels.Fantastic);
	}

	// Passt die Einzeleinstellungen an eine Qualitaetsstufe an.
	public void AdjustForQualityLevel(int level)
	{
		// Only 0 and 1 have their own cases, so 2 and any other value, such as 5 or -1, get the
		// highest settings. This method does not change m_qualityLevel itself.
		switch (level)
		{
			case (int)QualityLevels.Fastest:
				m_objectDetail = (int)e_ObjectDetail.LowObjectDetail;
				m_realtimeReflections = (int)CubemapTypes.RealtimePerFrame;
				m_shadowQuality = (int)HardShadowValues.Disabled;
				m_ssao = false;
				m_antialiasing = false;
				m_hdr = false;
				break;

			case (int)QualityLevels.Fast:
				m_objectDetail = (int)e_ObjectDetail.MidObjectDetail;
				m_realtimeReflections = (int)CubemapTypes.Realtime;
				m_shadowQuality = (int)HardShadowValues.SixtynSteelBars;
				m_ssao = false;
				m_antialiasing = false;
				m_hdr = true;
				break;

			default:
				m_objectDetail = (int)e_ObjectDetail.HighObjectDetail;
				m_realtimeReflections = (int)CubemapTypes.Static;
				m_shadowQuality = (int)HardShadowValues.Enabled;
				m_ssao = true;
				m_antialiasing = true;
				m_hdr = true;
				break;
		}
	}

	// Genug Grafik- und Hauptspeicher fuer die hoechsten Stufen.
	public bool IsHighEndSystem()
	{
		// SystemInfo reports both sizes in megabytes, so this asks for at least 1 GB of graphics
		// memory and 4 GB of system memory; for example, 2048 and 8192 pass, while 512 and 8192 do
		// not.
		return SystemInfo.graphicsMemorySize >= 1024 && SystemInfo.systemMemorySize >= 4096;
	}

	public int GetObjectDetail()
	{
		return m_objectDetail;
	}

	public void SetObjectDetail(int detail)
	{
		m_objectDetail = Mathf.Clamp(detail, (int)e_ObjectDetail.LowObjectDetail, (int)e_ObjectDetail.HighObjectDetail);
	}

	public int GetRealtimeReflections()
	{
		return m_realtimeReflections;
	}

	public void SetRealtimeReflections(int reflections)
	{
		m_realtimeReflections = Mathf.Clamp(reflections, (int)CubemapTypes.RealtimePerFrame, (int)CubemapTypes.Static);
	}

	public int GetShadowQuality()
	{
		return m_shadowQuality;
	}

	public void SetShadowQuality(int quality)
	{
		m_shadowQuality = Mathf.Clamp(quality, (int)HardShadowValues.Disabled, (int)HardShadowValues.Enabled);
	}

	public bool GetSSAOEnabled()
	{
		return m_ssao;
	}

	public void SetSSAOEnabled(bool enabled)
	{
		m_ssao = enabled;
	}

	public bool GetAntialiasingEnabled()
	{
		return m_antialiasing;
	}

	public void SetAntialiasingEnabled(bool enabled)
	{
		m_antialiasing = enabled;
	}

	public bool GetHDREnabled()
	{
		return m_hdr;
	}

	public void SetHDREnabled(bool enabled)
	{
		m_hdr = enabled;
	}

	// ---- Audio (0..1) ----

	public float GetSfxVolume()
	{
		return m_sfxVolume;
	}

	public void SetSfxVolume(float volume)
	{
		m_sfxVolume = Mathf.Clamp01(volume);
	}

	public float GetMusicVolume()
	{
		return m_musicVolume;
	}

	public void SetMusicVolume(float volume)
	{
		m_musicVolume = Mathf.Clamp01(volume);
	}

	public float GetMasterVolume()
	{
		return m_masterVolume;
	}

	public void SetMasterVolume(float volume)
	{
		m_masterVolume = Mathf.Clamp01(volume);
	}

	// ---- Maus ----

	// Schieberegler 0..1
	public float GetMouseSensitivity()
	{
		return m_mouseSensitivity;
	}

	public void SetMouseSensitivity(float sensitivity)
	{
		m_mouseSensitivity = Mathf.Clamp01(sensitivity);
	}

	// Faktor fuer die Mausachsen: 0.2 (Regler links) .. 1 (Mitte) .. 1.8 (rechts)
	public float GetMouseSensitivityFactor()
	{
		return 0.2f + 1.6f * m_mouseSensitivity;
	}

	public bool GetMouseAxisInverted()
	{
		return m_mouseAxisInverted;
	}

	public void SetMouseAxisInverted(bool inverted)
	{
		m_mouseAxisInverted = inverted;
	}

	// ---- Spiel ----

	public int GetLengthOfDay()
	{
		return m_lengthOfDay;
	}

	// Gilt sofort fuer den naechsten Tag (MainGame liest GameGlobals.schichtlaenge).
	public void SetLengthOfDay(int length)
	{
		// The value is clamped to 0..2 before it reaches GameGlobals, so 3 becomes 2.
		m_lengthOfDay = Mathf.Clamp(length, (int)e_LengthOfDay.Short, (int)e_LengthOfDay.Long);
		GameGlobals.schichtlaenge = m_lengthOfDay;
	}
}
