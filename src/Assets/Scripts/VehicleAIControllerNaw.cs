/*
 * Leaves the base vehicle AI controller unchanged except that Awake picks the sfx_motorPkw sounds
 * and the soundPosMotor child. Its other overrides only call the base versions.
 */
using UnityEngine;

public class VehicleAIControllerNaw : VehicleAIController
{
	public override void Awake(){
		base.Awake();
		sfxMotorStart = DynamicSoundEffects.transform.Find("sfx_motorPkwStart").gameObject;
		sfxMotorRun = DynamicSoundEffects.transform.Find("sfx_motorPkwRun").gameObject;
		sfxMotorStop = DynamicSoundEffects.transform.Find("sfx_motorPkwStop").gameObject;
		soundPosMotor = transform.Find("soundPosMotor").gameObject;
	}

	public override void initAICar(){
		base.initAICar();
	}
	
	public override void reset(){
		base.reset();
	}

	public override void Update(){
		base.Update();
	}
}
