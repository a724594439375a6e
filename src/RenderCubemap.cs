/*
 * Keeps a reflection cubemap updated from the player camera or from the vehicle being driven. It
 * renders all faces for three frames and then either re-renders every frame or, with real-time
 * reflections off, waits for set sky minutes. At each of those minutes it redraws the six faces,
 * one per frame.
 */
using UnityEngine;

public class RenderCubemap : MonoBehaviour
{
	public Cubemap cubemap;
	private GameObject	main_camera;
	private int			times_to_render;
	private int			last_frame_hour;
	private int			nextUpdateMin;
	private int			mode;
	private VisSky		visky;
	
	void Awake()
	{
		main_camera = GameObject.Find ("MainCamera");
		nextUpdateMin = 10;
		visky = GameObject.Find("VisSky").GetComponent<VisSky>();
		mode = 0;
	}
	
	void Start()
	{
		times_to_render = 0;
		camera.enabled = true;
		transform.position = main_camera.transform.position;
		camera.RenderToCubemap(cubemap, 63);
		camera.enabled = false;
	}
	
	void set_camera_position()
	{
		if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.FAHREN) 
		{
			transform.position = GameGlobals.player_fahrzeug_list[GameGlobals.player_vehicle].transform.position;
		}
		else 
		{
			transform.position = main_camera.transform.position;
		}
	}
		
	void Update ()
	{
		if ( mode == 0 )
		{
			camera.enabled = true;
			set_camera_position();
			// Face mask 63 sets all six face bits.
			camera.RenderToCubemap(cubemap, 63);
			camera.enabled = false;
			times_to_render++;
			if ( times_to_render >= 3 )
			{
				if ( GameGlobals.realtimeReflections == GameGlobals.reflectionQualityOff )
				{
					mode = 2;
				}
				else
				{
					mode = 1;
				}
			}
		}
		
		if ( mode == 1 ) // real-time
		{
			camera.enabled = true;
			set_camera_position();
			if ( GameGlobals.realtimeReflections == GameGlobals.reflectionQualityLow )
			{
				// Low quality renders one face per frame, cycling through all six with the frame
				// count.
				camera.RenderToCubemap(cubemap, 1 << (Time.frameCount % 6));
			}
			else
			{
				camera.RenderToCubemap(cubemap, 63);
			}
			camera.enabled = false;
		}
		
		if ( mode == 2 ) // real-time off, wait until next event time
		{
			if ( visky.time_minutes == nextUpdateMin)
			{
				// The wait minute runs 10, then 40, then alternates between 0 and 30, because 70
				// and 60 wrap to 0.
				nextUpdateMin += 30;
				if ( nextUpdateMin >= 60 )
				{
					nextUpdateMin = 0;
				}
				// The mode 3 block below runs in this same frame, so face 0 is drawn at once.
				mode = 3;
				times_to_render = 0;
			}
		}
		
		if ( mode == 3 ) // update map
		{
			camera.enabled = true;
			set_camera_position();
			camera.RenderToCubemap(cubemap, 1 << times_to_render);
			camera.enabled = false;
			times_to_render++;
			if ( times_to_render >= 6 )
			{
				mode = 2;
			}
		}
	}
}
