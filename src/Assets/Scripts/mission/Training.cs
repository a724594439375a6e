/*
 * Runs a fire-fighting training exercise as a state machine driven from outside. trainingInit
 * checks the player's preconditions and picks either a message state or a mission-selection state,
 * then trainingUpdate is called each frame to advance m_state on key presses, a countdown and
 * global game values. It shares state through GameGlobals (damage, held object, vehicle, mission
 * time, fire flag) and drives the HUD by setting HUDDisplay fields. Player control is frozen
 * during menus, instructions and countdown and restored only for the main phase. Leaving always
 * goes through trainingExit, the only place that returns to Default.
 */
using UnityEngine;
using System;

public class Training : MonoBehaviour
{
	
	/// <summary>
	/// Selects which mission StartMission sets up.
	/// </summary>
	private enum TRAINING_TYP
	{
		LOESCHEN_PALETTE = 0,
		LOESCHEN_AUTO = 1,
	}
	
	/// <summary>
	/// trainingUpdate has no case for Default, so nothing happens in that state until trainingInit
	/// picks a new one.
	/// </summary>
	public enum State
	{
		Default,
		HaendeNichtFrei,
		FahrzeugFehlt,
		FalschesFahrzeug,
		SelectMission_ELF,
		SelectMission_TLF,
		LoeschenPalette_Anleitung,
		LoeschenPalette_Countdown,
		LoeschenPalette_Main,
		LoeschenPalette_Ende,
		LoeschenAuto_Anleitung,
		LoeschenAuto_Countdown,
		LoeschenAuto_Main,
		LoeschenAuto_Ende,
		SpielerVerletzt,
	}
	
	public Training.State m_state;
	
	private GameObject m_player;
	private GameObject m_dynamicSoundEffects;
	private HUDDisplay m_hudDisplay;
	private CharacterMotor m_playerMotor;
	private FPSInputController m_playerController;
	private FireWaterSystem m_fireSystem;
	private Transform m_uebungsbereich;
	
	/// <summary>
	/// Damage saved at trainingInit and written back in trainingExit, so the zeroed damage used
	/// during training does not carry over.
	/// </summary>
	private float m_playerDamageOld;
	/// <summary>
	/// Seconds left before a mission starts; it is set to 10 when the instructions are confirmed
	/// and reduced by frame time.
	/// </summary>
	private float m_countDownTimer;
	
	
	private void Awake()
	{
		m_player = GameObject.Find("Player");
		m_playerMotor = m_player.GetComponent<CharacterMotor>();
		m_playerController = m_player.GetComponent<FPSInputController>();

		m_fireSystem = GameObject.Find("FireSystem").GetComponent<FireWaterSystem>();
		m_hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
		
		// The child's position is the centre of the training area checked in
		// IsPlayerVehicleInsideUebungsbereich.
		m_uebungsbereich = transform.Find("uebungsbereich");
	}
	
	
	public void trainingInit()
	{
		m_playerDamageOld = GameGlobals.playerDamage;
		
		m_hudDisplay.showScoreTime = false;
		m_hudDisplay.stopCountdown = true;
		m_hudDisplay.showCountdown = false;

		// The player is frozen in every branch below, since each resulting state shows a message
		// or menu first.
		DisablePlayer();
		
		// The checks run in this order, and the first one that fails picks the message state; the
		// position check indexes the vehicle list with player_vehicle, so it runs only after the
		// vehicle number is accepted.
		if( GameGlobals.playerHoldsObject != GameGlobals.PLAYER_OBJECT.NICHTS )
		{			
			// has player not free hands						
			m_state = Training.State.HaendeNichtFrei;
		}
		else if( IsPlayerVehicleValid() == false )
		{
			// player is not in a valid vehicle
			m_state = Training.State.FalschesFahrzeug;
		}
		else if( IsPlayerVehicleInsideUebungsbereich() == false )
		{
			// player's vehicle is not in "uebungsbereich"
			m_state = Training.State.FahrzeugFehlt;
		}
		else
		{
			// everything o.k. -> check type of player vehicle
			switch( GameGlobals.player_vehicle )
			{
				// Vehicle 0 is offered only the pallet mission; vehicles 3, 4 and 5 are offered
				// both missions.
				case(0):
					m_state = Training.State.SelectMission_ELF;
					break;
					
				case(3):
				case(4):
				case(5):
					m_state = Training.State.SelectMission_TLF;
					break;
			}
		}
	}
	
	
	private void trainingExit()
	{
		// Removes the training fire before the HUD and player are restored.
		m_fireSystem.FireSystemDeleteFire();
		
		GameGlobals.playerDamage = m_playerDamageOld;
		
		m_hudDisplay.showCountdown = false;
		m_hudDisplay.showMessageBox = false;
		m_hudDisplay.energybarActive = false;
		m_hudDisplay.showTrainingBox = false;
		m_hudDisplay.showCustomBox = false;
		
		EnablePlayer();
		
		GameGlobals.uebungActive = false;
		GameGlobals.mission_time_gone = false;
		m_state = State.Default;
	}
	
	
	private void StartMission( TRAINING_TYP trainingTyp )
	{
		// Zeroing damage lets the `>= 1` checks in the main phases measure only damage taken
		// during this mission.
		GameGlobals.playerDamage = 0f;
		m_hudDisplay.showTrainingBox = false;
		
		DisablePlayer();
		
		switch( trainingTyp )
		{
			case(TRAINING_TYP.LOESCHEN_PALETTE):
				// Vehicle 0 gets the ELF instruction text; any other vehicle gets the TLF text.
				if( GameGlobals.player_vehicle == 0 )
				{
					m_hudDisplay.messageBoxTextID = "ID_TRAINING_LOESCHEN_PALETTE_ANLEITUNG_ELF";
				}
				else
				{
					m_hudDisplay.messageBoxTextID = "ID_TRAINING_LOESCHEN_PALETTE_ANLEITUNG_TLF";
				}
				
				m_hudDisplay.showMessageBox = true;
				m_state = State.LoeschenPalette_Anleitung;
				break;
				
			case(TRAINING_TYP.LOESCHEN_AUTO):
				m_hudDisplay.messageBoxTextID = "ID_TRAINING_LOESCHEN_AUTO_ANLEITUNG";
				m_hudDisplay.showMessageBox = true;
				m_state = State.LoeschenAuto_Anleitung;
				break;
		}
	}


	/// <summary>
	/// GetKeyDown is true only in the frame a key goes down, so this must be called every frame for
	/// key presses to be seen.
	/// </summary>
	public void trainingUpdate()
	{
		switch( m_state )
		{
			// The three message states set their text every frame and wait for F to leave.
			case(State.FahrzeugFehlt):
				m_hudDisplay.showMessageBox = true;
				m_hudDisplay.messageBoxTextID = "ID_TRAINING_SPIELERFAHRZEUG_FEHLT";
				if( Input.GetKeyDown(KeyCode.F) ) { trainingExit(); }
				break;
				
			case(State.FalschesFahrzeug):
				m_hudDisplay.showMessageBox = true;
				m_hudDisplay.messageBoxTextID = "ID_TRAINING_FALSCHES_FAHRZEUG";
				if( Input.GetKeyDown(KeyCode.F) ) { trainingExit(); }
				break;
				
			case(State.HaendeNichtFrei):
				m_hudDisplay.showMessageBox = true;
				m_hudDisplay.messageBoxTextID = "ID_TRAINING_HAENDE_NICHT_FREI";
				if( Input.GetKeyDown(KeyCode.F) ) { trainingExit(); }
				break;
				
			case(State.SelectMission_ELF):
				m_hudDisplay.showTrainingBox = true;
				m_hudDisplay.trainingBoxTextID01 = "ID_TRAINING_SELECT_LOESCHEN_PALETTE";
				// Empty IDs clear menu lines that this vehicle is not offered.
				m_hudDisplay.trainingBoxTextID02 = String.Empty;
				m_hudDisplay.trainingBoxTextID03 = String.Empty;
				
				// F is tested first, so pressing F and 1 in the same frame leaves instead of
				// starting a mission.
				if( Input.GetKeyDown(KeyCode.F) )
				{
					trainingExit();
				}
				else if( Input.GetKeyDown(KeyCode.Alpha1) || 
					 	 Input.GetKeyDown(KeyCode.Keypad1) )
				{
					StartMission( TRAINING_TYP.LOESCHEN_PALETTE );
				}
				break;
				
			case(State.SelectMission_TLF):
				m_hudDisplay.showTrainingBox = true;
				m_hudDisplay.trainingBoxTextID01 = "ID_TRAINING_SELECT_LOESCHEN_PALETTE";
				m_hudDisplay.trainingBoxTextID02 = "ID_TRAINING_SELECT_LOESCHEN_AUTO";
				m_hudDisplay.trainingBoxTextID03 = String.Empty;
				
				if( Input.GetKeyDown(KeyCode.F) )
				{
					trainingExit();
				}
				else if( Input.GetKeyDown(KeyCode.Alpha1) || 
						 Input.GetKeyDown(KeyCode.Keypad1) )
				{
					StartMission( TRAINING_TYP.LOESCHEN_PALETTE );
				}
				else if( Input.GetKeyDown(KeyCode.Alpha2) || 
						 Input.GetKeyDown(KeyCode.Keypad2) )
				{
					StartMission( TRAINING_TYP.LOESCHEN_AUTO );
				}
				break;
				
			case(State.LoeschenPalette_Anleitung):
				if( Input.GetKeyDown(KeyCode.F) )
				{
					// The fire is created now, so it already burns during the 10 second countdown
					// while the player is still frozen.
					m_countDownTimer = 10f;
					
					m_hudDisplay.showMessageBox = false;
					m_hudDisplay.showCustomBox = true;
					m_hudDisplay.customBoxRect = new Rect(660,450,600,200);
					m_hudDisplay.customBoxText = MakeCountDownText();
					
					m_fireSystem.createFire(FireObject.FIRETYP.TRAINING_PALETTENBRAND);
					m_state = State.LoeschenPalette_Countdown;
				}
				break;
				
			case(State.LoeschenPalette_Countdown):
				m_countDownTimer -= Time.deltaTime;
				m_hudDisplay.customBoxText = MakeCountDownText();
				
				// When the countdown ends, the mission clock is set to 1:30, the HUD countdown and
				// energy bar are shown, and control returns.
				if( m_countDownTimer <= 0f )		
				{	
					GameGlobals.mission_time_minutes = 1;
					GameGlobals.mission_time_seconds = 30;
					GameGlobals.mission_time_mseconds = 0f;
					GameGlobals.mission_time_gone = false;	
					
					m_hudDisplay.showCustomBox = false;
					m_hudDisplay.showCountdown = true;
					m_hudDisplay.stopCountdown = false;
					m_hudDisplay.energybarActive = true;					
					
					EnablePlayer();
					m_state = State.LoeschenPalette_Main;
				}
				break;
				
			case(State.LoeschenPalette_Main):
				// Damage is tested before time and fire, so if the player is injured in the same
				// frame the fire goes out, the injury message wins.
				if( GameGlobals.playerDamage >= 1f )
				{
					m_hudDisplay.stopCountdown = true;
					m_hudDisplay.messageBoxTextID = "ID_TRAINING_SPIELER_VERLETZT";
					m_hudDisplay.showMessageBox = true;

					DisablePlayer();
					m_state = State.SpielerVerletzt;						
				}
				else if( GameGlobals.mission_time_gone == true )
				{
					m_hudDisplay.stopCountdown = true;					
					m_hudDisplay.messageBoxTextID = "ID_TRAINING_LOESCHEN_PALETTE_ZEIT_ABGELAUFEN";
					m_hudDisplay.showMessageBox = true;
					
					DisablePlayer();
					m_state = State.LoeschenPalette_Ende;						
				}
				else if( GameGlobals.fireActive == false )
				{
					m_hudDisplay.stopCountdown = true;					
					m_hudDisplay.messageBoxTextID = "ID_TRAINING_LOESCHEN_PALETTE_ERFOLG";
					m_hudDisplay.showMessageBox = true;
					
					DisablePlayer();
					m_state = State.LoeschenPalette_Ende;						
				}
				break;
				
			case(State.LoeschenPalette_Ende):
				if( Input.GetKeyDown(KeyCode.F) )
				{
					trainingExit();
				}
				break;


			// This mirrors the pallet flow with the car fire type and its own texts.
			case(State.LoeschenAuto_Anleitung):
				if( Input.GetKeyDown(KeyCode.F) )
				{
					m_countDownTimer = 10f;
					
					m_hudDisplay.showMessageBox = false;
					m_hudDisplay.showCustomBox = true;
					m_hudDisplay.customBoxRect = new Rect(660,450,600,200);
					m_hudDisplay.customBoxText = MakeCountDownText();
					
					m_fireSystem.createFire(FireObject.FIRETYP.TRAINING_AUTO_BRAND);
					m_state = State.LoeschenAuto_Countdown;
				}
				break;
				
			case(State.LoeschenAuto_Countdown):
				m_countDownTimer -= Time.deltaTime;
				m_hudDisplay.customBoxText = MakeCountDownText();
				
				if( m_countDownTimer <= 0f )		
				{	
					GameGlobals.mission_time_minutes = 1;
					GameGlobals.mission_time_seconds = 30;
					GameGlobals.mission_time_mseconds = 0f;
					GameGlobals.mission_time_gone = false;	
					
					m_hudDisplay.showCustomBox = false;
					m_hudDisplay.showCountdown = true;
					m_hudDisplay.stopCountdown = false;
					m_hudDisplay.energybarActive = true;					
					
					EnablePlayer();
					m_state = State.LoeschenAuto_Main;
				}
				break;
				
			case(State.LoeschenAuto_Main):
				if( GameGlobals.playerDamage >= 1f )
				{
					m_hudDisplay.stopCountdown = true;
					m_hudDisplay.messageBoxTextID = "ID_TRAINING_SPIELER_VERLETZT";
					m_hudDisplay.showMessageBox = true;

					DisablePlayer();
					m_state = State.SpielerVerletzt;						
				}
				else if( GameGlobals.mission_time_gone == true )
				{
					m_hudDisplay.stopCountdown = true;					
					m_hudDisplay.messageBoxTextID = "ID_TRAINING_LOESCHEN_AUTO_ZEIT_ABGELAUFEN";
					m_hudDisplay.showMessageBox = true;
					
					DisablePlayer();
					m_state = State.LoeschenAuto_Ende;						
				}
				else if( GameGlobals.fireActive == false )
				{
					m_hudDisplay.stopCountdown = true;					
					m_hudDisplay.messageBoxTextID = "ID_TRAINING_LOESCHEN_AUTO_ERFOLG";
					m_hudDisplay.showMessageBox = true;
					
					DisablePlayer();
					m_state = State.LoeschenAuto_Ende;						
				}				
				break;
				
			case(State.LoeschenAuto_Ende):
				if( Input.GetKeyDown(KeyCode.F) )
				{
					trainingExit();
				}
				break;

			// Injury ends either mission here; F leaves and trainingExit restores the saved
			// damage.
			case(State.SpielerVerletzt):
				if( Input.GetKeyDown(KeyCode.F) )
				{
					trainingExit();
				}
				
				break;
		}
	}
	
	
	private void DisablePlayer()
	{
		// The motor component stays enabled; only its canControl flag is cleared, which keeps the
		// character from being controlled.
		m_playerController.enabled = false;
		m_playerMotor.canControl = false;
		GameGlobals.playerInteractionEnabled = false;
	}
	
	
	private void EnablePlayer()
	{
		// Clearing input axes stops keys held while frozen from acting in the first controlled
		// frame; move direction and jump are also zeroed.
		Input.ResetInputAxes();
		
		m_playerMotor.enabled = true;
		m_playerMotor.inputMoveDirection = Vector3.zero;
		m_playerMotor.inputJump = false;
		m_playerMotor.canControl = true;
		
		m_playerController.enabled = true;
				
		GameGlobals.playerInteractionEnabled = true;
	}
	
	
	/// <summary>
	/// Accepts exactly vehicle numbers 0, 3, 4 and 5, the same set the switch in trainingInit
	/// handles.
	/// </summary>
	private bool IsPlayerVehicleValid()
	{
		bool valid = false;

		switch( GameGlobals.player_vehicle )
		{
			case(0):
			case(3):
			case(4):
			case(5):
			valid = true;
			break;
		}
		
		return valid;
	}
	
	
	private bool IsPlayerVehicleInsideUebungsbereich()
	{
		Vector3 vecPlayerPos = GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].transform.position;
		float fXZsqrDistance = SqrDistanceXZ( m_uebungsbereich.position, vecPlayerPos );
		// 4900 = 70², so the vehicle must be within 70 units horizontally; for example, offsets of
		// 60 and 30 give 3600 + 900 = 4500, which is inside.
		if( fXZsqrDistance < 4900f ) { return true; }
		else { return false; }			
	}
	
	
	private float SqrDistanceXZ( Vector3 a, Vector3 b )
	{
		// Height is ignored, so only the x/z plane distance counts.
		float x = a.x - b.x;
		float z = a.z - b.z;
		return (float)(x * x + z * z);
	}
	
	
	private string MakeCountDownText()
	{
		string tmpText = String.Empty;
		// For example, 9.6 s left shows 10, while 0.4 s rounds to 0 and switches to the second
		// text.
		int countDown = Mathf.RoundToInt(m_countDownTimer); // nur ganze Sekunden
		
		if( countDown > 0 )
		{
			tmpText = TextManager.Instance.GetText("ID_TRAINING_COUNTDOWN_01");
			// The "[#TIME]" placeholder in the localized text is replaced by the whole seconds.
			tmpText = tmpText.Replace("[#TIME]", countDown.ToString() );
		}
		else
		{
			tmpText = TextManager.Instance.GetText("ID_TRAINING_COUNTDOWN_02");		
		}
		return tmpText;
	}
}
