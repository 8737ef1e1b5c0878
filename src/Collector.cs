/*
 * Handles power-up pickups for the player it is on. A Banana-tagged trigger goes into the player's
 * powerUpWith slot if that slot is empty. It is then parented under the player at an offset and
 * reported to the power-up UI by its tag. A solid hit from a Ball whose canBePicked is set
 * replaces any held power-up of another tag. That ball is parented beside the player and stripped
 * of physics motion.
 */
using UnityEngine;

public class Collector : MonoBehaviour {

    private PlayerManagement pM;
    public GameObject powerItemUI;

   

	// Use this for initialization
	void Start () {
        pM = gameObject.GetComponent<PlayerManagement>();

    }
	
	// Update is called once per frame
	void Update () {

	}

    
    private void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Banana"))
        {
            Debug.Log(gameObject.name);
            if (pM.powerUpWith == null)
            {
                pM.powerUpWith = coll.gameObject;
            }

            Debug.Log("get Sneaker");

            // The banana is reparented even if the slot was already held; only the slot assignment
            // depends on it being empty.
            coll.transform.parent = gameObject.transform;
            // Offset sideways by the player's x scale and 10 units down.
            coll.GetComponent<Transform>().position = gameObject.GetComponent<Transform>().position + new Vector3(1.0f * gameObject.GetComponent<Transform>().localScale.x, -10.0f, 0);

            string tag = coll.tag;
            powerItemUI.GetComponent<PowerUpItemUI>().setPowerItemUI(tag);
        }
    }
    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.CompareTag("Ball") && coll.gameObject.GetComponent<BallController>().canBePicked)
        {
            // A held power-up with a different tag is destroyed; one with the same tag is just
            // replaced in the slot.
            if (pM.powerUpWith != null && pM.powerUpWith.tag != coll.gameObject.tag)
            {
                Destroy(pM.powerUpWith);
            }
            Debug.Log("get Sneaker");
            pM.powerUpWith = coll.gameObject;
            coll.transform.parent = gameObject.transform;

            coll.gameObject.GetComponent<Transform>().position = gameObject.GetComponent<Transform>().position + new Vector3(1.0f * gameObject.GetComponent<Transform>().localScale.x, 0, 0);
            // Trigger, no gravity and zero velocity keep the carried ball from pushing the player
            // or falling away.
            coll.gameObject.GetComponent<Collider>().isTrigger = true;
            coll.gameObject.GetComponent<Rigidbody>().useGravity = false;
            coll.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

        }
    }
}
