/*
 * Tracks how dirty each player vehicle is by using the alpha channel of one texture per vehicle as
 * a dirt mask, where 0 is clean and 1 is fully dirty. Driving stamps random brush alpha onto a
 * vehicle's mask, scaled by speed and by the underground map's alpha at the vehicle's world
 * position. Cleaning subtracts a brush around a clicked UV point or clears whole masks. Averages
 * of mask alpha feed carDirtStatus, and averages over fixed headlight rectangles feed the lighting
 * components. Awake must run first: it finds those components and does one full pass. After that,
 * Update samples one vehicle per frame in round-robin order, plus the active player vehicle on
 * every frame.
 */
using UnityEngine;

public class CarDirtManager : MonoBehaviour {
	/// <summary>
	/// Only its alpha is read, at a vehicle's mapped world position, to get the ditch factor in
	/// makeCarDirty; makeCarDirty clamps pixel indices to 0..1023.
	/// </summary>
	public Texture2D undergroundMap;
	/// <summary>
	/// One mask per vehicle, indexed by the FAHRZEUG values 0..10, so it needs at least 11 slots;
	/// most methods skip null slots. Pixel edits only become visible after Apply.
	/// </summary>
	public Texture2D[] dirtBlendMaps;
	/// <summary>
	/// makeCarDirty picks one of slots 0..3 at random and reads a 32 by 32 area of its alpha.
	/// </summary>
	public Texture2D[] dirtBrushes;
	/// <summary>
	/// Mean mask alpha per vehicle; Awake replaces it with a fresh 11-entry array.
	/// </summary>
	public float[] carDirtStatus;
	/// <summary>
	/// A 32 by 32 alpha stamp subtracted from the mask in cleanCarAtPosition.
	/// </summary>
	public Texture2D cleanBrush;
	/// <summary>
	/// Global multiplier applied to every dirt stamp; at 0 driving adds no dirt.
	/// </summary>
	public float dirtFactor = 0.5f;
	
	/// <summary>
	/// Matches the 11 FAHRZEUG values and bounds every per-vehicle loop.
	/// </summary>
	private const int PLAYER_VEHICLES = 11;
	
	/// <summary>
	/// Indexed by FAHRZEUG value; receives the headlight dirt averages.
	/// </summary>
	private FahrzeugBeleuchtung[]	fahrzeugbeleuchtungSpieler;
	/// <summary>
	/// Round-robin index 0..10 of the vehicle whose headlights are sampled on the current call.
	/// </summary>
	private int readDelay;
	
	
	/// <summary>
	/// Children are looked up by exact name under the scene object; if a name is missing, Find
	/// returns null and the GetComponent chain throws.
	/// </summary>
	void Awake() {
		
		readDelay = 0;
		
		GameObject vehicleList;
		vehicleList = GameObject.Find("Fahrzeuge_Spieler");
		fahrzeugbeleuchtungSpieler = new FahrzeugBeleuchtung[PLAYER_VEHICLES];
		
		fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F01_ELF] = vehicleList.transform.Find("Florian1_Einsatzleitung").gameObject.GetComponent<FahrzeugBeleuchtung>();
		                                                            
		fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F02_NAW] = vehicleList.transform.Find("Florian2_Notarztwagen").gameObject.GetComponent<FahrzeugBeleuchtung>();
		                                                                     
		fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F03_RTW] = vehicleList.transform.Find("Florian3_Rettungswagen").gameObject.GetComponent<FahrzeugBeleuchtung>();
		                                                                     
		fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F04_TLF] = vehicleList.transform.Find("Florian4_TLF_Einfach").gameObject.GetComponent<FahrzeugBeleuchtung>();
		                                                         
		fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F05_TLF] = vehicleList.transform.Find("Florian5_TLF_Frontwerfer").gameObject.GetComponent<FahrzeugBeleuchtung>();
		                                                
		fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F06_TLF] = vehicleList.transform.Find("Florian6_TLF_Dachwerfer").gameObject.GetComponent<FahrzeugBeleuchtung>();
		                                         
		fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F07_EMF] = vehicleList.transform.Find("Florian7_EMF").gameObject.GetComponent<FahrzeugBeleuchtung>();
		                                         
		fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F08_WECHSELLADER] = vehicleList.transform.Find("Florian8_Wechsellader").gameObject.GetComponent<FahrzeugBeleuchtung>();
		                                  
		fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F09_DLK] = vehicleList.transform.Find("Florian9_Drehleiter").gameObject.GetComponent<FahrzeugBeleuchtung>();
		                                       
		fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F10_PANTHER] = vehicleList.transform.Find("Florian10_Panther").gameObject.GetComponent<FahrzeugBeleuchtung>();
		                                     
		fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F11_PANTHER] = vehicleList.transform.Find("Florian11_Panther").gameObject.GetComponent<FahrzeugBeleuchtung>();
		
		// Recreated here, so any values set in the inspector are discarded before the first full
		// average.
		carDirtStatus = new float[PLAYER_VEHICLES];
		getDirtMapStatus();
		// Eleven calls advance readDelay through 0..10 and wrap it back to 0, so every vehicle
		// gets headlight values before the first frame.
		for (int i = 0; i < PLAYER_VEHICLES; i++) {
			getFrontlightsDirtStatus();
		}
	}
	
	
	/// <summary>
	/// Averages mask alpha over two fixed pixel rectangles per vehicle, one per headlight. For
	/// vehicle 3, each rectangle is 38 by 13 = 494 pixels, starting at x 13 and x 203, y 27; all
	/// alpha at 0.4 gives 0.4. Indices 8 to 10 store the lower-x rectangle as the left light, while
	/// the others store it as the right light.
	/// </summary>
	void getFrontlightsDirtStatus() {
		int size_x = 46, size_y = 18;
		float v;
		
		// A vehicle is sampled when it is either the round-robin slot or the player vehicle, so
		// the driven car updates every frame and the others update every 11 frames.
		if((readDelay == 0 || GameGlobals.player_vehicle == 0) && dirtBlendMaps[0] != null)
		{
			size_x = 25;
			size_y = 11;
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[0].GetPixel( 21+x, 29 +y ).a;
				}
			}
			v = v / (size_x*size_y);	
			fahrzeugbeleuchtungSpieler[0].frontLightRightDirtStatus = v;
			
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[0].GetPixel( 205+x, 29 +y ).a;
				}
			}
			v = v / (size_x*size_y);
			fahrzeugbeleuchtungSpieler[0].frontLightLeftDirtStatus = v;
		}

		// Vehicles 1 and 2 are not sampled; their headlight dirt is forced to 0 on their turn.
		if (readDelay == 1) {
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F02_NAW].frontLightLeftDirtStatus = 0;
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F02_NAW].frontLightRightDirtStatus = 0;
		}
		if (readDelay == 2) {
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F03_RTW].frontLightLeftDirtStatus = 0;
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F03_RTW].frontLightRightDirtStatus = 0;
		}
		
		if((readDelay == 3 || GameGlobals.player_vehicle == 3) && dirtBlendMaps[3] != null)
		{
			
			size_x = 38;
			size_y = 13;
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[3].GetPixel( 13+x, 27 +y ).a;
				}
			}
			v = v / (size_x*size_y);	
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F04_TLF].frontLightRightDirtStatus = v;
			
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[3].GetPixel( 203+x, 27 +y ).a;
				}
			}
			v = v / (size_x*size_y);
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F04_TLF].frontLightLeftDirtStatus = v;
			
		}	
		
		if((readDelay == 4 || GameGlobals.player_vehicle == 4) && dirtBlendMaps[4] != null)
		{
			size_x = 38;
			size_y = 13;
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[4].GetPixel( 13+x, 27 +y ).a;
				}
			}
			v = v / (size_x*size_y);	
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F05_TLF].frontLightRightDirtStatus = v;
			
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[4].GetPixel( 203+x, 27 +y ).a;
				}
			}
			v = v / (size_x*size_y);
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F05_TLF].frontLightLeftDirtStatus = v;	
			
		}
		
		if((readDelay == 5 || GameGlobals.player_vehicle == 5) && dirtBlendMaps[5] != null)
		{
			size_x = 38;
			size_y = 13;
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[5].GetPixel( 13+x, 27 +y ).a;
				}
			}
			v = v / (size_x*size_y);	
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F06_TLF].frontLightRightDirtStatus = v;
			
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[5].GetPixel( 203+x, 27 +y ).a;
				}
			}
			v = v / (size_x*size_y);
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F06_TLF].frontLightLeftDirtStatus = v;
		}
		
		if((readDelay == 6 || GameGlobals.player_vehicle == 6) && dirtBlendMaps[6] != null)
		{
			size_x = 25;
			size_y = 11;
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[6].GetPixel( 21+x, 29 +y ).a;
				}
			}
			v = v / (size_x*size_y);	
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F07_EMF].frontLightRightDirtStatus = v;
			
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[6].GetPixel( 205+x, 29 +y ).a;
				}
			}
			v = v / (size_x*size_y);
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F07_EMF].frontLightLeftDirtStatus = v;
		}
		
		if((readDelay == 7 || GameGlobals.player_vehicle == 7) && dirtBlendMaps[7] != null)
		{
			size_x = 36;
			size_y = 15;
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[7].GetPixel( 16+x, 31 +y ).a;
				}
			}
			v = v / (size_x*size_y);	
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F08_WECHSELLADER].frontLightRightDirtStatus = v;
			
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[7].GetPixel( 204+x, 31 +y ).a;
				}
			}
			v = v / (size_x*size_y);
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F08_WECHSELLADER].frontLightLeftDirtStatus = v;
		}
		
		if((readDelay == 8 || GameGlobals.player_vehicle == 8) && dirtBlendMaps[8] != null)
		{
			size_x = 34;
			size_y = 14;
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[8].GetPixel( 17+x, 33 +y ).a;
				}
			}
			v = v / (size_x*size_y);	
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F09_DLK].frontLightLeftDirtStatus = v;
			
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[8].GetPixel( 207+x, 33 +y ).a;
				}
			}
			v = v / (size_x*size_y);
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F09_DLK].frontLightRightDirtStatus = v;
		}
		
		if((readDelay == 9 || GameGlobals.player_vehicle == 9) && dirtBlendMaps[9] != null)
		{
			size_x = 20;
			size_y = 17;
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[9].GetPixel( 54+x, 41 +y ).a;
				}
			}
			v = v / (size_x*size_y);	
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F10_PANTHER].frontLightLeftDirtStatus = v;
			
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[9].GetPixel( 183+x, 41 +y ).a;
				}
			}
			v = v / (size_x*size_y);
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F10_PANTHER].frontLightRightDirtStatus = v;
		}
		
		if((readDelay == 10 || GameGlobals.player_vehicle == 10) && dirtBlendMaps[10] != null)
		{
			size_x = 20;
			size_y = 17;
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[10].GetPixel( 54+x, 41 +y ).a;
				}
			}
			v = v / (size_x*size_y);	
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F11_PANTHER].frontLightLeftDirtStatus = v;
			
			v = 0;
			
			for(int x=0;x<size_x;x++) 
			{ 
				for(int y=0;y<size_y;y++) 
				{ 
					v += dirtBlendMaps[10].GetPixel( 183+x, 41 +y ).a;
				}
			}
			v = v / (size_x*size_y);
			fahrzeugbeleuchtungSpieler[(int)CarInput.FAHRZEUG.F11_PANTHER].frontLightRightDirtStatus = v;
		}


		// Wraps 10 back to 0 so the cycle repeats every 11 calls.
		readDelay = (readDelay+1) % PLAYER_VEHICLES;
	}
	
	
	/// <summary>
	/// Sums alpha over every pixel of each non-null mask and divides by the pixel count. For
	/// example, a 512 by 512 mask costs 262144 GetPixel reads, so this full pass is expensive.
	/// </summary>
	public void getDirtMapStatus() {		
		// get dirtiness of all cars
		for (int k = 0; k < PLAYER_VEHICLES; k++) {
			if (dirtBlendMaps[k] != null) {
				float sum=0;
				for(int x=0;x<dirtBlendMaps[k].width;x++) 
				{ 
					for(int y=0;y<dirtBlendMaps[k].height;y++) 
					{ 
						sum += dirtBlendMaps[k].GetPixel( x, y ).a;
					}
				}
				carDirtStatus[k] = sum / (dirtBlendMaps[k].width * dirtBlendMaps[k].height);
			}
		}
		
	}
	
	/// <summary>
	/// Same full average, but only for the mask at GameGlobals.player_vehicle, which must be a
	/// valid index 0..10.
	/// </summary>
	public void getPlayerCarDirtMapStatus() {		
		if (dirtBlendMaps[GameGlobals.player_vehicle] != null) {
			float sum=0;
			for(int x=0;x<dirtBlendMaps[GameGlobals.player_vehicle].width;x++) 
			{ 
				for(int y=0;y<dirtBlendMaps[GameGlobals.player_vehicle].height;y++) 
				{ 
					sum += dirtBlendMaps[GameGlobals.player_vehicle].GetPixel( x, y ).a;
				}
			}
			carDirtStatus[GameGlobals.player_vehicle] = sum / (dirtBlendMaps[GameGlobals.player_vehicle].width * dirtBlendMaps[GameGlobals.player_vehicle].height);
		}
	}
	

	/// <summary>
	/// Writes transparent black to every pixel, zeroes the status, and uploads with Apply; null
	/// slots keep their old status.
	/// </summary>
	public void cleanAllCars() {
		
		Color tColor = new Color(0f,0f,0f,0f); 
		
		for (int j = 0; j < PLAYER_VEHICLES; j++) {
			if (dirtBlendMaps[j] != null) {
				for(int x=0;x<dirtBlendMaps[j].width;x++) {
					for(int y=0;y<dirtBlendMaps[j].height;y++) {
						dirtBlendMaps[j].SetPixel( x, y, tColor );
					}
				}
				carDirtStatus[j] = 0f;
				dirtBlendMaps[j].Apply();
			}
		}
	}
	
	/// <summary>
	/// Cleaning is cumulative by rank. For example, rank 3 clears vehicles 0, 3, 4 and 5. Vehicles
	/// 1 and 2 are never cleared here.
	/// </summary>
	public void cleanAllAICarsLowerRank() {	
		if ( GameGlobals.rang == 0 ){
			return;
		}
		if (GameGlobals.rang >= 1) {
			clearCarByID((int)CarInput.FAHRZEUG.F01_ELF);
		}
		if (GameGlobals.rang >= 2) {
			clearCarByID((int)CarInput.FAHRZEUG.F04_TLF);
		}																	 
		if (GameGlobals.rang >= 3) {
			clearCarByID((int)CarInput.FAHRZEUG.F05_TLF);
			clearCarByID((int)CarInput.FAHRZEUG.F06_TLF);
		}
		if (GameGlobals.rang >= 4) {
			clearCarByID((int)CarInput.FAHRZEUG.F07_EMF);
		}
		if (GameGlobals.rang >= 5) {
			clearCarByID((int)CarInput.FAHRZEUG.F08_WECHSELLADER);
		}
		if (GameGlobals.rang >= 6) {
			clearCarByID((int)CarInput.FAHRZEUG.F09_DLK);
		}
		if (GameGlobals.rang >= 7) {
			clearCarByID((int)CarInput.FAHRZEUG.F10_PANTHER);
			clearCarByID((int)CarInput.FAHRZEUG.F11_PANTHER);
		}
	}
	
	/// <summary>
	/// Single-vehicle version of cleanAllCars; id must lie within dirtBlendMaps.
	/// </summary>
	void clearCarByID(int id) {
		Color tColor = new Color(0f,0f,0f,0f); 
		if (dirtBlendMaps[id] != null) {
			for(int x=0;x<dirtBlendMaps[id].width;x++) {
				for(int y=0;y<dirtBlendMaps[id].height;y++) {
					dirtBlendMaps[id].SetPixel( x, y, tColor );
				}
			}
			carDirtStatus[id] = 0f;
			dirtBlendMaps[id].Apply();
		}
		
	}
	
	/// <summary>
	/// Sets every pixel to opaque white so the average becomes exactly 1.
	/// </summary>
	public void makeAllCarsDirty() {
		
		Color tColor = new Color(1f,1f,1f,1f); 
		
		for (int j = 0; j < PLAYER_VEHICLES; j++) {
			if (dirtBlendMaps[j] != null) {
				for(int x=0;x<dirtBlendMaps[j].width;x++) {
					for(int y=0;y<dirtBlendMaps[j].height;y++) {
						dirtBlendMaps[j].SetPixel( x, y, tColor );
					}
				}
				carDirtStatus[j] = 1f;
				dirtBlendMaps[j].Apply();
			}
		}
	}
	
	/// <summary>
	/// Scales UV by 512 to get a mask pixel and centres the 32 by 32 brush on it by shifting 16.
	/// Alpha is then reduced by the brush alpha times cleanFactor.
	/// </summary>
	public void cleanCarAtPosition(Vector2 uvcoor, float distance, float maxDistance) {
		
		int x,y;
		int yx = (int)(uvcoor.x * 512f);
		int yy = (int)(uvcoor.y * 512f);
		
		// A closer hit cleans harder; for example, distance 2 with maxDistance 8 gives (1 - 0.25)
		// × 1.5 = 1.125.
		float cleanFactor = 1.0f - (distance / maxDistance) ;
		cleanFactor *= 1.5f;		
		
		// Returns before any edit, so no Apply is needed.
		if (cleanBrush == null) {
			Debug.LogError("missing clean brush");
			return;
		}
		
		// Map UV coordinate to car that was clicked
		if (yy < 171) { // TAL and DrLs
			if (yx < 256) { // TAL
				yx -= 16;
				yy -= 16;
										
				for(y=0;y<32;y++) { 
					for(x=0;x<32;x++) { 
						if (yx+x > 0 && yx+x < 256 && yy+y >= 0 && yy+y < 171)  {
							Color c = dirtBlendMaps[GameGlobals.player_vehicle].GetPixel(yx+x,yy+y);
							c.a -= cleanBrush.GetPixel(x,y).a * cleanFactor;
							dirtBlendMaps[GameGlobals.player_vehicle].SetPixel(yx+x,yy+y,c);
						}
					}
				}
			} else { // DrLs
				yx -= 16;
				yy -= 16;
				for(y=0;y<32;y++) { 
					for(x=0;x<32;x++) { 
						if (yx+x > 256 && yx+x < 512 && yy+y >= 0 && yy+y < 171) {
							Color c = dirtBlendMaps[GameGlobals.player_vehicle].GetPixel(yx+x,yy+y);
							c.a -= cleanBrush.GetPixel(x,y).a * cleanFactor;
							dirtBlendMaps[GameGlobals.player_vehicle].SetPixel(yx+x,yy+y,c);
						}
					}
				}
			}
		} else if (yy >= 171 && yy < 342) { // BKFZ
			yx -= 16;
			yy -= 16;
			for(y=0;y<32;y++) { 
				for(x=0;x<32;x++) { 
					if (yx+x > 0 && yx+x < 512 && yy+y > 171 && yy+y < 342) {
						Color c = dirtBlendMaps[GameGlobals.player_vehicle].GetPixel(yx+x,yy+y);
						c.a -= cleanBrush.GetPixel(x,y).a * cleanFactor;
						dirtBlendMaps[GameGlobals.player_vehicle].SetPixel(yx+x,yy+y,c);
					}
				}
			}
		} else { // TAF
			yx -= 16;
			yy -= 16;
			for(y=0;y<32;y++) { 
				for(x=0;x<32;x++) { 
					if (yx+x > 0 && yx+x < 512 && yy+y > 341 && yy+y < 512) {
						Color c = dirtBlendMaps[GameGlobals.player_vehicle].GetPixel(yx+x,yy+y);
						c.a -= cleanBrush.GetPixel(x,y).a * cleanFactor;
						dirtBlendMaps[GameGlobals.player_vehicle].SetPixel(yx+x,yy+y,c);
					}
				}
			}
		}
		
		
		// A single Apply after all SetPixel calls uploads the whole stroke at once.
		dirtBlendMaps[GameGlobals.player_vehicle].Apply();
	}
	
	
	/// <summary>
	/// Maps the vehicle's world position onto undergroundMap to get a ditch factor. It then skips
	/// randomly, with skips getting rarer as speed rises. Otherwise it stamps a random brush into a
	/// random band of the vehicle's mask.
	/// </summary>
	public void makeCarDirty(int vehicleID, float vehicleSpeed) {
		
		int rand;
		int x,y;
		float dirtAmount;
		Color color;
		
		float maxSpeed = 20;
		
		float ditchFactor;
		
		// Caps speed at 20, so the speed ratio used below stays at or below 1.
		if (vehicleSpeed > maxSpeed) { vehicleSpeed = maxSpeed; }
		
		// map vehicle position to a pixel of the underground map
		int mapWidth = undergroundMap.width;
		int mapHeight = undergroundMap.height;
		// World extents covered by undergroundMap. For example, with a 1024-wide map, world x 0
		// gives 2816.8 / 5296.6 × 1024 ≈ 544, and world z 0 gives pixelY 512.
		float terrainMinX = -2816.8f;
		float terrainMaxX = 2479.8f;
		float terrainMaxZ = 2648.3f;
		float terrainMinZ = -2648.3f;
		float terrainSizeX = -terrainMinX + terrainMaxX;
		float terrainSizeZ = -terrainMinZ + terrainMaxZ;
		Vector3 position = GameGlobals.player_fahrzeug_list[vehicleID].transform.position;
		float posX = -terrainMinX + position.x;
		float posZ = terrainSizeZ - (position.z + -terrainMinZ);
		int pixelX = (int)(posX / terrainSizeX * mapWidth);
		int pixelY = (int)(posZ / terrainSizeZ * mapHeight);
		// Clamping to 0..1023 keeps out-of-range world positions on the map's edge pixels.
		if (pixelX >= 1024) { pixelX = 1023; }
		if (pixelX < 0) { pixelX = 0; }
		if (pixelY >= 1024) { pixelY = 1023; }
		if (pixelY < 0) { pixelY = 0; }
		
		// posZ already decreases as z grows, and 1023 - pixelY flips it back, so the sampled row
		// rises with world z.
		ditchFactor = undergroundMap.GetPixel(pixelX,1023-pixelY).a;
		
		
		// get random brush texture
		Texture2D brush;
		// The integer Random.Range excludes its upper bound, giving 0..3.
		rand = Random.Range(0,4); 
		switch (rand) {
			case 0:
				brush = dirtBrushes[0]; 
				break;
			case 1:
				brush = dirtBrushes[1]; 
				break;
			case 2:
				brush = dirtBrushes[2]; 
				break;
			case 3:
			default:
				brush = dirtBrushes[3]; 
				break;
		}
		
		// abort if texture is missing
		if(brush == null)
		{
			Debug.LogError("Car Dirt Manager: missing brush texture");
			return;
		}
		
		// abort if dirtBlendMap is missing
		if (dirtBlendMaps[vehicleID] == null) {
			Debug.LogError("Car Dirt Manager: missing car blend texture");
			return;
		}
		
		// The float Random.Range includes both bounds. At speed 20 this never returns, at speed 2
		// or below it always returns, and at speed 11 it returns about half the time.
		if (Random.Range(2f,maxSpeed) > vehicleSpeed) {
			return;
		}
		
		// For example, ditch 0.65 at speed 20 with dirtFactor 0.5 gives 0.65 / 0.65 × 1 × 0.5 =
		// 0.5 alpha per full-brush pixel.
		dirtAmount = ditchFactor / 0.65f * (vehicleSpeed/maxSpeed);
		
		dirtAmount *= dirtFactor;
		
		// add dirt on random position in texture
		switch (Random.Range(0,6)) {
			case 0:
			case 1:
				// The start column runs from -16 to width - 17; the bounds test below clips the
				// stamp to rows 342..511.
				x = Random.Range(0, dirtBlendMaps[vehicleID].width)-16;
				y = 317 + (int)Random.Range(0f,200f*(vehicleSpeed/maxSpeed));
												
				for(int k=0;k<32;k++) { 
					for(int j=0;j<32;j++) { 
						// Alpha is added without a cap, so repeated stamps can push it past 1.
						if (x+j > 0 && x+j < 512 && y+k > 341 && y+k < 512) {
							color = dirtBlendMaps[vehicleID].GetPixel(x+j,y+k);
							float a = color.a;
							Color t = brush.GetPixel(j,k);
							color.a = a+t.a*dirtAmount;
							dirtBlendMaps[vehicleID].SetPixel(x+j,y+k,color);
						}
					}
				}
				
				break;
			case 2:
			case 3:
				x = Random.Range(0, dirtBlendMaps[vehicleID].width)-16;
				y = 146 + (int)Random.Range(0f,200f*(vehicleSpeed/maxSpeed));
												
				for(int k=0;k<32;k++) { 
					for(int j=0;j<32;j++) { 
						if (x+j > 0 && x+j < 512 && y+k > 170 && y+k < 341) {
							color = dirtBlendMaps[vehicleID].GetPixel(x+j,y+k);
							float a = color.a;
							Color t = brush.GetPixel(j,k);
							color.a = a+t.a*dirtAmount;
							dirtBlendMaps[vehicleID].SetPixel(x+j,y+k,color);
						}
					}
				}
				
				break;
			
			case 4:
				// Bottom-left quarter: columns are drawn from the left half only and clipped to x
				// below 256.
				x = Random.Range(0, dirtBlendMaps[vehicleID].width/2)-16;
				y = -24 + (int)Random.Range(0f,200f*(vehicleSpeed/maxSpeed));
				
				for(int k=0;k<32;k++) { 
					for(int j=0;j<32;j++) { 
						if (x+j > 0 && x+j < 256 && y+k > 0 && y+k < 170) {
							color = dirtBlendMaps[vehicleID].GetPixel(x+j,y+k);
							float a = color.a;
							Color t = brush.GetPixel(j,k);
							color.a = a+t.a*dirtAmount;
							dirtBlendMaps[vehicleID].SetPixel(x+j,y+k,color);
						}
					}
				}
				
				break;
			
			default:
				// Bottom-right quarter: the start column is shifted by 256 and clipped to columns
				// 257..511.
				x = 256 + Random.Range(0, dirtBlendMaps[vehicleID].width/2)-16;
				y = -24 + (int)Random.Range(0f,200f*(vehicleSpeed/maxSpeed));
				
				for(int k=0;k<32;k++) { 
					for(int j=0;j<32;j++) { 
						if (x+j > 256 && x+j < 512 && y+k > 0 && y+k < 170) {
							color = dirtBlendMaps[vehicleID].GetPixel(x+j,y+k);
							color.a += brush.GetPixel(j,k).a *dirtAmount;
							dirtBlendMaps[vehicleID].SetPixel(x+j,y+k,color);
						}
					}
				}

				break;
		}
		
		// A single Apply uploads the stamp; the early returns above made no edits.
		dirtBlendMaps[vehicleID].Apply();
	}
	
	/// <summary>
	/// One round-robin headlight sample per frame, plus the player vehicle.
	/// </summary>
	void Update() {
		
		// retrieve dirt percentage of front lights
		getFrontlightsDirtStatus();
	}
	
	/// <summary>
	/// Passes each slot index with its texture to Savegame; unlike the other loops, null slots are
	/// not skipped.
	/// </summary>
	public void GrabBlendmaps() {
		for (int i = 0; i < PLAYER_VEHICLES; i++) {
			Savegame.GrabBlendmap (i, dirtBlendMaps[i]);
		}
	}
	
	/// <summary>
	/// Passes each slot index with its texture to Savegame to fill from stored data; null slots are
	/// passed through as well.
	/// </summary>
	public void CopyDirtBlendmapsFromSavegame() {
		for (int i = 0; i < PLAYER_VEHICLES; i++) {
			Savegame.CopyBlendmapToTexture (i, dirtBlendMaps[i]);
		}
	}
}
