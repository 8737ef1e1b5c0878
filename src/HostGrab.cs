/*
 * Lets the host pick up a thief by holding Action3 while inside its trigger. PickUp marks the hold
 * at once, waits about 0.2 s, slows the host and parents the thief in front of it; HostDropThief
 * reverses this.
 */
using UnityEngine;
using System.Collections;
using InControl;

public class HostGrab : MonoBehaviour {

    private int playerNum;
    private PlayerManagement pm;
    InputDevice inputDevice;
    // Use this for initialization
    void Start () {
        pm = GetComponent<PlayerManagement>();
        playerNum = pm.playerNum;
        inputDevice = InputManager.Devices[playerNum];
    }

    // Update is called once per frame
    void Update () {
    }

    void OnTriggerStay(Collider col)
    {
        if (inputDevice.Action3.IsPressed)
        {
            if (col.gameObject.tag == "Thief11" || col.gameObject.tag == "Thief12")
            {
                Debug.Log("host grap on trigger stay");
                // The hold is set at the very start of PickUp, so later trigger steps during the
                // wait don't start a second pickup.
                if (!GetComponent<PlayerManagement>().isHolded)
                {
                    StartCoroutine(PickUp(col));
                }
            }
        }
    }

    IEnumerator PickUp(Collider coll)
    {
        Debug.Log("pick up thief");
        float waitTime = 0.2f;
        GetComponent<PlayerManagement>().updateHold(true);
        while (waitTime > 0)
        {
            waitTime -= Time.deltaTime;
        yield return null;
        }
        pm.canUsePowerUp = false;
        gameObject.GetComponent<PlayerMovement>().scale = pm.speed / 1.2f;

            Vector3 faceDir = transform.forward;
            coll.transform.rotation = transform.rotation;

            // Places the thief at height 3.7, three units along the host's normalized forward.
            // Example: a host at (10, 0, 5) facing +z puts the thief at (10, 3.7, 8).
            coll.GetComponent<Transform>().position = new Vector3(this.gameObject.transform.position.x, 3.7f, this.gameObject.transform.position.z) + faceDir / Vector3.Magnitude(faceDir) * 3;

            pm.collectableWith = coll.gameObject;
            // Parenting makes the thief follow the host, and collectableWith is the object
            // HostDropThief later drops.
            coll.transform.parent = this.gameObject.transform;
    }
}
