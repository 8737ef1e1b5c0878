using UnityEngine;

/// <summary>
/// script for detect. haven't use
/// </summary>
public class PlayerDetected : MonoBehaviour
{
    private PlayerManagement pm;

    // Use this for initialization
    void Start()
    {
        pm = GetComponent<PlayerManagement>();
    }

    /// <summary>
    /// Any contact with an object tagged PowderDemon makes this character visible again for every
    /// frame of overlap.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "PowderDemon")
        {
            Debug.Log("ToVisible");
            // Layer 0 is the default layer, which RoomLightController also treats as the default. The
            // whole model goes back to it, as invisibility put the whole model on layer 14.
            GetComponent<PlayerMovement>().SetLayerRecursively(transform.Find("BlockyAnimated2").gameObject, 0);
            MeshRenderer mr = GetComponent<MeshRenderer>();
            Color color = mr.material.color;
            Debug.Log(color);
            color = new Color(0f, 0f, 1, 0.8f);
            mr.material.color = color;
            pm.updateInvisible(false);
        }



    }
}
