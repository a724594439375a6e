/*
 * Extends the AI vehicle with two roller shutters that a walking player opens and closes with E,
 * and with the objects stored behind them. For each shutter, rollklappenControll runs a mode
 * machine (0 closed, 1 opening, 2 open, 3 closing) driven by the public Start*Anim request flags.
 * Update and reset set these flags, and the machine clears each one when it starts the matching
 * animation. Behind the open left shutter, F takes a HOLSTRAHLROHR and H takes an ABSPERRHUT.
 * Behind the open right shutter, F toggles GameGlobals.atemschutz. Nothing reacts to keys while
 * the AI driver is driving or player interaction is off.
 */
using UnityEngine;

public class VehicleAIControllerDrehleiter : VehicleAIController {

	/// <summary>
	/// Becomes true only when the opening animation has finished, and false again when closing has
	/// finished. The pickup code reads these flags rather than the modes.
	/// </summary>
	public bool klappeLinksOffen;
	public bool klappeRechtsOffen;

	/// <summary>
	/// An open request is only acted on in mode 0 and a close request only in mode 2. A request
	/// made in any other mode stays pending until the shutter reaches that mode.
	/// </summary>
	public bool klappeLinksStartOpenAnim;
	public bool klappeRechtsStartOpenAnim;
	
	public bool klappeLinksStartCloseAnim;
	public bool klappeRechtsStartCloseAnim;

	private int klappeLinksMode, klappeRechtsMode;

	private GameObject position_klappe_rechts;
	private GameObject position_klappe_links_absperrhut;
	private GameObject position_klappe_links_schlauch;

	private Animation rollklappenAnimLinks;
	private Animation rollklappenAnimRechts;

	private GameObject cockpit;
	private GameObject beifahrer;
	
	
	public override void Awake () {
		base.Awake();
		
		position_klappe_rechts = transform.Find("position_klappe_rechts").gameObject;
		position_klappe_links_absperrhut = transform.Find("position_klappe_links_absperrhut").gameObject;
		position_klappe_links_schlauch = transform.Find("position_klappe_links_schlauch").gameObject;
		
		rollklappenAnimLinks = transform.Find("body_main/anim_klappe_links").gameObject.GetComponent<Animation>();
		rollklappenAnimRechts = transform.Find("body_main/anim_klappe_rechts").gameObject.GetComponent<Animation>();
		
		klappeLinksOffen = false;
		klappeRechtsOffen = false;
		
		klappeLinksMode = 0;
		klappeRechtsMode = 0;
		
		klappeLinksStartOpenAnim = false;
		klappeRechtsStartOpenAnim = false;
		
		klappeLinksStartCloseAnim = false;
		klappeRechtsStartCloseAnim = false;

		// Set here because the base Awake leaves the motor templates and soundPosMotor unassigned,
		// and motorSoundControl needs them.
		sfxMotorStart = DynamicSoundEffects.transform.Find("sfx_motorLkwStart").gameObject;
		sfxMotorRun = DynamicSoundEffects.transform.Find("sfx_motorLkwRun").gameObject;
		sfxMotorStop = DynamicSoundEffects.transform.Find("sfx_motorLkwStop").gameObject;

		soundPosMotor = transform.Find("soundPosMotor").gameObject;

		cockpit = transform.Find("body_main/cockpit").gameObject;
		// The cockpit and passenger start deactivated, and initAICar deactivates the cockpit
		// again.
		cockpit.SetActiveRecursively(false);

		beifahrer = transform.Find("body_main/Feuerwehrmann_Beifahrer").gameObject;
		beifahrer.SetActiveRecursively(false);
	}

	public override void initAICar ()
	{
		base.initAICar ();
		cockpit.SetActiveRecursively(false);
	}
	
	
	/// <summary>
	/// The left block uses else-if, so it advances at most one mode per frame. The right block's
	/// early returns end the method because that block comes last. Modes 1 and 3 wait until the
	/// animation stops playing.
	/// </summary>
	private void rollklappenControll()
	{
		// klappeLinks
		if(klappeLinksMode == 0)
		{
			if(klappeLinksStartOpenAnim == true)
			{
				rollklappenAnimLinks.Play("open");
				klappeLinksStartOpenAnim = false;
				klappeLinksMode = 1;
			}
		}
		else
		if(klappeLinksMode == 1)
		{
			if(rollklappenAnimLinks.isPlaying == false)
			{
				klappeLinksMode = 2;
				klappeLinksOffen = true;
			}
		}
		else
		if(klappeLinksMode == 2)
		{
			if(klappeLinksStartCloseAnim == true)
			{
				rollklappenAnimLinks.Play("close");
				klappeLinksStartCloseAnim = false;
				klappeLinksMode = 3;
			}
		}
		else
		if(klappeLinksMode == 3)
		{
			if(rollklappenAnimLinks.isPlaying == false)
			{
				klappeLinksMode = 0;
				klappeLinksOffen = false;
			}
		}

		// klappeRechts
		if(klappeRechtsMode == 0)
		{
			if(klappeRechtsStartOpenAnim == true)
			{
				rollklappenAnimRechts.Play("open");
				klappeRechtsStartOpenAnim = false;
				klappeRechtsMode = 1;
			}
			return;
		}
		
		if(klappeRechtsMode == 1)
		{
			if(rollklappenAnimRechts.isPlaying == false)
			{
				klappeRechtsMode = 2;
				klappeRechtsOffen = true;
			}
			return;
		}
		
		if(klappeRechtsMode == 2)
		{
			if(klappeRechtsStartCloseAnim == true)
			{
				rollklappenAnimRechts.Play("close");
				klappeRechtsStartCloseAnim = false;
				klappeRechtsMode = 3;
			}
			return;
		}
		
		if(klappeRechtsMode == 3)
		{
			if(rollklappenAnimRechts.isPlaying == false)
			{
				klappeRechtsMode = 0;
				klappeRechtsOffen = false;
			}
			return;
		}
	}




	
	public override void reset () {
		
		base.reset();
		
		// A shutter that is opening or open gets a close request. If it is still opening (mode 1),
		// the request waits until mode 2 and the shutter then closes. A shutter that is already
		// closing is left to finish.
		klappeLinksStartCloseAnim = (klappeLinksMode == 1) || (klappeLinksMode == 2);
		klappeRechtsStartCloseAnim = (klappeRechtsMode == 1) || (klappeRechtsMode == 2);
	}


	public override void Update () {
		base.Update();
		
		rollklappenControll();
		
		// The shutters keep animating while the vehicle drives, but the player cannot use them.
		if(aiDriver.IsDriving() == true)
		{
			return;
		}

		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN) { if(GameGlobals.playerInteractionEnabled == true) {

			// The left shutter can be reached from within 1 unit of either left position. The
			// non-short-circuit | evaluates both distances.
			if(Distance(position_klappe_links_schlauch.transform.position, player.transform.position, 1.0f) | Distance(position_klappe_links_absperrhut.transform.position, player.transform.position, 1.0f))
			{
				// E is only accepted while the shutter is at rest, closed or open. During an
				// animation, no prompt is shown.
				if(klappeLinksMode == 0 | klappeLinksMode == 2)
				{
					if(Input.GetKeyDown(KeyCode.E))
					{
						if(klappeLinksOffen == true)
						{
							klappeLinksStartCloseAnim = true;
						}
						else
						{
							klappeLinksStartOpenAnim = true;
						}
						
					}
					else
					if(klappeLinksOffen == false)
					{
						// The prompt flag is raised on every frame the player stands in range
						// without pressing E.
						hudDisplay.interactionRollklappeOeffnen = true;
					}
					else
					if(klappeLinksOffen == true)
					{
						hudDisplay.interactionRollklappeSchliessen = true;
					}
				}
				
				
				// Pickup needs the shutter fully open, with neither the alarm message box nor the
				// wait-key message box showing.
				if(klappeLinksOffen == true && hudDisplay.showMessageBoxAlarmbefehl == false && hudDisplay.showMessageBoxWaitKey == false)
				{
					if(Distance(player.transform.position, position_klappe_links_schlauch.transform.position, 1.0f))
					{
						if(Input.GetKeyDown(KeyCode.F))
						{
							// Taking the object needs empty hands. If anything is held, F only
							// calls putObjectsBackPlaySound, and playerHoldsObject is not changed
							// here.
							if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
							{
                                hudArmsObjects.putObjectsBackPlaySound();
                                
								GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.HOLSTRAHLROHR;

								// Vehicle number 3, 4 or 5 is copied into hohlstrahlrohrVehicle
								// and turns on the water level display. Any other number stores 8
								// and shows no display.
								if(GameGlobals.player_vehicle == 3)
								{
									GameGlobals.hohlstrahlrohrVehicle = 3;
									hudDisplay.wasserstandanzeigeActive = true;
								}
								else
								if(GameGlobals.player_vehicle == 4)
								{
									GameGlobals.hohlstrahlrohrVehicle = 4;
									hudDisplay.wasserstandanzeigeActive = true;
								}
								else
								if(GameGlobals.player_vehicle == 5)
								{
									GameGlobals.hohlstrahlrohrVehicle = 5;
									hudDisplay.wasserstandanzeigeActive = true;
								}
								else
								{
									GameGlobals.hohlstrahlrohrVehicle = 8;
								}
							}
							else
							{
                                hudArmsObjects.putObjectsBackPlaySound();
							}
						}
						else
						{
							hudDisplay.interactionHohlstrahlrohr = true;
						}
					}
					
					// This check uses 1.5 units, wider than the 1-unit gate above. So a player
					// within 1 unit of the other left position and within 1.5 units of this one
					// can also use H.
					if(Distance(player.transform.position, position_klappe_links_absperrhut.transform.position, 1.5f))
					{
						if(Input.GetKeyDown(KeyCode.H))
						{
							// With empty hands, H takes an ABSPERRHUT. While holding one, H only
							// plays the put-back sound. While holding anything else, H does
							// nothing.
							if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
							{
								hudArmsObjects.putObjectsBackPlaySound();

								GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.ABSPERRHUT;
							}
							else
							if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ABSPERRHUT)
							{
								hudArmsObjects.putObjectsBackPlaySound();
							}
						}
						else
						{
							hudDisplay.interactionAbsperrhut = true;
						}
					}
				}
			}
			
			if(Distance(position_klappe_rechts.transform.position, player.transform.position, 1.5f))
			{
				if(klappeRechtsMode == 0 | klappeRechtsMode == 2)
				{
					if(Input.GetKeyDown(KeyCode.E))
					{
						if(klappeRechtsOffen == true)
						{
							klappeRechtsStartCloseAnim = true;
						}
						else
						{
							klappeRechtsStartOpenAnim = true;
						}
					}
					else
					if(klappeRechtsOffen == false)
					{
						hudDisplay.interactionRollklappeOeffnen = true;
					}
					else
					if(klappeRechtsOffen == true)
					{
						hudDisplay.interactionRollklappeSchliessen = true;
					}
				}
				
				
				if(klappeRechtsOffen == true && hudDisplay.showMessageBoxAlarmbefehl == false && hudDisplay.showMessageBoxWaitKey == false)
				{
					if(Input.GetKeyDown(KeyCode.F))
					{
						// All three conditions must hold to switch atemschutz on. If any fails,
						// including abcschutz already being set, F switches atemschutz off, writes
						// the holding level back to slot 8 and drops a held ATEMLUFTFLASCHE.
						if(GameGlobals.atemschutz == false && GameGlobals.abcschutz == false && GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE)
						{
							GameGlobals.atemschutz = true;
							GameGlobals.atemluftFuellstandHolding = GameGlobals.atemluftFuellstand[8];
						}
						else
						{
						    GameGlobals.atemschutz = false;
							GameGlobals.atemluftFuellstand[8] = GameGlobals.atemluftFuellstandHolding;
							
							if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE)
							{
								GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
							}
						}
					}
					else
					{
						hudDisplay.interactionAtemschutz = true;
					}
				}
			}
		}} // GameGlobals.playerInteractionEnabled == true
	}
}
