/*
 * Runs an oil-spill mission as a per-frame state machine. initMission picks a spot for the spill.
 * For the fire variant it also unhides one of sixteen prepared accident sites lying more than 350
 * units from the camera and lights its fire. It then spawns the spill object and publishes it
 * through GameGlobals. Update waits on the global fire status, F key presses and the spill
 * object's own state, stepping the HUD through binding and sweeping. For the fire variant it hides
 * the site again once the camera is over 400 units away. Awake must run first, because it caches
 * the HUD, camera, fire system and site objects.
 */
using System;
using UnityEngine;

public class MissionOelfleck : MonoBehaviour {

	public GameObject oelfleckPrefab1;
	public GameObject oelfleckPrefab2;
	
	/// <summary>
	/// States are listed in the order Update walks them. A plain spill starts at
	/// OelfleckEinfach_Binden. A fire spill starts at OelfleckBrandLoeschen and passes through
	/// OelfleckBrand_Message before joining the plain path. Inactive makes Update do nothing.
	/// </summary>
	private enum State {Inactive, OelfleckEinfach_Message, OelfleckEinfach_Binden, OelfleckEinfach_Aufkehren, OelfleckBrandLoeschen, OelfleckBrand_Message, OelfleckBrand_WaitForDeactivation};
	public enum OELFLECK_MISSION_TYP {OELFLECK, OELFLECK_BRAND};

	private GameObject unfall;
	private GameObject mainCamera;
	
	private FireWaterSystem fireSystem;

	private OELFLECK_MISSION_TYP oelfleckMissiontyp;
	/// <summary>
	/// The sixteen Brand accident sites are filled and hidden in Awake, activated one at a time by
	/// initMission, and hidden again by Update.
	/// </summary>
	private GameObject[] unfallMissionen;

	private State m_state;
	
	private HUDDisplay m_hudDisplay;
	private GameObject m_oelfleckObject;
	private Oelfleck m_oelfleckScript;

	void Awake () {
		m_hudDisplay = GameObject.Find ("HUD").GetComponent<HUDDisplay>();
		mainCamera = GameObject.Find ("MainCamera").gameObject;
		fireSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
		
		m_state = State.Inactive;
		
		// Index i holds position_(i+1), so index 0 is position_01 and index 15 is position_16. The
		// size must match the 0..15 range drawn in initMission.
		unfallMissionen = new GameObject[16];
		unfallMissionen[0] = transform.Find("MissionenOelfleck/Brand/position_01").gameObject;
		unfallMissionen[1] = transform.Find("MissionenOelfleck/Brand/position_02").gameObject;
		unfallMissionen[2] = transform.Find("MissionenOelfleck/Brand/position_03").gameObject;
		unfallMissionen[3] = transform.Find("MissionenOelfleck/Brand/position_04").gameObject;
		unfallMissionen[4] = transform.Find("MissionenOelfleck/Brand/position_05").gameObject;
		unfallMissionen[5] = transform.Find("MissionenOelfleck/Brand/position_06").gameObject;
		unfallMissionen[6] = transform.Find("MissionenOelfleck/Brand/position_07").gameObject;
		unfallMissionen[7] = transform.Find("MissionenOelfleck/Brand/position_08").gameObject;
		unfallMissionen[8] = transform.Find("MissionenOelfleck/Brand/position_09").gameObject;
		unfallMissionen[9] = transform.Find("MissionenOelfleck/Brand/position_10").gameObject;
		unfallMissionen[10] = transform.Find("MissionenOelfleck/Brand/position_11").gameObject;
		unfallMissionen[11] = transform.Find("MissionenOelfleck/Brand/position_12").gameObject;
		unfallMissionen[12] = transform.Find("MissionenOelfleck/Brand/position_13").gameObject;
		unfallMissionen[13] = transform.Find("MissionenOelfleck/Brand/position_14").gameObject;
		unfallMissionen[14] = transform.Find("MissionenOelfleck/Brand/position_15").gameObject;
		unfallMissionen[15] = transform.Find("MissionenOelfleck/Brand/position_16").gameObject;
		
		// Every site starts hidden, so only the one a fire mission picks becomes visible.
		for (int i=0; i<16; i++)
		{
			unfallMissionen[i].SetActiveRecursively(false);
		}
	}
	
	public void initMission (OELFLECK_MISSION_TYP oelfleckMTyp) {
		
		oelfleckMissiontyp = oelfleckMTyp;
		GameGlobals.missionOelfleckActive = true;
		
		if (oelfleckMissiontyp == OELFLECK_MISSION_TYP.OELFLECK) {
			Debug.Log("Mission Oelfleck ohne Brand gestartet!");
		}
		else {
			Debug.Log("Mission Oelfleck mit Brand gestartet!");
		}
		
		// Position des Oelflecks wählen
		int rndNr = UnityEngine.Random.Range(0,30)+1;
		
		// Integer Range excludes its upper bound, so rndNr is 1 to 30, and "00" pads it; for
		// example, 7 becomes position_07. The fire variant replaces this position below.
		Vector3 position = transform.Find("MissionenOelfleck/Einfach/position_"+rndNr.ToString("00")).position;
		
		// fall oelfleck und brand
		if (oelfleckMissiontyp == OELFLECK_MISSION_TYP.OELFLECK_BRAND) {
			bool hasPosition = false;
			// Redraws a site uniformly from 0 to 15 until one lies more than 350 units from the
			// camera.
			while (!hasPosition) {
				
				rndNr = UnityEngine.Random.Range(0,16);
				unfall = unfallMissionen[rndNr];
				float distance = Vector3.Distance( unfall.transform.position, mainCamera.transform.position );
				if (distance > 350) {
					hasPosition = true;
				}
			}
			
			// In the fire variant the spill sits at the site's oelfleck_01 child instead of the
			// random plain position.
			position = unfall.transform.Find("oelfleck_01").gameObject.transform.position;
			unfall.SetActiveRecursively(true);
			
			// Feuer aktivieren
			fireSystem.createFireAtTransform(unfall.transform.Find("fire").transform, true);
		}
		
		// Oelfleckobjekt anlegen
		m_oelfleckObject = (GameObject) Instantiate(oelfleckPrefab2);
		// Keeps the chosen x and z but fixes the height at 0.05 and resets rotation.
		m_oelfleckObject.transform.position = new Vector3(position.x, 0.05f, position.z);
		m_oelfleckObject.transform.localEulerAngles = Vector3.zero;
		
		// Oelfleckscript holen
		m_oelfleckScript = m_oelfleckObject.GetComponent<Oelfleck>();
		
		// oelfleckPaintActive stays true until Update sees the spill script reach Aufkehren.
		GameGlobals.oelfleck = m_oelfleckScript;
		GameGlobals.oelfleckPaintActive = true;
		
		GameGlobals.einsatzPositionInSzene = GameGlobals.oelfleck.transform.position;
		
		// state
		if (oelfleckMissiontyp == OELFLECK_MISSION_TYP.OELFLECK) {
			m_state = State.OelfleckEinfach_Binden;
		}
		else {
			m_state = State.OelfleckBrandLoeschen;
		}
	}
	
	/// <summary>
	/// Runs every frame. Waiting states re-set their HUD flags each frame, and each transition
	/// clears the flags it no longer needs.
	/// </summary>
	void Update () {
		switch (m_state) {
		case State.OelfleckBrandLoeschen:
			m_hudDisplay.showF1Button = true;
			m_hudDisplay.helpText = "ID_HELP_OELFLECK_01";
			if (!GameGlobals.fireActive) {
				m_state = State.OelfleckBrand_Message;
				m_hudDisplay.showF1Button = false;
			}
			break;
			
		case State.OelfleckBrand_Message:
			m_hudDisplay.showMessageBox = true;
			m_hudDisplay.messageBoxTextID = "ID_OELFLECK_BINDEMITTEL_AUFTRAGEN";
			// GetKeyDown is true only on the frame F goes down, so one press advances exactly one
			// state.
			if (Input.GetKeyDown(KeyCode.F))
			{
				m_hudDisplay.showMessageBox = false;
				m_state = State.OelfleckEinfach_Binden;
				
				m_hudDisplay.progressValue = 0;
			}
			break;
			
		case State.OelfleckEinfach_Binden:
			m_hudDisplay.showF1Button = true;
			m_hudDisplay.helpText = "ID_HELP_OELFLECK_02";
			m_hudDisplay.showProgressBar = true;
			// Binding ends when the spill script itself reports Aufkehren. The global paint flag
			// is then switched off.
			if (m_oelfleckScript.state == Oelfleck.State.Aufkehren) {
				GameGlobals.oelfleckPaintActive = false;
				m_state = State.OelfleckEinfach_Message;
				m_hudDisplay.showF1Button = false;
				m_hudDisplay.showProgressBar = false;
			}
			break;
		case State.OelfleckEinfach_Message:
			m_hudDisplay.showMessageBox = true;
			m_hudDisplay.messageBoxTextID = "ID_OELFLECK_BINDEMITTEL_AUFKEHREN";
			if (Input.GetKeyDown(KeyCode.F))
			{
				m_hudDisplay.showMessageBox = false;
				m_state = State.OelfleckEinfach_Aufkehren;
				
				m_hudDisplay.showProgressBar = true;
				m_hudDisplay.progressValue = 0;
			}
			break;
		case State.OelfleckEinfach_Aufkehren:
			m_hudDisplay.showF1Button = true;
			m_hudDisplay.helpText = "ID_HELP_OELFLECK_03";
			// Finished comes from the spill script. The object is destroyed here, so
			// m_oelfleckScript must not be read after this point.
			if (m_oelfleckScript.state == Oelfleck.State.Finished) {
				// Oelfleck entfernen
				Destroy(m_oelfleckObject);
				
				GameGlobals.missionOelfleckActive = false;
				m_hudDisplay.showF1Button = false;
				m_hudDisplay.showProgressBar = false;
				
				if (oelfleckMissiontyp == OELFLECK_MISSION_TYP.OELFLECK) {
					m_state = State.Inactive;
				}
				else {
					m_state = State.OelfleckBrand_WaitForDeactivation;
				}
			}
			break;

		// Only the fire variant reaches this state. The site stays visible until the camera is
		// over 400 units away; it is then hidden and the mission returns to Inactive.
		case State.OelfleckBrand_WaitForDeactivation:
			float distance = Vector3.Distance( unfall.transform.position, mainCamera.transform.position );
			if (distance > 400) {
				unfall.SetActiveRecursively(false);
				m_state = State.Inactive;
			}
			break;
		}
	}
}
