/*
 * Shows a coin image that pops up above a world point as seen from a chosen camera, then hides it.
 * isUsing reports whether the animation is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinIntoTruck : MonoBehaviour {
    public GameObject truck;
    public AnimationCurve ac;
    private Camera thiefCam;
    private Vector3 screenPos;
    private float count;
    public Sprite p10;
    private bool isUsing;
    // Use this for initialization
    void Start () {
        Camera[] cameras = new Camera[3];
        Camera.GetAllCameras(cameras);
        // Uses whichever camera is second in the array GetAllCameras fills.
        thiefCam = cameras[1];
        count = 0;
    }
	

    public IEnumerator coinAnim(Vector3 pos)
    {
        isUsing = true;
        Image imageui = GetComponent<Image>();
        imageui.color = new Color(1, 1, 1, 1);
        imageui.sprite = p10;
        screenPos = thiefCam.WorldToScreenPoint(pos);
        // count rises by 0.05 after each 0.05 s wait up to 0.5, so the coin rises and falls over
        // about half a second, up to 200 pixels times the curve value.
        while (count <= 0.5)
        {
            imageui.transform.position = screenPos + new Vector3(0, 200 * ac.Evaluate(count), 0);
            yield return new WaitForSeconds(0.05f);
            count += 0.05f;
        }
        count = 0;
        // Clearing the colour to transparent and the sprite to null hides the image until the next
        // call.
        imageui.color = new Color(0,0,0,0);
        imageui.sprite = null; 
        yield return null;

        isUsing = false;
    }

    public bool getUseState()
    {
        return isUsing;
    }
}
