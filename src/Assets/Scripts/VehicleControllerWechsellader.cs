/*
 * Drives a hook-lift truck: on top of the base vehicle behaviour it lowers and raises a container
 * with a hook-arm animation, opens the container's side shutters and rear hatch, and lets a player
 * on foot take equipment from the lowered container. Update runs the container state machine
 * (containerMode), which waits on the pump-sound state machine in soundcontroll before starting
 * each animation. It then calls rollklappenControll to advance the shutter and hatch states that
 * key presses requested. The shared flags containerUnten, rollklappenOffen and heckklappeOffen
 * decide which interactions are offered. LateUpdate afterwards filters the wheel heights moved
 * during the frame.
 */
using UnityEngine;

public class VehicleControllerWechsellader : VehicleController
{
    public int containerMode = 0;											// 0 = oben; 1 = Pumpe startet; 2 = runterfahren; 3 = unten; 4 = Pumpe startet; 5 = raufziehen
    /// <summary>
    /// Set true only once the lowering animation has finished (mode 3), and cleared as soon as
    /// raising is requested, so the equipment interactions stop before the container moves.
    /// </summary>
    public bool containerUnten = false;
    /// <summary>
    /// rollklappenOffen becomes true only after the opening animation ends and false only after the
    /// closing one ends; the Start flags below are one-shot requests that rollklappenControll
    /// consumes and resets.
    /// </summary>
    public bool rollklappenOffen = false;
    public bool rollklappenStartOpenAnim = false;
    public bool rollklappenStartCloseAnim = false;
    /// <summary>
    /// Unlike the shutter flag, heckklappeOffen is cleared the moment closing begins, not when the
    /// hatch reaches 0 degrees.
    /// </summary>
    public bool heckklappeOffen = false;
    public bool heckklappeStartOpenAnim = false;
    public bool heckklappeStartCloseAnim = false;
    public bool containerAbgeladen = false;
    private int rollklappenMode = 0;											// 0 = geschlossen; 1 = öffnet gerade; 2 = ist offen; 3 = schließt gerade
    /// <summary>
    /// Same four-step scheme as rollklappenMode: 0 closed, 1 opening, 2 open, 3 closing.
    /// </summary>
    private int heckklappeMode = 0;
    private GameObject cockpit;
    private GameObject cockpit_shadow_cast;
    private GameObject cockpit_lenkrad;
    private GameObject body_main;
    private GameObject reifen_vorne_links;
    private GameObject reifen_vorne_rechts;
    private GameObject reifen_hinten_links1;
    private GameObject reifen_hinten_rechts1;
    private GameObject reifen_hinten_links2;
    private GameObject reifen_hinten_rechts2;
    private GameObject beifahrer;
    private GameObject position_klappe_links;
    private GameObject position_klappe_rechts;
    private GameObject position_klappe_hinten;
	private GameObject position_absperrhut;
    private GameObject position_besen_bindemittel;
    private GameObject position_bleibehaelter;
    private GameObject position_pumpe;
	private GameObject position_geigerzaehler_schutzanzug;
    private Animation rollklappenAnim;
    private GameObject heckklappe;
    /// <summary>
    /// Hatch angle in degrees, kept between 0 and 90 by rollklappenControll and written to the
    /// hatch's local X rotation near the end of Update.
    /// </summary>
    private float heckklappeAngle = 0;
    private GameObject container;
    /// <summary>
    /// A separate scene object, not a child of the truck, moved onto the container while it rests
    /// and moved away while it travels.
    /// </summary>
    private GameObject containerCollider;
    private GameObject pumpeSchlauch;
    private GameObject kleinteile1;
    private GameObject radaufhaengung;
    private GameObject tachoNadel;
    private GameObject tankNadel;
    private GameObject drehzahlmesserNadel;
    private Animation containerAnimation;
    private GameObject wheelFL;
    private GameObject wheelFR;
    private GameObject wheelML;
    private GameObject wheelMR;
    private GameObject wheelBL;
    private GameObject wheelBR;
    /// <summary>
    /// Wheel heights accepted by the previous LateUpdate; a per-frame change larger than 0.2
    /// against these is rejected.
    /// </summary>
    private float lastFrameYPosReifenFL;
    private float lastFrameYPosReifenFR;
    private float lastFrameYPosReifenBL;
    private float lastFrameYPosReifenBR;
		
	public override void Awake () 
	{
		// base.Awake runs first so inherited setup is complete before the lookups; each Find
		// followed by .gameObject throws a NullReferenceException if the named child does not
		// exist.
		base.Awake();
        cockpit = this.transform.Find("body_main/cockpit").gameObject;
        cockpit_shadow_cast = this.transform.Find("body_main/cockpit/cockpit_shadow_cast").gameObject;
        cockpit_lenkrad = this.transform.Find("body_main/cockpit/lenkrad").gameObject;
        body_main = this.transform.Find("body_main").gameObject;
        reifen_vorne_links = this.transform.Find("wheel_fl/reifen_fl").gameObject;
        reifen_vorne_rechts = this.transform.Find("wheel_fr/reifen_fr").gameObject;
        // The middle wheels are stored as whole wheel objects rather than tire meshes, so hiding
        // them in inside view deactivates those wheel objects with all their children.
        reifen_hinten_links1 = this.transform.Find("wheel_ml").gameObject;
        reifen_hinten_rechts1 = this.transform.Find("wheel_mr").gameObject;
        reifen_hinten_links2 = this.transform.Find("wheel_rl/reifen_rl").gameObject;
        reifen_hinten_rechts2 = this.transform.Find("wheel_rr/reifen_rr").gameObject;
        beifahrer = this.transform.Find("body_main/Feuerwehrmann_Beifahrer").gameObject;
        
        wheelFL = this.transform.Find("wheel_fl").gameObject;
        wheelFR = this.transform.Find("wheel_fr").gameObject;
        wheelML = this.transform.Find("wheel_ml").gameObject;
        wheelMR = this.transform.Find("wheel_mr").gameObject;
        wheelBL = this.transform.Find("wheel_rl").gameObject;
        wheelBR = this.transform.Find("wheel_rr").gameObject;
        
        // Seeding the filter baselines with the start heights means the first LateUpdate compares
        // against real heights instead of 0.
        lastFrameYPosReifenFL = wheelFL.transform.localPosition.y;
        lastFrameYPosReifenFR = wheelFR.transform.localPosition.y;
        lastFrameYPosReifenBL = wheelBL.transform.localPosition.y;
        lastFrameYPosReifenBR = wheelBR.transform.localPosition.y;

        // The container is reached through the hook-arm hierarchy, so it follows the arm
        // animation; the position children below are looked up on it and therefore move with it.
        container = this.transform.Find("body_main/hubarm_animation/master_null/hubarm:hubarm_part1/hubarm:hubarm_part2/hubarm:hubarm_part3/hubarm:hubarm_part4/container_null/container").gameObject;
        containerAnimation = this.transform.Find("body_main/hubarm_animation").gameObject.GetComponent<Animation>();
        // GameObject.Find searches the whole scene by path, so this collider is independent of the
        // truck's transform and has to be placed explicitly at the end of Update.
        containerCollider = GameObject.Find("Fahrzeuge_Spieler/WechselladerContainerCollider");
        position_klappe_links = this.container.transform.Find("position_klappe_links").gameObject;
        position_klappe_rechts = this.container.transform.Find("position_klappe_rechts").gameObject;
        position_klappe_hinten = this.container.transform.Find("position_klappe_hinten").gameObject;
		position_absperrhut = this.container.transform.Find("position_absperrhut").gameObject;
        position_besen_bindemittel = this.container.transform.Find("position_besen_bindemittel").gameObject;
        position_bleibehaelter = this.container.transform.Find("position_bleibehaelter").gameObject;
        position_pumpe = this.container.transform.Find("position_pumpe").gameObject;
		// This resolves to the same child as position_klappe_hinten, so the protective suit and
		// Geiger counter are offered at the rear hatch position.
		position_geigerzaehler_schutzanzug = this.container.transform.Find("position_klappe_hinten").gameObject;
        rollklappenAnim = this.container.transform.Find("rollklappen_animation").gameObject.GetComponent<Animation>();
        heckklappe = this.container.transform.Find("heckklappe").gameObject;
        pumpeSchlauch = this.container.transform.Find("container_innen/pumpe_schlauch").gameObject;
        // The pump hose starts hidden; rollklappenControll shows it only while the shutters are
        // open or closing.
        pumpeSchlauch.active = false;
        
        kleinteile1 = this.transform.Find("body_main/details").gameObject;
        radaufhaengung = this.transform.Find("body_main/radaufhaengungen").gameObject;
        
        tachoNadel = this.transform.Find("body_main/cockpit/tacho/nadel").gameObject;
        tankNadel = this.transform.Find("body_main/cockpit/tankanzeige/nadel").gameObject;
        drehzahlmesserNadel = this.transform.Find("body_main/cockpit/drehzahlmesser/nadel").gameObject;
        
        // Start in outside view: cockpit renderers off, exterior body, wheels, details and
        // suspension on.
        vehicleSetInsideView(false);
        soundPosPumpe = this.transform.Find("soundPosPumpe").gameObject;
        
        // -1 marks the pump-sound machine as idle; soundcontroll only acts in modes 0 and 2.
        soundmode_pumpenmotor = -1;
        sound_counter_pumpenmotor = 0;

        // Reset all container, shutter and hatch state so the truck starts with the container up
        // and everything closed.
        containerMode = 0;
        containerUnten = false;
        heckklappeAngle = 0;
        rollklappenOffen = false;
        rollklappenStartOpenAnim = false;
        rollklappenStartCloseAnim = false;
        heckklappeOffen = false;
        heckklappeStartOpenAnim = false;
        heckklappeStartCloseAnim = false;
        rollklappenMode = 0;
        heckklappeMode = 0;
	}
    
    /// <summary>
    /// Inside view swaps the exterior for the cockpit: cockpit renderers on, body renderer off, and
    /// the wheel, detail and suspension objects deactivated; outside view is the exact inverse.
    /// Only the renderers of the cockpit and body are switched, so those objects themselves stay
    /// active.
    /// </summary>
    public override void vehicleSetInsideView(bool insideview)
    {
        if (insideview)
        {
            cockpit.renderer.enabled = true;
            cockpit_shadow_cast.renderer.enabled = true;
            cockpit_lenkrad.renderer.enabled = true;
            
            body_main.renderer.enabled = false;
            reifen_vorne_links.active = false;
            reifen_vorne_rechts.active = false;
            reifen_hinten_links1.active = false;
            reifen_hinten_rechts1.active = false;
            reifen_hinten_links2.active = false;
            reifen_hinten_rechts2.active = false;
            
            kleinteile1.active = false;
            radaufhaengung.active = false;
        }
        else
        {
            cockpit.renderer.enabled = false;
            cockpit_shadow_cast.renderer.enabled = false;
            cockpit_lenkrad.renderer.enabled = false;
            
            body_main.renderer.enabled = true;
            reifen_vorne_links.active = true;
            reifen_vorne_rechts.active = true;
            reifen_hinten_links1.active = true;
            reifen_hinten_rechts1.active = true;
            reifen_hinten_links2.active = true;
            reifen_hinten_rechts2.active = true;
            
            kleinteile1.active = true;
            radaufhaengung.active = true;
        }
    }

    public override void enter_vehicle()
    {
        base.enter_vehicle();
        // If the container is not up and resting, driving input is switched off on entry, so the
        // truck cannot be driven while the container is lowered or moving; this runs after
        // base.enter_vehicle, so it is the last input setting applied here.
        if (containerMode != 0)
            vehicleInputScript.enabled = false;
        // Cockpit and passenger are activated recursively first, and vehicleSetInsideView then
        // sets the individual renderers on top of that.
        cockpit.SetActiveRecursively(true);
        beifahrer.SetActiveRecursively(true);
        vehicleSetInsideView(true);
        // The speed, fuel and water-level HUD displays are turned on here and turned off again in
        // exit_vehicle.
        this.hudDisplay.tachoActive = true;
        this.hudDisplay.tankanzeigeActive = true;
        this.hudDisplay.wasserstandanzeigeActive = true;
    }

    public override bool exit_vehicle()
    {
        // Cleanup happens only when the base class reports a successful exit; otherwise the inside
        // view and HUD stay as they are and false is passed on.
        if (base.exit_vehicle())
        {
            cockpit.SetActiveRecursively(false);
            beifahrer.SetActiveRecursively(false);
            vehicleSetInsideView(false);
            this.hudDisplay.tachoActive = false;
            this.hudDisplay.tankanzeigeActive = false;
            this.hudDisplay.wasserstandanzeigeActive = false;
            return true;
        }
        return false;
    }

    private void tachoDisplay()
    {
        // The clamp writes the inherited currentSpeed itself, so it limits the vehicle state, not
        // only the needle; reverse speed is shown by its absolute value.
        if (currentSpeed >= max_Speed)	currentSpeed = max_Speed;
        
        // The speed needle sweeps from -89 to +72 degrees over 0 to max_Speed; for example,
        // max_Speed 80 and speed 40 gives -89 + 161/80*40 = -8.5 degrees.
        float vAngle = -89f + 161f/max_Speed * Mathf.Abs(currentSpeed);
        this.tachoNadel.transform.localEulerAngles = new Vector3(0,0,vAngle);
        
        // The fuel needle runs from -85 degrees when empty to +85 when fahrzeug_tankstand equals
        // fahrzeug_tankstand_max, linearly in between.
        vAngle = -85f + 170f/fahrzeug_tankstand_max * fahrzeug_tankstand;
        this.tankNadel.transform.localEulerAngles = new Vector3(0,0,vAngle);
        
        // The rev needle is also driven by speed, from -93 to +15 degrees, so it moves in
        // proportion to the speed needle.
        vAngle = -93f + 108f/max_Speed * Mathf.Abs(currentSpeed);
        this.drehzahlmesserNadel.transform.localEulerAngles = new Vector3(0,0,vAngle);
    }

    /// <summary>
    /// Pump-sound state: 0 start sound playing, 1 running loop active, 2 stop sound playing, -1
    /// idle. Update sets modes 0 and 2; this method moves 0 to 1 after 3.8 s and 2 to -1 after 1 s.
    /// </summary>
    private void soundcontroll()
    {
        if (soundmode_pumpenmotor == 0)
        {
            sound_counter_pumpenmotor += Time.deltaTime * 1;
            // This 3.8 s wait is what delays the hook arm: Update starts runter or rauf only after
            // the mode has switched to 1, which at 60 fps takes about 228 frames.
            if (sound_counter_pumpenmotor >= (3.8f))
            {
                // The running-loop instance is kept in pumpeSoundRun so that Update can destroy it
                // when the animation ends.
                pumpeSoundRun = (GameObject)Instantiate(sfxPumpeRun);
                pumpeSoundRun.transform.parent = soundPosPumpe.transform;
                pumpeSoundRun.transform.localPosition = Vector3.zero;
                pumpeSoundRun.active = true;

                // The counter must be reset because modes 0 and 2 share the same timer.
                sound_counter_pumpenmotor = 0;
                soundmode_pumpenmotor = 1;
            }
        }
        if (soundmode_pumpenmotor == 2)
        {
            sound_counter_pumpenmotor += Time.deltaTime * 1;
            if (sound_counter_pumpenmotor >= 1)
            {
                sound_counter_pumpenmotor = 0;
                // After the 1 s stop phase the machine returns to idle, ready for the next start.
                soundmode_pumpenmotor = -1;
            }
        }
    }

    /// <summary>
    /// Advances the shutter and hatch state machines by one frame. Each Start flag is honoured only
    /// in the matching resting mode (0 for open, 2 for close) and reset when it is consumed.
    /// </summary>
    private void rollklappenControll()
    {
        if (rollklappenMode == 0)
        {
            // The hose is hidden every frame in mode 0 and shown every frame in mode 2, and modes
            // 1 and 3 leave it unchanged, so it is visible in modes 2 and 3 and hidden in modes 0
            // and 1.
            pumpeSchlauch.active = false;
            if (rollklappenStartOpenAnim)
            {
                rollklappenAnim.Play("open");
                rollklappenStartOpenAnim = false;
                rollklappenMode = 1;
            }
        }
        else if (rollklappenMode == 1)
        {
            // Opening counts as complete only when Animation.isPlaying drops to false; only then
            // does rollklappenOffen become true.
            if (!rollklappenAnim.isPlaying)
            {
                rollklappenMode = 2;
                rollklappenOffen = true;
            }
        }
        else if (rollklappenMode == 2)
        {
            pumpeSchlauch.active = true;
            if (rollklappenStartCloseAnim)
            {
                rollklappenAnim.Play("close");
                rollklappenStartCloseAnim = false;
                rollklappenMode = 3;
            }
        }
        else if (!rollklappenAnim.isPlaying)
        {
            // Mode 3 ends when the close clip stops; the shutters count as closed only from here.
            rollklappenMode = 0;
            rollklappenOffen = false;
        }
        
        if (heckklappeMode == 0)
        {
            if (heckklappeStartOpenAnim)
            {
                heckklappeMode = 1;
                heckklappeStartOpenAnim = false;
            }
        }
        else if (heckklappeMode == 1)
        {
            // At 40 degrees per second opening takes 90/40 = 2.25 s; the angle is clamped to
            // exactly 90 on the frame it passes that value.
            heckklappeAngle += Time.deltaTime * 40;
            if (heckklappeAngle >= 90)
            {
                heckklappeAngle = 90;
                heckklappeMode = 2;
                heckklappeOffen = true;
            }
        }
        else if (heckklappeMode == 2)
        {
            if (heckklappeStartCloseAnim)
            {
                heckklappeMode = 3;
                heckklappeStartCloseAnim = false;
                // Clearing heckklappeOffen here withdraws the suit and Geiger-counter interaction
                // in Update as soon as closing starts.
                heckklappeOffen = false;
            }
        }
        else
        {
            // Closing mirrors opening and is clamped back to exactly 0 before returning to mode 0.
            heckklappeAngle -= Time.deltaTime * 40;
            if (heckklappeAngle <= 0)
            {
                heckklappeAngle = 0;
                heckklappeMode = 0;
            }
        }
    }

    public override void Update()
    {
        // base.Update runs first, so currentSpeed and the other inherited state are current for
        // the checks below.
        base.Update();
        
        if (containerMode == 0)
        {
            // Lowering needs driving mode, the R input and near standstill, meaning a speed
            // magnitude below 0.5 in either direction.
            if ((GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN) && get_input(KeyCode.R) && (Mathf.Abs(currentSpeed) < 0.5f))
            {
                pumpeSoundStart = (GameObject)Instantiate(sfxPumpeStart);
                pumpeSoundStart.transform.parent = soundPosPumpe.transform;
                pumpeSoundStart.transform.localPosition = Vector3.zero;
                pumpeSoundStart.active = true;
                soundmode_pumpenmotor = 0;
                 
                containerMode = 1;
                // Update switches driving input back on only at the end of raising, so it stays
                // off from mode 1 through mode 5.
                vehicleInputScript.enabled = false;
            }
        }
        else if (containerMode == 1)
        {
            // Wait until soundcontroll reaches mode 1, 3.8 s after the start sound, before
            // starting the lowering clip.
            if (soundmode_pumpenmotor == 1)
            {
                containerMode = 2;
                containerAnimation.Play("runter");
            }
        }
        else if (containerMode == 2)
        {
            // Lowering has finished when the clip stops: the running loop is replaced by the stop
            // sound and the pump machine goes to mode 2.
            if (!containerAnimation.isPlaying)
            {
                containerMode = 3;
                containerUnten = true;
                pumpeSoundStop = (GameObject)Instantiate(sfxPumpeStop);
                pumpeSoundStop.transform.parent = soundPosPumpe.transform;
                pumpeSoundStop.transform.localPosition = Vector3.zero;
                pumpeSoundStop.active = true;
                // Clearing the reference after Destroy records that no running loop exists any
                // more.
                Destroy(pumpeSoundRun);
                pumpeSoundRun = null;
                soundmode_pumpenmotor = 2;
            }
        }
        else if (containerMode == 3)
        {
            // Raising is started under the same driving, R and standstill conditions as lowering.
            if ((GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN) && get_input(KeyCode.R) && (Mathf.Abs(currentSpeed) < 0.5f))
            {
                pumpeSoundStart = (GameObject)Instantiate(sfxPumpeStart);
                pumpeSoundStart.transform.parent = soundPosPumpe.transform;
                pumpeSoundStart.transform.localPosition = Vector3.zero;
                pumpeSoundStart.active = true;
                soundmode_pumpenmotor = 0;
            
                containerMode = 4;
                // containerUnten is cleared before the lift begins, so every on-foot interaction
                // stops at once, even if the shutters or hatch are still open.
                containerUnten = false;
            }
        }
        else if (containerMode == 4)
        {
            if (soundmode_pumpenmotor == 1)
            {
                containerMode = 5;
                containerAnimation.Play("rauf");
            }
        }
        else if (containerMode == 5)
        {
            // Raising is finished when the rauf clip stops; the stop sound plays as it does after
            // lowering.
            if (!containerAnimation.isPlaying)			
            {
                containerMode = 0;
                pumpeSoundStop = (GameObject)Instantiate(sfxPumpeStop);
                pumpeSoundStop.transform.parent = soundPosPumpe.transform;
                pumpeSoundStop.transform.localPosition = Vector3.zero;
                pumpeSoundStop.active = true;
                Destroy(pumpeSoundRun);
                pumpeSoundRun = null;
                soundmode_pumpenmotor = 2;
                
                // Input is switched back on only if the player is still in driving mode; otherwise
                // this method leaves it off.
                if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN)
                    vehicleInputScript.enabled = true;
            }
        }

        // Shutter, hatch and sound states advance every frame after the container step, in any
        // player mode.
        this.rollklappenControll();
        this.soundcontroll();

        // player IS watching the screen and doing actions
        if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN && GameGlobals.playerInteractionEnabled)
        {
            // All equipment interactions require the container to be down and resting (mode 3).
            if (containerUnten)
            {
                // The side shutters respond within 1.5 of either side position, but only in a
                // resting mode, so a running animation cannot be interrupted.
                if ((this.Distance(position_klappe_links.transform.position, player.transform.position, 1.5f) |
                     this.Distance(position_klappe_rechts.transform.position, player.transform.position, 1.5f)) &&
                    ((rollklappenMode == 0) | (rollklappenMode == 2)))
                {
                    // On the frame E is pressed only the request flag is set; on other frames the
                    // matching open or close prompt flag is set instead.
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        if (rollklappenOffen)
                            rollklappenStartCloseAnim = true;
                        else
                            rollklappenStartOpenAnim = true;
                    }
                    else
                    {
                        if (!rollklappenOffen)
                            this.hudDisplay.interactionRollklappeOeffnen = true;
                        else
                            this.hudDisplay.interactionRollklappeSchliessen = true;
                    }

                }

                // The rear hatch follows the same rules, with its own position, a 1.5 range and
                // its own modes.
                if (this.Distance(position_klappe_hinten.transform.position, player.transform.position, 1.5f) &&
                    ((heckklappeMode == 0) | (heckklappeMode == 2)))
                {
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        if (heckklappeOffen)
                            heckklappeStartCloseAnim = true;
                        else
                            heckklappeStartOpenAnim = true;
                    }
                    else
                    {
                        if (!heckklappeOffen)
                            this.hudDisplay.interactionContainerHeckklappeOeffnen = true;
                        else
                            this.hudDisplay.interactionContainerHeckklappeSchliessen = true;
                    }
                }

                // Suit and Geiger counter need an open hatch, no open message box and the player
                // within 1.5 of the gear position.
                if (heckklappeOffen && !this.hudDisplay.showMessageBoxAlarmbefehl && !this.hudDisplay.showMessageBoxWaitKey &&
                    this.Distance(player.transform.position, position_geigerzaehler_schutzanzug.transform.position, 1.5f))
                {
						if (Input.GetKeyDown(KeyCode.F))
						{
							// F puts the suit on only if no breathing apparatus, no suit and no
							// air cylinder is held. In every other case it takes the suit off,
							// writes atemluftFuellstandHolding back to slot 7 and drops a held
							// cylinder, so F while wearing breathing apparatus also takes that
							// branch.
							if (!GameGlobals.atemschutz && !GameGlobals.abcschutz && (GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE))
							{
								GameGlobals.abcschutz = true;
								// Slot 7 of the fill-level array is copied into
								// atemluftFuellstandHolding while the suit is worn and copied back
								// when it is removed.
								GameGlobals.atemluftFuellstandHolding = GameGlobals.atemluftFuellstand[7];
							}
							else
							{
								GameGlobals.abcschutz = false;
								GameGlobals.atemluftFuellstand[7] = GameGlobals.atemluftFuellstandHolding;
								if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE)
									GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.NICHTS;
							}
						}
						else
						{
							this.hudDisplay.interactionAtemschutz = true;
						}	
						if (Input.GetKeyDown(KeyCode.G))
						{
							// Picking up works only with empty hands. If the counter is already
							// held, putObjectsBackPlaySound is called without choosing a new
							// object, and if anything else is held nothing happens; the same
							// pattern repeats for each item below.
							if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
							{
								this.hudArmsObjects.putObjectsBackPlaySound();
								GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.GEIGERZAEHLER;
							}
							else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.GEIGERZAEHLER)
							{
								this.hudArmsObjects.putObjectsBackPlaySound();
							}
						}
						else
						{
							this.hudDisplay.interactionGeigerzaehler = true;
						}
                }
                
                // Equipment behind the side shutters needs them fully open and no open message
                // box; each item uses a 1.0 range.
                if (rollklappenOffen && !this.hudDisplay.showMessageBoxAlarmbefehl && !this.hudDisplay.showMessageBoxWaitKey)
                {
                    if (this.Distance(player.transform.position, position_bleibehaelter.transform.position, 1.0f))
                    {
                        // G is also the broom's key: with empty hands and both in range, this
                        // branch picks up the lead container first, and the broom branch then
                        // finds BLEIBEHAELTER in hand and does nothing that frame.
                        if (Input.GetKeyDown(KeyCode.G))
                        {
                            if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
                            {
                                this.hudArmsObjects.putObjectsBackPlaySound();
                                GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.BLEIBEHAELTER;
                            }
                            else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BLEIBEHAELTER)
                            {
                                this.hudArmsObjects.putObjectsBackPlaySound();
                            }
                        }
                        else
                        {
                            this.hudDisplay.interactionBleibehaelter = true;
                        }
                    }

                    if (this.Distance(player.transform.position, position_absperrhut.transform.position, 1.0f))
                    {
                        // H is used only by the cone, so it never conflicts with another item.
                        if (Input.GetKeyDown(KeyCode.H))
                        {
                            if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
                            {
                                this.hudArmsObjects.putObjectsBackPlaySound();
                                GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.ABSPERRHUT;
                            }
                            else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.ABSPERRHUT)
                            {
                                this.hudArmsObjects.putObjectsBackPlaySound();
                            }
                        }
                        else
                        {
                            this.hudDisplay.interactionAbsperrhut = true;
                        }
                    }

                    if (this.Distance(player.transform.position, position_besen_bindemittel.transform.position, 1.0f))
                    {
                        if (Input.GetKeyDown(KeyCode.G))
                        {
                            if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
                            {
                                this.hudArmsObjects.putObjectsBackPlaySound();
                                GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.BESEN;
                            }
                            else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BESEN)
                            {
                                this.hudArmsObjects.putObjectsBackPlaySound();
                            }
                        }
                        else
                        {
                            this.hudDisplay.interactionBesen = true;
                        }
                        // F is shared with the pump branch below; with both in range the first
                        // match wins in the same way as for G.
                        if (Input.GetKeyDown(KeyCode.F))
                        {
                            if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
                            {
                                this.hudArmsObjects.putObjectsBackPlaySound();
                                GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.BINDEMITTEL;
                            }
                            else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.BINDEMITTEL)
                            {
                                this.hudArmsObjects.putObjectsBackPlaySound();
                            }
                        }
                        else
                        {
                            this.hudDisplay.interactionBindemittel = true;
                        }
                    }

                    // The pump is offered only while GameGlobals.pumpe_aufgestellt is false.
                    if (this.Distance(player.transform.position, position_pumpe.transform.position, 1.0f) && !GameGlobals.pumpe_aufgestellt)
                    {
                        if (Input.GetKeyDown(KeyCode.F))
                        {
                            if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
                            {
                                this.hudArmsObjects.putObjectsBackPlaySound();
                                GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.PUMPE;
                            }
                            else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.PUMPE)
                            {
                                this.hudArmsObjects.putObjectsBackPlaySound();
                            }
                        }
                        else
                        {
                            this.hudDisplay.interactionPumpe = true;
                        }
                    }
                }
            }	// if (containerUnten)
        }	// if (GameGlobals.player_mode == PLAYER_MODE.INTERAKTION)
        
        if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN)
        {
            // The cockpit gauges are updated only in driving mode.
            this.tachoDisplay();
        }
        
        // heckklappenansteuerung
        this.heckklappe.transform.localEulerAngles = new Vector3(this.heckklappeAngle,0,0);
        
        // containerCollider positionieren
        if ((containerMode == 0) | (containerMode == 3))
        {
            // The collider follows the container only in resting modes 0 and 3; during any
            // hook-arm motion it is moved to y -10000, away from the truck.
            containerCollider.transform.position = this.container.transform.position;
            containerCollider.transform.rotation = this.container.transform.rotation;
        }
        else
        {
            containerCollider.transform.position = new Vector3(0, -10000, 0);
        }
    }
    
    private void LateUpdate()
    {
        // Runs after this frame's movement. A height change above 0.2 against the accepted value
        // is rejected and the old height restored: for example, last 0.50 and now 0.78 gives 0.28
        // > 0.2, so the wheel stays at 0.50 and the baseline is unchanged.
        float y = wheelFL.transform.localPosition.y;
        if (Mathf.Abs(lastFrameYPosReifenFL - y) > 0.2f)
            y = lastFrameYPosReifenFL;
        lastFrameYPosReifenFL = y;
        wheelFL.transform.localPosition = new Vector3(wheelFL.transform.localPosition.x, y, wheelFL.transform.localPosition.z);
        y = wheelFR.transform.localPosition.y;
        if (Mathf.Abs(lastFrameYPosReifenFR - y) > 0.2f)
            y = lastFrameYPosReifenFR;
        lastFrameYPosReifenFR = y;
        wheelFR.transform.localPosition = new Vector3(wheelFR.transform.localPosition.x, y, wheelFR.transform.localPosition.z);
        
        // camber und toe in
        this.wheelML.transform.localEulerAngles = this.reifen_hinten_links2.transform.localEulerAngles;
        // Each middle wheel copies the local rotation of the rear tire mesh on its side, so camber
        // and toe match the rear axle.
        this.wheelMR.transform.localEulerAngles = this.reifen_hinten_rechts2.transform.localEulerAngles;
        
        y = wheelBL.transform.localPosition.y;
        if (Mathf.Abs(lastFrameYPosReifenBL - y) > 0.2f)
            y = lastFrameYPosReifenBL;
        lastFrameYPosReifenBL = y;
        wheelBL.transform.localPosition = new Vector3(wheelBL.transform.localPosition.x, y, wheelBL.transform.localPosition.z);
        // The middle wheels reuse the filtered rear height on their side rather than their own.
        wheelML.transform.localPosition = new Vector3(wheelML.transform.localPosition.x, y, wheelML.transform.localPosition.z);
        y = wheelBR.transform.localPosition.y;
        if (Mathf.Abs(lastFrameYPosReifenBR - y) > 0.2f)
            y = lastFrameYPosReifenBR;
        lastFrameYPosReifenBR = y;
        wheelBR.transform.localPosition = new Vector3(wheelBR.transform.localPosition.x, y, wheelBR.transform.localPosition.z);
        wheelMR.transform.localPosition = new Vector3(wheelMR.transform.localPosition.x, y, wheelMR.transform.localPosition.z);
    }
}
