/*
 * Trap that counts stayTime down in FixedUpdate and destroys itself at zero. A thief or host
 * touching it, other than the object whose tag matches parent's, has its movement stopped for 5
 * seconds, and the trap is used up.
 */
using UnityEngine;

public class BananaController : MonoBehaviour {
    public GameObject parent;

    public float stayTime = 20.0f;

    

    // Use this for initialization
    void Start () {

    }

    private void FixedUpdate()
    {
        Debug.Log("Banana created");
        stayTime -= Time.deltaTime;
        if(stayTime <= 0)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        Debug.Log("banana coll");
        if(coll.tag == "Thief11" || coll.tag == "Thief12" || coll.tag == "Thief21" || coll.tag == "Thief22" || coll.tag == "Host")
        {
            // Compared by tag, so anyone sharing the dropper's tag is also spared.
            if(coll.tag != parent.tag)
            {
                coll.GetComponent<StopMove>().Stopmove(5.0f);
                Destroy(gameObject);
            }
        }
    }
}
