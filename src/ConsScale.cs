using UnityEngine;
// this script is used to generate a constant scale for score HUD

public class ConsScale : MonoBehaviour {
    public Vector3 originScale;

	// Use this for initialization
	void Start () {
        originScale = transform.localScale;

	}
	
	// Update is called once per frame
	void Update () {
		// Divides by the parent scale so the object keeps its original size on screen when the
		// parent is scaled.
		if(transform.parent == null)
        {
            transform.localScale = originScale;
        }
        else transform.localScale = new Vector3(originScale.x / transform.parent.localScale.x, originScale.y / transform.parent.localScale.y, originScale.z / transform.parent.localScale.z);

    }
}
