/*
 * AI vehicle variant whose trunk position holds the FEUERLOESCHER object. Awake assigns car motor
 * sound templates and soundPosMotor for the base sound machine. In Update, a walking player within
 * 2 units of position_kofferraum can take or return the object with F while the AI driver is not
 * driving.
 */
using UnityEngine;

public class VehicleAIControllerELF : VehicleAIController {
	
	private GameObject position_kofferraum;

	private GameObject cockpit;
	
	
	public override void Awake () {
		base.Awake();
		
		position_kofferraum = transform.Find("position_kofferraum").gameObject;
		
		sfxMotorStart = DynamicSoundEffects.transform.Find("sfx_motorPkwStart").gameObject;
		sfxMotorRun = DynamicSoundEffects.transform.Find("sfx_motorPkwRun").gameObject;
		sfxMotorStop = DynamicSoundEffects.transform.Find("sfx_motorPkwStop").gameObject;
		
		soundPosMotor = transform.Find("soundPosMotor").gameObject;

		cockpit = transform.Find("body_main/cockpit").gameObject;
		cockpit.SetActiveRecursively(false);
	}

	public override void initAICar ()
	{
		base.initAICar ();
		cockpit.SetActiveRecursively(false);
	}

	public override void reset () {
		
		base.reset();
	}
	
	
	public override void Update () {
		
		base.Update();
		
		if(aiDriver.IsDriving() == true)
		{
			return;
		}

		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN) { if(GameGlobals.playerInteractionEnabled == true) {

			if(Distance(player.transform.position, position_kofferraum.transform.position, 2.0f)) {
				// The else branch shows the prompt whenever F is not pressed or a message box is
				// open. So the prompt stays visible while a box blocks the key.
				if(Input.GetKeyDown(KeyCode.F) && hudDisplay.showMessageBoxAlarmbefehl == false && hudDisplay.showMessageBoxWaitKey == false) {
					if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS) {
						
						hudArmsObjects.putObjectsBackPlaySound();
						
						GameGlobals.playerHoldsObject = GameGlobals.PLAYER_OBJECT.FEUERLOESCHER;
						hudDisplay.loeschmittelanzeigeActive = true;
						// Taking copies fill-level slot 0 into the holding value, and returning
						// writes it back. Returning does not change playerHoldsObject here.
						GameGlobals.feuerloescherFuellstandHolding = GameGlobals.feuerloescherFuellstand[0];
					} else if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.FEUERLOESCHER) {
						hudArmsObjects.putObjectsBackPlaySound();
						GameGlobals.feuerloescherFuellstand[0] = GameGlobals.feuerloescherFuellstandHolding;
					}
				} else {
					hudDisplay.interactionFeuerloescher = true;
				}
			}
			
		}} // GameGlobals.playerInteractionEnabled == true
	}
}
