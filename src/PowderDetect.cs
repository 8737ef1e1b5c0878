using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// this script is attached and used as the power up "powder".
/// 
/// when the power is used, the powder demon appears with effect for a short time and then disappears
/// </summary>
public class PowderDetect : MonoBehaviour
{

    private PlayerManagement pM;
    public GameObject powder_demon;
    public ParticleSystem ps;

    // Use this for initialization
    void Start()
    {
        pM = gameObject.GetComponent<PlayerManagement>();
    }

    /// <summary>
    /// use the held powder: destroy the held item and spawn the powder demon
    /// </summary>
    public void UsePowder()
    {
        // Assumes the held item is the powder; whatever is in powerUpWith gets destroyed.
        Destroy(pM.powerUpWith);
        pM.powerUpWith = null;
        StartCoroutine(PowderCoroutine());
    }

    IEnumerator PowderCoroutine()
    {
        // The demon exists for only about 0.2 seconds, long enough for PlayerDetected's trigger
        // checks to reveal nearby characters.
        GameObject pd = Instantiate(powder_demon, this.transform.position, Quaternion.identity);
        // The particle effect is raised to a fixed height of 2 at the character's x and z.
        Vector3 pos = new Vector3(transform.position.x, 2, transform.position.z);
        Instantiate(ps, pos, ps.transform.rotation);
        Debug.Log("Instantiate");
        float time = 0.2f;
        while (time > 0.0f)
        {
            time -= Time.deltaTime;
            yield return null;
        }
        Destroy(pd);
    }

}
