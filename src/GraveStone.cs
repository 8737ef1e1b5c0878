using UnityEngine;

/// <summary>
/// Singleton gravestone that marks caught ghosts as saveable.
/// </summary>
public class GraveStone : MonoBehaviour
{

    public static GraveStone graveStone;
    // Start is called before the first frame update
    void Awake()
    {
        // A duplicate gravestone destroys itself, leaving the first one as the fly target.
        if (graveStone == null) {
            graveStone = this;
        } else {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    // when one ghoust stay in the area of the gravestone, he can save.
    void OnTriggerStay(Collider other)
    {
        if (GameManager.gm.IsThief(other.transform))
        {
            GhostState tmp = other.GetComponent<GhostState>();
            // Only a caught ghost that has finished its transition and is not yet saveable is
            // flagged, so the flag is set once per catch.
            if (tmp != null && tmp.isCaught && !tmp.saveAble && tmp.ghostState) {
                // ghost stand in the grave stone
                tmp.setSaveAble(true);
            }
        }
    }
}
