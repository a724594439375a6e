/*
 * Runs the overhead minimap: a top-down orthographic camera follows the main camera, and icon
 * objects are rotated, scaled and placed under this object each frame. Awake caches the child
 * icons and HUD objects, and Start sets the starting zoom. createIconTankstelle fills a fixed
 * array of station and hydrant icons. In LateUpdate, the comma key toggles the map and the keypad
 * keys zoom it. The same method also writes GameGlobals.fahrzeugAufWache for the 11 vehicles.
 * Because of the early returns, those flags are updated only while the map is visible and the game
 * state is not SCHLAFEN.
 */
using UnityEngine;

public class MinimapControl : MonoBehaviour {
	
	GameObject minimap_camera;	
	
	GameObject icon_feuerwache;	
	GameObject icon_hydrant;
	GameObject icon_tankstelle;	
	GameObject icon_f01;
	GameObject icon_f02;
	GameObject icon_f03;
	GameObject icon_f04;
	GameObject icon_f05;
	GameObject icon_f06;
	GameObject icon_f07;
	GameObject icon_f08;
	GameObject icon_f09;
	GameObject icon_f10;
	GameObject icon_f11;
	GameObject icon_einsatzort;
	GameObject icon_rollfeld_24;
	GameObject icon_rollfeld_06;	
	GameObject icon_rollfeld_14L;
	GameObject icon_rollfeld_14R;	
	GameObject icon_rollfeld_32L;
	GameObject icon_rollfeld_32R;	
	/// <summary>
	/// Both station and hydrant icons share these MAX_TANKSTELLEN slots; a null entry marks a free
	/// slot.
	/// </summary>
	GameObject[] icons_tankstelle;
	int MAX_TANKSTELLEN = 32;
	
	/// <summary>
	/// Point in world X/Z from which vehicle distance is measured for the 80-unit radius test in
	/// LateUpdate.
	/// </summary>
	float wacheXPos = 32.72386f;
	float wacheZPos = 87.23775f;	
	
	/// <summary>
	/// Scale applied to every icon each frame. It moves 100 per second while the camera size moves
	/// 500 per second. Starting from 410/100, one second of zooming out gives 910/200.
	/// </summary>
	public float icon_size = 0f;
	
	/// <summary>
	/// Sine phase for the incident icon's alpha pulse.
	/// </summary>
	float fade_counter = 0f;
	
	private HUDDisplay hudDisplay;
	private GameObject minimapDisplay;
	private GameObject mainCamera;
	
	/// <summary>
	/// Every child is looked up by its exact name, so a renamed or missing child makes Awake throw
	/// when .gameObject is read from the null result.
	/// </summary>
	void Awake()
	{	
		mainCamera = GameObject.Find("MainCamera");
		
		minimap_camera = this.transform.Find("minimapCamera").gameObject;
		
		icon_feuerwache = this.transform.Find("icon_feuerwache").gameObject;
		
		icon_hydrant = this.transform.Find("icon_hydrant").gameObject;
		icon_tankstelle = this.transform.Find("icon_tankstelle").gameObject;
		icon_f01 = this.transform.Find("icon_f01").gameObject;
		icon_f02 = this.transform.Find("icon_f02").gameObject;
		icon_f03 = this.transform.Find("icon_f03").gameObject;
		icon_f04 = this.transform.Find("icon_f04").gameObject;
		icon_f05 = this.transform.Find("icon_f05").gameObject;
		icon_f06 = this.transform.Find("icon_f06").gameObject;
		icon_f07 = this.transform.Find("icon_f07").gameObject;
		icon_f08 = this.transform.Find("icon_f08").gameObject;
		icon_f09 = this.transform.Find("icon_f09").gameObject;
		icon_f10 = this.transform.Find("icon_f10").gameObject;
		icon_f11 = this.transform.Find("icon_f11").gameObject;
		icon_einsatzort = this.transform.Find("icon_einsatzort").gameObject;
		icon_rollfeld_06 = this.transform.Find("icon_rollfeld_06").gameObject;
		icon_rollfeld_24 = this.transform.Find("icon_rollfeld_24").gameObject;
		icon_rollfeld_14L = this.transform.Find("icon_rollfeld_14l").gameObject;
		icon_rollfeld_14R = this.transform.Find("icon_rollfeld_14r").gameObject;
		icon_rollfeld_32L = this.transform.Find("icon_rollfeld_32l").gameObject;
		icon_rollfeld_32R = this.transform.Find("icon_rollfeld_32r").gameObject;
		minimapDisplay = GameObject.Find("HUD/minimapDisplay");
		hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
		
		icons_tankstelle = new GameObject[MAX_TANKSTELLEN];
		for (int i=0; i<MAX_TANKSTELLEN; i++) {
			icons_tankstelle[i] = null;
		}
	}
	
	// true Tankstelle
	// false Hydrant
	public void createIconTankstelle(bool typ, Vector3 position) {
		// Takes the first free slot, clones the station template when typ is true or the hydrant
		// template when false, and parents the clone to this object. The clone is placed at the
		// given X/Z as local coordinates at height 1.2. When all slots are taken, it only logs an
		// error and creates nothing.
		int i;
		if (typ == true) {
			i = 0;
			while (i < MAX_TANKSTELLEN) {
				if (icons_tankstelle[i] == null) {
					icons_tankstelle[i] = (GameObject)Instantiate(icon_tankstelle);
					icons_tankstelle[i].transform.parent = this.gameObject.transform;
					icons_tankstelle[i].transform.localPosition = new Vector3(position.x,1.2f,position.z);
					return;
				}
				i++;
			}
			Debug.LogError("Could not create Icon Tankstelle - too many icons");
		}
		else {
			i = 0;
			while (i < MAX_TANKSTELLEN) {
				if (icons_tankstelle[i] == null) {
					icons_tankstelle[i] = (GameObject)Instantiate(icon_hydrant);
					icons_tankstelle[i].transform.parent = this.gameObject.transform;
					icons_tankstelle[i].transform.localPosition = new Vector3(position.x,1.2f,position.z);
					return;
				}
				i++;
			}
			Debug.LogError("Could not create Icon Wassertankstelle - too many icons");
		}
		
	}
	
	/// <summary>
	/// The starting camera size and icon size form the pair that the zoom keys change together.
	/// </summary>
	public void Start () {
		minimap_camera.camera.orthographicSize = 410;
		icon_size = 100;
		fade_counter = 0f;
	}
	
	void LateUpdate () {
		if (GameGlobals.playerInteractionEnabled == true) {
			// GetKeyDown fires once per press, so holding the key does not flicker the map.
			if (Input.GetKeyDown(KeyCode.Comma)) {
				hudDisplay.minimapActive = !hudDisplay.minimapActive;
			}
		}
		
		if (hudDisplay.minimapActive == true) {
			minimapDisplay.active = true;
			
			// The limit is checked before each step, so the size can end slightly past 1400 or
			// below 60 by one frame's change.
			if (Input.GetKey(KeyCode.KeypadMinus) &&  minimap_camera.camera.orthographicSize < 1400) {
				minimap_camera.camera.orthographicSize = minimap_camera.camera.orthographicSize + Time.deltaTime*500;
				icon_size = icon_size + Time.deltaTime*100;
			}
			if (Input.GetKey(KeyCode.KeypadPlus) &&  minimap_camera.camera.orthographicSize > 60 ) {
				minimap_camera.camera.orthographicSize = minimap_camera.camera.orthographicSize - Time.deltaTime*500;
				icon_size = icon_size - Time.deltaTime*100;
			}
		} else {
			// Returning here skips everything below, including the fahrzeugAufWache updates.
			minimapDisplay.active = false;
			return;
		}
		
		if (GameGlobals.main_game_state == GameGlobals.MAIN_GAME_STATE.SCHLAFEN) {
			minimapDisplay.active = false;
			return;
		}

		// The main camera's world X/Z are written as local coordinates, at height 250 and looking
		// straight down. Its yaw is copied, so the map turns with the view. The icons below use
		// the same world-to-local mapping.
		minimap_camera.transform.localPosition = new Vector3(mainCamera.transform.position.x, 250, mainCamera.transform.position.z);
		minimap_camera.transform.localEulerAngles = new Vector3(90, mainCamera.transform.localEulerAngles.y, 0);
		
		// Indices 0 to 10 map to icon_f01 to icon_f11, so player_fahrzeug_list needs at least 11
		// entries.
		float[] xpos = new float[11];
		float[] zpos = new float[11];
		int i;
		for (i=0;i<11;i++) {
			xpos[i] = GameGlobals.player_fahrzeug_list[(int)i].transform.position.x;
			zpos[i] = GameGlobals.player_fahrzeug_list[(int)i].transform.position.z;	
			// Horizontal distance only. For example, a vehicle at x=100 and z=87.2 is about 67.3
			// away, which is under 80, so it is flagged as at the station.
			float distance = Mathf.Sqrt((xpos[i] - wacheXPos)*(xpos[i] - wacheXPos) + (zpos[i]-wacheZPos)*(zpos[i]-wacheZPos));
			if (distance < 80) {
				GameGlobals.fahrzeugAufWache[i] = true;
			} else {
				GameGlobals.fahrzeugAufWache[i] = false;
			}
			// The vehicle the player is driving is also flagged, so its icon is hidden like the
			// parked ones.
			if ((GameGlobals.player_vehicle == i) && (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN)) { 
				GameGlobals.fahrzeugAufWache[i] = true;
			}
		}
		
		// Adding 180 to the camera's yaw cancels the map's rotation, so each icon keeps facing the
		// same way on screen.
		icon_feuerwache.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_feuerwache.transform.localScale = new Vector3(icon_size, icon_size, icon_size);
		
		icon_f01.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_f01.transform.localScale = new Vector3(icon_size, icon_size, icon_size);
		
		icon_f02.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_f02.transform.localScale = new Vector3(icon_size, icon_size, icon_size);

		icon_f03.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_f03.transform.localScale = new Vector3(icon_size, icon_size, icon_size);

		icon_f04.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_f04.transform.localScale = new Vector3(icon_size, icon_size, icon_size);
		
		icon_f05.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_f05.transform.localScale = new Vector3(icon_size, icon_size, icon_size);
		
		icon_f06.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_f06.transform.localScale = new Vector3(icon_size, icon_size, icon_size);

		icon_f07.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_f07.transform.localScale = new Vector3(icon_size, icon_size, icon_size);
		
		icon_f08.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_f08.transform.localScale = new Vector3(icon_size, icon_size, icon_size);

		icon_f09.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_f09.transform.localScale = new Vector3(icon_size, icon_size, icon_size);
		
		icon_f10.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_f10.transform.localScale = new Vector3(icon_size, icon_size, icon_size);
		
		icon_f11.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_f11.transform.localScale = new Vector3(icon_size, icon_size, icon_size);

		// The incident icon is only scaled, never rotated.
		icon_einsatzort.transform.localScale = new Vector3(icon_size, icon_size, icon_size);

		// Flagged vehicles are hidden by moving their icon to -20000, far outside the camera's
		// view, rather than by deactivating it.
		if ( GameGlobals.fahrzeugAufWache[0] == false ) {
			icon_f01.transform.localPosition = new Vector3(xpos[0],0.5f,zpos[0]);
		} else {
			icon_f01.transform.localPosition = new Vector3(-20000,-20000,-20000);
		}
		if ( GameGlobals.fahrzeugAufWache[1] == false ) {
			icon_f02.transform.localPosition = new Vector3(xpos[1],0.5f,zpos[1]);
		} else {
			icon_f02.transform.localPosition = new Vector3(-20000,-20000,-20000);
		}
		if ( GameGlobals.fahrzeugAufWache[2] == false ) {
			icon_f03.transform.localPosition = new Vector3(xpos[2],0.5f,zpos[2]);
		} else {
			icon_f03.transform.localPosition = new Vector3(-20000,-20000,-20000);
		}
		if ( GameGlobals.fahrzeugAufWache[3] == false ) {
			icon_f04.transform.localPosition = new Vector3(xpos[3],0.5f,zpos[3]);
		} else {
			icon_f04.transform.localPosition = new Vector3(-20000,-20000,-20000);
		}
		if ( GameGlobals.fahrzeugAufWache[4] == false ) {
			icon_f05.transform.localPosition = new Vector3(xpos[4],0.5f,zpos[4]);
		} else {
			icon_f05.transform.localPosition = new Vector3(-20000,-20000,-20000);
		}
		if ( GameGlobals.fahrzeugAufWache[5] == false ) {
			icon_f06.transform.localPosition = new Vector3(xpos[5],0.5f,zpos[5]);
		} else {
			icon_f06.transform.localPosition = new Vector3(-20000,-20000,-20000);
		}
		if ( GameGlobals.fahrzeugAufWache[6] == false ) {
			icon_f07.transform.localPosition = new Vector3(xpos[6],0.5f,zpos[6]);
		} else {
			icon_f07.transform.localPosition = new Vector3(-20000,-20000,-20000);
		}
		if ( GameGlobals.fahrzeugAufWache[7] == false ) {
			icon_f08.transform.localPosition = new Vector3(xpos[7],0.5f,zpos[7]);
		} else {
			icon_f08.transform.localPosition = new Vector3(-20000,-20000,-20000);
		}
		if ( GameGlobals.fahrzeugAufWache[8] == false ) {
			icon_f09.transform.localPosition = new Vector3(xpos[8],0.5f,zpos[8]);
		} else {
			icon_f09.transform.localPosition = new Vector3(-20000,-20000,-20000);
		}
		if ( GameGlobals.fahrzeugAufWache[9] == false ) {
			icon_f10.transform.localPosition = new Vector3(xpos[9],0.5f,zpos[9]);
		} else {
			icon_f10.transform.localPosition = new Vector3(-20000,-20000,-20000);
		}
		if ( GameGlobals.fahrzeugAufWache[10] == false ) {
			icon_f11.transform.localPosition = new Vector3(xpos[10],0.5f,zpos[10]);
		} else {
			icon_f11.transform.localPosition = new Vector3(-20000,-20000,-20000);
		}

		// Only filled slots are updated; empty ones are null.
		for (i=0; i<MAX_TANKSTELLEN; i++) {
			if (icons_tankstelle[i] != null) {
				icons_tankstelle[i].transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
				icons_tankstelle[i].transform.localScale = new Vector3(icon_size, icon_size, icon_size);
			}
		}
		
		icon_rollfeld_06.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		// Runway icons are drawn at one and a half times the normal icon size.
		icon_rollfeld_06.transform.localScale = new Vector3(icon_size*1.5f, icon_size*1.5f, icon_size*1.5f);
		icon_rollfeld_24.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_rollfeld_24.transform.localScale = new Vector3(icon_size*1.5f, icon_size*1.5f, icon_size*1.5f);
		icon_rollfeld_14L.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_rollfeld_14L.transform.localScale = new Vector3(icon_size*1.5f, icon_size*1.5f, icon_size*1.5f);
		icon_rollfeld_14R.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_rollfeld_14R.transform.localScale = new Vector3(icon_size*1.5f, icon_size*1.5f, icon_size*1.5f);		
		icon_rollfeld_32L.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_rollfeld_32L.transform.localScale = new Vector3(icon_size*1.5f, icon_size*1.5f, icon_size*1.5f);
		icon_rollfeld_32R.transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y + 180, 0);
		icon_rollfeld_32R.transform.localScale = new Vector3(icon_size*1.5f, icon_size*1.5f, icon_size*1.5f);		
		
		// The incident icon is shown for every alarm state except the three listed; otherwise it
		// is moved away to hide it.
		if (( GameGlobals.alarmState != GameGlobals.AlarmState.KEIN_ALARM ) && ( GameGlobals.alarmState != GameGlobals.AlarmState.ALARM_WAIT_FOR_EVENT ) && ( GameGlobals.alarmState != GameGlobals.AlarmState.ALARM_BEENDET )) {	
			icon_einsatzort.transform.localPosition = new Vector3(GameGlobals.einsatzPositionInSzene.x,0.5f,GameGlobals.einsatzPositionInSzene.z);
			// The alpha follows sin(fade_counter), with fade_counter in radians.
			float tintColor = Mathf.Sin(fade_counter);
			Color newTintColor = new Color(1.0f, 1.0f, 1.0f, tintColor);
			icon_einsatzort.transform.renderer.material.SetColor("_TintColor", newTintColor);
			// Because * and % bind left to right, only 15*deltaTime is taken modulo 360, and
			// fade_counter itself keeps growing. At 15 radians per second, one sine cycle lasts
			// about 0.42 seconds.
			fade_counter += 15f*Time.deltaTime%360f;
		} else {
			icon_einsatzort.transform.localPosition = new Vector3(-20000,-20000,-20000);	
		}
	}

}
