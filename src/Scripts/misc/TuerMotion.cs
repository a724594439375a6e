/*
 * Swings a door open around its local y axis while the camera or any AI character is close, and
 * closes it when nobody is. Each Update measures horizontal squared distance and height difference
 * from the door's render-bounds centre. It then steps a status through 0 closed, 1 opening, 2 open
 * and 3 closing, spawning a copy of a sound object on opening and on closing. The angle is written
 * to the transform every frame.
 */
using UnityEngine;

public class TuerMotion : MonoBehaviour 
{
	 /// <summary>
	 /// Taken once in Awake, while the door is closed, so the detection point does not move as the
	 /// door swings.
	 /// </summary>
	 private Vector3 tuere_center;
     private int tuere_status;
	
     private GameObject dynamic_sounds;
     private GameObject sound_object_door_open;
     private GameObject sound_object_door_close;
	
     /// <summary>
     /// Local y angle at Awake; opening subtracts up to 120 degrees from it.
     /// </summary>
     private float door_closed_angle;
     private float door_angle;
	
	private GameObject mainCamera;
	
	
	private void Awake()
    {
		mainCamera = GameObject.Find("MainCamera");
		
        door_closed_angle = transform.localEulerAngles.y;
                
        tuere_center = gameObject.renderer.bounds.center;		
		
		dynamic_sounds = GameObject.Find("DynamicSoundEffects");		
		sound_object_door_open  = dynamic_sounds.transform.Find("sfx_door_open").gameObject;
		sound_object_door_close = dynamic_sounds.transform.Find("sfx_door_close").gameObject;
    }
    
	
	private void Start()
	{
		tuere_status = 0;
        door_angle = door_closed_angle;
	}
	
	
    private void Update()
	{
		bool personPresent = false;
		
		float x = mainCamera.transform.position.x - tuere_center.x; 
		float z = mainCamera.transform.position.z - tuere_center.z;
		float sqrdist = x*x + z*z;
		float y_dist = Mathf.Abs( mainCamera.transform.position.y - tuere_center.y );
			
		// For the camera, a squared distance below 3 means within about 1.73 units horizontally
		// and within 1 unit vertically.
		if( sqrdist < 3.0f && y_dist < 1.0f )
		{
			personPresent = true;
		}
		
		// The loop stops as soon as someone is found, and null entries are skipped.
		for( int i=0; i<GameGlobals.ai_character_list.Count && !personPresent; i++ )
		{
			if( GameGlobals.ai_character_list[i] != null )
			{
				float ai_char_x = GameGlobals.ai_character_list[i].transform.position.x;
				float ai_char_y = GameGlobals.ai_character_list[i].transform.position.y;
				float ai_char_z = GameGlobals.ai_character_list[i].transform.position.z;
				
				x = ai_char_x - tuere_center.x;
				z = ai_char_z - tuere_center.z;
				sqrdist = x*x + z*z;
				y_dist = Mathf.Abs( ai_char_y - tuere_center.y );

				// AI characters use a tighter radius (about 1.30 units, from the square root of
				// 1.7) but a 1.5 unit height band.
				if( sqrdist < 1.7f && y_dist < 1.5f )
				{
					personPresent = true;
				}
			}
		}
		
		// door closed, open the door
		if( tuere_status == 0 && personPresent == true )
		{
			// Copies the inactive template sound, places it at the door under the sound container,
			// and activates the copy.
			GameObject tmpSound = (GameObject)Instantiate( sound_object_door_open );
			tmpSound.transform.parent = dynamic_sounds.transform;
			tmpSound.transform.position = gameObject.transform.position;
			tmpSound.SetActive(true);
		
			tuere_status = 1;
		}		

		// door opens...
		if( tuere_status == 1 )
		{
			if( personPresent )
			{
				// The door turns at 120 degrees per second; at 60 fps that is 2 degrees per frame,
				// so it is fully open after one second.
				door_angle -= Time.deltaTime * 120.0f;
				if( door_angle <= (door_closed_angle - 120.0f) ) { tuere_status = 2; }
			} else {
				// If everyone leaves mid-swing, the status drops to 2, and the block below starts
				// closing in the same frame from the partial angle.
				tuere_status = 2;
			}
		}
		
		// door opened, close the door
		if( tuere_status == 2 && personPresent == false )
		{
			tuere_status = 3;
			GameObject tmpSound = (GameObject)Instantiate( sound_object_door_close );
			tmpSound.transform.parent = dynamic_sounds.transform;
			tmpSound.transform.position = gameObject.transform.position;
			tmpSound.SetActive(true);
		}		
				
		// door closes...
		if( tuere_status == 3 )
		{
			// Presence is not checked while closing, so the door always closes fully; reopening
			// starts in the next frame after it reaches status 0.
			door_angle += Time.deltaTime * 120.0f;
			if( door_angle >= door_closed_angle )
			{
				door_angle = door_closed_angle;
				tuere_status = 0;
			}
		}
	
		// x and z are forced to 0, so any other local rotation on the door is overwritten.
		gameObject.transform.localEulerAngles = new Vector3( 0f, door_angle, 0f );
	}
}
