using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UseBall : MonoBehaviour
{
    private PlayerManagement pM;
    // Use this for initialization
    void Start()
    {
        pM = GetComponent<PlayerManagement>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Does nothing unless a power-up is held.
    /// </summary>
    public void UseBalls()
    {
        if (pM.powerUpWith != null)
        {
            StartCoroutine(ThrowBall());
        }
    }

    /// <summary>
    /// Turns the held power-up into a physical ball: non-kinematic, solid collider, with gravity.
    /// It is moved under "PowerUpSet" so it stops following the player. Then it is launched at 50
    /// along the facing direction.
    /// </summary>
    IEnumerator ThrowBall()
    {
        //power as a ball, and player will use it
        pM.powerUpWith.GetComponent<Rigidbody>() .isKinematic = false;
        pM.powerUpWith.GetComponent<SphereCollider>().isTrigger = false;
        pM.powerUpWith.GetComponent<Rigidbody>().useGravity = true;
        //throw the ball
        GameObject collectableSet = GameObject.Find("PowerUpSet");
        pM.powerUpWith.transform.parent = collectableSet.transform;
        Vector3 vel = transform.forward;
        vel.Normalize();
        pM.powerUpWith.GetComponent<Rigidbody>().velocity = vel * 50;
        // Cleared so the same ball can't be thrown twice.
        pM.powerUpWith = null;
        yield return null;
    }

}
