/*
 * Lets the host drop a thief it carries. A fresh press of Action4 while PlayerManagement reports a
 * held object starts DropDown. After a short wait, DropDown undoes what HostGrab's PickUp set:
 * speed, parent, physics, the hold flag and collectableWith.
 */
using UnityEngine;
using System.Collections;
using InControl;

public class HostDropThief : MonoBehaviour
{
    private int playerNum;
    public float nextPickUptime = 0.2f;
    private PlayerManagement pm;
    InputDevice inputDevice;

    void Start () {
        pm = GetComponent<PlayerManagement>();
        playerNum = pm.playerNum;
        inputDevice = InputManager.Devices[playerNum];
    }
	
    // Update is called once per frame
	void Update () {
	    // Y button goes down while holding an object: one drop a press, once the pickup has
	    // placed the thief
	    if (inputDevice.Action4.IsPressed && inputDevice.Action4.HasChanged && pm.isHolded && pm.collectableWith != null)
	    {
                StartCoroutine(DropDown(pm.collectableWith));
	    }

	}

    /// <summary>
    /// Waits about 0.2 s by counting down frame time; this is a fixed value, separate from
    /// nextPickUptime.
    /// </summary>
    IEnumerator DropDown(GameObject thief)
    {
        float waitTime = 0.2f;

        while (waitTime > 0)
        {
            waitTime -= Time.deltaTime;
            yield return null;
        }

        pm.canUsePowerUp = true;

        // Multiplying by 1.2 reverses the slowdown from PickUp's divide by 1.2.
        gameObject.GetComponent<PlayerMovement>().scale = pm.speed * 1.2f;
        thief.transform.parent = null;
        thief.GetComponent<Rigidbody>().isKinematic = false;
        thief.GetComponent<Rigidbody>().useGravity = true;
        thief.GetComponent<Collider>().isTrigger = false;
        GetComponent<PlayerManagement>().updateHold(false);
        thief.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
        pm.collectableWith = null;
        GetComponent<InteractiveButton>().setSprite();

        // The thief stays solid for nextPickUptime after release, then becomes a trigger again. A
        // thief still marked caught is frozen in place wherever it landed.
        yield return new WaitForSeconds(nextPickUptime);
        thief.GetComponent<Collider>().isTrigger = true;


        if (thief.GetComponent<PlayerManagement>().isCaught)
        {
            thief.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
    }

}
