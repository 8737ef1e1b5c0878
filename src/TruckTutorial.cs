/*
 * Brakes a tutorial truck with a force opposite its velocity each physics step, snapping it to
 * rest below 0.3. It reports stopped once it is at rest with start set.
 */
using UnityEngine;

public class TruckTutorial : MonoBehaviour
{
	public bool start;
    private Rigidbody rb;
    public float initSpeed = 10.0f;

    // Use this for initialization
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody>();

    }

    void FixedUpdate()
    {
        rb.AddForce(-rb.velocity.x, -rb.velocity.y, -rb.velocity.z);
        if (rb.velocity.magnitude <= 0.3)
        {
            rb.velocity = Vector3.zero;
        }
    }

    public bool stopped()
    {
        if (rb.velocity == Vector3.zero && start)
        {
            return true;
        }

        return false;
    }
}
