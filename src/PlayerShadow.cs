/*
 * Drives the player's shadow model by showing one of two shadow objects, chosen by
 * GameGlobals.abcschutz. It plays an idle, walk or run clip on that object according to how far
 * the player moved since the previous frame. Update also keeps this object from sinking below the
 * ground and, while GameGlobals.checkPlayerExitPos is set, snaps it back to a stored exit
 * position. Awake finds both shadows as children of the object named "Player", and OnEnable resets
 * the walk state and picks the shadow. Update keeps lastPosition current, so each distance check
 * measures one frame of movement.
 */
using UnityEngine;

public class PlayerShadow : MonoBehaviour {

    private GameObject shadowNormal;
    private GameObject shadowABC;
    private Animation shadowAnimNormal;
    private Animation shadowAnimABC;

    /// <summary>
    /// True while a walk or run clip should play; it changes only when the movement in one frame
    /// crosses the 0.01 threshold.
    /// </summary>
    private bool walk;
    private Vector3 lastPosition;
    private GameObject player;
    private bool lastStateABC;
    private bool lastPlayerRunning;

	private void Awake() {
        player = GameObject.Find("Player");
        shadowNormal = player.transform.Find("SpielerSchatten").gameObject;
        shadowABC = player.transform.Find("SpielerSchattenSchutzanzug").gameObject;
        shadowAnimNormal = shadowNormal.GetComponent<Animation>();
        shadowAnimABC = shadowABC.GetComponent<Animation>();
	}
	
    private void OnEnable()
    {
        walk = false;
        lastPlayerRunning = false;
        // Clears any clip left over from before the disable and takes the current position as the
        // baseline, so the first Update after enabling sees no movement.
        shadowAnimNormal.Stop();
        shadowAnimABC.Stop();
        lastPosition = player.transform.position;
        shadowNormal.SetActiveRecursively(!GameGlobals.abcschutz);
        shadowABC.SetActiveRecursively(GameGlobals.abcschutz);

        lastStateABC = GameGlobals.abcschutz;
    }

    private void Update()
    {
        //Für den Fall, das der Spieler in den Boden abdriftet:
        if (gameObject.transform.position.y < 0.3f)
        {
            // Any y below 0.3 is lifted to 1, while x and z are kept.
            gameObject.transform.position = new Vector3(
                gameObject.transform.position.x,
                1,
                gameObject.transform.position.z
            );
        }        

        //Check ob der Player am Ende im falschen Biom teleportiert wurde x.x
        if (GameGlobals.checkPlayerExitPos)
        {
            // Runs each frame until checkPlayerExitPosTimer counts down to zero; a position 10 or
            // more units from the saved exit point is replaced by the saved position and rotation.
            if (Vector3.Distance(gameObject.transform.position, GameGlobals.lastSavePlayerExitPos) >= 10.0f)
            {
               gameObject.transform.position = GameGlobals.lastSavePlayerExitPos;
               gameObject.transform.rotation = GameGlobals.lastSavePlayerExitRot;

               Debug.Log("Player Position has been reseted");
            }
            GameGlobals.checkPlayerExitPosTimer -= Time.deltaTime;
            if (GameGlobals.checkPlayerExitPosTimer <= 0.0f)
            {
                GameGlobals.checkPlayerExitPos = false;
            }
        }

        // The suit flag is compared with the last value seen, so the shadow objects are swapped
        // only when it changes and not every frame.
        if(GameGlobals.abcschutz != lastStateABC)
        {
            if(GameGlobals.abcschutz)
            {
                shadowNormal.SetActiveRecursively(false);
                shadowABC.SetActiveRecursively(true);
            }
            else
            {
                shadowNormal.SetActiveRecursively(true);
                shadowABC.SetActiveRecursively(false);
            }

            lastStateABC = GameGlobals.abcschutz;
        }

        // ohne ABC-Schutz
        if (!GameGlobals.abcschutz)
        {
            // On a ladder or in the basket the baseline is moved to the current position, so the
            // distance below is zero and the shadow is treated as standing.
            if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.AUF_LEITER || GameGlobals.player_mode == GameGlobals.PLAYER_MODE.IM_KORB)
            {
                lastPosition = player.transform.position;
            }

            if (walk)
            {
                if (Vector3.Distance(player.transform.position, lastPosition) < 0.01f)
                {
                    walk = false;
                    shadowAnimNormal.Stop();
                    shadowAnimNormal.Play("arbeitsanzug_idle_stand");
                }
                else
                {
                    // Switching between walking and running stops the clip, so the isPlaying
                    // checks below start the other clip in the same frame.
                    if (lastPlayerRunning != GameGlobals.playerRunning)
                    {
                        lastPlayerRunning = GameGlobals.playerRunning;
                        shadowAnimNormal.Stop();
                    }

                    if (!GameGlobals.playerRunning)
                    {
                        if (!shadowAnimNormal.isPlaying) { shadowAnimNormal.Play("arbeitsanzug_walk1"); }
                    }
                    else
                    {
                        if (!shadowAnimNormal.isPlaying) { shadowAnimNormal.Play("arbeitsanzug_run"); }
                    }
                }
            }
            else if (Vector3.Distance(player.transform.position, lastPosition) >= 0.01f)
            {
                walk = true;
                shadowAnimNormal.Stop();
                if (!GameGlobals.playerRunning)
                {
                    shadowAnimNormal.Play("arbeitsanzug_walk1");
                }
                else
                {
                    shadowAnimNormal.Play("arbeitsanzug_run");
                }
            }
            else if (!shadowAnimNormal.isPlaying)
            {
                shadowAnimNormal.Play("arbeitsanzug_idle_stand");
            }

        }
        else
        {
            // The suit shadow uses only the walk and idle clips here, and playerRunning is not
            // checked.
            if (GameGlobals.player_mode == GameGlobals.PLAYER_MODE.AUF_LEITER || GameGlobals.player_mode == GameGlobals.PLAYER_MODE.IM_KORB)
            {
                lastPosition = player.transform.position;
            }

            if (walk)
            {
                if (Vector3.Distance(player.transform.position, lastPosition) < 0.01f)
                {
                    walk = false;
                    shadowAnimABC.Stop();
                    shadowAnimABC.Play("arbeitsanzug_idle_stand");
                }
                else
                {
                    if (!shadowAnimABC.isPlaying) { shadowAnimABC.Play("arbeitsanzug_walk1"); }
                }
            }
            else if (Vector3.Distance(player.transform.position, lastPosition) >= 0.01f)
            {
                walk = true;
                shadowAnimABC.Stop();
                shadowAnimABC.Play("arbeitsanzug_walk1");
            }
            else if (!shadowAnimABC.isPlaying)
            {
                shadowAnimABC.Play("arbeitsanzug_idle_stand");
            }
        }

        // Stored after all the checks, so the next frame compares against this frame's position;
        // for example, moving 0.005 units in one frame counts as standing.
        lastPosition = player.transform.position; 
    }
}
