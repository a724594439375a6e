/*
 * Cycles the material's "_BumpMap" texture through textures at speed frames per second, wrapping
 * with modulo.
 */
using UnityEngine;

public class TextureNormalAnimator : MonoBehaviour
{
	public float speed = 1f;
	public Material material;
	public Texture[] textures;
	
	private float frameTime = 0f;
	
	private void Update () {
		int numFrames = textures.Length;
		if (numFrames == 0) {
			return;
		}
		
		frameTime += Time.deltaTime * speed;
		material.SetTexture("_BumpMap",textures[(int)Mathf.Abs(frameTime) % numFrames]);
	}
}
