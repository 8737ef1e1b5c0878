/*
 * Lets a player operate a door while inside its detector trigger and pressing Action3, unless the
 * player is caught. It calls the front or back detector's own operateDoor, chosen by the
 * detector's name. When a tutorial controller exists, it also sets the controller's door-opened
 * flags according to the player's tag.
 */
using UnityEngine;

using InControl;
public class OpenDoor : MonoBehaviour {
    public int playerNum = 0;

    PlayerManagement pm;
    InputDevice inputDevice;
    // Use this for initialization
    void Start () {
        pm = GetComponent<PlayerManagement>();
        // The device index comes from PlayerManagement's playerNum, not from this component's
        // playerNum field.
        inputDevice = InputManager.Devices[pm.playerNum];
    }
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Runs on every physics step inside the trigger, so operateDoor may be called on several
    /// consecutive steps while the button stays held.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Door"))
        {
            if (inputDevice.Action3 && !pm.getIsCaught())
            {
                if (other.gameObject.name == "FrontDetector")
                {
                    other.GetComponent<FrontDoorDetector>().operateDoor();
                    if (TutorialControl.tc != null)
                    {
                        // Through the front detector, the host counts only once tc.invied is set,
                        // and each thief only once its own move flag is set. Either thief's door
                        // sets both thieves' flags.
                        if (this.tag == "Host" && TutorialControl.tc.invied == true)
                        {
                            TutorialControl.tc.ghostOpenDoor = true;
                        }
                        if (this.tag == "Thief11" && TutorialControl.tc.thief1move == true)
                        {
                            TutorialControl.tc.thief1OpenDoor = true;
                            TutorialControl.tc.thief2OpenDoor = true;
                        }
                        if (this.tag == "Thief12" && TutorialControl.tc.thief2move == true)
                        {
                            TutorialControl.tc.thief1OpenDoor = true;
                            TutorialControl.tc.thief2OpenDoor = true;
                        }
                    }
                }
                else if (other.gameObject.name == "BackDetector")
                {
                    // The back detector sets the same flags without any of the tutorial
                    // preconditions.
                    other.GetComponent<BackDoorDetector>().operateDoor();
                    if (TutorialControl.tc != null)
                    {
                        if (this.tag == "Host")
                        {
                            TutorialControl.tc.ghostOpenDoor = true;
                        }
                        if (this.tag == "Thief11")
                        {
                            TutorialControl.tc.thief1OpenDoor = true;
                            TutorialControl.tc.thief2OpenDoor = true;
                        }
                        if (this.tag == "Thief12")
                        {
                            TutorialControl.tc.thief1OpenDoor = true;
                            TutorialControl.tc.thief2OpenDoor = true;
                        }
                    }
                }
            }
        }
    }
}
