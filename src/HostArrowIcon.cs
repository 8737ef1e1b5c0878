using UnityEngine;

/// <summary>
/// Singleton arrow sprite whose transparency can be set from elsewhere.
/// </summary>
public class HostArrowIcon : MonoBehaviour
{
    public static HostArrowIcon hostArrowIcon;
    SpriteRenderer arrowRender;
    // Start is called before the first frame update
    void Start()
    {
        // Registered in Start, so callers in other Start methods may not find it yet.
        if (hostArrowIcon == null) {
            hostArrowIcon = this;
        } else {
            Destroy(gameObject);
        }
        arrowRender = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void setAlpha(float alpha)
    {
        // Does nothing until Start has cached the renderer.
        if (arrowRender == null) {
            return;
        }
        Color cur = arrowRender.color;
        cur.a = alpha;
        arrowRender.color = cur;
    }
}
