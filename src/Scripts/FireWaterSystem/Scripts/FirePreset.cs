using UnityEngine;

public class FirePreset : MonoBehaviour {

	public Transform[] firePosition;

	public Vector3[] startingPointsPos;
	public Vector3[] firePointsPos;

	private int MAX_FIREPOINTS = 512; //setting storing size to larger size then needed so array doesn't get resized every frame
	private Vector3[] tempPos;
	private GameObject[] killList;
	
	/// <summary>
	/// Rejects a position lying within 0.01 units of any of the first currentActive accepted
	/// positions, so the first child in order wins.
	/// </summary>
	bool checkFirePosition(Vector3 currentFirePos, int currentActive){
		if (currentActive==0){
			return true;
		}
		for (int a=0;a<currentActive;a++){
			if (Vector3.Distance(currentFirePos,tempPos[a])<0.01f){
				Debug.Log("FireWaterSystem: Fire Pos deleted - To close or doubled");
				return false;
			}
		}
		return true;		
	}
		
	void Awake () {
		// Both buffers hold at most MAX_FIREPOINTS entries; more children than that would index
		// past them.
		tempPos = new Vector3[MAX_FIREPOINTS];
		killList = new GameObject[MAX_FIREPOINTS];
		
		//Finde and Deactivate double and to close Firepoints
		//done first because it deactivates a now needless Objects
		//and so these don't get count into the arrays below
		//and arrays doesn't need to be resized.
		int childcount=0;
		foreach(Transform firePos in gameObject.transform) {
			if (checkFirePosition(firePos.transform.position, childcount)){
				tempPos[childcount]=firePos.transform.position;
				firePos.gameObject.active=true;
				childcount++;
			} else {
				firePos.gameObject.active=false;
			}
		}
		// Counts the surviving children by name so each array below is resized exactly once.
		int i=0;
		int j=0;
	    foreach(Transform firePos in gameObject.transform) {
	    	if (firePos.gameObject.active){
				if (firePos.name == "startingPoint"){
					j++;
				}
				else {
					i++;
				}
			}
	    } 
	    System.Array.Resize(ref startingPointsPos, j);
		System.Array.Resize(ref firePointsPos, i);
		
		i=0;
		j=0;
		foreach(Transform firePos in gameObject.transform) {
	    	if (firePos.gameObject.active){
				if (firePos.name == "startingPoint"){
					startingPointsPos[i]=firePos.transform.position;
					i++;
				}
				else {
					firePointsPos[j]=firePos.transform.position;
					j++;
				}
			}
	    }
		//Destroy unneeded Objects for better playability
		//Only storing needed items (Position)
		childcount = 0;
	    // Every child is collected, deactivated duplicates too, so after Awake only the stored
	    // positions remain.
	    foreach(Transform firePointPos in gameObject.transform) {
	    	killList[childcount]=firePointPos.gameObject;
			childcount++;
		}
		for (int killCounter=0;killCounter<childcount;killCounter++){
			Destroy(killList[killCounter]);		
		}
		tempPos=null;
		killList=null;
	}
}
