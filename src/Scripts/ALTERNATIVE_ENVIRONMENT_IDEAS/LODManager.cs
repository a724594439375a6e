/*
 * Switches static scenery renderers on and off by camera distance across a large world. Awake
 * splits the x/z bounds into five square grids with cells of 50, 125, 250, 500 and 1000 m, and
 * gives every cell parallel lists. insertStaticObject files each renderer, its bounds center and
 * its squared culling distance in the grid chosen by that distance. On each Update where the
 * camera has moved, the camera's cell is found in every grid, getNeighbours builds the surrounding
 * 3x3 block, and only renderers in those cells are re-evaluated. Awake must run before any
 * insertStaticObject call, because the lists and the camera reference are created there.
 */
using UnityEngine;
using System.Collections.Generic;

// Huge World Scenery Culling System


public class LODManager : MonoBehaviour {
	
	/// <summary>
	/// Counts insertStaticObject calls since Awake; nothing in this class lowers it.
	/// </summary>
	public int lodObjectsInScene=0;
	
    /// <summary>
    /// These bounds are read in Awake and getSector. They must be set before Awake, because the
    /// grid sizes are fixed there from them.
    /// </summary>
    public float xMin;           // Min Xposision   of all objects in the scene
    public float xMax;           // Max Xposision   of all objects in the scene
    public float zMin;           // Min Zposision   of all objects in the scene
    public float zMax;           // Max Zposision   of all objects in the scene

 	public int   playerSector50;  // holds the sectornumber in which the player is currently located(50x50 sector)
    public int   playerSector125; // holds the sectornumber in which the player is currently located(125x125 sector)
    /// <summary>
    /// Cell indices of the camera in the 250, 500 and 1000 grids. They are rewritten on each Update
    /// that passes the movement check.
    /// </summary>
    public int   playerSector250;
    public int   playerSector500;
    public int   playerSector1000;
	

	
	/// <summary>
	/// Looked up by the object name "MainCamera" in Awake. insertStaticObject and Update read its
	/// position, so that object must exist when Awake runs.
	/// </summary>
	private GameObject mainCamera;
	/// <summary>
	/// Starts at the origin, so the first Update runs a pass unless the camera begins within 0.02
	/// of it.
	/// </summary>
	private Vector3 lastcamPos=Vector3.zero;
	
	// each object is put in a table entry, indexed by a 50x50m, 125x125m, 250x250m, 500x500m or 1000x1000m sector
	// the more far away a object is seen the bigger the sector size should be choosen
	// to minimize the time spent in this system

	
	private List<Renderer>[] sectorRenderer1000;
	private List<Renderer>[] sectorRenderer500;
	private List<Renderer>[] sectorRenderer250;
	private List<Renderer>[] sectorRenderer125;
	private List<Renderer>[] sectorRenderer50;
	
	/// <summary>
	/// Within one grid, the renderer, position and culling-distance arrays are parallel: for a
	/// given cell, index i in all three lists belongs to the same object, so the three lists must
	/// always be appended together.
	/// </summary>
	private List<Vector3>[] sectorPosition1000;
	private List<Vector3>[] sectorPosition500;
	private List<Vector3>[] sectorPosition250;
	private List<Vector3>[] sectorPosition125;
	private List<Vector3>[] sectorPosition50;
	
	/// <summary>
	/// Holds the squares of the detail-adjusted culling distances. For example, 100 at medium
	/// detail is stored as (100/1.2)² ≈ 6944.
	/// </summary>
	private List<float>[] sectorCullingDistance1000;
	private List<float>[] sectorCullingDistance500;
	private List<float>[] sectorCullingDistance250;
	private List<float>[] sectorCullingDistance125;
	private List<float>[] sectorCullingDistance50;


	
	/// <summary>
	/// Cells per axis for each grid, truncated from the bound span. A span of 1300 gives 1, 2, 5,
	/// 10 and 26 cells for the 1000, 500, 250, 125 and 50 grids. A cell index is row * xSectors +
	/// column, with the row taken from z.
	/// </summary>
	private int   xSectors1000;   int xSectors500;  int xSectors250;   int xSectors125;   int xSectors50;
	private int   zSectors1000;   int zSectors500;  int zSectors250;   int zSectors125;   int zSectors50;
	
    /// <summary>
    /// The 3x3 block of cell indices around the camera for each grid, row-major from the lower row
    /// and lower column. After getNeighbours, repeated entries become -1 so each cell appears once.
    /// </summary>
    public int []sectorNeighbours50;
    public int []sectorNeighbours125;
    public int []sectorNeighbours250;
    public int []sectorNeighbours500;
    public int []sectorNeighbours1000;
	
	// Use this for initialization
	void Awake () {
		lodObjectsInScene=0;
		
		mainCamera = GameObject.Find("MainCamera");
        // Only the 1000 grid is forced to at least one cell per axis. The other grids truncate, so
        // a span smaller than their cell size gives zero cells and an empty array.
        xSectors1000 = Mathf.Max(1, (int)((xMax - xMin) / 1000f));
        xSectors500  = (int)((xMax - xMin) / 500f);
        xSectors250  = (int)((xMax - xMin) / 250f);
        xSectors125  = (int)((xMax - xMin) / 125f);
        xSectors50   = (int)((xMax - xMin) / 50f);
		

        zSectors1000 = Mathf.Max(1, (int)((zMax - zMin) / 1000f));
        zSectors500  = (int)((zMax - zMin) / 500f);
        zSectors250  = (int)((zMax - zMin) / 250f);
        zSectors125  = (int)((zMax - zMin) / 125f);
        zSectors50   = (int)((zMax - zMin) / 50f);
		
		
        sectorRenderer1000      =new List<Renderer>[xSectors1000 * zSectors1000];
        sectorRenderer500      =new List<Renderer>[xSectors500 * zSectors500];
        sectorRenderer250      =new List<Renderer>[xSectors250 * zSectors250];
        sectorRenderer125      =new List<Renderer>[xSectors125 * zSectors125];
        sectorRenderer50      =new List<Renderer>[xSectors50 * zSectors50];
		
        sectorPosition1000      =new List<Vector3>[xSectors1000 * zSectors1000];
        sectorPosition500      =new List<Vector3>[xSectors500 * zSectors500];
        sectorPosition250      =new List<Vector3>[xSectors250 * zSectors250];
        sectorPosition125      =new List<Vector3>[xSectors125 * zSectors125];
        sectorPosition50      =new List<Vector3>[xSectors50 * zSectors50];
		
        sectorCullingDistance1000      =new List<float>[xSectors1000 * zSectors1000];
        sectorCullingDistance500      =new List<float>[xSectors500 * zSectors500];
        sectorCullingDistance250      =new List<float>[xSectors250 * zSectors250];
        sectorCullingDistance125      =new List<float>[xSectors125 * zSectors125];
        sectorCullingDistance50      =new List<float>[xSectors50 * zSectors50];

		// Every cell gets its own empty lists up front, so insertStaticObject and Update can index
		// any cell without null checks.
		for(int i=0;i<sectorRenderer1000.Length;i++) {
            sectorRenderer1000[i] = new List<Renderer>();
            sectorPosition1000[i] = new List<Vector3>();
            sectorCullingDistance1000[i] = new List<float>();
		}
		for(int i=0;i<sectorRenderer500.Length;i++) {
            sectorRenderer500[i] = new List<Renderer>();
            sectorPosition500[i] = new List<Vector3>();
            sectorCullingDistance500[i] = new List<float>();
		}
		for(int i=0;i<sectorRenderer250.Length;i++) {
            sectorRenderer250[i] = new List<Renderer>();
            sectorPosition250[i] = new List<Vector3>();
            sectorCullingDistance250[i] = new List<float>();
		}
		for(int i=0;i<sectorRenderer125.Length;i++) {
			sectorRenderer125[i]=new List<Renderer>();
            sectorPosition125[i] = new List<Vector3>();
            sectorCullingDistance125[i] = new List<float>();
		}
		for(int i=0;i<sectorRenderer50.Length;i++) {
			sectorRenderer50[i]=new List<Renderer>();
            sectorPosition50[i] = new List<Vector3>();
            sectorCullingDistance50[i] = new List<float>();
		}
		
        // Nine slots for the 3x3 block, refilled by getNeighbours on each Update pass.
        sectorNeighbours50 = new int[9];
        sectorNeighbours125 = new int[9];
        sectorNeighbours250 = new int[9];
        sectorNeighbours500 = new int[9];
        sectorNeighbours1000 = new int[9];
	}

	
	// inserts an object in the appropriate Sectors
	public void insertStaticObject(GameObject obj, float cullingDistance) {
		lodObjectsInScene++;
		// lower object detail shortens the culling distance
		if(GameGlobals.object_detail == GameGlobals.objectDetailMed) {
			// Medium detail divides by 1.2 and low by 1.6, so 100 becomes about 83.3 or 62.5; any
			// other detail setting keeps the value.
			cullingDistance/=1.2f;
		}
		else if(GameGlobals.object_detail == GameGlobals.objectDetailLow) {
			cullingDistance/=1.6f;
		}
		// obj must carry a Renderer. Its world-space bounds center is captured once here; Update
		// only uses this stored position, so later moves of the object are not seen.
		Renderer renderer= obj.GetComponent<Renderer>();
		Bounds bound = renderer.bounds;
		Vector3 pos = bound.center;
        int sector = 0;

		// depending on the culling distance we put the object either in a 50 sector or a bigger one,
		// the sector size is the next one above the culling distance
		
		if(cullingDistance<50f) {
			// With the adjusted distances above, 40 lands here, 62.5 and 83.3 go to the 125 grid,
			// and anything from 500 up goes to the 1000 grid.
			sector = getSector(pos,50);
			sectorRenderer50[sector].Add (renderer);
			sectorPosition50[sector].Add(pos);
			sectorCullingDistance50[sector].Add(cullingDistance*cullingDistance); // sqareDistance needed for performance reasons. sqrt costs
	        // The initial state compares the camera distance with the cell size (50 here), not
	        // with the object's culling distance. Update applies the culling distance once it
	        // revisits this cell.
	        if (Vector3.Distance(mainCamera.transform.position, pos) < 50)
	        {
	            renderer.enabled = true;
	        }
	        else
	        {
	            renderer.enabled = false;
	        }
		}
		else if(cullingDistance<125f) {
			sector = getSector(pos,125);
            sectorRenderer125[sector].Add(renderer);
			sectorPosition125[sector].Add(pos);
			sectorCullingDistance125[sector].Add(cullingDistance*cullingDistance);
	        if (Vector3.Distance(mainCamera.transform.position, pos) < 125)
	        {
	            renderer.enabled = true;
	        }
	        else
	        {
	            renderer.enabled = false;
	        }
		}
		else if(cullingDistance<250f) {
			sector = getSector(pos,250);
            sectorRenderer250[sector].Add(renderer);
			sectorPosition250[sector].Add(pos);
			sectorCullingDistance250[sector].Add(cullingDistance*cullingDistance);
	        if (Vector3.Distance(mainCamera.transform.position, pos) < 250)
	        {
	            renderer.enabled = true;
	        }
	        else
	        {
	            renderer.enabled = false;
	        }
		}
		else if(cullingDistance<500f) {
			sector = getSector(pos,500);
            sectorRenderer500[sector].Add(renderer);
			sectorPosition500[sector].Add(pos);
			sectorCullingDistance500[sector].Add(cullingDistance*cullingDistance);
	        if (Vector3.Distance(mainCamera.transform.position, pos) < 500)
	        {
	            renderer.enabled = true;
	        }
	        else
	        {
	            renderer.enabled = false;
	        }
		}
		else {
			// Every distance of 500 or more is filed here, so a culling distance larger than the
			// 1000 m cell still uses this grid.
			sector = getSector(pos,1000);
            sectorRenderer1000[sector].Add(renderer);
			sectorPosition1000[sector].Add(pos);
			sectorCullingDistance1000[sector].Add(cullingDistance*cullingDistance);
	        if (Vector3.Distance(mainCamera.transform.position, pos) < 1000)
	        {
	            renderer.enabled = true;
	        }
	        else
	        {
	            renderer.enabled = false;
	        }
		}			
	}
	
	/// Gets the sectorindex for the passed position, depening on the sectorSize
    private int getSector(Vector3 position, float gridScale) {
		int x, y,index=-1;
		
		// gridScale picks a grid by range: up to 50, up to 125, up to 250, up to 500, and anything
		// larger uses the 1000 grid.
		if(gridScale <= 50) {
			// Linear scan for the first column whose upper edge lies beyond position.x. If none
			// matches, x ends at xSectors50 and the clamp puts it in the last column; positions
			// below xMin land in column 0.
			for(x=0;x<xSectors50;x++) {
		    	if (position.x < xMin + (50 * (x+1))) break;
			}
			// y keeps the column, and x is reused below for the row taken from z, which is clamped
			// the same way.
			y = Mathf.Clamp(x,0,xSectors50-1);
		    for (x=0;x<zSectors50;x++)
		    	if (position.z < zMin +(50 * (x+1))) break;
			x=Mathf.Clamp(x,0,zSectors50-1);

			// Example with xMin = zMin = 0 and 26 columns: position (120, _, 60) scans to column 2
			// (120 < 150) and row 1 (60 < 100), giving 1 * 26 + 2 = 28.
			index =(x*(xSectors50))+y;
		}       
		else if(gridScale <= 125) {
			// The remaining branches repeat the 50 grid scan with their own cell size and cell
			// counts.
			for(x=0;x<xSectors125;x++) {
		    	if (position.x < xMin + (125 * (x+1))) break;
			}
			y = Mathf.Clamp(x,0,xSectors125-1);
		    for (x=0;x<zSectors125;x++)
		    	if (position.z < zMin +(125 * (x+1))) break;
    		x=Mathf.Clamp(x,0,zSectors125-1);

    		index =(x*(xSectors125))+y;
		}       
		else if(gridScale <= 250) {
			for(x=0;x<xSectors250;x++) {
		    	if (position.x < xMin + (250 * (x+1))) break;
			}
			y = Mathf.Clamp(x,0,xSectors250-1);
		    for (x=0;x<zSectors250;x++)
		    	if (position.z < zMin +(250 * (x+1))) break;
    		x=Mathf.Clamp(x,0,zSectors250-1);

			index =(x*(xSectors250))+y;
		}       
		else if(gridScale <= 500) {
			for(x=0;x<xSectors500;x++) {
		    	if (position.x < xMin + (500 * (x+1))) break;
			}
			y = Mathf.Clamp(x,0,xSectors500-1);
		    for (x=0;x<zSectors500;x++)
		    	if (position.z < zMin +(500 * (x+1))) break;
    		x=Mathf.Clamp(x,0,zSectors500-1);

    		index =(x*(xSectors500))+y;
		}       
		else {
			for(x=0;x<xSectors1000;x++) {
		    	if (position.x < xMin + (1000 * (x+1))) break;
			}
			y = Mathf.Clamp(x,0,xSectors1000-1);
		    for (x=0;x<zSectors1000;x++)
		    	if (position.z < zMin +(1000 * (x+1))) break;
    		x=Mathf.Clamp(x,0,zSectors1000-1);

			index =(x*(xSectors1000))+y;
		}
		return  index;
	}
	
	
	// get the indexes of the neighbouring 3x3 sectors for all sector sizes
	void getNeighbours() {
		int x,y,s;
		
		// Splits the camera cell back into row s and column y. Each neighbour clamps its row and
		// column separately, so at a grid edge the out-of-range neighbours fold onto edge cells
		// and repeat.
		s=playerSector50/xSectors50;
		y=playerSector50-(s*xSectors50);
		sectorNeighbours50[0]=Mathf.Clamp(s-1,0,(zSectors50-1)) *xSectors50 + Mathf.Clamp(y-1,0,(xSectors50-1));
		sectorNeighbours50[1]=Mathf.Clamp(s-1,0,(zSectors50-1)) *xSectors50 + Mathf.Clamp(y+0,0,(xSectors50-1));
		sectorNeighbours50[2]=Mathf.Clamp(s-1,0,(zSectors50-1)) *xSectors50 + Mathf.Clamp(y+1,0,(xSectors50-1));
		
		sectorNeighbours50[3]=Mathf.Clamp(s,0,(zSectors50-1)) *xSectors50 + Mathf.Clamp(y-1,0,(xSectors50-1));
		// The centre slot uses the camera cell directly, because getSector already clamped it into
		// range.
		sectorNeighbours50[4]=playerSector50;
		sectorNeighbours50[5]=Mathf.Clamp(s,0,(zSectors50-1)) *xSectors50 + Mathf.Clamp(y+1,0,(xSectors50-1));
		
		sectorNeighbours50[6]=Mathf.Clamp(s+1,0,(zSectors50-1)) *xSectors50 + Mathf.Clamp(y-1,0,(xSectors50-1));
		sectorNeighbours50[7]=Mathf.Clamp(s+1,0,(zSectors50-1)) *xSectors50 + Mathf.Clamp(y+0,0,(xSectors50-1));
		sectorNeighbours50[8]=Mathf.Clamp(s+1,0,(zSectors50-1)) *xSectors50 + Mathf.Clamp(y+1,0,(xSectors50-1));
		
		s=playerSector125/xSectors125;
		y=playerSector125-(s*xSectors125);
		sectorNeighbours125[0]=Mathf.Clamp(s-1,0,(zSectors125-1)) *xSectors125 + Mathf.Clamp(y-1,0,(xSectors125-1));
		sectorNeighbours125[1]=Mathf.Clamp(s-1,0,(zSectors125-1)) *xSectors125 + Mathf.Clamp(y+0,0,(xSectors125-1));
		sectorNeighbours125[2]=Mathf.Clamp(s-1,0,(zSectors125-1)) *xSectors125 + Mathf.Clamp(y+1,0,(xSectors125-1));
		
		sectorNeighbours125[3]=Mathf.Clamp(s,0,(zSectors125-1)) *xSectors125 + Mathf.Clamp(y-1,0,(xSectors125-1));
		sectorNeighbours125[4]=playerSector125;
		sectorNeighbours125[5]=Mathf.Clamp(s,0,(zSectors125-1)) *xSectors125 + Mathf.Clamp(y+1,0,(xSectors125-1));
		
		sectorNeighbours125[6]=Mathf.Clamp(s+1,0,(zSectors125-1)) *xSectors125 + Mathf.Clamp(y-1,0,(xSectors125-1));
		sectorNeighbours125[7]=Mathf.Clamp(s+1,0,(zSectors125-1)) *xSectors125 + Mathf.Clamp(y+0,0,(xSectors125-1));
		sectorNeighbours125[8]=Mathf.Clamp(s+1,0,(zSectors125-1)) *xSectors125 + Mathf.Clamp(y+1,0,(xSectors125-1));
		
		s=playerSector250/xSectors250;
		y=playerSector250-(s*xSectors250);
		sectorNeighbours250[0]=Mathf.Clamp(s-1,0,(zSectors250-1)) *xSectors250 + Mathf.Clamp(y-1,0,(xSectors250-1));
		sectorNeighbours250[1]=Mathf.Clamp(s-1,0,(zSectors250-1)) *xSectors250 + Mathf.Clamp(y+0,0,(xSectors250-1));
		sectorNeighbours250[2]=Mathf.Clamp(s-1,0,(zSectors250-1)) *xSectors250 + Mathf.Clamp(y+1,0,(xSectors250-1));
		
		sectorNeighbours250[3]=Mathf.Clamp(s,0,(zSectors250-1)) *xSectors250 + Mathf.Clamp(y-1,0,(xSectors250-1));
		sectorNeighbours250[4]=playerSector250;
		sectorNeighbours250[5]=Mathf.Clamp(s,0,(zSectors250-1)) *xSectors250 + Mathf.Clamp(y+1,0,(xSectors250-1));
		
		sectorNeighbours250[6]=Mathf.Clamp(s+1,0,(zSectors250-1)) *xSectors250 + Mathf.Clamp(y-1,0,(xSectors250-1));
		sectorNeighbours250[7]=Mathf.Clamp(s+1,0,(zSectors250-1)) *xSectors250 + Mathf.Clamp(y+0,0,(xSectors250-1));
		sectorNeighbours250[8]=Mathf.Clamp(s+1,0,(zSectors250-1)) *xSectors250 + Mathf.Clamp(y+1,0,(xSectors250-1));
		
		s=playerSector500/xSectors500;
		y=playerSector500-(s*xSectors500);
		sectorNeighbours500[0]=Mathf.Clamp(s-1,0,(zSectors500-1)) *xSectors500 + Mathf.Clamp(y-1,0,(xSectors500-1));
		sectorNeighbours500[1]=Mathf.Clamp(s-1,0,(zSectors500-1)) *xSectors500 + Mathf.Clamp(y+0,0,(xSectors500-1));
		sectorNeighbours500[2]=Mathf.Clamp(s-1,0,(zSectors500-1)) *xSectors500 + Mathf.Clamp(y+1,0,(xSectors500-1));
		
		sectorNeighbours500[3]=Mathf.Clamp(s,0,(zSectors500-1)) *xSectors500 + Mathf.Clamp(y-1,0,(xSectors500-1));
		sectorNeighbours500[4]=playerSector500;
		sectorNeighbours500[5]=Mathf.Clamp(s,0,(zSectors500-1)) *xSectors500 + Mathf.Clamp(y+1,0,(xSectors500-1));
		
		sectorNeighbours500[6]=Mathf.Clamp(s+1,0,(zSectors500-1)) *xSectors500 + Mathf.Clamp(y-1,0,(xSectors500-1));
		sectorNeighbours500[7]=Mathf.Clamp(s+1,0,(zSectors500-1)) *xSectors500 + Mathf.Clamp(y+0,0,(xSectors500-1));
		sectorNeighbours500[8]=Mathf.Clamp(s+1,0,(zSectors500-1)) *xSectors500 + Mathf.Clamp(y+1,0,(xSectors500-1));
		
		s=playerSector1000/xSectors1000;
		y=playerSector1000-(s*xSectors1000);
		sectorNeighbours1000[0]=Mathf.Clamp(s-1,0,(zSectors1000-1)) *xSectors1000 + Mathf.Clamp(y-1,0,(xSectors1000-1));
		sectorNeighbours1000[1]=Mathf.Clamp(s-1,0,(zSectors1000-1)) *xSectors1000 + Mathf.Clamp(y+0,0,(xSectors1000-1));
		sectorNeighbours1000[2]=Mathf.Clamp(s-1,0,(zSectors1000-1)) *xSectors1000 + Mathf.Clamp(y+1,0,(xSectors1000-1));
		
		sectorNeighbours1000[3]=Mathf.Clamp(s,0,(zSectors1000-1)) *xSectors1000 + Mathf.Clamp(y-1,0,(xSectors1000-1));
		sectorNeighbours1000[4]=playerSector1000;
		sectorNeighbours1000[5]=Mathf.Clamp(s,0,(zSectors1000-1)) *xSectors1000 + Mathf.Clamp(y+1,0,(xSectors1000-1));
		
		sectorNeighbours1000[6]=Mathf.Clamp(s+1,0,(zSectors1000-1)) *xSectors1000 + Mathf.Clamp(y-1,0,(xSectors1000-1));
		sectorNeighbours1000[7]=Mathf.Clamp(s+1,0,(zSectors1000-1)) *xSectors1000 + Mathf.Clamp(y+0,0,(xSectors1000-1));
		sectorNeighbours1000[8]=Mathf.Clamp(s+1,0,(zSectors1000-1)) *xSectors1000 + Mathf.Clamp(y+1,0,(xSectors1000-1));
		
		// remove duplicates because of clamp
		for(x=0;x<9;x++) {
			for(y=0;y<9;y++) {
				if(x!=y) {
					if(sectorNeighbours50[x]!=-1 && sectorNeighbours50[y]!=-1 && sectorNeighbours50[x]==sectorNeighbours50[y]) sectorNeighbours50[x]=-1;
					if(sectorNeighbours125[x]!=-1 && sectorNeighbours125[y]!=-1 && sectorNeighbours125[x]==sectorNeighbours125[y]) sectorNeighbours125[x]=-1;
					if(sectorNeighbours250[x]!=-1 && sectorNeighbours250[y]!=-1 && sectorNeighbours250[x]==sectorNeighbours250[y]) sectorNeighbours250[x]=-1;
					if(sectorNeighbours500[x]!=-1 && sectorNeighbours500[y]!=-1 && sectorNeighbours500[x]==sectorNeighbours500[y]) sectorNeighbours500[x]=-1;
					if(sectorNeighbours1000[x]!=-1 && sectorNeighbours1000[y]!=-1 && sectorNeighbours1000[x]==sectorNeighbours1000[y]) sectorNeighbours1000[x]=-1;
				}
			}
		}
		
	}
	// Update is called once per frame
	void Update () {
		
		// we should only recalculate the object visibility if we actually moved our view to another position
		if(Vector3.Distance(lastcamPos,mainCamera.transform.position)<0.02f) {
			return;
		}	
		// Recorded only when a pass runs, so slow drift builds up until it exceeds 0.02 and then
		// triggers a pass.
		lastcamPos=mainCamera.transform.position;
		
		playerSector50 = getSector(mainCamera.transform.position, 50);
		playerSector125 = getSector(mainCamera.transform.position, 125);
		playerSector250 = getSector(mainCamera.transform.position, 250);
		playerSector500 = getSector(mainCamera.transform.position, 500);
		playerSector1000 = getSector(mainCamera.transform.position, 1000);
		// getNeighbours reads the five playerSector fields, so it must come after these
		// assignments.
		getNeighbours();
		

		// Complete stack of overhead frames is just; 
		// -> get sector by index
		// -> estimate if object is visible by looping through the lists of the neighbouring sectors
	  	//   for each item in the lists we just comare the squared distance to the relevant object, and set the realted renderer to visible right away.
		
		int i,j;
		
		
			// For each of the nine slots, the cell in every grid is re-evaluated. Renderers in
			// cells outside the blocks are not touched and keep whatever state they last received.
			for(j=0;j<9;j++) {
				if(sectorNeighbours50[j]!=-1) {
					int index50=sectorNeighbours50[j];
					for(i=0;i<sectorRenderer50[index50].Count;i++) {
						// Example: a stored 6944 (about 83.3 m) with the camera 80 m away gives
						// 6400 < 6944, so the renderer is enabled; at 90 m, 8100 fails and it is
						// hidden.
						sectorRenderer50[index50][i].enabled = (mainCamera.transform.position-sectorPosition50[index50][i]).sqrMagnitude <sectorCullingDistance50[index50][i];
					}
				}
					
				if(sectorNeighbours125[j]!=-1) {
					int index125=sectorNeighbours125[j];
					for(i=0;i<sectorRenderer125[index125].Count;i++) {
						sectorRenderer125[index125][i].enabled = (mainCamera.transform.position-sectorPosition125[index125][i]).sqrMagnitude <sectorCullingDistance125[index125][i];
					}
				}
				if(sectorNeighbours250[j]!=-1) {
					int index250=sectorNeighbours250[j];
					for(i=0;i<sectorRenderer250[index250].Count;i++) {
						sectorRenderer250[index250][i].enabled = (mainCamera.transform.position-sectorPosition250[index250][i]).sqrMagnitude <sectorCullingDistance250[index250][i];
					}
				}
				if(sectorNeighbours500[j]!=-1) {
					int index500=sectorNeighbours500[j];
					for(i=0;i<sectorRenderer500[index500].Count;i++) {
						sectorRenderer500[index500][i].enabled = (mainCamera.transform.position-sectorPosition500[index500][i]).sqrMagnitude <sectorCullingDistance500[index500][i];
					}
				}
				if(sectorNeighbours1000[j]!=-1) {
					int index1000=sectorNeighbours1000[j];
					for(i=0;i<sectorRenderer1000[index1000].Count;i++) {
						sectorRenderer1000[index1000][i].enabled = (mainCamera.transform.position-sectorPosition1000[index1000][i]).sqrMagnitude <sectorCullingDistance1000[index1000][i];
					}
				}
			}
	}
	
	
}
