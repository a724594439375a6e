/*
 * Renders all six cubemap faces once at start, then one face per frame in turn from the camera or
 * the driven vehicle, so the whole cubemap is refreshed every six frames.
 */
using UnityEngine;

public class RenderSkybox : MonoBehaviour
{
	public Cubemap cubemap;
	private GameObject	main_camera;
	private int			side;
	
	void Awake()
	{
		main_camera = GameObject.Find ("MainCamera");
	}
	
	void Start()
	{
		camera.enabled = true;
		transform.position = main_camera.transform.position;
		camera.RenderToCubemap(cubemap, 63);
		camera.enabled = false;
		side = 0;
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
		camera.enabled = true;
		set_camera_position();
		// side cycles from 0 to 5, giving face masks 1 to 32.
		camera.RenderToCubemap(cubemap, 1 << side);
		camera.enabled = false;
		side++;
		if ( side >= 6 )
		{
			side = 0;
		}
	}
}
