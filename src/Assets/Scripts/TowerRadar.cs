/*
 * Spins this object about its local Y axis at 93 degrees per second, keeping the angle below 360.
 */
using UnityEngine;

public class TowerRadar: MonoBehaviour {
    private float angle = 0f;
    
	void Start() {
		angle = 0f;
	}
	
	void Update () {
		gameObject.transform.localEulerAngles = new Vector3(0f, angle, 0f);
		angle += Time.deltaTime * 93f;
		if (angle >= 360f) {
			angle -= 360f;
		}
	}
}
