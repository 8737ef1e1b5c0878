/*
 * Turns collectables carried by a thief into truck score. The thief score always equals the summed
 * value of the items parented under the objects named TruckLeft and TruckRight. Entering, staying
 * in or leaving this trigger all recompute that sum, but only the stay handler moves items. A
 * carried collectable is dropped from its carrier, animated by one of two coin effects, placed on
 * this object and reparented to it before the recount, so the recount sees it when this object is
 * one of the two trucks.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class Scorer : MonoBehaviour
{
    public bool isTeam1 = true;
    public int prevCount;
    public int curCount;
    public int score;
    public int totalValue;
    public GameObject cit, cit2;
    public AudioClip scoreSound;
    public float adjustCoinPos = 2.0f;
    private GameObject truckLeft, truckRight;
    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // Both trucks are looked up by name once, and updateValue reads their children on every
        // trigger event, so both objects must exist when Start runs.
        truckLeft = GameObject.Find("TruckLeft");
        truckRight = GameObject.Find("TruckRight");
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        updateValue();
    }

    void OnTriggerStay(Collider other)
    {
        //add to score
        if (other.gameObject.CompareTag("Collectable") && GameManager.gm.IsThief(other.gameObject.transform.parent))
        {
            other.transform.parent.GetComponent<DropDownCollectable>().DropDownCollectables();
            Debug.Log("coin into truck");
            // The second coin effect is used only while the first reports it is in use, so two
            // deposits can animate at the same time.
            if (cit.GetComponent<CoinIntoTruck>().getUseState() == false) {
                StartCoroutine(cit.GetComponent<CoinIntoTruck>().coinAnim(other.transform.position));
            } else {
                StartCoroutine(cit2.GetComponent<CoinIntoTruck>().coinAnim(other.transform.position));
            }
            Vector3 targetPos = transform.position;
            targetPos.z += adjustCoinPos;
            other.gameObject.transform.position = targetPos;
            other.gameObject.transform.parent = transform;

            if (audioSource != null)
            {
                audioSource.PlayOneShot(scoreSound);
            }
            updateValue();
            // Retagging stops the item from matching Collectable on the next stay callback, so
            // each item is scored once.
            other.gameObject.tag = "Scored";
        }
    }

    void OnTriggerExit(Collider other)
    {
        updateValue();
    }

    void updateValue()
    {
        totalValue = 0;
        for (int i = 0; i < truckLeft.transform.childCount; ++i)
        {
            GameObject item = truckLeft.transform.GetChild(i).gameObject;
            if (item.GetComponent<CollectableItem>() != null)
            {
                int value = item.GetComponent<CollectableItem>().getValue();
                totalValue += value;
            }
        }

        for (int i = 0; i < truckRight.transform.childCount; ++i)
        {
            GameObject item = truckRight.transform.GetChild(i).gameObject;
            if (item.GetComponent<CollectableItem>() != null)
            {
                int value = item.GetComponent<CollectableItem>().getValue();
                totalValue += value;
            }
        }
        score = totalValue;

        GameManager.gm.changeThiefScore(totalValue);
    }
}
