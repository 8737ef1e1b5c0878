/*
 * Swaps door materials and a light around camera renders so that different cameras see different
 * highlights. OnPreRender and OnPostRender run for the camera this component sits on and read
 * GameManager.gm's two door lists. The pre and post steps set opposite materials, so the swap
 * lasts only for this camera's own render. MyPreRender and MyPostRender take the rendering camera
 * as a parameter and toggle lig in the same paired way, deciding per camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class HostCameraRender : MonoBehaviour
{
    public static List<GameObject> hostDisableList;
    public static List<GameObject> hostEnableList;
    public List<GameObject> disableList;
    public List<GameObject> enableList;
    public Light lig;
    public Camera Minicamera;
    public Camera thiefcamera;
	// Use this for initialization
	void Start () 
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
    }

    /// <summary>
    /// Before this camera draws, doors in hightLightedDoors get the plain material and host-seen
    /// doors get the highlighted one. OnPostRender reverses this, so every other camera sees the
    /// opposite set highlighted.
    /// </summary>
    private void OnPreRender()
    {
        if (GameManager.gm != null)
        {
            for (int i = 0; i < GameManager.gm.hightLightedDoors.Count; i++)
            {
                GameManager.gm.hightLightedDoors[i].GetComponent<MeshRenderer>().material = GameManager.gm.DoorMaterial;
            }

            for (int i = 0; i < GameManager.gm.hightLightedDoorsSeenByHost.Count; i++)
            {
                GameManager.gm.hightLightedDoorsSeenByHost[i].GetComponent<MeshRenderer>().material = GameManager.gm.hightedDoorMaterial;
            }
        }
    }

    /// <summary>
    /// Restores the materials other cameras expect. It has to mirror OnPreRender exactly, or one
    /// view keeps the wrong highlight.
    /// </summary>
    private void OnPostRender()
    {
        if (GameManager.gm != null)
        {
            for (int i = 0; i < GameManager.gm.hightLightedDoors.Count; i++)
            {
                GameManager.gm.hightLightedDoors[i].GetComponent<MeshRenderer>().material = GameManager.gm.hightedDoorMaterial;
            }

            for (int i = 0; i < GameManager.gm.hightLightedDoorsSeenByHost.Count; i++)
            {
                GameManager.gm.hightLightedDoorsSeenByHost[i].GetComponent<MeshRenderer>().material = GameManager.gm.DoorMaterial;
            }
        }
    }

    /// <summary>
    /// A camera on display index 1 (Unity's second display) that is not named "Minimap Camera"
    /// renders with lig off, and MyPostRender turns it back on. Every other camera renders with lig
    /// on, and it is turned off afterwards. Example: a camera named "Thief Camera" on display 1
    /// renders without lig.
    /// </summary>
    public void MyPreRender(Camera cam)
    {
        Debug.Log("current camera: " + Camera.current.gameObject.name + " " + cam.gameObject.name + " targetDis " + cam.targetDisplay.ToString());

        if (cam.targetDisplay == 1 && cam.gameObject.name != "Minimap Camera")
        {
            Debug.Log("diable dir" + cam.gameObject.name);
            lig.enabled = false;
        }
        else
        {
            Debug.Log("enable dir" + cam.gameObject.name);
            lig.enabled = true;
        } 
    }

    /// <summary>
    /// Uses the same test as MyPreRender, so between renders the light is left in the state the pre
    /// step expects.
    /// </summary>
    public void MyPostRender(Camera cam)
    {
        Debug.Log("post current camera: " + Camera.current.gameObject.name + " " + cam.gameObject.name + " targetDis " + cam.targetDisplay.ToString());

        if (cam.targetDisplay == 1 && cam.gameObject.name != "Minimap Camera")
        {
            Debug.Log("post enable dir" + cam.gameObject.name);
            lig.enabled = true;
        }
        else
        {
            Debug.Log("post disable dir" + cam.gameObject.name);
            lig.enabled = false;
        } 
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }

}
