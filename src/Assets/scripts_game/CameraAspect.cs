/*
 * Letterboxes or pillarboxes the attached camera every frame, so its viewport keeps the
 * targetWidth:targetHeight ratio centred in the window.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraAspect : MonoBehaviour {
	
	private float targetAspect; // lock-Verhaeltnis 
	public float targetWidth = 16.0f;
	public float targetHeight = 9.0f;
	
	void Start(){
		targetAspect = targetWidth/targetHeight; // lock-Verhaeltnis 
	}
	
	void LateUpdate () {
		float windowAspect = (float)Screen.width / (float)Screen.height; // Verhaeltnis der Endauslösung
		float scaleheight = windowAspect / targetAspect; // skalierungshoehe
		
		Rect rect = camera.rect;
		
		// For example, a 4:3 window gives 1.333 / 1.778 = 0.75, so the viewport height is 0.75
		// with y = 0.125.
		if (scaleheight < 1.0f){ // mit horizontalen Streifen oben + unten:
			rect.x = 0.0f;
			rect.y = (1.0f - scaleheight) / 2.0f;
			rect.width = 1.0f;
			rect.height = scaleheight;
		}else{ // mit vertikalen Streifen links + rechts:
			// For example, a window ratio of 2.333 gives a scale of 1.3125, a width of about 0.762
			// and x of about 0.119.
			float scalewidth = 1.0f / scaleheight;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0.0f;
			rect.width = scalewidth;
			rect.height = 1.0f;
		}
		
		camera.rect = rect;
	}
}
