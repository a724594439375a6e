/*
 * Shows or hides trophy child objects according to the player's rank and score. Awake finds eight
 * named direct children, and Start, which runs after it, activates each one by a rank threshold
 * from 1 to 7. The eighth trophy also requires a score of at least 25000.
 */
using UnityEngine;


public class Trophies : MonoBehaviour
{
	private GameObject trophyElf;
	private GameObject trophyTlf;
	private GameObject trophyTlfWerfer;
	private GameObject trophyEmf;
	private GameObject trophyWechsellader;
	private GameObject trophyDlk;
	private GameObject trophyPanther;
	private GameObject trophyAlleFahrzeuge;
	
	
	private void Awake() 
	{
		// Accessing .gameObject on a Find result means each named child must exist, or Awake
		// throws.
		trophyElf 				= transform.Find("trophy_elf").gameObject;
		trophyTlf 				= transform.Find("trophy_tlf").gameObject;
		trophyTlfWerfer 		= transform.Find("trophy_tlf_werfer").gameObject;
		trophyEmf 				= transform.Find("trophy_emf").gameObject;
		trophyWechsellader 		= transform.Find("trophy_wechsellader").gameObject;
		trophyDlk 				= transform.Find("trophy_dlk").gameObject;
		trophyPanther 			= transform.Find("trophy_panther").gameObject;
		trophyAlleFahrzeuge		= transform.Find("trophy_alle").gameObject;
	}


	private void Start() 
	{
		// Thresholds are cumulative: for example, rank 3 shows the first three trophies.
		trophyElf.active 		= (GameGlobals.rang >= 1);
		trophyTlf.active 		= (GameGlobals.rang >= 2);
		trophyTlfWerfer.active 	= (GameGlobals.rang >= 3);
		trophyEmf.active 		= (GameGlobals.rang >= 4);
		trophyWechsellader.active = (GameGlobals.rang >= 5);
		trophyDlk.active 		= (GameGlobals.rang >= 6);
		trophyPanther.active 	= (GameGlobals.rang >= 7);
		
		// Both conditions are needed: rank 7 with a score of 24999 leaves this trophy hidden.
		if( GameGlobals.rang >= 7 &&
		    GameGlobals.score >= 25000 )
		{ 
			trophyAlleFahrzeuge.active = true; 
		} else {
			trophyAlleFahrzeuge.active = false; 
		}
	}	

	
	
}
