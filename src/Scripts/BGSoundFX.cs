/*
 * Plays a background sound whose volume follows the in-game clock that VisSky reports each frame,
 * in one of two inspector-set behaviours. With grillen set, a four-step mode cycle fades the sound
 * in over hour 20, holds it through the night and fades it out over hour 5. With eule set, the
 * sound plays from a random one of the positions gathered in Awake between hours 22 and 6. Awake
 * must collect those positions before Start destroys their parent object. Each frame the chosen
 * 0–1 factor is scaled by the global sfx volume and the source's starting volume.
 */
using UnityEngine;

public class BGSoundFX : MonoBehaviour {

    public bool grillen = false;
    public bool eule = false;
    private AudioSource soundfx;
    private float maxVolume;
    private float volume;
    private Vector3[] eulenPos;
    private int countEulenPos;
    private VisSky visky;
    private int mode;
    private GameObject eulenPositions;


    void Awake() {
        soundfx = gameObject.GetComponent<AudioSource>();
        // The volume set on the AudioSource is kept as the upper bound, and all later volumes are
        // fractions of it.
        maxVolume = soundfx.volume;
        soundfx.volume = GameGlobals.sfx_volume * maxVolume;
        volume = 1.0f;
        visky = GameObject.Find("VisSky").GetComponent<VisSky>();
        eulenPositions = GameObject.Find("SoundFXBG/eulenPos");
        if (eule) {
            countEulenPos = 0;
            // Children are counted first so the array can be sized exactly, then walked again in
            // the same order to copy their world positions.
            foreach (Transform child in eulenPositions.transform) {
                countEulenPos += 1;
            }
            eulenPos = new Vector3[countEulenPos];
            int count = 0;
            foreach (Transform child in eulenPositions.transform) {
                eulenPos[count] = child.transform.position;
                count += 1;
            }
        }
    }

    void Start() {
        if (eulenPositions != null) {
            // Unity runs every scene object's Awake before any Start, so each instance has copied
            // the marker positions before the shared marker object is removed here.
            Destroy(eulenPositions);
        }
    }

    void Update() {
        // nachts zirpende grillen
        if (grillen) {
            // mode starts at 0 and only moves 0→1→2→3→0, so each fade happens once per night.
            if (mode == 0) {
                if (visky.time_hour >= 20 && visky.time_hour < 21) {
                    volume = 0.0f;
                    mode = 1;
                }
            }
            else if (mode == 1) {
                if ( ! soundfx.isPlaying) {
                    soundfx.Play();
                }
                if (visky.time_hour < 21) {
                    // This is the fade-in across hour 20; at 20:30 the factor is 30/60 = 0.5.
                    volume = visky.time_minutes/60.0f;
                }
                else {
                    mode = 2;
                }
            }
            else if (mode == 2) {
                if ( ! soundfx.isPlaying) {
                    soundfx.Play();
                }
                // In mode 2 the volume keeps the last fade-in value until hour 5.
                if (visky.time_hour == 5) {
                    mode = 3;
                }
            }
            else {
                if ( ! soundfx.isPlaying) {
                    soundfx.Play();
                }
                if (visky.time_hour < 6) {
                    // This is the fade-out across hour 5; at 5:15 the factor is 45/60 = 0.75.
                    volume = (60.0f - visky.time_minutes)/60.0f;
                }
                else {
                    mode = 0;
                }
            }
        }
        else if (eule) {
            if (visky.time_hour >= 22 | visky.time_hour < 6) {
                if ( ! soundfx.isPlaying) {
                    // The int overload of Random.Range excludes the upper bound, so the index
                    // falls in 0..countEulenPos-1, and a new spot is picked only after the
                    // previous play has finished.
                    Vector3 pos = eulenPos[Random.Range(0, countEulenPos)];
                    gameObject.transform.position = pos;
                    soundfx.Play();
                }
            }
            volume = 1.0f;
        }

        // FAHREN mode cuts the sound to a quarter; with sfx_volume 1, maxVolume 0.8 and volume
        // 0.5, the result is 0.4 otherwise and 0.1 in FAHREN.
        if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN) {
            soundfx.volume = GameGlobals.sfx_volume * maxVolume * volume/4.0f;
        }
        else {
            soundfx.volume = GameGlobals.sfx_volume * maxVolume * volume;
        }
    }
}
