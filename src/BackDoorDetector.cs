/*
 * Passes "Back" to the linked door's ClosetDoor so it swings from the back side.
 */
using UnityEngine;

public class BackDoorDetector : MonoBehaviour {
    public GameObject rotatorDoor;

    public void operateDoor()
    {
        rotatorDoor.GetComponent<ClosetDoor>().operateDoor("Back");
    }
}
