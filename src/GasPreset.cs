using UnityEngine;

/** Usage: Aus Spielesicht ist dieser GasPreset immer geschlossen. Nach
 * Abzug alles Gasnebels wird der Gastank des Fahrzeugs erreicht und selbst
 * in die Luft gejagt. */
public class GasPreset : MonoBehaviour {
	
	/// <summary>
	/// GAS_EXPLOSION is the only member, so every gasTyp defaults to it.
	/// </summary>
	public enum GASTYP {GAS_EXPLOSION}
	/* used by GasNebel.cs / MissionGasController.cs */
	public GASTYP gasTyp;
	/* used by ExplosionPreset.cs */
	public float explosionSize;
	/* used by MissionGasController.cs */
	public int score;
	/* used by ExplosionManager.cs zum Starten des Spieler-initiierten Tankexplosions-Prozesses */
	/* muss an (z.b.) 3 Positionen auf Karosserie gesetzt werden */
    public Vector3[] explosionStartPositions;
	private int explosionCount;
	
	/** Beim Laden der Szene die Positionen der Child-Start-Positions merken,
	 * danach werden die Start-Positions-Objekte zerstoert. */
	private void Awake() {
		
		/* wenn die neue Szene geladen wird, zaehlen wir die Types aus */
		explosionCount = 0;
		// The first pass only counts markers, so the array can be allocated at its exact size.
		foreach(Transform child in this.gameObject.transform) {
			if(child.name == "explosionStartPos") {
				explosionCount++;
			}
		}
		
		explosionStartPositions = new Vector3[explosionCount];
		
		explosionCount = 0;
		foreach(Transform child in this.gameObject.transform) {
			if(child.name == "explosionStartPos") {
					/* adressieren des explosionStartPos-Child-Objectes
					 * und SOFORT die Poition holen, den Wert kriegen wir
					 * nach dem Zerstoeren des Objektes nicht mehr. */
					explosionStartPositions[explosionCount] = child.transform.position;
				explosionCount++;
			}
		}
		// Destroying happens in a separate pass after all positions are stored. The loop that
		// reads positions never sees a destroyed child.
		foreach(Transform child in this.gameObject.transform) {
			if(child.name == "explosionStartPos") {
				Destroy(child.transform.gameObject);
			}
		}
	}
}
