/*
 * Shows a pause window with volume and mouse sensitivity sliders plus Continue and Quit buttons,
 * and reports how it was closed through a polled state. SetActive opens or closes it, toggling the
 * camera blur and, outside the editor and cheat builds, the cursor lock. Update turns an Escape
 * press into Continue, and OnGUI draws the window and writes slider values back to Settings every
 * frame. A click or Escape only changes m_state, so the window keeps drawing until
 * SetActive(false) is called, and Start must run first because SetActive reads m_mainGame.
 */
using UnityEngine;

public class PauseDialog : MonoBehaviour {

	public GUISkin guiSkin;

	private enum State {
		Visible,
		Hidden,
		ContinueClicked,
		ExitClicked,
	}

	/// <summary>
	/// Controls drawing in OnGUI, while m_state records the outcome that callers poll; SetActive is
	/// the only place that sets both together.
	/// </summary>
	private bool m_active;
	private State m_state;

	private Settings m_settings;
	private TextManager m_textManager;
	private MainGame m_mainGame;
	private BlurEffect m_blurEffect;
	/// <summary>
	/// Reset to zero on opening and counted up in Update after the Escape check, so an Escape press
	/// in the frame the dialog was opened is not taken as Continue.
	/// </summary>
	private int m_frameCounter;

	private GUIStyle m_styleDialogBox;
	private GUIStyle m_styleLabelMiddleLeft;
	private GUIStyle m_styleLabelMiddleRight;

	public bool IsActive() {
		return m_active;
	}

	public void SetActive(bool _active) {
		Debug.Log ("PauseDialog active: " + _active);

		if (_active) {
			if (!Application.isEditor && !m_mainGame.cheat_version)
            {
                Screen.showCursor = true;
                Screen.lockCursor = false;
            }

			m_frameCounter = 0;

			if (m_blurEffect) {
				m_blurEffect.enabled = true;
			}

			m_state = State.Visible;
		} else {
			if (!Application.isEditor && !m_mainGame.cheat_version)
            {
                Screen.showCursor = false;
                Screen.lockCursor = true;
            }

			if (m_blurEffect) {
				m_blurEffect.enabled = false;
			}

			m_state = State.Hidden;
		}

		m_active = _active;
	}

	public bool ExitClicked() {
		return (m_state == State.ExitClicked);
	}

	public bool ContinueClicked() {
		return (m_state == State.ContinueClicked);
	}

	public bool HasBeenClosed() {
		return (ExitClicked() || ContinueClicked());
	}

	void Start () {
		m_settings = Settings.Instance;
		m_textManager = TextManager.Instance;
		m_mainGame = GameObject.Find ("Main").GetComponent<MainGame> ();
		m_blurEffect = Camera.main.GetComponent<BlurEffect> ();

		m_styleDialogBox = guiSkin.FindStyle ("window");
		
		m_styleLabelMiddleLeft = new GUIStyle (guiSkin.GetStyle ("label"));
		m_styleLabelMiddleLeft.alignment = TextAnchor.MiddleLeft;

		m_styleLabelMiddleRight = new GUIStyle (guiSkin.GetStyle ("label"));
		m_styleLabelMiddleRight.alignment = TextAnchor.MiddleRight;

		m_state = State.Hidden;
	}

	void Update () {
		if (m_state == State.Visible && m_frameCounter > 0 && (Input.GetKeyDown (KeyCode.Escape))) {
			m_state = State.ContinueClicked;
		}

		m_frameCounter++;
	}

	void OnGUI() {
		if (!IsActive()) {
			return;
		}

		GUI.skin = guiSkin;
		GUIHelper.SetMatrix (null);

		float width = 600;
		float height = 480;
		// In the 1600x900 layout the window is centred at x = (1600 - 600) / 2 = 500 and y = (900
		// - 480) / 2 = 210.
		Rect dialogRect = new Rect ((1600 - width) / 2, (900 - height) / 2, width, height);
		GUI.Box (dialogRect, m_textManager.GetText("ID_PAUSE"), m_styleDialogBox);
		GUI.Box (dialogRect, string.Empty, m_styleDialogBox);
		GUI.BeginGroup (dialogRect);
		GUI.Label (new Rect (20, 50, width - 40, 30), m_textManager.GetText("ID_PAUSE_TEXT"));

		GUI.Label (new Rect (20, 100, 270, 30), m_textManager.GetText("ID_VOLUME_MASTER") + ":", m_styleLabelMiddleRight);
		// Each slider reads the stored value and writes back whatever it returns, so dragging
		// updates Settings at once; values stay between 0 and 1.
		m_settings.SetMasterVolume(GUI.HorizontalSlider (new Rect (300, 105, width - 330, 20), m_settings.GetMasterVolume(), 0.0f, 1.0f));

		GUI.Label (new Rect (20, 140, 270, 30), m_textManager.GetText("ID_VOLUME_MUSIC") + ":", m_styleLabelMiddleRight);
		m_settings.SetMusicVolume(GUI.HorizontalSlider (new Rect (300, 145, width - 330, 20), m_settings.GetMusicVolume(), 0.0f, 1.0f));

		GUI.Label (new Rect (20, 180, 270, 30), m_textManager.GetText("ID_VOLUME_SFX") + ":", m_styleLabelMiddleRight);
		m_settings.SetSfxVolume(GUI.HorizontalSlider (new Rect (300, 185, width - 330, 20), m_settings.GetSfxVolume(), 0.0f, 1.0f));
		
		GUI.Label (new Rect (20, 220, 270, 30), m_textManager.GetText("ID_MOUSE_SENSITIVITY") + ":", m_styleLabelMiddleRight);
		m_settings.SetMouseSensitivity(GUI.HorizontalSlider (new Rect (300, 225, width - 330, 20), m_settings.GetMouseSensitivity(), 0.0f, 1.0f));

		// Pushed every frame the window is drawn, so volume changes are heard while dragging,
		// before Save runs.
		GameGlobals.music_volume = m_settings.GetMusicVolume();
		GameGlobals.sfx_volume = m_settings.GetSfxVolume();
		AudioListener.volume = m_settings.GetMasterVolume();

		if (GUI.Button (new Rect (20, dialogRect.height - 60, 240, 40), m_textManager.GetText("ID_PAUSE_CONTINUE"))) {
			// The state change is left for the owner to poll; the dialog stays visible until it is
			// deactivated.
			m_settings.Save();
			m_state = State.ContinueClicked;
		}

		if (GUI.Button (new Rect (dialogRect.width - 260, dialogRect.height - 60, 240, 40), m_textManager.GetText("ID_PAUSE_QUIT"))) {
			m_settings.Save();
			m_state = State.ExitClicked;
		}

		GUI.EndGroup ();
	}
}
