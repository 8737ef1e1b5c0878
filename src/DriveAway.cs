using UnityEngine;

/// <summary>
/// Escape truck that drives 40 units back in z once the thieves have collected the total score.
/// </summary>
public class DriveAway : MonoBehaviour {
    public bool thiefWin;
    /// <summary>
    /// Static, so all trucks share the count. gameOver runs when the second truck arrives.
    /// </summary>
    public static int leaveTurckNum = 0;
    public bool reachedGoalPos = false;
    public GameObject Driver;
    public Vector3 endPos = Vector3.zero;
    public float moveSpeed = 0.1f;

    // Use this for initialization
    void Start () {
        // The count is static and outlives a round, so each round starts it afresh.
        leaveTurckNum = 0;
        endPos = transform.position;
        endPos.z -= 40;
    }
	
	// Update is called once per frame
	void Update () {
        if(!thiefWin && GameManager.gm.thief1Score >= GameManager.gm.totalScore)
        {
            thiefWin = true;
        }
        updatePos();

    }

    void updatePos()
    {
        if(!thiefWin) return;
        // moveSpeed is the distance moved per frame, so the speed of the truck depends on the
        // frame rate.
        transform.position = Vector3.MoveTowards(transform.position, endPos, moveSpeed);
        
        if(!reachedGoalPos && transform.position == endPos)
        {
            leaveTurckNum++;
            reachedGoalPos = true;
        }

        if(leaveTurckNum == 2)
        {
            GameManager.gm.gameOver();
            // Dropping the count to 1 makes gameOver run only once, unless another truck later
            // arrives.
            leaveTurckNum--;
        }
    }
}
