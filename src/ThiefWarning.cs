/*
 * Warns a robber that the host is near. While a Host-tagged collider is inside this trigger,
 * isWarning is set, the three rings under the parent's PlayerHighlight flash between their own
 * color and white, and the player's controller rumbles harder the closer the host is. Trigger stay
 * keeps distance current for the rumble, and trigger exit clears the warning and restores the
 * color. The static shakingNum counts rumbling robbers across all instances, and the chase sound
 * plays while it is above zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThiefWarning : MonoBehaviour
{

    public int playerNum = -1;
    private MeshRenderer ring1;
    private MeshRenderer ring2;
    private MeshRenderer ring3;


    private Color color;
    public bool isWarning;
    /// <summary>
    /// Shared by every instance; each adds at most one while its addedShaking is set, so the value
    /// equals the number of rumbling robbers.
    /// </summary>
    public static int shakingNum = 0;
    public bool addedShaking;
    public float distance;

    PlayerManagement pm;
   

    // Use this for initialization
    void Start()
    {
        Transform tf = this.transform.parent;
        Transform child = tf.Find("PlayerHighlight");

        ring1 = child.Find("Plane (3)").GetComponent<MeshRenderer>();
        ring2 = child.Find("Plane (4)").GetComponent<MeshRenderer>();
        ring3 = child.Find("Plane (5)").GetComponent<MeshRenderer>();
        // The ring's own color is cached so flashing and trigger exit can restore it.
        color = ring1.material.color;

        this.pm = this.transform.parent.gameObject.GetComponent<PlayerManagement>();
        this.playerNum = pm.playerNum;

        StartCoroutine(viberation());

        Debug.Log(this.gameObject.tag);
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Host")
        {
            isWarning = true;
            StartCoroutine("flash");

        }

    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Host")
        {
            distance = Vector3.Distance(this.transform.position, other.transform.position);

        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Host")
        {
            isWarning = false;
            // A far distance, which normalizeDis maps to its weakest power of 0.02.
            distance = 1000;

            setAllMesh();

        }
    }

    IEnumerator flash()
    {
        while (isWarning)
        {
            setMesh(color);
            yield return new WaitForSeconds(0.2f);

            // Checking again before the white half means a flash interrupted by trigger exit
            // doesn't paint white over the color setAllMesh just restored.
            if (!isWarning) { break; }
            setMesh(Color.white);
            yield return new WaitForSeconds(0.2f);
        }
    }

    void setMesh(Color cl)
    {
        if (ring1 != null) { ring1.material.color = cl; }
        if (ring2 != null) { ring2.material.color = cl; }
        if (ring3 != null) { ring3.material.color = cl; }
    }

    void setAllMesh()
    {
        // Leaves the rings untouched if any renderer or material is missing.
        if(ring1 == null || ring2 == null || ring3 == null ||
            ring1.material == null || ring2.material == null || ring3.material == null) { return;  }
        ring1.material.color = color;
        ring2.material.color = color;
        ring3.material.color = color;
    }

    IEnumerator viberation()
    {
        while (true)
        {
            // Rumbles only while warned, not caught, and with no GhostState on this object or a
            // parent.
            if (isWarning && !pm.getIsCaught() &&
                this.GetComponentInParent<GhostState>() == null)
            {
                InControl.InputManager.Devices[playerNum].Vibrate(normalizeDis(distance),normalizeDis(distance));
                // addedShaking makes each instance count itself once in shakingNum, however many
                // ticks it rumbles.
                if (!addedShaking)
                {
                    shakingNum++;
                    this.addedShaking = true;
                }

            }
            else
            {
                InControl.InputManager.Devices[playerNum].Vibrate(0, 0);
                if (addedShaking)
                {
                    shakingNum--;
                    this.addedShaking = false;
                }
            }

            if (shakingNum > 0)
            {
                if(AudioPlayer.audioPlayer != null)
                {
                    AudioPlayer.audioPlayer.playChaseSound();
                }
            }
            else
            {
                if (AudioPlayer.audioPlayer != null)
                {
                    AudioPlayer.audioPlayer.endChaseSound();
                }
            }

                yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    // Gives back this robber's share of the count when it goes, as with the scene at a reload.
    void OnDisable()
    {
        if (addedShaking)
        {
            shakingNum--;
            this.addedShaking = false;
        }
    }

    private float normalizeDis(float dis)
    {
        // Maps distance to rumble power in steps over a 20-unit range: 15 or more gives 0.02, 10
        // up to 15 gives 0.4, above 5 up to 10 gives 0.8, and 5 or less gives full power 1. For
        // example, 12 gives per 0.6 and power 0.4.
        float minpower = 1;
        float maxDis = 20;

        float per = dis / maxDis;

        if (per >= 0.75)
        {
            minpower = 0.02f;
        }
        else if (per >= 0.5)
        {
            minpower = 0.4f;
        }
        else if (per > 0.25)
        {
            minpower = 0.8f;
        }

        return minpower;

    }

}
