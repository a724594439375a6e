using UnityEngine;

// Auf "Player/FirstPersonCamPos": zu Fuss (auch auf der Leiter, im Korb, am EMF-Computer) steht die MainCamera am Auge
// des Spielers, das MouseLook neigt. Faehrt, schlaeft oder fliegt der Spieler, ist der Player aus und dieses Skript mit ihm;
// haengt Sport die Kamera an ein Geraet, bleibt sie dort.
public class FirstPersonCamera : MonoBehaviour
{
	private GameObject mainCamera;

	void Start()
	{
		mainCamera = GameObject.Find("MainCamera");
	}

	void LateUpdate()
	{
		// LateUpdate runs after this frame's movement and mouse look. The eye pose is copied only
		// while MainCamera has no parent, so a camera attached elsewhere stays there.
		if (mainCamera.transform.parent == null)
		{
			mainCamera.transform.position = transform.position;
			mainCamera.transform.rotation = transform.rotation;
		}
	}
}
