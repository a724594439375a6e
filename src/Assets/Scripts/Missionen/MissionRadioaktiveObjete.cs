/*
 * Runs a mission in which the player examines radioactive barrels in a burning hangar using a
 * Geiger counter. initMission lights a small or large hangar fire, takes the barrel group from
 * GameGlobals.fireObject, and picks two or four distinct barrels as radioactive. Update raises
 * GameGlobals.radioactiveLevel and player damage near those barrels. It steps missionState through
 * 0 to 2: wait for the fire to go out, wait for F, then mark each barrel examined up close. After
 * completion, radiation is still computed until the player is 200 units from the barrels, which
 * are then hidden.
 */
using UnityEngine;

public class MissionRadioaktiveObjete : MonoBehaviour {
	
	public GameObject[] radioactiveObjects;
	private GameObject Player;
	private GameObject faesser;
	private GameObject[] alleFaesser;

	private FireWaterSystem fireSystem;
	
	int faesserCount;
	public int missionState;
	public int[] indexList;
	
	private HUDDisplay hudDisplay;
	
	private GameObject haekchen;
	
	/// <summary>
	/// Capacity of radioactiveObjects and indexList; the large fire fills 4 of the 5 slots.
	/// </summary>
	private int MAX_RADIOACTIVE_OBJECTS = 5;
	private bool deactivateObjects;
	
	void Awake () {
		fireSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
		hudDisplay = GameObject.Find ("HUD").GetComponent<HUDDisplay>();
		Player = GameObject.Find("MainCamera");
		radioactiveObjects = new GameObject[MAX_RADIOACTIVE_OBJECTS]; 
		alleFaesser = new GameObject[64];

		GameGlobals.radioactiveLevel = 0.0f;
		
		indexList = new int[MAX_RADIOACTIVE_OBJECTS];
		haekchen = transform.Find ("MissionenRadioaktiveObjekte/haekchen").gameObject;
		deactivateObjects = false;
	}
	
	public void initMission()
	{
		GameGlobals.missionRadioaktiveObjekteActive = true;
		missionState = 0;
		
		int i;
		int count;
		
		// brand 
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			fireSystem.createFire(FireObject.FIRETYP.HANGAR_KLEIN_INSIDE);
			// A small hangar fire yields 2 radioactive barrels; a large one yields 4.
			count = 2;
		}
		else
		{
			fireSystem.createFire(FireObject.FIRETYP.HANGAR_GROSS_INSIDE);
			count = 4;
		}

		// hole Referenz zu allen Fässer
		faesser = GameGlobals.fireObject.transform.Find("faesser_radioaktiv").gameObject;
		faesser.SetActiveRecursively(true);

		int anzFaesser = 0;
		// Children beyond the 64-slot array are ignored; anzFaesser counts only the ones stored.
		foreach(Transform child in faesser.transform)
		{
			if (anzFaesser < 64)
			{
				alleFaesser[anzFaesser] = child.gameObject;
				anzFaesser++;
			}
		}
		
		// aktive Indizes resetten
		for (i=0; i<count; i++)
		{
			indexList[i] = -1;
		}
		
		// aktive Indizes finden
		for (i=0; i<count; i++)
		{
			bool found = false;
			// Draws an index among the stored barrels and retries while it equals any index
			// already chosen at positions 0..i-1, so the picks are distinct.
			while (!found) {
				int index = UnityEngine.Random.Range(0, anzFaesser);
				 // prüfe ob Index bereits aktiv
				bool isActive = false;
				for (int j=0; j<i && !isActive; j++) {
					if ( indexList[j] == index ) {
						isActive = true;
					}
				}
				if (!isActive) {
					indexList[i] = index;
					radioactiveObjects[i] = alleFaesser[indexList[i]];
					found = true;
				}
			}
		}
		
		faesserCount = count;
		deactivateObjects = true;
	}
	
	void checkRadioactivityLevel()
	{
		// No radiation or damage applies while driving, in free flight, controlling the robot or
		// sleeping. The displayed level then keeps its last value.
		if (GameGlobals.player_mode==GameGlobals.PLAYER_MODE.FAHREN || GameGlobals.player_mode==GameGlobals.PLAYER_MODE.FREEFLIGHT
		    || GameGlobals.player_mode==GameGlobals.PLAYER_MODE.ROBOTER || GameGlobals.player_mode==GameGlobals.PLAYER_MODE.SCHLAFEN) {
			return;
		}
		
		int i;
		float distanceLevel = 0.0f;
		for (i=0; i<faesserCount; i++)
		{
			float maxDistance = 5.0f;
			float distance = Vector3.Distance(Player.transform.position, radioactiveObjects[i].transform.position);
			if (distance < maxDistance) {
				// Each barrel within 5 units adds 2*(5-d)/5: 2 at d=0, 1.0 at d=2.5 and 0.4 at
				// d=4. Contributions from several barrels add up.
				distanceLevel += (maxDistance - distance) / maxDistance * 2.0f;
			}
		}
		// Only the displayed level is clamped to 0..1; the damage below uses the unclamped sum.
		GameGlobals.radioactiveLevel = Mathf.Clamp01(distanceLevel);
		
		if (GameGlobals.abcschutz) {
			return;
		}
		
		// Damage grows by sqrt(sum/1000) per second. A sum of 4 (two barrels at zero distance)
		// gives about 0.063 per second, and a sum of 1 about 0.032. Damage stops at 1.
		GameGlobals.playerDamage += Time.deltaTime * Mathf.Sqrt(distanceLevel/1000);
		if (GameGlobals.playerDamage >= 1.0f)
		{
			GameGlobals.playerDamage = 1.0f;
		}
	}
	
	void Update () {
		if (GameGlobals.missionRadioaktiveObjekteActive) {
			checkRadioactivityLevel();
			if (missionState==0)
			{
				hudDisplay.showF1Button = true;
				hudDisplay.helpText = "ID_HELP_RADIOAKTIVE_FAESSER_01";
				if (!GameGlobals.fireActive)
				{
					hudDisplay.messageBoxTextID = "ID_RADIOAKTIVE_FAESSER_FEUER_AUS";
					hudDisplay.showMessageBox = true;
					hudDisplay.showF1Button = false;
					missionState = 1;
				}
			}
			else if (missionState==1)
			{
				if (Input.GetKeyDown(KeyCode.F))
				{
					hudDisplay.showMessageBox = false;
					hudDisplay.fassCount = faesserCount;
					hudDisplay.fassanzeigeActive = true;
					// All five status slots are cleared, not just faesserCount, so no flag from an
					// earlier run survives.
					for (int i=0;i<5;i++) {
						hudDisplay.fassStatus[i] = false;
					}
					hudDisplay.showF1Button = true;
					hudDisplay.helpText = "ID_HELP_RADIOAKTIVE_FAESSER_02";
					
					missionState = 2;	
				}
			}
			else if (missionState==2)
			{
				// prüfe, ob faess untersucht wird und markiere es
				if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.GEIGERZAEHLER)
				{
					for (int i=0;i<faesserCount;i++) {
						// A barrel counts once. When the player is within 3 units and the barrel
						// is unmarked, F marks it and places a copy of the checkmark 1.8 units
						// above it; otherwise the interaction marker is shown.
						if (Vector3.Distance(Player.transform.position, radioactiveObjects[i].transform.position) < 3.0f && hudDisplay.fassStatus[i] == false) {
							if (Input.GetKeyDown(KeyCode.F))
							{
								hudDisplay.fassStatus[i] = true;
								GameObject h = (GameObject)Instantiate(haekchen);
								h.transform.position = new Vector3(radioactiveObjects[i].transform.position.x, radioactiveObjects[i].transform.position.y + 1.8f, radioactiveObjects[i].transform.position.z);
								h.transform.eulerAngles = new Vector3(0,0,0);
								h.active = true;
							}
							else
							{
								hudDisplay.interactionMarkierung = true;
							}
						}
					}
				}
				
				// Once every used slot is true, the mission flag goes false and Update switches to
				// the cleanup branch.
				bool finished = true;
				for (int i=0;i<faesserCount;i++) {
					if (hudDisplay.fassStatus[i] == false) {
						finished = false;
					}
				}
				
				if (finished) {
					GameGlobals.missionRadioaktiveObjekteActive = false;
					hudDisplay.showF1Button = false;
				}
			}
		}
		else {
			// initMission sets deactivateObjects, so this branch runs once per mission after it
			// ends. Radiation still applies until the player is more than 200 units from the
			// barrel group.
			if (deactivateObjects) {
				checkRadioactivityLevel();
				if (Vector3.Distance(Player.transform.position, faesser.transform.position) > 200.0f) {
					faesser.SetActiveRecursively(false);
					deactivateObjects = false;
					GameGlobals.radioactiveLevel = 0.0f;
				}
			}
		}
	}
}
