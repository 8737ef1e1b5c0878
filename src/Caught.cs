using UnityEngine;

/// <summary>
/// Frees a caught player when they leave the room tagged BlackRoom.
/// </summary>
public class Caught : MonoBehaviour {
    

    // Use this for initialization
    void Start () {
		
	}


	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "BlackRoom" )
        {
            GetComponent<PlayerManagement>().saveMated();
        }
    }
}
