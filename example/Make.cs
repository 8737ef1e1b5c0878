// The start's helpers for building scene objects in code, with blank placeholder art.
using UnityEngine;
using UnityEngine.UI;

static class Make
{
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        if (tag != null) go.tag = tag;
        if (!active) go.SetActive(false);
        return go;
    }

    public static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = Obj(name, parent, active: active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Picture(string name, GameObject parent, Sprite sprite = null, bool active = true)
    {
        Image i = Obj(name, parent, active: active).AddComponent<Image>();
        i.sprite = sprite;
        return i;
    }

    public static Sprite Art(string name) { return Sprite.Create(name); }

    public static AudioClip Clip(string name, float length = 1f) { return AudioClip.Create(name, length); }

    public static Material Paint(string name, Color color)
    {
        var m = new Material(Shader.Find("Standard")) { name = name };
        m.color = color;
        return m;
    }

    public static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger = false)
    {
        BoxCollider b = go.AddComponent<BoxCollider>();
        b.size = new Vector3(sx, sy, sz);
        b.isTrigger = trigger;
        return b;
    }

    /// <summary>A body held upright at its height; drag stands in for the floor's friction.</summary>
    public static Rigidbody Body(GameObject go, bool kinematic = false, float drag = 10)
    {
        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.isKinematic = kinematic;
        rb.drag = drag;
        rb.useGravity = false;
        rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
        return rb;
    }

    public static Canvas UiCanvas(string name)
    {
        GameObject go = Obj(name);
        go.AddComponent<Canvas>();
        go.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
        return go.GetComponent<Canvas>();
    }

    /// <summary>A camera with its fade (SmoothSceneTransition) over a black panel of its own.</summary>
    public static SmoothSceneTransition FadingCamera(string name, float x, float y, float z)
    {
        GameObject cam = Obj(name, null, x, y, z);
        cam.AddComponent<Camera>();
        SmoothSceneTransition fade = cam.AddComponent<SmoothSceneTransition>();
        fade.blackPanel = Picture(name + "BlackPanel", UiCanvas(name + "Fade").gameObject, Art("black")).gameObject;
        return fade;
    }

    /// <summary>The persistent pad manager object that Control removes before going back to the menu.</summary>
    public static void PadManager()
    {
        if (GameObject.Find("Incontrol") == null) Object.DontDestroyOnLoad(Obj("Incontrol"));
    }

    /// <summary>The one PassingInfo that carries the scores between scenes; a second copy destroys itself.</summary>
    public static void ScoreCarrier() { Obj("PassingInfo").AddComponent<PassingInfo>(); }
}
