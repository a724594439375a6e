/*
 * Drives thirteen gates: the tor_01 to tor_11 children and two tor_waschanlage children. Each
 * gate's state in tor_status moves from CLOSED to OPENING to OPEN to CLOSING, and the moving
 * states settle once their "open" or "close" animation stops. Update either serves the global
 * open_all_gates/close_all_gates requests for the first eleven gates, or lets the walking player
 * toggle a nearby gate with E. Opening can be blocked while the camera is high, and closing is
 * blocked while something lies under the gate. Whenever a gate finishes moving, UpdateWalkability
 * retags that gate's bounds in the A* pathfinding graph with tagOpen or tagClosed.
 */
using UnityEngine;
using Pathfinding;

public class TorMotion: MonoBehaviour
{
	/// <summary>
	/// Tag values must be 31 or lower, otherwise UpdateGraphs logs an error and changes nothing.
	/// </summary>
	public int tagOpen;
	public int tagClosed;

	public const int TOR_CLOSED = 0;
	public const int TOR_OPENING = 1;
	public const int TOR_OPEN = 2;
	public const int TOR_CLOSING = 3;
	

	public int[] tor_status = null;
	/// <summary>
	/// Status as of the last UpdateWalkability call; only gates whose status differs from it get a
	/// graph update.
	/// </summary>
	public int[] tor_status_old = null;
	private GameObject[] tor_object;
	private Animation[] tor_anim;
	private Bounds[] tor_bounds;
	/// <summary>
	/// Four points per gate: gate i uses indices i*4 to i*4+3, so gate 2 uses 8 to 11.
	/// </summary>
	public Vector3[] torRaycastPositions;

    private HUDDisplay hudDisplay = null;
	
	GameObject dynamic_sounds = null;
	GameObject sound_object_gate = null;
	
	GameObject mainCamera = null;
	
	/// <summary>
	/// Only the first MAX_FAHRZEUGHALLENTORE gates respond to the global open/close requests;
	/// indices 11 and 12 respond only to the player.
	/// </summary>
	private int MAX_TORE = 13;
	private int MAX_FAHRZEUGHALLENTORE = 11;
	
	private void Awake() {
		tor_object = new GameObject[MAX_TORE];
		tor_anim = new Animation[MAX_TORE];
		
		tor_status = new int[MAX_TORE];
		tor_status_old = new int[MAX_TORE];
		tor_bounds = new Bounds[MAX_TORE];

		torRaycastPositions = new Vector3[MAX_TORE * 4];
		
		mainCamera = GameObject.Find("MainCamera");

		hudDisplay = GameObject.Find("HUD").GetComponent<HUDDisplay>();
		dynamic_sounds = GameObject.Find("DynamicSoundEffects");
		sound_object_gate = dynamic_sounds.transform.Find("sfx_gate").gameObject;
		// Cleared so the gates accept player input when the scene starts.
		GameGlobals.blockTore = false;
	}
	
	private void Start() {
		tor_object[0] = transform.Find("tor_01").gameObject;
		tor_object[1] = transform.Find("tor_02").gameObject;
		tor_object[2] = transform.Find("tor_03").gameObject;
		tor_object[3] = transform.Find("tor_04").gameObject;
		tor_object[4] = transform.Find("tor_05").gameObject;
		tor_object[5] = transform.Find("tor_06").gameObject;
		tor_object[6] = transform.Find("tor_07").gameObject;
		tor_object[7] = transform.Find("tor_08").gameObject;
		tor_object[8] = transform.Find("tor_09").gameObject;
		tor_object[9] = transform.Find("tor_10").gameObject;
		tor_object[10] = transform.Find("tor_11").gameObject;
		tor_object[11] = transform.Find("tor_waschanlage_01").gameObject;
		tor_object[12] = transform.Find("tor_waschanlage_02").gameObject;
		
		// Every gate starts CLOSED, and its area is tagged with tagClosed through UpdateGraphs(i,
		// false).
		for (int i = 0; i<MAX_TORE; ++i) {
			tor_status[i] = 0;
			tor_status_old[i] = 0;

			torRaycastPositions[i * 4] = tor_object[i].transform.Find("raycastPos1").position;
			torRaycastPositions[i * 4 + 1] = tor_object[i].transform.Find("raycastPos2").position;
			torRaycastPositions[i * 4 + 2] = tor_object[i].transform.Find("raycastPos3").position;
			torRaycastPositions[i * 4 + 3] = tor_object[i].transform.Find("raycastPos4").position;
			// The raycast positions are copied before the markers are destroyed, and Destroy only
			// takes effect at the end of the frame.
			Destroy(tor_object[i].transform.Find("raycastPos1").gameObject);
			Destroy(tor_object[i].transform.Find("raycastPos2").gameObject);
			Destroy(tor_object[i].transform.Find("raycastPos3").gameObject);
			Destroy(tor_object[i].transform.Find("raycastPos4").gameObject);

			tor_anim[i] = tor_object[i].GetComponent<Animation>();
			Collider coll = tor_object[i].GetComponentInChildren<Collider>();
			Bounds b = coll.bounds;
			tor_bounds[i].center = b.center;
			// The gate keeps the collider's x and y extents, but its z extent is fixed at 0.3, so
			// the graph update covers a thin slab at the gate.
			tor_bounds[i].extents = new Vector3(b.extents.x, b.extents.y, 0.3f);
			UpdateGraphs(i,false);

		}
	}
	
	private void Update() {

        // While either request flag is set, this branch returns early, so the player cannot
        // operate any gate until the request is cleared.
        if (GameGlobals.open_all_gates == true | GameGlobals.close_all_gates == true)
        {
            // In the close branch, this flag tracks whether every gate is already closed.
            bool all_gates_open = true;

            if (GameGlobals.open_all_gates == true) //Rufe open_all_gates auf
            {
                for (int i = 0; i < MAX_FAHRZEUGHALLENTORE; ++i)
                {
                    if (tor_status[i] != TOR_OPEN)
                        all_gates_open = false;
                }

                if (all_gates_open == true)
                {
                    GameGlobals.open_all_gates = false;
                }
                else
                {
                    // Only CLOSED gates start opening, so a gate that is still closing finishes
                    // first and is opened on a later frame; the flag clears once all eleven gates
                    // report OPEN.
                    for (int i = 0; i < MAX_FAHRZEUGHALLENTORE; ++i)
                    {
                        if (tor_status[i] == TOR_CLOSED)
                        {
                            tor_status[i] = TOR_OPENING;
                            tor_anim[i].Play("open");

                            GameObject go = (GameObject)Instantiate(sound_object_gate);
                            go.transform.parent = dynamic_sounds.transform;
                            go.transform.position = tor_object[i].transform.position;
                            go.active = true;
                        }
                    }
                }
            }

            else if (GameGlobals.close_all_gates == true) //wenn close_all_gates Aufruf kommt schließen sich alle Tore.
            {
                for (int i = 0; i < MAX_FAHRZEUGHALLENTORE; ++i)
                {
                    if (tor_status[i] != TOR_CLOSED)
                        all_gates_open = false;
                }

                if (all_gates_open == true)
                {
                    GameGlobals.close_all_gates = false;
                }
                else
                {
                    // Only OPEN gates start closing, so a gate that is still opening finishes
                    // first; the flag clears once all eleven gates are CLOSED.
                    for (int i = 0; i < MAX_FAHRZEUGHALLENTORE; ++i)
                    {
                        if (tor_status[i] == TOR_OPEN)
                        {
                            tor_status[i] = TOR_CLOSING;
                            tor_anim[i].Play("close");

                            GameObject go = (GameObject)Instantiate(sound_object_gate);
                            go.transform.parent = dynamic_sounds.transform;
                            go.transform.position = tor_object[i].transform.position;
                            go.active = true;
                        }
                    }
                }
            }
            // This branch settles finished animations for the first eleven gates only, so the two
            // remaining gates stay in their moving state until normal mode resumes.
            bool walkability_changed = false;
            for (int i = 0; i < MAX_FAHRZEUGHALLENTORE; ++i)
            {
                if (tor_status[i] == TOR_OPENING && !tor_anim[i].IsPlaying("open"))
                {
                    tor_status[i] = TOR_OPEN;
                    walkability_changed = true;

                }

                if (tor_status[i] == TOR_CLOSING && !tor_anim[i].IsPlaying("close"))
                {
                    tor_status[i] = TOR_CLOSED;
                    walkability_changed = true;
                }
            }
            if (walkability_changed)
            {
                UpdateWalkability();
            }
            return;
        }
		
		bool showMessageOeffnen = false;
		bool showMessageSchliessen = false;
		
		if (!GameGlobals.playerInteractionEnabled) {
			return;
		}
		
		if (GameGlobals.blockTore) {
			return;
		}
		
        bool walkability_changed_gates = false;
		for (int i = 0; i<MAX_TORE; ++i) {
			float dist = 1000f;
			// Distance is measured only for settled gates; a moving gate keeps dist at 1000 and
			// cannot be toggled.
			if ((tor_status[i] == TOR_CLOSED) | (tor_status[i] == TOR_OPEN)) {
				// distance from tor
				float distX = Mathf.Abs(mainCamera.transform.position.x - tor_object[i].transform.position.x);
				float distY = Mathf.Abs(mainCamera.transform.position.z - tor_object[i].transform.position.z);
				// This is the squared horizontal distance, so the test below accepts anything
				// within 2 units; offsets of 1.5 and 1.2 give 2.25 + 1.44 = 3.69, which is in
				// range.
				dist = distX*distX + distY*distY;
				
				// Any camera height of 4 or more forces dist to 10, which is out of range.
				if (mainCamera.transform.position.y >= 4.0f) {
					dist = 10f; // don't allow gate switching while on watertower!
				}
			}
			if (dist < 4.0f) {
				if (tor_status[i] == TOR_CLOSED) {
					if ((Input.GetKeyDown(KeyCode.E)) && ((int)GameGlobals.player_mode == (int)GameGlobals.PLAYER_MODE.LAUFEN)) {
						tor_status[i] = TOR_OPENING;
						tor_anim[i].Play("open");

						GameObject go = (GameObject)Instantiate(sound_object_gate);
						go.transform.parent = dynamic_sounds.transform;
						go.transform.position = tor_object[i].transform.position;
						go.active = true;
					} else {
						showMessageOeffnen = true;
					}
				} else if (tor_status[i] == TOR_OPEN) {
					RaycastHit hit;
					// Each of the four points casts 100 units straight down against this mask; a
					// hit from any point keeps the gate from closing and hides the close hint.
					int layerMask = 4202496;
					
					bool positionFound = false;
					int j;
					for (j=0; (j<4) && (!positionFound); ++j) {
						if (Physics.Raycast(new Ray(torRaycastPositions[i*4+j], -Vector3.up), out hit, 100.0f, layerMask)) {
							positionFound = true;
						}
					}
					if (!positionFound) {
						if ((Input.GetKeyDown(KeyCode.E)) && ((int)GameGlobals.player_mode == (int)GameGlobals.PLAYER_MODE.LAUFEN)) {
							tor_status[i] = TOR_CLOSING;
							tor_anim[i].Play("close");

							GameObject go = (GameObject)Instantiate(sound_object_gate);
							go.transform.parent = dynamic_sounds.transform;
							go.transform.position = tor_object[i].transform.position;
							go.active = true;
						} else {
							showMessageSchliessen = true;
						}
					}
				}
			}
			
			// Finished animations are settled for every gate each frame, whatever the player's
			// distance.
			if (tor_status[i] == TOR_OPENING && !tor_anim[i].IsPlaying("open")) {
				tor_status[i] = TOR_OPEN;
				walkability_changed_gates = true;
			}

			if (tor_status[i] == TOR_CLOSING && !tor_anim[i].IsPlaying("close")) {
				tor_status[i] = TOR_CLOSED;
				walkability_changed_gates = true;
			}
			
			// Once any gate has settled this frame, this call repeats on later iterations, but the
			// synced tor_status_old means repeated calls find no new differences.
			if (walkability_changed_gates) {
				UpdateWalkability();
			}
		}
		
		// Hints are raised only in LAUFEN mode, and the open hint wins when both apply; the HUD
		// flags are only set here, never cleared.
		if ((int)GameGlobals.player_mode == (int)GameGlobals.PLAYER_MODE.LAUFEN) {
			if (showMessageOeffnen == true) {
				hudDisplay.interactionRolltorOeffnen = true;
			}
			else if (showMessageSchliessen == true) {
				hudDisplay.interactionRolltorSchliessen = true;
			}
		}
	}
	
	/// <summary>
	/// Builds a GraphUpdateObject over the gate's stored bounds that only sets the tag, then passes
	/// it to the active AstarPath instance.
	/// </summary>
	void UpdateGraphs(int torIndex, bool open) {
		GraphUpdateObject obj = new GraphUpdateObject(tor_bounds[torIndex]);
		int tag = open
			? tagOpen
			: tagClosed;
		if (tag > 31) {
			Debug.LogError("Invalid Tag");
			return;
		}
		obj.modifyTag = true;
		obj.setTag = tag;
		
		AstarPath.active.UpdateGraphs(obj);
	}
	
	/// <summary>
	/// Open gates are retagged before closed ones, then every old status is synced, so transitions
	/// to OPENING or CLOSING are recorded without any graph update.
	/// </summary>
	void UpdateWalkability() {
        for (int i = 0; i < MAX_TORE; ++i)
        {
			if ((tor_status[i] != tor_status_old[i]) && (tor_status[i] == TOR_OPEN)) {
				UpdateGraphs(i, true);
			}
        }
        for (int i = 0; i < MAX_TORE; ++i)
        {
			if ((tor_status[i] != tor_status_old[i]) && (tor_status[i] == TOR_CLOSED)) {
				UpdateGraphs(i, false);
			}
        }
        for (int i = 0; i < MAX_TORE; ++i)
        {
            tor_status_old[i] = tor_status[i];
        }
	}
}
