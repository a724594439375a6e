/*
 * Runs the AI air traffic of an airport scene in Unity. Awake finds the scene objects, clones each
 * aircraft model under every approach and departure holder, removes the templates, clears the
 * runway-lock globals and builds one Flugzeug record per name in flugzeugNamen. Each frame, Update
 * advances a chasing-light counter, steps every record through its own numbered state machine,
 * then moves the game clock along with VisSky. Records compete for runways through the shared
 * landebahnFrei array. Missions are handed over through GameGlobals flags: a mission is set up
 * when it is wanted, becomes playable once the plane has come to rest, and is finished when done
 * is raised.
 */
using System;
using UnityEngine;

/// <summary>
/// Unity calls Awake once before the first Update, so the clones and the flugzeuge records exist by
/// the first frame that UpdateFlugzeuge runs.
/// </summary>
public class GameControlAirport : MonoBehaviour
{
    private const int SCHICHT_DAUER = 24;
    /// <summary>
    /// Must equal the number of entries in flugzeugNamen (32), because InitFlugzeuge and both loops
    /// in UpdateFlugzeuge index by it.
    /// </summary>
    private const int NUM_FLUGZEUGE = 32;

    /// <summary>
    /// Each name is a model prefix plus a runway-end suffix. InitFlugzeuge reads the type from the
    /// prefix and the runway from the suffix. The name plus "_anflug" or "_abflug" is also the
    /// child path of that plane's holder under AI_Flugzeuge.
    /// </summary>
    private static readonly string[] flugzeugNamen = {
        "707_06",
        "707_14l",
        "707_24",
        "707_32r",
        "747_06",
        "747_14l",
        "747_24",
        "747_32r",
        "757_06",
        "757_14l",
        "757_24",
        "757_32r",
        "a320_06",
        "a320_14l",
        "a320_24",
        "a320_32r",
        "bae146_06",
        "bae146_14l",
        "bae146_24",
        "bae146_32r",
        "antonov_06",
        "antonov_14l",
        "antonov_24",
        "antonov_32r",
        "privatjet1_14r",
        "privatjet1_32l",
        "privatjet2_14r",
        "privatjet2_32l",
        "notlandung_757_06",
        "notlandung_757_14l",
        "notlandung_757_24",
        "notlandung_757_32r"
    };

    /// <summary>
    /// Index into landebahnFrei and value of Flugzeug.bahn. One index per physical runway, covering
    /// both of its ends.
    /// </summary>
    public const int BAHN_06_24 = 0;
    public const int BAHN_14L_32R = 1;
    public const int BAHN_14R_32L = 2;

    /// <summary>
    /// Root of the approach and departure hierarchies. InitFlugzeuge resolves its per-plane paths
    /// under it.
    /// </summary>
    private GameObject ai_flugzeuge;
    /// <summary>
    /// Only its time_minutes is read. Update uses it to advance the game clock.
    /// </summary>
    private VisSky visky;
    /// <summary>
    /// Its position is compared with GameGlobals.einsatzPositionInSzene to decide when the player
    /// has moved far enough away at the end of an emergency landing.
    /// </summary>
    private GameObject player;

    /// <summary>
    /// One record per name, stored in shuffled order. UpdateFlugzeuge walks the array by index, so
    /// when two records wait on the same free runway in the same frame, the lower index takes it
    /// and the other sees the runway as occupied.
    /// </summary>
    public Flugzeug[] flugzeuge;
    /// <summary>
    /// True means the runway is free. It goes false when an approach or departure starts, and when
    /// RollFeldSperren applies a lock. It goes true after the 20-second release, when an emergency
    /// landing finishes, or when a lock is lifted.
    /// </summary>
    public bool[] landebahnFrei;

    /// <summary>
    /// Red ground markers for the three landing-gear fan positions. Mode 101 shows red for a fan
    /// not yet placed and green for a placed one.
    /// </summary>
    private GameObject luefterRotVorne;
    private GameObject luefterRotHintenLinks;
    private GameObject luefterRotHintenRechts;

    /// <summary>
    /// The renderers are cached so that mode 101 can hide or show a marker by toggling rendering
    /// only. The markers stay active, so their transforms keep following the plane.
    /// </summary>
    private MeshRenderer luefterRotVorneRenderer;
    private MeshRenderer luefterRotHintenLinksRenderer;
    private MeshRenderer luefterRotHintenRechtsRenderer;

    private GameObject luefterGruenVorne;
    private GameObject luefterGruenHintenLinks;
    private GameObject luefterGruenHintenRechts;

    private MeshRenderer luefterGruenVorneRenderer;
    private MeshRenderer luefterGruenHintenLinksRenderer;
    private MeshRenderer luefterGruenHintenRechtsRenderer;

    /// <summary>
    /// Game clock compared with each record's arrival and departure time. timeHour is not wrapped
    /// at 24.
    /// </summary>
    private int timeHour;
    private int timeMinute;
    /// <summary>
    /// Minute value the clock last caught up to. Update steps it by one per frame until it matches
    /// VisSky.
    /// </summary>
    private int minutesLast;

    void Awake()
    {
        timeHour = 0;
        timeMinute = 0;

        // Each lookup in Awake dereferences its result directly, so a renamed or missing scene
        // object ends Awake with a NullReferenceException.
        visky = GameObject.Find("VisSky").GetComponent<VisSky>();

        ai_flugzeuge = GameObject.Find("AI_Flugzeuge");

        // These markers are positioned by path under the gear-overheating mission object and moved
        // onto the plane in mode 101.
        luefterRotVorne = GameObject.Find("Missionen/MissionenFahrwerkueberhitzung/markierung_rot1");
        luefterRotHintenLinks = GameObject.Find("Missionen/MissionenFahrwerkueberhitzung/markierung_rot2");
        luefterRotHintenRechts = GameObject.Find("Missionen/MissionenFahrwerkueberhitzung/markierung_rot3");

        luefterRotVorneRenderer = luefterRotVorne.GetComponent<MeshRenderer>();
        luefterRotHintenLinksRenderer = luefterRotHintenLinks.GetComponent<MeshRenderer>();
        luefterRotHintenRechtsRenderer = luefterRotHintenRechts.GetComponent<MeshRenderer>();

        luefterGruenVorne = GameObject.Find("Missionen/MissionenFahrwerkueberhitzung/markierung_gruen1");
        luefterGruenHintenLinks = GameObject.Find("Missionen/MissionenFahrwerkueberhitzung/markierung_gruen2");
        luefterGruenHintenRechts = GameObject.Find("Missionen/MissionenFahrwerkueberhitzung/markierung_gruen3");

        luefterGruenVorneRenderer = luefterGruenVorne.GetComponent<MeshRenderer>();
        luefterGruenHintenLinksRenderer = luefterGruenHintenLinks.GetComponent<MeshRenderer>();
        luefterGruenHintenRechtsRenderer = luefterGruenHintenRechts.GetComponent<MeshRenderer>();

        GameObject.Find("HelicoptersAnimated").SetActiveRecursively(true);

        // The camera's position stands in for the player in the distance checks of modes 301 and
        // 302.
        player = GameObject.Find("MainCamera");

        // Three containers: departure holders, approach holders, and the model templates that are
        // cloned into both.
        GameObject gameObjectAbflug = GameObject.Find("AI_Flugzeuge/AI_Flugzeuge_Abflug");
        GameObject gameObjectAnflug = GameObject.Find("AI_Flugzeuge/AI_Flugzeuge_Anflug");
        GameObject gameObjectFlugzeuge = GameObject.Find("AI_Flugzeuge/Flugzeuge");

        // Departure holders are direct children named after the flugzeugNamen entry plus
        // "_abflug". The clones sit directly beneath them.
        Transform abflug_707_06 = gameObjectAbflug.transform.Find("707_06_abflug");
        Transform abflug_707_24 = gameObjectAbflug.transform.Find("707_24_abflug");
        Transform abflug_707_14l = gameObjectAbflug.transform.Find("707_14l_abflug");
        Transform abflug_707_32r = gameObjectAbflug.transform.Find("707_32r_abflug");

        Transform abflug_747_06 = gameObjectAbflug.transform.Find("747_06_abflug");
        Transform abflug_747_24 = gameObjectAbflug.transform.Find("747_24_abflug");
        Transform abflug_747_14l = gameObjectAbflug.transform.Find("747_14l_abflug");
        Transform abflug_747_32r = gameObjectAbflug.transform.Find("747_32r_abflug");

        Transform abflug_757_06 = gameObjectAbflug.transform.Find("757_06_abflug");
        Transform abflug_757_24 = gameObjectAbflug.transform.Find("757_24_abflug");
        Transform abflug_757_14l = gameObjectAbflug.transform.Find("757_14l_abflug");
        Transform abflug_757_32r = gameObjectAbflug.transform.Find("757_32r_abflug");

        Transform abflug_a320_06 = gameObjectAbflug.transform.Find("a320_06_abflug");
        Transform abflug_a320_24 = gameObjectAbflug.transform.Find("a320_24_abflug");
        Transform abflug_a320_14l = gameObjectAbflug.transform.Find("a320_14l_abflug");
        Transform abflug_a320_32r = gameObjectAbflug.transform.Find("a320_32r_abflug");

        Transform abflug_antonov_06 = gameObjectAbflug.transform.Find("antonov_06_abflug");
        Transform abflug_antonov_24 = gameObjectAbflug.transform.Find("antonov_24_abflug");
        Transform abflug_antonov_14l = gameObjectAbflug.transform.Find("antonov_14l_abflug");
        Transform abflug_antonov_32r = gameObjectAbflug.transform.Find("antonov_32r_abflug");

        Transform abflug_bae146_06 = gameObjectAbflug.transform.Find("bae146_06_abflug");
        Transform abflug_bae146_24 = gameObjectAbflug.transform.Find("bae146_24_abflug");
        Transform abflug_bae146_14l = gameObjectAbflug.transform.Find("bae146_14l_abflug");
        Transform abflug_bae146_32r = gameObjectAbflug.transform.Find("bae146_32r_abflug");

        Transform abflug_notlandung_757_06 = gameObjectAbflug.transform.Find("notlandung_757_06_abflug");
        Transform abflug_notlandung_757_24 = gameObjectAbflug.transform.Find("notlandung_757_24_abflug");
        Transform abflug_notlandung_757_14l = gameObjectAbflug.transform.Find("notlandung_757_14l_abflug");
        Transform abflug_notlandung_757_32r = gameObjectAbflug.transform.Find("notlandung_757_32r_abflug");

        Transform abflug_privatjet1_14r = gameObjectAbflug.transform.Find("privatjet1_14r_abflug");
        Transform abflug_privatjet1_32l = gameObjectAbflug.transform.Find("privatjet1_32l_abflug");
        Transform abflug_privatjet2_14r = gameObjectAbflug.transform.Find("privatjet2_14r_abflug");
        Transform abflug_privatjet2_32l = gameObjectAbflug.transform.Find("privatjet2_32l_abflug");

        // Approach clones go deep inside each animated rig. The rigs for 06 and 24 have an extra
        // rotation_null level that the other runways lack, so the paths differ. Mode handlers
        // later find the same "flugzeug" node again with FindRecursively.
        Transform anflug_707_06 = gameObjectAnflug.transform.Find("707_06_anflug/MasterNull/rotation_null/ref_cube/flugzeug");
        Transform anflug_707_24 = gameObjectAnflug.transform.Find("707_24_anflug/MasterNull/rotation_null/ref_cube/flugzeug");
        Transform anflug_707_14l = gameObjectAnflug.transform.Find("707_14l_anflug/MasterNull/ref_cube/flugzeug");
        Transform anflug_707_32r = gameObjectAnflug.transform.Find("707_32r_anflug/MasterNull/ref_cube/flugzeug");

        Transform anflug_747_06 = gameObjectAnflug.transform.Find("747_06_anflug/MasterNull/rotation_null/ref_cube/flugzeug");
        Transform anflug_747_24 = gameObjectAnflug.transform.Find("747_24_anflug/MasterNull/rotation_null/ref_cube/flugzeug");
        Transform anflug_747_14l = gameObjectAnflug.transform.Find("747_14l_anflug/MasterNull/ref_cube/flugzeug");
        Transform anflug_747_32r = gameObjectAnflug.transform.Find("747_32r_anflug/MasterNull/ref_cube/flugzeug");

        Transform anflug_757_06 = gameObjectAnflug.transform.Find("757_06_anflug/MasterNull/rotation_null/ref_cube/flugzeug");
        Transform anflug_757_24 = gameObjectAnflug.transform.Find("757_24_anflug/MasterNull/rotation_null/ref_cube/flugzeug");
        Transform anflug_757_14l = gameObjectAnflug.transform.Find("757_14l_anflug/MasterNull/ref_cube/flugzeug");
        Transform anflug_757_32r = gameObjectAnflug.transform.Find("757_32r_anflug/MasterNull/ref_cube/flugzeug");

        Transform anflug_a320_06 = gameObjectAnflug.transform.Find("a320_06_anflug/MasterNull/rotation_null/ref_cube/flugzeug");
        Transform anflug_a320_24 = gameObjectAnflug.transform.Find("a320_24_anflug/MasterNull/rotation_null/ref_cube/flugzeug");
        Transform anflug_a320_14l = gameObjectAnflug.transform.Find("a320_14l_anflug/MasterNull/ref_cube/flugzeug");
        Transform anflug_a320_32r = gameObjectAnflug.transform.Find("a320_32r_anflug/MasterNull/ref_cube/flugzeug");

        Transform anflug_antonov_06 = gameObjectAnflug.transform.Find("antonov_06_anflug/MasterNull/rotation_null/ref_cube/flugzeug");
        Transform anflug_antonov_24 = gameObjectAnflug.transform.Find("antonov_24_anflug/MasterNull/rotation_null/ref_cube/flugzeug");
        Transform anflug_antonov_14l = gameObjectAnflug.transform.Find("antonov_14l_anflug/MasterNull/ref_cube/flugzeug");
        Transform anflug_antonov_32r = gameObjectAnflug.transform.Find("antonov_32r_anflug/MasterNull/ref_cube/flugzeug");

        Transform anflug_bae146_06 = gameObjectAnflug.transform.Find("bae146_06_anflug/MasterNull/rotation_null/ref_cube/flugzeug");
        Transform anflug_bae146_24 = gameObjectAnflug.transform.Find("bae146_24_anflug/MasterNull/rotation_null/ref_cube/flugzeug");
        Transform anflug_bae146_14l = gameObjectAnflug.transform.Find("bae146_14l_anflug/MasterNull/ref_cube/flugzeug");
        Transform anflug_bae146_32r = gameObjectAnflug.transform.Find("bae146_32r_anflug/MasterNull/ref_cube/flugzeug");

        Transform anflug_notlandung_757_06 = gameObjectAnflug.transform.Find("notlandung_757_06_anflug/MasterNull/rotation_null/ref_cube/flugzeug");
        Transform anflug_notlandung_757_24 = gameObjectAnflug.transform.Find("notlandung_757_24_anflug/MasterNull/rotation_null/ref_cube/flugzeug");
        Transform anflug_notlandung_757_14l = gameObjectAnflug.transform.Find("notlandung_757_14l_anflug/MasterNull/ref_cube/flugzeug");
        Transform anflug_notlandung_757_32r = gameObjectAnflug.transform.Find("notlandung_757_32r_anflug/MasterNull/ref_cube/flugzeug");

        Transform anflug_privatjet1_14r = gameObjectAnflug.transform.Find("privatjet1_14r_anflug/MasterNull/ref_cube/flugzeug");
        Transform anflug_privatjet1_32l = gameObjectAnflug.transform.Find("privatjet1_32l_anflug/MasterNull/ref_cube/flugzeug");
        Transform anflug_privatjet2_14r = gameObjectAnflug.transform.Find("privatjet2_14r_anflug/MasterNull/ref_cube/flugzeug");
        Transform anflug_privatjet2_32l = gameObjectAnflug.transform.Find("privatjet2_32l_anflug/MasterNull/ref_cube/flugzeug");

        // Each template is the body_main child of a model group. Every clone made from it takes
        // that name again in createSingleAirplane.
        GameObject frachtmaschine757 = gameObjectFlugzeuge.transform.Find("frachtmaschine_757/body_main").gameObject;
        GameObject frachtmaschineAntonov = gameObjectFlugzeuge.transform.Find("frachtmaschine_antonov/body_main").gameObject;
        GameObject flugzeugNotlandung = gameObjectFlugzeuge.transform.Find("notlandung/body_main").gameObject;
        GameObject maschine707 = gameObjectFlugzeuge.transform.Find("passagiermaschine_707/body_main").gameObject;
        GameObject maschine747 = gameObjectFlugzeuge.transform.Find("passagiermaschine_747/body_main").gameObject;
        GameObject maschineA320 = gameObjectFlugzeuge.transform.Find("passagiermaschine_a320/body_main").gameObject;
        GameObject maschineBAE = gameObjectFlugzeuge.transform.Find("passagiermaschine_bae/body_main").gameObject;
        GameObject halterprivatjet1 = gameObjectFlugzeuge.transform.Find("privatjet_01/body_main").gameObject;
        GameObject halterprivatjet2 = gameObjectFlugzeuge.transform.Find("privatjet_02/body_main").gameObject;

        // Each model is placed eight times, under its four departure holders and its four approach
        // holders, one per runway end.
        createSingleAirplane(frachtmaschine757, abflug_757_06, abflug_757_24, abflug_757_14l, abflug_757_32r);
        createSingleAirplane(frachtmaschine757, anflug_757_06, anflug_757_24, anflug_757_14l, anflug_757_32r);

        createSingleAirplane(frachtmaschineAntonov, abflug_antonov_06, abflug_antonov_24, abflug_antonov_14l, abflug_antonov_32r);
        createSingleAirplane(frachtmaschineAntonov, anflug_antonov_06, anflug_antonov_24, anflug_antonov_14l, anflug_antonov_32r);

        createSingleAirplane(flugzeugNotlandung, abflug_notlandung_757_06, abflug_notlandung_757_24, abflug_notlandung_757_14l, abflug_notlandung_757_32r);
        createSingleAirplane(flugzeugNotlandung, anflug_notlandung_757_06, anflug_notlandung_757_24, anflug_notlandung_757_14l, anflug_notlandung_757_32r);

        createSingleAirplane(maschine707, abflug_707_06, abflug_707_24, abflug_707_14l, abflug_707_32r);
        createSingleAirplane(maschine707, anflug_707_06, anflug_707_24, anflug_707_14l, anflug_707_32r);

        createSingleAirplane(maschine747, abflug_747_06, abflug_747_24, abflug_747_14l, abflug_747_32r);
        createSingleAirplane(maschine747, anflug_747_06, anflug_747_24, anflug_747_14l, anflug_747_32r);

        createSingleAirplane(maschineA320, abflug_a320_06, abflug_a320_24, abflug_a320_14l, abflug_a320_32r);
        createSingleAirplane(maschineA320, anflug_a320_06, anflug_a320_24, anflug_a320_14l, anflug_a320_32r);

        createSingleAirplane(maschineBAE, abflug_bae146_06, abflug_bae146_24, abflug_bae146_14l, abflug_bae146_32r);
        createSingleAirplane(maschineBAE, anflug_bae146_06, anflug_bae146_24, anflug_bae146_14l, anflug_bae146_32r);

        // The private jets use only the 14R and 32L ends, so one call places both departure and
        // both approach clones.
        createSingleAirplane(halterprivatjet1, abflug_privatjet1_14r, abflug_privatjet1_32l, anflug_privatjet1_14r, anflug_privatjet1_32l);

        createSingleAirplane(halterprivatjet2, abflug_privatjet2_14r, abflug_privatjet2_32l, anflug_privatjet2_14r, anflug_privatjet2_32l);

        // Deactivates every departure holder and its children, then switches only the root back
        // on. Mode 3 can then activate a single plane's departure holder while the others stay
        // hidden.
        gameObjectAbflug.SetActiveRecursively(false);
        gameObjectAbflug.active = true;

        // The templates are not needed once cloned. Unity carries out Destroy at the end of the
        // frame, after the Instantiate calls above.
        UnityEngine.Object.Destroy(gameObjectFlugzeuge);

        // These static flags keep their values for the life of the app domain, so they are cleared
        // here to start a scene with every runway unlocked and no pending lock or unlock request.
        GameGlobals.sperreLandbahn06_24 = false;
        GameGlobals.sperreLandbahn32R_14L = false;
        GameGlobals.sperreLandbahn32L_14R = false;
        GameGlobals.statusLandebahnGesperrt06_24 = false;
        GameGlobals.statusLandebahnGesperrt32R_14L = false;
        GameGlobals.statusLandebahnGesperrt32L_14R = false;
        GameGlobals.entsperreLandbahnen = false;

        // Runs last because it reads the approach and departure hierarchies arranged above.
        InitFlugzeuge();
    }

    /// <summary>
    /// Places one clone of the model under each of the four given holders. Zeroing the local
    /// position and rotation puts the clone exactly on its holder's origin and axes. Renaming drops
    /// the "(Clone)" suffix that Instantiate adds, so later lookups by "body_main" still match.
    /// </summary>
    private void createSingleAirplane(GameObject airplane, Transform parent1, Transform parent2, Transform parent3, Transform parent4)
    {
        GameObject flugzeug;

        flugzeug = (GameObject)Instantiate(airplane);
        flugzeug.transform.parent = parent1;
        flugzeug.transform.localPosition = Vector3.zero;
        flugzeug.transform.localEulerAngles = Vector3.zero;
        flugzeug.name = "body_main";

        flugzeug = (GameObject)Instantiate(airplane);
        flugzeug.transform.parent = parent2;
        flugzeug.transform.localPosition = Vector3.zero;
        flugzeug.transform.localEulerAngles = Vector3.zero;
        flugzeug.name = "body_main";

        flugzeug = (GameObject)Instantiate(airplane);
        flugzeug.transform.parent = parent3;
        flugzeug.transform.localPosition = Vector3.zero;
        flugzeug.transform.localEulerAngles = Vector3.zero;
        flugzeug.name = "body_main";

        flugzeug = (GameObject)Instantiate(airplane);
        flugzeug.transform.parent = parent4;
        flugzeug.transform.localPosition = Vector3.zero;
        flugzeug.transform.localEulerAngles = Vector3.zero;
        flugzeug.name = "body_main";
    }

    /// <summary>
    /// Advances the shared index of the chasing runway lights through 0..15, about twelve steps a
    /// second. The timer is reset to zero rather than reduced by one, so the leftover fraction is
    /// lost. At 60 fps each frame adds about 0.2, giving a step every 5 frames (12 per second). At
    /// 30 fps each frame adds 0.4, so the timer reaches 1.2 on the third frame, giving 10 steps per
    /// second.
    /// </summary>
    private void rollfeld_befeuerung()
    {
        GameGlobals.unterflurfeuer_lauflicht_timer += Time.deltaTime * 12.0f;
        if (GameGlobals.unterflurfeuer_lauflicht_timer >= 1.0f)
        {
            GameGlobals.unterflurfeuer_lauflicht_timer = 0.0f;
            GameGlobals.unterflurfeuer_lauflicht_active++;
            if (GameGlobals.unterflurfeuer_lauflicht_active >= 16)
            {
                GameGlobals.unterflurfeuer_lauflicht_active = 0;
            }
        }
    }

    /// <summary>
    /// Applies at most one pending lock request per call, checked in the order 06/24, 14L/32R,
    /// 14R/32L. A request is applied only if that runway is free at that moment. Otherwise the
    /// request stays set and is tried again on the next call. While an earlier request is pending,
    /// later ones in the chain are not examined. It is called only right after a plane releases a
    /// runway in modes 2 and 5.
    /// </summary>
    private void RollFeldSperren()
    {
        if (GameGlobals.sperreLandbahn06_24)
        {
            // Taking the runway out of landebahnFrei is what keeps planes off it. The status flag
            // lets UpdateFlugzeuge find it again when an unlock is requested.
            if (landebahnFrei[BAHN_06_24])
            {
                GameGlobals.sperreLandbahn06_24 = false;
                GameGlobals.statusLandebahnGesperrt06_24 = true;
                landebahnFrei[BAHN_06_24] = false;
                Debug.Log("Landebahn 06/24 gesperrt");
            }
        }
        else if (GameGlobals.sperreLandbahn32R_14L)
        {
            if (landebahnFrei[BAHN_14L_32R])
            {
                GameGlobals.sperreLandbahn32R_14L = false;
                GameGlobals.statusLandebahnGesperrt32R_14L = true;
                landebahnFrei[BAHN_14L_32R] = false;
                Debug.Log("Landebahn 14L/32R gesperrt");
            }
        }
        else if (GameGlobals.sperreLandbahn32L_14R)
        {
            if (landebahnFrei[BAHN_14R_32L])
            {
                GameGlobals.sperreLandbahn32L_14R = false;
                GameGlobals.statusLandebahnGesperrt32L_14R = true;
                landebahnFrei[BAHN_14R_32L] = false;
                Debug.Log("Landebahn 32L/14R gesperrt");
            }
        }
    }

    /// <summary>
    /// Builds the NUM_FLUGZEUGE records. For each one it picks a name through a shuffled index
    /// list, derives the type, emergency flag, runway and both accident ends from that name,
    /// resolves its scene objects, and gives normal planes a random arrival and departure time.
    /// Every record starts in mode 0.
    /// </summary>
    private void InitFlugzeuge()
    {
        /* Erstmal alle Landebahnen als frei markieren */
        landebahnFrei = new bool[3];
		for (int i = 0; i < 3; i++)
        {
            landebahnFrei[i] = true;
        }

        flugzeuge = new Flugzeug[NUM_FLUGZEUGE];
        // The list starts as 0..31 and MathUtil.ShuffleIntArray reorders it, so flugzeuge[i] gets
        // the name at position zufallsFolgeFlugzeugNaefert[i]. This randomises the array order,
        // which decides which plane wins a shared runway.
        int[] zufallsFolgeFlugzeugNaefert = new int[NUM_FLUGZEUGE];
        for (int i = 0; i < NUM_FLUGZEUGE; i++)
        {
            zufallsFolgeFlugzeugNaefert[i] = i;
        }
        /* Zufallsbelegung initialisieren */
        MathUtil.ShuffleIntArray(zufallsFolgeFlugzeugNaefert);

        for (int i = 0; i < NUM_FLUGZEUGE; i++)
        {
            Flugzeug go = new Flugzeug();

            // Mode 0 is the waiting state for both state machines. The bahn value of -1 is always
            // replaced further down for every name in flugzeugNamen.
            go.mode = 0;
            go.bahn = -1;
            go.freigabeFlag = false;
            go.freigabeTime = 0.0f;
            go.notlandung = false;

            go.anflugHour = 0;
            go.anflugMinute = 0;
            go.abflugHour = 0;
            go.abflugMinute = 0;

            int randomIndex = zufallsFolgeFlugzeugNaefert[i];

            string flugzeugName = flugzeugNamen[randomIndex];

            // Paths relative to ai_flugzeuge, for example "AI_Flugzeuge_Anflug/a320_14l_anflug".
            string flugzeugNameAnflug = "AI_Flugzeuge_Anflug/" + flugzeugName + "_anflug";
            string flugzeugNameAbflug = "AI_Flugzeuge_Abflug/" + flugzeugName + "_abflug";

            // A name such as "notlandung_757_06" starts with "n", so it does not match the "757_"
            // test and reaches the last branch.
            if (flugzeugName.StartsWith("707_"))
            {
                go.typ = GameGlobals.FLUGZEUG_TYP.PASSAGIERMASCHINE_707;
            }
            else if (flugzeugName.StartsWith("747_"))
            {
                go.typ = GameGlobals.FLUGZEUG_TYP.PASSAGIERMASCHINE_747;
            }
            else if (flugzeugName.StartsWith("a320_"))
            {
                go.typ = GameGlobals.FLUGZEUG_TYP.PASSAGIERMASCHINE_A320;
            }
            else if (flugzeugName.StartsWith("bae146_"))
            {
                go.typ = GameGlobals.FLUGZEUG_TYP.PASSAGIERMASCHINE_BAE;
            }
            else if (flugzeugName.StartsWith("antonov_"))
            {
                go.typ = GameGlobals.FLUGZEUG_TYP.FRACHTMASCHINE_ANTONOV;
            }
            else if (flugzeugName.StartsWith("757_"))
            {
                go.typ = GameGlobals.FLUGZEUG_TYP.FRACHTMASCHINE_757;
            }
            else if (flugzeugName.StartsWith("privatjet1_"))
            {
                go.typ = GameGlobals.FLUGZEUG_TYP.PRIVATJET_1;
            }
            else if (flugzeugName.StartsWith("privatjet2_"))
            {
                go.typ = GameGlobals.FLUGZEUG_TYP.PRIVATJET_2;
            }
            else if (flugzeugName.StartsWith("notlandung_757_"))
            {
                // Emergency planes share the 757 freighter type and are told apart only by this
                // flag.
                go.typ = GameGlobals.FLUGZEUG_TYP.FRACHTMASCHINE_757;
                go.notlandung = true;
            }

            /* Lüfter vorne, hinten links, hinten rechts */
            go.luefterVorne = FindRecursively(ai_flugzeuge.transform.Find(flugzeugNameAnflug), "fahrwerk_luefer_refpos_vorne");
            go.luefterHintenLinks = FindRecursively(ai_flugzeuge.transform.Find(flugzeugNameAnflug), "fahrwerk_luefer_refpos_hinten_links");
            go.luefterHintenRechts = FindRecursively(ai_flugzeuge.transform.Find(flugzeugNameAnflug), "fahrwerk_luefer_refpos_hinten_rechts");

            go.anflugGO = ai_flugzeuge.transform.Find(flugzeugNameAnflug).gameObject;
            // The holder is switched on only for the component lookups and then off again.
            // GetComponentInChildren skips inactive objects by default, so the FlugzeugPlayer
            // would not be found while the holder is inactive. The holder stays inactive until the
            // record starts its approach.
            go.anflugGO.SetActiveRecursively(true);

            go.anflugAnim = go.anflugGO.GetComponent<Animation>();
            go.anflugPlayerEinparken = go.anflugGO.transform.Find("MasterNull").GetComponentInChildren<FlugzeugPlayer>();

            go.anflugGO.SetActiveRecursively(false);

            // Emergency records have no departure object and keep the 0:00 times set above. Their
            // state machine never reads the schedule or the departure fields.
            if (!go.notlandung)
            {
                go.abflugGO = ai_flugzeuge.transform.Find(flugzeugNameAbflug).gameObject;
                go.abflugPlayerAusparken = go.abflugGO.GetComponent<FlugzeugPlayer>();
            }

            if (!go.notlandung)
            {
                // The integer Range excludes its upper bound, so the arrival hour is 0..24, the
                // minute 0..59, and the stay 30..59 minutes. Example: arrival 7:45 with a stay of
                // 50 gives minute 95, which the loop turns into 8:35. The largest sum is
                // 59+59=118, so the loop runs at most once.
                go.abflugHour = go.anflugHour = UnityEngine.Random.Range(0, 25);
                go.anflugMinute = UnityEngine.Random.Range(0, 60);
                go.abflugMinute = go.anflugMinute + UnityEngine.Random.Range(30, 60);
                while (go.abflugMinute >= 60)
                {
                    go.abflugHour++;
                    go.abflugMinute -= 60;
                }
            }

            // The last two characters pick runway 06/24. Other names fall through to a
            // three-character suffix, and the comparison ignores case, so "14l" matches "14L". The
            // approach accident end is the opposite end of the runway, and the departure end is
            // the suffix itself. Example: "a320_14l" gives approach ROLLFELD_32R and departure
            // ROLLFELD_14L.
            string bahnString = flugzeugName.Substring(flugzeugName.Length - 2, 2);
            if (String.Compare(bahnString, "06", true) == 0)
            {
                go.anflugUnfallort = GameGlobals.UNFALLORT.ROLLFELD_24;
                go.abflugUnfallort = GameGlobals.UNFALLORT.ROLLFELD_06;
            }
            else if (String.Compare(bahnString, "24", true) == 0)
            {
                go.anflugUnfallort = GameGlobals.UNFALLORT.ROLLFELD_06;
                go.abflugUnfallort = GameGlobals.UNFALLORT.ROLLFELD_24;
            }
            else
            {
                bahnString = flugzeugName.Substring(flugzeugName.Length - 3, 3);
                if (String.Compare(bahnString, "14L", true) == 0)
                {
                    go.anflugUnfallort = GameGlobals.UNFALLORT.ROLLFELD_32R;
                    go.abflugUnfallort = GameGlobals.UNFALLORT.ROLLFELD_14L;
                }
                else if (String.Compare(bahnString, "14R", true) == 0)
                {
                    go.anflugUnfallort = GameGlobals.UNFALLORT.ROLLFELD_32L;
                    go.abflugUnfallort = GameGlobals.UNFALLORT.ROLLFELD_14R;
                }
                else if (String.Compare(bahnString, "32L", true) == 0)
                {
                    go.anflugUnfallort = GameGlobals.UNFALLORT.ROLLFELD_14R;
                    go.abflugUnfallort = GameGlobals.UNFALLORT.ROLLFELD_32L;
                }
                else if (String.Compare(bahnString, "32R", true) == 0)
                {
                    go.anflugUnfallort = GameGlobals.UNFALLORT.ROLLFELD_14L;
                    go.abflugUnfallort = GameGlobals.UNFALLORT.ROLLFELD_32R;
                }
            }

            // Both ends of a runway map to the same landebahnFrei index, so "a320_14l" (approach
            // end 32R) ends up on BAHN_14L_32R.
            if ((go.anflugUnfallort == GameGlobals.UNFALLORT.ROLLFELD_06) ||
                (go.anflugUnfallort == GameGlobals.UNFALLORT.ROLLFELD_24))
            {
                go.bahn = BAHN_06_24;
            }
            else if ((go.anflugUnfallort == GameGlobals.UNFALLORT.ROLLFELD_14L) ||
                     (go.anflugUnfallort == GameGlobals.UNFALLORT.ROLLFELD_32R))
            {
                go.bahn = BAHN_14L_32R;
            }
            else if ((go.anflugUnfallort == GameGlobals.UNFALLORT.ROLLFELD_14R) ||
                     (go.anflugUnfallort == GameGlobals.UNFALLORT.ROLLFELD_32L))
            {
                go.bahn = BAHN_14R_32L;
            }

            flugzeuge[i] = go;
        }
    }

    /// <summary>
    /// Called once per frame from Update. It first handles a pending unlock request, then runs the
    /// emergency-landing records, then the normal records. Each record advances by at most one mode
    /// step per frame.
    /// </summary>
    private void UpdateFlugzeuge()
    {

        // A single unlock request frees at most one locked runway, checked in the order 06/24,
        // 14L/32R, 14R/32L. The first match clears entsperreLandbahnen, so the later blocks skip.
        // If no runway is locked, the request stays set and frees the next runway that
        // RollFeldSperren locks on the following frame.
        if (GameGlobals.entsperreLandbahnen)
        {
            if (GameGlobals.statusLandebahnGesperrt06_24)
            {
                landebahnFrei[BAHN_06_24] = true;
                GameGlobals.entsperreLandbahnen = false;
                GameGlobals.statusLandebahnGesperrt06_24 = false;
                GameGlobals.sperreLandbahn06_24 = false;
                Debug.Log("Landebahn 06/24 freigegeben");
            } 
        }

        if (GameGlobals.entsperreLandbahnen)
        {
            if (GameGlobals.statusLandebahnGesperrt32R_14L)
            {
                landebahnFrei[BAHN_14L_32R] = true;
                GameGlobals.entsperreLandbahnen = false;
                GameGlobals.statusLandebahnGesperrt32R_14L = false;
                GameGlobals.sperreLandbahn32R_14L = false;
                Debug.Log("Landebahn 32R/14L freigegeben");
            }
        }

        if (GameGlobals.entsperreLandbahnen)
        {
            if (GameGlobals.statusLandebahnGesperrt32L_14R)
            {
                landebahnFrei[BAHN_14R_32L] = true;
                GameGlobals.entsperreLandbahnen = false;
                GameGlobals.statusLandebahnGesperrt32L_14R = false;
                GameGlobals.sperreLandbahn32L_14R = false;
                Debug.Log("Landebahn 32L/14R freigegeben");
            }
        }
        // Emergency records use modes 300 to 302 and end in 999. No branch handles 999, so each
        // emergency record plays at most once per scene.
        for (int i = 0; i < NUM_FLUGZEUGE; i++)
        {
            Flugzeug f = flugzeuge[i];

            /* *****************************
             * Notlandung
             **/
            if (f.notlandung)
            {
                if (f.mode == 0)
                {
                    // The record moves only on request and only while no emergency mission is
                    // running. Setting active and clearing wanted below keeps the other emergency
                    // records in this loop from also starting.
                    if (GameGlobals.notlandung_mission_wanted && !GameGlobals.notlandung_mission_active)
                    {
                        if (landebahnFrei[f.bahn])
                        {
                            f.anflugGO.SetActiveRecursively(true);

                            // The parking player stays off, so only the approach animation moves
                            // this plane. It is never switched back on for emergency records.
                            f.anflugPlayerEinparken.enabled = false;
                            GameGlobals.notlandung_flugzeug_transform = FindRecursively(f.anflugGO.transform, "flugzeug");
                            GameGlobals.notlandung_mission_rollfeld = f.anflugUnfallort;
                            GameGlobals.notlandung_mission_active = true;
                            GameGlobals.notlandung_mission_wanted = false;

                            // Switches on the glide-path lights of the approach runway with a
                            // random status of 1..5, since the integer Range excludes 6. Mode 302
                            // sets them back to 0.
                            SetGleitwinkelFeuerStatus(f.anflugUnfallort, UnityEngine.Random.Range(1, 6));
                            f.anflugAnim.Play();
                            landebahnFrei[f.bahn] = false;

                            Debug.Log("Notlandung: " + f.typ + ", Rollbahnende: " + f.anflugUnfallort);
                            f.mode = 300;
                        }
                    }
                } /* mode 0 - Prüfen, ob Flugzeug freigegeben wird */
                else if (f.mode == 300)
                {
                    // Once the landing animation has stopped, the mission can be played at the
                    // plane's resting place.
                    if (f.anflugAnim.isPlaying == false)
                    {
                        GameGlobals.notlandung_mission_playable = true;
                        f.mode = 301;
                    }
                } /* mode 300 - Animation zu Ende gelaufen? */
                else if (f.mode == 301)
                {
                    if (GameGlobals.notlandung_mission_done)
                    {
                        // Waiting until the player is more than 200 units from the mission site
                        // keeps the restart of the animation out of view. Stop followed by Play
                        // starts the clip again from its first frame.
                        if (Vector3.Distance(player.transform.position, GameGlobals.einsatzPositionInSzene) > 200.0f)
                        {
                            f.anflugAnim.Stop();
                            f.anflugAnim.Play();

                            f.mode = 302;
                            GameGlobals.notlandung_mission_done = false;
                        }
                    }
                } /* mode 301 - Wenn Mission fertig */
                else if (f.mode == 302)
                {
                    // The larger 250-unit threshold is checked only after the 200-unit one has
                    // passed, so the plane is hidden and the runway freed once the player has
                    // moved further away.
                    if (Vector3.Distance(player.transform.position, GameGlobals.einsatzPositionInSzene) > 250.0f)
                    {
                        SetGleitwinkelFeuerStatus(f.anflugUnfallort, 0);
                        f.anflugGO.SetActiveRecursively(false);
                        landebahnFrei[f.bahn] = true;
                        GameGlobals.notlandung_mission_done = false;
                        f.mode = 999;
                    }
                } /* mode 302 = Wenn Mission fertig und weit genug weggelaufen */
            } /* isNotlandung */
        }

        /* *****************************
         * Normale Flugzeuge
         **/
        for (int i = 0; i < NUM_FLUGZEUGE; i++)
        {
            // Emergency records were handled in the loop above and are skipped here.
            Flugzeug f = flugzeuge[i];

            if (f.notlandung)
            {
                continue;
            }

            // Modes 1 to 5 run a normal landing, parking and departure. Modes 100/101 and 200/201
            // hold a landed plane for the gear-cooling or fire mission and then rejoin at mode 2.
            if (f.mode == 0)
            {
                if (landebahnFrei[f.bahn])
                {
                    // The arrival time counts as reached once the clock is at or past it. With
                    // arrival 7:45, the plane waits at 7:44 and starts at 7:45, or at any later
                    // hour whatever the minute.
                    if ((timeHour > f.anflugHour) ||
                        ((timeHour == f.anflugHour) && (timeMinute >= f.anflugMinute)))
                    {
                        f.anflugGO.SetActiveRecursively(true);

                        f.anflugPlayerEinparken.enabled = false;
                        f.anflugAnim.Play();

                        SetGleitwinkelFeuerStatus(f.anflugUnfallort, UnityEngine.Random.Range(1, 6));

                        // The runway is claimed in the same frame, so lower-priority records
                        // checked later in this loop see it as occupied.
                        landebahnFrei[f.bahn] = false;

                        // The plane is claimed by at most one mission. Gear cooling is checked
                        // first, then fire. Without a pending request the plane follows the normal
                        // flow.
                        if (GameGlobals.fahrwerk_mission_wanted && !GameGlobals.fahrwerk_mission_active)
                        {
                            GameGlobals.fahrwerk_mission_flugzeug_typ = f.typ;
                            GameGlobals.fahrwerk_flugzeug_transform = FindRecursively(f.anflugGO.transform, "flugzeug");
                            GameGlobals.fahrwerk_mission_rollfeld = f.anflugUnfallort;
                            GameGlobals.fahrwerk_mission_active = true;
                            GameGlobals.fahrwerk_mission_wanted = false;

                            Debug.Log("Fahrwerk kuehlen: " + f.typ + ", Rollbahnende " + f.anflugUnfallort);
                            f.mode = 100;
                        }
                        else if (GameGlobals.burning_mission_wanted && !GameGlobals.burning_mission_active)
                        {
                            GameGlobals.burning_flugzeug_typ = f.typ;
                            GameGlobals.burning_flugzeug_transform = FindRecursively(f.anflugGO.transform, "flugzeug");
                            GameGlobals.burning_mission_rollfeld = f.anflugUnfallort;
                            GameGlobals.burning_mission_active = true;
                            GameGlobals.burning_mission_wanted = false;

                            Debug.Log("Flugzeugbrand: " + f.typ + ", Rollbahnende " + f.anflugUnfallort);
                            f.mode = 200;
                        }
                        else
                        {
                            f.mode = 1;
                        }
                    }
                }
            } /* mode 0 - Prüfen, ob Flugzeug freigegeben wird */
            else if (f.mode == 1)
            {
                // When the approach animation ends, the 20-second release timer restarts and the
                // parking player takes over movement to the stand.
                if (f.anflugAnim.isPlaying == false)
                {
                    f.freigabeFlag = false;
                    f.freigabeTime = 0.0f;
                    f.anflugPlayerEinparken.enabled = true;
                    f.mode = 2;
                }
            } /* mode 1 - Animation zu Ende gelaufen? */
            else if (f.mode == 2)
            {
                // The runway release and the parking check are independent. The 20-second count
                // runs only while the record is in mode 2, and reaching the stand moves it to mode
                // 3 whether or not the release has happened.
                if (f.freigabeFlag == false)
                {
                    f.freigabeTime += Time.deltaTime;
                    if (f.freigabeTime >= 20.0f)
                    {
                        // Turns off the glide-path lights, frees the runway, then gives a pending
                        // lock request its chance now that the runway is free.
                        SetGleitwinkelFeuerStatus(f.anflugUnfallort, 0);

                        f.freigabeFlag = true;
                        landebahnFrei[f.bahn] = true;
                        RollFeldSperren();
                    }
                }

                if (f.anflugPlayerEinparken.EndReached())
                {
                    f.mode = 3;
                }
            } /* mode 2 - stehend, Parkposition erreicht? */
            else if (f.mode == 3)
            {
                // Departure waits until both the scheduled time is reached and the runway is free.
                // The same time test is used as for arrival.
                if ((timeHour > f.abflugHour) ||
                    ((timeHour == f.abflugHour) && (timeMinute >= f.abflugMinute)))
                {
                    if (landebahnFrei[f.bahn])
                    {
                        // The parked approach object is swapped for this plane's departure object,
                        // and the runway is held again until mode 5 releases it.
                        f.anflugGO.SetActiveRecursively(false);
                        f.abflugGO.SetActiveRecursively(true);

                        landebahnFrei[f.bahn] = false;

                        f.freigabeFlag = false;
                        f.freigabeTime = 0.0f;

                        f.mode = 4;
                    }
                }
            } /* mode 3 - warten auf Abflug */
            else if (f.mode == 4)
            {
                // A disabled departure player counts as finished, as does one that has reached its
                // end.
                if (f.abflugPlayerAusparken.enabled == false)
                {
                    f.mode = 5;
                }
                else if (f.abflugPlayerAusparken.EndReached())
                {
                    f.mode = 5;
                }
            } /* mode 4 - Abflug und ausgeparkt? */
            else if (f.mode == 5)
            {
                // Frees the runway 20 seconds after leaving mode 4. After that the record stays in
                // mode 5 with freigabeFlag true, so each normal plane arrives and departs once per
                // scene.
                if (f.freigabeFlag == false)
                {
                    f.freigabeTime += Time.deltaTime;
                    if (f.freigabeTime >= 20.0f)
                    {
                        f.freigabeFlag = true;
                        landebahnFrei[f.bahn] = true;
                        RollFeldSperren();
                    }
                }
            } /* mode 5 - ausgeparkt, Freigabe prüfen */
            else if (f.mode == 100)
            {
                // Waits for the landing animation to stop so that the fan reference points are at
                // their final place before they are copied.
                if (f.anflugAnim.isPlaying == false)
                {
                    // Only x and z are handed over, giving the ground positions for the three
                    // fans.
                    GameGlobals.fahrwerk_vorne_xpos = f.luefterVorne.position.x;
                    GameGlobals.fahrwerk_vorne_zpos = f.luefterVorne.position.z;

                    GameGlobals.fahrwerk_links_xpos = f.luefterHintenLinks.position.x;
                    GameGlobals.fahrwerk_links_zpos = f.luefterHintenLinks.position.z;

                    GameGlobals.fahrwerk_rechts_xpos = f.luefterHintenRechts.position.x;
                    GameGlobals.fahrwerk_rechts_zpos = f.luefterHintenRechts.position.z;

                    // All markers start hidden. Mode 101 decides what to show each frame from the
                    // placement flags.
                    luefterRotVorneRenderer.enabled = false;
                    luefterRotHintenLinksRenderer.enabled = false;
                    luefterRotHintenRechtsRenderer.enabled = false;

                    luefterGruenVorneRenderer.enabled = false;
                    luefterGruenHintenLinksRenderer.enabled = false;
                    luefterGruenHintenRechtsRenderer.enabled = false;

                    GameGlobals.fahrwerk_mission_playable = true;

                    f.mode = 101;
                }
            } /* mode 100 - Flugzeug gelandet und steht, spielbare Mission? */
            else if (f.mode == 101)
            {
                // When the mission reports done, the markers are hidden and the plane continues as
                // in mode 1: parking player on, release timer restarted, mode 2.
                if (GameGlobals.fahrwerk_mission_done)
                {
                    luefterRotVorneRenderer.enabled = false;
                    luefterRotHintenLinksRenderer.enabled = false;
                    luefterRotHintenRechtsRenderer.enabled = false;

                    luefterGruenVorneRenderer.enabled = false;
                    luefterGruenHintenLinksRenderer.enabled = false;
                    luefterGruenHintenRechtsRenderer.enabled = false;

                    f.freigabeFlag = false;
                    f.freigabeTime = 0.0f;
                    f.anflugPlayerEinparken.enabled = true;
                    f.mode = 2;
                }
                else
                {

                    // Each fan shows exactly one marker: green once placed, red until then.
                    // Without show_positions both markers are hidden.
                    if (GameGlobals.fahrwerk_mission_show_positions)
                    {
                        if (GameGlobals.luefter_vorne_placed)
                        {
                            luefterRotVorneRenderer.enabled = false;
                            luefterGruenVorneRenderer.enabled = true;
                        }
                        else
                        {
                            luefterRotVorneRenderer.enabled = true;
                            luefterGruenVorneRenderer.enabled = false;
                        }

                        if (GameGlobals.luefter_links_placed)
                        {
                            luefterRotHintenLinksRenderer.enabled = false;
                            luefterGruenHintenLinksRenderer.enabled = true;
                        }
                        else
                        {
                            luefterRotHintenLinksRenderer.enabled = true;
                            luefterGruenHintenLinksRenderer.enabled = false;
                        }

                        if (GameGlobals.luefter_rechts_placed)
                        {
                            luefterRotHintenRechtsRenderer.enabled = false;
                            luefterGruenHintenRechtsRenderer.enabled = true;
                        }
                        else
                        {
                            luefterRotHintenRechtsRenderer.enabled = true;
                            luefterGruenHintenRechtsRenderer.enabled = false;
                        }
                    }
                    else
                    {
                        luefterRotVorneRenderer.enabled = false;
                        luefterRotHintenLinksRenderer.enabled = false;
                        luefterRotHintenRechtsRenderer.enabled = false;

                        luefterGruenVorneRenderer.enabled = false;
                        luefterGruenHintenLinksRenderer.enabled = false;
                        luefterGruenHintenRechtsRenderer.enabled = false;
                    }

                    // Each frame the markers are moved onto the fan reference points, lifted 0.02
                    // units above them, and spun about their up axis at 30 degrees per second,
                    // regardless of whether they are visible.
                    Vector3 offset = new Vector3(0.0f, 0.02f, 0.0f);
                    luefterRotVorne.transform.position = f.luefterVorne.position + offset;
                    luefterRotHintenLinks.transform.position = f.luefterHintenLinks.position + offset;
                    luefterRotHintenRechts.transform.position = f.luefterHintenRechts.position + offset;

                    luefterRotVorne.transform.Rotate(Vector3.up, 30.0f * Time.deltaTime);
                    luefterRotHintenLinks.transform.Rotate(Vector3.up, 30.0f * Time.deltaTime);
                    luefterRotHintenRechts.transform.Rotate(Vector3.up, 30.0f * Time.deltaTime);

                    luefterGruenVorne.transform.position = f.luefterVorne.position + offset;
                    luefterGruenHintenLinks.transform.position = f.luefterHintenLinks.position + offset;
                    luefterGruenHintenRechts.transform.position = f.luefterHintenRechts.position + offset;

                    luefterGruenVorne.transform.Rotate(Vector3.up, 30.0f * Time.deltaTime);
                    luefterGruenHintenLinks.transform.Rotate(Vector3.up, 30.0f * Time.deltaTime);
                    luefterGruenHintenRechts.transform.Rotate(Vector3.up, 30.0f * Time.deltaTime);
                }
            } /* mode 101 - während der Mission */
            else if (f.mode == 200)
            {
                // Once the plane has stopped, the fire mission is made playable.
                if (f.anflugAnim.isPlaying == false)
                {
                    GameGlobals.burning_mission_playable = true;
                    f.mode = 201;
                }
            } /* mode 200 - Flugzeug gelandet und steht, spielbare Mission? */
            else if (f.mode == 201)
            {
                // When the fire mission is done, its done flag is cleared and the plane resumes
                // the normal flow at mode 2.
                if (GameGlobals.burning_mission_done)
                {
                    f.freigabeFlag = false;
                    f.freigabeTime = 0.0f;
                    f.anflugPlayerEinparken.enabled = true;
                    GameGlobals.burning_mission_done = false;
                    f.mode = 2;
                }
            } /* mode 201 - während der Mission */
        }
    }

    /// <summary>
    /// Order per frame: chasing lights, aircraft state machines, then the clock. The planes
    /// therefore compare against the time from the previous frame.
    /// </summary>
    void Update()
    {
        rollfeld_befeuerung();
        UpdateFlugzeuge();
		
        // Whenever VisSky's minute differs from minutesLast, minutesLast advances by exactly one,
        // and each wrap past 59 adds an hour. timeHour therefore counts wraps since start and is
        // never reset. Example: VisSky going 59 then 0 moves minutesLast to 60, which becomes
        // hour+1 and 0. If VisSky jumps from 10 to 13, timeMinute shows 13 at once, while
        // minutesLast needs three frames to catch up.
        if (visky.time_minutes != minutesLast)
        {
            minutesLast++;
            while (minutesLast >= 60)
            {
                timeHour++;
                minutesLast -= 60;
            }
            timeMinute = visky.time_minutes;
        }
    }

    /// <summary>
    /// Depth-first search that checks the node itself before its children, in child order, and
    /// returns the first transform whose name matches, or null if there is none. current must not
    /// be null because its name is read first.
    /// </summary>
    public Transform FindRecursively(Transform current, string name)
    {
        if (current.name == name)
        {
            return current;
        }

        for (int i = 0; i < current.GetChildCount(); i++)
        {
            Transform t = FindRecursively(current.GetChild(i), name);
            if (t != null)
            {
                return t;
            }
        }

        return null;
    }

    /// <summary>
    /// Per-plane state shared by InitFlugzeuge and UpdateFlugzeuge. Normal and emergency records
    /// use different subsets of these fields.
    /// </summary>
    public class Flugzeug
    {
        /// <summary>
        /// State number: 0 waiting, 1 to 5 normal flow, 100/101 gear mission, 200/201 fire mission,
        /// 300 to 302 emergency, and 999 finished.
        /// </summary>
        public int mode;

        public GameGlobals.FLUGZEUG_TYP typ;
        /// <summary>
        /// Index into landebahnFrei, one of the BAHN_ constants.
        /// </summary>
        public int bahn;

        public GameObject anflugGO;
        public int anflugHour;
        public int anflugMinute;
        public Animation anflugAnim;
        public FlugzeugPlayer anflugPlayerEinparken;
        /// <summary>
        /// Runway end set from the name suffix. The approach value is the opposite end, and the
        /// glide-path lights and mission globals use it.
        /// </summary>
        public GameGlobals.UNFALLORT anflugUnfallort;

        public GameObject abflugGO;
        public int abflugHour;
        public int abflugMinute;
        public FlugzeugPlayer abflugPlayerAusparken;
        public GameGlobals.UNFALLORT abflugUnfallort;

        /// <summary>
        /// Counts seconds in modes 2 and 5. The flag is set once the 20-second release has
        /// happened, so the runway is not freed a second time.
        /// </summary>
        public bool freigabeFlag;
        public float freigabeTime;

        /// <summary>
        /// Fan reference points found under the approach hierarchy. Modes 100 and 101 read their
        /// world positions.
        /// </summary>
        public Transform luefterVorne;
        public Transform luefterHintenLinks;
        public Transform luefterHintenRechts;

        public bool notlandung;

        public GameObject bodyMain;
    }

    /// <summary>
    /// Writes the status into one of the glide-path light globals chosen by the runway end. Callers
    /// pass anflugUnfallort with 1..5 to switch the lights on and 0 to switch them off. UNFALLORT
    /// values not listed in the switch leave every global unchanged.
    /// </summary>
    private void SetGleitwinkelFeuerStatus(GameGlobals.UNFALLORT unfallort, int status)
    {
        switch (unfallort)
        {
            case GameGlobals.UNFALLORT.ROLLFELD_06:
                GameGlobals.gleitwinkel_feuer_status_rollfeld_24 = status;
                break;
            case GameGlobals.UNFALLORT.ROLLFELD_24:
                GameGlobals.gleitwinkel_feuer_status_rollfeld_06 = status;
                break;
            case GameGlobals.UNFALLORT.ROLLFELD_14L:
                GameGlobals.gleitwinkel_feuer_status_rollfeld_14l = status;
                break;
            case GameGlobals.UNFALLORT.ROLLFELD_14R:
                GameGlobals.gleitwinkel_feuer_status_rollfeld_32l = status;
                break;
            case GameGlobals.UNFALLORT.ROLLFELD_32L:
                GameGlobals.gleitwinkel_feuer_status_rollfeld_14r = status;
                break;
            case GameGlobals.UNFALLORT.ROLLFELD_32R:
                GameGlobals.gleitwinkel_feuer_status_rollfeld_32r = status;
                break;
        }

    }
}
