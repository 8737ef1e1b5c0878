using UnityEngine;

/// <summary>
/// Keeps the spawn position recorded at Start.
/// </summary>
public class gold : MonoBehaviour
{
    public Vector3 originalPos;
    public bool picked;
    // Start is called before the first frame update
    void Start()
    {
        // Captured once, so later moves do not change getPos.
        originalPos = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public Vector3 getPos() {
        return originalPos;
    }

}
