using UnityEngine;

/// <summary>
/// Attached on the result panel. Fir plays the certain animation when the game is over
/// Now it has two victory conditions for different teams.
/// </summary>
public class PlayScoreAnim : MonoBehaviour
{

    public Animator anim;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Entry points for the end-of-round result; each one clears every other bool so only one
    /// animation state stays on.
    /// </summary>
    public void win() {
        swim();
    }
    public void lose() {
        sitandLook();
    }

    void swim()
    {

        anim.SetBool("ZombieWalk", false);
        anim.SetBool("Run", false);
        anim.SetBool("Idle1", false);
        anim.SetBool("IdleStill", false);
        anim.SetBool("SitandTalk", false);
        anim.SetBool("SitandLook", false);
        anim.SetBool("SitStill", false);
        anim.SetBool("RideAnimalStill", false);
        anim.SetBool("RideAnimalMoving", false);
        anim.SetBool("HoldBow", false);
        anim.SetBool("HoldShoot", false);
        anim.SetBool("Walk", false);

        Debug.Log("win");
        anim.SetBool("Swim", true);

    }

    void sitandLook()
    {
        anim.SetBool("ZombieWalk", false);
        anim.SetBool("Run", false);
        anim.SetBool("Idle1", false);
        anim.SetBool("IdleStill", false);
        // Unlike swim, this also clears Swim, so calling lose after win switches the animation.
        anim.SetBool("Swim", false);
        anim.SetBool("SitandTalk", false);
        anim.SetBool("SitandLook", false);
        anim.SetBool("SitStill", false);
        anim.SetBool("RideAnimalStill", false);
        anim.SetBool("RideAnimalMoving", false);
        anim.SetBool("HoldBow", false);
        anim.SetBool("HoldShoot", false);
        anim.SetBool("Walk", false);

        Debug.Log("lose");
        anim.SetBool("SitandLook", true);
    }
}
