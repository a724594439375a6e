using UnityEngine;

/// <summary>
/// Spins a reflector child around its local y-axis at 450 degrees per second. With alarmOnly set,
/// it is fully shown and spun only while the global alarm state is ALARM_AUSRUECKEN; otherwise its
/// angle is held at zero.
/// </summary>
public class Rundumleuchte : MonoBehaviour
{
	public bool alarmOnly;
	
	private GameObject reflektor;
	private float angle;
	private bool lampenMode;
	
	private void Awake()
	{
		reflektor = transform.Find("reflektor").gameObject;
		angle = 0f;
		lampenMode = false;
		
		// Im Alarmmodus im Normalbetrieb nur den Pfosten sichtbar.
		if (alarmOnly)
		{
			// This hides the reflector's children while keeping the reflector object itself
			// active.
			reflektor.SetActiveRecursively(false);
			reflektor.active = true;
		}
	}
	
	private void Update()
	{
		// Drehen
		angle += Time.deltaTime * 450f;
		
		// Sonderbehandlung im Alarmmodus
		if (alarmOnly)
		{
			if (GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_AUSRUECKEN)
			{
				// Einschalten
				if (! lampenMode)
				{
					reflektor.SetActiveRecursively(true);
					lampenMode = true;
				}
			}
			else
			{
				// Ausschalten
				angle = 0f;
				// lampenMode makes the recursive toggle run only when the state changes, not every
				// frame.
				if (lampenMode)
				{
					reflektor.SetActiveRecursively(false);
					reflektor.active = true;
					lampenMode = false;
				}
			}
		}

		// Reflektor drehen
		reflektor.transform.localEulerAngles = new Vector3(0f, angle, 0f);
	}
}
