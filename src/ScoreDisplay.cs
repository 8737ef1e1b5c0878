using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills both split-screen halves once at scene start from PassingInfo.pi; suffix 1 texts belong to
/// the thief side and suffix 2 to the host side.
/// </summary>
public class ScoreDisplay : MonoBehaviour
{
    public GameObject host, thief11, thief12, thief21, thief22;
    public Text thief1Score1, thief2Score1, hostScore1, winText1;
    public Text thief1Score2, thief2Score2, hostScore2, winText2;

    // Use this for initialization
    void Start () {
        int score = PassingInfo.pi.thief1Score;
        thief1Score1.text = "Thief \n" + score.ToString();
        thief1Score2.text = "Thief \n" + score.ToString();
        int hscore = PassingInfo.pi.hostScore;
        hostScore1.text = "Host \n" + hscore.ToString();
        hostScore2.text = "Host \n" + hscore.ToString();
        //host won
        if (!PassingInfo.pi.thiefWin) {
            // When the host wins the thief side gets the losing text and the host side the winning
            // one; the else branch swaps them.
            winText1.text = "You Lose!!!\n You were caught by the super evil ghost! \n" + "Greedy Ruined Your Life.";
            winText2.text = "You Win!!!\n You Protected Your Properties!!!";
        }
        //thief won
        else {
            //set the text
            winText1.text = "You Win!!!\n You Have Stolen " + score.ToString() + " Loots of Treasure, Which Worth " + score.ToString() + " million dollars.\n" + "Nothing Ventured, Nothing Gained.";
            winText2.text = "You Lose!!!\n You Lost " + score.ToString() + " gold Chest";
        }
        // The winners' characters play the win animation and the losers' the lose one.
        playResult(!PassingInfo.pi.thiefWin, host);
        playResult(PassingInfo.pi.thiefWin, thief11, thief12, thief21, thief22);
    }

    /// <summary>
    /// Plays the result panel's animation on each character of one side that the scene holds.
    /// </summary>
    void playResult(bool won, params GameObject[] characters)
    {
        foreach (GameObject character in characters)
        {
            if (character == null) continue;
            if (won) character.GetComponent<PlayScoreAnim>().win();
            else character.GetComponent<PlayScoreAnim>().lose();
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
