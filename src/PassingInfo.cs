/*
 * Keeps one score holder alive across scene loads through the static pi.
 */
using UnityEngine;

public class PassingInfo : MonoBehaviour {
    public static PassingInfo pi;
    public int thief1Score;
    public int thief2Score;
    public int hostScore;
    public bool thiefWin = true;

    void Awake()
    {
        // The first instance becomes pi, and any later one is destroyed. The resets below still
        // run on that duplicate rather than on pi, because Destroy takes effect only after the
        // current frame's update.
        if (pi == null)
        {
            pi = this;
        }
        else if (pi != this)
        {
            Destroy(gameObject);
        }
        thief1Score = 0;
        thief2Score = 0;
        hostScore = 8;
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void updateScore(int s1, int s2, int s3)
    {
        thief1Score = s1;
        thief2Score = s2;
        hostScore = s3;
        // Thieves win only when the host score is zero: updateScore(3, 2, 0) sets thiefWin, while
        // (3, 2, 1) clears it.
        if (s3 == 0)
        {
            thiefWin = true;
        } else
        {
            thiefWin = false;
        }
    }
}
