/*
 * Drops the power-up a player holds by reparenting it under the scene object named "PowerUpSet",
 * keeping its x and z, resting it at half its local y scale and clearing the player's powerUpWith
 * slot.
 */
using UnityEngine;

public class DropDownPowerUp : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    public void DropDownPowerUps()
    {
        if (this.gameObject.GetComponent<PlayerManagement>().powerUpWith != null) {
            GameObject PowerUpSet = GameObject.Find("PowerUpSet");
            this.gameObject.GetComponent<PlayerManagement>().powerUpWith.transform.parent = PowerUpSet.transform;
            float tmpPwx = this.gameObject.GetComponent<PlayerManagement>().powerUpWith.transform.position.x;
            float tmpPwz = this.gameObject.GetComponent<PlayerManagement>().powerUpWith.transform.position.z;
            float PwcolliderScale = this.gameObject.GetComponent<PlayerManagement>().powerUpWith.transform.localScale.y;
            this.gameObject.GetComponent<PlayerManagement>().powerUpWith.transform.position = new Vector3(tmpPwx, PwcolliderScale/2, tmpPwz);
            // An item tagged "Ball" is made physical again: gravity is turned on, its collider
            // becomes solid instead of a trigger, and its velocity is zeroed so it starts from
            // rest.
            if (this.gameObject.GetComponent<PlayerManagement>().powerUpWith.tag == "Ball") {
                this.gameObject.GetComponent<PlayerManagement>().powerUpWith.GetComponent<Rigidbody>().useGravity = true;
                this.gameObject.GetComponent<PlayerManagement>().powerUpWith.GetComponent<Collider>().isTrigger = false;
                this.gameObject.GetComponent<PlayerManagement>().powerUpWith.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
            }
            // Cleared last, because every step above reads the item through this field.
            this.gameObject.GetComponent<PlayerManagement>().powerUpWith = null;
        }
    }
}
