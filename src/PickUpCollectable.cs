/*
 * Lets a non-host character pick up what it stands in: gold-type collectables, the banana, sneaker
 * and powder power-ups, or a ball. OnTriggerStay runs on each physics step while touching a
 * trigger, checks for a fresh Action1 press, and starts one of three coroutines that wait 0.2
 * seconds before parenting the item to the character. The item is then recorded in
 * PlayerManagement as collectableWith or powerUpWith. While a coroutine runs, its busy flag stops
 * another pickup from starting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InControl;

/// <summary>
/// attached on Character, allow the character can pick up the collectable
/// 
/// </summary>
public class PickUpCollectable : MonoBehaviour
{
    /// <summary>
    /// Fetched in Awake so OnTriggerStay can use it from the first physics step; Start repeats the
    /// same lookup.
    /// </summary>
    private PlayerManagement pM;

    /// <summary>
    /// Overwritten with whatever trigger the character is touching on every OnTriggerStay, before
    /// any input check.
    /// </summary>
    public GameObject collectable;

    public GameObject powerItemUI;

    /// <summary>
    /// Set for the 0.2 second wait in PickUp; since OnTriggerStay keeps firing, it keeps a second
    /// coroutine from starting on the same item.
    /// </summary>
    public bool pickUpCollectable = false;
    /// <summary>
    /// Shared by PickUpPowerUp and PickUpBall, so while either is waiting, neither can start.
    /// </summary>
    public bool pickUpPowerUp = false;

    private float delayTime = 5.0f;


    // Use this for initialization
    void Awake()
    {
        pM = gameObject.GetComponent<PlayerManagement>();
    }
    void Start()
    {
        pM = gameObject.GetComponent<PlayerManagement>();
    }

    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// we can not use the Trigger Enter, but on trigger stay
    /// </summary>
    /// <param name="coll"></param>
    void OnTriggerStay(Collider coll)
    {
        collectable = coll.gameObject;
        // playerNum is set from the character's tag in PlayerManagement.Awake and picks this
        // character's controller.
        var inputDevice = InputManager.Devices[pM.playerNum];
        // IsPressed together with HasChanged is true only on the frame the press begins, so
        // holding Action1 does not repeat the pickup.
        if (!gameObject.CompareTag("Host") && inputDevice.Action1.IsPressed && inputDevice.Action1.HasChanged && !pM.getIsCaught())
        {
            // A collectable whose parent is a thief is already being carried, so it cannot be
            // taken from them.
            if (pM.collectableWith == null && !pickUpCollectable && !pM.powerUpWith && coll.gameObject.CompareTag("Collectable") && !GameManager.gm.IsThief(coll.transform.parent))
            {
                StartCoroutine(PickUp(coll));
            }
        else { 
            // This else belongs to the collectable test, so power-ups and balls are tried only
            // when that test fails.
            if (pM.powerUpWith == null && !pickUpCollectable && !pickUpPowerUp && pM.collectableWith == null)
            {
                if (coll.CompareTag("Banana") || coll.CompareTag("Sneaker") || coll.CompareTag("Powder"))
                {
                    StartCoroutine(PickUpPowerUp(coll));
                }
            }

            // collectable was set to coll.gameObject at the top, so this tests the same object as
            // coll.
            if (pM.powerUpWith == null && !pickUpCollectable && !pickUpPowerUp && pM.collectableWith == null && collectable.CompareTag("Ball"))
            { 
                    StartCoroutine(PickUpBall(coll));
            }
        }
        }
    }

    

    void Wait(float timeDelay)
    {
        for (; timeDelay > 0; timeDelay -= Time.deltaTime)
        {
        }
    }
    /// <summary>
    /// set the parent as Character
    /// then set the rotation and position
    /// </summary>
    /// <param name="coll"></param>
    /// <returns></returns>
    IEnumerator PickUp(Collider coll)
    {
        pickUpCollectable = true;
        float waitTime = 0.2f;
        while (waitTime > 0.0f)
        {
            waitTime -= Time.deltaTime;
            yield return null;
        }

        pM.canUsePowerUp = false;
        // Movement drops to speed / 1.2, for example 5 / 1.2 ≈ 4.17.
        gameObject.GetComponent<PlayerMovement>().scale = pM.speed/1.2f;
        
   
        Quaternion newQ = coll.transform.rotation;
        newQ.y = transform.rotation.y;
        coll.transform.rotation = newQ;
        coll.transform.parent = gameObject.transform;
        coll.transform.localPosition = new Vector3(0.0f, 0f, -0.5f);
        coll.transform.localRotation = Quaternion.identity;
        // This overrides the identity rotation set just before, so the item ends up tilted -90
        // degrees about its local x axis.
        coll.transform.localEulerAngles = new Vector3(-90f, 0, 0);
        coll.transform.localScale = new Vector3(1, 1, 0.2f);
        pM.collectableWith = coll.gameObject;
        // With holdGold true, PlayerManagement shows the "Carry" state UI.
        pM.updateHoldGold(true);
        pickUpCollectable = false;
        CollectableItem ci = coll.gameObject.GetComponent<CollectableItem>();
        if (pM != null && ci != null)
        {
            // The result of addWeighted is ignored. getWeightedSpeed then slows the character:
            // with max load 15, speed 5 and weight 3, speed becomes (15 - 3) / 15 * 5 = 4.
            pM.addWeighted(ci.getWeight());
            SoundPlayer.sp.playpickUpGold(transform.position);
        }
    }

    IEnumerator PickUpPowerUp(Collider coll)
    {
        pickUpPowerUp = true;
        float waitTime = 0.2f;
        while (waitTime > 0.0f)
        {
            waitTime -= Time.deltaTime; 
            yield return null;
        }
        //add to player property
        pM.powerUpWith = coll.gameObject;
        coll.transform.parent = gameObject.transform;
        // Places the item one unit along world x, times the character's x scale, from the
        // character's centre.
        coll.GetComponent<Transform>().position = gameObject.GetComponent<Transform>().position + new Vector3(1 * gameObject.GetComponent<Transform>().localScale.x, 0, 0);

  
        string tag = coll.tag;
        // The tag picks the icon. PowerUpItemUI knows Sneaker, Banana, Powder and Ball.
        powerItemUI.GetComponent<PowerUpItemUI>().setPowerItemUI(tag);

        pickUpPowerUp = false;
    }

    IEnumerator PickUpBall(Collider coll)
    {
        pickUpPowerUp = true;
        float waitTime = 0.2f;
        while (waitTime > 0.0f)
        {
            waitTime -= Time.deltaTime;
            yield return null;
        }
        //add to player property
        coll.transform.parent = gameObject.transform;
        pM.powerUpWith = coll.gameObject;
        coll.gameObject.GetComponent<Transform>().position = gameObject.GetComponent<Transform>().position + new Vector3(1 * gameObject.GetComponent<Transform>().localScale.x, 0, 0);
        // Stopping the ball and making it kinematic keeps physics from moving it away from the
        // character while it is a child.
        coll.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        string tag = coll.tag;
        powerItemUI.GetComponent<PowerUpItemUI>().setPowerItemUI(tag);

        pickUpPowerUp = false;
        coll.gameObject.GetComponent<Rigidbody>().isKinematic = true;

    }

}
