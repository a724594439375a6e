/*
 * Grows an explosion ring evenly in all three axes and fades it out over one second, then destroys
 * it; a master ring grows more slowly and faces the camera.
 */
using UnityEngine;

public class ExplosionShockwave : MonoBehaviour {


		public bool master 		= false;
		public bool heatFx		= false;
		private float counter;

		private GameObject mainCamera;

		private float scaleIncrease;

		void Awake()
		{
			counter = 1;
			mainCamera = GameObject.Find("MainCamera");
			// master must be set before Awake, because the growth rate is fixed here: 2 units per
			// second, or a random rate between 3 and 7.
			if(master)
			{
				scaleIncrease = 2;
			}
			else
			{
				scaleIncrease = Random.Range(3.0f,7.0f);
			}
		}
		
		// Update is called once per frame
		void Update ()
		{
			float scale = gameObject.transform.localScale.x;
			scale += Time.deltaTime*scaleIncrease;
            gameObject.transform.localScale = new Vector3(scale, scale, scale);
			
			if(master)
			{
				gameObject.transform.eulerAngles = new Vector3(0, mainCamera.transform.eulerAngles.y, 0);
			}
			if(!heatFx)
			{
				// The tint fades from 1/3 down to 0.
				float color = counter / 3;
	        	this.renderer.material.SetColor("_TintColor", new Color(color,color,color,color));
			}
			else
			{
				this.renderer.material.SetFloat("_Strength", counter);
			}

			counter -= Time.deltaTime;
			if(counter <= 0)
			{
				Destroy(gameObject);
			}
		}
}
