/*
 * Base behaviour for AI-driven vehicles. It looks up the shared HUD, player and sound template
 * objects, sets shadows on the vehicle's four lights, and runs a motor sound state machine each
 * frame. Subclasses override Awake to assign the motor sound templates and soundPosMotor, which
 * motorSoundControl uses once the driver starts driving. They also extend Update and reset with
 * their own interaction. reset puts soundmode_motor back to 0, so the start sound plays again the
 * next time the vehicle drives.
 */
using UnityEngine;

public class VehicleAIController : MonoBehaviour {

	/// <summary>
	/// Motor sound state: 0 silent, 1 start sound just created, 2 run sound playing, 3 run sound
	/// removed because the camera is too far away.
	/// </summary>
	public int soundmode_motor;
	private float sound_counter_motor;

	protected int soundmode_pumpenmotor;
	protected float sound_counter_pumpenmotor;

	protected GameObject sfxWerferGross, sfxWerferKlein, sfxMonitor, sfxNadelSound;
	protected GameObject sfxPumpeStart, sfxPumpeRun, sfxPumpeStop;
    protected GameObject sfxMotorStart, sfxMotorRun, sfxMotorStop;

	protected GameObject soundPosMotor, soundPosPumpe;
	private GameObject  motorSoundStart, motorSoundRun, motorSoundStop;
	protected GameObject  pumpeSoundStart, pumpeSoundRun, pumpeSoundStop;

	protected AIDriverFeuerwehr aiDriver;
	protected HUDDisplay hudDisplay;
	protected HUDArmsObjects hudArmsObjects;
	protected GameObject player;

	protected GameObject DynamicSoundEffects;

	private Light scheinwerferLinks, scheinwerferRechts, blaulichtLinks, blaulichtRechts;

	private GameObject mainCamera;

	FahrzeugBeleuchtung fahrzeugbeleuchtung;
	
	
	public virtual void Awake () {
		DynamicSoundEffects = GameObject.Find("DynamicSoundEffects");
		hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
		hudArmsObjects = GameObject.Find("HUD_objects").GetComponent<HUDArmsObjects>();
		player = GameObject.Find("Player");

		aiDriver = gameObject.GetComponent<AIDriverFeuerwehr>();
		mainCamera= GameObject.Find("MainCamera");
		fahrzeugbeleuchtung = gameObject.GetComponent<FahrzeugBeleuchtung>();

		sfxWerferGross = DynamicSoundEffects.transform.Find("sfx_wasserwerfer_gross").gameObject;
		sfxWerferKlein = DynamicSoundEffects.transform.Find("sfx_wasserwerfer_klein").gameObject;
		sfxMonitor = DynamicSoundEffects.transform.Find("sfx_wasserwerfer_monitor").gameObject;
		sfxNadelSound = DynamicSoundEffects.transform.Find("sfx_wasserwerfer_nadel").gameObject;
		
		sfxPumpeStart = DynamicSoundEffects.transform.Find("sfx_pumpeStart").gameObject;
		sfxPumpeRun = DynamicSoundEffects.transform.Find("sfx_pumpeRun").gameObject;
		sfxPumpeStop = DynamicSoundEffects.transform.Find("sfx_pumpeStop").gameObject;
        
		scheinwerferLinks = transform.Find("frontscheinwerfer_links").gameObject.GetComponent<Light>();
		scheinwerferRechts = transform.Find("frontscheinwerfer_rechts").gameObject.GetComponent<Light>();
		blaulichtLinks = transform.Find("blaulicht_links").gameObject.GetComponent<Light>();
		blaulichtRechts = transform.Find("blaulicht_rechts").gameObject.GetComponent<Light>();

		// On low or medium quality, shadows are switched off once here. Update only changes them
		// when quality is high.
		if(GameGlobals.shadowQuality == GameGlobals.shadowQualityLow | GameGlobals.shadowQuality == GameGlobals.shadowQualityMed)
		{
			scheinwerferLinks.shadows = LightShadows.None;
			scheinwerferRechts.shadows = LightShadows.None;
			blaulichtLinks.shadows = LightShadows.None;
			blaulichtRechts.shadows = LightShadows.None;
		}
	}
	
	/// <summary>
	/// Compares squared lengths without a square root, and the test is strict. An offset of (30, 0,
	/// 40) against 50 gives 2500, which is not below 2500, so it counts as outside.
	/// </summary>
	public virtual bool Distance (Vector3 pos1, Vector3 pos2, float maxDist) {
		return (pos1 - pos2).sqrMagnitude < maxDist*maxDist;
	}

	private void motorSoundControl()
	{
		if(soundmode_motor == 0)
		{
			if(aiDriver.IsDriving() == true)
			{
				motorSoundStart = (GameObject)Instantiate(sfxMotorStart);
				motorSoundStart.transform.parent = soundPosMotor.transform;
				motorSoundStart.transform.localPosition = Vector3.zero;
				motorSoundStart.active = true;
				soundmode_motor = 1;
				// The counter starts at 5 and mode 1 adds 2 × deltaTime. It therefore already
				// exceeds 1 on the next call, and the run sound starts one frame after the start
				// sound.
				sound_counter_motor = 5.0f;
			}
			return;
		}
		
		if(soundmode_motor == 1)
		{
			sound_counter_motor += Time.deltaTime*2.0f;

			if(sound_counter_motor >= 1.0f)
			{
				
				motorSoundRun = (GameObject)Instantiate(sfxMotorRun);
				motorSoundRun.transform.parent = soundPosMotor.transform;
				motorSoundRun.transform.localPosition = Vector3.zero;
				motorSoundRun.active = true;
				sound_counter_motor = 0.0f;
				soundmode_motor = 2;
			}
			
			return;
		}
		
		if(soundmode_motor == 2)
		{
			// The run sound is destroyed while the main camera is 50 or more units away. Mode 3
			// recreates it once the camera comes back inside that range.
			if(Distance(mainCamera.transform.position, gameObject.transform.position, 50.0f) == false)
			{
				GameObject.Destroy(motorSoundRun);
				soundmode_motor = 3;
			}
			return;
		}
		
		if(soundmode_motor == 3)
		{
			if(Distance(mainCamera.transform.position, gameObject.transform.position, 50.0f) == true)
			{
				motorSoundRun = (GameObject)Instantiate(sfxMotorRun);
				motorSoundRun.transform.parent = soundPosMotor.transform;
				motorSoundRun.transform.localPosition = Vector3.zero;
				motorSoundRun.active = true;
				soundmode_motor = 2;
			}
			return;
		}
	}
	
	
	
	/// <summary>
	/// Subclasses call this first and then add their own reset steps. Setting mode 0 means the next
	/// drive starts with the start sound again.
	/// </summary>
	public virtual void reset()
	{
		if(motorSoundRun != null)
		{
			GameObject.Destroy(motorSoundRun);
		}

		soundmode_motor = 0;
		
		fahrzeugbeleuchtung.blaulichtActive = false;
		fahrzeugbeleuchtung.blinkerLinksActive = false;
		fahrzeugbeleuchtung.blinkerRechtsActive = false;
		fahrzeugbeleuchtung.warnblinklichtActive = false;
		fahrzeugbeleuchtung.martinshornActive = false;
		fahrzeugbeleuchtung.dachscheinwerferActive = false;
	}

	public virtual void initAICar()
	{
		
	}

	public virtual void Update () 
	{
		if(GameGlobals.shadowQuality == GameGlobals.shadowQualityHigh)
		{
			// Lights cast hard shadows only while the player is within 50 units, so only nearby
			// vehicles use shadowed lights.
			if(this.Distance(player.transform.position, gameObject.transform.position, 50.0f))
			{				
				scheinwerferLinks.shadows = LightShadows.Hard;
				scheinwerferRechts.shadows = LightShadows.Hard;
				blaulichtLinks.shadows = LightShadows.Hard;
				blaulichtRechts.shadows = LightShadows.Hard;
			}
			else
			{
				scheinwerferLinks.shadows = LightShadows.None;
				scheinwerferRechts.shadows = LightShadows.None;
				blaulichtLinks.shadows = LightShadows.None;
				blaulichtRechts.shadows = LightShadows.None;
			}
		}
		
		motorSoundControl();
	}
}
