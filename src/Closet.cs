/*
 * At start, follows the Door/RotatorDoor/Door child path and marks the HighlightDetector found
 * under it as belonging to a closet. The public fields are not read here.
 */
using UnityEngine;

public class Closet : MonoBehaviour {
    public GameObject door;
    public GameObject frontDector;
    public GameObject innerDector;
    public bool empty;
    public bool doorClosed = true;


    // Use this for initialization
    void Start () {
        transform.Find("Door").Find("RotatorDoor").Find("Door").GetComponentInChildren<HighlightDetector>().isCloset = true;

    }
}
