/*
 * Scatters randomly chosen, scaled and rotated tree prefabs over a rectangular world area once at
 * startup, using a texture as a mask of where trees may stand. Awake picks random points in the
 * rectangle and maps each one to a texel. It places a tree only where that texel's alpha is
 * exactly 1 and parents it under a scene group object. The tree count is reduced on lower
 * object-detail settings, and nothing runs when creatorActive is off.
 */
using UnityEngine;

public class TreeCreator : MonoBehaviour 
{
	public Texture2D						plant_position_map;
	public GameObject[]						treePrefabs;
	public bool								creatorActive = true;
	
	public float							MAP_X_LEFT   = -2470.3f;
	public float							MAP_X_RIGHT  =  2816.0f;
	public float							MAP_Z_TOP    =  1704.7f;
	public float							MAP_Z_BOTTOM = -1705.8f;
	
	public int								MAX_TREES = 100;
	public float							trees_scale_min = 1.0f;
	public float							trees_scale_max = 2.0f;
	
	private float							XRANGE;
	private float							ZRANGE;
	private int								plant_position_map_width;
	private int								plant_position_map_height;
	private GameObject						treeGroup;
	
	private void Awake()
	{
		if( creatorActive == false ) { return; }
		
		// These are the rectangle's widths: with the defaults XRANGE = 2470.3 + 2816.0 = 5286.3
		// and ZRANGE = 1704.7 + 1705.8 = 3410.5.
		XRANGE = -MAP_X_LEFT + MAP_X_RIGHT;
		ZRANGE =  MAP_Z_TOP - MAP_Z_BOTTOM;
		plant_position_map_width  = plant_position_map.width;
		plant_position_map_height = plant_position_map.height;
		
		treeGroup = GameObject.Find("SzeneMain/Pflanzen");
		
		// This rescales the serialized count in place: the default 100 becomes 76 on medium detail
		// (100 / 1.3 = 76.9, truncated) and 50 on low.
		if( GameGlobals.object_detail == GameGlobals.objectDetailMed ) { MAX_TREES = (int)((float)MAX_TREES/1.3f); }
		if( GameGlobals.object_detail == GameGlobals.objectDetailLow ) { MAX_TREES = (int)((float)MAX_TREES/2.0f); }
		
		// i only advances when a tree is placed, so rejected samples are retried until MAX_TREES
		// trees exist.
		for( int i=0; i<MAX_TREES; )
		{
			float xpos = Random.value * XRANGE;
			float zpos = Random.value * ZRANGE;			
			
			// xpos / XRANGE lies in [0, 1), so x spans the texture width; for example half the
			// range on a 512-wide mask gives column 256.
			int x = (int)((xpos/XRANGE) * plant_position_map_width);
			int z = (int)((zpos/ZRANGE) * plant_position_map_height);
			
			// Both axes are read mirrored, so a point near the rectangle's origin samples near the
			// texture's far corner.
			Color col = plant_position_map.GetPixel(plant_position_map_width-x,plant_position_map_height-z);
			if( col.a == 1.0f )
			{
				// Random.Range with int arguments excludes the upper bound, so any prefab index
				// can be chosen.
				GameObject tmpTreeObj = (GameObject)Instantiate(treePrefabs[ Random.Range(0,treePrefabs.Length) ] );
				tmpTreeObj.transform.parent = treeGroup.transform;
				float trees_scale = Random.value * (trees_scale_max - trees_scale_min) + trees_scale_min;
				tmpTreeObj.transform.localScale = new Vector3( trees_scale, trees_scale, trees_scale );
				
				// This reduces to xpos - MAP_X_RIGHT, so with the defaults x spans [-2816.0,
				// 2470.3) and z spans [-1705.8, 1704.7); the position is local to the group
				// object.
				float xcalc = xpos - MAP_X_LEFT - XRANGE;
				float zcalc = zpos + MAP_Z_BOTTOM;
				tmpTreeObj.transform.localPosition = new Vector3( xcalc, 0f, zcalc );
				tmpTreeObj.transform.localEulerAngles = new Vector3( 0, Random.Range(0f,360f), 0 );
				i++;
			}
		}	
	}
}
