/*
 * Spawns fence-hole markers at random child "lochpos" positions and lets the player, while
 * driving, report each hole by pressing F within 30 units of it. Awake clones the "ausrufezeichen"
 * child five times, then destroys the last one to three clones, so two to four holes remain.
 * Update runs a two-state machine. Mode 0 detects and reports holes. Mode 1 waits for the player's
 * voice clip to finish, then plays the control-station reply. GameGlobals carries the active flag,
 * the remaining-hole count and the score.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Zaunkontrolle : MonoBehaviour
{
    public int MAX_LOECHER = 5;
    private GameObject[] loch;
    private bool[] lochStatus;
    private Vector3[] lochPos;

    private GameObject ausrufezeichen;
    private GameObject fahrzeug;
    private HUDDisplay hudDisplay;
    private GameObject sfxVocal;
    private GameObject vocal;

    private int mode;

    public AudioClip[] vocalListSpieler;
    public AudioClip vocalLeitstand;

    private int loecherErzeugt;

    void Awake()
    {
        loch = new GameObject[MAX_LOECHER];
        lochStatus = new bool[MAX_LOECHER];

        ausrufezeichen = transform.Find("ausrufezeichen").gameObject;
        fahrzeug = GameObject.Find("Fahrzeuge_Spieler/Florian1_Einsatzleitung");
        hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
        sfxVocal = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_vocal").gameObject;

        // The first pass counts the markers so that lochPos can be sized exactly; the second pass
        // copies their local positions and removes the marker objects.
        int anz = 0;
        foreach (Transform t in transform)
        {
            if (t.name == "lochpos")
                ++anz;
        }
        lochPos = new Vector3[anz];
        int n = 0;
        foreach (Transform t in transform)
        {
            if (t.name == "lochpos")
            {
                lochPos[n] = t.transform.localPosition;
                Destroy(t.gameObject);
                ++n;
            }
        }

        // Picks a random start position, then steps 9 to 17 slots ahead for each hole. A step that
        // passes the end resets to 0 rather than wrapping around, so with anz=40, 35+12=47 becomes
        // 0.
        n = Random.Range(0, anz);
        for (int i = 0; i < 5; ++i)
        {
            loch[i] = (GameObject)Instantiate(ausrufezeichen);
            loch[i].transform.parent = gameObject.transform;
            loch[i].transform.localPosition = lochPos[n];
            loch[i].active = true;
            lochStatus[i] = true;

            n += Random.Range(9, 18);
            if (n >= anz)
                n = 0;
        }

        GameGlobals.zaunkontrolleActive = true;
        GameGlobals.zaunLoecherNichtGefunden = 5;

        // The template is destroyed only after all five clones have been made from it.
        Destroy(ausrufezeichen);

        // Removal always starts at the highest indices. For example, n=1 destroys loch[4] and
        // loch[3], which leaves holes 0 to 2 and a count of 3.
        n = Random.Range(0, 3);
        if (n == 0)
        {
            //1 Loch weniger zum Finden
            Destroy(loch[5 - 1]);
            --GameGlobals.zaunLoecherNichtGefunden;
        }
        else if (n == 1)
        {
            //2 Loecher weniger zum Finden
            Destroy(loch[5 - 1]);
            Destroy(loch[5 - 2]);
            GameGlobals.zaunLoecherNichtGefunden -= 2;
        }
        else
        {
            //3 Loecher weniger zum Finden
            Destroy(loch[5 - 1]);
            Destroy(loch[5 - 2]);
            Destroy(loch[5 - 3]);
            GameGlobals.zaunLoecherNichtGefunden -= 3;
        }

        mode = 0;

        // Because the removed holes are the last indices, Update only scans indices below this
        // count and never touches a destroyed slot.
        loecherErzeugt = GameGlobals.zaunLoecherNichtGefunden;
    }

    /// <summary>
    /// Compares squared distances, so no square root is needed; maxDist 30 means a squared distance
    /// below 900.
    /// </summary>
    private bool Distance(Vector3 pos1, Vector3 pos2, float maxDist)
    {
        float dx, dy, dz, dist;
        dx = pos1.x - pos2.x;
        dy = pos1.y - pos2.y;
        dz = pos1.z - pos2.z;
        dist = dx * dx + dy * dy + dz * dz;
        return (dist < maxDist * maxDist);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameGlobals.player_mode != GameGlobals.PLAYER_MODE.FAHREN)
            return;

        if (mode == 0)
        {
            // The prompt is cleared every frame and set again only while the vehicle is near a
            // remaining hole.
            hudDisplay.showF1Button = false;
            for (int i = 0; i < loecherErzeugt; ++i)
            {
                if (lochStatus[i])
                {
                    if (Distance(fahrzeug.transform.position, loch[i].transform.position, 30))
                    {
                        hudDisplay.helpText = "ID_HELP_ZAUNKONTROLLE";
                        hudDisplay.showF1Button = true;

                        if (Input.GetKeyDown(KeyCode.F))
                        {
                            //vocal
                            vocal = (GameObject)Instantiate(sfxVocal);
                            vocal.transform.parent = fahrzeug.transform;
                            vocal.transform.localPosition = Vector3.zero;
                            vocal.GetComponent<AudioSource>().clip = vocalListSpieler[Random.Range(0, vocalListSpieler.Length)];
                            vocal.active = true;

                            Destroy(loch[i]);
                            GameGlobals.zaunLoecherNichtGefunden -= 1;
                            lochStatus[i] = false;

                            // Switching to mode 1 stops further holes from being reported until
                            // the reply has played.
                            mode = 1;

                            GameGlobals.score += 50;

                            hudDisplay.showF1Button = false;

                        }
                        else
                        {
                            hudDisplay.interactionLochMarkierung = true;
                        }
                    }
                }
            }
        }
        else if (mode == 1)
        {
            //warte, bis vocal fertig
            if (vocal == null)
            {
                vocal = (GameObject)Instantiate(sfxVocal);
                vocal.transform.parent = fahrzeug.transform;
                vocal.transform.localPosition = Vector3.zero;
                vocal.GetComponent<AudioSource>().clip = vocalLeitstand;
                vocal.active = true;

                //zaunkontrolle fertig
                mode = 0;
                // The whole component is deactivated once the last hole has been reported.
                if (GameGlobals.zaunLoecherNichtGefunden == 0)
                    gameObject.active = false;
            }
        }
    }
}
//class Zaunkontrolle
