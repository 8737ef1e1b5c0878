/*
 * Moves the thief camera to frame both thieves, or to its starting view when locked. Each frame
 * calCenter averages the x and z of the two thieves, using the target at index 2 or 3 when thief 0
 * or 1 is caught. calHeight then turns their spread into a distance that sets the camera height
 * and a z pull-back. The first instance becomes the shared thiefCamFollow, and its Awake position
 * is kept as the full-map position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ThiefCameraFollow : MonoBehaviour
{
    public static ThiefCameraFollow thiefCamFollow;
    public List<GameObject> targets;
    public Camera thiefCamera;
    public GameObject thiefCenterObject;
    public Vector3 fullMapPos;
    public bool lockFullMap = false;
    private float lastMaxDis;
    private Vector3 endPos = Vector3.zero;
    public float yDivideZFacotr = 2.5f;
    public float heightAdjustFacotr = 5f;
    public float speed = 0.5f;

    // Use this for initialization
    void Awake()
    {
        if (thiefCamFollow == null)
        {
            thiefCamFollow = this;
        }
        else
        {
            Destroy(gameObject);
        }
        fullMapPos = transform.position;

    }

    void Start()
    {
        thiefCamera = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        updatePostion();
    }

    private void updatePostion()
    {
        Vector3 center = calCenter();
        if (lockFullMap == true)
        {
            center = fullMapPos;
        }
        // With no time factor the camera moves at most speed units per frame, so how fast it moves
        // depends on the frame rate.
        transform.position = Vector3.MoveTowards(transform.position, center, speed);
    }

    private Vector3 calCenter()
    {
        Vector3 center = transform.position;
        Vector3 centerObjectPos = Vector3.zero;
        centerObjectPos.y = targets[0].transform.position.y;
        // use z because we will change y later
        float SumX = 0;
        float SumZ = 0;

        // The list must hold at least four targets, and indices 0 and 1 need a PlayerManagement.
        for (int i = 0; i < 2; i++)
        {
            if (targets[i].GetComponent<PlayerManagement>().getIsCaught())
            {
                SumX += targets[i + 2].transform.position.x;
                SumZ += targets[i + 2].transform.position.z;
            }
            else
            {
                SumX += targets[i].transform.position.x;
                SumZ += targets[i].transform.position.z;
            }
        }

        center.x = SumX / 2f;
        center.z = SumZ / 2f;
        centerObjectPos.x = center.x;
        centerObjectPos.z = center.z;
        float farDis = calHeight();
        // Example: farDis 30 gives height 75 and, with tan 10° about 0.176, a z change of 15 minus
        // 13.2, so z drops by about 1.8; at 75 the height is 187.5 and z drops by about 4.4.
        center.y = farDis * yDivideZFacotr;
        center.z -= (farDis / 2f - yDivideZFacotr * farDis * Mathf.Tan(10f * Mathf.PI/180f));

        return center;
    }

    private float calHeight()
    {
        float t1z, t1x;
        float t2z, t2x;
        // Unlike calCenter, this uses the target at index 2 or 3 only while that target is active
        // as well as the thief being caught.
        if (targets[0].GetComponent<PlayerManagement>().getIsCaught() && targets[2].activeSelf)
        {
            t1z = targets[2].transform.position.z;
            t1x = targets[2].transform.position.x;
        }
        else
        {
            t1z = targets[0].transform.position.z;
            t1x = targets[0].transform.position.x;
        }

        if (targets[1].GetComponent<PlayerManagement>().getIsCaught() && targets[3].activeSelf)
        {
            t2z = targets[3].transform.position.z;
            t2x = targets[3].transform.position.x;
        }
        else 
        { 
            t2z = targets[1].transform.position.z;
            t2x = targets[1].transform.position.x;
        }
        float dis1, dis2, maxDis;
        dis1 = Mathf.Abs(t1z - t2z);
        dis2 = Mathf.Abs(t1x - t2x);
        maxDis = 0;
        dis1 += heightAdjustFacotr;
        dis2 += heightAdjustFacotr;
        // The x spread is divided by 1.6 before it is compared with the z spread, and the larger
        // is clamped to 30..75; gaps of z 10 and x 40 become 15 against 28.1, giving 30.
        if (dis1 < dis2 / 1.6f)
        {
            maxDis = dis2 / 1.6f;
        }
        else
        {
            maxDis = dis1;
        }
        if (maxDis < 30)
        {
            maxDis = 30;
        }
        if (maxDis >= 75)
        {
            maxDis = 75;
        }
        return maxDis;
    }

    private IEnumerator changeView(float time, float view, float increment)
    {
        while (thiefCamera.fieldOfView != view)
        {
            thiefCamera.fieldOfView += increment;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    public void lockToFullMap() {
        lockFullMap = true;
    }

    public void unlockToFullMap() {
        lockFullMap = false;
    }
}
