/*
 * Runs a filling station of one of two kinds: TANKSTELLE fills the current player vehicle's fuel
 * and drives two five-ring counters, and WASSERTANKSTELLE fills its water. Each frame Update
 * checks that a player vehicle is within 8 units and the player is on foot within 2.5 units. While
 * E is held and the level is below its maximum, it raises the level in GameGlobals, clamps it and
 * starts one sound instance. Releasing E, reaching the maximum or stepping out of range stops and
 * destroys that instance. Update only computes the ring angles, and LateUpdate writes them to both
 * counters.
 */
using UnityEngine;

public class Tankstelle : MonoBehaviour {
	
	public enum TANKSTELLENTYP
	{
		TANKSTELLE,
		WASSERTANKSTELLE
	}
	public TANKSTELLENTYP tankstellentyp = TANKSTELLENTYP.TANKSTELLE;
	public bool displayOwnIcon = true;
	
	private MinimapControl minimapControl;
	private HUDDisplay hudDisplay;
	private GameObject player;
	
	private GameObject zaehlwerk1_ring1;
	private GameObject zaehlwerk1_ring2;
	private GameObject zaehlwerk1_ring3;
	private GameObject zaehlwerk1_ring4;
	private GameObject zaehlwerk1_ring5;
	private GameObject zaehlwerk2_ring1;
	private GameObject zaehlwerk2_ring2;
	private GameObject zaehlwerk2_ring3;
	private GameObject zaehlwerk2_ring4;
	private GameObject zaehlwerk2_ring5;
	
	private float ring1_angle;
	private float ring2_angle;
	private float ring3_angle;
	private float ring4_angle;
	private float ring5_angle;
	private float ring1_baseangle;
	private float ring2_baseangle;
	private float ring3_baseangle;
	private float ring4_baseangle;
	private float ring1_offset;
	private float ring2_offset;
	private float ring3_offset;
	private float ring4_offset;
	
	private bool soundPlays;
	private GameObject DynamicSoundFX;
	private GameObject SoundFXKraftstoffTanken;
	private GameObject SoundFXWasserTanken;
	private GameObject SoundKraftstoffTanken;
	private GameObject SoundWasserTanken;
	private static GameObject volumeAppliedTemplate;

	
	void Awake () {
		// These lookups need HUD, HUD/minimap, Player and DynamicSoundEffects objects in the
		// scene.
		minimapControl = GameObject.Find("HUD/minimap").GetComponent<MinimapControl>();
		hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
		player = GameObject.Find("Player");
		
		// Counter rings are only looked up for the fuel type; for the water type the ring fields
		// stay null, so LateUpdate repeats this type check.
		if(tankstellentyp == TANKSTELLENTYP.TANKSTELLE)
		{
			// Hole Referenzen auf benötigte Objekte
			zaehlwerk1_ring1 = transform.Find("zaehlwerk1/ring1").gameObject;
			zaehlwerk1_ring2 = transform.Find("zaehlwerk1/ring2").gameObject;
			zaehlwerk1_ring3 = transform.Find("zaehlwerk1/ring3").gameObject;
			zaehlwerk1_ring4 = transform.Find("zaehlwerk1/ring4").gameObject;
			zaehlwerk1_ring5 = transform.Find("zaehlwerk1/ring5").gameObject;
			zaehlwerk2_ring1 = transform.Find("zaehlwerk2/ring1").gameObject;
			zaehlwerk2_ring2 = transform.Find("zaehlwerk2/ring2").gameObject;
			zaehlwerk2_ring3 = transform.Find("zaehlwerk2/ring3").gameObject;
			zaehlwerk2_ring4 = transform.Find("zaehlwerk2/ring4").gameObject;
			zaehlwerk2_ring5 = transform.Find("zaehlwerk2/ring5").gameObject;
			
			// Setze benötigte Variablen auf Anfangswerte
			ring1_angle = 0.0f;
			ring2_angle = 0.0f;
			ring3_angle = 0.0f;
			ring4_angle = 0.0f;
			ring5_angle = 0.0f;
			ring1_baseangle = 0.0f;
			ring2_baseangle = 0.0f;
			ring3_baseangle = 0.0f;
			ring4_baseangle = 0.0f;
			ring1_offset = 0.0f;
			ring2_offset = 0.0f;
			ring3_offset = 0.0f;
			ring4_offset = 0.0f;
		}
		
		DynamicSoundFX = GameObject.Find("DynamicSoundEffects");
		SoundFXKraftstoffTanken = DynamicSoundFX.transform.Find("sfx_kraftstoff_tanken").gameObject;
		SoundFXWasserTanken = DynamicSoundFX.transform.Find("sfx_wasser_tanken").gameObject;
		
		// The static field is shared by every Tankstelle, so the template volumes are scaled by
		// sfx_volume once per template object, not once per station. Example: a volume of 0.8 with
		// sfx_volume 0.5 becomes 0.4 and stays 0.4 as more stations wake. A different template
		// object triggers the scaling again.
		if (volumeAppliedTemplate != SoundFXKraftstoffTanken)
		{
			volumeAppliedTemplate = SoundFXKraftstoffTanken;
			SoundFXKraftstoffTanken.GetComponent<AudioSource>().volume = SoundFXKraftstoffTanken.GetComponent<AudioSource>().volume * GameGlobals.sfx_volume;
			SoundFXWasserTanken.GetComponent<AudioSource>().volume = SoundFXWasserTanken.GetComponent<AudioSource>().volume * GameGlobals.sfx_volume;
		}
		
		soundPlays = false;
	}
	
	/// <summary>
	/// Strict squared-distance comparison, with no square root taken.
	/// </summary>
	bool Distance(Vector3 pos1, Vector3 pos2, float maxDist) {
		float dist = (pos1.x - pos2.x) * (pos1.x - pos2.x) +
					 (pos1.y - pos2.y) * (pos1.y - pos2.y) +
					 (pos1.z - pos2.z) * (pos1.z - pos2.z);
		return dist < maxDist * maxDist;
	}
	
	
	void Start () {
		// The flag passed to createIconTankstelle is true for fuel stations and false for water
		// stations.
		if(tankstellentyp == TANKSTELLENTYP.TANKSTELLE)
		{
			if(displayOwnIcon)
			{
				minimapControl.createIconTankstelle(true,this.gameObject.transform.position);
			}
		}
		else
		{
			if(displayOwnIcon)
			{
				minimapControl.createIconTankstelle(false,this.gameObject.transform.position);
			}
		}
	}
	
	
	void Update () {
		// Returns when player_vehicle is -1, before it is used as an index into the GameGlobals
		// lists below.
		if (GameGlobals.player_vehicle == -1) return;
		
		if(tankstellentyp == TANKSTELLENTYP.TANKSTELLE)
		{
			// Both ranges are measured from the station's own position: the vehicle must be within
			// 8 units and the player within 2.5.
			if (Distance(GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].transform.position, this.gameObject.transform.position, 8.0f)) {
				if (Distance(player.transform.position, this.gameObject.transform.position, 2.5f) &&
					GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN) {
					
					// GetKey rather than GetKeyDown, so filling goes on every frame while E is
					// held, and it stops once the level equals the maximum because the comparison
					// is strict.
					if (Input.GetKey(KeyCode.E) && GameGlobals.fahrzeugTankstand[GameGlobals.player_vehicle] < GameGlobals.fahrzeugTankstandMax[GameGlobals.player_vehicle])
					{
						hudDisplay.tankanzeigeActive = true;
						
						// Sound abspielen
						if(!soundPlays)
						{
							// The template is cloned and placed at this station; soundPlays keeps
							// it to one clone while filling goes on.
							SoundKraftstoffTanken = (GameObject)GameObject.Instantiate(SoundFXKraftstoffTanken);
							SoundKraftstoffTanken.transform.parent = DynamicSoundFX.transform;
							SoundKraftstoffTanken.transform.position = this.gameObject.transform.position;
							SoundKraftstoffTanken.active = true;
							SoundKraftstoffTanken.GetComponent<AudioSource>().Play();
							
							soundPlays = true;
						}
						
						// Adds 4000/3600, about 1.11 units per second, then clamps to the maximum
						// so that a long frame cannot overshoot.
						GameGlobals.fahrzeugTankstand[GameGlobals.player_vehicle] += Time.deltaTime * 4000.0f / 3600.0f;
						if (GameGlobals.fahrzeugTankstand[GameGlobals.player_vehicle] >= GameGlobals.fahrzeugTankstandMax[GameGlobals.player_vehicle]) {
							GameGlobals.fahrzeugTankstand[GameGlobals.player_vehicle] = GameGlobals.fahrzeugTankstandMax[GameGlobals.player_vehicle];
						}
						
						// Update Zaehlwerk
						ring5_angle += Time.deltaTime * 4000.0f;
						// ring5 turns 4000° per second, matching the 4000 in the fill rate, so one
						// full turn equals 0.1 units of fuel. Within its last 36° a ring drags the
						// next ring along by the same offset; for example, ring5 at 340° gives
						// ring4_offset 16°. When a ring passes 360° it wraps and the next ring's
						// base angle advances one 36° step.
						if (ring5_angle >= 324.0f && ring5_angle < 360.0f) {
							ring4_offset = (ring5_angle - 324.0f) % 36.0f;
						} else if (ring5_angle >= 360.0f) {
							ring5_angle -= 360.0f;
							ring4_offset = 0.0f;
							ring4_baseangle += 36.0f;
						}
						
						ring4_angle = ring4_baseangle + ring4_offset;
						// ring4 to ring2 repeat the same carry, but they reset to exactly 0 when
						// passing 360. ring1 has no carry of its own, so its base angle keeps
						// growing by 36° per ring2 turn.
						if (ring4_angle >= 324.0f && ring4_angle < 360.0f) {
							ring3_offset = (ring4_angle - 324.0f) % 36.0f;
						} else if (ring4_angle >= 360.0f) {
							ring4_offset = 0.0f;
							ring4_baseangle = 0.0f;
							ring4_angle = 0.0f;
							ring3_offset = 0.0f;
							ring3_baseangle += 36.0f;
						}
						
						ring3_angle = ring3_baseangle + ring3_offset;
						if (ring3_angle >= 324.0f && ring3_angle < 360.0f) {
							ring2_offset = (ring3_angle - 324.0f) % 36.0f;
						} else if (ring3_angle >= 360.0f) {
							ring3_offset = 0.0f;
							ring3_baseangle = 0.0f;
							ring3_angle = 0.0f;
							ring2_offset = 0.0f;
							ring2_baseangle += 36.0f;
						}
						
						ring2_angle = ring2_baseangle + ring2_offset;
						if (ring2_angle >= 324.0f && ring2_angle < 360.0f) {
							ring1_offset = (ring2_angle - 324.0f) % 36.0f;
						} else if (ring2_angle >= 360.0f) {
							ring2_offset = 0.0f;
							ring2_baseangle = 0.0f;
							ring2_angle = 0.0f;
							ring1_offset = 0.0f;
							ring1_baseangle += 36.0f;
						}
						
						ring1_angle = ring1_baseangle + ring1_offset;
					} else {
						// Set every frame the player is in range without filling, including when
						// the tank is already full.
						hudDisplay.interactionTankstelleKraftstoff = true;
						hudDisplay.tankanzeigeActive = false;
						
						if(soundPlays)
						{
							soundPlays = false;
							SoundKraftstoffTanken.GetComponent<AudioSource>().Stop();
							Destroy(SoundKraftstoffTanken);
						}
					}
				}
				else
				{
					// Sound Stoppen
					if(soundPlays)
					{
						soundPlays = false;
						SoundKraftstoffTanken.GetComponent<AudioSource>().Stop();
						Destroy(SoundKraftstoffTanken);
					}
				}
			} else {
				// Once the vehicle is more than 8 units away, every counter angle returns to zero,
				// so the next fill starts the counters from zero.
				ring1_baseangle = 0.0f;
				ring2_baseangle = 0.0f;
				ring3_baseangle = 0.0f;
				ring4_baseangle = 0.0f;
				ring1_offset = 0.0f;
				ring2_offset = 0.0f;
				ring3_offset = 0.0f;
				ring4_offset = 0.0f;
				
				ring1_angle = 0.0f;
				ring2_angle = 0.0f;
				ring3_angle = 0.0f;
				ring4_angle = 0.0f;
				ring5_angle = 0.0f;
			}
		} else {
			// Fahrzeug kann nicht beim Mond bzw. in der Kartoffel betankt werden
			if (GameGlobals.player_vehicle == GameGlobals.F01_ELF) return;
			if (GameGlobals.player_vehicle == GameGlobals.F02_NAW) return;
			if (GameGlobals.player_vehicle == GameGlobals.F03_RTW) return;
			if (GameGlobals.player_vehicle == GameGlobals.F09_DREHLEITER) return;
			
			if (Distance(GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].transform.position, this.gameObject.transform.position, 8.0f)) {
				if (Distance(player.transform.position, this.gameObject.transform.position, 2.5f) &&
					GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN) {
					
					// Water fills at 400 units per second with the same clamp, and no counter is
					// driven for this type.
					if (Input.GetKey(KeyCode.E) && GameGlobals.wasserfuellstand[GameGlobals.player_vehicle] < GameGlobals.wasserfuellstandMax[GameGlobals.player_vehicle])
					{
						hudDisplay.wasserstandanzeigeTankenActive = true;
						
						// Sound abspielen
						if(!soundPlays)
						{
							SoundWasserTanken = (GameObject)GameObject.Instantiate(SoundFXWasserTanken);
							SoundWasserTanken.transform.parent = DynamicSoundFX.transform;
							SoundWasserTanken.transform.position = this.gameObject.transform.position;
							SoundWasserTanken.active = true;
							SoundWasserTanken.GetComponent<AudioSource>().Play();
							
							soundPlays = true;
						}
						
						GameGlobals.wasserfuellstand[GameGlobals.player_vehicle] += Time.deltaTime * 400.0f;
						if (GameGlobals.wasserfuellstand[GameGlobals.player_vehicle] >= GameGlobals.wasserfuellstandMax[GameGlobals.player_vehicle]) {
							GameGlobals.wasserfuellstand[GameGlobals.player_vehicle] = GameGlobals.wasserfuellstandMax[GameGlobals.player_vehicle];
						}
					} else {
						hudDisplay.interactionTankstelleWasser = true;
						hudDisplay.wasserstandanzeigeTankenActive = false;
						
						if(soundPlays)
						{
							soundPlays = false;
							SoundWasserTanken.GetComponent<AudioSource>().Stop();
							Destroy(SoundWasserTanken);
						}
					}
				}
				else
				{
					// Sound Stoppen
					if(soundPlays)
					{
						soundPlays = false;
						SoundWasserTanken.GetComponent<AudioSource>().Stop();
						Destroy(SoundWasserTanken);
					}
				}
			}
		}
	}
	
	// Update Zaehlwerk
	void LateUpdate () {
		// Both counters show the same five angles; LateUpdate applies the values this frame's
		// Update computed.
		if(tankstellentyp == TANKSTELLENTYP.TANKSTELLE)
		{
			zaehlwerk1_ring1.transform.localEulerAngles = new Vector3(ring1_angle, 0.0f, 0.0f);
			zaehlwerk1_ring2.transform.localEulerAngles = new Vector3(ring2_angle, 0.0f, 0.0f);
			zaehlwerk1_ring3.transform.localEulerAngles = new Vector3(ring3_angle, 0.0f, 0.0f);
			zaehlwerk1_ring4.transform.localEulerAngles = new Vector3(ring4_angle, 0.0f, 0.0f);
			zaehlwerk1_ring5.transform.localEulerAngles = new Vector3(ring5_angle, 0.0f, 0.0f);
			zaehlwerk2_ring1.transform.localEulerAngles = new Vector3(ring1_angle, 0.0f, 0.0f);
			zaehlwerk2_ring2.transform.localEulerAngles = new Vector3(ring2_angle, 0.0f, 0.0f);
			zaehlwerk2_ring3.transform.localEulerAngles = new Vector3(ring3_angle, 0.0f, 0.0f);
			zaehlwerk2_ring4.transform.localEulerAngles = new Vector3(ring4_angle, 0.0f, 0.0f);
			zaehlwerk2_ring5.transform.localEulerAngles = new Vector3(ring5_angle, 0.0f, 0.0f);
		}
	}
}
