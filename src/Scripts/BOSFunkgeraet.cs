/*
 * Drives a device's orange LED and random radio sounds. A countdown switches the LED between a
 * short lit phase and a longer dark phase, and the second material is recoloured every frame. A
 * separate timer periodically clones one of two sound templates under DynamicSoundEffects, but
 * only while the player is in FAHREN mode and the in-vehicle camera is enabled.
 */
using UnityEngine;

public class BOSFunkgeraet : MonoBehaviour {

    float ledOrangeCounter;
    bool ledOrangeStatus;
    Renderer objRenderer;

    GameObject dynamicSoundFX;
    GameObject sfxFunk1;
    GameObject sfxFunk2;
    float funkSfxTimer;

    VehicleInsideCamera vehicleInsideCamera;

    void Awake () {
        // Starting at zero makes the first Update switch the LED on at once.
        ledOrangeCounter = 0.0f;
        ledOrangeStatus = false;
        objRenderer = gameObject.GetComponent<Renderer>();

        dynamicSoundFX = GameObject.Find("DynamicSoundEffects");
        sfxFunk1 = dynamicSoundFX.transform.Find("sfx_funk1").gameObject;
        sfxFunk2 = dynamicSoundFX.transform.Find("sfx_funk2").gameObject;
        funkSfxTimer = Random.Range(3.0f, 10.0f);
        vehicleInsideCamera = GameObject.Find("MainCamera").GetComponent<VehicleInsideCamera>();
    }

    void Update () {
        ledOrangeCounter -= Time.deltaTime*1.0f;
        if (ledOrangeCounter <= 0.0f) {
            ledOrangeStatus = ! ledOrangeStatus;
            if (ledOrangeStatus) {
                // The LED is lit for 0.05–0.1 s, then dark for 0.4–0.8 s.
                ledOrangeCounter = Random.Range(0.05f, 0.1f);
            }
            else {
                ledOrangeCounter = Random.Range(0.4f, 0.8f);
            }

        }
        Color c;
        if ( ! ledOrangeStatus) {
            c = new Color(0.2f, 0.2f, 0.2f, 1.0f);
        }
        else {
            c = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        // The colour is set on the material at index 1, so the renderer needs at least two
        // materials.
        objRenderer.materials[1].SetColor("_Color", c);

        funkSfxTimer -= Time.deltaTime;
        if (funkSfxTimer < 0.0f) {
            // The timer is reset whether or not a sound is spawned, so a sound can follow at most
            // 9 s after the conditions start to hold.
            funkSfxTimer = Random.Range(3.0f, 9.0f);
            if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN && vehicleInsideCamera.enabled) {
                // The int overload returns 0 or 1, picking each template with equal chance; the
                // clone is then reparented under DynamicSoundEffects and activated.
                if (Random.Range(0, 2) == 0) {
                    GameObject sfx = (GameObject) Instantiate(sfxFunk1);
                    sfx.transform.parent = dynamicSoundFX.transform;
                    sfx.active = true;
                }
                else {
                    GameObject sfx = (GameObject) Instantiate(sfxFunk2);
                    sfx.transform.parent = dynamicSoundFX.transform;
                    sfx.active = true;
                }
            }
        }
    }
}
