/*
 * Keeps four child objects of this controller as templates and clones them into new rescue-force
 * characters on request. Awake looks the templates up by name once. CreateCharacter then picks one
 * by type, places the clone under this controller at the given world pose, hands it the requested
 * behaviour and activates it with all its children.
 */
using UnityEngine;

public class EinsatzkraefteController : MonoBehaviour
{
	private GameObject m_prefabNormal;
	private GameObject m_prefabAtemschutz;
	private GameObject m_prefabSchutzanzug;
	private GameObject m_prefabSanitaeter;
	
	// Einsatzkraefte 10Tone Sprueche
	public AudioClip[] vocals;
	
	
	void Awake() 
	{
		// Find character prefabs for cloning
		m_prefabNormal = transform.Find("AI_Einsatzkraft_Normal").gameObject;
		m_prefabAtemschutz = transform.Find("AI_Einsatzkraft_Atemschutz").gameObject;
		m_prefabSchutzanzug = transform.Find("AI_Einsatzkraft_Schutzanzug").gameObject;
		m_prefabSanitaeter = transform.Find("AI_Einsatzkraft_Sanitaeter").gameObject;
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	//geeignet für Spielstart und zum Nachströmen von Gruppen im Einsatz akzeptiert 
	public GameObject CreateCharacter(AICharacterEinsatzType type, AICharacterEinsatzBehaviour behaviour,
	                                  Vector3 position, Quaternion rotation)
	{
		// Stays null when the type matches none of the four cases, so the caller then gets null
		// back and nothing is created.
		GameObject character = null;	
	
		switch(type)
		{
			case AICharacterEinsatzType.Normal:
			{
				character = (GameObject)Instantiate(m_prefabNormal);
				break;
			}
			case AICharacterEinsatzType.Atemschutz:
			{
				character = (GameObject)Instantiate(m_prefabAtemschutz);
				break;
			}
			case AICharacterEinsatzType.Schutzanzug:
			{
				character = (GameObject)Instantiate(m_prefabSchutzanzug);
				break;
			}
			case AICharacterEinsatzType.Sanitaeter:
			{
				character = (GameObject)Instantiate(m_prefabSanitaeter);
				break;
			}
		}
		
		if(character != null)
		{
			// The parent is set before the pose, and position and rotation are world values, so
			// the clone ends up exactly where asked.
			character.transform.parent = transform;
			character.transform.position = position;
			character.transform.rotation = rotation;
			character.GetComponent<AICharacterEinsatz>().behaviour = behaviour;
			character.SetActiveRecursively(true);
		}
		
		return character;
	}
}
