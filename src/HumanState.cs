/*
 * Switches a thief into its ghost form when caught and back when released. activeGhost remembers
 * the last state, so each change of getIsCaught is acted on once rather than every frame. On
 * catch, the minimap icon is shown and the ghost body is activated and given the thief's current
 * position.
 */
using UnityEngine;

public class HumanState : MonoBehaviour
{
    public GameObject GhostBody;
    private bool activeGhost;
    private PlayerManagement pm;
    private GhostState GhostBodyState;
    private GameObject miniMapIcons;
	// Use this for initialization
	void Start () 
    {
	    pm = GetComponent<PlayerManagement>();
        if (GhostBody != null)
        {
            GhostBodyState = GhostBody.GetComponent<GhostState>();
        }
        // Throws if there is no child named "MinimapIcon".
        miniMapIcons = transform.Find("MinimapIcon").gameObject;
        
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if (pm.getIsCaught() && !activeGhost)
	    {
            miniMapIcons.SetActive(true);
	        Debug.Log("ACTIVE ghost state");
	        GhostBody.SetActive(true);
            activeGhost = true;
            GhostBodyState.ActivateGhostState(transform.position);
	    } else if (!pm.getIsCaught() && activeGhost)
	    {
            Debug.Log("deACTIVE ghost state");
            GhostBodyState.DeActivateGhostState();
            activeGhost = false;
            miniMapIcons.SetActive(false);
	    }
	}
}
