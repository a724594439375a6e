/*
 * Drives the vehicle's three roll-up flaps (left, right and rear) and the on-foot interactions at
 * them, on top of the inherited AI vehicle behaviour. Each frame, Update first advances every
 * flap's four-mode state machine in rollklappenControll. That method turns the public start flags
 * into animation plays and sets the public Offen flags once a clip finishes. Then, only when the
 * AI driver is not driving and the player is walking with interaction enabled, Update reads keys
 * near each flap and either raises those start flags or changes GameGlobals equipment state. The
 * start flags are the hand-off between input handling and the state machine, and any code that
 * sets them gets the same open or close behaviour.
 */
using UnityEngine;

public class VehicleAIControllerTlfEinfach : VehicleAIController {
	
	/// <summary>
	/// Each becomes true only when an opening clip has finished (mode 2) and false when a closing
	/// clip finishes; equipment access in Update is gated on these rather than on the modes.
	/// </summary>
	public bool klappeLinksOffen = false;
	public bool klappeRechtsOffen = false;
	public bool klappeHintenOffen = false;
	
	/// <summary>
	/// One-shot requests read by rollklappenControll: each is honoured only while its flap is
	/// closed (mode 0) and is reset to false once the clip starts, so a request made in another
	/// mode stays pending.
	/// </summary>
	public bool klappeLinksStartOpenAnim = false;
	public bool klappeRechtsStartOpenAnim = false;
	public bool klappeHintenStartOpenAnim = false;
	
	/// <summary>
	/// Close requests, honoured only in mode 2; reset() sets them while a flap is still opening, so
	/// the close starts as soon as the open clip ends.
	/// </summary>
	public bool klappeLinksStartCloseAnim = false;
	public bool klappeRechtsStartCloseAnim = false;
	public bool klappeHintenStartCloseAnim = false;
	
	//0 = zu, 1 = öffnet gerade, 2 = auf, 3 = schließt gerade
	private int klappeLinksMode = 0;
	private int klappeRechtsMode = 0;
	private int klappeHintenMode = 0;
	
	/// <summary>
	/// Anchors used as centres for the player distance checks; they are looked up once in Awake,
	/// and a missing child name makes Find return null, so the .gameObject access throws.
	/// </summary>
	private GameObject position_klappe_links;
	private GameObject position_klappe_rechts;
	private GameObject position_klappe_hinten;
	private GameObject position_klappe_links_absperrhut;
	private GameObject position_klappe_links_besen_bindemittel;
	
	private GameObject cockpit;
	private GameObject beifahrer;
	
	/// <summary>
	/// Legacy Animation components that must contain clips named open and close.
	/// </summary>
	private Animation rollklappenAnimLinks;
	private Animation rollklappenAnimRechts;
	private Animation rollklappenAnimHinten;
	
		
	
	public override void Awake () {
					
		base.Awake();	
		
		position_klappe_links = (GameObject) transform.Find("position_klappe_links_absperrhut").gameObject;
		position_klappe_rechts = (GameObject) transform.Find("position_klappe_rechts").gameObject;
		position_klappe_hinten = (GameObject) transform.Find("position_klappe_hinten").gameObject;
		position_klappe_links_absperrhut = (GameObject) transform.Find("position_klappe_links_absperrhut").gameObject;
		position_klappe_links_besen_bindemittel = (GameObject) transform.Find("position_klappe_links_besen_bindemittel").gameObject;
		
		rollklappenAnimLinks = (Animation) transform.Find("body_main/anim_klappe_links").gameObject.GetComponent<Animation>();
		rollklappenAnimRechts = (Animation) transform.Find("body_main/anim_klappe_rechts").gameObject.GetComponent<Animation>();
		rollklappenAnimHinten = (Animation) transform.Find("body_main/anim_klappe_hinten").gameObject.GetComponent<Animation>();
		
		// These inherited sound fields are assigned after base.Awake(), from children of
		// DynamicSoundEffects.
		sfxMotorStart = (GameObject) DynamicSoundEffects.transform.Find("sfx_motorLkwStart").gameObject;
		sfxMotorRun = (GameObject) DynamicSoundEffects.transform.Find("sfx_motorLkwRun").gameObject;
		sfxMotorStop = (GameObject) DynamicSoundEffects.transform.Find("sfx_motorLkwStop").gameObject;
		soundPosMotor = (GameObject) transform.Find("soundPosMotor").gameObject;
		
		// The cockpit and co-driver figure start hidden, and initAICar hides them again each time
		// the AI car is initialised.
		cockpit = (GameObject) transform.Find("body_main/cockpit").gameObject;
		cockpit.SetActiveRecursively(false);
		beifahrer = (GameObject) transform.Find("body_main/Feuerwehrmann_Beifahrer").gameObject;
		beifahrer.SetActiveRecursively(false);
	}
	
	
	public override void initAICar() {
		base.initAICar();
		
		cockpit.SetActiveRecursively(false);
		beifahrer.SetActiveRecursively(false);
	}
	
	
	/// <summary>
	/// Advances each flap by at most one mode per call. A request plays a clip and moves to the
	/// in-between mode; the first call on which the clip is no longer playing moves to the end mode
	/// and updates the Offen flag. Example: E on a closed left flap sets klappeLinksStartOpenAnim;
	/// the next call plays open and sets mode 1; once isPlaying turns false, mode becomes 2 and
	/// klappeLinksOffen becomes true.
	/// </summary>
	private void rollklappenControll() {
		if(klappeLinksMode == 0) {
			if(klappeLinksStartOpenAnim) {
				rollklappenAnimLinks.Play("open");
				klappeLinksStartOpenAnim = false;
				klappeLinksMode = 1;
			}
		} else if(klappeLinksMode == 1) {
			if(!rollklappenAnimLinks.isPlaying) {
				klappeLinksMode = 2;
				klappeLinksOffen = true;	
			}
		} else if(klappeLinksMode == 2) {
			if(klappeLinksStartCloseAnim) {
				rollklappenAnimLinks.Play("close");
				klappeLinksStartCloseAnim = false;
				klappeLinksMode = 3;
			}
		} else if(klappeLinksMode == 3) {
			if(!rollklappenAnimLinks.isPlaying) {
				klappeLinksMode = 0;
				klappeLinksOffen = false;	
			}
		}		
		
		// The right and rear flaps repeat the same four-mode cycle with their own clips and flags,
		// independently of the left one.
		if(klappeRechtsMode == 0) {
			if(klappeRechtsStartOpenAnim) {
				rollklappenAnimRechts.Play("open");
				klappeRechtsStartOpenAnim = false;
				klappeRechtsMode = 1;
			}
		} else if(klappeRechtsMode == 1) {
			if(!rollklappenAnimRechts.isPlaying) {
				klappeRechtsMode = 2;
				klappeRechtsOffen = true;	
			}
		} else if(klappeRechtsMode == 2) {
			if(klappeRechtsStartCloseAnim) {
				rollklappenAnimRechts.Play("close");
				klappeRechtsStartCloseAnim = false;
				klappeRechtsMode = 3;
			}
		} else if(klappeRechtsMode == 3) {
			if(!rollklappenAnimRechts.isPlaying) {
				klappeRechtsMode = 0;
				klappeRechtsOffen = false;	
			}
		}	
		
		if(klappeHintenMode == 0) {
			if(klappeHintenStartOpenAnim) {
				rollklappenAnimHinten.Play("open");
				klappeHintenStartOpenAnim = false;
				klappeHintenMode = 1;
			}
		} else if(klappeHintenMode == 1) {
			if(!rollklappenAnimHinten.isPlaying) {
				klappeHintenMode = 2;
				klappeHintenOffen = true;	
			}
		} else if(klappeHintenMode == 2) {
			if(klappeHintenStartCloseAnim) {
				rollklappenAnimHinten.Play("close");
				klappeHintenStartCloseAnim = false;
				klappeHintenMode = 3;
			}
		} else if(klappeHintenMode == 3) {
			if(!rollklappenAnimHinten.isPlaying) {
				klappeHintenMode = 0;
				klappeHintenOffen = false;	
			}
		}			
	}
	
	
	/// <summary>
	/// Queues a close for any flap that is open or still opening; in mode 1 the request waits until
	/// the open clip ends and then closes. Closed or closing flaps are left alone, and the actual
	/// close happens on later rollklappenControll calls.
	/// </summary>
	public override void reset() {
		
		base.reset();
		
		klappeLinksStartCloseAnim = (klappeLinksMode == 1) || (klappeLinksMode == 2);
		klappeRechtsStartCloseAnim = (klappeRechtsMode == 1) || (klappeRechtsMode == 2);
		klappeHintenStartCloseAnim = (klappeHintenMode == 1) || (klappeHintenMode == 2);	
	}
	
	
	public override void Update () {
		
				
		base.Update();
		
		// This runs before the driving check, so clips that are already playing still reach their
		// end mode while the AI drives. Flags set by input further down take effect on the next
		// frame's call.
		rollklappenControll();
		
		if(aiDriver.IsDriving() == true) {
			return;	
		}
		
		if((GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN) && (GameGlobals.playerInteractionEnabled == true)) {
			
			// E toggles a flap only in the rest modes 0 and 2; during a clip, E is ignored and no
			// prompt is raised. If E is not pressed, the matching open or close HUD prompt is
			// raised instead.
			if(Distance(position_klappe_links.transform.position, player.transform.position, 1.5f) == true) {
				
				if((klappeLinksMode == 0) || (klappeLinksMode == 2)) {
				
					if(Input.GetKeyDown(KeyCode.E)) {
						if(klappeLinksOffen == true) {		
							klappeLinksStartCloseAnim = true;
						} else {
							klappeLinksStartOpenAnim = true;
						}
					} else {
						
						if(klappeLinksOffen == false) {
							hudDisplay.interactionRollklappeOeffnen = true;
						} else {
							hudDisplay.interactionRollklappeSchliessen = true;
						}
					}
				}
				
				// Items can be taken only with the flap fully open and with neither the alarm nor
				// the wait-key message box showing; each item has its own anchor checked with
				// 1.0f.
				if((klappeLinksOffen == true)) {
					
					if(hudDisplay.showMessageBoxAlarmbefehl == false) {
						if(hudDisplay.showMessageBoxWaitKey == false) {
							if(Distance(player.transform.position, position_klappe_links_absperrhut.transform.position, 1.0f) == true) {
								
								// Pickup works only empty-handed; holding the same item only
								// replays the sound here, and holding any other item does nothing.
								if(Input.GetKeyDown(KeyCode.H)) {
									if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) {
										hudArmsObjects.putObjectsBackPlaySound();
										GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.ABSPERRHUT;	
									} else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ABSPERRHUT){
										hudArmsObjects.putObjectsBackPlaySound();
									}
								} else {
									
									hudDisplay.interactionAbsperrhut = true;	
								}							
							}
							
							if(Distance(player.transform.position, position_klappe_links_besen_bindemittel.transform.position, 1.0f) == true) {
								
								// G and F share the broom/binder anchor, so when neither key is
								// pressed both prompts are raised in the same frame.
								if(Input.GetKeyDown(KeyCode.G)) {
									if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) {
										hudArmsObjects.putObjectsBackPlaySound();
										GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.BESEN;	
									} else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BESEN){
										hudArmsObjects.putObjectsBackPlaySound();
									}
								} else {
									
									hudDisplay.interactionBesen = true;	
								}	
								
								if(Input.GetKeyDown(KeyCode.F)) {
									if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) {
										hudArmsObjects.putObjectsBackPlaySound();
										GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.BINDEMITTEL;	
									} else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BINDEMITTEL){
										hudArmsObjects.putObjectsBackPlaySound();
									}
								} else {
									
									hudDisplay.interactionBindemittel = true;	
								}
							}						
						}
					}
				}
			}
			
			if(Distance(position_klappe_rechts.transform.position, player.transform.position, 1.5f) == true) {
				
				if((klappeRechtsMode == 0) || (klappeRechtsMode == 2)) {
				
					if(Input.GetKeyDown(KeyCode.E)) {
						if(klappeRechtsOffen == true) {		
							klappeRechtsStartCloseAnim = true;
						} else {
							klappeRechtsStartOpenAnim = true;
						}
					} else {
						
						if(klappeRechtsOffen == false) {
							hudDisplay.interactionRollklappeOeffnen = true;
						} else {
							hudDisplay.interactionRollklappeSchliessen = true;
						}
					}
				}
				
				if(klappeRechtsOffen == true) {
					
					if(hudDisplay.showMessageBoxAlarmbefehl == false) {
						if(hudDisplay.showMessageBoxWaitKey == false) {
					
							// Only empty hands take the nozzle, which also turns on the
							// water-level display and stores 3 in hohlstrahlrohrVehicle; holding
							// anything else only plays the sound.
							if(Input.GetKeyDown(KeyCode.F)) {
								if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) {
									hudArmsObjects.putObjectsBackPlaySound();
									GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.HOLSTRAHLROHR;	
								
									hudDisplay.wasserstandanzeigeActive = true;
									GameGlobals.hohlstrahlrohrVehicle = 3;
								} else {	
									hudArmsObjects.putObjectsBackPlaySound();
								}
															
							} else {
								
								hudDisplay.interactionHohlstrahlrohr = true;
							}		
						}
					}
				}
			}	
			
			
			if(Distance(position_klappe_hinten.transform.position, player.transform.position, 1.5f) == true) {
				
				if((klappeHintenMode == 0) || (klappeHintenMode == 2)) {
				
					if(Input.GetKeyDown(KeyCode.E)) {
						if(klappeHintenOffen == true) {		
							klappeHintenStartCloseAnim = true;
						} else {
							klappeHintenStartOpenAnim = true;
						}
					} else {
						
						if(klappeHintenOffen == false) {
							hudDisplay.interactionRollklappeOeffnen = true;
						} else {
							hudDisplay.interactionRollklappeSchliessen = true;
						}
					}
				}
				
				if(klappeHintenOffen == true) {
					
					if(hudDisplay.showMessageBoxAlarmbefehl == false) {
						if(hudDisplay.showMessageBoxWaitKey == false) {
							
							// Toggles breathing protection. It goes on only if neither atemschutz
							// nor abcschutz is active and no air cylinder is held, and then copies
							// atemluftFuellstand[3] into the holding value. Any other case turns
							// it off, writes the holding value back to slot 3 and drops a held
							// cylinder, so the fill level survives the round trip.
							if(Input.GetKeyDown(KeyCode.F)) {
								if((GameGlobals.atemschutz == false) && (GameGlobals.abcschutz == false) && (GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE)) {
									GameGlobals.atemschutz = true;
									GameGlobals.atemluftFuellstandHolding = GameGlobals.atemluftFuellstand[3];
								} else {	
									GameGlobals.atemschutz = false;
									GameGlobals.atemluftFuellstand[3] = GameGlobals.atemluftFuellstandHolding;
									
									if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE) {
										GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
									}
								}
															
							} else {
								
								hudDisplay.interactionAtemschutz = true;
							}
							
							// The fan follows the same empty-hands rule as the other items, and
							// its prompt is raised whenever G is not pressed.
							if(Input.GetKeyDown(KeyCode.G)) {
								if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) {
									hudArmsObjects.putObjectsBackPlaySound();
									GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.DRUCKLUEFTER;	
								} else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.DRUCKLUEFTER){
									hudArmsObjects.putObjectsBackPlaySound();
								}							
							} else {
								
								hudDisplay.interactionDruckluefter = true;
							}
						}
					}
				}
			}
		}
	}
}
