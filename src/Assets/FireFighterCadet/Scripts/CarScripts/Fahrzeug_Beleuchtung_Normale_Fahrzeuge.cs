/*
 * Drives the lights of an ordinary vehicle every frame by recoloring chosen material slots on its
 * Renderer and switching two child spotlights. The public *_onoff fields are the inputs, except
 * scheinwerfer_onoff, which Update overwrites from the VisSky clock. Update advances two blink
 * timers, combines them with the inputs into the private status fields, then writes one color per
 * configured slot. Awake must run first, because it caches the renderer, both lights and the
 * VisSky component and picks this vehicle's switching times.
 */
using UnityEngine;


public class Fahrzeug_Beleuchtung_Normale_Fahrzeuge : MonoBehaviour 
{
	public bool scheinwerfer_onoff;
	public bool bremslichter_onoff;
	public bool blinker_links_onoff;
	public bool blinker_rechts_onoff;
	public bool warnblinklicht_onoff;
	public bool warnleuchten_onoff;
	public bool rueckfahrscheinwerfer_onoff;
	
	bool status_scheinwerfer;
	bool status_bremslichter;
	bool status_blinker_links;
	bool status_blinker_rechts;
	bool status_warnleuchte_seite1;
	bool status_warnleuchte_seite2;
	bool status_rueckfahrscheinwerfer;
	
	/// <summary>
	/// Indices into fahrzeug_renderer.materials; -1 means the vehicle has no such light, and Update
	/// skips that slot.
	/// </summary>
	public int mat_frontscheinwerfer = -1;
	public int mat_rueckleuchten = -1;
	public int mat_nebelscheinwerfer = -1;
	public int mat_bremslicht = -1;
	public int mat_blinker_links = -1;
	public int mat_blinker_rechts = -1;
	public int mat_warnleuchte_seite1 = -1;
	public int mat_warnleuchte_seite2 = -1;
	public int mat_rueckfahrscheinwerfer = -1;
	
	Renderer fahrzeug_renderer;
	
	float blink_takt_warnleuchte;
	float blink_takt_blinker;
	bool blink_takt_status_blinker;
	bool blink_takt_status_blaulicht_links;
	bool blink_takt_status_blaulicht_rechts;
	int blink_takt_blaulicht_count;
	
	Light spotlight_scheinwerfer_links;
	Light spotlight_scheinwerfer_rechts;
	
	// 用来判断当前是白天还是夜晚
	private VisSky visky_system;
	private int light_on_minutes;
	private int light_off_minutes;
	
	
	void Awake()
	{
		fahrzeug_renderer = this.gameObject.GetComponent<Renderer>();
		
		status_scheinwerfer = false;
		status_bremslichter = false;
		status_blinker_links = false;
		status_blinker_rechts = false;
		status_warnleuchte_seite1 = false;
		status_warnleuchte_seite2 = false;
		status_rueckfahrscheinwerfer = false;
		
		blink_takt_warnleuchte = 0.0f;
		blink_takt_blinker = 0.0f;
		blink_takt_status_blinker = false;
		blink_takt_status_blaulicht_links = false;
		blink_takt_status_blaulicht_rechts = false;
		blink_takt_blaulicht_count = 0;
		
		// Requires children with exactly these names, each with a Light; otherwise Awake throws
		// here.
		spotlight_scheinwerfer_links = transform.Find("spotlight_scheinwerfer_links").GetComponent<Light>();
		spotlight_scheinwerfer_rechts = transform.Find("spotlight_scheinwerfer_rechts").GetComponent<Light>();

		// Requires a scene object named VisSky that has a VisSky component.
		visky_system = GameObject.Find("VisSky").GetComponent<VisSky>();

		// Minutes since midnight when the headlights switch on: 1230 plus 0–59 (integer
		// Random.Range excludes 60), so 20:30–21:29, picked separately for each vehicle.
		light_on_minutes = Random.Range(0,60) + (20 * 60) + 30;
		// Switch-off time: 420 plus 0–59, so 7:00–7:59; it is always below light_on_minutes.
		light_off_minutes = Random.Range(0,60) + (7 * 60);
	}
	
	
	
	void Update()
	{
		// Set Takt for blinking
		blink_takt_blinker += Time.deltaTime * 3.0f;
		// The timer gains 3 per second, so the phase flips about every 1/3 s, giving one on/off
		// cycle in about 2/3 s. Resetting to 0 discards any overshoot.
		if(blink_takt_blinker >= 1.0f)
		{
			// Set new status and reset value
			blink_takt_blinker = 0.0f;
			if(blink_takt_status_blinker)
				blink_takt_status_blinker = false;
			else
				blink_takt_status_blinker = true;
		}
		
		// Set Takt for Blaulichter
		blink_takt_warnleuchte += Time.deltaTime * 15.0f;
		// Gains 15 per second, so each step takes about 1/15 s; the count cycles 0–7. Counts 1 and
		// 3 light the left side and 5 and 7 light the right, so each side flashes twice in turn
		// over a cycle of about 8/15 s.
		if(blink_takt_warnleuchte >= 1.0f)
		{
			// Set new status and reset value
			blink_takt_warnleuchte = 0.0f;
			blink_takt_blaulicht_count ++;
			if(blink_takt_blaulicht_count >= 8)
				blink_takt_blaulicht_count = 0;
			
			if(blink_takt_blaulicht_count < 4)
			{
				if((blink_takt_blaulicht_count & 1) == 0)
					blink_takt_status_blaulicht_links = false;
				else
					blink_takt_status_blaulicht_links = true;
				blink_takt_status_blaulicht_rechts = false;
			}else
			{
				if((blink_takt_blaulicht_count & 1) == 0)
					blink_takt_status_blaulicht_rechts = false;
				else
					blink_takt_status_blaulicht_rechts = true;
				blink_takt_status_blaulicht_links = false;
			}
		}

		// Example: 21:00 gives 1260. With light_on_minutes 1250, 1260 is outside [off, on), so the
		// headlights turn on. The range is contiguous because off is always below on.
		int time = visky_system.time_hour * 60 + visky_system.time_minutes;
		if(time >= light_off_minutes && time < light_on_minutes)
			scheinwerfer_onoff = false;
		else
			scheinwerfer_onoff = true;

		status_scheinwerfer = scheinwerfer_onoff;
		status_bremslichter = bremslichter_onoff;
		status_rueckfahrscheinwerfer = rueckfahrscheinwerfer_onoff;
		
		// Hazard lights drive both indicators from the same phase, so they flash together.
		if((blinker_links_onoff || warnblinklicht_onoff) && blink_takt_status_blinker)
			status_blinker_links = true;			
		else
			status_blinker_links = false;
		
			
		if((blinker_rechts_onoff || warnblinklicht_onoff) && blink_takt_status_blinker)
			status_blinker_rechts = true;
		else
			status_blinker_rechts = false;
		
		
			
		// Side 1 follows the left phase and side 2 the right, and both stay dark unless
		// warnleuchten_onoff is set.
		if(warnleuchten_onoff && blink_takt_status_blaulicht_links)
			status_warnleuchte_seite1 = true;
		else
			status_warnleuchte_seite1 = false;
		
		if(warnleuchten_onoff && blink_takt_status_blaulicht_rechts)
			status_warnleuchte_seite2 = true;
		else
			status_warnleuchte_seite2 = false;
		
		
		
		// Set Status for Scheinwerfer
		if(status_scheinwerfer)
		{
			// When on, the front glass is full white and the rear and fog lights are 0.6 gray.
			// When off, all three are 0.3 gray.
			if(mat_frontscheinwerfer != -1)
				fahrzeug_renderer.materials[mat_frontscheinwerfer].color = new Color(1.0f,1.0f,1.0f,1.0f);
			if(mat_rueckleuchten != -1)
				fahrzeug_renderer.materials[mat_rueckleuchten].color = new Color(0.6f,0.6f,0.6f,1.0f);
			if(mat_nebelscheinwerfer != -1)
				fahrzeug_renderer.materials[mat_nebelscheinwerfer].color = new Color(0.6f,0.6f,0.6f,1.0f);

			spotlight_scheinwerfer_links.enabled = true;
			spotlight_scheinwerfer_rechts.enabled = true;
		}else
		{
			if(mat_frontscheinwerfer != -1)
				fahrzeug_renderer.materials[mat_frontscheinwerfer].color = new Color(0.3f,0.3f,0.3f,1.0f);
			if(mat_rueckleuchten != -1)
				fahrzeug_renderer.materials[mat_rueckleuchten].color = new Color(0.3f,0.3f,0.3f,1.0f);
			if(mat_nebelscheinwerfer != -1)
				fahrzeug_renderer.materials[mat_nebelscheinwerfer].color = new Color(0.3f,0.3f,0.3f,1.0f);
				
			spotlight_scheinwerfer_links.enabled = false;
			spotlight_scheinwerfer_rechts.enabled = false;
		}

		
		
		// Set Status for Bremslichter
		if(mat_bremslicht != -1)
		{
			if(status_bremslichter)
			{
				// Every single light below uses this scheme: 1.0 when lit, 0.3 when dark.
				fahrzeug_renderer.materials[mat_bremslicht].color = new Color(1.0f,1.0f,1.0f,1.0f);
			}else
			{
				fahrzeug_renderer.materials[mat_bremslicht].color = new Color(0.3f,0.3f,0.3f,1.0f);
			}
		}
		
		
		
		// Set Status for Blinker
		if(mat_blinker_links != -1)
		{
			if(status_blinker_links)
			{
				fahrzeug_renderer.materials[mat_blinker_links].color = new Color(1.0f,1.0f,1.0f,1.0f);
			}else
			{
				fahrzeug_renderer.materials[mat_blinker_links].color = new Color(0.3f,0.3f,0.3f,1.0f);
			}
		}
		
		if(mat_blinker_rechts != -1)
		{
			if(status_blinker_rechts)
			{
				fahrzeug_renderer.materials[mat_blinker_rechts].color = new Color(1.0f,1.0f,1.0f,1.0f);
			}else
			{
				fahrzeug_renderer.materials[mat_blinker_rechts].color = new Color(0.3f,0.3f,0.3f,1.0f);
			}
		}
		
		
		
		// Set Status for Blaulicht
		if(mat_warnleuchte_seite1 != -1)
		{
			if(status_warnleuchte_seite1)
			{
				fahrzeug_renderer.materials[mat_warnleuchte_seite1].color = new Color(1.0f,1.0f,1.0f,1.0f);
			}else
			{
				fahrzeug_renderer.materials[mat_warnleuchte_seite1].color = new Color(0.3f,0.3f,0.3f,1.0f);
			}
		}
		
		if(mat_warnleuchte_seite2 != -1)
		{
			if(status_warnleuchte_seite2)
			{
				fahrzeug_renderer.materials[mat_warnleuchte_seite2].color = new Color(1.0f,1.0f,1.0f,1.0f);
			}else
			{
				fahrzeug_renderer.materials[mat_warnleuchte_seite2].color = new Color(0.3f,0.3f,0.3f,1.0f);
			}
		}
		
		
		// Set Status for Rueckfahrscheinwerfer
		if(mat_rueckfahrscheinwerfer != -1)
		{
			if(status_rueckfahrscheinwerfer)
			{
				fahrzeug_renderer.materials[mat_rueckfahrscheinwerfer].color = new Color(1.0f,1.0f,1.0f,1.0f);
			}else
			{
				fahrzeug_renderer.materials[mat_rueckfahrscheinwerfer].color = new Color(0.3f,0.3f,0.3f,1.0f);
			}
		}
	}
}
