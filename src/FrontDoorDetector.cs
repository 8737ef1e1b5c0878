/*
 * Opens or closes a door through its ClosetDoor component. It passes "Back" when a
 * HighlightDetector under the same parent marks the door as a closet, and "Front" otherwise,
 * looking that detector up again on every call.
 */
using UnityEngine;

public class FrontDoorDetector : MonoBehaviour
{

    public GameObject rotatorDoor;
    private HighlightDetector hd;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void operateDoor()
    {
        hd = transform.parent.GetComponentInChildren<HighlightDetector>();
        if (hd != null && hd.isCloset) {
            rotatorDoor.GetComponent<ClosetDoor>().operateDoor("Back");
        } else {
            rotatorDoor.GetComponent<ClosetDoor>().operateDoor("Front");
        }
    }

}
