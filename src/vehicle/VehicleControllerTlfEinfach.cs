/*
 * Controls one vehicle. It switches it between a cockpit view and an exterior view, turns its four
 * cockpit gauge needles, and runs three roller shutters (links, rechts, hinten), each as a small
 * state machine that plays an "open" or "close" animation. Each Update first runs the base vehicle
 * logic, then advances the shutter state machines. Only then does it read input: on foot near a
 * shutter, key presses become open or close request flags, or changes to the object held in
 * GameGlobals; with no key pressed it sets HUD prompt flags instead. The request flags are only
 * read by the state machine on the following Update, so a press starts its animation one frame
 * later. enter_vehicle and exit_vehicle switch the view and the HUD gauges, and the gauge needles
 * only move while the player mode is FAHREN.
 */
using UnityEngine;

public class VehicleControllerTlfEinfach: VehicleController
{
	/* rollklappen */
	public bool klappeLinksOffen;
	public bool klappeRechtsOffen;
	public bool klappeHintenOffen;
	/// <summary>
	/// Start*Anim flags are requests, set here by key presses or by any other code, since they are
	/// public. An open request is only consumed in mode 0 and a close request only in mode 2. A
	/// request raised in another mode stays set until that mode is reached and then fires.
	/// </summary>
	public bool klappeLinksStartOpenAnim;
	public bool klappeRechtsStartOpenAnim;
	public bool klappeHintenStartOpenAnim;
	public bool klappeLinksStartCloseAnim;
	public bool klappeRechtsStartCloseAnim;
	public bool klappeHintenStartCloseAnim;
	/// <summary>
	/// Shutter state: 0 closed and idle, 1 opening, 2 open and idle, 3 closing. It starts at 0, the
	/// default int, which matches the Offen flags starting false.
	/// </summary>
	private int klappeLinksMode;
	private int klappeRechtsMode;
	private int klappeHintenMode;

    /* geometrie (local) */
    private GameObject cockpit;
	private GameObject cockpit_shadow_cast;
	private GameObject cockpit_lenkrad;

    private GameObject body_main;
    private GameObject reifen_vorne_links;
    private GameObject reifen_vorne_rechts;
    private GameObject reifen_hinten_links;
    private GameObject reifen_hinten_rechts;
	private GameObject beifahrer;

	private GameObject position_klappe_links;
	private GameObject position_klappe_rechts;
	private GameObject position_klappe_hinten;
	private GameObject position_klappe_links_absperrhut;
	private GameObject position_klappe_links_besen_bindemittel;
	
	private Animation rollklappenAnimLinks;
	private Animation rollklappenAnimRechts;
	private Animation rollklappenAnimHinten;
	
	private GameObject kleinteile1;
	private GameObject kleinteile2;
	private GameObject radaufhaengung;


	private GameObject tachoNadel;
	private GameObject tankNadel;
	private GameObject drehzahlmesserNadel;
	private GameObject wassertankNadel;


    public override void Awake()
    {
        base.Awake();

        // Every lookup below dereferences the result of transform.Find directly, so a renamed or
        // missing child path throws a NullReferenceException here in Awake.
        cockpit = transform.Find("body_main/cockpit").gameObject;
        cockpit_shadow_cast = transform.Find("body_main/cockpit/cockpit_shadow_cast").gameObject;
        cockpit_lenkrad = transform.Find("body_main/cockpit/lenkrad").gameObject;
        
        body_main = transform.Find("body_main").gameObject;
        reifen_vorne_links = transform.Find("wheel_front_left/tire_front_left").gameObject;
		reifen_vorne_rechts = transform.Find("wheel_front_right/tire_front_right").gameObject;
		reifen_hinten_links = transform.Find("wheel_back_left/tire_back_left").gameObject;
		reifen_hinten_rechts = transform.Find("wheel_back_right/tire_back_right").gameObject;

        beifahrer = transform.Find("body_main/Feuerwehrmann_Beifahrer").gameObject;

		// This points at the same child object as position_klappe_links_absperrhut, so the 1.5
		// unit range for opening the left shutter is measured from that point.
		position_klappe_links = transform.Find("position_klappe_links_absperrhut").gameObject;
		position_klappe_rechts = transform.Find("position_klappe_rechts").gameObject;
		position_klappe_hinten = transform.Find("position_klappe_hinten").gameObject;
		
		position_klappe_links_absperrhut = transform.Find("position_klappe_links_absperrhut").gameObject;
		position_klappe_links_besen_bindemittel = transform.Find("position_klappe_links_besen_bindemittel").gameObject;
		
		// Play("open") and Play("close") in rollklappenControll need the Animation on each of
		// these three objects to hold clips with exactly those names.
		rollklappenAnimLinks = transform.Find("body_main/anim_klappe_links").gameObject.GetComponent<Animation>();
		rollklappenAnimRechts = transform.Find("body_main/anim_klappe_rechts").gameObject.GetComponent<Animation>();
		rollklappenAnimHinten = transform.Find("body_main/anim_klappe_hinten").gameObject.GetComponent<Animation>();
		
		kleinteile1 = transform.Find("body_main/kleinteile1").gameObject;
		kleinteile2 = transform.Find("body_main/kleinteile2").gameObject;
		radaufhaengung = transform.Find("body_main/radaufhaengung").gameObject;


		
		tachoNadel = transform.Find("body_main/cockpit/tacho/nadel").gameObject;
		tankNadel = transform.Find("body_main/cockpit/tankanzeige/nadel").gameObject;
		drehzahlmesserNadel = transform.Find("body_main/cockpit/drehzahlmesser/nadel").gameObject;
		wassertankNadel = transform.Find("body_main/cockpit/wassertankanzeige/nadel").gameObject;



		// Starts in the exterior view. This call has to come after all the lookups above, because
		// vehicleSetInsideView dereferences those fields.
		vehicleSetInsideView(false); 

	}

    /// <summary>
    /// The cockpit parts and body_main are switched through Renderer.enabled, so only their own
    /// mesh is hidden and their child objects stay active. This matters because the cockpit is a
    /// child of body_main and must stay visible while the body is hidden. Tires, small parts and
    /// suspension are switched with SetActive, which hides them together with their children.
    /// </summary>
    public override void vehicleSetInsideView(bool insideview)
	{
		if(insideview)
		{
			cockpit.GetComponent<Renderer>().enabled = true;
			cockpit_shadow_cast.GetComponent<Renderer>().enabled = true;
			cockpit_lenkrad.GetComponent<Renderer>().enabled = true;

			body_main.GetComponent<Renderer>().enabled = false;
			reifen_vorne_links.SetActive(false);
			reifen_vorne_rechts.SetActive(false);
			reifen_hinten_links.SetActive(false);
			reifen_hinten_rechts.SetActive(false);
            kleinteile1.SetActive(false);
			kleinteile2.SetActive(false);
			radaufhaengung.SetActive(false);

		}	
		else
		{
			cockpit.GetComponent<Renderer>().enabled = false;
			cockpit_shadow_cast.GetComponent<Renderer>().enabled = false;
			cockpit_lenkrad.GetComponent<Renderer>().enabled = false;
			
			
			body_main.GetComponent<Renderer>().enabled = true;
			reifen_vorne_links.SetActive(true);
			reifen_vorne_rechts.SetActive(true);
			reifen_hinten_links.SetActive(true);
			reifen_hinten_rechts.SetActive(true);
            kleinteile1.SetActive(true);
			kleinteile2.SetActive(true);
			radaufhaengung.SetActive(true);
		}
	}

    

    public override void enter_vehicle()
	{	
		// The base entry logic runs first. Then the cockpit and passenger hierarchies are
		// activated before the renderer switches and HUD flags are applied.
		base.enter_vehicle();
		
		//innenansicht
		cockpit.SetActiveRecursively(true);
		beifahrer.SetActiveRecursively(true);
		vehicleSetInsideView(true);
		
		hudDisplay.tachoActive = true;
		hudDisplay.tankanzeigeActive = true;
		hudDisplay.wasserstandanzeigeActive = true;
	}
	
	
	/// <summary>
	/// The exterior view is restored and the gauges are hidden only when the base class accepts the
	/// exit. If base.exit_vehicle returns false, nothing here changes and false is passed on to the
	/// caller.
	/// </summary>
	public override bool exit_vehicle()
	{
		if(base.exit_vehicle())
		{	
			//aussenansicht
			cockpit.SetActiveRecursively(false);	

			beifahrer.SetActiveRecursively(false);
			
			vehicleSetInsideView(false);
			
			hudDisplay.tachoActive = false; 
			hudDisplay.tankanzeigeActive = false;
			hudDisplay.wasserstandanzeigeActive = false;
			
			return true;	
		}
		
		return false;
	}


	
	private void tachoDisplay()
	{
		// This writes the clamp back into the shared currentSpeed field, but only caps the upper
		// end. Negative speeds are handled by the Abs below, so reversing moves the needles the
		// same way as driving forward.
		if(currentSpeed >= max_Speed)
		{
			currentSpeed = max_Speed;
		}
		
		//tacho
		float rotation = -89 + (161 / max_Speed) * Mathf.Abs(currentSpeed);
		tachoNadel.transform.localEulerAngles = new Vector3(0,0,rotation);
		
		//tank
		rotation = -85 + (170/fahrzeug_tankstand_max) * fahrzeug_tankstand;
		tankNadel.transform.localEulerAngles = new Vector3(0,0,rotation);
		
		//drehzahlmesser
		rotation = -93 + (108 / max_Speed) * Mathf.Abs(currentSpeed);
		drehzahlmesserNadel.transform.localEulerAngles = new Vector3(0,0,rotation);
		
		//wassertank
		rotation =  -88 + (168/fahrzeug_wasserfuellstand_max) * fahrzeug_wasserfuellstand;
		wassertankNadel.transform.localEulerAngles = new Vector3(0,0,rotation);
	}



	/* rollklappen */
	private void rollklappenControll()
	{
		/* klappe links */
		if(klappeLinksMode == 0)
		{
			// Open requests are only honoured while the shutter is closed and idle, and the flag
			// is cleared as soon as the clip starts, so one request plays exactly once.
			if(klappeLinksStartOpenAnim == true)
			{
				rollklappenAnimLinks.Play("open");
				klappeLinksStartOpenAnim = false;
				klappeLinksMode = 1;
			}
		}
		else if(klappeLinksMode == 1) //waiting for animation finish
		{
			// isPlaying becomes false once the clip has finished, and only then does the shutter
			// count as open. Until that frame, Update offers no close prompt and no item pickups.
			if(rollklappenAnimLinks.isPlaying == false)
			{
				klappeLinksMode = 2;
				klappeLinksOffen = true;
			}
		}
		else if(klappeLinksMode == 2)
		{
			if(klappeLinksStartCloseAnim == true)
			{
				rollklappenAnimLinks.Play("close");
				klappeLinksStartCloseAnim = false;
				klappeLinksMode = 3;
			}
		}
		else if(klappeLinksMode == 3) //waiting for animation finish
		{
			if(rollklappenAnimLinks.isPlaying == false)
			{
				klappeLinksMode = 0;
				klappeLinksOffen = false;
			}
		}
		
		
		
		
		/* klappe rechts */
		if(klappeRechtsMode == 0)
		{
			// The right shutter runs the same four-step machine, with its own mode, flags and
			// Animation.
			if(klappeRechtsStartOpenAnim == true)
			{
				rollklappenAnimRechts.Play("open");
				klappeRechtsStartOpenAnim = false;
				klappeRechtsMode = 1;
			}
		}
		else if(klappeRechtsMode == 1) //waiting for animation finish
		{
			if(rollklappenAnimRechts.isPlaying == false)
			{
				klappeRechtsMode = 2;
				klappeRechtsOffen = true;
			}
		}
		else if(klappeRechtsMode == 2)
		{
			if(klappeRechtsStartCloseAnim == true)
			{
				rollklappenAnimRechts.Play("close");
				klappeRechtsStartCloseAnim = false;
				klappeRechtsMode = 3;
			}
		}
		else if(klappeRechtsMode == 3) //waiting for animation finish
		{
			if(rollklappenAnimRechts.isPlaying == false)
			{
				klappeRechtsMode = 0;
				klappeRechtsOffen = false;
			}
		}
		
		
		
		
		/* klappe hinten */
		if(klappeHintenMode == 0)
		{
			// The rear shutter runs the same four-step machine, with its own mode, flags and
			// Animation.
			if(klappeHintenStartOpenAnim == true)
			{
				rollklappenAnimHinten.Play("open");
				klappeHintenStartOpenAnim = false;
				klappeHintenMode = 1;
			}
		}
		else if(klappeHintenMode == 1) //waiting for animation finish
		{
			if(rollklappenAnimHinten.isPlaying == false)
			{
				klappeHintenMode = 2;
				klappeHintenOffen = true;
			}
		}
		else if(klappeHintenMode == 2)
		{
			if(klappeHintenStartCloseAnim == true)
			{
				rollklappenAnimHinten.Play("close");
				klappeHintenStartCloseAnim = false;
				klappeHintenMode = 3;
			}
		}
		else if(klappeHintenMode == 3) //waiting for animation finish
		{
			if(rollklappenAnimHinten.isPlaying == false)
			{
				klappeHintenMode = 0;
				klappeHintenOffen = false;
			}
		}
	}

    public override void Update()
    {
        base.Update();

        // This runs before the input checks below, so requests raised by this frame's key presses
        // are acted on in the next frame.
        rollklappenControll();



        if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN && GameGlobals.playerInteractionEnabled) //wichtig!
		{
			if(Distance(position_klappe_links.transform.position, player.transform.position, 1.5f))
			{
				//klappe links
				if(klappeLinksMode == 0 | klappeLinksMode == 2) //klappe geht auf und zu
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
					{
						if(klappeLinksOffen == false)
						{
							hudDisplay.interactionRollklappeOeffnen = true;
						}
						else
						{
							hudDisplay.interactionRollklappeSchliessen = true;
						}
					}
				}		
				// Items can only be taken once the shutter is fully open and neither the
				// Alarmbefehl nor the WaitKey message box is shown.
				if(klappeLinksOffen == true && hudDisplay.showMessageBoxAlarmbefehl == false && hudDisplay.showMessageBoxWaitKey == false) //nur wenn klappe offen
				{
					if(Distance(player.transform.position, position_klappe_links_absperrhut.transform.position, 1.0f))
					{
						if(Input.GetKeyDown(KeyCode.H))
						{
							// A pickup only happens when the hands are empty. Pressing H while
							// already holding the cone only plays the sound, and this method
							// leaves the held object unchanged.
							if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) //nur wenn es vorher NICHTS war
							{
								hudArmsObjects.putObjectsBackPlaySound();
								
								GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.ABSPERRHUT;
							}
							else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ABSPERRHUT) //wieder zurücklegen
							{
								hudArmsObjects.putObjectsBackPlaySound();
							}
						}
						else
						{
							hudDisplay.interactionAbsperrhut = true;
						}
					}

					if(Distance(player.transform.position, position_klappe_links_besen_bindemittel.transform.position, 1.0f))
					{
					    // The broom on G and the binder on F are checked independently at the same
					    // spot. In range with no key pressed, both prompts are raised together.
					    if (Input.GetKeyDown(KeyCode.G))
					    {
					        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
					        {
					            hudArmsObjects.putObjectsBackPlaySound();
								
					            GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.BESEN;
					        }
					        else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BESEN) //wieder zurücklegen
					        {
					            hudArmsObjects.putObjectsBackPlaySound();
					        }
					    }
					    else
					    { 
					        hudDisplay.interactionBesen = true;
					    }

					    if (Input.GetKeyDown(KeyCode.F))
					    {
					        if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
					        {
					            hudArmsObjects.putObjectsBackPlaySound();
					             
					            GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.BINDEMITTEL;
					        }
					        else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BINDEMITTEL) //wieder zurücklegen
					        {
					            hudArmsObjects.putObjectsBackPlaySound();
					        }
					    }
					    else
					    {
					        hudDisplay.interactionBindemittel = true;
					    }
					}
				}			
			}
			
			
			//klappe rechts
			if(Distance(position_klappe_rechts.transform.position, player.transform.position, 1.5f))
			{
				if(klappeRechtsMode == 0 | klappeRechtsMode == 2) //klappe geht auf und zu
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
					{
						if(klappeRechtsOffen == false)
						{
							hudDisplay.interactionRollklappeOeffnen = true;
						}
						else
						{
							hudDisplay.interactionRollklappeSchliessen = true;
						}
					}			
				}		
				if(klappeRechtsOffen == true  && hudDisplay.showMessageBoxAlarmbefehl == false && hudDisplay.showMessageBoxWaitKey == false) //nur wenn klappe offen
				{
					if(Input.GetKeyDown(KeyCode.F))
					{
						// With empty hands, F takes the nozzle and also turns on the HUD water
						// gauge while on foot. With any other object held, only the sound is
						// played.
						if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) //nur wenn es vorher NICHTS war
						{
							hudArmsObjects.putObjectsBackPlaySound();
							
							GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.HOLSTRAHLROHR;
							
							hudDisplay.wasserstandanzeigeActive = true;
							
							GameGlobals.hohlstrahlrohrVehicle = 3;
						}
						else //wieder zurücklegen
						{
							hudArmsObjects.putObjectsBackPlaySound();
						}
					}
					else
					{
						hudDisplay.interactionHohlstrahlrohr = true;
					}
				}			
			}
			

			//klappe hinten
			if(Distance(position_klappe_hinten.transform.position, player.transform.position, 1.5f))
			{
				if(klappeHintenMode == 0 | klappeHintenMode == 2) //klappe geht auf und zu
				{
					if(Input.GetKeyDown(KeyCode.E))
					{				
						if(klappeHintenOffen == true)
						{										
							klappeHintenStartCloseAnim = true;						
						}
						else
						{							
							klappeHintenStartOpenAnim = true;
						}				
					}
					else
					{
						if(klappeHintenOffen == false)
						{
							hudDisplay.interactionRollklappeOeffnen = true;
						}
						else
						{
							hudDisplay.interactionRollklappeSchliessen = true;
						}
					}			
				}		
				if(klappeHintenOffen == true  && hudDisplay.showMessageBoxAlarmbefehl == false && hudDisplay.showMessageBoxWaitKey == false) //nur wenn klappe offen
				{
					if(Input.GetKeyDown(KeyCode.F))
					{
						// F equips the breathing apparatus only if neither atemschutz nor
						// abcschutz is active and no air bottle is held. It then copies the fill
						// level in slot 3 into atemluftFuellstandHolding. Any other case,
						// including abcschutz alone being set, takes the else branch. That branch
						// clears atemschutz and writes atemluftFuellstandHolding back into slot 3.
						if(GameGlobals.atemschutz == false && GameGlobals.abcschutz == false && GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE)
						{
							GameGlobals.atemschutz = true;
							GameGlobals.atemluftFuellstandHolding = GameGlobals.atemluftFuellstand[3];
						}
						else
						{
							GameGlobals.atemschutz = false;
							GameGlobals.atemluftFuellstand[3] = GameGlobals.atemluftFuellstandHolding;
							if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE) //wenn pressluft in der hand war, auch aufhören zu halten
							{
								GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
							}
						}
					}
					else
					{
						hudDisplay.interactionAtemschutz = true;
					}
					
					// G follows the same take-or-return pattern as the cone and broom, for the
					// Druckluefter. It is checked in the same frame as F, so both keys can act at
					// once.
					if(Input.GetKeyDown(KeyCode.G))
					{
						//wenn es vorher NICHTS war
						if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
						{
							hudArmsObjects.putObjectsBackPlaySound();
							
							GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.DRUCKLUEFTER;
						}
						//wieder zurücklegen
						else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.DRUCKLUEFTER) 
						{
							hudArmsObjects.putObjectsBackPlaySound();
						}
					}
					else
					{ 
						hudDisplay.interactionDruckluefter = true;
					}
				}			
			}
		}

		
		// Driving-mode handling depends only on the global player mode. The gauges are only
		// refreshed here, so the needles keep their last angles while the player is on foot.
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN)
		{			
			if(Input.GetKeyDown(KeyCode.N)) 
			{
				playTastenSound ();
				// Each N press flips the roof light state and plays the key sound, regardless of
				// the current state.
				fahrzeugBeleuchtung.dachscheinwerferActive = !fahrzeugBeleuchtung.dachscheinwerferActive;
			}
			
			tachoDisplay();
		}
	}
}
