/*
 * Runs an AI-driven vehicle that drives to its target, lowers its container there and then lets
 * the walking player open its shutters and tail flap and take equipment out of it. Update moves
 * through three phases. While driving it waits for aiDriver.TargetReached(). While unloading it
 * steps containerMode in time with the pump sound phases that soundControll advances. Once the
 * container is down it reads the player's keys, sets HUD hint flags and changes GameGlobals. Keys
 * only raise request flags, and rollklappenControll turns those into animation state changes in
 * the same frame; reset puts all of this back to the start.
 */
using UnityEngine;

public class VehicleAIControllerWechsellader : VehicleAIController {

	/// <summary>
	/// Phase of Update: 0 driving to target, 1 lowering the container, 2 container down and open to
	/// player interaction; only reset sets it back to 0.
	/// </summary>
	private int mode;
	/// <summary>
	/// 0 stowed, 1 waiting for the pump sound to reach its running phase, 2 "runter" animation
	/// playing, 3 container down; it also decides where containerCollider is placed.
	/// </summary>
	public int containerMode;
	public bool containerUnten;
	public bool rollklappenOffen;
	public bool rollklappenStartOpenAnim;
	public bool rollklappenStartCloseAnim;
	public bool heckklappeOffen;
	public bool heckklappeStartOpenAnim;
	public bool heckklappeStartCloseAnim;
	
	public bool containerAbgeladen;
	
	
	/// <summary>
	/// 0 closed, 1 "open" clip playing, 2 open, 3 "close" clip playing; the player can only toggle
	/// in states 0 and 2.
	/// </summary>
	private int rollklappenMode;
	/// <summary>
	/// Same four states as rollklappenMode, but the opening and closing are driven by
	/// heckklappeAngle rather than by an animation clip.
	/// </summary>
	private int heckklappeMode;
	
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
	/// Tail flap rotation in degrees, kept between 0 and 90 and written each frame to the flap's
	/// local X rotation.
	/// </summary>
	private float heckklappeAngle;
	
	private GameObject reifen_hinten_links1;
	private GameObject reifen_hinten_rechts1;
	private GameObject reifen_hinten_links2;
	private GameObject reifen_hinten_rechts2;
	
	private GameObject cockpit;
	private GameObject beifahrer;
	
	private GameObject container;
	private GameObject containerCollider;
	private GameObject pumpeSchlauch;
	private Animation containerAnimation;
	
	public override void Awake(){
		base.Awake();
		
		container=transform.Find("body_main/hubarm_animation/master_null/hubarm:hubarm_part1/hubarm:hubarm_part2/hubarm:hubarm_part3/hubarm:hubarm_part4/container_null/container").gameObject;
		containerAnimation=transform.Find("body_main/hubarm_animation").gameObject.GetComponent<Animation>();
		// Found by a scene-wide path rather than under this vehicle, so the scene must contain it.
		containerCollider=GameObject.Find("Fahrzeuge_Spieler/WechselladerContainerCollider");
		
		position_klappe_links=container.transform.Find("position_klappe_links").gameObject;
		position_klappe_rechts=container.transform.Find("position_klappe_rechts").gameObject;
		position_klappe_hinten=container.transform.Find("position_klappe_hinten").gameObject;
		position_absperrhut=container.transform.Find("position_absperrhut").gameObject;
		position_besen_bindemittel=container.transform.Find("position_besen_bindemittel").gameObject;
		position_bleibehaelter=container.transform.Find("position_bleibehaelter").gameObject;
		position_pumpe=container.transform.Find("position_pumpe").gameObject;
		position_geigerzaehler_schutzanzug=container.transform.Find("position_klappe_hinten").gameObject;

		
		rollklappenAnim=container.transform.Find("rollklappen_animation").gameObject.GetComponent<Animation>();
		heckklappe=container.transform.Find("heckklappe").gameObject;
		// The hose stays hidden until the shutters are fully open; rollklappenControll shows and
		// hides it from then on.
		pumpeSchlauch=container.transform.Find("container_innen/pumpe_schlauch").gameObject;pumpeSchlauch.active=false;
		

		reifen_hinten_links1=transform.Find("wheel_ml").gameObject;
		reifen_hinten_rechts1=transform.Find("wheel_mr").gameObject;
		reifen_hinten_links2=transform.Find("wheel_rl").gameObject;
		reifen_hinten_rechts2=transform.Find("wheel_rr").gameObject;

		// -1 means the pump sound is off; soundControll does nothing in that state or in the
		// running state 1.
		soundmode_pumpenmotor=-1;
		sound_counter_pumpenmotor=0f;
		soundPosPumpe=transform.Find("soundPosPumpe").gameObject;
		
		sfxMotorStart=DynamicSoundEffects.transform.Find("sfx_motorLkwStart").gameObject;
		sfxMotorRun=DynamicSoundEffects.transform.Find("sfx_motorLkwRun").gameObject;
		sfxMotorStop=DynamicSoundEffects.transform.Find("sfx_motorLkwStop").gameObject;
		soundPosMotor=transform.Find("soundPosMotor").gameObject;

		
		cockpit=transform.Find("body_main/cockpit").gameObject;
		// Cockpit and co-driver are hidden here and again in initAICar after the base
		// initialisation.
		cockpit.SetActiveRecursively(false);
		
		beifahrer=transform.Find("body_main/Feuerwehrmann_Beifahrer").gameObject;
		beifahrer.SetActiveRecursively(false);

		containerMode=0;
		containerUnten=false;
		heckklappeAngle=0f;
		rollklappenOffen=false;
		rollklappenStartOpenAnim=false;
		rollklappenStartCloseAnim=false;
		heckklappeOffen=false;
		heckklappeStartOpenAnim=false;
		heckklappeStartCloseAnim=false;
		
		
		rollklappenMode=0;
		heckklappeMode=0;
		
		mode=0;
		
	}
	
	public override void initAICar(){
		base.initAICar();
		cockpit.SetActiveRecursively(false);
		beifahrer.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Times the pump sound phases. In state 0 it waits 3.8 s, then spawns the looping run sound
	/// under soundPosPumpe and moves to 1, which Update's containerMode 1 waits for. In state 2 it
	/// waits 1 s and returns to -1. The counter is cleared on each change of state, so every timed
	/// phase starts from zero.
	/// </summary>
	private void soundControll(){
		if (soundmode_pumpenmotor==0){//Motor Start
			sound_counter_pumpenmotor+=Time.deltaTime*1f;
			if(sound_counter_pumpenmotor>= 3.8f){
				pumpeSoundRun=(GameObject) Instantiate(sfxPumpeRun);
				pumpeSoundRun.transform.parent=soundPosPumpe.transform;
				pumpeSoundRun.transform.localPosition=Vector3.zero;
				pumpeSoundRun.active=true;
				
				sound_counter_pumpenmotor=0f;
				soundmode_pumpenmotor=1;//Motor-Läuft
			}
		}
		
		if (soundmode_pumpenmotor==2){//Motor Stop
			sound_counter_pumpenmotor+=Time.deltaTime*1f;
			if(sound_counter_pumpenmotor>= 1f){
				sound_counter_pumpenmotor=0f;
				soundmode_pumpenmotor=-1;//Motor-Aus
			}
		}
		if (soundmode_pumpenmotor==-1){//Motor-aus
			return;
		}
	
	}
	
	/// <summary>
	/// Advances the shutter and tail flap state machines once per frame from the request flags.
	/// Each flag is cleared once it is used, so one key press starts exactly one animation.
	/// </summary>
	private void rollklappenControll(){
		
		
		if(rollklappenMode==0){
			// Hiding the hose every frame in the closed state also hides it after reset, since
			// reset only sets rollklappenMode to 0.
			pumpeSchlauch.active=false;
			if(rollklappenStartOpenAnim){
				rollklappenAnim.Play("open");
				rollklappenStartOpenAnim=false;
				rollklappenMode=1;
			}
			
		}else if(rollklappenMode==1){//Anim open
			// The clip must finish before rollklappenOffen turns true, so the hose and the shutter
			// items only appear once the shutters are fully open.
			if(!rollklappenAnim.isPlaying){
				rollklappenMode=2;
				rollklappenOffen=true;
			}
		}else if(rollklappenMode==2){//fahre aus
			pumpeSchlauch.active=true;			
			if(rollklappenStartCloseAnim){				
				rollklappenAnim.Play("close");
				rollklappenStartCloseAnim=false;					
				rollklappenMode=3;
			}
		}else{//Anim close
			if(!rollklappenAnim.isPlaying){
				rollklappenMode=0;
				rollklappenOffen=false;
			}
		}
		
		
			
		if(heckklappeMode==0){//geschlossen
			if(heckklappeStartOpenAnim){
				heckklappeMode=1;
				heckklappeStartOpenAnim=false;
			}
		}else if(heckklappeMode==1){//Anim open
			// At 40 degrees per second the flap needs 90/40 = 2.25 s to open; the angle is clamped
			// to 90 in case the last frame overshoots.
			heckklappeAngle+=Time.deltaTime*40f;
			if(heckklappeAngle>=90f){
				heckklappeAngle=90f;
				heckklappeMode=2;
				heckklappeOffen=true;
			}
		}else if(heckklappeMode==2){//offen
			if(heckklappeStartCloseAnim){
				heckklappeMode=3;
				heckklappeStartCloseAnim=false;
				// heckklappeOffen is cleared as soon as closing starts, which removes access to
				// the protective suit and counter during the 2.25 s close.
				heckklappeOffen=false;
			}
		}else{//Anim close
			heckklappeAngle-=Time.deltaTime*40f;
			if(heckklappeAngle<=0f){
				heckklappeAngle=0f;
				heckklappeMode=0;
			}
		}
	}
	
	
	
	

	

	/// <summary>
	/// Returns the vehicle to its driving state. Running animations are stopped first so that
	/// "rauf" and "close" can play and put a lowered container and open shutters back. Any spawned
	/// pump sound objects are destroyed, and every flag and state machine is set back to its
	/// starting value.
	/// </summary>
	public override void reset (){
		base.reset();
		mode=0;
		
		if(containerAnimation.isPlaying){
			containerAnimation.Stop();
			
		}

		// Any containerMode other than 0 means the container has at least started lowering, so it
		// is raised again.
		if(containerMode!=0){
			containerAnimation.Play("rauf");
			
		}
		
		if(rollklappenAnim.isPlaying){
			rollklappenAnim.Stop();
		}
		
		if(rollklappenMode!=0){
			rollklappenAnim.Play("close");
		}
		
		
		if(pumpeSoundRun!=null){
			Destroy(pumpeSoundRun);
		}
		if(pumpeSoundStart!=null){
			Destroy(pumpeSoundStart);
		}
		if(pumpeSoundStop!=null){
			Destroy(pumpeSoundStop);
		}
		
		pumpeSoundRun=null;
		pumpeSoundStart=null;
		pumpeSoundStop=null;
		
		soundmode_pumpenmotor=-1;
		
		containerMode=0;
		containerUnten=false;
		heckklappeAngle=0f;
		rollklappenOffen=false;
		rollklappenStartOpenAnim=false;
		rollklappenStartCloseAnim=false;
		heckklappeOffen=false;
		heckklappeStartOpenAnim=false;
		heckklappeStartCloseAnim=false;
		
		
		rollklappenMode=0;
		heckklappeMode=0;
		

	}
	
	
	
	public override void Update () {
		
		base.Update();

		// Phase 0 ends only when the AI driver reports that it has reached its target; before
		// that, nothing in the container logic runs.
		if(mode == 0 && aiDriver.TargetReached()){
			mode=1;
		}
		
		
		if(mode==1){// Lkw steht am Einsatzort -> Container Abladen
			
			// Starting the pump sound and setting soundmode to 0 begins the 3.8 s timer in
			// soundControll; the container waits for it before moving.
			if(containerMode==0){
				pumpeSoundStart=(GameObject)Instantiate(sfxPumpeStart);
				pumpeSoundStart.transform.parent=soundPosPumpe.transform;
				pumpeSoundStart.transform.localPosition=Vector3.zero;
				pumpeSoundStart.active=true;
				soundmode_pumpenmotor=0; //Motor-Start
				containerMode=1;
			}else if(containerMode==1){//Motor läuft
				if(soundmode_pumpenmotor==1){
					containerMode=2;
					containerAnimation.Play("runter");
				}
			}else{//Anim läuft
				// Once the "runter" clip ends, the container counts as down. The run sound is
				// replaced by the stop sound, and the 1 s stop timer starts.
				if(!containerAnimation.isPlaying){
					containerMode=3;
					containerUnten=true;
					
					pumpeSoundStop=(GameObject)Instantiate(sfxPumpeStop);
					pumpeSoundStop.transform.parent=soundPosPumpe.transform;
					pumpeSoundStop.transform.localPosition=Vector3.zero;
					pumpeSoundStop.active=true;
					Destroy(pumpeSoundRun);
					pumpeSoundRun=null;
					soundmode_pumpenmotor=2; //Motor-Stop
					mode=2;	
				}
				
			}
		}
		
		if(mode==2){//Container heruntergelassen- Player kann manipulieren wenn innerhalb Einsatzgebiet
			
			
			// Interaction needs the player on foot, interaction enabled and the container fully
			// down.
			if ( GameGlobals.player_mode==GameGlobals.PLAYER_MODE.LAUFEN &&  GameGlobals.playerInteractionEnabled && containerUnten){//WL1 hinten Sicht: links-rechts vertauscht
				// Either side's position within the 1.5 radius given to Distance will do. Toggling
				// is only accepted in the settled states 0 or 2, so a press during an animation is
				// ignored. Without a press, the matching open or close hint is shown on the HUD.
				if((Distance(position_klappe_links.transform.position,player.transform.position,1.5f)  | (Distance(position_klappe_rechts.transform.position,player.transform.position,1.5f)) ) && (rollklappenMode==0 | rollklappenMode==2)){
					if(Input.GetKeyDown(KeyCode.E)){
						if(rollklappenOffen){rollklappenStartCloseAnim=true;}else{rollklappenStartOpenAnim=true;}	
					}else{
						if(!rollklappenOffen){hudDisplay.interactionRollklappeOeffnen=true;}else{hudDisplay.interactionRollklappeSchliessen=true;}	
					}
				}
				if(Distance(position_klappe_hinten.transform.position,player.transform.position,1.5f) && (heckklappeMode==0 | heckklappeMode==2)){
					if(Input.GetKeyDown(KeyCode.E)){
						if(heckklappeOffen){heckklappeStartCloseAnim=true;}else{heckklappeStartOpenAnim=true;}
					}else{
						if(!heckklappeOffen){hudDisplay.interactionContainerHeckklappeOeffnen=true;}else{hudDisplay.interactionContainerHeckklappeSchliessen=true;}
					}					
				}
				
				// Suit and counter can only be reached while the tail flap is fully open and
				// neither message box is showing.
				if (heckklappeOffen && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey){
					if(Distance(player.transform.position,position_geigerzaehler_schutzanzug.transform.position,1.5f)){
						if(Input.GetKeyDown(KeyCode.F)){//Atemschutz/Schutzanzug
							// Putting the suit on needs no breathing protection, no ABC protection
							// and no air bottle in hand. The fill level of slot 7 then becomes the
							// level held by the player. Otherwise the suit comes off, the held
							// level is written back to slot 7, and any bottle in hand is dropped.
							if(!GameGlobals.atemschutz && !GameGlobals.abcschutz && GameGlobals.playerHoldsObject!=GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE)
				 			{
								GameGlobals.abcschutz=true;
								GameGlobals.atemluftFuellstandHolding=GameGlobals.atemluftFuellstand[7]; //Atemluft aus Flaschenslot
							}else{
								GameGlobals.abcschutz=false;
								GameGlobals.atemluftFuellstand[7]=GameGlobals.atemluftFuellstandHolding;
								
								if(GameGlobals.playerHoldsObject ==GameGlobals.PLAYER_OBJECT.ATEMLUFTFLASCHE){GameGlobals.playerHoldsObject=GameGlobals.PLAYER_OBJECT.NICHTS;}
							}
						}else{
							hudDisplay.interactionAtemschutz=true;	
						}
							
						if(Input.GetKeyDown(KeyCode.G)){//Geigerzaehler
							// With empty hands the item is taken. If the same item is already
							// held, only putObjectsBackPlaySound is called and playerHoldsObject
							// is left unchanged here; holding a different item does nothing.
							if(GameGlobals.playerHoldsObject==GameGlobals.PLAYER_OBJECT.NICHTS){
								hudArmsObjects.putObjectsBackPlaySound();
								GameGlobals.playerHoldsObject=GameGlobals.PLAYER_OBJECT.GEIGERZAEHLER;
							}else if(GameGlobals.playerHoldsObject==GameGlobals.PLAYER_OBJECT.GEIGERZAEHLER){
								hudArmsObjects.putObjectsBackPlaySound();
							}
						}else{
							hudDisplay.interactionGeigerzaehler=true;
						}
					}
				}
				
				// Items behind the shutters use a smaller 1 radius and need the shutters fully
				// open.
				if (rollklappenOffen && !hudDisplay.showMessageBoxAlarmbefehl && !hudDisplay.showMessageBoxWaitKey){
					if(Distance(player.transform.position,position_bleibehaelter.transform.position,1f)){
						if(Input.GetKeyDown(KeyCode.G)){//Bleibehaelter
							if(GameGlobals.playerHoldsObject==GameGlobals.PLAYER_OBJECT.NICHTS){
								hudArmsObjects.putObjectsBackPlaySound();
								GameGlobals.playerHoldsObject=GameGlobals.PLAYER_OBJECT.BLEIBEHAELTER;
							}else if(GameGlobals.playerHoldsObject==GameGlobals.PLAYER_OBJECT.BLEIBEHAELTER){
								hudArmsObjects.putObjectsBackPlaySound();
							}
						}else{
							hudDisplay.interactionBleibehaelter=true;
						}
					}
					if(Distance(player.transform.position,position_absperrhut.transform.position,1f)){
						if(Input.GetKeyDown(KeyCode.H)){//Absperrhuete
							if(GameGlobals.playerHoldsObject==GameGlobals.PLAYER_OBJECT.NICHTS){
								hudArmsObjects.putObjectsBackPlaySound();
								GameGlobals.playerHoldsObject=GameGlobals.PLAYER_OBJECT.ABSPERRHUT;
							}else if(GameGlobals.playerHoldsObject==GameGlobals.PLAYER_OBJECT.ABSPERRHUT){
								hudArmsObjects.putObjectsBackPlaySound();
							}
						}else{
								hudDisplay.interactionAbsperrhut=true;
						}
					}
					if(Distance(player.transform.position,position_besen_bindemittel.transform.position,1f)){
						if(Input.GetKeyDown(KeyCode.G)){//Besen
							if(GameGlobals.playerHoldsObject==GameGlobals.PLAYER_OBJECT.NICHTS){
								hudArmsObjects.putObjectsBackPlaySound();
								GameGlobals.playerHoldsObject=GameGlobals.PLAYER_OBJECT.BESEN;
							}else if(GameGlobals.playerHoldsObject==GameGlobals.PLAYER_OBJECT.BESEN){
								hudArmsObjects.putObjectsBackPlaySound();
							}
						}else{
							hudDisplay.interactionBesen=true;
						}
						
						if(Input.GetKeyDown(KeyCode.F)){//Bindemittel
							if(GameGlobals.playerHoldsObject==GameGlobals.PLAYER_OBJECT.NICHTS){
								hudArmsObjects.putObjectsBackPlaySound();
								GameGlobals.playerHoldsObject=GameGlobals.PLAYER_OBJECT.BINDEMITTEL;
							}else if(GameGlobals.playerHoldsObject==GameGlobals.PLAYER_OBJECT.BINDEMITTEL){
								hudArmsObjects.putObjectsBackPlaySound();
							}
						}else{
							hudDisplay.interactionBindemittel=true;
						}
					}
					// The pump can only be taken while GameGlobals.pumpe_aufgestellt is false.
					if(Distance(player.transform.position,position_pumpe.transform.position,1f) && !GameGlobals.pumpe_aufgestellt){
							if(Input.GetKeyDown(KeyCode.F)){//Pumpe
								if(GameGlobals.playerHoldsObject==GameGlobals.PLAYER_OBJECT.NICHTS){
									hudArmsObjects.putObjectsBackPlaySound();
									GameGlobals.playerHoldsObject=GameGlobals.PLAYER_OBJECT.PUMPE;
								}else if(GameGlobals.playerHoldsObject==GameGlobals.PLAYER_OBJECT.PUMPE){
									hudArmsObjects.putObjectsBackPlaySound();
								}
							}else{
								hudDisplay.interactionPumpe=true;
							}						
						}
				}
			}
		}

		// These run in every phase after the input checks, so a request set this frame starts its
		// animation in the same frame.
		rollklappenControll();
		soundControll();
		
		


		// The middle rear wheels copy the last wheels' rotation and height but keep their own x
		// and z, so both axles turn and spring together.
		reifen_hinten_links1.transform.localEulerAngles=reifen_hinten_links2.transform.localEulerAngles;
		reifen_hinten_rechts1.transform.localEulerAngles=reifen_hinten_rechts2.transform.localEulerAngles;
		reifen_hinten_links1.transform.localPosition=new Vector3(reifen_hinten_links1.transform.localPosition.x,reifen_hinten_links2.transform.localPosition.y,reifen_hinten_links1.transform.localPosition.z);
		reifen_hinten_rechts1.transform.localPosition=new Vector3(reifen_hinten_rechts1.transform.localPosition.x,reifen_hinten_rechts2.transform.localPosition.y,reifen_hinten_rechts1.transform.localPosition.z);
		
		heckklappe.transform.localEulerAngles=new Vector3(heckklappeAngle,0f,0f);

		// The collider follows the container only while it is stowed (0) or fully down (3). While
		// it is lowering it is parked at y -10000, away from the play area.
		if(containerMode==0 | containerMode==3){
			containerCollider.transform.position=container.transform.position;
			containerCollider.transform.rotation=container.transform.rotation;
		}else{
			containerCollider.transform.position=new Vector3(0f,-10000f,0f);
		}
	}
	
	

}
