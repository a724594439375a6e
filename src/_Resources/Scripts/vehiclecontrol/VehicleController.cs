/*
 * Runs the shared behaviour of a player-drivable vehicle: getting in and out, camera switching
 * with F5 to F8, light and signal toggles, motor sound stages, draining the per-vehicle tank level
 * and a flip check. Awake looks up every scene object and child by name once. enter_vehicle must
 * run before driving, because it picks the motor sound templates, spawns the start sound and sets
 * inputEnabled. Each frame Update calls vehicleMainControl, which reads keys and advances the
 * motor sound only while GameGlobals.player_mode is FAHREN, and then applies the parking brake and
 * the flip check. Vehicle state lives in GameGlobals arrays indexed by GameGlobals.player_vehicle,
 * and the public fields mirror it for other scripts.
 */
using UnityEngine;

/**
 * Shared methods and properties for all vehicles 
 */
public class VehicleController : MonoBehaviour {
	public bool exitVehiclePossible = false;//wird von PlayerInput verwendet um Aussteigen zu checken
	
	/// <summary>
	/// Copied from GameGlobals.fahrzeugTankstandMax for the current vehicle index each time
	/// enter_vehicle succeeds.
	/// </summary>
	public float fahrzeug_tankstand_max;
	public float fahrzeug_wasserfuellstand_max;
	/// <summary>
	/// Refreshed every driving frame from GameGlobals.fahrzeugTankstand, which holds the
	/// authoritative value; writing this field has no effect on consumption.
	/// </summary>
	public float fahrzeug_tankstand; //kraftstoff
	public float fahrzeug_wasserfuellstand = 0l;
	/// <summary>
	/// Only scales the running motor's pitch in vehicleMainControl; it does not cap the physics
	/// speed.
	/// </summary>
	public float max_Speed = 25f;
	public bool wassertank_leer = false;
	public bool kraftstofftank_leer = false;
	
	/// <summary>
	/// Multiplier in the per-frame drain of GameGlobals.fahrzeugTankstand; see the worked example
	/// in vehicleMainControl.
	/// </summary>
	public float kraftstoffverbrauch = 1f;
	
	/// <summary>
	/// Signed speed along the vehicle's forward axis, negative when rolling backwards; used for the
	/// exit flag, the reversing lights and the dirt manager.
	/// </summary>
	public float currentSpeed;
	
	protected GameObject player;
	
	//Pitch blinker_sound_obj
	private GameObject audio_source_blinker = null;
	//motorhaube
	protected GameObject position_motorhaube = null;
	
	//soundmode_pumpenmotor: -1:pumpe_ist_aus, 0:pumpe_start, 1:pumpe_rennt, 2:pumpe_stop
	protected int soundmode_pumpenmotor;
	protected float sound_counter_pumpenmotor;
	
	/// <summary>
	/// A single shared template that is played and stopped directly rather than cloned, so left,
	/// right and hazard signals all share one looping sound.
	/// </summary>
	private GameObject blinker_sound_obj; 
	private GameObject tasten_sound_obj;
	
	//soundmode_motor: -1:motor_aus, 0:motor_start, 1:motor_rennt, 2:motor_stop	
	private int soundmode_motor;
	/// <summary>
	/// Advances by twice the frame time while soundmode_motor is 0; reaching 1.0 switches to the
	/// running loop.
	/// </summary>
	private float sound_counter_motor;
	
	private VehicleExit vehicle_exit_script;
	protected CarInput vehicleInputScript;
	private VehicleInsideCamera vehicleInsideCameraScript;
	private VehicleOutsideCamera vehicleOutsideCameraScript;
	private ActionCamera vehicleActionCameraScript;
	private CameraCarFollow vehicleFollowCameraScript;
	
	/// <summary>
	/// Gates get_input and get_input_hold; while false, Update also forces full brake and zero
	/// motor input so a parked vehicle holds still.
	/// </summary>
	protected bool inputEnabled = false;

	protected GameObject DynamicSoundEffects = null;
	
	//Motortemperatur
	protected float motorTemperatur;
	protected float motorTempAdd;
	
	protected FahrzeugBeleuchtung fahrzeugBeleuchtung = null;

	[HideInInspector]
	public GameObject enterPosition1 = null;
	[HideInInspector]
	public GameObject enterPosition2 = null;
	
	protected HUDDisplay hudDisplay = null;
	protected HUDArmsObjects hudArmsObjects = null;
	
	private CarDirtManager cardirtManager = null;
	
	/// <summary>
	/// Seconds the vehicle has been continuously tilted past the flip limits; reset to zero as soon
	/// as it is upright again.
	/// </summary>
	private float flipTimer = 0.0f;
	
	protected GameObject sfxWerferGross = null;
	protected GameObject sfxWerferKlein = null;
	protected GameObject sfxMonitor = null;
	protected GameObject sfxNadelSound = null;
	
	protected GameObject sfxPumpeStart = null;
	protected GameObject sfxPumpeRun = null;
	protected GameObject sfxPumpeStop = null;
	
	protected GameObject sfxMotorStart = null;
	protected GameObject sfxMotorRun = null;
	protected GameObject sfxMotorStop = null;
	
	protected GameObject soundPosMotor = null;
	protected GameObject soundPosPumpe = null;
	
	/// <summary>
	/// Live clones of the motor sound templates, parented under soundPosMotor; motorSoundRun is
	/// destroyed when the motor stops.
	/// </summary>
	private GameObject motorSoundStart = null;
	private GameObject motorSoundRun = null;
	private GameObject motorSoundStop = null;
	protected GameObject pumpeSoundStart = null;
	protected GameObject pumpeSoundRun = null;
	protected GameObject pumpeSoundStop = null;
	
    /// <summary>
    /// Read for motorInput (reversing lights) and written with brakeInput and motorInput by Update
    /// while input is disabled.
    /// </summary>
    private CarControl m_carControl;
	
	private Light scheinwerferLinks = null;
	private Light scheinwerferRechts = null;
	private Light blaulichtLinks = null;
	private Light blaulichtRechts = null;
	
	public AudioClip sampleListFahrzeugFreiAufWache = null;
	public AudioClip sampleListFahrzeugFreiAufFunk = null;
	
	//0:nicht gesprochen;1:gesprochen
	private int fahrzeugStatus = 0;
	private GameObject sfxVocal = null;
	
	
	/******************************************************************************************
	 * Global methods
	 ******************************************************************************************/
	public float GetSpeed()
	{
		// Projects the world velocity onto the vehicle's forward and right axes, dropping the
		// vertical part, so jumps and falls do not count as speed.
		float forwardSpeed = Vector3.Dot(rigidbody.velocity, transform.forward);
		float rightSpeed = Vector3.Dot(rigidbody.velocity, transform.right);
		float xzSpeed = (forwardSpeed * forwardSpeed) + (rightSpeed * rightSpeed);

		// A sum of squares is never negative, so this returns 0 only when both components are
		// zero. Example: forward 3 and right 4 give 25, so the result is 5.
		if(xzSpeed > 0f)
		{
			return Mathf.Sqrt(xzSpeed);
		}
		else
		{
			return 0f;
		}
	}
	
	public float GetSpeedInKilometersPerHour()
	{
		// Converts metres per second to km/h, for example 5 m/s becomes 18 km/h, assuming one
		// world unit is one metre.
		return GetSpeed()*3.6f;
	}
	
	//distance test
	public virtual bool Distance(Vector3 pos1, Vector3 pos2, float maxDist)
	{
		// Compares squared lengths to avoid a square root. The test is strict: an offset of
		// (3,4,0) with maxDist 5 gives 25 < 25, which is false.
		return ((pos1-pos2).sqrMagnitude < maxDist*maxDist);
	}

	//输入
	public virtual bool get_input(KeyCode keycode)
	{
		// GetKeyDown is true only in the frame the key goes down, so holding a key triggers this
		// once.
		if (!inputEnabled){ return false;}
		return Input.GetKeyDown(keycode);
	}
	public virtual bool get_input_hold(KeyCode keycode)
	{
		// Unlike get_input, this stays true every frame while the key is held.
		if (!inputEnabled){ return false;}
		return Input.GetKey(keycode);
	}

	/******************************************************************************************
	 * VehicleController general methods
	 ******************************************************************************************/
	public virtual void Awake () 
	{
		// Runs once per instance. Each transform.Find or GameObject.Find result is dereferenced at
		// once, so a missing child or scene object throws here and leaves later fields unset.
		flipTimer = 0.0f;
		
		fahrzeugStatus = 0;
		vehicle_exit_script = transform.Find("exit_position").gameObject.GetComponent<VehicleExit>();
		vehicleInputScript = gameObject.GetComponent<CarInput>();
		vehicleInsideCameraScript = GameObject.Find("MainCamera").GetComponent<VehicleInsideCamera>();
		vehicleOutsideCameraScript = GameObject.Find("MainCamera").GetComponent<VehicleOutsideCamera>();
		vehicleActionCameraScript = GameObject.Find("MainCamera").GetComponent<ActionCamera>();
		vehicleFollowCameraScript = GameObject.Find("MainCamera").GetComponent<CameraCarFollow>();
		
		position_motorhaube = transform.Find("position_motorhaube").gameObject;
		
		player = GameObject.Find("Player");
		
		DynamicSoundEffects = GameObject.Find("DynamicSoundEffects");
		
		sfxVocal = DynamicSoundEffects.transform.Find("sfx_vocal").gameObject;
		
		soundPosMotor = transform.Find("soundPosMotor").gameObject;
		m_carControl = GetComponent<CarControl>();
		// Reads GameGlobals.player_vehicle at Awake time, so it must be set before the vehicle
		// spawns. For other indices soundPosPumpe stays null.
		if(GameGlobals.player_vehicle==4 || GameGlobals.player_vehicle==5 || GameGlobals.player_vehicle==7 || 
		   GameGlobals.player_vehicle==8 || GameGlobals.player_vehicle==9 || GameGlobals.player_vehicle==10)
			soundPosPumpe = transform.Find("soundPosPumpe").gameObject;
		
		blinker_sound_obj = DynamicSoundEffects.transform.Find("sfx_blinker").gameObject;
		tasten_sound_obj = DynamicSoundEffects.transform.Find("sfx_taste").gameObject;
		
		enterPosition1 = transform.Find("enter_position1").gameObject;
		enterPosition2 = transform.Find("enter_position2").gameObject;
		
		hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
	   	hudArmsObjects = GameObject.Find("HUD_objects").GetComponent<HUDArmsObjects>();
	
	    fahrzeugBeleuchtung = GetComponent<FahrzeugBeleuchtung>();
	
	    exitVehiclePossible = true;
	    inputEnabled = false;
	
	    cardirtManager = GameObject.Find("Main").GetComponent<CarDirtManager>();
	
	    // Clears every failure flag on the lighting component so each spawned vehicle starts with
	    // all lights and the horn working.
	    fahrzeugBeleuchtung.ausfallBlinkerLinks = false;
	    fahrzeugBeleuchtung.ausfallBlinkerRechts = false;
	    fahrzeugBeleuchtung.ausfallBremslicht = false;
	    fahrzeugBeleuchtung.ausfallRueckfahrscheinwerfer = false;
	    fahrzeugBeleuchtung.ausfallBlaulicht = false;
	    fahrzeugBeleuchtung.ausfallMartinshorn = false;
		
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
	
	    // At low or medium quality the four lights lose shadows here for good, because Update only
	    // touches shadows at high quality.
	    if(GameGlobals.shadowQuality==GameGlobals.shadowQualityLow || GameGlobals.shadowQuality==GameGlobals.shadowQualityMed) 
	    {
	    	scheinwerferLinks.shadows = LightShadows.None;
	  	    scheinwerferRechts.shadows = LightShadows.None;
	  	    blaulichtLinks.shadows = LightShadows.None;
	  	    blaulichtRechts.shadows = LightShadows.None;
	    }
	}
	
	public virtual void setSoundVolumes()
	{
		bool innerView = false;
		// Turn-signal ticking is audible only from the inside camera, while the key click always
		// uses the global effect volume. Because vehicleMainControl calls this every frame, volume
		// and camera changes apply without delay.
		if (vehicleInsideCameraScript.enabled) innerView = true;
	
		if (innerView) blinker_sound_obj.GetComponent<AudioSource>().volume = GameGlobals.sfx_volume;
		else blinker_sound_obj.GetComponent<AudioSource>().volume = 0.0f;
		
		tasten_sound_obj.GetComponent<AudioSource>().volume = GameGlobals.sfx_volume;
	}
	
	public virtual void enter_vehicle()
	{
		// With an empty tank the method returns before anything changes, so inputEnabled stays
		// false and Update keeps the brake on.
		if(GameGlobals.fahrzeugTankstand[GameGlobals.player_vehicle] <= 0.0f) return;
		
		// Any index not matched below falls through to the last branch, so a new vehicle index
		// gets those motor sounds unless a branch is added.
		if (GameGlobals.player_vehicle == 0)
		{ //PKW
			sfxMotorStart = DynamicSoundEffects.transform.Find("sfx_motorPkwStart").gameObject;
			sfxMotorRun = DynamicSoundEffects.transform.Find("sfx_motorPkwRun").gameObject;
			sfxMotorStop = DynamicSoundEffects.transform.Find("sfx_motorPkwStop").gameObject;
		}
		else if (GameGlobals.player_vehicle == 3 ||  GameGlobals.player_vehicle == 4 || GameGlobals.player_vehicle == 5 || GameGlobals.player_vehicle == 7 || GameGlobals.player_vehicle == 8 )
		{ //LKW (inkl. Wasserwerfer)
			sfxMotorStart = DynamicSoundEffects.transform.Find("sfx_motorLkwStart").gameObject;
			sfxMotorRun = DynamicSoundEffects.transform.Find("sfx_motorLkwRun").gameObject;
			sfxMotorStop = DynamicSoundEffects.transform.Find("sfx_motorLkwStop").gameObject;
		}
		else if(GameGlobals.player_vehicle == 6)
		{ //Transporter
			sfxMotorStart = DynamicSoundEffects.transform.Find("sfx_motorTransporterStart").gameObject;
			sfxMotorRun = DynamicSoundEffects.transform.Find("sfx_motorTransporterRun").gameObject;
			sfxMotorStop = DynamicSoundEffects.transform.Find("sfx_motorTransporterStop").gameObject;
		}
		else
		{ //Panther
			sfxMotorStart = DynamicSoundEffects.transform.Find("sfx_motorPantherStart").gameObject;
			sfxMotorRun = DynamicSoundEffects.transform.Find("sfx_motorPantherRun").gameObject;
			sfxMotorStop = DynamicSoundEffects.transform.Find("sfx_motorPantherStop").gameObject;
		}
		
		vehicleInputScript.enabled=true;
		
		// Stops any leftover motion and lowers drag for driving; exit_vehicle raises it again to
		// 0.5 so a parked vehicle settles.
		gameObject.rigidbody.velocity = Vector3.zero; //Wagen zum Stehen bringen
		gameObject.rigidbody.angularVelocity = Vector3.zero;
		gameObject.rigidbody.drag=0.05f;
		
		setSoundVolumes();
		
		motorSoundStart = (GameObject)Instantiate(sfxMotorStart);
		motorSoundStart.transform.parent = soundPosMotor.transform;
		motorSoundStart.transform.localPosition = Vector3.zero;
		motorSoundStart.active = true;
		// The start clone keeps playing while the running loop is added on the next driving frame.
		soundmode_motor = 0;
		sound_counter_motor = 5.0f;//Motor startet instantan; sound_counter = 5.0f -> sound_counter >= 1.0 in VehicleController.vehicleMainControl()
		
		// Matches the inside-camera state, so the HUD shows F5 as active after entering.
		hudDisplay.showF5ButtonOn = true;
		hudDisplay.showF5ButtonOff = false;
		
		hudDisplay.showF6ButtonOn = false;
		hudDisplay.showF6ButtonOff = true;
		
		hudDisplay.showF7ButtonOn = false;
		hudDisplay.showF7ButtonOff = true;
		
		hudDisplay.showF8ButtonOn = false;
		hudDisplay.showF8ButtonOff = true;
		
		fahrzeug_tankstand_max = GameGlobals.fahrzeugTankstandMax[GameGlobals.player_vehicle];
		fahrzeug_wasserfuellstand_max = GameGlobals.wasserfuellstandMax[GameGlobals.player_vehicle];
		wassertank_leer = false;
		kraftstofftank_leer = false;
	
		//for Motortemperatur
		motorTemperatur = 0.0001f;
		motorTempAdd = 5.0f;
		// Set last so no key input is read before the sound and HUD state above is in place.
		inputEnabled=true;
	}
		
	public virtual bool exit_vehicle()
	{
		Vector3 exitPos = Vector3.zero;
		Quaternion exitRot = Quaternion.identity;
		
		// Exit is refused with an empty tank, while the vehicle is tilted past the flip limits, or
		// while moving at 1 m/s or more forwards or backwards.
		if(GameGlobals.fahrzeugTankstand[GameGlobals.player_vehicle] <= 0.0f) return false;
		
		if(GameGlobals.fahrzeugAufKopAussteigenVerbieten) return false;
		
		float forwardSpeed = Vector3.Dot(gameObject.rigidbody.velocity, gameObject.transform.forward);
		if(Mathf.Abs(forwardSpeed) >= 1.0f) return false;
		
		// The vehicle is stopped and drag raised before the exit check, so this also happens when
		// no exit spot is found and false is returned.
		gameObject.rigidbody.velocity = Vector3.zero; //Wagen zum Stehen bringen
		gameObject.rigidbody.angularVelocity = Vector3.zero;
		gameObject.rigidbody.drag=0.5f;
		
		
	
		// CheckExit fills exitPos and exitRot through the ref parameters; only when it returns
		// true is the player moved.
		if (vehicle_exit_script.CheckExit(ref exitPos, ref exitRot))
		{
			inputEnabled=false;
	
			player.transform.position = exitPos;
			player.transform.rotation = exitRot;
			
			// Stores the exit pose and a one-second timer in GameGlobals, presumably for code
			// elsewhere to check the player's position against.
			GameGlobals.checkPlayerExitPos = true;
			GameGlobals.lastSavePlayerExitPos = exitPos;
			GameGlobals.lastSavePlayerExitRot = exitRot;
			GameGlobals.checkPlayerExitPosTimer = 1.0f;
			
			vehicleInputScript.enabled=false; 
	
			setSoundVolumes();
			
			motorSoundStart = null;
			Destroy(motorSoundRun);
			motorSoundRun=null;
			
			motorSoundStop = (GameObject)Instantiate(sfxMotorStop);
			motorSoundStop.transform.parent = soundPosMotor.transform;
			motorSoundStop.transform.localPosition = Vector3.zero;
			motorSoundStop.active = true;
			// -1 matches neither sound branch in vehicleMainControl, so no running loop is spawned
			// again until enter_vehicle sets mode 0.
			soundmode_motor = -1;
			
			fahrzeugBeleuchtung.bremslichterActive = false;
			fahrzeugBeleuchtung.rueckfahrscheinwerferActive = false;
			
			// Hides all four camera buttons, since they only apply while driving.
			hudDisplay.showF5ButtonOn = false;
			hudDisplay.showF5ButtonOff = false;
			
			hudDisplay.showF6ButtonOn = false;
			hudDisplay.showF6ButtonOff = false;
			
			hudDisplay.showF7ButtonOn = false;
			hudDisplay.showF7ButtonOff = false;
			
			hudDisplay.showF8ButtonOn = false;
			hudDisplay.showF8ButtonOff = false;
			
			return true;
		}
		
		return false;
	}

	public virtual void playTastenSound()
	{
		GameObject g;
		
		// Each call clones the template under DynamicSoundEffects; this class keeps no reference
		// to the clone.
		g = (GameObject) Instantiate(tasten_sound_obj);
		g.transform.parent = DynamicSoundEffects.transform;
		g.active = true;
	}

	/// <summary>
	/// Empty hook that derived vehicles can override; called with true for the inside camera, and
	/// for vehicle index 4 on the action camera.
	/// </summary>
	public virtual void vehicleSetInsideView(bool view)
	{
	}
	
	
	public virtual void vehicleMainControl()
	{
		
		setSoundVolumes();
		
		// Interaction prompts are checked while walking, before the driving-mode return, so they
		// work while nobody is in the vehicle.
		if(GameGlobals.player_mode == GameGlobals.PLAYER_MODE.LAUFEN && GameGlobals.playerInteractionEnabled)
		{
			if(GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.NICHTS)
			{
				if(Distance(player.transform.position, enterPosition1.transform.position, 1.0f) || 
		   		   Distance(player.transform.position, enterPosition2.transform.position, 1.0f))
		   		{
					// Only ever set to true here; clearing it is left to other code.
					hudDisplay.interactionFahrzeugBetreten = true;
		   		}
			} else if (GameGlobals.playerHoldsObject == GameGlobals.PLAYER_OBJECT.WERKZEUG)
			{
				// Published every walking frame while the tool is held, whether or not the player
				// is within range.
				GameGlobals.spielerfahrzeugMotorhaube = position_motorhaube.transform.position;
				if(Distance(player.transform.position, position_motorhaube.transform.position, 1.5f))
		   		{
					if(!GameGlobals.fahrzeugRepairActive)
					{
			   	   		hudDisplay.interactionWerkzeug = true;
					} else
					{
			   	   		hudDisplay.interactionWerkzeug = false;
					}
		   		}
			}
		}
		
		// Everything below, including the sound state and tank drain, only runs while the player
		// is driving.
		if(GameGlobals.player_mode != GameGlobals.PLAYER_MODE.FAHREN) return;
		
		// An else-if chain, so at most one of these keys is handled per frame. F5 and F7 do
		// nothing if that camera is already active, while F6 and F8 reset their camera on every
		// press.
		if(Input.GetKeyDown(KeyCode.F5)) { //inner camera
			if(!vehicleInsideCameraScript.enabled)
			{
				vehicleInsideCameraScript.enabled = true;
				vehicleInsideCameraScript.Reset();
				vehicleOutsideCameraScript.enabled = false;
				vehicleActionCameraScript.enabled = false;
				vehicleFollowCameraScript.enabled = false;
				vehicleSetInsideView(true);
				hudDisplay.showF5ButtonOn = true;
				hudDisplay.showF5ButtonOff = false;
				
				hudDisplay.showF6ButtonOn = false;
				hudDisplay.showF6ButtonOff = true;
				
				hudDisplay.showF7ButtonOn = false;
				hudDisplay.showF7ButtonOff = true;
				
				hudDisplay.showF8ButtonOn = false;
				hudDisplay.showF8ButtonOff = true;
			}
		} else if(Input.GetKeyDown(KeyCode.F6)) { //follow camera
			vehicleOutsideCameraScript.enabled = false;
			vehicleInsideCameraScript.enabled = false;
			vehicleActionCameraScript.enabled = false;
			vehicleFollowCameraScript.enabled = true;
			vehicleFollowCameraScript.reset();
			vehicleSetInsideView(false);
			hudDisplay.showF5ButtonOn = false;
			hudDisplay.showF5ButtonOff = true;
			
			hudDisplay.showF6ButtonOn = true;
			hudDisplay.showF6ButtonOff = false;
			
			hudDisplay.showF7ButtonOn = false;
			hudDisplay.showF7ButtonOff = true;
			
			hudDisplay.showF8ButtonOn = false;
			hudDisplay.showF8ButtonOff = true;
		} else if(Input.GetKeyDown(KeyCode.F7)) { //outer camera
			if(!vehicleOutsideCameraScript.enabled)
			{
				vehicleOutsideCameraScript.enabled = true;
				vehicleOutsideCameraScript.Reset();
				vehicleInsideCameraScript.enabled = false;
				vehicleActionCameraScript.enabled = false;
				vehicleFollowCameraScript.enabled = false;
				vehicleSetInsideView(false);
				hudDisplay.showF5ButtonOn = false;
				hudDisplay.showF5ButtonOff = true;
				
				hudDisplay.showF6ButtonOn = false;
				hudDisplay.showF6ButtonOff = true;
				
				hudDisplay.showF7ButtonOn = true;
				hudDisplay.showF7ButtonOff = false;
				
				hudDisplay.showF8ButtonOn = false;
				hudDisplay.showF8ButtonOff = true;
			}
		} else if(Input.GetKeyDown(KeyCode.F8)) { //action camera
			vehicleOutsideCameraScript.enabled = false;
			vehicleInsideCameraScript.enabled = false;
			vehicleActionCameraScript.enabled = true;
			vehicleActionCameraScript.reset();
			vehicleFollowCameraScript.enabled = false;
			if(GameGlobals.player_vehicle == 4)
				vehicleSetInsideView(true);
			else
				vehicleSetInsideView(false);
			hudDisplay.showF5ButtonOn = false;
			hudDisplay.showF5ButtonOff = true;
			
			hudDisplay.showF6ButtonOn = false;
			hudDisplay.showF6ButtonOff = true;
			
			hudDisplay.showF7ButtonOn = false;
			hudDisplay.showF7ButtonOff = true;
			
			hudDisplay.showF8ButtonOn = true;
			hudDisplay.showF8ButtonOff = false;
		} else if(Input.GetKeyDown(KeyCode.Q)) { //Scheinwerfer
			playTastenSound();
			fahrzeugBeleuchtung.scheinwerferActive = !fahrzeugBeleuchtung.scheinwerferActive;
		} else if(Input.GetKeyDown(KeyCode.Y)) { //Blinker links
			// Single turn-signal keys are ignored while the hazard lights are on. Choosing one
			// side switches the other off and reuses the shared blinker sound.
			if(!fahrzeugBeleuchtung.warnblinklichtActive)
			{
				playTastenSound();
				if (!fahrzeugBeleuchtung.blinkerLinksActive) {
					fahrzeugBeleuchtung.blinkerLinksActive = true;
					fahrzeugBeleuchtung.blinkerRechtsActive = false;
					blinker_sound_obj.active = true;
					blinker_sound_obj.GetComponent<AudioSource>().Play();
				}
				else {
					fahrzeugBeleuchtung.blinkerLinksActive = false;
					blinker_sound_obj.GetComponent<AudioSource>().Stop();
					blinker_sound_obj.active = false;
				}
			}
		} else if(Input.GetKeyDown(KeyCode.X)) { //Warnblinklicht
			playTastenSound();
			// Turning the hazard lights on or off clears both single signals, so no signal is left
			// running afterwards.
			if (!fahrzeugBeleuchtung.warnblinklichtActive) {
				fahrzeugBeleuchtung.warnblinklichtActive = true;
				fahrzeugBeleuchtung.blinkerRechtsActive = false;
				fahrzeugBeleuchtung.blinkerLinksActive = false;
				blinker_sound_obj.active = true;
				blinker_sound_obj.GetComponent<AudioSource>().Play();
			}
			else {
				fahrzeugBeleuchtung.warnblinklichtActive = false;
				fahrzeugBeleuchtung.blinkerRechtsActive = false;
				fahrzeugBeleuchtung.blinkerLinksActive = false;
				blinker_sound_obj.GetComponent<AudioSource>().Stop();
				blinker_sound_obj.active = false;
			}
		} else if(Input.GetKeyDown(KeyCode.C)) { //Blinker rechts
			if(!fahrzeugBeleuchtung.warnblinklichtActive)
			{
				playTastenSound();
				if (!fahrzeugBeleuchtung.blinkerRechtsActive) {
					fahrzeugBeleuchtung.blinkerRechtsActive = true;
					fahrzeugBeleuchtung.blinkerLinksActive = false;
					blinker_sound_obj.active = true;
					blinker_sound_obj.GetComponent<AudioSource>().Play();
				}
				else {
					fahrzeugBeleuchtung.blinkerRechtsActive = false;
					blinker_sound_obj.GetComponent<AudioSource>().Stop();
					blinker_sound_obj.active = false;
				}
			}
		} else if(Input.GetKeyDown(KeyCode.V)) { //Blaulicht
			playTastenSound();
			fahrzeugBeleuchtung.blaulichtActive = !fahrzeugBeleuchtung.blaulichtActive;
	    } else if(Input.GetKeyDown(KeyCode.B)) { //Martinshorn
			playTastenSound();
			fahrzeugBeleuchtung.martinshornActive = !fahrzeugBeleuchtung.martinshornActive;
		}
	
		//Sound
		if(soundmode_motor == 0)
		{
			// Advances at twice the frame rate of time, so a counter starting at 0 would reach 1.0
			// after half a second; enter_vehicle starts it at 5 so this fires at once.
			sound_counter_motor+=Time.deltaTime*2.0f;
			if(sound_counter_motor >= 1.0f)
			{
				motorSoundRun = (GameObject)Instantiate(sfxMotorRun);
				motorSoundRun.transform.parent = soundPosMotor.transform;
				motorSoundRun.transform.localPosition = Vector3.zero;
				motorSoundRun.active = true;
				sound_counter_motor = 0.0f;		
				soundmode_motor = 1;
			}
		} else if (soundmode_motor == 1)
		{
			float forwardSpeed = Vector3.Dot(gameObject.rigidbody.velocity, gameObject.transform.forward);
			
			// Pitch rises linearly with speed. With max_Speed 25, standing still gives 0.7, 10 m/s
			// gives 0.84 and 25 m/s gives 1.05.
			if(motorSoundRun != null) motorSoundRun.GetComponent<AudioSource>().pitch = 0.7f + Mathf.Abs(forwardSpeed) / (max_Speed) * 0.35f;
			
			// Drain per second is kraftstoffverbrauch / 80 times speed / 10. With a multiplier of
			// 1 at 10 m/s that is 0.0125 per second, and nothing drains while standing still.
			GameGlobals.fahrzeugTankstand[GameGlobals.player_vehicle] -= Time.deltaTime * (kraftstoffverbrauch / 80f) * (Mathf.Abs(forwardSpeed) / 10f);
			
			if(GameGlobals.fahrzeugTankstand[GameGlobals.player_vehicle] <= 0) 
			{
				// Clamped to zero so the stored level never goes negative and the empty flag is
				// raised.
				GameGlobals.fahrzeugTankstand[GameGlobals.player_vehicle] = 0.0f;
				kraftstofftank_leer = true;
			}
		}
		
		fahrzeug_tankstand = GameGlobals.fahrzeugTankstand[GameGlobals.player_vehicle];
		fahrzeug_wasserfuellstand = GameGlobals.wasserfuellstand[GameGlobals.player_vehicle];
		
		// Mode 2 matches neither sound branch above, so the motor stays silent. enter_vehicle
		// refuses to start while the tank is empty.
		if (fahrzeug_tankstand <= 0) 
		{
			if(soundmode_motor == 1)
			{
				motorSoundStop = (GameObject)Instantiate(sfxMotorStop);
				motorSoundStop.transform.parent = soundPosMotor.transform;
				motorSoundStop.transform.localPosition = Vector3.zero;
				motorSoundStop.active = true;
				Destroy(motorSoundRun);
				motorSoundRun=null;
			}
			soundmode_motor = 2;
		}
		
		currentSpeed = Vector3.Dot(gameObject.rigidbody.velocity, gameObject.transform.forward);
		
		// Uses a 2 m/s limit for the public flag, while exit_vehicle itself checks 1 m/s.
		if(Mathf.Abs(currentSpeed)>=2.0f)
		{
			exitVehiclePossible=false;
		} else
		{
			exitVehiclePossible=true;
		}
		
		//Rückfahrscheinwerfer
		if(currentSpeed < -0.5f && m_carControl.motorInput > 0.0f)
		{
			fahrzeugBeleuchtung.rueckfahrscheinwerferActive = true;
		} else
		{
			fahrzeugBeleuchtung.rueckfahrscheinwerferActive = false;
		}
		
		cardirtManager.makeCarDirty(GameGlobals.player_vehicle, Mathf.Abs(currentSpeed));
		
		// Hysteresis around a fixed point: leaving a 90-unit radius plays the first clip, and
		// coming back within 50 plays the second. The 40-unit gap stops repeats at the edge.
		// During an alarm the state still flips, so the message is skipped rather than delayed.
		if(fahrzeugStatus == 0)
		{
			if(!Distance(gameObject.transform.position, new Vector3(222.0f, 0.0f, 90.0f), 90.0f))
			{
				if(GameGlobals.alarmState == GameGlobals.AlarmState.KEIN_ALARM)
				{
					GameObject vocal;
					vocal = (GameObject) Instantiate(sfxVocal);
					vocal.transform.parent = player.transform;
					vocal.transform.localPosition = Vector3.zero;
					vocal.GetComponent<AudioSource>().clip = sampleListFahrzeugFreiAufFunk;
					vocal.active = true;
				}
				fahrzeugStatus = 1;//gesprochen
			}
		} else if(fahrzeugStatus == 1)
		{
			if(Distance(gameObject.transform.position, new Vector3(222.0f, 0.0f, 90.0f), 50.0f))
			{
				if(GameGlobals.alarmState == GameGlobals.AlarmState.KEIN_ALARM)
				{
					GameObject vocal;
					vocal = (GameObject) Instantiate(sfxVocal);
					vocal.transform.parent = player.transform;
					vocal.transform.localPosition = Vector3.zero;
					vocal.GetComponent<AudioSource>().clip = sampleListFahrzeugFreiAufWache;
					vocal.active = true;
				}
				fahrzeugStatus = 0;//nicht gesprochen
			}
		}
	} 
	
	/// <summary>
	/// Name the motor sound stages 0, 1 and 2; the shown code compares soundmode_motor against the
	/// plain numbers instead.
	/// </summary>
	protected const int MOTOR_START = 0;
	protected const int MOTOR_RUN = 1;
	protected const int MOTOR_STOP = 2;
	
	public virtual void Update () 
	{
		// Runs before the brake override, so the motor input for the reversing lights is read
		// before Update forces it to zero.
		vehicleMainControl();
		
		if(!inputEnabled)
		{
			m_carControl.brakeInput = 1.0f;
			m_carControl.motorInput = 0.0f;
		}
		
		// localEulerAngles lie in 0 to 360, so this range means a tilt of more than 80 degrees
		// either way. For example, 100 counts as flipped, while 300 is a 60-degree tilt the other
		// way and does not.
		if(transform.localEulerAngles.x > 80.0f && transform.localEulerAngles.x < 280.0f)
		{
			// Exit is blocked at once, but the flipped flag is only raised after 3 seconds of
			// continuous tilt.
			GameGlobals.fahrzeugAufKopAussteigenVerbieten = true;
			flipTimer += Time.deltaTime;
			if(flipTimer >= 3.0f)
			{
				GameGlobals.spielerfahrzeugFlipped = true;
			}
		} else if(transform.localEulerAngles.z > 80.0f && transform.localEulerAngles.z < 280.0f)
		{
			GameGlobals.fahrzeugAufKopAussteigenVerbieten = true;
			flipTimer += Time.deltaTime;
			if(flipTimer >= 3.0f)
			{
				GameGlobals.spielerfahrzeugFlipped = true;
			}
		} else
		{
			// Being upright on both axes clears the timer and both flags together.
			flipTimer = 0.0f;
			GameGlobals.spielerfahrzeugFlipped = false;
			GameGlobals.fahrzeugAufKopAussteigenVerbieten = false;
		}
	
		if (GameGlobals.shadowQuality == GameGlobals.shadowQualityHigh)
		{ 
			// At high quality, soft shadows are switched on only within 50 units of the player and
			// turned off beyond that.
			if(Distance(player.transform.position, gameObject.transform.position, 50.0f))
			{
				scheinwerferLinks.shadows = LightShadows.Soft;
		  		scheinwerferRechts.shadows = LightShadows.Soft;
		  		blaulichtLinks.shadows = LightShadows.Soft;
		  		blaulichtRechts.shadows = LightShadows.Soft;
			} else
			{
				scheinwerferLinks.shadows = LightShadows.None;
		  		scheinwerferRechts.shadows = LightShadows.None;
		  		blaulichtLinks.shadows = LightShadows.None;
		  		blaulichtRechts.shadows = LightShadows.None;
			}
		}
	}
}
