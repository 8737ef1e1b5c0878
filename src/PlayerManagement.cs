using System.Collections;
using System.Collections.Generic;
using InControl;
using UnityEngine;

/// <summary>
/// attached on all players( five characters )
/// in charge of the status of the players, such as the player is Invisible, the player is catching the thief,
/// or the player is defending other player's catching.
/// </summary>
public class PlayerManagement : MonoBehaviour
{
    public bool isInvisible = false;
    public bool isHolded = false;
    public bool isCaught = false;
    public bool catching = false;//if the char can catch the thief
    public bool defend = false;
    public bool defending = false;
    public int bananaNum = 0;

    public GameObject powerUpWith = null;
    public GameObject collectableWith = null;
    /// <summary>
    /// the bool for if hold the banana
    /// </summary>
    public bool hasBanana = false;
    /// <summary>
    /// the player number, used for detect the input device by the InControl
    /// </summary>
    public int playerNum;

    public float weightBurden = 0;
    public GameObject stateUI;
    public Sprite stealState;
    public Sprite CarryState;
    public Sprite findBody;

    public GameObject lighting = null;

    public Animator anim;

    public bool canCatch = true;
    public bool canMove = true;
    public bool canUsePowerUp = true;
    public bool canPickUp = true;
    public bool holdGold = true;
    public bool lightingActive = true;
    public bool canInvi = true;

    public float speed = 5;

    public float maxPlayerWeightLoad = 15;

    public float holdingSlowFactor = 0.5f;



    // Use this for initialization
    void Awake()
    {
        if (gameObject.CompareTag("Host"))
        {
            canPickUp = false;
        }
        if (gameObject.CompareTag("Thief11"))
        {
            playerNum = 1;
        }
        if (gameObject.CompareTag("Thief12"))
        {
            playerNum = 2;
        }
        if (gameObject.CompareTag("Thief21"))
        {
            playerNum = 3;
        }
        if (gameObject.CompareTag("Thief22"))
        {
            playerNum = 4;
        }
        // Host is checked twice; the second check gives the host controller index 0.
        if (gameObject.CompareTag("Host"))
        {
            playerNum = 0;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Throws if no child named "Lighting" exists, so the null check in setCharacterLighting
        // only covers a later reset.
        lighting = transform.Find("Lighting").gameObject;

    }

    // Update is called once per frame
    void Update()
    {
        // The host picks exactly one animation per frame, with catching first, then defend, then
        // movement.
        if (gameObject.tag == "Host")
        {
            if (catching)
            { //Perform attack animation
                playAnima("attack");
            }
            else if (defend)
            { //Perform defend animation
                playAnima("Defend");
            }
            else if (Mathf.Abs(GetComponent<Rigidbody>().velocity.magnitude) > 0f)
            {
                playAnima("move");
            }
            else
            {
                clearAnimationState();
            }
        }
        else
        {
            if (GameManager.gm != null && GameManager.gm.IsThief(transform) && !GameManager.gm.IsThiefGhost(transform))
            {
                if (stateUI != null)
                {
                    updateStateUI();

                    // Gold is found by searching children, so dropping it clears holdGold here
                    // even when nothing called updateHoldGold.
                    if (GetComponentInChildren<CollectableItem>() == null)
                    {
                        holdGold = false;
                    }
                }

            }

        }


    }
    // for the state UI, shown below the character
    void updateStateUI()
    {
        if (stateUI == null)
        {
            return;
        }
        var Text = stateUI.GetComponentInChildren<UnityEngine.UI.Text>();
        var Image = stateUI.GetComponentInChildren<UnityEngine.UI.Image>();
        if (Text == null || Image == null)
        {
            return;
        }
        // Priority: a caught thief shows "Find Body" even while carrying gold.
        if (isCaught)
        {
            Text.text = "Find \nBody";
            if (findBody != null)
            {
                Image.sprite = findBody;
            }
        }

        else if (holdGold)
        {
            Text.text = "Carry";
            if (CarryState != null)
            {
                Image.sprite = CarryState;
            }
        }
        else
        {
            Text.text = "Steal";
            if (stealState != null)
            {
                Image.sprite = stealState;
            }

        }

    }
    /// <summary>
    /// whether the character is invisible
    /// </summary>
    /// <returns>true if the character is invisible</returns>
    public bool getInvisible()
    {
        return isInvisible;
    }
    /// <summary>
    /// change invisibility
    /// </summary>
    /// <param name="update"></param>
    public void updateInvisible(bool update)
    {
        isInvisible = update;


        // Drives the one global host arrow, so calling this on any character changes the host's
        // icon.
        if (isInvisible)
        {
            HostArrowIcon.hostArrowIcon.setAlpha(0.3f);
        }
        else
        {
            HostArrowIcon.hostArrowIcon.setAlpha(1);
        }

    }
    /// <summary>
    /// if the character is in catching status
    /// </summary>
    public bool getCatching()
    {
        return catching;
    }
    /// <summary>
    /// change the status
    /// </summary>
    /// <param name="state"></param>
    public void setCatching(bool state)
    {
        // Thieves are ignored, so only the host can enter the catching state.
        if (GameManager.gm.IsThief(transform))
        {
            return;
        }
        catching = state;
    }

    /// <summary>
    /// if the character is in defending other player's catching
    /// </summary>
    public bool getDefend()
    {
        return defend;
    }
    /// <summary>
    /// change the status
    /// </summary>
    /// <param name="state"></param>
    public void setDefend(bool state)
    {
        // Thieves are ignored, so only the host can defend.
        if (GameManager.gm.IsThief(transform))
        {
            return;
        }
        defend = state;

    }

    /// <summary>
    /// if the character can move
    /// </summary>
    /// <returns></returns>
    public bool getCanMove()
    {
        return canMove;
    }
    /// <summary>
    /// if the character change can move status
    /// </summary>

    public void updateCanMove(bool update)
    {
        canMove = update;
    }
    /// <summary>
    /// if the character can pick up stuff
    /// </summary>
    public bool getCanPickUp()
    {
        return canPickUp;
    }
    /// <summary>
    /// change the pick up
    /// </summary>
    public void updateCanPickUp(bool update)
    {
        canPickUp = update;
    }

    /// <summary>
    /// if the character can use power up
    /// </summary>
    /// <returns></returns>
    public bool getCanUsePowerUp()
    {
        return canUsePowerUp;
    }
    /// <summary>
    /// to change the can use power up status
    /// </summary>

    public void updateCanUsePowerUp(bool update)
    {
        canUsePowerUp = update;
    }

    /// <summary>
    /// if the character can catch
    /// </summary>
    /// <returns></returns>
    public bool getCanCatch()
    {
        return canCatch;
    }
    /// <summary>
    /// to change the can catch status 
    /// </summary>
    /// <param name="update"></param>
    public void updateCanCatch(bool update)
    {
        canCatch = update;
    }

    /// <summary>
    /// if the character is in holding status
    /// </summary>
    public void updateHold(bool hold)
    {
        isHolded = hold;

    }

    /// <summary>
    /// if the player is caught by the ghost
    /// </summary>
    /// <returns></returns>
    public bool getIsCaught()
    {
        return isCaught;
    }

    /// <summary>
    /// the method allow the ghost have contact with the character
    /// </summary>
    /// <param name="update"></param>
    public void updateIsCaught(bool update)
    {
        isCaught = update;
    }

    /// <summary>
    /// if the character has gold with her
    /// </summary>
    /// <returns></returns>
    public bool getHoldGold()
    {
        return holdGold;
    }
    /// <summary>
    /// this method will be used to change the holding gold status to both thieves
    /// </summary>
    public void updateHoldGold(bool update)
    {
        holdGold = update;

    }

    public bool getCanInvi()
    {
        return canInvi;
    }
    public void updateCanInvi(bool update)
    {
        canInvi = update;
    }

    /// <summary>
    /// set whether this character has lighting attach
    /// </summary>
    /// <param name="hasLight">whether the character has been attached with lighting</param>
    public void setCharacterLighting(bool hasLight)
    {
        if (lighting == null)
        {
            Debug.Log("Character has no lighting attach");
            return;
        }
        if (hasLight)
        {
            lighting.SetActive(true);
        }
        else
        {
            lighting.SetActive(false);
        }

        lightingActive = hasLight;
    }

    /// <summary>
    /// use to disable the movement and the pick up, power up
    /// it could be used by when the character is caught
    /// </summary>
    public void disable()
    {
        updateCanMove(false);
        updateCanPickUp(false);
        updateCanUsePowerUp(false);

    }

    /// <summary>
    /// use to enable the movement, pick up , power up, etc...
    /// it could be used when the character is saved
    /// </summary>
    public void enable()
    {
        updateCanMove(true);
        updateCanPickUp(true);
        updateCanUsePowerUp(true);

    }
    /// <summary>
    ///  use to enable and reset the parameter when saved
    /// </summary>
    public void saveMated()
    {
        // Sets holdGold back to true whatever the character carries; Update sets it false again
        // next frame when no CollectableItem child exists.
        enable();
        updateIsCaught(false);
        updateHoldGold(true);
    }

    /// <summary>
    /// get current movement speed with penality in several cases
    /// </summary>
    public float getWeightedSpeed()
    {
        // Speed drops linearly with the load, for example (15 - 6) / 15 * 5 = 3; at full load (15)
        // the speed is 0.
        float weightedSpeed = (maxPlayerWeightLoad - weightBurden) / maxPlayerWeightLoad * speed;
        if (isHolded)
        {
            // Being held multiplies on top, for example 3 * 0.5 = 1.5.
            weightedSpeed *= holdingSlowFactor;
        }
        return weightedSpeed;
    }

    /// <summary>
    /// get how much the char can pick up
    /// </summary>
    /// <param name="weight">from item</param>
    /// <returns>if successfully</returns>
    public bool addWeighted(float weight)
    {
        // A weight that would go over maxPlayerWeightLoad is refused whole and nothing is added;
        // an exact fit is accepted.
        if (weightBurden + weight <= maxPlayerWeightLoad)
        {
            weightBurden += weight;
            return true;
        }
        return false;
    }

    private void clearAnimationState() {
        // While the two-second defend coroutine runs, the defend flags are not reset, so the pose
        // is not cut short.
        if (defending)
        {
            return;
        }
        anim.SetBool("Fly Forward", false);
        anim.SetBool("Defend", false);
        anim.ResetTrigger("Melee Attack");
        
    }

    private void playAnima(string action) {
        clearAnimationState();
        if (action == "attack")
        { //attack
            anim.SetTrigger("Melee Attack");
        }
        else if (action == "move")
        {
            anim.SetBool("Fly Forward",true);
        }
        else if (action == "Defend" && !defending)
        { //defend
            anim.SetBool("Defend", true);
            StartCoroutine(endDefend(2.0f));
        }
    }

    IEnumerator endDefend(float delay)
    {
        defending = true;
        yield return new WaitForSeconds(delay);
        // Clears defend itself, so once set by a room the host falls back to move or idle two
        // seconds later.
        defend = false;
        defending = false;
    }
}
