using UnityEngine;

/// <summary>
/// Swings two doors open in mirrored directions when the global alarm state becomes
/// ALARM_AUSRUECKEN. mode acts as a state machine: 0 closed, 1 opening, 2 open.
/// </summary>
public class RutschstangenTueren : MonoBehaviour
{
	private float angle;

	private GameObject tuereLinks;
	private GameObject tuereRechts;

	private int mode;
	
	private void Awake()
	{
		angle = 0f;
		mode = 0;
		
		// Referenzen holen
		tuereLinks = transform.Find("tuere_links").gameObject;
		tuereRechts = transform.Find("tuere_rechts").gameObject;
	}
	
	private void Update()
	{
		// Alarmauslösung:
		// Starten des Animationszyklus
		if (mode == 0 && GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_AUSRUECKEN)
		{
			mode = 1;
			angle = 0f;
		}
		
		// Alarmauslösung:
		// Türen öffnen
		if (mode == 1)
		{
			// At 20 degrees per second, the full 90 degrees takes 4.5 seconds.
			angle += Time.deltaTime * 20f;
			if (angle >= 90f)
			{
				angle = 90f;
				mode = 2;
			}
		}

		// Alarm beendet:
		// Rücksetzen
		if (mode == 2 && GameGlobals.alarmState == GameGlobals.AlarmState.ALARM_BEENDET)
		{
			// Closing is not animated, so the doors snap shut. ALARM_BEENDET is only checked once
			// the doors are fully open.
			mode = 0;
			angle = 0f;
		}
		
		// Drehen
		tuereLinks.transform.localEulerAngles = new Vector3(0f, angle, 0f);
		tuereRechts.transform.localEulerAngles = new Vector3(0f, -angle, 0f);
	}
}
