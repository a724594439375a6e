/*
 * Plays a flipbook explosion that keeps facing the camera's yaw, steps through the textures on a
 * timer and destroys itself after the last one.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {


		public Texture[] textures;

		public float speed;
		private float counter;

		private int animFrame;

		private GameObject mainCamera;

		void Awake()
		{
			mainCamera = GameObject.Find("MainCamera");
		}

		// Use this for initialization
		void Start ()
		{
			animFrame = 0;
			counter = 0.5f;
		}
	
		// Update is called once per frame
		void Update ()
		{
				gameObject.transform.eulerAngles = new Vector3(0, mainCamera.transform.eulerAngles.y, 0);


				// With speed 1 each texture stays 0.5 seconds; speed 2 halves that to 0.25.
				counter -= Time.deltaTime*speed;
		
				if (counter <= 0) {
						counter = 0.5f;
						animFrame += 1;
			
						if (animFrame >= textures.Length) {
								Destroy (gameObject);
								return;
						}
				}
		
				transform.renderer.materials [0].mainTexture = textures [animFrame];
		}
}
