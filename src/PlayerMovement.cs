/*
 * Turns one controller's input into the character's actions each frame: movement and facing from
 * the left stick, using the held power-up on Action2, dropping held items on an Action1 press,
 * and, for the host, timed invisibility on Action1. Speed comes from
 * PlayerManagement.getWeightedSpeed. It reads and writes PlayerManagement's canMove,
 * canUsePowerUp, powerUpWith, collectableWith and invisibility state. PickUpCollectable, on the
 * same character, fills those holdings, and DropDown hands them to DropDownCollectable. It also
 * raises tutorial flags on TutorialControl when it exists.
 */
using System.Collections;
using System.Collections.Generic;
using InControl;
using UnityEngine;


/// <summary>
/// attach on the characters, it will handle the input from the controller and make the character move, pick up, power up
/// </summary>
public class PlayerMovement : MonoBehaviour
{

    public float scale;
    /// <summary>
    /// store the player number to detect the controller
    /// </summary>
    public int playerNum;

    /// <summary>
    /// Seconds since the last invisibility began. A single timer serves both the cooldown and the
    /// duration.
    /// </summary>
    public float invisibleCounter = 0;

    private PlayerManagement pm;
    private Rigidbody rb;


    public GameObject powerItemUI;
    public GameObject invisCoolDownUI;

    private Animator anim;

    /// <summary>
    /// With these defaults the host is invisible for 5 seconds, and can turn invisible again 35
    /// seconds after it last did.
    /// </summary>
    public float invisibleTime = 5f;
    public float invisibleCd = 35;

    private MeshRenderer mr;
    private float delayTime = 1;

    // Use this for initialization
    void Start()
    {
        pm = GetComponent<PlayerManagement>();
        mr = GetComponent<MeshRenderer>();
        rb = GetComponent<Rigidbody>();
        anim = GetComponentInChildren<Animator>();

        scale = pm.getWeightedSpeed();
        // PlayerManagement sets playerNum in Awake, so it is ready by Start.
        playerNum = pm.playerNum;
    }

    // Update is called once per frame
    void Update()
    {
        // Recomputed every frame from the weighted speed, so a scale set elsewhere, such as in
        // pickup or drop, lasts only until the next Update; a boost changes pm.speed instead.
        scale = pm.getWeightedSpeed();

        // Assumes a controller is connected for this player index.
        var inputDevice = InputManager.Devices[playerNum];

        invisibleCounter += Time.deltaTime;
        if (invisCoolDownUI != null)
        {
            // The bar receives elapsed time and cooldown, such as 17.5 of 35, which is halfway.
            invisCoolDownUI.GetComponent<TimeCountBar>().setTimeBar(invisibleCounter, invisibleCd);
        }



        if (pm.canMove)
        {
            Vector3 direction = new Vector3(inputDevice.LeftStickX, 0, inputDevice.LeftStickY);
            float angle = 0.0f;

            // The velocity is replaced every frame, and direction.y is 0, so any vertical speed is
            // cleared. For example, stick (0, 1) with scale 4 gives (0, 0, 4).
            rb.velocity = (direction) * scale;



            //Thieves play the sprint animation while the left stick moves
            if (GameManager.gm != null && GameManager.gm.IsThief(transform) && !GameManager.gm.IsThiefGhost(transform))
            {
                if (direction != new Vector3(0, 0, 0))
                {
                    anim.SetBool("SprintJump", true);

                }
                else
                {
                    anim.SetBool("SprintJump", false);
                }
            }

            // The target yaw comes from the stick and the current yaw is subtracted, so Rotate
            // turns the character to face the stick. The zero-Y branches avoid dividing by zero.
            // With no stick input, angle stays 0 and the facing is kept.
            if (inputDevice.LeftStickY == 0.0f && inputDevice.LeftStickX > 0.0f)
            {
                angle = 90 - transform.eulerAngles.y;
            }
            else if (inputDevice.LeftStickY == 0.0f && inputDevice.LeftStickX < 0.0f)
            {
                angle = -90 - transform.eulerAngles.y;
            }
            else if (inputDevice.LeftStickY > 0.0f)
            {
                // For X = 1 and Y = 1, atan(1) = 45 degrees, so the character faces 45 degrees.
                angle = (Mathf.Atan(inputDevice.LeftStickX / inputDevice.LeftStickY) / Mathf.PI) * 180 - transform.eulerAngles.y;
            }
            else if (inputDevice.LeftStickY < 0.0f)
            {
                // Adding 180 degrees handles the back half. For X = 1 and Y = -1, -45 + 180 = 135
                // degrees; for X = 0 and Y = -1, the result is 180.
                angle = ((Mathf.Atan(inputDevice.LeftStickX / inputDevice.LeftStickY) / Mathf.PI) + 1) * 180 - transform.eulerAngles.y;
            }

            transform.Rotate(new Vector3(0, angle, 0));
        }
        else if (GameManager.gm.IsThief(transform) && !GameManager.gm.IsThiefGhost(transform))
        {
            // Ends the sprint animation for a living thief that is frozen, for example while
            // caught.
            anim.SetBool("SprintJump", false);
        }


        // Action2 is read as a held button; each user clears powerUpWith, so one press uses one
        // power-up, picked by its tag.
        if (pm.canUsePowerUp && inputDevice.Action2 && pm.powerUpWith != null)
        {
            if (pm.powerUpWith.tag == "Banana")
            {
                gameObject.GetComponent<UseBanana>().UseBananas();
            }
            else if (pm.powerUpWith.tag == "Sneaker")
            {
                gameObject.GetComponent<UseSneaker>().UseSneakers();
            }
            else if (pm.powerUpWith.tag == "Powder")
            {
                gameObject.GetComponent<PowderDetect>().UsePowder();
            }
            else if (pm.powerUpWith.tag == "Ball")
            {
                gameObject.GetComponent<UseBall>().UseBalls();
            }
            // Empties the icon after any use. The item is not checked against the four tags first.
            powerItemUI.GetComponent<PowerUpItemUI>().setPowerItemUI("null");
        }

        // Pressing Action1 while holding anything drops it. PickUpCollectable's pickups need empty
        // hands, so the same press does not both drop and pick up.
        if (pm.canPickUp && tag != "Host" && inputDevice.Action1.IsPressed && inputDevice.Action1.HasChanged)
        {
            if (pm.collectableWith != null || pm.powerUpWith != null)
            {
                Debug.Log("drop down");
                StartCoroutine(DropDown());
            }
        }

        // Invisibility moves the model's whole hierarchy to layer 14, half-fades the material, and
        // resets the timer. updateInvisible also dims the host arrow icon to 0.3.
        if (tag == "Host" && inputDevice.Action1 && invisibleCounter >= invisibleCd && !pm.getInvisible() && pm.getCanInvi())
        {
            if (TutorialControl.tc != null)
            {
                TutorialControl.tc.invi = true;
            }

            SetLayerRecursively(transform.Find("BlockyAnimated2").gameObject, 14);
            Color color = mr.material.color;
            Debug.Log(color);
            color = new Color(0f, 0f, 1, 0.5f);
            mr.material.color = color;
            pm.updateInvisible(true);
            invisibleCounter = 0;
        }
        else if (invisibleCounter >= invisibleTime && pm.getInvisible())
        {
            Debug.Log("vis1");
            SetLayerRecursively(transform.Find("BlockyAnimated2").gameObject, 0);
            Color color = mr.material.color;
            Debug.Log(color);
            color = new Color(0f, 0f, 1, 1f);
            mr.material.color = color;
            pm.updateInvisible(false);
        }
        // Tutorial movement flags are set only while the first instruction is showing and the body
        // moves faster than 1 unit per second.
        if (rb.velocity.magnitude > 1 && TutorialControl.tc != null)
        {

            if (tag == "Thief11" && TutorialControl.tc.instructionCount == 0)
            {
                TutorialControl.tc.thief1move = true;
            }
            else if (tag == "Thief12" && TutorialControl.tc.instructionCount == 0)
            {
                TutorialControl.tc.thief2move = true;
            }
            else if (tag == "Host" && TutorialControl.tc.ghostInstrucCount == 0)
            {
                TutorialControl.tc.ghostmove = true;
            }
        }
    }
    void Delay(float timeToDelay)
    {
        for (; timeToDelay > 0; timeToDelay -= Time.deltaTime)
        {
        }
    }

    IEnumerator invisible()
    {
        Debug.Log("invisible");
        yield return new WaitForSeconds(invisibleTime);
        pm.updateInvisible(false);
        invisibleCounter = 0;

    }

    public IEnumerator DropDown()
    {
        float waitTime = 0.2f;
        while (waitTime > 0.0f)
        {
            waitTime -= Time.deltaTime;
            yield return null;
        }
        // DropDownCollectable does the actual release after the same 0.2 second wait that pickups
        // use.
        gameObject.GetComponent<DropDownCollectable>().DropDownCollectables();

        scale = pm.speed;
        // Restores the power-up use that PickUp turned off while a collectable was held.
        pm.canUsePowerUp = true;


    }

    //recursively set the layer
    public void SetLayerRecursively(GameObject go, int layermode)
    {
        // Visits the object and all its descendants depth-first. PlayerDetected also calls this to
        // return the model to layer 0.
        if (null == go)
        {
            return;
        }

        go.layer = layermode;

        for (int i = 0; i < go.transform.childCount; i++)
        {
            SetLayerRecursively(go.transform.GetChild(i).gameObject, layermode);
        }
    }



    public void setInvisibleCounter(float n)
    {
        // Lets other scripts move the shared invisibility timer, which shifts both the cooldown
        // and the visible-again check.
        invisibleCounter = n;
    }

}
