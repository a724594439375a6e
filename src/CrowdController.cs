using UnityEngine;

// Auf dem Objekt "CharactersCrowd": die Schreie der Passanten, die AICharacterCrowd abspielt (Index 0..7).
public class CrowdController : MonoBehaviour
{
	public AudioClip[] vocalsMale = new AudioClip[8];
	public AudioClip[] vocalsFemale = new AudioClip[8];
}
