/*
 * Keeps one shared player for the game's sound effects, each played as a one-shot clip through
 * PlayClipAtPoint. The first instance to run Start becomes sp, and a later one removes only this
 * component. In tutorial mode the tutorial music is started once in the same way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer sp;
    public AudioClip openDoor, closeDoor, pickUpGold, dropGold, savedMate, timeOutBell,TutorialBGM, bothCaught;
    public float volume = 1.0f;
    public AudioListener listener;
    public bool tutorialMode = false;

    void Start()
    {
        if (sp != null && sp != this)
            Destroy(this);
        else
            sp = this;
        if (tutorialMode) playClip(TutorialBGM, Vector3.zero);
    }

    void Update()
    {
    }

    public void playOpenDoor(Vector3 pos)
    {
        playClip(openDoor, pos);
    }

    public void playCloseDoor(Vector3 pos)
    {
        playClip(closeDoor, pos);
    }

    public void playsavedMate(Vector3 pos)
    {
        playClip(savedMate, pos);
    }

    public void playdropGold(Vector3 pos)
    {
        Debug.Log("play drop gold");
        playClip(dropGold, pos);
    }

    public void playpickUpGold(Vector3 pos)
    {
        playClip(pickUpGold, pos);
    }

    public void playtimeOutBell(Vector3 pos)
    {
        playClip(timeOutBell, pos);
    }

    public void playbothCaught(Vector3 pos)
    {
        StartCoroutine(delayPlayClip(bothCaught,pos,2f));
    }

    public void playClip(AudioClip clip, Vector3 pos)
    {
        // All three coordinates are replaced with the listener's, so pos has no effect and each
        // clip plays at zero distance from the listener; a null clip is skipped.
        Vector3 adjustPos = pos;
        adjustPos.y = listener.transform.position.y;
        adjustPos.z = listener.transform.position.z;
        adjustPos.x = listener.transform.position.x;
        if (clip != null)  AudioSource.PlayClipAtPoint(clip, adjustPos, volume);
    }

    IEnumerator delayPlayClip(AudioClip clip, Vector3 pos, float delay)
    {
        // The listener position is read after the wait, 2 seconds for playbothCaught, so it
        // follows where the listener is at that moment.
        yield return new WaitForSeconds(delay);
        Vector3 adjustPos = pos;
        adjustPos.y = listener.transform.position.y;
        adjustPos.z = listener.transform.position.z;
        adjustPos.x = listener.transform.position.x;
        if (clip != null) AudioSource.PlayClipAtPoint(clip, adjustPos, volume);
    }

}
