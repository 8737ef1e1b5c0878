/*
 * Shows a controller-button hint above a player on screen. Update moves the hint image to the
 * player's screen position, and moves the countdown icon too for a living thief or an active
 * ghost. Trigger and collision callbacks pick the sprite for whatever the player touches.
 * setSprite is the only place the sprite changes, and it locks out further changes for delayTime
 * after each accepted call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class InteractiveButton : MonoBehaviour
{
    public Image imageui;
    public GameObject countDownUI;
    public Vector3 countDownUIPosOffset;
    public Sprite xbutton;
    public Sprite abutton;
    public Sprite ybutton;
    public Sprite RB;
    public Camera hostCam;
    public Camera thiefCam;
    public Canvas cv;
    public float round1 = 196.72f;
    public float round2 = 59.17f;
    public Sprite rescueIcon;
    
    private CanvasScaler cs;
    public bool setDefendSprite;
    //true -> is delaying, do not reset the sprite
    public bool delaying;
    public float delayTime = 0.1f;
	// Use this for initialization
	void Start () {
	    imageui.color = Color.clear;
	    // Takes the first two cameras that Camera.GetAllCameras fills in as the host and thief
	    // cameras, replacing whatever was assigned in the inspector.
	    Camera[] c = new Camera[3];
        Camera.GetAllCameras(c);
	    hostCam = c[0];
	    thiefCam = c[1];
	    cs = cv.GetComponent<CanvasScaler>();

	}
	
	// Update is called once per frame
	void Update () {
	    // Scale from the canvas reference height to the actual screen. Example: a 1080-high screen
	    // on a 720 reference gives 1.5, so the host hint sits round(196.72 × 1.5) = 295 pixels
	    // above the player and a thief hint round(59.17 × 1.5) = 89.
	    float scale = Screen.height / cs.referenceResolution.y;

	    Vector3 worldPos = Vector3.zero;
	    if (gameObject.tag == "Host")
	    {
	        worldPos = hostCam.WorldToScreenPoint(transform.position) + new Vector3(0, Mathf.Round(round1 * scale), 0);
	    }
	    else
	    {
	        worldPos = thiefCam.WorldToScreenPoint(transform.position) + new Vector3(0, Mathf.Round(round2 * scale), 0);
	    }
	    
	    imageui.transform.position = worldPos;
		// Set the icon showing the countdown
	    if (countDownUI != null)
	    {
	        // A living thief's countdown follows it only while not caught, and a ghost's only
	        // while its ghostState is on. Otherwise the countdown stays where it last was.
	        if (GameManager.gm.IsThief(transform) && !GameManager.gm.IsThiefGhost(transform))
	        {
	            PlayerManagement pm = GetComponent<PlayerManagement>();
                if (pm != null && !pm.getIsCaught())
	            {
	                countDownUI.transform.position = new Vector3(worldPos.x + countDownUIPosOffset.x,
	                                                            worldPos.y + countDownUIPosOffset.y,
	                                                            worldPos.z + countDownUIPosOffset.z);
	            }
	        }
	        else
	        {
                if (GameManager.gm.IsThiefGhost(transform) && GetComponent<GhostState>().ghostState)
	            {
	                countDownUI.transform.position = new Vector3(worldPos.x + countDownUIPosOffset.x,
	                                                            worldPos.y + countDownUIPosOffset.y,
	                                                            worldPos.z + countDownUIPosOffset.z);
	            }
	        }
	    }
	    
		// Requested every frame while holding. Calls during the lockout are ignored, so the sprite
		// takes effect once the lockout ends.
		if (gameObject.tag == "Host" && GetComponent<PlayerManagement>().isHolded)
        {
            setSprite(ybutton);
        }

        if (gameObject.tag == "Host")
        {
            // setDefendSprite stops a second coroutine from starting while one is still waiting.
            if (!setDefendSprite && GetComponent<PlayerManagement>().getDefend())
            {
                StartCoroutine(showRBforDefend());
            }
        }
	}

    /// <summary>
    /// The checks run in order, so the collectable prompt wins over a door prompt. The collectable
    /// case needs a non-host player, an item whose parent is not a thief, and neither side a ghost.
    /// The host also gets X beside a caught thief.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (gameObject.tag != "Host" && other.tag == "Collectable" && !GameManager.gm.IsThief(other.transform.parent) &&
            !GameManager.gm.IsThiefGhost(other.transform) && !GameManager.gm.IsThiefGhost(transform))
        {
            setSprite(abutton);
        }
        else if (other.tag == "Door" && (other.gameObject.name == "BackDetector" || other.gameObject.name == "FrontDetector"))
        {
            setSprite(xbutton);
        } else if (GameManager.gm != null && GameManager.gm.IsThief(other.transform) && gameObject.tag == "Host" && other.GetComponent<PlayerManagement>().getIsCaught())
        {
            setSprite(xbutton);
        }
    }

    void OnTriggerExit(Collider other)
    {
        setSprite();
    }

    void OnCollisionStay(Collision collision)
    {
        // A thief touching a caught thief gets the rescue icon.
        if (GameManager.gm.IsThief(collision.transform) && GameManager.gm.IsThief(transform) && collision.gameObject.GetComponent<PlayerManagement>().getIsCaught())
        {
            setSprite(rescueIcon);
        }
    }

    void OnCollisionExit(Collision collision)
    {
        setSprite();
    }

    /// <summary>
    /// A null sprite hides the image by making it fully transparent, and a caught thief always gets
    /// null. Calls that arrive while delaying is true are dropped, not queued, and every accepted
    /// call, including a clear, restarts the lockout.
    /// </summary>
    public void setSprite(Sprite sp = null)
    {
        if (delaying)
        {
            return;
        }
        if (GetComponent<PlayerManagement>().getIsCaught() && GameManager.gm.IsThief(transform))
        {
            sp = null;
        }
        if (sp == null)
        {
            imageui.sprite = null;
            imageui.color = Color.clear;
        }
        else
        {
            imageui.sprite = sp;
            imageui.color = new Color(1f, 1f, 1f, 1f);
        }
        StartCoroutine(delaySetSprite());
    }

    IEnumerator delaySetSprite()
    {
        delaying = true;
        yield return new WaitForSeconds(delayTime);
        delaying = false;
    }

    /// <summary>
    /// Waits in steps of one frame's length while defending. It then clears the hint only if it
    /// still shows RB, so a hint set for something else in the meantime is kept.
    /// </summary>
    IEnumerator showRBforDefend()
    {
        setDefendSprite = true;
        while (GetComponent<PlayerManagement>().getDefend())
        {
            yield return new WaitForSeconds(Time.deltaTime);
        }

        if (imageui.sprite == RB)
        {
            setSprite();
        }

        setDefendSprite = false;
    }
}
