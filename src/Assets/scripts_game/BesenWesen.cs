/*
 * Animates a closet creature. When the player stands near the door while walking with interaction
 * enabled, pressing F swings the door open and plays three sound effects in turn. The eyes spin
 * while the middle sound plays, then the door closes and a one-second pause follows before it can
 * be triggered again. Update advances the mode state machine one step per frame, then writes the
 * door and eye angles to their transforms. Each sound is cloned from a template, and the next
 * phase starts once that clone is gone (sound compares equal to null).
 */
using UnityEngine;

public class BesenWesen : MonoBehaviour {
	
	private Transform augeLinks;
	private Transform augeRechts;
	private Transform tuere;
	private GameObject sfxSpindTuereAuf;
	private GameObject sfxSpindOffen;
	private GameObject sfxSpindTuereZu;
	private GameObject sound;
	private GameObject player;
	
	private float tuereAngle;
	private float augeLinksAngle;
	private float augeRechtsAngle;
	private int mode; // 0 = wartet, 1 = tuere oeffnet sich, 2 = wartet auf ende audiofile, 3 = augen blitzen, 4 = tuere schließt sich, 5 = counter nach schließen
	
	private float counter;
	private HUDDisplay hudDisplay;
	
	void Awake(){
		mode = 0;
		tuereAngle = 0.0f;
		augeLinksAngle = 0.0f;
		augeRechtsAngle = 0.0f;
		sfxSpindTuereAuf = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_besenWesenTuereAuf").gameObject;
		sfxSpindOffen = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_besenWesenOffen").gameObject;
		sfxSpindTuereZu = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_besenWesenTuereZu").gameObject;
		
		augeLinks = transform.Find("auge_links");
		augeRechts = transform.Find("auge_rechts");
		tuere = transform.Find("tuere");
		
		player = GameObject.Find("Player");
		
		hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
	}
	
	void Update () {
		// The return also skips the transform writes below, so any phase freezes mid-animation
		// while interaction is off or the player mode is not LAUFEN.
		if(!GameGlobals.playerInteractionEnabled | GameGlobals.player_mode != GameGlobals.PLAYER_MODE.LAUFEN){ return; }
		if(mode == 0){ // wartet
			// The squared-distance limit of 1.2 means a radius of about 1.095 units around the
			// door.
			if(((player.transform.position - tuere.position).sqrMagnitude) < 1.2f){
				if(Input.GetKeyDown(KeyCode.F)){
					mode = 1;
					tuereAngle = 0.0f;
					sound = (GameObject)Instantiate(sfxSpindTuereAuf);
					sound.transform.position = tuere.position;
					sound.active = true;
				}else{
					hudDisplay.interactionHand = true;
				}
			}
		}else if(mode == 1){ // tuer oeffnet sich
			// The door opens at 65 degrees per second, so reaching -95 takes about 1.46 s. The
			// clamp stops it from overshooting.
			tuereAngle -= Time.deltaTime * 65.0f; if(tuereAngle <= -95.0f){ tuereAngle = -95.0f; mode = 2; }
		}else if(mode == 2){ // wartet auf ende audiofile
			if(sound == null){ mode = 3; sound = (GameObject)Instantiate(sfxSpindOffen); sound.transform.position = tuere.position; sound.active = true; }
		}else if(mode == 3){ // augen blitzen
			// These angles are never reset, so the eyes stay wherever they stopped after the
			// middle sound ends.
			augeLinksAngle += Time.deltaTime * 580.0f; augeRechtsAngle -= Time.deltaTime * 710.0f;
			if(sound == null){ mode = 4; sound = (GameObject)Instantiate(sfxSpindTuereZu); sound.transform.position = tuere.position; sound.active = true; }
		}else if(mode == 4){ // tuere schließt sich
			// The door closes from -95 at 120 degrees per second, which takes about 0.79 s.
			tuereAngle += Time.deltaTime * 120.0f; if(tuereAngle >= 0.0f){ tuereAngle = 0.0f; mode = 5; counter = 1.0f; }
		}else if(mode == 5){ // counter nach schließen
			// Mode 0 accepts a new F press only after this one-second hold.
			counter -= Time.deltaTime; if(counter < 0.0f){ mode = 0; }
		}
		
		augeLinks.localEulerAngles = new Vector3(0.0f, 0.0f, augeLinksAngle);
		augeRechts.localEulerAngles = new Vector3(0.0f, 0.0f, augeRechtsAngle);
		tuere.localEulerAngles = new Vector3(0.0f, tuereAngle, 0.0f);
	}
}
