using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds enable and disable lists; its pre-render hook does nothing.
/// </summary>
public class MinimapCameraRender : MonoBehaviour {
    public List<GameObject> enableList;
    public List<GameObject> disableList;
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
    } 
}
