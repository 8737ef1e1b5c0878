/*
 * Lights up the parent door while a thief or the host is inside this trigger. It swaps the
 * parent's material and records the door in GameManager's lists. Thieves are counted in
 * playerNear, so the door lights on the first entry and is restored only when the count returns to
 * zero. The host lights and restores the door on each enter and exit. A caught or held thief does
 * not light it.
 */
using System.Collections.Generic;
using UnityEngine;

public class HighlightDetector : MonoBehaviour
{
    bool highted = false;
    public bool isCloset;
    /// <summary>
    /// Counts only non-trigger thief colliders on entry; each thief exit lowers it, but never below
    /// zero.
    /// </summary>
    public int playerNear = 0;
    GameObject Door;


    MeshRenderer doorMeshRen;


    // Start is called before the first frame update
    void Start()
    {
        doorMeshRen = GetComponentInParent<MeshRenderer>();
        Door = transform.parent.gameObject;
    }

    void Update()
    {


    }


    void OnTriggerEnter(Collider other)
    {

        if (GameManager.gm.IsThief(other.transform)) {
            // Checked before the increment, so only an entry into an empty zone can light the
            // door.
            if (playerNear == 0) {
                hightLightDoor(other);

            }
            if (!other.isTrigger) {
                playerNear++;
            }

        }

        if (GameManager.gm.IsHost(other.transform)) {
            hightLightDoorByHost();

        }
    }

    void OnTriggerExit(Collider other)
    {
        if (GameManager.gm.IsThief(other.transform)) {

            if (playerNear > 0) {
                playerNear--;
            }
            if (playerNear == 0) {
                changeBackDoor();
            }
        }
        if (GameManager.gm.IsHost(other.transform)) {
            changeBackDoorByHost();
        }


    }

    void hightLightDoor(Collider other)
    {
        if (other.GetComponent<PlayerManagement>() == null) {
            return;
        }


        if (other.GetComponent<PlayerManagement>().isCaught
            || other.GetComponent<PlayerManagement>().isHolded) {
            return;
        }

        // The material check keeps the same door from being added to the thief list twice.
        if (doorMeshRen.material != GameManager.gm.hightedDoorMaterial) {
            doorMeshRen.material = GameManager.gm.hightedDoorMaterial;
            GameManager.gm.hightLightedDoors.Add(Door);
        }
    }

    void hightLightDoorByHost()
    {

        // to not overlap 检查renderer
        if (doorMeshRen.material != GameManager.gm.hightedDoorMaterial) {
            // to not add colliders to the list multiple times
            doorMeshRen.material = GameManager.gm.hightedDoorMaterial;
            GameManager.gm.hightLightedDoorsSeenByHost.Add(Door);
        }
    }

    void changeBackDoor()
    {
        if (doorMeshRen.material != GameManager.gm.DoorMaterial) {
            doorMeshRen.material = GameManager.gm.DoorMaterial;

            GameManager.gm.hightLightedDoors.Remove(Door);

        }
    }

    void changeBackDoorByHost()
    {
        if (doorMeshRen.material != GameManager.gm.DoorMaterial) {
            doorMeshRen.material = GameManager.gm.DoorMaterial;

            GameManager.gm.hightLightedDoorsSeenByHost.Remove(Door);

        }
    }
}
