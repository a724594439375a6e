/*
 * Spawns highDetailObject as a child at this object's local origin. Each LateUpdate shows this
 * object's own renderer only while the child's renderer is off and the camera is within dist,
 * which is reduced by the detail setting.
 */
using UnityEngine;


public class LODSpecialCase : MonoBehaviour {
	public float dist=400;
	public GameObject highDetailObject;
	GameObject obj;
	float distFarQuad;
	Transform mainCamera;
	void Start() {
		obj=(GameObject)Instantiate(highDetailObject);
		obj.transform.parent=gameObject.transform;
		obj.transform.localEulerAngles=Vector3.zero;
		obj.transform.localPosition=Vector3.zero;
		obj.name="hiPoly";
		obj.active=true;
		mainCamera = GameGlobals.mainCamera.transform;
		if(GameGlobals.object_detail == GameGlobals.objectDetailMed) {
			dist/=1.2f;
		}
		else if(GameGlobals.object_detail == GameGlobals.objectDetailLow) {
			dist/=1.6f;
		}
		distFarQuad= dist * dist;
	}
	
	/// <summary>
	/// LateUpdate runs after all Update calls, so it sees the child's renderer state as set this
	/// frame.
	/// </summary>
	void LateUpdate() {
		if(obj.renderer.enabled) {
			gameObject.renderer.enabled=false;
		}
		else {
			gameObject.renderer.enabled=(gameObject.transform.position-mainCamera.transform.position).sqrMagnitude < distFarQuad;
		}
	}
}
