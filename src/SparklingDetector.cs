/*
 * Shows a sparkle effect while any thief is inside this trigger. It counts thieves in and out,
 * turning the child particle emission on at the first entry and off when the count returns to
 * zero.
 */
using UnityEngine;

public class SparklingDetector : MonoBehaviour
{
    private int thiefNum;
    ParticleSystem ps;
    public float triggerRadius;

    // Use this for initialization
    void Start()
    {
        ps = GetComponentInChildren<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame: the Sparkling child is hidden whenever the object two levels up is a
        // thief, so both parents and that child must exist.
        if (GameManager.gm != null && GameManager.gm.IsThief(transform.parent.parent)) {
            transform.Find("Sparkling").gameObject.SetActive(false);
        } else {
            transform.Find("Sparkling").gameObject.SetActive(true);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (GameManager.gm != null && GameManager.gm.IsThief(other.transform))
        {
            var emission = ps.emission;
            emission.enabled = true;
            thiefNum++;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (GameManager.gm != null && GameManager.gm.IsThief(other.transform))
        {
            thiefNum--;
        }
        if (thiefNum == 0)
        {
            var emission = ps.emission;
            emission.enabled = false;
        }
    }
}
