using UnityEngine;

/// <summary>
/// State machine for one lift. Each Update handles one state, in the cycle BottomWait,
/// BottomDoorClose, MoveUp, TopDoorOpen, TopWait, TopCloseDoor, MoveDown, BottomDoorOpen, then back
/// to BottomWait. The doors and the cabin are driven only through their local positions.
/// </summary>
public class AufzugControl : MonoBehaviour
{
	/// <summary>
	/// Read in Awake to choose which door and marker objects to look up, and in Update to choose
	/// vertical or horizontal travel. It has to be set before Awake; changing it later does not
	/// look up other doors.
	/// </summary>
	public bool gagAufzug;
	/// <summary>
	/// Counts outer-button presses in gag mode while no easter-egg ride is running. Presses at both
	/// ends add to the same count. When a door has fully closed with the count at 3 or more, the
	/// count goes back to 0 and the ride is started.
	/// </summary>
	public int gagCounter;

	public enum AufzugMode {BottomWait = 0, BottomDoorClose, MoveUp, TopDoorOpen, TopWait, TopCloseDoor, MoveDown, BottomDoorOpen};
	public AufzugMode aufzugMode;				// Aufzugstatus
	/// <summary>
	/// All three hold squared distances, not plain ones. They are reset to 0 at the start of every
	/// Update and filled only by the states that sample them.
	/// </summary>
	public float distanceToButtonAussen;
	public float distanceToButtonInnen;
	public float distanceToSensor;

	private GameObject dynamicSoundFX;			// DynamicSounds-Objekt
	private GameObject sfxAufzugTuere;			// SFX Aufzugtuer
	private GameObject sfxAufzugDing;			// SFX Aufzug-Ping
	private GameObject sfxAufzugStart;			// SFX Fahrstuhl Anfahren
	private GameObject sfxAufzugStop;			// SFX Fahrstuhl Abfahren
	private	HUDDisplay hudDisplay;				// HUD-Grafik

	private GameObject player;					// Spieler
	private GameObject kabine;					// Aufzugskabine
	private GameObject tuereObenLinksPart1;		// Aufzugstuer oben links Part1
	private GameObject tuereObenLinksPart2;		// Aufzugstuer oben links Part2
	private GameObject tuereObenRechtsPart1;	// Aufzugstuer oben rechts Part1
	private GameObject tuereObenRechtsPart2;	// Aufzugstuer oben rechts Part2
	private GameObject tuereUntenLinksPart1;	// Aufzugstuer unten links Part1
	private GameObject tuereUntenLinksPart2;	// Aufzugstuer unten links Part2
	private GameObject tuereUntenRechtsPart1;	// Aufzugstuer unten rechts Part1
	private GameObject tuereUntenRechtsPart2;	// Aufzugstuer unten rechts Part2
	private GameObject tuereKabineLinksPart1;	// Aufzugstuer Kabine links Part1
	private GameObject tuereKabineLinksPart2;	// Aufzugstuer Kabine links Part2
	private GameObject tuereKabineRechtsPart1;	// Aufzugstuer Kabine rechts Part1
	private GameObject tuereKabineRechtsPart2;	// Aufzugstuer Kabine rechts Part2
	/// <summary>
	/// The outer buttons and sensors do not move, so a Vector3 copy taken in Awake is enough. The
	/// marker objects are destroyed right after the copy.
	/// </summary>
	private Vector3 positionTasteUnten;			// Position Taste Unten für Distanzberechnung zum Player
	private Vector3 positionTasteOben;			// Position Taste Oben für Distanzberechnung zum Player
	/// <summary>
	/// Kept as a Transform because the inner button rides with the cabin. Its position is read
	/// again every frame.
	/// </summary>
	private Transform positionTasteInnen;		// Position Taste innen für Distanzberechnung zum Player
	private Vector3	positionSensorUnten;		// Position Sensor Unten fuer Distanzberechnung zum Player
	private Vector3	positionSensorOben;			// Position Sensor Oben fuer Distanzberechnung zum Player
	private EasterEggs easterEggs;

	/// <summary>
	/// These door offsets are shared by the shaft doors and the cabin doors, and 0 means closed.
	/// The left parts open toward +X at 0.25 per second and the right parts toward -X at 0.225 per
	/// second.
	/// </summary>
	private float doorPosLeft1;					// Position Tuer links part1
	private float doorPosLeft2;					// Position Tuer links part2
	private float doorPosRight1;				// Position Tuer rechts part1
	private float doorPosRight2;				// Position Tuer rechts part2
	/// <summary>
	/// Cabin offset. In standard mode it is Y from 0 to 4.0; in gag mode it is X from 0 to -4.939.
	/// Start does not set it, so it begins at the field default 0.
	/// </summary>
	private float kabinePos;					// Position Kabine
	
	/// <summary>
	/// Every lookup is by name. If a child is missing, transform.Find returns null and the
	/// following .gameObject throws. GameObject.Find only finds active objects.
	/// </summary>
	void Awake() // Initialisierung der Gameobjekte
	{
		// DynamicSoundFX holen
		dynamicSoundFX								= GameObject.Find("DynamicSoundEffects");				// DynamicSoundEffects-Objekt holen
		// These sound objects are templates. Each sound played later is an instantiated copy of
		// one of them.
		sfxAufzugTuere								= dynamicSoundFX.transform.Find("sfx_aufzug_tuere").gameObject;// SFX Aufzugtuer holen
		sfxAufzugDing								= dynamicSoundFX.transform.Find("sfx_aufzug_ding").gameObject;// SFX Aufzug-Ping
		sfxAufzugStart								= dynamicSoundFX.transform.Find("sfx_aufzug_start").gameObject;// SFX Fahrstuhl Anfahren
		sfxAufzugStop								= dynamicSoundFX.transform.Find("sfx_aufzug_stop").gameObject;// SFX Fahrstuhl Abfahren

		// HUDdisplay holen
		hudDisplay									= GameObject.Find("HUD").GetComponent<HUDDisplay>();	// Hole HUD-Grafik

		// player instanzieren
		player										= GameObject.Find("Player");							// Spieler holen
		
		// easterEggs holen
		easterEggs									= GameObject.Find("EasterEggs").GetComponent<EasterEggs>();

		// Gameobjekte für die Kabine holen
		kabine										= transform.Find("kabine").gameObject;					// Kabine holen

		// Kabinentueren links holen & deren position
		tuereKabineLinksPart1						= kabine.transform.Find("tuere_links_part1").gameObject;// Tuer links oben part1
		// Part2 is a child of part1, so its local X is added on top of part1's. With both offsets
		// at 0.42, part2 sits 0.84 from its closed spot.
		tuereKabineLinksPart2						= kabine.transform.Find("tuere_links_part1/tuere_links_part2").gameObject;// Tuer links oben part2

		// Kabinentueren rechts holen & deren position
		tuereKabineRechtsPart1						= kabine.transform.Find("tuere_rechts_part1").gameObject;// Tuer rechts oben part1
		tuereKabineRechtsPart2						= kabine.transform.Find("tuere_rechts_part1/tuere_rechts_part2").gameObject;// Tuer rechts oben part2

		// TopButton in Kabine getten
		positionTasteInnen							= kabine.transform.Find("positionTasteInnen");			// Kabinentaste holen
		// Only the visual Cube is removed. The positionTasteInnen transform itself stays, as the
		// inner button reference.
		Destroy(kabine.transform.Find("positionTasteInnen/Cube").gameObject);						

		// Tueren je nach Modus holen
		if (!gagAufzug)											// StandardMode ist Aktiv
		{
			// Gameobjekte für die Tueren links holen & deren position
			tuereUntenLinksPart1					= transform.Find("tuere_unten_links_part1").gameObject;// Tuer links oben part1
			tuereUntenLinksPart2					= transform.Find("tuere_unten_links_part1/tuere_unten_links_part2").gameObject;// Tuer links oben part2
			
			// Tueren rechts holen & deren position
			tuereUntenRechtsPart1					= transform.Find("tuere_unten_rechts_part1").gameObject;// Tuer rechts oben part1
			tuereUntenRechtsPart2					= transform.Find("tuere_unten_rechts_part1/tuere_unten_rechts_part2").gameObject;// Tuer rechts oben part2
			
			// Tueren Oben
			// Tueren links holen & deren position
			tuereObenLinksPart1						= transform.Find("tuere_oben_links_part1").gameObject;// Tuer links oben part1
			tuereObenLinksPart2						= transform.Find("tuere_oben_links_part1/tuere_oben_links_part2").gameObject;// Tuer links oben part2
			
			// Tueren rechts holen & deren position
			tuereObenRechtsPart1					= transform.Find("tuere_oben_rechts_part1").gameObject;// Tuer rechts oben part1
			tuereObenRechtsPart2					= transform.Find("tuere_oben_rechts_part1/tuere_oben_rechts_part2").gameObject;// Tuer rechts oben part2
			
			// Tasten in der Wand
			positionTasteUnten						= transform.Find("positionTasteAussenUnten").position;	// Taste Wand unten holen
			positionTasteOben						= transform.Find("positionTasteAussenOben").position;	// Taste Wand oben holen
			
			// Tuersensoren in der Wand
			positionSensorUnten						= transform.Find("sensorTuereUnten").position;			// Sensor Unten holen
			positionSensorOben						= transform.Find("sensorTuereOben").position;			// Sensor Oben holen

			// "Place Sensor Top Button" löschen 
			Destroy(transform.Find("positionTasteAussenUnten").gameObject);								// Cube löschen als Tastenmarkierung Design	
			Destroy(transform.Find("positionTasteAussenOben").gameObject);								// Cube löschen als Tastenmarkierung Design
			Destroy(transform.Find("sensorTuereUnten").gameObject);										// Cube löschen als Tastenmarkierung Design
			Destroy(transform.Find("sensorTuereOben").gameObject);										// Cube löschen als Tastenmarkierung Design
		}
		else
		{	

			// Tueren links holen & deren position
			tuereUntenLinksPart1					= transform.Find("tuere_links_links_part1").gameObject;// Tuer links oben part1
			tuereUntenLinksPart2					= transform.Find("tuere_links_links_part1/tuere_links_links_part2").gameObject;// Tuer links oben part2
			
			// Tueren rechts holen & deren position
			tuereUntenRechtsPart1					= transform.Find("tuere_links_rechts_part1").gameObject;// Tuer rechts oben part1
			tuereUntenRechtsPart2					= transform.Find("tuere_links_rechts_part1/tuere_links_rechts_part2").gameObject;// Tuer rechts oben part2
			
			// Tueren links holen & deren position
			tuereObenLinksPart1						= transform.Find("tuere_rechts_links_part1").gameObject;// Tuer links oben part1
			tuereObenLinksPart2						= transform.Find("tuere_rechts_links_part1/tuere_rechts_links_part2").gameObject;// Tuer links oben part2
			
			// Tueren rechts holen & deren position
			tuereObenRechtsPart1					= transform.Find("tuere_rechts_rechts_part1").gameObject;// Tuer rechts oben part1
			tuereObenRechtsPart2					= transform.Find("tuere_rechts_rechts_part1/tuere_rechts_rechts_part2").gameObject;// Tuer rechts oben part2
			
			// Tasten in der Wand
			positionTasteUnten						= transform.Find("positionTasteAussenLinks").position;	// Taste Wand links holen
			positionTasteOben						= transform.Find("positionTasteAussenRechts").position;	// Taste Wand rechts holen

			// Tuersensoren in der Wand
			positionSensorUnten						= transform.Find("sensorTuereLinks").position;			// Sensor Links holen
			positionSensorOben						= transform.Find("sensorTuereRechts").position;			// Sensor Rechts holen
			
			// "Place Sensor Top Button" löschen 
			Destroy(transform.Find("positionTasteAussenLinks").gameObject);								// Cube löschen als Tastenmarkierung Design	
			Destroy(transform.Find("positionTasteAussenRechts").gameObject);							// Cube löschen als Tastenmarkierung Design	
			Destroy(transform.Find("sensorTuereLinks").gameObject);										// Cube löschen als Tastenmarkierung Design
			Destroy(transform.Find("sensorTuereRechts").gameObject);									// Cube löschen als Tastenmarkierung Design
		}

		// Check wether the lift is enhanced
		if (gagAufzug) {
			// EasterEggs gets the cabin transform only in gag mode.
			easterEggs.fahrstuhlTransform = kabine.transform;
		}
	}
	
	
	// Use this for initialization
	void Start ()
	{
		// Setze Anfangswerte
		aufzugMode									= AufzugMode.BottomDoorOpen;							// Aufzug oeffnet unten
		doorPosLeft1								= 0f;													// Tür links part1 ist geschlossen
		doorPosLeft2								= 0f;													// Tür links part2 ist geschlossen
		doorPosRight1								= 0f;													// Tür rechts part1 ist geschlossen
		doorPosRight2								= 0f;													// Tür rechts part2 ist geschlossen

		gagCounter = 0;
	}

	
	//
	// Berechne die quadratische Distanz zwischen der Position des Spieler und einer Position in der Szene
	//
	private float Distance(Vector3 pos1, Vector3 pos2)
	{
		// Squared distance, with no square root, so every threshold it is compared to is squared
		// as well. For example, 0.8f * 0.8f = 0.64 is a 0.8 unit radius, and 50*50 = 2500 is 50
		// units.
		return (		(pos1.x - pos2.x) * (pos1.x - pos2.x) 
					+ 	(pos1.y - pos2.y) * (pos1.y - pos2.y)
					+ 	(pos1.z - pos2.z) * (pos1.z - pos2.z));
	}

	// Update is called once per frame
	void Update ()
	{
		// Distanzen zuruecksetzen
		distanceToButtonAussen					= 0.0f;													// Distanz des Spielers zu der Taste ausserhalb des Fahrstuhls
		// Clearing these every frame means the public fields only ever show what the current state
		// sampled.
		distanceToButtonInnen					= 0.0f;													// Distanz des Spielers zu der Taste innerhalb des Fahrstuhls
		distanceToSensor						= 0.0f;													// Distanz des Spielers zu der Lichtschranke in der Aufzugstuer
		// aufzug ist unten, tuere ist auf, warten auf Tastendruck, zur Kabine hoch fahren
		if (aufzugMode == AufzugMode.BottomWait)
		{
			// Abtasten der Position des Spielers zu allen Tasten
			distanceToButtonAussen				= Distance(player.transform.position, positionTasteOben);
			// Read through the Transform each frame, because the inner button moves with the
			// cabin.
			distanceToButtonInnen				= Distance(player.transform.position, positionTasteInnen.position);
			// Sampled here, but in this state only the two button distances decide anything.
			distanceToSensor					= Distance(player.transform.position, positionSensorUnten);

			// ist der Spieler in der Reichweite zur TasteAussen der Aufzugstuer anwendbar?
			if(distanceToButtonInnen < 0.8f * 0.8f | distanceToButtonAussen < 0.7f * 0.7f)
			{

				// ist F gedrueckt?
				if(Input.GetKeyDown(KeyCode.F))
				{	
					// ist der Gag-Aufzug eingestellt?
					if(gagAufzug && distanceToButtonAussen < distanceToButtonInnen) {// twist Buttonlogic
						// In gag mode, a press nearer the outer button than the inner one does one
						// of two things. It stops a running easter-egg ride, or else it counts
						// toward the 3 presses. The door below closes in either case.
						if(easterEggs.gagFahrstuhlRunning) {			// falls der Aufzug gerade faehrt, stoppen
							easterEggs.gagFahrstuhlStop = true;			// Aufzug stoppen
						} else {
							gagCounter++;								// ansonsten zaehlen
						}
					}
					// Plasiere SFX-Aufzug-Tuer an der Tuer
					if (Distance(player.transform.position, gameObject.transform.position) < 50*50)
					{
						// The sound is played only if the player is within 50 units. The copy is
						// parented to the left door part1, 2 units above it, so it moves with that
						// door.
						GameObject newFX 		= (GameObject) Instantiate(sfxAufzugTuere); // Erzeuge das Sounproject Aufzugtuer
						newFX.transform.parent 	= tuereUntenLinksPart1.transform;						// Position wird uebernommen
						newFX.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
						newFX.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
					}
					// GetKeyDown is true only in the frame the key goes down, so one press makes
					// exactly one transition.
					aufzugMode				= AufzugMode.BottomDoorClose;
						
				}
				else	// Im HUD Hand mit msg ausgeben, falls der Spieler im TuerBereich aber Taste "F" nicht gedrueckt wurde
				{
					// Set on every frame the player is in range but has not pressed F.
					hudDisplay.interactionHand 		= true;
				}
			}
		}
		else
		{
			// Closing at the bottom. A sensor distance below 1.0 squared (1 unit) sends the lift
			// back to opening.
			if (aufzugMode == AufzugMode.BottomDoorClose)	// tuere wird geschlossen, Tuer zu sensor
			{
				// Abtasten der Position des Spielers zu allen Tasten
				distanceToSensor					= Distance(player.transform.position, positionSensorUnten);
				// ist die Lichtschranke in der Tuer unterbrochen? Sensorabstand
				if(distanceToSensor < 1.0f)
				{
					// The door offsets are kept when the state switches back. The door therefore
					// reopens from where it stands instead of jumping.
					aufzugMode				= AufzugMode.BottomDoorOpen;	// Ueberfahre den nachsservierenden Schritt
					// Plasiere SFX-Aufzug-Tuer an der Tuer
					if (Distance(player.transform.position, gameObject.transform.position) < 50*50)
					{
						GameObject newFX 		= (GameObject) Instantiate(sfxAufzugTuere); // Erzeuge das Sounproject Aufzugtuer
						newFX.transform.parent 	= tuereUntenLinksPart1.transform;						// Position wird uebernommen
						newFX.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
						newFX.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
					}
				}
				// tuere schliesst
				doorPosLeft1				-= Time.deltaTime * 0.25f;
				doorPosLeft2				-= Time.deltaTime * 0.25f;
				// The right parts move opposite to the left ones and at the slower rate of 0.225
				// per second.
				doorPosRight1				+= Time.deltaTime * 0.225f;
				doorPosRight2				+= Time.deltaTime * 0.225f;
				// tuere ist zu, sensor einfuegen
				if (doorPosLeft1 <= 0.0f)
				{
					// Only left part1 is checked for "closed". All four offsets are then snapped
					// to exactly 0, so the next opening starts from a common zero.
					doorPosLeft1				= 0.0f;
					doorPosLeft2				= 0.0f;
					doorPosRight1				= 0.0f;
					doorPosRight2				= 0.0f;
					// Plasiere SFX-START an der Tuer
					if (Distance(player.transform.position, gameObject.transform.position) < 50*50)
					{
						GameObject newFX 		= (GameObject) Instantiate(sfxAufzugStart); // Erzeuge das Sounproject Aufzugtuer
						newFX.transform.parent 	= tuereUntenLinksPart1.transform;						// Position wird uebernommen
						newFX.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
						newFX.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
					}
					aufzugMode				= AufzugMode.MoveUp;		// Wechsle in den naechsten Status
					// The counter is checked only at a full close, so the ride starts when the
					// lift departs after the third press.
					if (gagCounter >= 3) {	// Wenn nun der Zaehler hoch genug, dann automatisch losstarten
						gagCounter = 0;		// Zurueck setzen
						easterEggs.gagFahrstuhlStart = true;	// Starten
					}	
				}
				// The shaft door part1 is kept at local Y 0. The current Z is read back so that
				// only X is animated.
				tuereUntenLinksPart1.transform.localPosition 		
					= new Vector3(doorPosLeft1,0.0f, 			tuereUntenLinksPart1.transform.localPosition.z);// assign Position
				tuereUntenLinksPart2.transform.localPosition 		
					= new Vector3(doorPosLeft2,0.0f, 			tuereUntenLinksPart2.transform.localPosition.z);// assign Position
				tuereUntenRechtsPart1.transform.localPosition 		
					= new Vector3(doorPosRight1, 0.0f, 			tuereUntenRechtsPart1.transform.localPosition.z);// assign Position
				tuereUntenRechtsPart2.transform.localPosition 		
					= new Vector3(doorPosRight2, 0.0f,			tuereUntenRechtsPart2.transform.localPosition.z);// assign Position

				// Ok, same and for the Kabinentueren
				tuereKabineLinksPart1.transform.localPosition 		
					= new Vector3(doorPosLeft1,0.0f, 			tuereKabineLinksPart1.transform.localPosition.z);// assign Position
				// The cabin doors are children of the cabin. Local Y 0 therefore keeps them
				// aligned at either stop while they share the shaft doors' offsets.
				tuereKabineLinksPart2.transform.localPosition 		
					= new Vector3(doorPosLeft2,0.0f, 			tuereKabineLinksPart2.transform.localPosition.z);// assign Position
				tuereKabineRechtsPart1.transform.localPosition 		
					= new Vector3(doorPosRight1, 0.0f, 			tuereKabineRechtsPart1.transform.localPosition.z);// assign Position
				tuereKabineRechtsPart2.transform.localPosition 		
					= new Vector3(doorPosRight2, 0.0f,			tuereKabineRechtsPart2.transform.localPosition.z);// assign Position

			}
			else
			{
				if (aufzugMode == AufzugMode.MoveUp)	// hochfahren
				{
					// Wenn Standardmodus
					if(!gagAufzug)
					{
						// hoch fahren
						kabinePos		+= Time.deltaTime * 0.8f;
						// The cabin rises at 0.8 per second to 4.0, which takes 5 s. The last
						// frame clamps it so it stops exactly at 4.0.
						if (kabinePos >= 4.0f)	// fertig?
						{
							kabinePos		= 4.0f;
							// Plasiere SFX-Stop an der Tuer
							if (Distance(player.transform.position, gameObject.transform.position) < 50*50)
							{
								GameObject newFX 		= (GameObject) Instantiate(sfxAufzugStop); // Erzeuge das Sounproject Aufzugtuer
								newFX.transform.parent 	= tuereUntenLinksPart1.transform;						// Position wird uebernommen
								newFX.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
								newFX.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
								// zusätzlich Türöffung
								GameObject newFX2 		= (GameObject) Instantiate(sfxAufzugTuere); // Erzeuge das Sounproject Aufzugtuer
								newFX2.transform.parent 	= tuereUntenLinksPart1.transform;						// Position wird uebernommen
								newFX2.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
								newFX2.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
							}
							aufzugMode		= AufzugMode.TopDoorOpen;	// Wechsle in nachsten Schritt
						}
						// The transform is written after the clamp, so the arrival frame already
						// shows the final position.
						kabine.transform.localPosition
							= new Vector3(0.0f, kabinePos, 0.0f);
					}
					else
					{
						kabinePos		-= Time.deltaTime * 1.0f;
						// In gag mode the cabin moves along -X at 1.0 per second. It covers 4.939
						// units in about 4.94 s.
						if (kabinePos <= -4.939f)	// fertig?
						{
							kabinePos		= -4.939f;
							// Plasiere SFX-Stop an der Tuer
							if (Distance(player.transform.position, gameObject.transform.position) < 50*50)
							{
								GameObject newFX 		= (GameObject) Instantiate(sfxAufzugStop); // Erzeuge das Sounproject Aufzugtuer
								newFX.transform.parent 	= tuereUntenLinksPart1.transform;						// Position wird uebernommen
								newFX.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
								newFX.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
								// zusätzlich Türöffung
								GameObject newFX2 		= (GameObject) Instantiate(sfxAufzugTuere); // Erzeuge das Sounproject Aufzugtuer
								newFX2.transform.parent 	= tuereUntenLinksPart1.transform;						// Position wird uebernommen
								newFX2.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
								newFX2.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
							}
							aufzugMode		= AufzugMode.TopDoorOpen;	// Wechsle in nachsten Schritt
						}
						kabine.transform.localPosition
							= new Vector3(kabinePos, 0.0f, 0.0f);
					}
				}
				else
				{
					// Opening ends once left part1 reaches 0.42, which takes 0.42 / 0.25 = 1.68 s;
					// the right parts are then near -0.378. There is no clamp, so the last frame
					// can pass 0.42 by up to one step of 0.25 × deltaTime.
					if (aufzugMode == AufzugMode.TopDoorOpen)	// oben die Tuer oeffnen 0- 0.435
					{

						// tuere oeffnet sich oben
						doorPosLeft1				+= Time.deltaTime * 0.25f;
						doorPosLeft2				+= Time.deltaTime * 0.25f;
						doorPosRight1				-= Time.deltaTime * 0.225f;
						doorPosRight2				-= Time.deltaTime * 0.225f;
						// tuere ist auf, sensor einfuegen und hud oeffnen, dann Task restarten
						if (doorPosLeft1 >= 0.42f)
						{
							// Plasiere SFX-Ding an der Tuer
							if (Distance(player.transform.position, gameObject.transform.position) < 50*50)
							{
								GameObject newFX 		= (GameObject) Instantiate(sfxAufzugDing); // Erzeuge das Soundbsfx Aufzug-Ping
								newFX.transform.parent 	= tuereObenLinksPart1.transform;						// Position wird uebernommen
								newFX.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
								newFX.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
							}
							// The state changes here, but the door transforms below are still
							// written in this frame.
							aufzugMode				= AufzugMode.TopWait;	// Aufzug wartet nun oben
						}
						// Wenn Standardmodus
						if(!gagAufzug)
						{
							// Standard mode: top door part1 sits at local Y 4.0, the same height
							// as the cabin's top stop. Part2 keeps Y 0 because it is a child of
							// part1.
							tuereObenLinksPart1.transform.localPosition 		
								= new Vector3(doorPosLeft1, 	4.0f,		tuereObenLinksPart1.transform.localPosition.z);// assign Position
							tuereObenLinksPart2.transform.localPosition 		
								= new Vector3(doorPosLeft2,		0.0f, 		tuereObenLinksPart2.transform.localPosition.z);// assign Position
							tuereObenRechtsPart1.transform.localPosition 		
								= new Vector3(doorPosRight1, 	4.0f, 		tuereObenRechtsPart1.transform.localPosition.z);// assign Position
							tuereObenRechtsPart2.transform.localPosition 		
								= new Vector3(doorPosRight2, 	0.0f,		tuereObenRechtsPart2.transform.localPosition.z);// assign Position
						}
						else
						{
							// Gag mode: part1 of these doors is placed at X -4.966599 plus the
							// offset, so it opens and closes along X from that point. Part2 is
							// relative to part1 and needs no shift.
							tuereObenLinksPart1.transform.localPosition 		
								= new Vector3(-4.966599f + doorPosLeft1,0.0f, 	tuereObenLinksPart1.transform.localPosition.z);// assign Position
							tuereObenLinksPart2.transform.localPosition 		
								= new Vector3(doorPosLeft2, 0.0f, 				tuereObenLinksPart2.transform.localPosition.z);// assign Position
							tuereObenRechtsPart1.transform.localPosition 		
								= new Vector3(-4.966599f + doorPosRight1, 0.0f,tuereObenRechtsPart1.transform.localPosition.z);// assign Position
							tuereObenRechtsPart2.transform.localPosition 		
								= new Vector3(doorPosRight2, 0.0f,				tuereObenRechtsPart2.transform.localPosition.z);// assign Position
						}

						// Ok, same and for the Kabinentueren
						tuereKabineLinksPart1.transform.localPosition 		
							= new Vector3(doorPosLeft1,		0.0f, tuereKabineLinksPart1.transform.localPosition.z);// assign Position
						// Same offsets as the shaft doors, so the cabin doors and shaft doors
						// always move together.
						tuereKabineLinksPart2.transform.localPosition 		
							= new Vector3(doorPosLeft2,		0.0f, tuereKabineLinksPart2.transform.localPosition.z);// assign Position
						tuereKabineRechtsPart1.transform.localPosition 		
							= new Vector3(doorPosRight1, 	0.0f, tuereKabineRechtsPart1.transform.localPosition.z);// assign Position
						tuereKabineRechtsPart2.transform.localPosition 		
							= new Vector3(doorPosRight2, 	0.0f, tuereKabineRechtsPart2.transform.localPosition.z);// assign Position

					}
					else
					{
						if (aufzugMode == AufzugMode.TopWait)	// oben die Tuer offen, Aufzug wartet, TasteOben wartet auf Taste "F" , EntfernungTasteAussen
						{
							// Abtasten der Position des Spielers zu allen Tasten
							distanceToButtonAussen					= Distance(player.transform.position, positionTasteUnten);
							distanceToButtonInnen					= Distance(player.transform.position, positionTasteInnen.position);
							distanceToSensor						= Distance(player.transform.position, positionSensorOben);
							
							// ist der Spieler in der Reichweite zur TasteAussen der Aufzugstuer anwendbar?
							if(distanceToButtonInnen < 0.8f * 0.8f | distanceToButtonAussen < 0.7f * 0.7f)
							{
								
								// ist F gedrueckt?
								if(Input.GetKeyDown(KeyCode.F))
								{
									// ist der Gag-Aufzug eingestellt?
									if(gagAufzug && distanceToButtonAussen < distanceToButtonInnen) {// twist Buttonlogic
										if(easterEggs.gagFahrstuhlRunning) {			// falls der Aufzug gerade faehrt, stoppen
											easterEggs.gagFahrstuhlStop = true;			// Aufzug stoppen
										} else {
											gagCounter++;								// ansonsten zaehlen
										}
									}
									// Plasiere SFX-Aufzug-Tuer an der Tuer
									if (Distance(player.transform.position, gameObject.transform.position) < 50*50)
									{
										GameObject newFX 		= (GameObject) Instantiate(sfxAufzugTuere); // Erzeuge das Sounproject Aufzugtuer
										newFX.transform.parent 	= tuereObenLinksPart1.transform;						// Position wird uebernommen
										newFX.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
										newFX.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
									}
									aufzugMode				= AufzugMode.TopCloseDoor;
									
								}
								else	// Im HUD Hand mit msg ausgeben, falls der Spieler im TuerBereich aber Taste "F" nicht gedrueckt wurde
								{
									hudDisplay.interactionHand 		= true;
								}
							}
						}
						else
						{
							
							if (aufzugMode == AufzugMode.TopCloseDoor)	// tuere wird geschlossen, Tuer zu sensor
							{
								// Abtasten der Position des Spielers zu allen Tasten
								distanceToSensor					= Distance(player.transform.position, positionSensorOben);
								// ist die Lichtschranke in der Tuer unterbrochen? Sensorabstand
								if(distanceToSensor < 0.25f)
								{
									// At the top, the sensor trips below 0.25 squared, which is
									// 0.5 units. At the bottom it is 1 unit.
									aufzugMode				= AufzugMode.TopDoorOpen;	// Ueberfahre den nachsservierenden Schritt
									// Plasiere SFX-Aufzug-Tuer an der Tuer
									if (Distance(player.transform.position, gameObject.transform.position) < 50*50)
									{
										GameObject newFX 		= (GameObject) Instantiate(sfxAufzugTuere); // Erzeuge das Sounproject Aufzugtuer
										newFX.transform.parent 	= tuereObenLinksPart1.transform;						// Position wird uebernommen
										newFX.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
										newFX.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
									}
								}
								// tuere schliesst
								doorPosLeft1				-= Time.deltaTime * 0.25f;
								doorPosLeft2				-= Time.deltaTime * 0.25f;
								doorPosRight1				+= Time.deltaTime * 0.225f;
								doorPosRight2				+= Time.deltaTime * 0.225f;
								// tuere ist zu, sensor einfuegen
								if (doorPosLeft1 <= 0.0f)
								{
									doorPosLeft1				= 0.0f;
									doorPosLeft2				= 0.0f;
									doorPosRight1				= 0.0f;
									doorPosRight2				= 0.0f;
									// Plasiere SFX-START an der Tuer
									if (Distance(player.transform.position, gameObject.transform.position) < 50*50)
									{
										GameObject newFX 		= (GameObject) Instantiate(sfxAufzugStart); // Erzeuge das Sounproject Aufzugtuer
										newFX.transform.parent 	= tuereUntenLinksPart1.transform;						// Position wird uebernommen
										newFX.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
										newFX.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
									}
									aufzugMode				= AufzugMode.MoveDown;		// Wechsle in den naechsten Status

									// This is the same check as on the bottom close, so presses
									// made at either end add up to one count.
									if (gagCounter >= 3) {	// Wenn nun der Zaehler hoch genug, dann automatisch losstarten
										gagCounter = 0;		// Zurueck setzen
										easterEggs.gagFahrstuhlStart = true;	// Starten
									}
								}
								// Wenn Standardmodus
								if(!gagAufzug)
								{
									tuereObenLinksPart1.transform.localPosition 
										= new Vector3(doorPosLeft1, 	4.0f,		tuereObenLinksPart1.transform.localPosition.z);// assign Position
									tuereObenLinksPart2.transform.localPosition 
										= new Vector3(doorPosLeft2,		0.0f, 		tuereObenLinksPart2.transform.localPosition.z);// assign Position
									tuereObenRechtsPart1.transform.localPosition 
										= new Vector3(doorPosRight1, 	4.0f, 		tuereObenRechtsPart1.transform.localPosition.z);// assign Position
									tuereObenRechtsPart2.transform.localPosition 
										= new Vector3(doorPosRight2, 	0.0f,		tuereObenRechtsPart2.transform.localPosition.z);// assign Position
								}
								else
								{
									tuereObenLinksPart1.transform.localPosition 		
										= new Vector3(-4.966599f + doorPosLeft1,0.0f, 	tuereObenLinksPart1.transform.localPosition.z);// assign Position
									tuereObenLinksPart2.transform.localPosition 		
										= new Vector3(doorPosLeft2, 0.0f, 				tuereObenLinksPart2.transform.localPosition.z);// assign Position
									tuereObenRechtsPart1.transform.localPosition 		
										= new Vector3(-4.966599f + doorPosRight1, 0.0f,tuereObenRechtsPart1.transform.localPosition.z);// assign Position
									tuereObenRechtsPart2.transform.localPosition 		
										= new Vector3(doorPosRight2, 0.0f,				tuereObenRechtsPart2.transform.localPosition.z);// assign Position
								}
								
								// Ok, same and for the Kabinentueren
								tuereKabineLinksPart1.transform.localPosition 		
									= new Vector3(doorPosLeft1,		0.0f, tuereKabineLinksPart1.transform.localPosition.z);// assign Position
								tuereKabineLinksPart2.transform.localPosition 		
									= new Vector3(doorPosLeft2,		0.0f, tuereKabineLinksPart2.transform.localPosition.z);// assign Position
								tuereKabineRechtsPart1.transform.localPosition 		
									= new Vector3(doorPosRight1, 	0.0f, tuereKabineRechtsPart1.transform.localPosition.z);// assign Position
								tuereKabineRechtsPart2.transform.localPosition 		
									= new Vector3(doorPosRight2, 	0.0f, tuereKabineRechtsPart2.transform.localPosition.z);// assign Position
								
							}
							else
							{
								if (aufzugMode == AufzugMode.MoveDown)	// runterfahrenZeit
								{
									// Wenn Standardmodus
									if(!gagAufzug)
									{
										// runter fahren
										kabinePos		-= Time.deltaTime * 0.8f;
										// The cabin goes down at 0.8 per second from 4.0 to 0,
										// which takes 5 s, and is clamped at 0.
										if (kabinePos <= 0.0f)	// fertig?
										{
											kabinePos		= 0.0f;
											// Plasiere SFX-Stop an der Tuer
											if (Distance(player.transform.position, gameObject.transform.position) < 50*50)
											{
												GameObject newFX 		= (GameObject) Instantiate(sfxAufzugStop); // Erzeuge das Sounproject Aufzugtuer
												newFX.transform.parent 	= tuereUntenLinksPart1.transform;						// Position wird uebernommen
												newFX.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
												newFX.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
												// zusätzlich Türöffung
												GameObject newFX2 		= (GameObject) Instantiate(sfxAufzugTuere); // Erzeuge das Sounproject Aufzugtuer
												newFX2.transform.parent 	= tuereUntenLinksPart1.transform;						// Position wird uebernommen
												newFX2.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
												newFX2.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
											}
											aufzugMode		= AufzugMode.BottomDoorOpen;	// Wechsle in nachsten Schritt	
										}
										kabine.transform.localPosition
											= new Vector3(0.0f, kabinePos, 0.0f);
									}
									else
									{
										kabinePos		+= Time.deltaTime * 1.0f;
										// In gag mode the cabin returns along +X at 1.0 per second
										// and is clamped at 0.
										if (kabinePos >= 0.0f)	// fertig?
										{
											kabinePos		= 0.0f;
											// Plasiere SFX-Stop an der Tuer
											if (Distance(player.transform.position, gameObject.transform.position) < 50*50)
											{
												GameObject newFX 		= (GameObject) Instantiate(sfxAufzugStop); // Erzeuge das Sounproject Aufzugtuer
												newFX.transform.parent 	= tuereUntenLinksPart1.transform;						// Position wird uebernommen
												newFX.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
												newFX.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
												// zusätzlich Türöffung
												GameObject newFX2 		= (GameObject) Instantiate(sfxAufzugTuere); // Erzeuge das Sounproject Aufzugtuer
												newFX2.transform.parent 	= tuereUntenLinksPart1.transform;						// Position wird uebernommen
												newFX2.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
												newFX2.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
											}
											aufzugMode		= AufzugMode.BottomDoorOpen;	// Wechsle in nachsten Schritt
										}
										kabine.transform.localPosition
											= new Vector3(kabinePos, 0.0f, 0.0f);
									}	
								}
								else
								{
									// jetzt werden die Aufzugturen unten geoeffnet
									if (aufzugMode == AufzugMode.BottomDoorOpen)	// unten die Tuer oeffnen 0- 0.435
									{
										
										// tuere oeffnet sich unten
										doorPosLeft1				+= Time.deltaTime * 0.25f;
										doorPosLeft2				+= Time.deltaTime * 0.25f;
										doorPosRight1				-= Time.deltaTime * 0.225f;
										doorPosRight2				-= Time.deltaTime * 0.225f;
										// tuere ist auf, sensor einfuegen und hud oeffnen, dann Task restarten
										if (doorPosLeft1 >= 0.42f)
										{
											// Plasiere SFX-Ding an der Tuer
											if (Distance(player.transform.position, gameObject.transform.position) < 50*50)
											{
												GameObject newFX 		= (GameObject) Instantiate(sfxAufzugDing); // Erzeuge das Soundbsfx Aufzug-Ping
												newFX.transform.parent 	= tuereUntenLinksPart1.transform;						// Position wird uebernommen
												newFX.transform.localPosition = new Vector3(0f, 2f, 0f);						// relative Position wird aufzugetan 2 nach oben
												newFX.GetComponent<AudioSource>().Play();											// Spiele den Sound ab
											}
											// BottomWait is reached about 1.68 s after the bottom
											// doors start opening. This also happens once right
											// after Start.
											aufzugMode				= AufzugMode.BottomWait;	// Aufzug wartet nun unten
										}
										tuereUntenLinksPart1.transform.localPosition 		
											= new Vector3(doorPosLeft1, 	0.0f,		tuereUntenLinksPart1.transform.localPosition.z);// assign Position
										tuereUntenLinksPart2.transform.localPosition 		
											= new Vector3(doorPosLeft2,		0.0f, 		tuereUntenLinksPart2.transform.localPosition.z);// assign Position
										tuereUntenRechtsPart1.transform.localPosition 		
											= new Vector3(doorPosRight1, 	0.0f, 		tuereUntenRechtsPart1.transform.localPosition.z);// assign Position
										tuereUntenRechtsPart2.transform.localPosition 		
											= new Vector3(doorPosRight2, 	0.0f,		tuereUntenRechtsPart2.transform.localPosition.z);// assign Position
										
										// Ok, same and for the Kabinentueren
										tuereKabineLinksPart1.transform.localPosition 		
											= new Vector3(doorPosLeft1,		0.0f, tuereKabineLinksPart1.transform.localPosition.z);// assign Position
										tuereKabineLinksPart2.transform.localPosition 		
											= new Vector3(doorPosLeft2,		0.0f, tuereKabineLinksPart2.transform.localPosition.z);// assign Position
										tuereKabineRechtsPart1.transform.localPosition 		
											= new Vector3(doorPosRight1, 	0.0f, tuereKabineRechtsPart1.transform.localPosition.z);// assign Position
										tuereKabineRechtsPart2.transform.localPosition 		
											= new Vector3(doorPosRight2, 	0.0f, tuereKabineRechtsPart2.transform.localPosition.z);// assign Position
										
									}
								}
							}
						}
					}
				}
			}
		}
	}	
}
