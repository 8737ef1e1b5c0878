/*
 * Lobby where controllers 0, 1 and 2 toggle the host, thief1 and thief2 ready flags with Action1.
 * Each flag shows or hides its two text objects, and both ready indicators show only while all
 * three are set. IsPressed together with HasChanged reacts only on the frame the button goes down,
 * so holding it doesn't flicker the flag. Once everyone is ready, controller 0 stops toggling host
 * and its next press loads the game scene instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;
public class CharacterSelection : MonoBehaviour {
    public bool thief1;
    public bool thief2;
    public bool host;
    public GameObject thief1text1;
    public GameObject thief2text1;
    public GameObject hosttext1;
    public GameObject thief1text2;
    public GameObject thief2text2;
    public GameObject hosttext2;
    public GameObject ready1;
    public GameObject ready2;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
        // The roles as they stood before this frame's presses.
        bool allReady = host && thief1 && thief2;
        // Controller 0 can only toggle host while some role is unready; after that its button
        // starts the match.
        if(!host || !thief1 || !thief2)
        {
            if (InputManager.Devices[0].Action1.IsPressed&&InputManager.Devices[0].Action1.HasChanged)
            {
                host = !host;
                if (host)
                {
                    hosttext1.SetActive(true);
                    hosttext2.SetActive(true);
                }
                else
                {
                    hosttext1.SetActive(false);
                    hosttext2.SetActive(false);
                }

            }
        }
        // Thieves can still unready themselves after all three are set, which hides the indicators
        // and blocks the start.
        if (InputManager.Devices[1].Action1.IsPressed && InputManager.Devices[1].Action1.HasChanged)
        {
                thief1 = !thief1;
                if (thief1)
                {
                    thief1text1.SetActive(true);
                    thief1text2.SetActive(true);
                }
                else
                {
                    thief1text1.SetActive(false);
                    thief1text2.SetActive(false);
                }

        }

        if (InputManager.Devices[2].Action1.IsPressed && InputManager.Devices[2].Action1.HasChanged)
            {
                thief2 = !thief2;
                if (thief2)
                {
                    thief2text1.SetActive(true);
                    thief2text2.SetActive(true);
                }
                else
                {
                    thief2text1.SetActive(false);
                    thief2text2.SetActive(false);
                }

            }
        
        // Uses the flags after this frame's toggles, so the indicators react on the same frame.
        if(host&&thief1&&thief2)
        {
            ready1.SetActive(true);
            ready2.SetActive(true);
        }
        else
        {
            ready1.SetActive(false);
            ready2.SetActive(false);
        }
        // Controller 0 starts the match, but only with a press of its own after all three roles
        // are ready.
        if(allReady && host && thief1 && thief2 && InputManager.Devices[0].Action1.IsPressed && InputManager.Devices[0].Action1.HasChanged)
        {
            // allReady comes from the start of the frame, so the press that readies the last role
            // can't also start the match.
            SceneManager.LoadScene("GameScence");
        }
     
	}
}
