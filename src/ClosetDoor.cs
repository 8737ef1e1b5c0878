/*
 * Swings the Door child 90 degrees around this object's position in timed steps. It tracks whether
 * the door is open, whether it is moving, and which way it opened. A closed door opens inward when
 * operated from "Front" and outward from any other side. An open door always closes back the way
 * it opened, whichever side asks. open and close refuse while the door is moving or already in the
 * target state, set operating and play a sound, and the coroutine clears operating when it
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClosetDoor : MonoBehaviour {
    public bool opened = false;
    public bool operating = false;
    public Animator anim;
    /// <summary>
    /// 30 steps, each waiting 1/30/6 seconds, about 0.0056 s; since a wait lasts at least one
    /// frame, a swing takes about 30 frames.
    /// </summary>
    private int openDoorFrames = 30;
    private int rate = 6;
    private bool innerOpen = true;

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
    }


    // Update is called once per frame
    void Update () {
    }

    public void operateDoor(string FrontOrBack)
    {
        if (!opened)
        {
            if (FrontOrBack == "Front") open("In");
            else open("Out");
        }
        else
        {
            if (innerOpen) close("In");
            else close("Out");
        }
    }

    //-----------------------------------------HandleDoor---------------------------------
    public void open(string InOrOut) {
        if (operating || opened) return;
        operatingUpdate();
        if (InOrOut == "In")
        {
            StartCoroutine(OpenFromInside());
        }
        else
        {
            StartCoroutine(OpenFromOutside());
        }
    }

    public void close(string InOrOut) {
        if (operating || !opened) return;
        operatingUpdate();
        if (InOrOut == "In")
        {
            StartCoroutine(CloseFromInside());
        }
        else
        {
            StartCoroutine(CloseFromOutside());
        }

    }

    /// <summary>
    /// Returns -1 while moving, 1 when open and 0 when closed.
    /// </summary>
    public int getDoorState()
    {
        if (operating) return -1;
        else if (opened) return 1;
        else return 0;
    }

    private void openedUpdate()
    {
        operating = false;
        opened = true;
    }
    private void closedUpdate()
    {
        operating = false;
        opened = false;

    }
    private void operatingUpdate()
    {
        operating = true;
        // Chooses the sound from the state before the move, so opening plays the open sound.
        if (opened) SoundPlayer.sp.playCloseDoor(transform.position);
        else SoundPlayer.sp.playOpenDoor(transform.position);

    }
    //------------------------------------------------------------------------------------------------------
    IEnumerator OpenFromInside()
    {
        for (int i = 0; i < openDoorFrames; i++)
        {
            // -90/30 gives -3 degrees per step, which adds up to a quarter turn.
            transform.Find("Door").RotateAround(transform.position, Vector3.up, -90f / openDoorFrames);
            yield return new WaitForSeconds(1f / openDoorFrames / rate);
        }
        // Remembers the opening direction so operateDoor can close the door the same way.
        innerOpen = true;
        openedUpdate();
        yield return null;

    }

    IEnumerator OpenFromOutside()
    {
        for (int i = 0; i < openDoorFrames; i++)
        {
            transform.Find("Door").RotateAround(transform.position, Vector3.up, 90f / openDoorFrames);
            yield return new WaitForSeconds(1f / openDoorFrames / rate);
        }
        innerOpen = false;
        openedUpdate();
        yield return null;

    }
    IEnumerator CloseFromInside()
    {
        for (int i = 0; i < openDoorFrames; i++)
        {
            // Closing from inside turns +3 degrees per step, undoing the -90 of OpenFromInside.
            transform.Find("Door").RotateAround(transform.position, Vector3.up, 90f / openDoorFrames);
            yield return new WaitForSeconds(1f / openDoorFrames / rate);
        }
        closedUpdate();

        yield return null;

    }
    IEnumerator CloseFromOutside()
    {
        for (int i = 0; i < openDoorFrames; i++)
        {
            // Turns the opposite way to OpenFromOutside, bringing the door back to its start
            // angle.
            transform.Find("Door").RotateAround(transform.position, Vector3.up, -90f / openDoorFrames);
            yield return new WaitForSeconds(1f / openDoorFrames / rate);
        }
        closedUpdate();
        yield return null;

    }
}
