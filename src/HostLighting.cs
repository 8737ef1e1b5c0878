/*
 * Drives a light from the player's invisibility flag every frame. While invisible, the light is
 * green with invisRange and invisIntense, and the AudioSource plays. Otherwise it is white with
 * range and Intense, and the audio is paused.
 */
using UnityEngine;

public class HostLighting : MonoBehaviour {
    public Color whiteColor = new Color(1f, 1f, 1f, 1f);
    public Color greenColor = new Color(0x12 / 255.0f, 0x98 / 255.0f, 0x00, 1f);
    public float range = 8f;
    public float Intense = 10f;
    public float invisRange = 20f;
    public float invisIntense = 20f;

    public AudioClip invisClip;

    private AudioSource audioSouce;
    private PlayerManagement pm;
    private Light pointLight;
	// Use this for initialization
	void Start () 
    {
        // Searches this object and then its parents, so the light can sit on a child of the
        // player.
        pm = this.GetComponentInParent<PlayerManagement>();
        pointLight = GetComponent<Light>();
	    audioSouce = GetComponent<AudioSource>();
	    if (pm == null || pointLight == null)
	    {
	        Debug.Log("Error, host has no pm or light");
	    }

	}
	
	// Update is called once per frame
	void Update () 
    {
        if (pm.getInvisible() )
        {
            pointLight.color = greenColor;
            pointLight.range = invisRange;
            pointLight.intensity = invisIntense;
            // Checked so that Play is not restarted every frame while invisible.
            if (!audioSouce.isPlaying)
            {
                audioSouce.Play();
            }
        } else
        {
            pointLight.color = whiteColor;
            pointLight.range = range;
            pointLight.intensity = Intense;
            if (audioSouce.isPlaying)
            {
                audioSouce.Pause();
            }
        }
        
	}
}
