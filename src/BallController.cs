using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Thrown ball: it can be picked up once it has slowed down, and it strips collectables from a
/// player it hits while still moving fast.
/// </summary>
public class BallController : MonoBehaviour {
    public bool canBePicked = true;
    public bool refresh = true;
    private Rigidbody rb;

	// Use this for initialization
	void Awake () {
        if(gameObject.GetComponent<Rigidbody>() != null)
        {
            gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
        
	}

    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody>();
    }
	
	// Update is called once per frame
	void Update () {
      
        // Gravity is on only above the 0.75 height and while the collider is solid, so a ball at
        // rest stays at that height without sinking.
        if (transform.position.y > 0.75 && !(GetComponent<SphereCollider>().isTrigger))
        {
            GetComponent<Rigidbody>().useGravity = true;
        }
        if (transform.position.y <= 0.75)
        {
            GetComponent<Rigidbody>().useGravity = false;
        }
        // Below a speed of 1 (sqrMagnitude 1) the ball counts as stopped, becomes a trigger and
        // can be picked up.
        if (rb.velocity.sqrMagnitude < 1)
        {
            canBePicked = true;
            GetComponent<SphereCollider>().isTrigger = true;
        }
        else
        {
            canBePicked = false;
        }
        // While a thief holds the ball, it is turned to face the carrier's way. A loose ball has no
        // parent.
        if (transform.parent != null && (GetComponent<Transform>().parent.gameObject.tag == "Thief11" || GetComponent<Transform>().parent.gameObject.tag == "Thief22"
            || GetComponent<Transform>().parent.gameObject.tag == "Thief12" || GetComponent<Transform>().parent.gameObject.tag == "Thief21"))
        {
            transform.LookAt(transform.position + transform.parent.forward);
        }
    }
    
    void OnTriggerEnter(Collider coll)
    {
        
        // A moving ball that hits a player carrying a collectable makes them drop it; a moving
        // ball that hits any other player is destroyed. Other triggers, such as rooms and the
        // robbers' warning sensors, let it fly on.
        if (coll.gameObject.GetComponent<PlayerManagement>() == null) return;
        if(!canBePicked && coll.gameObject.GetComponent<PlayerManagement>().collectableWith!=null)
        {
            StartCoroutine(BallAttack(coll));
        }
        else if(!canBePicked)
        {
            Destroy(gameObject);
        }
    }

    IEnumerator BallAttack(Collider coll)
    {
        
        if (coll.gameObject.GetComponent<PlayerManagement>().collectableWith != null)
        {
            coll.gameObject.GetComponent<DropDownCollectable>().DropDownCollectables();
        }
        Destroy(gameObject);
        yield return null;
   
    }
}
