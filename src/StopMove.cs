/*
 * Freezes a player for a given time by clearing PlayerManagement.canMove, counting the time down
 * frame by frame in a coroutine, then setting it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StopMove : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Stopmove(float stopTime)
    {
        StartCoroutine(StopMoveIE(stopTime));
    }

    public IEnumerator StopMoveIE(float stopTime)
    {
        Debug.Log("cannot move");
        gameObject.GetComponent<PlayerManagement>().canMove = false;
        // Overlapping calls run separately, and whichever ends first restores movement.
        while (stopTime > 0)
        {
            stopTime -= Time.deltaTime;
            yield return null;
        }
        gameObject.GetComponent<PlayerManagement>().canMove = true;
        Debug.Log("canmove");
    }
}
