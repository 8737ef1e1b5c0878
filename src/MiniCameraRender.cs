/*
 * Just before its camera renders, activates every object in enableList and then deactivates every
 * object in disableList, so an object in both lists ends up inactive. There is no post-render
 * step, so these states remain for whatever renders next.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniCameraRender : MonoBehaviour {
    public List<GameObject> enableList;
    public List<GameObject> disableList;
    private Camera camera;
    private float storeIntense;
    // Use this for initialization
    void Start () 
	{
	}

    // Update is called once per frame
	void Update ()
	{
	}

    void OnPreRender()
    {
        Debug.Log("PreRender: " + gameObject.name + " " + gameObject.tag);
        foreach (GameObject g in enableList)
        {
            g.SetActive(true);
            Debug.Log("PreRender setActive: " + g.name + " " + g.tag);
        }
        foreach (GameObject g in disableList)
        {
            g.SetActive(false);
            Debug.Log("PreRender deActive: " + g.name + " " + g.tag);
        }
    }
}
