/*
 * Shows a lightning flash that brightens, fades, and spawns one of four thunder sounds after a
 * delay that grows with distance from the camera. Each frame it turns around Y to match the
 * camera's yaw and writes brightness to the material tint and light intensity. It destroys itself
 * once the flash has ended and the sound has been spawned.
 */
using UnityEngine;

public class Blitz : MonoBehaviour {
	
	private GameObject mainCamera;
	
	public GameObject sfxThunder1;
	public GameObject sfxThunder2;
	public GameObject sfxThunder3;
	public GameObject sfxThunder4;
	private float sfxTimeDelay;
	
	private float brightness;
	private int mode; // 0 = aufhellen, 1 = abnehmen, 2 = aus
	private bool sfxCreated;
	private GameObject weather;
	
	void Awake(){
		mainCamera = GameObject.Find("MainCamera");
		weather = GameObject.Find("Weather");
	}
	
	// Use this for initialization
	void Start () {
		mode = 0;
		float dst = Vector3.Distance(mainCamera.transform.position, gameObject.transform.position);
		// At 5000 units the delay is 2 s.
		sfxTimeDelay = dst/2500.0f;
		brightness = 0.0f;
		sfxCreated = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(mode == 0){
			// Brightness rises at 8 per second, reaching 1 in 0.125 s, then falls at 2 per second
			// over 0.5 s.
			brightness += Time.deltaTime * 8.0f;
			if(brightness >= 1.0f){
				brightness = 1.0f;
				mode = 1;
				
			}
		}
		
		// This is a plain if rather than else-if, so the fade-out starts in the same frame
		// brightness reaches 1.
		if(mode == 1){
			brightness -= Time.deltaTime * 2.0f;
			if(brightness <= 0.0f){
				brightness = 0.0f;
				mode = 2;
			}
		}
		
		// Sound
		if(sfxCreated == false){
			sfxTimeDelay -= Time.deltaTime;
			if(sfxTimeDelay <= 0){
				GameObject sfx;
				// The integer Range excludes 4, so each of the values 0 to 3 is picked with a
				// one-in-four chance.
				switch(Random.Range(0, 4)){
				case 0: sfx = (GameObject)Instantiate(sfxThunder1); break;
				case 1: sfx = (GameObject)Instantiate(sfxThunder2); break;
				case 2: sfx = (GameObject)Instantiate(sfxThunder3); break;
				default: sfx = (GameObject)Instantiate(sfxThunder4); break;
				}
				// The thunder plays at the Weather object's origin, not at the flash.
				sfx.transform.parent = weather.transform;
				sfx.transform.localPosition = Vector3.zero;
				sfx.active = true;
				sfxCreated = true;
			}
		}
		
		// Zerstoerung
		if(mode == 2 && sfxCreated == true){
			Destroy(this.gameObject);
			return;
		}
		
		gameObject.transform.eulerAngles = new Vector3(0.0f, mainCamera.transform.eulerAngles.y, 0.0f);
		
		Color c = new Color(brightness, brightness, brightness, brightness);
		gameObject.transform.renderer.materials[0].SetColor("_TintColor", c);
		gameObject.light.intensity = brightness * 8.0f;
	}
}
