/*
 * Runs a rescue mission in which the player finds a victim at a hangar fire, hands it to a
 * paramedic and then waits for the fire to be put out. Awake caches the victim, paramedic, sound
 * and ambulance objects, copies the pose of every marker object into arrays and destroys the
 * markers. initMission must be called after Awake: it picks one stored pose, starts a fire through
 * FireWaterSystem, places the victim and moves to Suchen. Update then steps through Suchen,
 * Bergen, Loeschen and Abfahrt back to Inactive. Each step is driven by the F key, the player's
 * distance to the victim or paramedic, and GameGlobals flags shared with other scripts.
 */
using UnityEngine;

public class MissionBergung : MonoBehaviour
{
    #region public variable
    /// <summary>
    /// Steps of the mission in the order Update moves through them; Inactive has no case in Update,
    /// so nothing runs until initMission sets Suchen.
    /// </summary>
    public enum State
    {
        Inactive,
        Suchen,
        Bergen,
        Loeschen,
        Abfahrt
    }

    /// <summary>
    /// Public and written by both initMission and Update, so other code can read or set the current
    /// step.
    /// </summary>
    public State state;
    #endregion

    #region private variable

        private GameObject m_player;
        /// <summary>
        /// Set by initMission to either opfer (standing, roof poses) or opferLiegend (lying, inside
        /// poses), depending on the player's vehicle; Update tests distance against whichever one
        /// was chosen.
        /// </summary>
        private GameObject m_opfer;
        private GameObject m_sanitaeter;

    /// <summary>
    /// Ambulance driver whose TargetReached result decides when the paramedic appears.
    /// </summary>
    private AIDriverFeuerwehr m_aiDriverRTW;

    private GameObject m_dynamicSoundEffects;
    /// <summary>
    /// Inactive template; each pickup or handover activates a fresh Instantiate copy of it.
    /// </summary>
    private GameObject m_takeObjectSound;

    /// <summary>
    /// Reset by initMission and set after the first SpawnSanitaeter call, so the paramedic is
    /// placed at most once per mission even though both Suchen and Bergen poll for it.
    /// </summary>
    private bool m_sanitaeterSpawned;

    private HUDDisplay m_hudDisplay;

        //FireSystem
        private FireWaterSystem m_fireSystem;

        /// <summary>
        /// Poses copied from marker objects in Awake; the index drawn in initMission picks position
        /// and rotation from the same slot of the paired arrays.
        /// </summary>
        private Vector3[] dachOpferPos;
        private Vector3[] dachOpferRot;
        private Vector3[] insideOpferPos;
        private Vector3[] insideOpferRot;

        private GameObject opfer;
        private GameObject opferLiegend;
    #endregion

    /// <summary>
    /// All lookups by name and path run here, so each named object and every marker child under
    /// MissionenBergung must exist when the scene loads, or Find returns null and the chained call
    /// throws.
    /// </summary>
    void Awake()
    {
        state = State.Inactive;

        m_player = GameObject.Find("Player");

        // Sizes match the markers read below: roof slots 0–7 are the large hangar (gross_01–08)
        // and 8–15 the small one (klein_01–08); inside slots 0–4 are gross_01–05 and 5–9
        // klein_01–05.
        dachOpferPos = new Vector3[16];
        dachOpferRot = new Vector3[16];
        insideOpferPos = new Vector3[10];
        insideOpferRot = new Vector3[10];

        m_dynamicSoundEffects = GameObject.Find("DynamicSoundEffects");
        // Looked up as a child of DynamicSoundEffects and only cloned later, never played
        // directly.
        m_takeObjectSound = m_dynamicSoundEffects.transform.Find("sfx_take_object").gameObject;

        m_fireSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();

        opfer = transform.Find("MissionenBergung/opfer").gameObject;
        // Victims and paramedic stay hidden until initMission or SpawnSanitaeter activates them.
        opfer.SetActiveRecursively(false); // disable at start
        opferLiegend = transform.Find("MissionenBergung/opfer_liegend").gameObject;
        opferLiegend.SetActiveRecursively(false); // disable at start

        m_sanitaeter = transform.Find("MissionenBergung/sanitaeter").gameObject;
        m_sanitaeter.SetActiveRecursively(false); // disable at start

        // The ambulance is found under the player's vehicle group by its object name.
        m_aiDriverRTW = GameObject.Find("Fahrzeuge_Spieler").transform.Find("Florian3_Rettungswagen").GetComponent<AIDriverFeuerwehr>();

        m_hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();


        //Opferpositionen aufm Dach
        dachOpferPos[0] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_01").gameObject.transform.position;
        dachOpferPos[1] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_02").gameObject.transform.position;
        dachOpferPos[2] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_03").gameObject.transform.position;
        dachOpferPos[3] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_04").gameObject.transform.position;
        dachOpferPos[4] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_05").gameObject.transform.position;
        dachOpferPos[5] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_06").gameObject.transform.position;
        dachOpferPos[6] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_07").gameObject.transform.position;
        dachOpferPos[7] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_08").gameObject.transform.position;
        dachOpferPos[8] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_01").gameObject.transform.position;
        dachOpferPos[9] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_02").gameObject.transform.position;
        dachOpferPos[10] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_03").gameObject.transform.position;
        dachOpferPos[11] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_04").gameObject.transform.position;
        dachOpferPos[12] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_05").gameObject.transform.position;
        dachOpferPos[13] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_06").gameObject.transform.position;
        dachOpferPos[14] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_07").gameObject.transform.position;
        dachOpferPos[15] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_08").gameObject.transform.position;
        //Rotation in Euler-Winkeln (bin doch kein Mathegenie *g*)
        dachOpferRot[0] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_01").gameObject.transform.eulerAngles;
        dachOpferRot[1] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_02").gameObject.transform.eulerAngles;
        dachOpferRot[2] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_03").gameObject.transform.eulerAngles;
        dachOpferRot[3] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_04").gameObject.transform.eulerAngles;
        dachOpferRot[4] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_05").gameObject.transform.eulerAngles;
        dachOpferRot[5] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_06").gameObject.transform.eulerAngles;
        dachOpferRot[6] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_07").gameObject.transform.eulerAngles;
        dachOpferRot[7] = transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_08").gameObject.transform.eulerAngles;
        dachOpferRot[8] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_01").gameObject.transform.eulerAngles;
        dachOpferRot[9] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_02").gameObject.transform.eulerAngles;
        dachOpferRot[10] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_03").gameObject.transform.eulerAngles;
        dachOpferRot[11] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_04").gameObject.transform.eulerAngles;
        dachOpferRot[12] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_05").gameObject.transform.eulerAngles;
        dachOpferRot[13] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_06").gameObject.transform.eulerAngles;
        dachOpferRot[14] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_07").gameObject.transform.eulerAngles;
        dachOpferRot[15] = transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_08").gameObject.transform.eulerAngles;
        //Gameobjects die nicht mehr benötigt werden zerstören
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_01").gameObject);
        // Destroy takes effect at the end of the frame; Vector3 is a value type, so the poses
        // already copied into the arrays stay valid after the markers are gone.
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_02").gameObject);
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_03").gameObject);
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_04").gameObject);
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_05").gameObject);
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_06").gameObject);
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_07").gameObject);
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_gross_08").gameObject);
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_01").gameObject);
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_02").gameObject);
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_03").gameObject);
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_04").gameObject);
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_05").gameObject);
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_06").gameObject);
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_07").gameObject);
        Destroy(transform.Find("MissionenBergung/dlk_opferpos_hangar_klein_08").gameObject);

        //Opferpositionen im Löschhaus
        insideOpferPos[0] = transform.Find("MissionenBergung/opfer_tlf_hangar_gross_01").gameObject.transform.position;
        // Same layout as the roof arrays, but for the lying victim inside the hangars.
        insideOpferPos[1] = transform.Find("MissionenBergung/opfer_tlf_hangar_gross_02").gameObject.transform.position;
        insideOpferPos[2] = transform.Find("MissionenBergung/opfer_tlf_hangar_gross_03").gameObject.transform.position;
        insideOpferPos[3] = transform.Find("MissionenBergung/opfer_tlf_hangar_gross_04").gameObject.transform.position;
        insideOpferPos[4] = transform.Find("MissionenBergung/opfer_tlf_hangar_gross_05").gameObject.transform.position;
        insideOpferPos[5] = transform.Find("MissionenBergung/opfer_tlf_hangar_klein_01").gameObject.transform.position;
        insideOpferPos[6] = transform.Find("MissionenBergung/opfer_tlf_hangar_klein_02").gameObject.transform.position;
        insideOpferPos[7] = transform.Find("MissionenBergung/opfer_tlf_hangar_klein_03").gameObject.transform.position;
        insideOpferPos[8] = transform.Find("MissionenBergung/opfer_tlf_hangar_klein_04").gameObject.transform.position;
        insideOpferPos[9] = transform.Find("MissionenBergung/opfer_tlf_hangar_klein_05").gameObject.transform.position;
        //Rotation in Euler-Winkeln (bin doch kein Mathegenie *g*)
        insideOpferRot[0] = transform.Find("MissionenBergung/opfer_tlf_hangar_gross_01").gameObject.transform.eulerAngles;
        insideOpferRot[1] = transform.Find("MissionenBergung/opfer_tlf_hangar_gross_02").gameObject.transform.eulerAngles;
        insideOpferRot[2] = transform.Find("MissionenBergung/opfer_tlf_hangar_gross_03").gameObject.transform.eulerAngles;
        insideOpferRot[3] = transform.Find("MissionenBergung/opfer_tlf_hangar_gross_04").gameObject.transform.eulerAngles;
        insideOpferRot[4] = transform.Find("MissionenBergung/opfer_tlf_hangar_gross_05").gameObject.transform.eulerAngles;
        insideOpferRot[5] = transform.Find("MissionenBergung/opfer_tlf_hangar_klein_01").gameObject.transform.eulerAngles;
        insideOpferRot[6] = transform.Find("MissionenBergung/opfer_tlf_hangar_klein_02").gameObject.transform.eulerAngles;
        insideOpferRot[7] = transform.Find("MissionenBergung/opfer_tlf_hangar_klein_03").gameObject.transform.eulerAngles;
        insideOpferRot[8] = transform.Find("MissionenBergung/opfer_tlf_hangar_klein_04").gameObject.transform.eulerAngles;
        insideOpferRot[9] = transform.Find("MissionenBergung/opfer_tlf_hangar_klein_05").gameObject.transform.eulerAngles;
        //Gameobjects die nicht mehr benötigt werden zerstören
        Destroy(transform.Find("MissionenBergung/opfer_tlf_hangar_gross_01").gameObject);
        // Each marker is destroyed only after both its position and its rotation have been read
        // above.
        Destroy(transform.Find("MissionenBergung/opfer_tlf_hangar_gross_02").gameObject);
        Destroy(transform.Find("MissionenBergung/opfer_tlf_hangar_gross_03").gameObject);
        Destroy(transform.Find("MissionenBergung/opfer_tlf_hangar_gross_04").gameObject);
        Destroy(transform.Find("MissionenBergung/opfer_tlf_hangar_gross_05").gameObject);
        Destroy(transform.Find("MissionenBergung/opfer_tlf_hangar_klein_01").gameObject);
        Destroy(transform.Find("MissionenBergung/opfer_tlf_hangar_klein_02").gameObject);
        Destroy(transform.Find("MissionenBergung/opfer_tlf_hangar_klein_03").gameObject);
        Destroy(transform.Find("MissionenBergung/opfer_tlf_hangar_klein_04").gameObject);
        Destroy(transform.Find("MissionenBergung/opfer_tlf_hangar_klein_05").gameObject);
    }

    #region public methods
    
    /// <summary>
    /// Prepares one mission run: chooses victim object and pose by vehicle type, starts the
    /// matching fire and sets GameGlobals.bergungActive before entering Suchen. Expects Awake to
    /// have filled the pose arrays.
    /// </summary>
    public void initMission()
    {
        // Cleared per run so a new ambulance arrival places the paramedic again.
        m_sanitaeterSpawned = false;
        
        // With the F09_DREHLEITER vehicle the standing victim is placed on a roof.
        if (GameGlobals.player_vehicle == GameGlobals.F09_DREHLEITER)
        {
            m_opfer = opfer;
            //random zwischen dach (8 Positionen/Objekte) und Haus (5 Positionen)
            int temp = Random.Range(0, 16);
            // Integer Random.Range excludes its upper bound, giving 0–15; 0–7 select the
            // large-hangar roof fire, 8–15 the small one. Example: temp = 11 starts
            // HANGAR_KLEIN_DACH and uses the klein_04 pose.
            if (temp < 8)
            { // größerer Hangar
                //dth_blatt übergeben
				m_fireSystem.createFire(FireObject.FIRETYP.HANGAR_GROSS_DACH);
				
                //parent setzen
                m_opfer.transform.parent = m_fireSystem.FireScenePosition;
                //ObjektDaten setzen
                m_opfer.transform.localPosition = dachOpferPos[temp];
                // The victim is reparented to FireScenePosition first, so the stored vectors are
                // applied as local position and rotation relative to that parent.
                m_opfer.transform.localEulerAngles = dachOpferRot[temp];
                //Objekt einschalten
                m_opfer.SetActiveRecursively(true);
            }
            else
            { // kleinerer Hangar
                //dth_blatt übergeben
				m_fireSystem.createFire(FireObject.FIRETYP.HANGAR_KLEIN_DACH);
				
                //parent setzen
                m_opfer.transform.parent = m_fireSystem.FireScenePosition;
                //ObjektDaten setzen
                m_opfer.transform.localPosition = dachOpferPos[temp];
                m_opfer.transform.localEulerAngles = dachOpferRot[temp];
                //Objekt einschalten
                m_opfer.SetActiveRecursively(true);
            }
        }
        // Checked independently of the branch above; every other vehicle gets the lying victim at
        // an inside pose.
        if(GameGlobals.player_vehicle != GameGlobals.F09_DREHLEITER)
        {
            m_opfer = opferLiegend;
            //random zwischen Hangar (5 Positionen/Objekte)
            int temp = Random.Range(5, 10);
            if (temp < 5)
            { // größerer Hangar
                //dth_blatt übergeben
				m_fireSystem.createFire(FireObject.FIRETYP.HANGAR_GROSS_INSIDE);
				
                //parent setzen
                m_opfer.transform.parent = m_fireSystem.FireScenePosition;
                //ObjektDaten setzen
                m_opfer.transform.localPosition = insideOpferPos[temp];
                m_opfer.transform.localEulerAngles = insideOpferRot[temp];
                //Objekt einschalten
                m_opfer.SetActiveRecursively(true);
            }
            else
            { // kleinerer Hangar
                //dth_blatt übergeben
				m_fireSystem.createFire(FireObject.FIRETYP.HANGAR_KLEIN_INSIDE);
				
                //parent setzen
                m_opfer.transform.parent = m_fireSystem.FireScenePosition;
                //ObjektDaten setzen
                m_opfer.transform.localPosition = insideOpferPos[temp];
                // Inside slots 5–9 hold the small-hangar poses klein_01 to klein_05.
                m_opfer.transform.localEulerAngles = insideOpferRot[temp];
                //Objekt einschalten
                m_opfer.SetActiveRecursively(true);
            }
        }
        //Löscheinsatz gestartet - wichtig für Hupe"
        GameGlobals.bergungActive = true;
        //Missionsstatus von Inactive auf Suchen setzen
        state = State.Suchen;
    }

    #endregion

    #region private methods
    /// <summary>
    /// Runs the mission state machine once per frame; the HUD prompt flag is cleared at the start
    /// of Suchen and Bergen and set again only while the player is in range.
    /// </summary>
    void Update()
    {
        switch (state)
        {
            case State.Suchen:
                {
                    m_hudDisplay.interactionPersonBergen = false;

                    // The ambulance can arrive during Suchen or Bergen, so both states poll it and
                    // place the paramedic once.
                    if (!m_sanitaeterSpawned)
                    {
                        if (m_aiDriverRTW.TargetReached())
                        {
                            SpawnSanitaeter();

                            m_sanitaeterSpawned = true;
                        }
                    }

                    //überprüfe Abstand zum Opfer
                    if (GameGlobals.player_vehicle == GameGlobals.F09_DREHLEITER)
                    {// bei DLK in Relation zum Opfer zuerst den Spieler in die Mitte des Objektes setzen, dann nix mehr aendern, sonst kann man nicht mit der DLK hinkommen 
                        // For the ladder vehicle a box in the victim's own frame is used instead
                        // of a radius, see CheckDistanceToCharacterDLK.
                        if (CheckDistanceToCharacterDLK(m_opfer))
                        {
                            m_hudDisplay.interactionPersonBergen = true;
                            if (Input.GetKeyDown(KeyCode.F))
                            {
                                // A new clone is activated per pickup, so several pickups can each
                                // play their own sound.
                                GameObject sound = (GameObject)Instantiate(m_takeObjectSound);
                                sound.active = true;

                                m_hudDisplay.interactionPersonBergen = false;

                                // Marks the player as carrying a person and hides the victim; a
                                // hidden victim fails both distance checks, so the pickup cannot
                                // fire again.
                                GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.PERSON;
                                m_opfer.SetActiveRecursively(false);
                                state = State.Bergen;
                            }
                        }
                    }
                    else
                    {
                        // Other vehicles use a plain 2-unit radius around the lying victim.
                        if (CheckDistanceToCharacter(m_opfer))
                        {
                            m_hudDisplay.interactionPersonBergen = true;
                            if ( Input.GetKeyDown(KeyCode.F))
                            {
                                GameObject sound = (GameObject)Instantiate(m_takeObjectSound);
                                sound.active = true;
                                m_hudDisplay.interactionPersonBergen = false;

                                GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.PERSON;
                                m_opfer.SetActiveRecursively(false);
                                state = State.Bergen;
                            }
                        }
                    }
                }break;

            // Player carries the victim and must reach the paramedic; the handover is impossible
            // until the ambulance has arrived.
            case State.Bergen:
                {
                    m_hudDisplay.interactionPersonBergen = false;

                    if (!m_sanitaeterSpawned)
                    {
                        if (m_aiDriverRTW.TargetReached())
                        {
                            SpawnSanitaeter();

                            m_sanitaeterSpawned = true;
                        }
                    }

                    if (m_sanitaeterSpawned)
                    {
                        // Same 2-unit radius, now measured to the paramedic.
                        if (CheckDistanceToCharacter(m_sanitaeter))
                        {
                            m_hudDisplay.interactionPersonBergen = true;
                            if ( Input.GetKeyDown(KeyCode.F))
                            {
                                GameObject sound = (GameObject)Instantiate(m_takeObjectSound);
                                sound.active = true;

                                // Clears what the player holds, which ends the carry and leads to
                                // the firefighting step.
                                GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
                                m_opfer.SetActiveRecursively(false);
                                m_hudDisplay.interactionPersonBergen = false;
                                state = State.Loeschen;
                            }
                        }
                    }
                }break;

            // Waits until another system reports the fire out through GameGlobals.fireActive and F
            // is not held down.
            case State.Loeschen:
                {
                    if (GameGlobals.fireActive == false && !Input.GetKey(KeyCode.F))
                    {
                        // Clearing bergungActive signals other scripts that the rescue part of the
                        // mission is over.
                        GameGlobals.bergungActive = false;
                        state = State.Abfahrt;
                    }
                }break;

            // Waits for GameGlobals.alarmState to return to KEIN_ALARM, then hides the paramedic
            // and returns to Inactive so initMission can start a new run.
            case State.Abfahrt:
                {
                    if (GameGlobals.alarmState == GameGlobals.AlarmState.KEIN_ALARM)
                    {
                        m_sanitaeter.SetActiveRecursively(false);
                        state = State.Inactive;
                    }
                }break;
        }
    }

    /// <summary>
    /// Places the paramedic 4 units behind the ambulance, shifted up to 1 unit sideways and facing
    /// back toward it ±10 degrees. Example: ambulance at (10, 1, 20) facing +z with x = 0.5 gives
    /// (10.5, 1, 16), then y is set to 0, giving (10.5, 0, 16).
    /// </summary>
    private void SpawnSanitaeter()
    {
        Vector3 position = m_aiDriverRTW.transform.position;
        Quaternion rotation = m_aiDriverRTW.transform.rotation;

        m_sanitaeter.transform.position = position;
        // Rotating 180 degrees about the up axis turns the paramedic away from the ambulance's
        // heading; the random ±10 degrees varies it per spawn.
        m_sanitaeter.transform.rotation = rotation * Quaternion.AngleAxis(180.0f + Random.Range(-10f, 10f), Vector3.up);

        float x = Random.Range(-1.0f, 1.0f);
        float z = -4.0f;

        m_sanitaeter.transform.position = m_sanitaeter.transform.position + (x * m_aiDriverRTW.transform.right);
        // Negative z moves the position along the ambulance's backward direction.
        m_sanitaeter.transform.position = m_sanitaeter.transform.position + (z * m_aiDriverRTW.transform.forward);

        // Height is forced to 0 regardless of the ambulance's height.
        m_sanitaeter.transform.position = new Vector3(m_sanitaeter.transform.position.x, 0.0f, m_sanitaeter.transform.position.z);

        m_sanitaeter.SetActiveRecursively(true);

        // Needs an Animation component holding a clip with this exact name.
        m_sanitaeter.GetComponent<Animation>().Play("arbeitsanzug_idle_stand");
    }

    /// <summary>
    /// Returns true only for an active object whose distance to the player is at most 2.0 units,
    /// edge included.
    /// </summary>
    private bool CheckDistanceToCharacter(GameObject character)
    {
        if (!character.active)
        {
            return false;
        }

        if (Vector3.Distance(m_player.transform.position, character.transform.position) <= 2.0f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Converts the player position into the character's local space and accepts it only inside a
    /// box around the character: x and z centred, y reaching further up than down. Example: local
    /// (1.5, 0.5, -3) passes; local (2.5, 0, 0) fails on x.
    /// </summary>
    private bool CheckDistanceToCharacterDLK(GameObject character)
    {
        if (!character.active)
        {
            return false;
        }

        //In Relation zum Opfer, d.h. x-, y- und z-Achsenwerte des Spielers liegen in einem gewissen Toleranzbereich
        Vector3 PlayerPosDLK = character.transform.InverseTransformPoint(m_player.transform.position);

        if ((PlayerPosDLK.x >= -2.0f && PlayerPosDLK.x <= 2.0f)
            && (PlayerPosDLK.y >= -1.0f && PlayerPosDLK.y <= 2.0f)
            && (PlayerPosDLK.z >= -4.0f && PlayerPosDLK.z <= 4.0f))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
}
