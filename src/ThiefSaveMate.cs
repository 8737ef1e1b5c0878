/*
 * Lets a free thief rescue a caught teammate by staying in contact for five seconds. Collision
 * callbacks start the SaveMate coroutine when isSavableMate passes and no rescue is running.
 * Leaving contact with that same mate sets the interrupt flag, which ends the countdown without
 * freeing anyone. Both outcomes reset the progress bar and allow a new rescue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThiefSaveMate : MonoBehaviour
{
    public GameObject saveCountDownUI;
    private int playerNum;
    private PlayerManagement pm;
    private InControl.InputDevice inputDevice;

    private bool isinterrupt;
    private bool isStarted;
    private int savingMateAroundMe;
    private GameObject savingMate;

    // Use this for initialization
    void Start()
    {
        pm = GetComponent<PlayerManagement>();
        playerNum = pm.playerNum;
        isStarted = false;
        // Indexes the InControl device list by player number, so at least playerNum + 1 devices
        // must be connected when Start runs.
        inputDevice = InControl.InputManager.Devices[playerNum];
    }

    private void OnCollisionEnter(Collision collision)
    {
        //when collide a thief, know which thief is collided. 
        if (isSavableMate(collision) && !isStarted)
        {
            StartCoroutine(SaveMate(collision.gameObject));
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        // The stay callback also starts a rescue when contact already exists, for example after an
        // earlier attempt has ended while the two still touch.
        if (isSavableMate(collision) && !isStarted)
        {
            StartCoroutine(SaveMate(collision.gameObject));
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (isSavableMate(collision))
        {
            if (isStarted && collision.gameObject == savingMate)
            {
                isinterrupt = true;
            }
            Debug.Log("Thief11 leave 12");
        }
    }

    private IEnumerator SaveMate(GameObject go)
    {
        isStarted = true;
        Debug.Log("Start save mate I am: " + gameObject.name);
        float waitTime = 5.0f;
        isinterrupt = false;

        Rigidbody goRgbd = go.GetComponent<Rigidbody>();
        savingMate = go;

        while (waitTime > 0 && !isinterrupt)
        {
            //progress bar increase
            saveCountDownUI.GetComponent<TimeCountBar>().setTimeBar(5.0f - waitTime, 5.0f);
            if (isinterrupt)
            {
                break;
            }

            waitTime -= Time.deltaTime;
            yield return null;
        }

        if (!isinterrupt)
        {
            go.GetComponent<PlayerManagement>().saveMated();
            go.GetComponent<PlayerManagement>().lighting.SetActive(true);
            // The rescued mate gets normal physics back: it is moved by forces and affected by
            // gravity, its height and rotation are frozen, and its collider is solid again.
            goRgbd.isKinematic = false;
            goRgbd.useGravity = true;
            goRgbd.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
            go.GetComponent<Collider>().isTrigger = false;
            if (TutorialControl.tc != null)
            {
                TutorialControl.tc.thiefSave = true;
            }
            SoundPlayer.sp.playsavedMate(transform.position);
        }
        saveCountDownUI.GetComponent<TimeCountBar>().setTimeBar(0.0f, 5.0f);
        isStarted = false;
        Debug.Log("end save mate");
    }

    private bool isSavableMate(Collision collision)
    {
        if (GameManager.gm != null)
        {
            // A rescue needs both objects to be thieves, this thief to have no parent, the two to
            // be different objects and the other thief to be caught; with no GameManager a rescue
            // never starts.
            return GameManager.gm.IsThief(collision.transform) && 
                GameManager.gm.IsThief(transform) && 
                transform.parent == null && 
                this.gameObject != collision.gameObject && 
                collision.gameObject.GetComponent<PlayerManagement>().getIsCaught();
        } else
        {
            return false;
        }
    }
}
