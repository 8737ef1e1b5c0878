// The start's part of an animation clip: in Unity the ghost-win object's clip ends with an event
// that calls GhostWinEvent.gameOver. Once the object is shown and the clip's length has passed,
// this sends that function to it.
using UnityEngine;

public class ClipEvent : MonoBehaviour
{
    public float length = 3f;
    public string function = "gameOver";
    float shownAt;
    bool sent;

    void OnEnable()
    {
        shownAt = Time.time;
    }

    void Update()
    {
        if (!sent && Time.time - shownAt >= length)
        {
            sent = true;
            World.SendMessage(gameObject, function);
        }
    }
}
