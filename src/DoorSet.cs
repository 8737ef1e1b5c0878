/*
 * Puts nineteen inspector door references into an array at Start and gives each door a new child
 * under its Rotator/Door path. Each child gets a HighlightDetector and a trigger box of 7 by 4.7
 * by 7 centred 1.8 units up.
 */
using UnityEngine;

public class DoorSet : MonoBehaviour {
    public GameObject d1;
    public GameObject d2;
    public GameObject d3;
    public GameObject d4;
    public GameObject d5;
    public GameObject d6;
    public GameObject d7;
    public GameObject d8;
    public GameObject d9;
    public GameObject d10;
    public GameObject d11;
    public GameObject d12;
    public GameObject d13;
    public GameObject d14;
    public GameObject d15;
    public GameObject d16;
    public GameObject d17;
    public GameObject d18;
    public GameObject d19;


    /// <summary>
    /// Holds d1 to d19 at indexes 0 to 18.
    /// </summary>
    private GameObject[] doors = new GameObject[19];

    // Use this for initialization
    void Start () {
        doors[0] = d1;
        doors[1] = d2;
        doors[2] = d3;
        doors[3] = d4;
        doors[4] = d5;
        doors[5] = d6;
        doors[6] = d7;
        doors[7] = d8;
        doors[8] = d9;
        doors[9] = d10;
        doors[10] = d11;
        doors[11] = d12;
        doors[12] = d13;
        doors[13] = d14;
        doors[14] = d15;
        doors[15] = d16;
        doors[16] = d17;
        doors[17] = d18;
        doors[18] = d19;
        // Every field must be assigned and have the Rotator/Door path, since each entry is
        // dereferenced.
        foreach (GameObject door in doors)
        {
            GameObject toAdd = new GameObject();
            toAdd.transform.SetParent(door.transform.Find("Rotator").Find("Door"));
            // Identity local position, rotation and scale place the box in the door's own space,
            // so it moves and scales with the door.
            toAdd.transform.localPosition = Vector3.zero;
            toAdd.transform.localRotation = Quaternion.identity;
            toAdd.transform.localScale = Vector3.one;
            toAdd.AddComponent<HighlightDetector>();
            toAdd.AddComponent<BoxCollider>();
            // A trigger detects overlaps without blocking movement through the doorway.
            toAdd.GetComponent<BoxCollider>().isTrigger = true;
            toAdd.GetComponent<BoxCollider>().size = new Vector3(7f, 4.7f, 7f);
            toAdd.GetComponent<BoxCollider>().center = new Vector3(0f, 1.8f, 0f);
        }
        
    }
}
