using UnityEngine;

/** 
 * Einfacher Materialschieber für das Gepäckband
 * 	Geometrie muss natürlich mit der Animation auf der UVTextur zueinander passen
 */
public class Gepaeckband : MonoBehaviour {

	public Material bandMaterial;
	
	private float xoffset;
	
	void Update () {
		// Offset grows without bound at 0.6 texture widths per second, so after 10 s it is 6.0.
		xoffset += Time.deltaTime * 0.6f;
		bandMaterial.mainTextureOffset = new Vector2(xoffset, 0);
	}
}
