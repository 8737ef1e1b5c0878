/*
 * Runs the tutorial for the robbers, on devices 1 and 2, and the ghost, on device 0, as two step
 * chains polled from Update. Once both trucks stop, the robbers spawn frozen and scripted lines
 * type out; an A press moves to the next line. Control then returns and instructions follow. Each
 * step completes when its flags are set: nextThiefInstruc or nextGhostInstruc marks it done, waits
 * instrucWaitTime, then shows the next text. When both sides finish, the canvases close, both
 * cameras fade out and GameScence loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialControl : MonoBehaviour
{
    public static TutorialControl tc = null;

    public GameObject truck1, truck2, thief1, thief2, hostDisplay, thiefTutorialGhost;
    public GameObject thiefCamera, hostCamera, thiefCanvas, hostCanvas, hostCanvas1;
    public Sprite aButton, bButton, xButton, yButton;

    public bool thiefFinished = false, ghostFinished = false;
    public GameObject thiefWaitingText, ghostWaitingText;
    public GameObject thief1TalkPanel, thief2TalkPanel;
    public Text thief1TalkText, thief2TalkText;
    public Image thief1Image, thief2Image;
    /// <summary>
    /// Seconds between finishing a step and showing the next instruction, on both sides.
    /// </summary>
    public float instrucWaitTime = 2f;

    public GameObject instructionPanel;
    public Text instructionText;
    public Image instructionImage;

    public GameObject thiefRoom, arrow;
    private List<string> dialogList = new List<string>();
    public bool spawned;
    //dialog
    public bool diagNext, diagFullDisplay;
    /// <summary>
    /// Flags with 1 or 2 mark that robber's part of a step. thiefmoved, thiefOpenDoor,
    /// thiefSwitchLight, thiefScore and thiefSaved mark the shared step done, and thiefSave alone
    /// triggers the last step.
    /// </summary>
    public bool thief1move, thief2move, thiefmoved,
        thief1OpenDoor, thief2OpenDoor, thiefOpenDoor,
        thief1SwitchLight, thief2SwitchLight, thiefSwitchLight,
        thief1Score, thief2Score, thiefScore,
        thiefSave, thiefSaved;
    /// <summary>
    /// instructionCount starts at -1 and becomes 0 when the dialogue ends, so instruc's first call
    /// shows the text that follows the move step.
    /// </summary>
    public int diagCount, instructionCount = -1;

    //ghost
    public GameObject ghost, ghostPanel, ghostIntructionPanel, ghostRoom;
    public GameObject thiefGhost_GhostTutorial;
    public Text ghostText, ghostInstructionText;
    public Image ghostImage, ghostInstructionImage;
    private List<string> ghostDiagList = new List<string>();
    public bool ghostDiagNext;
    public int ghostDiagCount, ghostInstrucCount = -1;
    public bool ghostDiagFullDisplay;
    /// <summary>
    /// Each ghost action flag pairs with a done flag (ghostmoved, invied, switchLighted,
    /// ghostOpenDoored, ghostCatched) that nextGhostInstruc sets.
    /// </summary>
    public bool ghostmove, ghostmoved, invi, invied,
        switchLight, switchLighted, ghostOpenDoor, ghostOpenDoored,
        ghostCatch, ghostCatched;
    void Awake()
    {
        // The first instance fills tc; a later one destroys its own game object and still assigns
        // itself to tc.
        if (tc == null)
            tc = this;
        else if (tc != this)
        {
            Destroy(gameObject);
            tc = this;
        }
    }

    // Use this for initialization
    void Start()
    {

        dialogList.Add("Greedy Robber: I heard there are lots of treasure here.");
        dialogList.Add("Coward robber: But I heard there's also a ghost guarding the treasure. The ghost also has invisibility power I can feel it's around me, my hand is trembling !!!");
		dialogList.Add ("Both: wow!!!");
        dialogList.Add("Greedy Robber: Nothing ventured nothing gained !! Get those treasures and load them to our trucks. Just don't get caught.");
        dialogList.Add("Coward robber: I'm new. I don't know how to...");
        dialogList.Add("Greedy Robber: Don't worry. I'll teach you.");

        ghostDiagList.Add("Super Evil Ghost: Hi buddy, my job is to caught all thieves or protect my gold chest until my super evil rite finish");
        ghostDiagList.Add("Super Evil Ghost: Unfortunately, I sprained my super evil ankle last week in a super evil ghost soccer match. Those thieves run faster than me now and I must outflank them");
        ghostDiagList.Add("Super Evil Ghost: I must not expose myself and catch them by using my super evil strategy, before that, Let me remind myself some basic super evil control operation!");

        // The ghost cannot be controlled until ghostDiag reaches its end.
        ghost.GetComponent<PlayerManagement>().disable();
    }

    // Update is called once per frame
    void Update()
    {
        // spawned keeps this to one spawn, and diagNext then starts the first dialogue line.
        if (truck1.GetComponent<TruckTutorial>().stopped() &&
            truck2.GetComponent<TruckTutorial>().stopped() && !spawned)
        {
            spawn();
            diagNext = true;

        }

        if (diagNext)
        {
            // playDialogue clears diagNext before its first yield, and StartCoroutine runs that
            // part at once, so each line starts only one coroutine.
            diag();
        }

        // The light and score steps are flagged for both robbers at once, from the shared room
        // light and either truck's score.
        if (thiefOpenDoor && thiefRoom.GetComponent<RoomLightController>().lightOpen)
        {
            thief1SwitchLight = true;
            thief2SwitchLight = true;
        }
        if (thiefSwitchLight && (truck1.GetComponent<Scorer>().score > 0 || truck2.GetComponent<Scorer>().score > 0))
        {
            thief1Score = true;
            thief2Score = true;
        }

        // Each step needs the previous step's done flag and is blocked by its own.
        // nextThiefInstruc sets that flag before its first yield, so the chain runs move, door,
        // light, score, save, and each coroutine starts once.
        if (thief1move && thief2move && !thiefmoved)
        {
            StartCoroutine(nextThiefInstruc(0));
        }


        if (thiefmoved && thief1OpenDoor && thief2OpenDoor && !thiefOpenDoor)
        {
            StartCoroutine(nextThiefInstruc(1));
        }
        if (thiefOpenDoor && thief1SwitchLight && thief2SwitchLight && !thiefSwitchLight)
        {
            StartCoroutine(nextThiefInstruc(2));
        }
        if (thiefSwitchLight && thief1Score && thief2Score && !thiefScore)
        {
            StartCoroutine(nextThiefInstruc(3));
        }
        if (thiefScore && thiefSave && !thiefSaved)
        {
            StartCoroutine(nextThiefInstruc(4));
        }


        // The ghost's light step is flagged from the ghost room's light once invisibility is done.
        // The catch step is flagged once thiefGhost_GhostTutorial is active after the door step.
        if (invied && ghostRoom.GetComponent<RoomLightController>().lightOpen)
        {
            switchLight = true;
        }
        if (ghostOpenDoored && thiefGhost_GhostTutorial.activeSelf)
        {
            ghostCatch = true;
        }

        if (ghostDiagNext)
        {
            ghostDiag();
        }

        // Ghost steps run move, invisibility, light, door, catch, each gated like the robber
        // steps.
        if (ghostmove && !ghostmoved)
        {
            StartCoroutine(nextGhostInstruc(0));
        }

        if (invi && !invied && ghostmoved)
        {
            StartCoroutine(nextGhostInstruc(1));
        }

        if (invied && switchLight && !switchLighted)
        {
            StartCoroutine(nextGhostInstruc(2));
        }

        if (ghostOpenDoor && !ghostOpenDoored && switchLighted)
        {
            StartCoroutine(nextGhostInstruc(3));
        }

        if (ghostOpenDoored && !ghostCatched && ghostCatch)
        {
            StartCoroutine(nextGhostInstruc(4));
        }



        if (diagFullDisplay)
        {
			// After a line is fully typed, an A press on either robber controller lets diag show
			// the next one.
			if (InControl.InputManager.Devices [1].Action1 || InControl.InputManager.Devices [2].Action1)
            {
                diagNext = true;
                diagFullDisplay = false;
            }
        }

		// Device 0 advances the ghost's lines the same way.
		if (ghostDiagFullDisplay && InControl.InputManager.Devices [0].Action1)
        {
            ghostDiagNext = true;
            ghostDiagFullDisplay = false;
        }

		// When both sides are done, all canvases hide and both camera fades start; when only one
		// side is done, its waiting text shows.
		if (ghostFinished && thiefFinished)
        {
			hostCanvas.SetActive (false);
            hostCanvas1.SetActive(false);
			thiefCanvas.SetActive (false);

            hostCamera.GetComponent<Camera>().GetComponent<SmoothSceneTransition>().fadeOut = true;
			thiefCamera.GetComponent<Camera> ().GetComponent<SmoothSceneTransition> ().fadeOut = true;
        }
        else if (ghostFinished)
        {
            ghostWaitingText.SetActive(true);
        } else if (thiefFinished)
        {
            thiefWaitingText.SetActive(true);
        }
        else
        {

        }




        // The scene loads only after both fades report finished.
        if (thiefCamera.GetComponent<Camera>().GetComponent<SmoothSceneTransition>().finishFadeOut &&
                	hostCamera.GetComponent<Camera>().GetComponent<SmoothSceneTransition>().finishFadeOut)
                {
                    SceneManager.LoadScene("GameScence", LoadSceneMode.Single);
                }

        // The s key loads the game scene at once, skipping the tutorial.
        if (Input.GetKeyDown("s"))
        {
            SceneManager.LoadScene("GameScence", LoadSceneMode.Single);
        }
    }




    public void spawn()
    {
        // Both robbers appear frozen until the dialogue ends.
        spawned = true;
        thief1.SetActive(true);
        thief1.GetComponent<PlayerManagement>().disable();
        thief2.SetActive(true);
        thief2.GetComponent<PlayerManagement>().disable();
    }

    private void diag()
    {
        if(diagCount == 0)
        {
            StartCoroutine(playDialogue(dialogList[diagCount], true));
        }
        if (diagCount == 1)
        {
            StartCoroutine(playDialogue(dialogList[diagCount], false));
        }
        if (diagCount == 2)
        {
            hostDisplay.SetActive(true);
            StartCoroutine(playDialogue(dialogList[diagCount], false));
        }
        if (diagCount == 3)
        {
            hostDisplay.SetActive(false);
            StartCoroutine(playDialogue(dialogList[diagCount], true));
        }
        if(diagCount == 4)
        {
            StartCoroutine(playDialogue(dialogList[diagCount], false));
        }
        if (diagCount == 5)
        {
            StartCoroutine(playDialogue(dialogList[diagCount], true));
        }
        // After the sixth line, the talk panel closes, both robbers get control, and the move text
        // shows as instructionCount goes from -1 to 0.
        if (diagCount == 6)
        {
            diagNext = false;
            thief1TalkPanel.SetActive(false);
            thief1.GetComponent<PlayerManagement>().enable();
            thief2.GetComponent<PlayerManagement>().enable();
            instructionPanel.SetActive(true);
            // A clear color hides the icon, since the move text has no button.
            instructionImage.color = Color.clear;
            instructionText.text = "Use left stick to move.";
            instructionCount++;
        }
    }

    private void instruc()
    {
        // Each count shows the text after the step just finished: 0 follows moving with doors, 1
        // the light, 2 treasure, 3 the capture scene after scoring, and 4 the closing text after a
        // save, which ends the robber side.
        if (instructionCount == 0)
        {
            instructionText.text = "Press button X to open/close door";
            instructionImage.sprite = xButton;
            instructionImage.color = new Color(1f, 1f, 1f, 1f);
        }
        if (instructionCount == 1)
        {
            // The long light text gets a smaller font, which stays for the later texts.
            instructionText.fontSize = 55;
            instructionText.text = "Press button B to turn on/off light in any room. Room light can help you find gold chest and expose ghost's location but also will expose your location to ghost in minimap, so, turn carefully";
            instructionImage.sprite = bButton;
            instructionImage.color = new Color(1f, 1f, 1f, 1f);
        }
        if (instructionCount == 2)
        {
            instructionText.text = "Press A to pick up and drop down treasure. Move treasure to the truck to earn money.";
            instructionImage.sprite = aButton;
            instructionImage.color = new Color(1f, 1f, 1f, 1f);
        }
        if (instructionCount == 3)
        {
            instructionText.text = "You were caught by the ghost. Your soul or your teammate can both save you by touching your human body for a while. You guys will lose, if you guys are are both caught, split up is a good strategy";
            StartCoroutine(catchThief());
            instructionImage.sprite = null;
            instructionImage.color = Color.clear;

        }
        if (instructionCount == 4)
        {
            instructionText.text = "Looks like you are prepared for the stealing tonight.";
            arrow.SetActive(false);
            thiefFinished = true;
        }
        instructionCount++;

    }

    /// <summary>
    /// Shows the tutorial ghost on the second robber for 3 seconds, then removes it and places the
    /// arrow 4 units above where that robber is at that moment.
    /// </summary>
    private IEnumerator catchThief()
    {
        thiefTutorialGhost.SetActive(true);
        thiefTutorialGhost.transform.position = thief2.transform.position;
        yield return new WaitForSeconds(3f);
        Destroy(thiefTutorialGhost);
    arrow.SetActive(true);
    arrow.transform.position = thief2.transform.position + Vector3.up * 4.0f;
    }


    private IEnumerator playDialogue(string text, bool thief1)
    {
        diagNext = false;
        if (thief1)
        {
            thief1TalkPanel.SetActive(true);
            thief2TalkPanel.SetActive(false);
            thief1Image.sprite = null;
            thief1Image.color = Color.clear;
            thief1TalkText.text = string.Empty;
            // The text grows one character per physics step, and the A icon appears only once the
            // whole line is shown.
            for (int i = 0; i < text.Length; i++)
            {
                thief1TalkText.text += text[i];
                yield return new WaitForFixedUpdate();
            }
            thief1Image.sprite = aButton;
            thief1Image.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            thief1TalkPanel.SetActive(false);
            thief2TalkPanel.SetActive(true);
            thief2Image.sprite = null;
            thief2Image.color = Color.clear;
            thief2TalkText.text = string.Empty;
            for (int i = 0; i < text.Length; i++)
            {
                thief2TalkText.text += text[i];
                yield return new WaitForFixedUpdate();
            }
            thief2Image.sprite = aButton;
            thief2Image.color = new Color(1f, 1f, 1f, 1f);
        }
        // Counting the line and setting diagFullDisplay hand control back to Update, which waits
        // for A before diag runs again.
        diagCount++;

        diagFullDisplay = true;
    }

    /// <summary>
    /// Marks step idx done at once, so Update does not start it again, then shows the next
    /// instruction after instrucWaitTime seconds.
    /// </summary>
    private IEnumerator nextThiefInstruc(int idx)
    {
        if (idx == 0)
        {
            thiefmoved = true;
        }
        if(idx == 1)
        {
            thiefOpenDoor = true;
        }
        if(idx == 2)
        {
            thiefSwitchLight = true;
        }
        if(idx == 3)
        {
            thiefScore = true;
        }
        if (idx == 4)
        {
            thiefSaved = true;
        }
        yield return new WaitForSeconds(instrucWaitTime);
        instruc();
    }

    private void ghostDiag()
    {
        // Counts 0 to 2 play the three ghost lines. Count 3 ends the dialogue, gives the ghost
        // control and shows the move text as ghostInstrucCount goes from -1 to 0.
        if(ghostDiagCount <= 2 && ghostDiagCount >= 0)
        {
            ghostPanel.SetActive(true);
            StartCoroutine(playGhostDiag(ghostDiagList[ghostDiagCount]));
        }
        if(ghostDiagCount == 3)
        {
            ghost.GetComponent<PlayerManagement>().enable();
            ghostDiagNext = false;
            ghostPanel.SetActive(false);
            ghostIntructionPanel.SetActive(true);
            ghostInstructionImage.color = Color.clear;
            ghostInstructionText.text = "Use left stick to move.";
            ghostInstrucCount++;
        }
    }
    private void ghostInstruc()
    {
        // Count 0 follows the move step and unlocks invisibility before teaching it. Counts 1 to 3
        // cover light, doors and hiding a soul, and 4 ends the ghost side.
        if(ghostInstrucCount == 0)
        {
            ghost.GetComponent<PlayerManagement>().updateCanInvi(true);
            ghostInstructionText.text = "Press A to use my Invisibility power. Those thieves can't see me when I was in this state. However, it has a cooldown.";
            ghostInstructionImage.sprite = aButton;
            ghostInstructionImage.color = new Color(1f, 1f, 1f, 1f);
        }
        if(ghostInstrucCount == 1)
        {
            ghostInstructionText.text = "I hate light. Room Light will expose my location if I am inside the room. Press B button to turn on/off the light.";
            ghostInstructionImage.sprite = bButton;
            ghostInstructionImage.color = new Color(1f, 1f, 1f, 1f);
        }
        if (ghostInstrucCount == 2)
        {
            ghostInstructionText.text = "Press X, I can open and close doors. In order to not get lost, I've made myself a minimap.";
            ghostInstructionImage.sprite = xButton;
            ghostInstructionImage.color = new Color(1f, 1f, 1f, 1f);
        }
        if(ghostInstrucCount == 3)
        {
            ghostInstructionText.text = "When I catch a thief, his soul can back to his body, but I can hide it. Pick it up by pressing X or Drop Down by Y ";
            ghostInstructionImage.sprite = yButton;
            ghostInstructionImage.color = new Color(1f, 1f, 1f, 1f);
        }

        if(ghostInstrucCount == 4)
        {
            ghostInstructionText.text = "I guess I'm ready for today.";
            ghostInstructionImage.sprite = null;
            ghostInstructionImage.color = Color.clear;
            ghostFinished = true;
        }
        ghostInstrucCount++;
    }
    private IEnumerator playGhostDiag(string text)
    {
        // Works like playDialogue on the ghost's single panel. ghostDiagNext is cleared before the
        // first yield, so ghostDiag starts one coroutine per line.
        ghostDiagNext = false;
            ghostText.text = string.Empty;
            ghostImage.sprite = null;
            ghostImage.color = Color.clear;
            for (int i = 0; i < text.Length; i++)
            {
                ghostText.text += text[i];
                yield return new WaitForFixedUpdate();
            }
            ghostImage.sprite = aButton;
            ghostImage.color = new Color(1f, 1f, 1f, 1f);
        
        ghostDiagCount++;
        
        ghostDiagFullDisplay = true;
    }

    /// <summary>
    /// Same pattern as nextThiefInstruc, for the five ghost steps.
    /// </summary>
    private IEnumerator nextGhostInstruc(int idx)
    {
        if (idx == 0)
        {
           ghostmoved = true;
        }
        if (idx == 1)
        {
            invied = true;
        }
        if (idx == 2)
        {
            switchLighted = true;
        }
        if (idx == 3)
        {
            ghostOpenDoored = true;
        }
        if (idx == 4)
        {
            ghostCatched = true;
        }
        yield return new WaitForSeconds(instrucWaitTime);
        ghostInstruc();
    }


}
