/*
 * Drops whatever a player carries back into the level. A held collectable is dropped first, and
 * the power-up is dropped only when no collectable is held, so one call releases at most one item.
 * The dropped object is reparented under the scene object named "ItemSet", kept at its current x
 * and z, and raised a fixed height above the ground. The PlayerManagement slot that held it is
 * then cleared. Its weight, read from its CollectableItem if it has one, is taken back off the
 * player by passing the negative weight to addWeighted.
 */
using UnityEngine;

public class DropDownCollectable : MonoBehaviour
{
    /// <summary>
    /// Cached in Start from this same object, while the drop code also looks the component up again
    /// with GetComponent.
    /// </summary>
    private PlayerManagement pM;
    // Start is called before the first frame update
    void Start()
    {
        pM = this.gameObject.GetComponent<PlayerManagement>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void DropDownCollectables()
    {
        if (this.gameObject.GetComponent<PlayerManagement>().collectableWith != null
            || this.gameObject.GetComponent<PlayerManagement>().powerUpWith != null) {
                // Both pickup flags on PickUpCollectable are reset before either item is dropped,
                // whichever one is actually released.
                this.gameObject.GetComponent<PickUpCollectable>().pickUpCollectable = false;
                this.gameObject.GetComponent<PickUpCollectable>().pickUpPowerUp = false;
                GameObject Item = GameObject.Find("ItemSet");

                GameObject pe = this.gameObject.GetComponent<PlayerManagement>().powerUpWith;
                GameObject c = this.gameObject.GetComponent<PlayerManagement>().collectableWith;
                if(c != null) {
                    CollectableItem pc = c.GetComponent<CollectableItem>();
                    c.transform.parent = Item.transform;
                    float tmpx = c.transform.position.x;
                    float tmpz = c.transform.position.z;
                    float colliderScale = c.transform.localScale.y;
                    // Height is 1 plus half the item's local y scale, so a scale of 0.5 places it
                    // at y 1.25.
                    c.transform.position = new Vector3(tmpx, 1 + colliderScale/2, tmpz);
                    this.gameObject.GetComponent<PlayerManagement>().collectableWith = null;
                    this.gameObject.GetComponent<PlayerManagement>().updateHoldGold(false);
                    // Free hands can use power-ups again; a caught player stays disabled.
                    pM.updateCanUsePowerUp(!pM.getIsCaught());
                    if (pc != null) {
                        pM.addWeighted(-pc.getWeight());
                        SoundPlayer.sp.playdropGold(transform.position);
                    }
                }
                else if(pe != null) {
                    CollectableItem pp = pe.GetComponent<CollectableItem>();
                    pe.transform.parent = Item.transform;
                    float tmpx = pe.transform.position.x;
                    float tmpz = pe.transform.position.z;
                    // Unlike the collectable branch, this uses the world (lossy) scale for the
                    // height.
                    float colliderScale = pe.transform.lossyScale.y;
                    pe.transform.position = new Vector3(tmpx, 1 + colliderScale/2, tmpz);
                    this.gameObject.GetComponent<PlayerManagement>().powerUpWith = null;
                    if(pp != null) {
                        pM.addWeighted(-pp.getWeight());
                    }
                }
        }

    }
}
