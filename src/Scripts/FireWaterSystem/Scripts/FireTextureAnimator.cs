/*
 * Animates the renderer's first material by swapping its main texture through the textures array,
 * advancing by elapsed time times speed.
 */
using UnityEngine;

public class FireTextureAnimator : MonoBehaviour {
	
	public float speed; 

	public Material material;
	public Texture[] textures;
	
	private float frameTime;
	private int numTextures;
	
	void Awake(){
		numTextures = textures.Length;
		if (numTextures == 0){
			Debug.LogError("Missing Textures - Fireplanes");
			Destroy(gameObject);
		}
	}
	
	void Update () {
		frameTime += Time.deltaTime * speed;
		// Abs and modulo keep the index in range, even for negative speed; frameTime 7.4 with 3
		// textures gives index 1.
		renderer.materials[0].mainTexture = textures[((int)Mathf.Abs(frameTime) % numTextures)];
	}
}
