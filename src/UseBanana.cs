/*
 * Spends the held power-up and places a copy of the Banana prefab at the player's x and z, at
 * height 1, under the PowerUpSet object. This game object is stored in the copy's BananaController
 * parent field.
 */
using UnityEngine;

public class UseBanana : MonoBehaviour
{
    /// <summary>
    /// Holds the latest placed copy; Banana is the prefab it comes from.
    /// </summary>
    GameObject banana;
    public GameObject Banana;
    private PlayerManagement pM;

    // Use this for initialization
    void Start()
    {
        pM = gameObject.GetComponent<PlayerManagement>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UseBananas()
    {
        Destroy(pM.powerUpWith);
        pM.powerUpWith = null;
        float x = gameObject.GetComponent<Transform>().position.x;
        float z = gameObject.GetComponent<Transform>().position.z;

        banana = Instantiate(Banana, new Vector3(x, 1, z), Quaternion.identity);

        banana.transform.parent = GameObject.Find("PowerUpSet").transform;

        banana.GetComponent<BananaController>().parent = gameObject;
    }
}
