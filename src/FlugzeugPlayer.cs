using UnityEngine;

// Faehrt ein Flugzeug seinen Weg ab (Einparken nach der Landung, Ausparken und Start).
// GameControlAirport schaltet ihn ein (enabled) und fragt EndReached() ab.
// Der Weg sind die Wegpunkte in 'wegpunkte' (Weltpositionen, in Reihenfolge); jedes Einschalten faengt vorn an.
// Die Geschwindigkeit geht je Wegpunkt auf 'geschwindigkeit[i]' ueber (sonst 'rollGeschwindigkeit').
public class FlugzeugPlayer : MonoBehaviour
{
	public Transform[] wegpunkte;
	public float[] geschwindigkeit;				// m/s am jeweiligen Wegpunkt (optional)
	public float rollGeschwindigkeit = 8.0f;	// m/s
	public float beschleunigung = 2.0f;			// m/s^2
	public float drehGeschwindigkeit = 30.0f;	// Grad/s
	public float ankunftsRadius = 0.5f;

	private int m_index;
	private float m_speed;
	private bool m_endReached;

	void OnEnable()
	{
		m_index = 0;
		m_speed = 0.0f;
		// No way points counts as finished at once, without moving.
		m_endReached = (wegpunkte == null || wegpunkte.Length == 0);
	}

	public bool EndReached()
	{
		return m_endReached;
	}

	void Update()
	{
		if (m_endReached)
		{
			return;
		}
		// fehlende Wegpunkte ueberspringen
		while (m_index < wegpunkte.Length && wegpunkte[m_index] == null)
		{
			m_index++;
		}
		if (m_index >= wegpunkte.Length)
		{
			m_endReached = true;
			return;
		}

		float wanted = rollGeschwindigkeit;
		// Entries of zero or less, or a missing entry, fall back to rollGeschwindigkeit.
		if (geschwindigkeit != null && m_index < geschwindigkeit.Length && geschwindigkeit[m_index] > 0.0f)
		{
			wanted = geschwindigkeit[m_index];
		}
		// Speed ramps toward the target speed; from 0 to 8 m/s takes 4 s at 2 m/s^2.
		m_speed = Mathf.MoveTowards(m_speed, wanted, beschleunigung * Time.deltaTime);

		Vector3 target = wegpunkte[m_index].position;
		Vector3 toTarget = target - transform.position;
		float step = m_speed * Time.deltaTime;
		// Snapping when the next step would reach or pass the point prevents overshoot. At 8 m/s
		// and 60 fps a step is about 0.13 m, so the 0.5 m radius decides.
		if (toTarget.magnitude <= Mathf.Max(step, ankunftsRadius))
		{
			transform.position = target;
			m_index++;
			if (m_index >= wegpunkte.Length)
			{
				m_endReached = true;
			}
			return;
		}

		// Moves straight at the point while the nose turns at most drehGeschwindigkeit degrees per
		// second, so the heading can lag in sharp turns. toTarget is never zero here, since a zero
		// distance takes the branch above.
		transform.position += toTarget.normalized * step;
		Quaternion look = Quaternion.LookRotation(toTarget);
		transform.rotation = Quaternion.RotateTowards(transform.rotation, look, drehGeschwindigkeit * Time.deltaTime);
	}
}
