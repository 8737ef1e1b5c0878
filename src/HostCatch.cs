/*
 * Handles the host catching a thief by collision. A touch from a non-ghost thief, when the host
 * may catch and the thief is not already caught, starts the catched coroutine. That coroutine
 * freezes both players for punchTime, marks the thief caught and makes it drop any gold.
 * Black-room triggers switch the host's catch permission off and back on, and touching a catchable
 * thief or a "Powder" object ends the host's invisibility.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HostCatch : MonoBehaviour
{
    public float punchTime = 2;
    public AudioClip fightSound;

    // Black rooms
    public GameObject blackRoom1;
    public GameObject blackRoom2;
    public GameObject blackRoom3;
    public GameObject blackRoom4;

    private PlayerManagement pm;
    private AudioSource audioSource;
    // Use this for initialization
    void Start() {
        pm = GetComponent<PlayerManagement>();
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Invisibility ends here only when a catch actually starts or the host hits powder. A touch
    /// with a thief that can't be caught leaves it on.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (GameManager.gm.IsThief(other.transform) && !GameManager.gm.IsThiefGhost(other.transform))
        {
            if (pm.getCanCatch() && !other.gameObject.GetComponent<PlayerManagement>().getIsCaught())
            {
                StartCoroutine(catched(other.gameObject));
                checkInvisibility();
            }
        } else if (other.gameObject.tag == "Powder") {
            checkInvisibility();
        }
    }

    /// <summary>
    /// Set on every physics step while inside, so catching stays blocked for the whole stay;
    /// OnTriggerExit restores it.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "BlackRoom")
        {
            pm.updateCanCatch(false);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "BlackRoom")
        {
            Debug.Log("Exit");
            pm.updateCanCatch(true);
        }
    }

    IEnumerator catched(GameObject thief)
    {
        
        audioSource.PlayOneShot(fightSound, 1f);
        pm.disable();
        PlayerManagement thiefpm = thief.GetComponent<PlayerManagement>();
        Rigidbody thiefRgbd = thief.GetComponent<Rigidbody>();
        thiefpm.disable();
        thiefpm.updateIsCaught(true);
        // The thief becomes a kinematic, gravity-free trigger with every axis frozen, so it stays
        // where it was caught and no longer pushes other players.
        thief.GetComponent<Collider>().isTrigger = true;
        thiefRgbd.isKinematic = true;
        thiefRgbd.useGravity = false;
        thiefRgbd.constraints = RigidbodyConstraints.FreezeAll;
        pm.setCatching(true);
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

        yield return new WaitForSeconds(punchTime);

        pm.setCatching(false);
        // The host gets movement back after the punch but stays locked in rotation and height.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;

        pm.enable();

        thiefpm.lighting.SetActive(false);

        // Drop the special item
        if (thiefpm.getHoldGold())
        {
            // Each child carrying a gold component triggers DropDownCollectables, then goes back
            // to its getPos position under the ItemSet object.
            for (int i = 0; i < thief.transform.childCount; i++)
            {
                GameObject item = thief.transform.GetChild(i).gameObject;
                if (item.GetComponent<gold>() != null)
                {
                    thief.GetComponent<DropDownCollectable>().DropDownCollectables();
                    item.transform.position = item.GetComponent<gold>().getPos();
                    item.transform.parent = GameObject.Find("ItemSet").transform;
                }
            }
        }

        // Cleared whether or not any gold child was found.
        thiefpm.updateHoldGold(false);
    }

    /// <summary>
    /// Does nothing unless the host is invisible. Otherwise it moves the host model's hierarchy
    /// back to layer 0 (Unity's Default layer), sets its material to opaque blue and clears the
    /// flag.
    /// </summary>
    void checkInvisibility()
    {
        if (pm.getInvisible())
        {
            GetComponent<PlayerMovement>().SetLayerRecursively(transform.Find("BlockyAnimated2").gameObject, 0);
            MeshRenderer hostMesh = GetComponent<MeshRenderer>();
            Color col = hostMesh.material.color;
            Debug.Log(col);
            col = new Color(0f, 0f, 1f, 1f);
            hostMesh.material.color = col;

            pm.updateInvisible(false);
        }
    }
}
