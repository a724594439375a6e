/*
 * Drives a fire engine on top of AIDriverSimple, from waiting at its garage exit to arriving at an
 * alarm location. In WaitUntilAlarm it holds the brake until its own ready flag on
 * FeuerwehrmaennerController is set, or debugAlarm is on. It then asks the Seeker for a path from
 * the garage exit to this vehicle's approach point and waits for OnPathComplete. That callback
 * builds the AIPath and starts the drive. When the base class reports TargetReached, the siren
 * goes off, the hazard lights come on and one Einsatzkraft character is spawned. Headlights, blue
 * lights, siren and hazard lights each use a mode field: 0 off, 1 on, 2 timed change to off, 3
 * timed change to on.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// AIDriverSimple für Feuerwehrautos.
/// </summary>
public class AIDriverFeuerwehr : AIDriverSimple
{
	/// <summary>
	/// Update moves through WaitUntilAlarm, then AlarmWaitPathComplete, then AlarmDriveToTarget.
	/// OnPathComplete makes the change to AlarmDriveToTarget, and Update then moves on to
	/// AlarmTargetReached.
	/// </summary>
	private enum Mode : int
	{
		Default = 0,
		WaitUntilAlarm,
		AlarmWaitPathComplete,
		AlarmDriveToTarget,
		AlarmTargetReached
	}
	
	/// <summary>
	/// While true, every frame in WaitUntilAlarm counts as an alarm and overwrites
	/// GameGlobals.alarmEinsatzort with einsatzorte[debugEinsatzort], so the index must be valid
	/// for that array.
	/// </summary>
	public bool debugAlarm = false;
	public int debugEinsatzort = 0;
	/// <summary>
	/// Passed unchanged as the graph mask argument of Seeker.StartPath when the alarm path is
	/// requested.
	/// </summary>
	public int graphMask = 2;
	
	#region Variablen
	private Mode m_mode = Mode.WaitUntilAlarm;
	
	// Referenzen auf andere Objekte
	private VisSky m_visSky;
	private Seeker m_seeker;
	private FahrzeugBeleuchtung m_fahrzeugBeleuchtung;
	private FeuerwehrmaennerController m_feuerwehrmaennerController;
	private EinsatzkraefteController m_einsatzkraefteController;
	
	// Variablen fuer Helligkeit
	private int m_headLightsMode = 0;
	/// <summary>
	/// Seconds left before a timed change; it is only counted down while m_headLightsMode is 2 or
	/// 3.
	/// </summary>
	private float m_headLightsTime = 0.0f;
	/// <summary>
	/// Uses the same 0–3 mode encoding as the headlights, with a 3–7 s random delay for timed
	/// changes.
	/// </summary>
	private int m_blueLightsMode = 0;
	private float m_blueLightsTime = 0.0f;
	/// <summary>
	/// Seconds of unbroken braking; it falls back to zero on any frame where m_brakeInput is zero.
	/// </summary>
	private float m_brakeLightsTime = 0.0f;
	
	// Variablen fuer Warnblinker
	private int m_warningLightsMode = 0;
	/// <summary>
	/// Countdown for the hazard light modes 2 and 3.
	/// </summary>
	private float m_warningLightsTime = 0.0f;
	
	// Variablen fuer Martinshorn
	private int m_sirenSoundMode = 0;
	/// <summary>
	/// Countdown for the siren modes 2 and 3.
	/// </summary>
	private float m_sirenSoundTime = 0.0f;
	
	// Referenz einsatzkraft
	private GameObject m_einsatzkraft = null;
	
	// Referenz Garagenausfahrtpunkt und TargetProp
	private AIWaypointData m_waypointGarage = null;
	/// <summary>
	/// Approach point taken from the alarm location. Waypoints linked after it through next are
	/// added to the path after the pathfinder result.
	/// </summary>
	private AIWaypointData m_waypointTarget = null;
	
	// Referenzen auf Empty-GameObject
	private Transform m_characterPosition01 = null;
	private Transform m_characterPosition02 = null;
	private Transform m_characterPosition03 = null;
	#endregion
	
	#region Öffentliche Funktionen
	/// <summary>
	/// Diese Funktion gibt zurück, ob das Auto zum Einsatzort bis zum Ziel fährt.
	/// </summary>
	/// <returns></returns>
	public bool IsDriving()
	{
		// False while the path is still being calculated (AlarmWaitPathComplete), so the lights
		// are not updated during that time.
		return m_mode == Mode.AlarmDriveToTarget;
	}
	
	/// <summary>
	/// Diese Funktion gibt zurück, ob das Auto das Ziel zum Einsatzort erreicht hat.
	/// </summary>
	/// <returns></returns>
	public bool TargetReached()
	{
		// Becomes true in the same frame in which the character is spawned, and stays true until
		// Reset.
		return m_mode == Mode.AlarmTargetReached;
	}
	
	/// <summary>
	/// Zurücksetzen der Komponente.
	/// </summary>
	public override void Reset()
	{
		// Einsatzkraft loeschen
		if (m_einsatzkraft != null)
			Object.Destroy(m_einsatzkraft);
			
		// Blaulicht, Martinshorn und Warnblinker aus
		SetHeadLightsEnabled(false, false);
		// With timeDelay false, each call sets its mode to 0 and clears the FahrzeugBeleuchtung
		// flag at once, unless the vehicle lacks that light.
		SetBlueLightsEnabled(false, false);
		SetSirenSoundEnabled(false, false);
		SetWarningLightsEnabled(false, false);
			
		base.Reset();
		// Set after base.Reset so the vehicle ends up waiting for the next alarm, whatever the
		// base class leaves behind.
		m_mode = Mode.WaitUntilAlarm;
	}
	#endregion
	
	#region Funktionen MonoBehaviour
	/// <summary>
	/// Funktion, die aufgerufen wird, wenn das Objekt Awake aufruft.
	/// </summary>
	protected new void Awake()
	{
		// Oberklasse aufrufen
		base.Awake();
		
		// References auslesen
		m_visSky = GameObject.Find("VisSky").GetComponent<VisSky>();
		// The Seeker is used without a null check when the callback is registered below, so the
		// vehicle needs a Seeker component on the same GameObject.
		m_seeker = GetComponent<Seeker>();
		m_fahrzeugBeleuchtung = GetComponent<FahrzeugBeleuchtung>();
		// Both character controllers are optional. Without FeuerwehrmaennerController only
		// debugAlarm can start a drive, and without EinsatzkraefteController no character is
		// spawned.
		GameObject charactersFeuerwehr = GameObject.Find("CharactersFeuerwehr");
		if (charactersFeuerwehr != null)
			m_feuerwehrmaennerController = charactersFeuerwehr.GetComponent<FeuerwehrmaennerController>();
		GameObject charactersEinsatzkraefte = GameObject.Find("CharactersEinsatz");
		if (charactersEinsatzkraefte != null)
			m_einsatzkraefteController = charactersEinsatzkraefte.GetComponent<EinsatzkraefteController>();
		
		// Registered before any path request, so the first result from StartPath reaches
		// OnPathComplete.
		m_seeker.pathCallback += OnPathComplete;
		
		// Startwegpunkt finden.
		if (!FindStartingWaypoint())
		{
			Debug.LogError("AIDriverFeuerwehr (" + gameObject.name + "): Unable to find starting waypoint!");
			// A disabled component gets no Update calls, so a vehicle without a garage exit never
			// reacts to alarms.
			enabled = false;
			return;
		}
		
		// Positionsempties finden
		m_characterPosition01 = transform.Find("character_position_01");
		m_characterPosition02 = transform.Find("character_position_02");
		m_characterPosition03 = transform.Find("character_position_03");
		
		// Fahrzeug als Feuerwehrauto kennzeichnen
		m_fireTruck = true;
	}
	
	/// <summary>
	/// Funktion, die aufgerufen wird, wenn das Objekt Start aufruft.
	/// </summary>
	protected void Start()
	{
		// Sets up a stationary start, whatever the base Awake left in m_state.
		m_state = AIDriverSimple.State.Default;
		m_mode = Mode.WaitUntilAlarm;
	}
	
	/// <summary>
	/// Wird jedes Frame erneut aufgerufen, mit eventueller Verzögerung.
	/// </summary>
	protected void Update()
	{
		// AlarmWaitPathComplete and AlarmTargetReached do nothing here. The first waits for the
		// Seeker callback; the second only keeps the lights updated below.
		switch (m_mode)
		{
			case Mode.WaitUntilAlarm:
				// Full brake and no throttle keep the vehicle parked while it waits.
				m_steerInput = 0.0f;
				m_motorInput = 0.0f;
				m_brakeInput = 1.0f;
				
				bool alarmReady = false;
				
				if (debugAlarm)
				{
					alarmReady = true;
					GameGlobals.alarmEinsatzort = GameGlobals.einsatzorte[debugEinsatzort];
				}
				else if (m_feuerwehrmaennerController != null)
				{
					// Each carID is checked only against its own ready flag. Any other carID never
					// raises an alarm except through debugAlarm.
					if (carID == CarID.F01_ELF && m_feuerwehrmaennerController.vehicleReadyF01)
						alarmReady = true;
					else if (carID == CarID.F02_NAW && m_feuerwehrmaennerController.vehicleReadyF02)
						alarmReady = true;
					else if (carID == CarID.F03_RTW && m_feuerwehrmaennerController.vehicleReadyF03)
						alarmReady = true;
					else if (carID == CarID.F04_TLF_Einfach && m_feuerwehrmaennerController.vehicleReadyF04)
						alarmReady = true;
					else if (carID == CarID.F05_TLF_Frontwerfer && m_feuerwehrmaennerController.vehicleReadyF05)
						alarmReady = true;
					else if (carID == CarID.F06_TLF_Dachwerfer && m_feuerwehrmaennerController.vehicleReadyF06)
						alarmReady = true;
					else if (carID == CarID.F07_EMF && m_feuerwehrmaennerController.vehicleReadyF07)
						alarmReady = true;
					else if (carID == CarID.F08_Wechsellader && m_feuerwehrmaennerController.vehicleReadyF08)
						alarmReady = true;
					else if (carID == CarID.F09_Drehleiter && m_feuerwehrmaennerController.vehicleReadyF09)
						alarmReady = true;
					else if (carID == CarID.F10_Panther && m_feuerwehrmaennerController.vehicleReadyF10)
						alarmReady = true;
					else if (carID == CarID.F11_Panther && m_feuerwehrmaennerController.vehicleReadyF11)
						alarmReady = true;
				}
				
				if (alarmReady)
				{
					// Pfad von der Garagenausfahrt zum Einsatzort erstellen
					AIWaypointData tmpWaypoint = GameGlobals.alarmEinsatzort.anfahrtspunkte[(int)carID];
					// The approach points are indexed by (int)carID. A null entry means the
					// vehicle stays in WaitUntilAlarm and checks again every frame.
					if (tmpWaypoint != null)
					{
						m_waypointTarget = tmpWaypoint;
						m_waypointGarage.next = m_waypointTarget;
						// The path starts at the garage exit, not at the vehicle. OnPathComplete
						// adds the current position and the exit to the front of the list.
						Pathfinding.Path path = new Pathfinding.Path(m_waypointGarage.position, m_waypointTarget.position, null);
						m_seeker.StartPath(path, null, graphMask);

						// Blaulicht und Martinshorn an
						SetBlueLightsEnabled(true, true);
						SetSirenSoundEnabled(true, true);
						
						// Leaving WaitUntilAlarm stops the path request from being repeated on
						// later frames.
						m_mode = Mode.AlarmWaitPathComplete;
					}
				}
				
				break;
				
			case Mode.AlarmDriveToTarget:
				// m_state becomes TargetReached either in the base class or through OnRespawn when
				// the vehicle is stuck close to the end of its path.
				if (m_state == AIDriverSimple.State.TargetReached) // Wurde der Einsatzort erreicht?
				{
					// Martinshorn aus und Warnblinker an
					SetSirenSoundEnabled(false, true);
					SetWarningLightsEnabled(true, true);
					// Brake lights are set directly here. UpdateBrakeLights runs only while
					// driving, so nothing else would switch them off after this mode change.
					SetBrakeLightsEnabled(false); // Falls die Bremslichter noch an sind, ausschalten
					
					// Einsatzkraft starten
					CreateEinsatzkraft();
					// The mode change makes sure CreateEinsatzkraft runs only once per alarm.
					m_mode = Mode.AlarmTargetReached;
				}
				
				break;
		}
		
		// Blink- und Statuslichter flexibel updaten
		if (IsDriving() || TargetReached())
		{
			// Outside the alarm modes these updates do not run, so timed requests wait and the
			// FahrzeugBeleuchtung flags are not rewritten.
			UpdateHeadLights();
			UpdateBlueLights();
			UpdateSirenSound();
			UpdateWarningLights();
		}
		
		if (IsDriving())
			UpdateBrakeLights();
		
		// Funktion der Oberklasse aufrufen.
		base.Update();
	}
	#endregion
	
	#region Private Funktionen
	/// <summary>
	/// Diese Funktion wird von Seeker.StartPath aufgerufen und stellt die Weg-Punkt-Liste zusammen.
	/// </summary>
	/// <param name="seekerPath"></param>
	private void OnPathComplete(Pathfinding.Path seekerPath)
	{
		// Point order: vehicle position, garage exit, then the pathfinder points, then every
		// waypoint after the target. Example: vehicle at P, exit G, pathfinder [A,B,C],
		// target.next = N1 gives [P,G,A,B,C,N1]. If the pathfinder fails, its points are skipped
		// and the result is [P,G,N1].
		List<Vector3> vectorPath = new List<Vector3>();
		
		vectorPath.Add(transform.position);
		vectorPath.Add(m_waypointGarage.position);
		
		if (!seekerPath.error)
		{
			for (int i = 0; i < seekerPath.vectorPath.Length; i++)
				vectorPath.Add(seekerPath.vectorPath[i]);
		}
		
		// The target's own position is not added here. It comes only from the end of the
		// pathfinder result.
		for (AIWaypointData node = m_waypointTarget.next; node != null; node = node.next)
			vectorPath.Add(node.position);
		
		// The AIPath component is added on the first alarm only, then reused for later ones.
		if (path == null)
			path = gameObject.AddComponent<AIPath>();
		path.CreateFromPointList(vectorPath, 3.0f, false);
		// Restarting at segment 0 makes the base driver follow the new list from its first point.
		m_currentSegment = 0;
		
		// Setting both fields here is what starts the drive, because the base class steers only in
		// State.Drive.
		m_mode = Mode.AlarmDriveToTarget;
		m_state = AIDriverSimple.State.Drive;
	}
	
	/// <summary>
	/// Diese Funktion setzt die Scheinwerfer.
	/// </summary>
	/// <param name="enabled"></param>
	/// <param name="timeDelay"></param>
	protected void SetHeadLightsEnabled(bool enabled, bool timeDelay = false)
	{
		// Vehicles without headlights return early and keep their mode unchanged.
		if (m_fahrzeugBeleuchtung == null || !m_fahrzeugBeleuchtung.hasScheinwerfer)
			return;
		
		if (!timeDelay)
		{
			if (enabled)
				m_headLightsMode = 1;
			else
				m_headLightsMode = 0;
			
			m_fahrzeugBeleuchtung.scheinwerferActive = enabled;
		}
		else
		{
			if (enabled)
			{
				// A timed "on" goes straight to mode 1 if the lamp is already lit. Otherwise it
				// waits 1–3 s in mode 3.
				if (m_fahrzeugBeleuchtung.scheinwerferActive)
					m_headLightsMode = 1;
				else
				{
					m_headLightsMode = 3;
					m_headLightsTime = Random.Range(1.0f, 3.0f);
				}
			}
			else
			{
				// A timed "off" goes straight to mode 0 if the lamp is already dark. Otherwise it
				// waits 1–3 s in mode 2.
				if (!m_fahrzeugBeleuchtung.scheinwerferActive)
					m_headLightsMode = 0;
				else
				{
					m_headLightsMode = 2;
					m_headLightsTime = Random.Range(1.0f, 3.0f);
				}
			}
		}
	}
	
	/// <summary>
	/// Diese Funktion updatet die Scheinwerfer.
	/// </summary>
	private void UpdateHeadLights()
	{
		if (m_fahrzeugBeleuchtung == null || !m_fahrzeugBeleuchtung.hasScheinwerfer)
			return;
		
		// Setzt Scheinwerferlicht an, falls es dunkel wird.
		if (m_visSky.time_hour > 7 && m_visSky.time_hour < 19)
		{
			// Only steady or pending-on modes are sent to "off". A countdown already in mode 2 is
			// left alone, so its timer is not restarted every frame.
			if (m_headLightsMode == 1 || m_headLightsMode == 3)
				SetHeadLightsEnabled(false, true);
		}
		else
		{
			if (m_headLightsMode == 0 || m_headLightsMode == 2)
				SetHeadLightsEnabled(true, true);
		}
		
		// Modes 0 and 1 write the flag every frame. Modes 2 and 3 leave the flag as it is until
		// the timer runs out, and the new value is written on the next frame.
		switch (m_headLightsMode)
		{
			case 0:
				m_fahrzeugBeleuchtung.scheinwerferActive = false;
				break;
			case 1:
				m_fahrzeugBeleuchtung.scheinwerferActive = true;
				break;
			case 2:
				m_headLightsTime -= Time.deltaTime;
				if (m_headLightsTime <= 0.0f)
					m_headLightsMode = 0;
				break;
			case 3:
				m_headLightsTime -= Time.deltaTime;
				if (m_headLightsTime <= 0.0f)
					m_headLightsMode = 1;
				break;
		}
	}
	
	/// <summary>
	/// Diese Funktion setzt das Blaulicht.
	/// </summary>
	/// <param name="enabled"></param>
	/// <param name="timeDelay"></param>
	private void SetBlueLightsEnabled(bool enabled, bool timeDelay = false)
	{
		if (m_fahrzeugBeleuchtung == null || !m_fahrzeugBeleuchtung.hasBlaulicht)
			return;
		
		if (!timeDelay)
		{
			if (enabled)
				m_blueLightsMode = 1;
			else
				m_blueLightsMode = 0;
			
			m_fahrzeugBeleuchtung.blaulichtActive = enabled;
		}
		else
		{
			if (enabled)
			{
				// Same delayed pattern as the headlights, but with a 3–7 s delay.
				if (m_fahrzeugBeleuchtung.blaulichtActive)
					m_blueLightsMode = 1;
				else
				{
					m_blueLightsTime = Random.Range(3.0f, 7.0f);
					m_blueLightsMode = 3;
				}
			}
			else
			{
				if (!m_fahrzeugBeleuchtung.blaulichtActive)
					m_blueLightsMode = 0;
				else
				{
					m_blueLightsTime = Random.Range(3.0f, 7.0f);
					m_blueLightsMode = 2;
				}
			}
		}
	}
	
	/// <summary>
	/// Diese Funktion updatet das Blaulicht.
	/// </summary>
	private void UpdateBlueLights()
	{
		if (m_fahrzeugBeleuchtung == null || !m_fahrzeugBeleuchtung.hasBlaulicht)
			return;
		
		// Works like UpdateHeadLights, without the time-of-day check. The blue lights change only
		// through SetBlueLightsEnabled calls.
		switch (m_blueLightsMode)
		{
			case 0:
				m_fahrzeugBeleuchtung.blaulichtActive = false;
				break;
			case 1:
				m_fahrzeugBeleuchtung.blaulichtActive = true;
				break;
			case 2:
				m_blueLightsTime -= Time.deltaTime;
				if (m_blueLightsTime <= 0.0f)
					m_blueLightsMode = 0;
				break;
			case 3:
				m_blueLightsTime -= Time.deltaTime;
				if (m_blueLightsTime <= 0.0f)
					m_blueLightsMode = 1;
				break;
		}
	}
	
	/// <summary>
	/// Diese Funktion setzt den Warnblinker.
	/// </summary>
	/// <param name="enabled"></param>
	/// <param name="timeDelay"></param>
	private void SetWarningLightsEnabled(bool enabled, bool timeDelay = false)
	{
		// Unlike the other lights, there is no has-check, so any vehicle with FahrzeugBeleuchtung
		// can use hazard lights.
		if (m_fahrzeugBeleuchtung == null)
			return;
		
		if (!timeDelay)
		{
			if (enabled)
				m_warningLightsMode = 1;
			else
				m_warningLightsMode = 0;
			
			m_fahrzeugBeleuchtung.warnblinklichtActive = enabled;
		}
		else
		{
			if (enabled)
			{
				// Same delayed pattern as the blue lights, with a 3–7 s delay.
				if (m_fahrzeugBeleuchtung.warnblinklichtActive)
					m_warningLightsMode = 1;
				else
				{
					m_warningLightsTime = Random.Range(3.0f, 7.0f);
					m_warningLightsMode = 3;
				}
			}
			else
			{
				if (!m_fahrzeugBeleuchtung.warnblinklichtActive)
					m_warningLightsMode = 0;
				else
				{
					m_warningLightsTime = Random.Range(3.0f, 7.0f);
					m_warningLightsMode = 2;
				}
			}
		}
	}
	
	/// <summary>
	/// Diese Funktion updatet den Warnblinker.
	/// </summary>
	private void UpdateWarningLights()
	{
		if (m_fahrzeugBeleuchtung == null)
			return;
		
		// Same four-mode countdown as the blue lights.
		switch (m_warningLightsMode)
		{
			case 0:
				m_fahrzeugBeleuchtung.warnblinklichtActive = false;
				break;
			case 1:
				m_fahrzeugBeleuchtung.warnblinklichtActive = true;
				break;
			case 2:
				m_warningLightsTime -= Time.deltaTime;
				if (m_warningLightsTime <= 0.0f)
					m_warningLightsMode = 0;
				break;
			case 3:
				m_warningLightsTime -= Time.deltaTime;
				if (m_warningLightsTime <= 0.0f)
					m_warningLightsMode = 1;
				break;
		}
	}
	
	/// <summary>
	/// Diese Funktion setzt das Martinshorn.
	/// </summary>
	/// <param name="enabled"></param>
	/// <param name="timeDelay"></param>
	private void SetSirenSoundEnabled(bool enabled, bool timeDelay = false)
	{
		if (m_fahrzeugBeleuchtung == null || !m_fahrzeugBeleuchtung.hasMartinshorn)
			return;
		
		if (!timeDelay)
		{
			if (enabled)
				m_sirenSoundMode = 1;
			else
				m_sirenSoundMode = 0;
			
			m_fahrzeugBeleuchtung.martinshornActive = enabled;
		}
		else
		{
			if (enabled)
			{
				// Same delayed pattern, with a 3–7 s delay.
				if (m_fahrzeugBeleuchtung.martinshornActive)
					m_sirenSoundMode = 1;
				else
				{
					m_sirenSoundTime = Random.Range(3.0f, 7.0f);
					m_sirenSoundMode = 3;
				}
			}
			else
			{
				if (!m_fahrzeugBeleuchtung.martinshornActive)
					m_sirenSoundMode = 0;
				else
				{
					m_sirenSoundTime = Random.Range(3.0f, 7.0f);
					m_sirenSoundMode = 2;
				}
			}
		}
	}
	
	/// <summary>
	/// Diese Funktion updatet das Martinshorn.
	/// </summary>
	private void UpdateSirenSound()
	{
		if (m_fahrzeugBeleuchtung == null || !m_fahrzeugBeleuchtung.hasMartinshorn)
			return;
		
		// Same four-mode countdown. Update calls it before UpdateWarningLights, so the siren's
		// change to off and the hazard change to on count down side by side.
		switch (m_sirenSoundMode)
		{
			case 0:
				m_fahrzeugBeleuchtung.martinshornActive = false;
				break;
			case 1:
				m_fahrzeugBeleuchtung.martinshornActive = true;
				break;
			case 2:
				m_sirenSoundTime -= Time.deltaTime;
				if (m_sirenSoundTime <= 0.0f)
					m_sirenSoundMode = 0;
				break;
			case 3:
				m_sirenSoundTime -= Time.deltaTime;
				if (m_sirenSoundTime <= 0.0f)
					m_sirenSoundMode = 1;
				break;
		}
	}
	
	/// <summary>
	/// Diese Funktion setzt die Bremslichter.
	/// </summary>
	/// <param name="enabled"></param>
	private void SetBrakeLightsEnabled(bool enabled)
	{
		if (m_fahrzeugBeleuchtung == null)
			return;
		
		// Sets the flag at once, with no mode or delay.
		m_fahrzeugBeleuchtung.bremslichterActive = enabled;
	}
	
	/// <summary>
	/// Diese Funktion updatet die Bremslichter.
	/// </summary>
	private void UpdateBrakeLights()
	{
		if (m_fahrzeugBeleuchtung == null)
			return;
		
		// Copies this component's enabled state to the lighting component on every driving frame.
		m_fahrzeugBeleuchtung.enabled = this.enabled;
		
		// Example: braking for 0.3 s builds m_brakeLightsTime to 0.3. A single frame with no brake
		// input sets it back to 0.
		if (m_brakeInput > 0.0f)
			m_brakeLightsTime += Time.deltaTime;
		else
			m_brakeLightsTime = 0.0f;
			
		// The lamps light only after braking has lasted longer than GROUND_OFFSET seconds, so very
		// short taps on the brake do not light them.
		if (m_brakeLightsTime > GROUND_OFFSET)
			m_fahrzeugBeleuchtung.bremslichterActive = true;
		else
			m_fahrzeugBeleuchtung.bremslichterActive = false;
	}
	
	/// <summary>
	/// Diese Funktion findet den für das Feuerwehrauto gültigen Startpunkt der Garagenausfahrten.
	/// </summary>
	/// <returns></returns>
	private bool FindStartingWaypoint()
	{
		// A scene object named "Garagenausfahrten" must exist; otherwise .transform on the null
		// result throws.
		Transform garagenausfahrten = GameObject.Find("Garagenausfahrten").transform;
		
		Transform tmpTransform = null;
		
		// A carID with no case here leaves tmpTransform null, so Awake disables the component.
		switch (carID)
		{
			case CarID.F01_ELF:
				tmpTransform = garagenausfahrten.Find("F01_ELF");
				break;
				
			case CarID.F02_NAW:
				tmpTransform = garagenausfahrten.Find("F02_NAW");
				break;
				
			case CarID.F03_RTW:
				tmpTransform = garagenausfahrten.Find("F03_RTW");
				break;
				
			case CarID.F04_TLF_Einfach:
				tmpTransform = garagenausfahrten.Find("F04_TLF_Einfach");
				break;
				
			case CarID.F05_TLF_Frontwerfer:
				tmpTransform = garagenausfahrten.Find("F05_TLF_Frontwerfer");
				break;
				
			case CarID.F06_TLF_Dachwerfer:
				tmpTransform = garagenausfahrten.Find("F06_TLF_Dachwerfer");
				break;
				
			case CarID.F07_EMF:
				tmpTransform = garagenausfahrten.Find("F07_EMF");
				break;
				
			case CarID.F08_Wechsellader:
				tmpTransform = garagenausfahrten.Find("F08_Wechsellader");
				break;
				
			case CarID.F09_Drehleiter:
				tmpTransform = garagenausfahrten.Find("F09_Drehleiter");
				break;
				
			case CarID.F10_Panther:
				tmpTransform = garagenausfahrten.Find("F10_Panther");
				break;
				
			case CarID.F11_Panther:
				tmpTransform = garagenausfahrten.Find("F11_Panther");
				break;
		}
		
		if (tmpTransform == null)
		{
			Debug.LogError("AIDriverFeuerwehr (" + gameObject.name + "): Startpunkt Garage nicht gefunden!");
			return false;
		}
		
		// Only the position is used as the path start. next stays null until an alarm links the
		// target to it.
		m_waypointGarage = new AIWaypointData();
		m_waypointGarage.next = null;
		m_waypointGarage.position = tmpTransform.position;
		return true;
	}
	
	/// <summary>
	/// Diese Funktion erstellt eine Einsatzkraft, wenn alle Variablen verfügbar sind, und startet eine Verhaltensroutine in einer noch freien Position.
	/// </summary>
	private void CreateEinsatzkraft()
	{
		// -1 means no suit or behaviour. F10 and F11 have no case below, so no character is ever
		// spawned for them.
		int anzugId = -1;
		int verhaltenId = -1;
		
		switch (carID)
		{
			case CarID.F01_ELF:
				anzugId = GameGlobals.anzugF01;
				verhaltenId = GameGlobals.verhaltenF01;
				break;
				
			case CarID.F04_TLF_Einfach:
				anzugId = GameGlobals.anzugF04;
				verhaltenId = GameGlobals.verhaltenF04;
				break;
				
			case CarID.F05_TLF_Frontwerfer:
				anzugId = GameGlobals.anzugF05;
				verhaltenId = GameGlobals.verhaltenF05;
				break;
				
			case CarID.F06_TLF_Dachwerfer:
				anzugId = GameGlobals.anzugF06;
				verhaltenId = GameGlobals.verhaltenF06;
				break;
				
			case CarID.F07_EMF:
				anzugId = GameGlobals.anzugF07;
				verhaltenId = GameGlobals.verhaltenF07;
				break;
				
			case CarID.F08_Wechsellader:
				anzugId = GameGlobals.anzugF08;
				verhaltenId = GameGlobals.verhaltenF08;
				break;
				
			case CarID.F09_Drehleiter:
				anzugId = GameGlobals.anzugF09;
				verhaltenId = GameGlobals.verhaltenF09;
				break;
				
			// NAW
			case CarID.F02_NAW:
				// NAW and RTW always use suit 3, so their characters are always Sanitaeter,
				// whatever the global suit settings are.
				anzugId = 3; // Sanitäter
				verhaltenId = GameGlobals.verhaltenF02;
				break;
			
			// RTW
			case CarID.F03_RTW:
				anzugId = 3; // Sanitäter
				verhaltenId = GameGlobals.verhaltenF03;
				break;
		}
		
		// Nothing is spawned when the globals hold -1 or the character controller is missing.
		if (anzugId == -1 || verhaltenId == -1 || m_einsatzkraefteController == null)
			return;
		
		// Einsatztyp bestimmen
		AICharacterEinsatzType einsatzType = AICharacterEinsatzType.Normal;
		// Suit ids other than 1–3 keep the Normal type.
		switch (anzugId)
		{
			case 1:
				einsatzType = AICharacterEinsatzType.Atemschutz;
				break;
				
			case 2:
				einsatzType = AICharacterEinsatzType.Schutzanzug;
				break;
				
			case 3:
				einsatzType = AICharacterEinsatzType.Sanitaeter;
				break;
		}
		
		// Verhaltensweise bestimmen
		AICharacterEinsatzBehaviour einsatzBehaviour = AICharacterEinsatzBehaviour.Idle;
		// Behaviour 1 depends on the suit: Sanitaeter characters become Medic, all others Follow.
		// Unknown ids stay Idle.
		switch (verhaltenId)
		{
			case 1:
				if (einsatzType == AICharacterEinsatzType.Sanitaeter)
					einsatzBehaviour = AICharacterEinsatzBehaviour.Medic;
				else
					einsatzBehaviour = AICharacterEinsatzBehaviour.Follow;
				break;
				
			case 2:
				einsatzBehaviour = AICharacterEinsatzBehaviour.SearchFire;
				break;
				
			case 3:
				einsatzBehaviour = AICharacterEinsatzBehaviour.SearchFail;
				break;
		}
		
		// Prüfen, welche Position frei ist
		m_einsatzkraft = SpawnCharacter(einsatzType, einsatzBehaviour, m_characterPosition01);
		if (m_einsatzkraft == null)
			m_einsatzkraft = SpawnCharacter(einsatzType, einsatzBehaviour, m_characterPosition02);
		if (m_einsatzkraft == null)
			m_einsatzkraft = SpawnCharacter(einsatzType, einsatzBehaviour, m_characterPosition03);
		
		// This is only a normal log entry. The vehicle stays in AlarmTargetReached without a
		// character.
		if (m_einsatzkraft == null)
			Debug.Log("AIDriverFeuerwehr (" + gameObject.name + "): Keine gueltige Position fuer Einsatzkraft gefunden!");
	}
	
	/// <summary>
	/// Diese Funktion spawnt an der Position eine Einsatzkraft, falls diese eine gültige Position hat bzw. dann kein physisches Objekt an der Stelle liegt.
	/// </summary>
	/// <param name="type"></param>
	/// <param name="behaviour"></param>
	/// <param name="spawnPoint"></param>
	/// <returns></returns>
	private GameObject SpawnCharacter(AICharacterEinsatzType type, AICharacterEinsatzBehaviour behaviour, Transform spawnPoint)
	{
		// Position des Spawnings bestimmen
		Vector3 tmpPosition0 = new Vector3(spawnPoint.localPosition.x, 0.5f, spawnPoint.localPosition.z);
		// Position vom Auto aus bestimmen
		tmpPosition0 = transform.TransformPoint(tmpPosition0);
		
		// Hindernisse finden
		Vector3 tmpPosition1 = tmpPosition0 + 1.4f * Vector3.up;
		
		int layerMask = 1 << 1 | 1 << 13 | 1 << 16 | 1 << 22;
		// The capsule runs from 0.5 m to 1.9 m above the vehicle's floor at the marker's x/z, with
		// radius 0.4, on layers 1, 13, 16 and 22. Example: marker local (1.2, 0.8, −3) is tested
		// at TransformPoint(1.2, 0.5, −3) and 1.4 m straight above it.
		if (!Physics.CheckCapsule(tmpPosition1, tmpPosition0, 0.4f, layerMask))
		{
			// Position des Spawnings bestimmen
			Vector3 tmpPosition = spawnPoint.position + GROUND_OFFSET * Vector3.up;
			
			// Drehung mit der Vorwaertsrichtung des PositionEmpty berechnen
			Quaternion tmpRotation = Quaternion.LookRotation(spawnPoint.forward);
			
			// Einsatzkraft spawnen und automatische Route einstellen
			return m_einsatzkraefteController.CreateCharacter(type, behaviour, tmpPosition, tmpRotation);
		}
		
		// null tells CreateEinsatzkraft that this marker is blocked, so it tries the next one.
		return null;
	}
	
	/// <summary>
	/// Diese Funktion wird aufgerufen, wenn ein Fahrzeug in einer Blockade hängt.
	/// </summary>
	protected override void OnRespawn()
	{
		// Wenn das Fahrzeug schon genug Wegstrecke geschafft hat, dann als "TargetReached" deklarieren.
		if (m_state == AIDriverSimple.State.Blocked)
		{
			// Example: path length 400. A stuck vehicle mapped at 360 is past 350, so it counts as
			// arrived. At 340 the base respawn runs.
			float distanceToStart = path.MapPointToPathDistance(transform.position);
			float pathDistance = path.GetTotalLength();
			if (distanceToStart > pathDistance - 50.0f)
				m_state = AIDriverSimple.State.TargetReached;
			else
				base.OnRespawn();
		}
		else
			base.OnRespawn();
	}
	#endregion
}
