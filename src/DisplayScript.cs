using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Turns on the second and third displays when connected, so the thief and host screens can each go
/// to their own monitor.
/// </summary>
public class DisplayScript : MonoBehaviour {

    

	// Use this for initialization
	void Start () {
        Debug.Log("displays connected: " + Display.displays.Length);

        if (Display.displays.Length > 1)
        {
            Display.displays[1].Activate();

        }
        if (Display.displays.Length > 2)
        {
            Display.displays[2].Activate();
        }


    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
