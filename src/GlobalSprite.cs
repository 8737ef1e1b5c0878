using UnityEngine;

/// <summary>
/// Singleton holding sprites shared across scenes.
/// </summary>
public class GlobalSprite : MonoBehaviour
{
    public static GlobalSprite globalSprite;
    public Sprite coinMinimapIcon;

    void Awake() {
        // A later copy destroys itself in Awake, so the first instance stays.
        if (globalSprite != null) {
            Destroy(gameObject);
        } else {
            globalSprite = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if (globalSprite != null && globalSprite != this) {
            Destroy(gameObject);
        } else {
            globalSprite = this;
        }

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Returns null for any name other than "coinMinimapIcon".
    /// </summary>
    public Sprite getSprite(string name)
    {
        if (name == "coinMinimapIcon") {
            return coinMinimapIcon;
        }
        return null;
    }
}
