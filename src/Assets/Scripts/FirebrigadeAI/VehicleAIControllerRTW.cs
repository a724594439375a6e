/*
 * Drives a vehicle wholly through the base AI controller; Awake only swaps in the transporter
 * motor start, run and stop sounds and the motor sound position, and the other overrides just
 * forward to the base.
 */
using UnityEngine;

public class VehicleAIControllerRTW : VehicleAIController
{
	public override void Awake()
	{
		base.Awake();
		sfxMotorStart  = DynamicSoundEffects.transform.Find("sfx_motorTransporterStart").gameObject;
        sfxMotorRun    = DynamicSoundEffects.transform.Find("sfx_motorTransporterRun").gameObject;
        sfxMotorStop   = DynamicSoundEffects.transform.Find("sfx_motorTransporterStop").gameObject;
		soundPosMotor  = transform.Find("soundPosMotor").gameObject;
	}

	public override void initAICar()
	{
		base.initAICar();
	}
	
	public override void reset()
	{
		base.reset();
	}
	
	public override void Update()
	{
		base.Update();
	}
}
