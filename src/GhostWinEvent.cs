using UnityEngine;

/// <summary>
/// Relays the ghost-win ending to the GameManager.
/// </summary>
public class GhostWinEvent : MonoBehaviour
{
    public GameObject dirLight;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void gameOver()
    {
        GameManager.gm.gameOver();
    }
}
