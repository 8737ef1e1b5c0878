/*
 * Plays background music through one AudioSource held as a scene singleton, and every track change
 * is a fade-out followed by a fade-in. Each frame it handles test keys, plays a clock clip once
 * when the time left reaches that clip's length, and moves to darker tracks as the time left
 * falls. Chase music from playChaseSound overrides the time-based choice until endChaseSound runs.
 * The shared fading flag stays set from the start of a fade-out until its fade-in ends, and
 * playerBGM drops any request made in that window, so callers that need a change keep asking on
 * later frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioPlayer : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to wake; any later instance destroys its own GameObject.
    /// </summary>
    public static AudioPlayer audioPlayer;
    public AudioSource audioSource;
    public AudioClip sneakBGM;
    public AudioClip BGM_2;
    public AudioClip BGM_3;
    public AudioClip clockClip;
    public AudioClip chaseClip;
    public AudioClip lastClip;
    public bool playedClockClip;
    public bool playingChaseClip;
    public bool fading;

    public float FadeSpeed = 0.2f;
    public float smoothFactor = 0.1f;

    void Awake()
    {
        if (audioPlayer == null)
        {
            audioPlayer = this;
        }
        else if (audioPlayer != this)
        {
            Destroy(gameObject);
        }

        audioSource = GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start () {
        lastClip = null;
        playedClockClip = false;
        playingChaseClip = false;
        fading = false;
        if (audioSource == null)
        {
            Debug.Log("Error, no audio source attached");
        }
        else
        {
            audioSource.loop = true;
            audioSource.volume = 0f;
            audioSource.clip = sneakBGM;
            StartCoroutine(fadeIn());
        }
	}
	
	// Update is called once per frame
	void Update () {
        // test
        if (Input.GetKeyDown("s"))
        {
            playerBGM(sneakBGM);
        }
        if (Input.GetKeyDown("c"))
        {
            playerBGM(BGM_2);
        }
        playClockClip();
        updateBGM();
	}

    void playClockClip()
    {
        // With a clock clip of 10 seconds, it plays once time left is 10 seconds or less, and only
        // once, since Start is the only other place the flag is set.
        if (!playedClockClip && clockClip != null && GameManager.gm.getTimeLeft() <= clockClip.length)
        {
            AudioSource.PlayClipAtPoint(clockClip, transform.position);
            playedClockClip = true;
        }
    }

    void updateBGM()
    {
        if (GameManager.gm == null || playingChaseClip) return;
        // With initTime 120, below 30 seconds left gives BGM_3 and below 60 gives BGM_2; the clip
        // check stops a track that is already playing from restarting every frame.
        if (GameManager.gm.getTimeLeft() < GameManager.gm.initTime / 4.0f)
        {
            if (audioSource.clip != BGM_3)
            {
                playerBGM(BGM_3);
            }
        }
        else if (GameManager.gm.getTimeLeft() < GameManager.gm.initTime / 2.0f)
        {
            if (audioSource.clip != BGM_2)
            {
                playerBGM(BGM_2);
            }
        }

    }

    public void playChaseSound()
    {
        // Stores the clip that was playing so it can be brought back after the chase. During a
        // fade the switch would be dropped, so it is asked for again on a later call.
        if (audioSource.clip == chaseClip || fading) return;
        lastClip = audioSource.clip;
        playerBGM(chaseClip);
        playingChaseClip = true;
    }

    public void endChaseSound()
    {
        // Only ends a chase if the chase clip or no clip is playing, so it won't replace another
        // track.
        if (audioSource.clip != null && audioSource.clip != chaseClip) return;
        playerBGM(sneakBGM);
        playingChaseClip = false;
    }

    public void playerBGM(AudioClip clip)
    { 
        if (audioSource == null || fading) return;
        
        StartCoroutine(fadeOutAndSwitch(clip));
    }

    private IEnumerator fadeOutAndSwitch(AudioClip clip)
    {
        fading = true;
        // Volume is forced to 1 before the fade-out, so the fade always runs from full volume.
        audioSource.Play();
        float startVolume = audioSource.volume; 
        audioSource.volume = 1.0f;
        while (audioSource.volume > 0)
        {
            // With FadeSpeed 0.2 and smoothFactor 0.1, volume falls by half a unit per second, so
            // the fade-out lasts about 2 seconds, and the fade-in about the same.
            audioSource.volume -= Time.deltaTime / FadeSpeed * smoothFactor;
            yield return null;
        }

        // The clip is swapped only after the volume reaches zero, so the cut is silent.
        audioSource.clip = clip;
        StartCoroutine(fadeIn());
    }

    private IEnumerator fadeIn()
    {
        // Marked as a fade too, so a track change asked for during the first fade-in waits for it.
        fading = true;
        audioSource.Play();
        audioSource.volume = 0f;
        while (audioSource.volume < 1.0f)
        {
            audioSource.volume += Time.deltaTime / FadeSpeed * smoothFactor;
            yield return null;
        }
        // Pins the volume to exactly 1 before clearing fading, which lets track changes through
        // again.
        audioSource.volume = 1;
        fading = false;
    }
}
