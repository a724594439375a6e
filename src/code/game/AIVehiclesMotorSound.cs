/*
 * Adds an engine-sound object to a vehicle only while the object named MainCamera is within 100
 * units, and removes it when the camera moves away. Awake picks a template under
 * DynamicSoundEffects from fahrzeugTyp, then caches the mount point and the camera. Each frame,
 * Update either clones the template onto the mount or destroys the clone.
 */
using UnityEngine;

public class AIVehiclesMotorSound : MonoBehaviour {

	
	// das Soundet, das der Spieler hören soll:
	private GameObject sfxMotorSound;


	// der Sound, der aktiv vom ANgehängten Vehikel abgespielt wird
	private GameObject motorSound;
	
	// ist der Spieler in der NÄhe?
	private GameObject player;
	
	public enum FahrzeugTyp
	{
		PKW,
		TRANSPORTER,
		LKW,
		PANTHER
	}
	public FahrzeugTyp fahrzeugTyp = FahrzeugTyp.PKW;
	
	private Transform soundPosMotor;
	
    void Awake()
    {
		// The PKW template is the default, and the branches below replace it for the other three
		// types.
		sfxMotorSound = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_motorPkwRun").gameObject;

		if (fahrzeugTyp == FahrzeugTyp.LKW)
		{
			sfxMotorSound = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_motorLkwRun").gameObject;
		}
		else if (fahrzeugTyp == FahrzeugTyp.TRANSPORTER)
		{
			sfxMotorSound = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_motorTransporterRun").gameObject;
		}
		else if (fahrzeugTyp == FahrzeugTyp.PANTHER)
		{
			sfxMotorSound = GameObject.Find("DynamicSoundEffects").transform.Find("sfx_motorPantherRun").gameObject;
		}
		
		// If this child path is missing, the Update spawn branch fails when it parents the clone.
		soundPosMotor = this.transform.Find("body_main/sound_motor");
		
		player = GameObject.Find("MainCamera");
		motorSound = null;
    }

	
	
	/// <summary>
	/// Compares squared lengths so no square root is needed. True means strictly closer, so maxDist
	/// 100 tests the sum against 10000.
	/// </summary>
	bool Distance(Vector3 pos1, Vector3 pos2, float maxDist)
	{
		float dist = (pos1.x-pos2.x)*(pos1.x-pos2.x)+
					(pos1.y-pos2.y)*(pos1.y-pos2.y)+
					(pos1.z-pos2.z)*(pos1.z-pos2.z);
		return dist < maxDist*maxDist;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(motorSound == null)
		{
			 if(Distance(player.transform.position, this.gameObject.transform.position, 100))
			 {
				motorSound = (GameObject)Instantiate(sfxMotorSound);
				// The clone is parented to the mount with zero local offset, so it follows the
				// vehicle.
				motorSound.transform.parent = soundPosMotor.transform;
				motorSound.transform.localPosition = Vector3.zero; 
				motorSound.active = true;
			 }
		}
		else
		{
            // A distance of exactly 100 counts as out of range, so the clone is destroyed.
            if(!Distance(player.transform.position, this.gameObject.transform.position, 100))
			 {
				Destroy(motorSound);
				motorSound = null;
			 }
		}
	}
}
