/*
 * Works out which of sixteen named child markers this object stands for and copies that marker's
 * world position into a public field that other scripts can read. The choice comes from the
 * einsatzort value set in the inspector. The lookup runs once in Awake, so position is fixed at
 * startup and later moves of the marker do not show up in it.
 */
using UnityEngine;

public class Einsatzorte : MonoBehaviour 
{
	// anderen Scripten zugänglich machen
	public UnityEngine.Vector3 position;

	/// <summary>
	/// Each value maps to the child with the same two-digit suffix, for example einsatzort_07 to
	/// Einsatzort_07.
	/// </summary>
	public enum Einsatzort
	{
			einsatzort_01, einsatzort_02, einsatzort_03, einsatzort_04, einsatzort_05, einsatzort_06, einsatzort_07, einsatzort_08, einsatzort_09, einsatzort_10, einsatzort_11, einsatzort_12, einsatzort_13, einsatzort_14, einsatzort_15, einsatzort_16
	}
	// Kann im Inspektor im Unity eingestellt werden & entsprechend im Level-Editor gesetzt werden
	public Einsatzort einsatzort;
					
	void Awake()
	{
			
		// Awake runs before any Start, so scripts that read position in their Start see the
		// resolved value.
		switch (einsatzort)
		{

		

				case Einsatzort.einsatzort_01:
						position = transform.Find ("Einsatzort_01").gameObject.transform.position;
						break;
				case Einsatzort.einsatzort_02:
						position = transform.Find ("Einsatzort_02").gameObject.transform.position;
						break;
				case Einsatzort.einsatzort_03:
						position = transform.Find ("Einsatzort_03").gameObject.transform.position;
						break;
				case Einsatzort.einsatzort_04:
						position = transform.Find ("Einsatzort_04").gameObject.transform.position;
						break;
				case Einsatzort.einsatzort_05:
						position = transform.Find ("Einsatzort_05").gameObject.transform.position;
						break;
			case Einsatzort.einsatzort_06:
					position = transform.Find ("Einsatzort_06").gameObject.transform.position;
					break;
			case Einsatzort.einsatzort_07:
					position = transform.Find ("Einsatzort_07").gameObject.transform.position;
					break;
			case Einsatzort.einsatzort_08:
					position = transform.Find ("Einsatzort_08").gameObject.transform.position;
					break;
			case Einsatzort.einsatzort_09:
					position = transform.Find ("Einsatzort_09").gameObject.transform.position;
					break;
			case Einsatzort.einsatzort_10:
					position = transform.Find ("Einsatzort_10").gameObject.transform.position;
					break;
			case Einsatzort.einsatzort_11:
					position = transform.Find ("Einsatzort_11").gameObject.transform.position;
					break;
			case Einsatzort.einsatzort_12:
					position = transform.Find ("Einsatzort_12").gameObject.transform.position;
					break;
			case Einsatzort.einsatzort_13:
					position = transform.Find ("Einsatzort_13").gameObject.transform.position;
					break;
			case Einsatzort.einsatzort_14:
					position = transform.Find ("Einsatzort_14").gameObject.transform.position;
					break;
			case Einsatzort.einsatzort_15:
					position = transform.Find ("Einsatzort_15").gameObject.transform.position;
					break;
			// Covers einsatzort_16 and also any value outside the declared members, which all fall
			// back to the Einsatzort_16 marker.
			default:
					position = transform.Find ("Einsatzort_16").gameObject.transform.position;
					break;
						
		}
	}

}
