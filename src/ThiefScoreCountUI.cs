/*
 * Shows a thief's score as a row of child icons. In Start it registers itself with GameManager as
 * the first or second thief's score display, so GameManager.gm must exist by then.
 */
using UnityEngine;

public class ThiefScoreCountUI : MonoBehaviour
{
    public int Score;
    public bool isTheif1Score = true;

    // Use this for initialization
    void Awake()
    {

    }

    void Start()
    {
        setScore(Score);
        if (isTheif1Score)
        {
            GameManager.gm.thief1ScoreUI = gameObject;
        }
        else
        {
            GameManager.gm.thief2ScoreUI = gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void setScore(int score)
    {
        int maxScore = this.transform.childCount;
        if (maxScore < score)
        {
            Debug.Log("Error, score is larger than max Score");
            return;
        }

        // The first score children are shown and the rest hidden, so score 3 with 5 children shows
        // three icons; a score above the child count leaves the display unchanged.
        for (int i = 0; i < maxScore; ++i)
        {
            if (i < score)
            {
                this.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                this.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
