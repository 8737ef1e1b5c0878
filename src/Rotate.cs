using System;
using UnityEngine;

/// <summary>
/// the Script to be attached on 3D Object like gate key, trap item, etc
/// It will Rotate the object on the Y axis, which will be used as the In game item
/// </summary>
public class Rotate : MonoBehaviour
{

    public float rotateSpeed = 30f;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Items spin only while not held by a player; once parented to a character they stop.
        if (GameManager.gm != null && !GameManager.gm.IsPlayer(transform.parent))
        {
            // rotateSpeed is in degrees per second, for example 30 gives one full turn every 12
            // seconds.
            transform.Rotate(new Vector3(0, rotateSpeed, 0) * Time.deltaTime);
        }

    }
}
