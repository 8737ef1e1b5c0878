/*
 * Turns a caught thief into a ghost that must reach the gravestone before it can be saved.
 * ActivateGhostState records the catch point and starts a coroutine. After transitionDelay, the
 * coroutine puts the body at that point and moves it kinematically toward a spot beside the
 * gravestone on each physics step. The loop ends when saveAble is set, either by GraveStone's
 * trigger or, in the tutorial, by exact arrival; physics and the lighting child then come back.
 * DeActivateGhostState moves the object toward a parking spot far below the level and resets the
 * flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GhostState : MonoBehaviour
{
    public bool isCaught;
    public bool ghostState;
    public bool saveAble;
    public GameObject graveStone;
    public GameObject GhostBody;

    public PlayerManagement pm;
    public GameObject ghostModel;
    public GameObject humanModel;
    public float transitionDelay = 2f;
    public float flySpeed = 10f;
    public string ghostModelName = "GhostState";
    public string humanModelName = "DarkElf";
    public bool notToGraveStone;

    /// <summary>
    /// Target beside the gravestone: its x, two units toward negative z from it, at the height of
    /// the catch point.
    /// </summary>
    Vector3 endPos = Vector3.zero;
    /// <summary>
    /// Parking spot far below the level where the object waits while not in use; Start moves it
    /// there.
    /// </summary>
    Vector3 IDLEpos = new Vector3(0f, -100f, 0f);
    Vector3 humanPos = Vector3.zero;
    // Start is called before the first frame update
    void Start()
    {
        graveStone = GraveStone.graveStone.gameObject;
        pm = GetComponent<PlayerManagement>();
        ghostModel = transform.Find(ghostModelName).gameObject;

        humanModel = transform.Find(humanModelName).gameObject;
        if (pm == null || ghostModel == null) {
            Debug.Log("Error, player has not PM attached");
        }

        endPos = graveStone.transform.position;
        endPos.y = transform.position.y;
        endPos.z = graveStone.transform.position.z - 2f;
        this.transform.position = IDLEpos;
        GhostBody = transform.Find("GhostState").gameObject;

    }

    // Update is called once per frame
    void Update()
    {
        // Plays the sprint-jump animation on the ghost model while the body moves, and the idle
        // animation otherwise.
        if(GetComponent<Rigidbody>().velocity.magnitude > 0) {
            if(GhostBody != null) {
                GhostBody.GetComponent<ButtonFunction>().SprintJump();
            }
        } else {
            if(GhostBody != null) {
                GhostBody.GetComponent<ButtonFunction>().Idle();
            }
        }
        if (!ghostState && GetComponent<InteractiveButton>() != null) {
            GetComponent<InteractiveButton>().setSprite(null);
        }
    }

    private void humanToGhost()
    {
        StartCoroutine(delayTransition());
    }

    private void ghosToHuman()
    {
        // MoveTowards with a step of 100 moves the object at most 100 units toward the parking
        // spot.
        this.transform.position = Vector3.MoveTowards(transform.position, IDLEpos, 100);
        Debug.Log("ghost button");
        if (GetComponent<InteractiveButton>() != null) {
            GetComponent<InteractiveButton>().setSprite(null);
        }

        saveAble = false;
        ghostState = false;
        setLighting(false);
    }

    private IEnumerator delayTransition()
    {
        ghostState = true;
        yield return new WaitForSeconds(transitionDelay);
        this.transform.position = humanPos; // before fly, chaneg state and position
        this.GetComponent<Rigidbody>().isKinematic = true;
        // Runs once per physics step, moving flySpeed times Time.deltaTime each time; with the
        // default speed of 10 and a deltaTime of 0.02 that is 0.2 units.
        while (!saveAble) {
            flyToGraveStone();
            if(TutorialControl.tc != null)
            {
                checkTutorialArrival();
            }
            yield return new WaitForFixedUpdate();
        }
        this.GetComponent<Rigidbody>().isKinematic = false;
        setLighting(true);

    }
    private void checkTutorialArrival()
    {
        // Exact equality works here because MoveTowards returns endPos itself once the target is
        // within one step.
        if(this.transform.position == endPos)
        {
            setSaveAble(true);
        }
    }
    private void flyToGraveStone()
    {
        float distPerFrame = flySpeed * Time.deltaTime;
        updateEndPos(humanPos);

        transform.position = Vector3.MoveTowards(transform.position, endPos, distPerFrame);
    }

    public void setSaveAble(bool save)
    {
        saveAble = save;
    }

    public void ActivateGhostState(Vector3 position)
    {
        Debug.Log("Ghost active");
        if (isCaught) {  // prevent double catch
            return;
        }
        updateEndPos(position);
        var tmp = position;
        // Placed at the catch point's x and z but at the parking depth until the transition delay
        // ends.
        tmp.y = IDLEpos.y;
        transform.position = tmp;
        humanPos = position;
        isCaught = true;
        humanToGhost();
    }

    public void DeActivateGhostState()
    {
        Debug.Log("Ghost deactive");
        if (!isCaught) {
            return;
        }

        isCaught = false;
        ghosToHuman();
    }

    void setLighting(bool open)
    {
        if (open) {
            transform.Find("Lighting").gameObject.SetActive(true);
        } else {
            transform.Find("Lighting").gameObject.SetActive(false);
        }
    }

    void updateEndPos(Vector3 position)
    {
        if (!notToGraveStone) {
            endPos.y = position.y;
            endPos.x = GraveStone.graveStone.transform.position.x;
            endPos.z = GraveStone.graveStone.transform.position.z - 2f;
        } else {
            endPos.y = position.y;
            // With notToGraveStone set, the target is the fixed point x 9, z 2 instead of the
            // gravestone.
            endPos.x = 9f;
            endPos.z = 2f;
        }
    }
}
