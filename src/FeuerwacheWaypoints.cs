/*
 * Holds the fire station's waypoint tables. Named integer constants index three groups: standard
 * spots, vehicle doors and tutorial spots. Initialize fills the standard and vehicle Transform
 * arrays by looking up child paths under this object and marks every standard waypoint free.
 * SelectRandomWaypoint then picks a free standard waypoint using waypointsFree, which is public so
 * callers can mark spots taken or free. Initialize must be called before SelectRandomWaypoint,
 * because waypointsFree stays null until then.
 */
using UnityEngine;


public class FeuerwacheWaypoints : MonoBehaviour 
{
	public bool initialized = false;
	
	/// <summary>
	/// Indexed by the WP_ standard constants (length NUM_WAYPOINTS_STANDARD after Initialize).
	/// </summary>
	public Transform[] waypointsStandard;
	/// <summary>
	/// Indexed by the WP_Fxx constants.
	/// </summary>
	public Transform[] waypointsFahrzeuge;
	/// <summary>
	/// Parallel to waypointsStandard: true means the spot can be handed out. Vehicle waypoints have
	/// no free flags.
	/// </summary>
	public bool[] waypointsFree;

	/// <summary>
	/// Each count must equal the highest constant of its group plus one: 0–40 gives 41, 0–17 gives
	/// 18 and 0–9 gives 10. Adding a standard waypoint also needs a new PLAY_WORK_ANIM entry and a
	/// lookup in Initialize.
	/// </summary>
	public const int NUM_WAYPOINTS_STANDARD = 41;
	public const int NUM_WAYPOINTS_FAHRZEUGE = 18;
	public const int NUM_WAYPOINTS_TUTORIAL = 10;
	
	
	//==========================================
	// WP_Standard
	public const int WP_AUSHANG_DRAUSSEN = 0;
	public const int WP_AUSHANG_EG_01 = 1;
	public const int WP_AUSHANG_EG_02 = 2;
	public const int WP_AUSHANG_LEITSTAND = 3;
	public const int WP_REGAL_FAHRZEUGHALLE = 4;
	public const int WP_GETRAENKEAUTOMAT_EG_01 = 5;
	public const int WP_GETRAENKEAUTOMAT_KUECHE = 6;
	public const int WP_GETRAENKEAUTOMAT_OG1 = 7;
	public const int WP_GETRAENKEAUTOMAT_OG2 = 8;
	public const int WP_HOF_HYDRANT = 9;
	public const int WP_HOF_SHOWCASE = 10;
	public const int WP_HOF_STROMVERTEILER_01 = 11;
	public const int WP_HOF_STROMVERTEILER_02 = 12;
	public const int WP_HOF_STROMVERTEILER_03 = 13;
	public const int WP_HOF_WASSERTANKSTELLE = 14;
	public const int WP_KLEIDERSCHRANK_FAHRZEUGHALLE_01 = 15;
	public const int WP_KLEIDERSCHRANK_FAHRZEUGHALLE_02 = 16;
	public const int WP_KLEIDERSCHRANK_LEITSTAND = 17;
	public const int WP_KLEIDERSCHRANK_OG_01 = 18;
	public const int WP_KLEIDERSCHRANK_EG = 19;
	public const int WP_KUECHE_HERD = 20;
	public const int WP_KUECHE_KAFFEEMASCHINE = 21;
	public const int WP_KUECHE_KOLLEGE = 22;
	public const int WP_KUECHE_MIKROWELLE = 23;
	public const int WP_KUECHE_TELLERREGAL = 24;
	public const int WP_LEITSTAND_01 = 25;
	public const int WP_LEITSTAND_02 = 26;
	public const int WP_SNACKAUTOMAT_KUECHE = 27;
	public const int WP_HOF_STROMVERTEILER_04 = 28;

	public const int WP_UMKLEIDE_SPIND_01 = 29;
	public const int WP_UMKLEIDE_SPIND_02 = 30;
	public const int WP_UMKLEIDE_SPIND_03 = 31;
	public const int WP_VITRINE_EG = 32;
	public const int WP_WC_EG_01 = 33;
	public const int WP_HOF_STRASSE_01 = 34;
	public const int WP_HOF_STRASSE_02 = 35;
	public const int WP_WERKSTATT_SPIND_01 = 36;
	public const int WP_WERKSTATT_SPIND_02 = 37;
	public const int WP_WERKSTATT_WERKBANK_01 = 38;
	public const int WP_WERKSTATT_WERKBANK_02 = 39;
	public const int WP_WERKSTATT_WERKZEUG = 40;


	/// <summary>
	/// One flag per standard waypoint, in index order, so PLAY_WORK_ANIM[WP_KUECHE_HERD] reads the
	/// entry for that spot. It holds 41 entries, matching NUM_WAYPOINTS_STANDARD, and inserting an
	/// entry shifts every later spot.
	/// </summary>
	public static readonly bool[] PLAY_WORK_ANIM = new bool[]{
	// Standard
	false, // Aushang_Draussen
	false, // Aushang_EG_01
	false, // Aushang_EG_02 
	false, // Aushang_Leitstand
	false, // Regal_Fahrzeughalle
	true, // Getraenkeautomat_EG_01
	true, // Getraenkeautomat_Kueche
	true, // Getraenkeautomat_OG1
	true, // Getraenkeautomat_OG2
	true, // Hof_Hydrant
	false, // Hof_Showcase
	true, // Hof_Stromverteiler_01
	true, // Hof_Stromverteiler_02
	true, // Hof_Stromverteiler_03
	true, // Hof_Wassertankstelle
	true, // Kleiderschrank_Fahrzeughalle_01
	true, // Kleiderschrank_Fahrzeughalle_02
	true, // Kleiderschrank_Leitstand
	true, // Kleiderschrank_OG_01
	true, // Kleiderschrank_EG
	true, // Kueche_Herd
	true, // Kueche_Kaffeemaschine
	false, // Kueche_Kollege
	true, // Kueche_Mikrowelle
	true, // Kueche_Tellerregal
	false, // Leitstand_01
	false, // Leitstand_02
	true, // Snackautomat_Kueche
	true, // Hof_Stromverteiler_04
	true, // Umkleide_Spind_01
	true, // Umkleide_Spind_02
	true, // Umkleide_Spind_03
	false, // Vitrine_EG_01
	true, // WC_EG_01
	false, // Hof_Strasse_01
	false, // Hof_Strasse_02
	true, // Werkstatt_Spind_01
	true, // Werkstatt_Spind_02
	true, // Werkstatt_Werkbank_01
	true, // Werkstatt_Werkbank_02
	true, // Werkstatt_Werkzeug
	};
	
	
	
	//==========================================
	// WP_Fahrzeuge
	public const int WP_F01_FAHRER = 0;
	public const int WP_F02_FAHRER = 1;
	public const int WP_F03_FAHRER = 2;
	public const int WP_F04_FAHRER = 3;
	public const int WP_F05_FAHRER = 4;
	public const int WP_F06_FAHRER = 5;
	public const int WP_F07_FAHRER = 6;
	public const int WP_F08_FAHRER = 7;
	public const int WP_F09_FAHRER = 8;
	public const int WP_F10_FAHRER = 9;
	public const int WP_F11_FAHRER = 10;
	public const int WP_F03_BEIFAHRER = 11;
	public const int WP_F04_BEIFAHRER = 12;
	public const int WP_F05_BEIFAHRER = 13;
	public const int WP_F06_BEIFAHRER = 14;
	public const int WP_F07_BEIFAHRER = 15;
	public const int WP_F08_BEIFAHRER = 16;
	public const int WP_F09_BEIFAHRER = 17;
	
	
	
	//==========================================
	// WP_Tutorial
	public const int WP_TUTORIAL_01 = 0;
	public const int WP_TUTORIAL_02 = 1;
	public const int WP_TUTORIAL_03 = 2;
	public const int WP_TUTORIAL_04 = 3;
	public const int WP_TUTORIAL_05 = 4;
	public const int WP_TUTORIAL_06 = 5;
	public const int WP_TUTORIAL_07 = 6;
	public const int WP_TUTORIAL_08 = 7;
	public const int WP_TUTORIAL_09 = 8;
	public const int WP_TUTORIAL_10 = 9;
	
	
	
	/// <summary>
	/// Returns the index of a free standard waypoint, or -1 if none is free. Because the loop
	/// visits all 41 indices in circular order from a random start, it finds a free spot whenever
	/// one exists. The pick is not uniform: a free spot that follows a run of taken ones is found
	/// from more start points. The result is not marked taken, so two calls with no update in
	/// between can return the same index.
	/// </summary>
	public int SelectRandomWaypoint()
	{
		// select a random start
		int wp = Random.Range(0,NUM_WAYPOINTS_STANDARD);
		
		// loop from random start over remaining waypoints
		// 顺序检索，找到第一个有空位的waypoint
		for(int i=0; i < NUM_WAYPOINTS_STANDARD; i++)
		{
			// calc next waypoint
			int w = (wp + i) % NUM_WAYPOINTS_STANDARD; 
			
			// is waypoint free ?
			if(waypointsFree[w])
			{
				return w;
			}
		}
		// Reached only when every standard waypoint is taken.
		return -1;
	}
	
	/// <summary>
	/// Transform.Find returns null for a path that does not exist, so a renamed child leaves a null
	/// entry rather than failing here. Calling Initialize again replaces both arrays and marks
	/// every spot free again.
	/// </summary>
	public void Initialize()
	{
		//----- Standard
		waypointsStandard = new Transform[NUM_WAYPOINTS_STANDARD];
		
		// 18 equals NUM_WAYPOINTS_FAHRZEUGE.
		waypointsFahrzeuge = new Transform[18];
		
		
		
		
		// Standard
		waypointsStandard[WP_AUSHANG_DRAUSSEN] = transform.Find("Standard/Aushang_Draussen");
		waypointsStandard[WP_AUSHANG_EG_01] = transform.Find("Standard/Aushang_EG_01");
		waypointsStandard[WP_AUSHANG_EG_02] = transform.Find("Standard/Aushang_EG_02");
		waypointsStandard[WP_AUSHANG_LEITSTAND] = transform.Find("Standard/Aushang_Leitstand");
		waypointsStandard[WP_REGAL_FAHRZEUGHALLE] = transform.Find("Standard/Regal_Fahrzeughalle");
		waypointsStandard[WP_GETRAENKEAUTOMAT_EG_01] = transform.Find("Standard/Getraenkeautomat_EG_01");
		waypointsStandard[WP_GETRAENKEAUTOMAT_KUECHE] = transform.Find("Standard/Getraenkeautomat_Kueche");
		waypointsStandard[WP_GETRAENKEAUTOMAT_OG1] = transform.Find("Standard/Getraenkeautomat_OG1");
		waypointsStandard[WP_GETRAENKEAUTOMAT_OG2] = transform.Find("Standard/Getraenkeautomat_OG2");
		waypointsStandard[WP_HOF_HYDRANT] = transform.Find("Standard/Hof_Hydrant");
		waypointsStandard[WP_HOF_SHOWCASE] = transform.Find("Standard/Hof_Showcase");
		waypointsStandard[WP_HOF_STROMVERTEILER_01] = transform.Find("Standard/Hof_Stromverteiler_01");
		waypointsStandard[WP_HOF_STROMVERTEILER_02] = transform.Find("Standard/Hof_Stromverteiler_02");
		waypointsStandard[WP_HOF_STROMVERTEILER_03] = transform.Find("Standard/Hof_Stromverteiler_03");
		waypointsStandard[WP_HOF_WASSERTANKSTELLE] = transform.Find("Standard/Hof_Wassertankstelle");
		waypointsStandard[WP_KLEIDERSCHRANK_FAHRZEUGHALLE_01] = transform.Find("Standard/Kleiderschrank_Fahrzeughalle_01");
		waypointsStandard[WP_KLEIDERSCHRANK_FAHRZEUGHALLE_02] = transform.Find("Standard/Kleiderschrank_Fahrzeughalle_02");
		waypointsStandard[WP_KLEIDERSCHRANK_LEITSTAND] = transform.Find("Standard/Kleiderschrank_Leitstand");
		waypointsStandard[WP_KLEIDERSCHRANK_OG_01] = transform.Find("Standard/Kleiderschrank_OG_01");
		waypointsStandard[WP_KLEIDERSCHRANK_EG] = transform.Find("Standard/Kleiderschrank_EG");
		waypointsStandard[WP_KUECHE_HERD] = transform.Find("Standard/Kueche_Herd");
		waypointsStandard[WP_KUECHE_KAFFEEMASCHINE] = transform.Find("Standard/Kueche_Kaffeemaschine");
		waypointsStandard[WP_KUECHE_KOLLEGE] = transform.Find("Standard/Kueche_Kollege");
		waypointsStandard[WP_KUECHE_MIKROWELLE] = transform.Find("Standard/Kueche_Mikrowelle");
		waypointsStandard[WP_KUECHE_TELLERREGAL] = transform.Find("Standard/Kueche_Tellerregal");
		waypointsStandard[WP_LEITSTAND_01] = transform.Find("Standard/Leitstand_01");
		waypointsStandard[WP_LEITSTAND_02] = transform.Find("Standard/Leitstand_02");
		waypointsStandard[WP_SNACKAUTOMAT_KUECHE] = transform.Find("Standard/Snackautomat_Kueche");
		waypointsStandard[WP_HOF_STROMVERTEILER_04] = transform.Find("Standard/Hof_Stromverteiler_04");
		
		waypointsStandard[WP_UMKLEIDE_SPIND_01] = transform.Find("Standard/Umkleide_Spind_01");
		waypointsStandard[WP_UMKLEIDE_SPIND_02] = transform.Find("Standard/Umkleide_Spind_02");
		waypointsStandard[WP_UMKLEIDE_SPIND_03] = transform.Find("Standard/Umkleide_Spind_03");
		waypointsStandard[WP_VITRINE_EG] = transform.Find("Standard/Vitrine_EG_01");
		waypointsStandard[WP_WC_EG_01] = transform.Find("Standard/WC_EG_01");
		waypointsStandard[WP_HOF_STRASSE_01] = transform.Find("Standard/Hof_Strasse_01");
		waypointsStandard[WP_HOF_STRASSE_02] = transform.Find("Standard/Hof_Strasse_02");
		waypointsStandard[WP_WERKSTATT_SPIND_01] = transform.Find("Standard/Werkstatt_Spind_01");
		waypointsStandard[WP_WERKSTATT_SPIND_02] = transform.Find("Standard/Werkstatt_Spind_02");
		waypointsStandard[WP_WERKSTATT_WERKBANK_01] = transform.Find("Standard/Werkstatt_Werkbank_01");
		waypointsStandard[WP_WERKSTATT_WERKBANK_02] = transform.Find("Standard/Werkstatt_Werkbank_02");
		waypointsStandard[WP_WERKSTATT_WERKZEUG] = transform.Find("Standard/Werkstatt_Werkzeug");
		
		// Fahrzeuge
		waypointsFahrzeuge[WP_F01_FAHRER] = transform.Find("Fahrzeuge/F01_Fahrertuere");
		waypointsFahrzeuge[WP_F02_FAHRER] = transform.Find("Fahrzeuge/F02_Fahrertuere");
		waypointsFahrzeuge[WP_F03_FAHRER] = transform.Find("Fahrzeuge/F03_Fahrertuere");
		waypointsFahrzeuge[WP_F04_FAHRER] = transform.Find("Fahrzeuge/F04_Fahrertuere");
		waypointsFahrzeuge[WP_F05_FAHRER] = transform.Find("Fahrzeuge/F05_Fahrertuere");
		waypointsFahrzeuge[WP_F06_FAHRER] = transform.Find("Fahrzeuge/F06_Fahrertuere");
		waypointsFahrzeuge[WP_F07_FAHRER] = transform.Find("Fahrzeuge/F07_Fahrertuere");
		waypointsFahrzeuge[WP_F08_FAHRER] = transform.Find("Fahrzeuge/F08_Fahrertuere");
		waypointsFahrzeuge[WP_F09_FAHRER] = transform.Find("Fahrzeuge/F09_Fahrertuere");
		waypointsFahrzeuge[WP_F10_FAHRER] = transform.Find("Fahrzeuge/F10_Fahrertuere");
		waypointsFahrzeuge[WP_F11_FAHRER] = transform.Find("Fahrzeuge/F11_Fahrertuere");
		waypointsFahrzeuge[WP_F03_BEIFAHRER] = transform.Find("Fahrzeuge/F03_Beifahrertuere");
		waypointsFahrzeuge[WP_F04_BEIFAHRER] = transform.Find("Fahrzeuge/F04_Beifahrertuere");
		waypointsFahrzeuge[WP_F05_BEIFAHRER] = transform.Find("Fahrzeuge/F05_Beifahrertuere");
		waypointsFahrzeuge[WP_F06_BEIFAHRER] = transform.Find("Fahrzeuge/F06_Beifahrertuere");
		waypointsFahrzeuge[WP_F07_BEIFAHRER] = transform.Find("Fahrzeuge/F07_Beifahrertuere");
		waypointsFahrzeuge[WP_F08_BEIFAHRER] = transform.Find("Fahrzeuge/F08_Beifahrertuere");
		waypointsFahrzeuge[WP_F09_BEIFAHRER] = transform.Find("Fahrzeuge/F09_Beifahrertuere");

		
		// Every standard spot starts free. Any flag a caller cleared before this call is lost.
		waypointsFree = new bool[NUM_WAYPOINTS_STANDARD];
		for(int i=0; i<NUM_WAYPOINTS_STANDARD; i++)
		{
			waypointsFree[i] = true;
		}
	}
	
}
