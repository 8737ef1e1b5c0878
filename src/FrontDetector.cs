using UnityEngine;

/// <summary>
/// Empty trigger handler.
/// </summary>
public class FrontDetector : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Does nothing on trigger stay.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
    }


}
