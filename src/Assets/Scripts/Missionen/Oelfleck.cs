using UnityEngine;

// Der Oelfleck der MissionOelfleck (auf dem Prefab). Der Spieler streut Bindemittel darauf (State.Verteilen)
// und kehrt es danach auf (State.Aufkehren); sind (fast) alle Oelzellen erledigt, ist er Finished.
// Der Fleck ist ein Raster von Zellen auf dem Boden; Paint() wirkt auf die Zellen vor dem Spieler
// und malt den Zustand in die Textur des Flecks. Der Fortschritt steht im HUD-Fortschrittsbalken.
public class Oelfleck : MonoBehaviour
{
	public enum State { Verteilen, Aufkehren, Finished }

	public State state = State.Verteilen;

	public float radius = 2.5f;				// Groesse des Flecks (m)
	public int resolution = 32;				// Zellen je Seite
	public float brushWidth = 1.2f;			// Streubreite quer zum Spieler (m)
	public float brushLength = 0.8f;		// Streulaenge vor dem Spieler (m)
	public float paintRate = 2.0f;			// Anteil pro Sekunde, den Streuen/Kehren an einer Zelle schafft
	public float doneFraction = 0.95f;		// ab diesem Anteil gilt ein Schritt als erledigt

	public Color oilColor = new Color(0.05f, 0.04f, 0.03f, 0.9f);
	public Color binderColor = new Color(0.75f, 0.72f, 0.65f, 1.0f);

	private float[] m_oil;		// 1 = Oel, 0 = sauber (nur innerhalb des Flecks > 0)
	private float[] m_binder;	// 0..1 Bindemittel auf der Zelle
	private int m_oilCells;
	private Texture2D m_texture;

	void Awake()
	{
		int n = Mathf.Max(2, resolution);
		m_oil = new float[n * n];
		m_binder = new float[n * n];
		m_oilCells = 0;
		for (int y = 0; y < n; ++y)
		{
			for (int x = 0; x < n; ++x)
			{
				Vector2 local = CellCenter(x, y, n);
				if (local.magnitude <= radius)
				{
					m_oil[y * n + x] = 1.0f;
					m_oilCells++;
				}
			}
		}
		if (GetComponent<Renderer>() != null)
		{
			m_texture = new Texture2D(n, n);
			GetComponent<Renderer>().material.mainTexture = m_texture;
		}
		UpdateTexture();
	}

	// pos: Punkt vor dem Spieler, heading/right: seine Blick- und Seitenrichtung (Welt).
	// Beim Verteilen bekommt jede Oelzelle unter dem Streubereich Bindemittel, beim Aufkehren wird sie sauber.
	public void Paint(Vector3 pos, Vector3 heading, Vector3 right)
	{
		if (state == State.Finished || m_oil == null)
		{
			return;
		}
		int n = Mathf.Max(2, resolution);
		Vector3 h = new Vector3(heading.x, 0.0f, heading.z).normalized;
		Vector3 r = new Vector3(right.x, 0.0f, right.z).normalized;
		float amount = paintRate * Time.deltaTime;
		bool changed = false;
		for (int y = 0; y < n; ++y)
		{
			for (int x = 0; x < n; ++x)
			{
				int i = y * n + x;
				if (m_oil[i] <= 0.0f)
				{
					continue;
				}
				Vector2 c = CellCenter(x, y, n);
				Vector3 d = transform.position + transform.rotation * new Vector3(c.x, 0.0f, c.y) - pos;
				d.y = 0.0f;
				float along = Vector3.Dot(d, h);
				float side = Vector3.Dot(d, r);
				if (along < -0.2f || along > brushLength || Mathf.Abs(side) > brushWidth * 0.5f)
				{
					continue;
				}
				if (state == State.Verteilen && m_binder[i] < 1.0f)
				{
					m_binder[i] = Mathf.Min(1.0f, m_binder[i] + amount);
					changed = true;
				}
				else if (state == State.Aufkehren)
				{
					m_oil[i] = Mathf.Max(0.0f, m_oil[i] - amount);
					changed = true;
				}
			}
		}
		if (!changed)
		{
			return;
		}

		float progress = GetProgress();
		if (state == State.Verteilen && progress >= doneFraction)
		{
			state = State.Aufkehren;
			progress = 0.0f;
		}
		else if (state == State.Aufkehren && progress >= doneFraction)
		{
			for (int i = 0; i < m_oil.Length; ++i)
			{
				m_oil[i] = 0.0f;
			}
			state = State.Finished;
			progress = 1.0f;
		}
		if (GameGlobals.hudDisplay != null)
		{
			GameGlobals.hudDisplay.progressValue = progress;
		}
		UpdateTexture();
	}

	// Anteil des aktuellen Schritts: gebundene bzw. aufgekehrte Oelzellen.
	private float GetProgress()
	{
		if (m_oilCells == 0)
		{
			return 1.0f;
		}
		float sum = 0.0f;
		int n = Mathf.Max(2, resolution);
		for (int y = 0; y < n; ++y)
		{
			for (int x = 0; x < n; ++x)
			{
				if (CellCenter(x, y, n).magnitude > radius)
				{
					continue;
				}
				int i = y * n + x;
				sum += (state == State.Verteilen) ? m_binder[i] : 1.0f - m_oil[i];
			}
		}
		return sum / m_oilCells;
	}

	private Vector2 CellCenter(int x, int y, int n)
	{
		float cell = 2.0f * radius / n;
		return new Vector2(-radius + (x + 0.5f) * cell, -radius + (y + 0.5f) * cell);
	}

	private void UpdateTexture()
	{
		if (m_texture == null)
		{
			return;
		}
		int n = Mathf.Max(2, resolution);
		for (int y = 0; y < n; ++y)
		{
			for (int x = 0; x < n; ++x)
			{
				int i = y * n + x;
				Color c = Color.Lerp(oilColor, binderColor, m_binder[i]);
				c.a *= m_oil[i];
				m_texture.SetPixel(x, y, c);
			}
		}
		m_texture.Apply();
	}
}
