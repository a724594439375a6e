using UnityEngine;

// Auf dem Objekt "EasterEggs": der Gag-Fahrstuhl. AufzugControl meldet die Kabine (fahrstuhlTransform);
// wer die Aussentaste dreimal drueckt, setzt gagFahrstuhlStart: die Kabine ruckelt und huepft dann eine Weile,
// bis die Zeit um ist oder gagFahrstuhlStop gesetzt wird. Waehrend der Fahrt ist gagFahrstuhlRunning gesetzt.
public class EasterEggs : MonoBehaviour
{
	public Transform fahrstuhlTransform;
	public bool gagFahrstuhlStart;
	public bool gagFahrstuhlStop;
	public bool gagFahrstuhlRunning;

	public float gagDauer = 8.0f;			// Sekunden
	public float gagHoehe = 0.3f;			// Huepfer (m)
	public float gagRuckeln = 0.05f;		// seitliches Ruckeln (m)

	private float m_timer;
	private Vector3 m_offset;				// zuletzt aufgesetzter Versatz
	private Vector3 m_written;				// zuletzt geschriebene Position

	void LateUpdate()
	{
		if (fahrstuhlTransform == null)
		{
			gagFahrstuhlStart = false;
			gagFahrstuhlStop = false;
			gagFahrstuhlRunning = false;
			return;
		}

		if (gagFahrstuhlStart)
		{
			gagFahrstuhlStart = false;
			if (!gagFahrstuhlRunning)
			{
				gagFahrstuhlRunning = true;
				m_timer = 0.0f;
				m_offset = Vector3.zero;
				m_written = fahrstuhlTransform.localPosition;
			}
		}
		if (!gagFahrstuhlRunning)
		{
			gagFahrstuhlStop = false;
			return;
		}

		// Grundposition: hat AufzugControl die Kabine inzwischen selbst gesetzt, gilt deren Wert
		Vector3 basis = fahrstuhlTransform.localPosition;
		if (basis == m_written)
		{
			basis -= m_offset;
		}

		m_timer += Time.deltaTime;
		if (gagFahrstuhlStop || m_timer >= gagDauer)
		{
			gagFahrstuhlStop = false;
			gagFahrstuhlRunning = false;
			m_offset = Vector3.zero;
		}
		else
		{
			float hop = Mathf.Abs(Mathf.Sin(m_timer * 6.0f)) * gagHoehe;
			float shake = Mathf.Sin(m_timer * 37.0f) * gagRuckeln;
			m_offset = new Vector3(shake, hop, 0.0f);
		}
		fahrstuhlTransform.localPosition = basis + m_offset;
		m_written = fahrstuhlTransform.localPosition;
	}
}
