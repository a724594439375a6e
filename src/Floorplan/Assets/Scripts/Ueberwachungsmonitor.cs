using UnityEngine;

/// <summary>
/// Plays the assigned movie texture in an endless loop from scene start.
/// </summary>
public class Ueberwachungsmonitor : MonoBehaviour 
{
    public MovieTexture videoTexture;

	void Start ()
    {
        videoTexture.loop = true; // Set the movie to loop        
        videoTexture.Play();        
	}
}
