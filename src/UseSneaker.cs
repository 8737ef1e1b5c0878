using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UseSneaker : MonoBehaviour
{
    private PlayerManagement pM;
    // The boost running, and the speed it goes back to.
    private Coroutine boost;
    private float originSpeed;

    // Use this for initialization
    void Start()
    {
        pM = gameObject.GetComponent<PlayerManagement>();
    }

    public void UseSneakers()
    {
        Destroy(pM.powerUpWith);
        pM.powerUpWith = null;

        // A sneaker used during a boost starts it afresh from the speed before it.
        if (boost != null) { StopCoroutine(boost); pM.speed = originSpeed; }
        boost = StartCoroutine(SneakerCoroutine());
    }

    /// <summary>
    /// For 20 seconds, counted down by frame time, the speed is set from pM.speed cast to int and
    /// then multiplied by 1.3. For example, 5.7 gives 6.5. Afterwards it goes back to the old speed.
    /// </summary>
    IEnumerator SneakerCoroutine()
    {
        //let player have fast speed 
        float time = 20;
        originSpeed = pM.speed;
        pM.speed = (int)originSpeed * 1.3f;
        while (time > 0)
        {
            time -= Time.deltaTime;
            yield return null;
        }
       pM.speed = originSpeed;
    }
}
