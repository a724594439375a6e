/*
 * Plays a two-stage sound sequence at up to six fixed speaker points near the player: a copy of
 * sfxBingBong at each speaker within 400 units, then, 1.8 s later, a clip from
 * durchsagenAudioClips at each speaker within 350 units, then a 10 s pause. Awake reads the
 * speaker positions from child markers and finds the sound templates and MainCamera. Update runs a
 * three-state machine on mode, with timer as the countdown for the current state. If no speaker is
 * in range at either stage, it goes back to waiting a random 5 to 30 s.
 */
using UnityEngine;

public class TerminalDurchsagen: MonoBehaviour {

	public AudioClip[] durchsagenAudioClips = null;
	GameObject sfxBingBong = null;
	GameObject sfxDurchsage = null;
	
	/// <summary>
	/// Copied from the position_01 to position_06 children in Awake, after which the markers are
	/// destroyed, so this array is the only record of the speaker points.
	/// </summary>
	Vector3[] speakerPositions = null;
	/// <summary>
	/// 0 waits for the next sequence, 1 waits after the chime before the clip, 2 is the cooldown
	/// after the clip.
	/// </summary>
	public int mode = 0;
	public float timer = 0.0f;
	
	GameObject player = null;
	private int MAX_SPEAKER = 6;
	
	private void Awake() {
		sfxBingBong = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_terminal_bingbong").gameObject;
		sfxDurchsage = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_terminal_durchsage").gameObject;
		
		speakerPositions = new Vector3[MAX_SPEAKER];
		speakerPositions[0] = transform.Find("position_01").position;
		speakerPositions[1] = transform.Find("position_02").position;
		speakerPositions[2] = transform.Find("position_03").position;
		speakerPositions[3] = transform.Find("position_04").position;
		speakerPositions[4] = transform.Find("position_05").position;
		speakerPositions[5] = transform.Find("position_06").position;
		// Destroy takes effect at the end of the frame, and the positions were already copied
		// above.
		Destroy(transform.Find("position_01").gameObject);
		Destroy(transform.Find("position_02").gameObject);
		Destroy(transform.Find("position_03").gameObject);
		Destroy(transform.Find("position_04").gameObject);
		Destroy(transform.Find("position_05").gameObject);
		Destroy(transform.Find("position_06").gameObject);
		
		player = GameObject.Find("MainCamera");
		
		mode = 0;
		// The first sequence starts 5 to 30 s after Awake.
		timer = Random.Range(5f, 30f);
	}
	
	private void Update () {
		if (mode == 0) {
			timer -= Time.deltaTime;
			if (timer <= 0f) {
				int count = 0;
				for (int i=0; i<MAX_SPEAKER; ++i) {
					float speakerDist = Vector3.Distance(player.transform.position, speakerPositions[i]);

					// The chime radius (400) is larger than the clip radius (350), so a speaker
					// 370 units away plays only the chime.
					if (speakerDist < 400f) {
						++count;
						GameObject go = (GameObject)Instantiate(sfxBingBong);
						go.transform.parent = gameObject.transform;
						go.transform.position = speakerPositions[i];
						
						// The copy is parented to this object, placed at the speaker, and
						// activated only after positioning.
						go.active = true;
					}
				}
				if (count == 0) {
					timer = Random.Range(5f, 30f);
					mode = 0;
				} else {
					timer = 1.8f;
					mode = 1;
				}
			}
		} else if (mode == 1) {
			timer -= Time.deltaTime;
			if (timer <= 0f) {
				// The integer Random.Range excludes its maximum, so normal play picks indices 0 to
				// 24 and index 25 is reserved for any alarm state; the array must hold at least 26
				// clips.
				AudioClip ac = durchsagenAudioClips[Random.Range(0, 25)];
				if(GameGlobals.alarmState != GameGlobals.AlarmState.KEIN_ALARM) {
					ac = durchsagenAudioClips[25];
				}
				int count = 0;
				for (int i=0; i<MAX_SPEAKER; ++i) {
					float speakerDist = Vector3.Distance(player.transform.position, speakerPositions[i]);

					if (speakerDist < 350f) {
						++count;
						GameObject go = (GameObject)Instantiate(sfxDurchsage);
						go.transform.parent = gameObject.transform;
						go.transform.position = speakerPositions[i];
						go.GetComponent<AudioSource>().clip = ac;

						go.active = true;
					}
				}
				// If the player moved away during the 1.8 s gap, no clip plays and the wait
				// restarts.
				if (count == 0) {
					timer = Random.Range(5f, 30f);
					mode = 0;
				} else {
					timer = 10f;
					mode = 2;
				}
			} 
		} else if (mode == 2) {
			timer -= Time.deltaTime;
			if (timer <= 0f) {
				mode = 0;
				timer = Random.Range(5f, 30f);
			}
		} 
	}
}
