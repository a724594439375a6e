using System;
using UnityEngine;

public class CharactersRandomize : MonoBehaviour
{
	public bool randomCharacter = true;
	public Texture[] textures;
	public int textureID;
	
	// Use this for initialization
	void Start()
	{
		// Integer Range excludes the maximum, giving 0..textures.Length-1. textures must be
		// non-empty.
		if(randomCharacter)
			textureID = (int)UnityEngine.Random.Range(0, textures.Length);
	}
	
	// Update is called once per frame
	void Update()
	{
		renderer.materials[0].mainTexture = textures[textureID];
	}
}
