/*
 * Pickup with a value and a weight whose minimap icon hides while a thief carries it. Once
 * dropped, the icon stays hidden until the host has been inside its trigger.
 */
using UnityEngine;

public class CollectableItem : MonoBehaviour {
    public Sprite miniMapSprite;
    public SpriteRenderer miniMapIcon; 
    public int value = 10;
    public float weight = 5;
    /// <summary>
    /// Cleared when a thief carries the item, and set again only by the host's presence.
    /// </summary>
    bool hightLightByGhost = true;

	// Use this for initialization
	void Start () {
        miniMapIcon = GetComponentInChildren<SpriteRenderer>();
        miniMapSprite = GlobalSprite.globalSprite.getSprite("coinMinimapIcon");
        if (miniMapIcon != null) miniMapIcon.sprite = miniMapSprite;
    }

    // Update is called once per frame
    void Update () {
        updateMinimapIcon();
    }

    

    public int getValue()
    {
        return value;
    }

    public float getWeight()
    {
        return weight;
    }

    public void updateMinimapIcon()
    {
        if (miniMapIcon == null) return;
        // Checks the item's parent, so the icon disappears the frame the item is attached to a
        // thief.
        if (GameManager.gm.IsThief(transform.parent))
        { 
            miniMapIcon.sprite = null;
            hightLightByGhost = false;
        }
        else if (hightLightByGhost) miniMapIcon.sprite = miniMapSprite;
    }

    private void OnTriggerStay(Collider other)
    {
        // Reveals only items lying loose, not ones still held by a thief.
        if (GameManager.gm.IsHost(other.transform) && !GameManager.gm.IsThief(transform.parent)) hightLightByGhost = true;
    }
}
