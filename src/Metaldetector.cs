/*
 * Makes an object blink for four seconds after the walking player, or the robot's camera point,
 * comes within one unit of its "light" child. Awake caches the scene objects it needs and starts
 * dark. Each Update first shows the current status on the material and light, then runs a small
 * state machine: mode 0 waits for someone to come close, mode 1 blinks and counts down. Detection
 * and blinking run only while the player mode is LAUFEN or ROBOTER.
 */
using UnityEngine;

public class MetalDetector : MonoBehaviour {

	private GameObject alarmLight;	
	private GameObject player;
	private GameObject roboter;
	private GameObject sound;
	private GameObject alarmSoundFx;
	
	private int mode;
	private float counter;
	private float blinkTakt;
	private Color colorOff;
	private Color colorOn;
	private bool status;
	
	void Awake () {
		player = GameObject.Find("Player");
		roboter = GameObject.Find("Fahrzeuge_Spieler").transform.Find("ABC_Roboter/body_main/hauptachse/arm1/arm2/camera_pos").gameObject;
		alarmSoundFx = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_metalDetector").gameObject;
		alarmLight = this.transform.Find("light").gameObject;
		mode = 0;
		colorOff = new Color (0.25f, 0.25f, 0.25f, 1f);
		colorOn = new Color (1f, 1f, 1f, 1f);
		alarmLight.light.enabled = false;
		this.gameObject.transform.renderer.materials[0].color = colorOff;
		status = false;
	}
	
	// Update is called once per frame
	void Update () {
		// The status set in the previous frame is shown here, so a change made further down only
		// appears one frame later.
		if (status == true) {
			this.gameObject.transform.renderer.materials[0].color = colorOn;
			alarmLight.light.enabled = true;
		}
		else {
			this.gameObject.transform.renderer.materials[0].color = colorOff;
			alarmLight.light.enabled = false;
		}
		// Leaving these modes also pauses an alarm that is already running, with the light frozen
		// in whatever state it was in.
		if ((GameGlobals.player_mode != GameGlobals.PLAYER_MODE.LAUFEN) && (GameGlobals.player_mode != GameGlobals.PLAYER_MODE.ROBOTER)) return;
		if (mode == 0) {
			Vector3 spielerpos;
			if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN) {
				spielerpos = player.transform.position;
			} else {
				spielerpos = roboter.transform.position;
			}
			Vector3 alarmpos = alarmLight.transform.position;
			// Squared distance below 1 means within one unit. Mode 1 starts at once, so the sound
			// copy is made only once per approach.
			if ((spielerpos - alarmpos).sqrMagnitude < 1f) {
				mode = 1;
				sound = (GameObject)Instantiate(alarmSoundFx);
				sound.transform.position = alarmLight.transform.position;
				sound.active = true;
				blinkTakt = 0f;
				counter = 4f;
			}
		}
		else {
			if (mode == 1) {
				// blinkTakt wraps at 1 second. The light is on for its first half and off for the
				// second, so four seconds give four blinks.
				blinkTakt += Time.deltaTime*1f;
				if (blinkTakt >= 1f) blinkTakt = 0f;
				if (blinkTakt < 0.5f) {
					status = true;
				}
				else {
					status = false;
				}
				counter -= Time.deltaTime;
				if (counter < 0f) {
					status = false;
					mode = 0;
				}
			}
		}
	}
}
