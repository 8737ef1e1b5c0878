/*
 * Runs a round. A single shared instance counts down the match clock, keeps the thieves' chest
 * score and its on-screen text, and decides when play stops. Play stops when the clock reaches
 * zero, when the score reaches totalScore, or when both team-one thieves are caught; each case
 * sets StopGame and swings the thief camera to the full map. The clock and capture cases also show
 * ghostWinObject. Other scripts use it to tell players, thieves and the host apart by tag and to
 * hold the lists of highlighted doors.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static instance that other scripts read as GameManager.gm; Awake always leaves it pointing
    /// at the manager that woke most recently.
    /// </summary>
    public static GameManager gm = null;
    public int totalScore = 10;
    public int totalCollectable = 9;
    /// <summary>
    /// Match length in seconds, measured against Time.timeSinceLevelLoad; the time left is initTime
    /// minus that value.
    /// </summary>
    public float initTime = 300f;

    public Text timeText;
    public Text thief1Text;
    public Text thief2Text;
    public GameObject thief1ScoreUI;
    public GameObject thief2ScoreUI;
    public Text ghostTimeText;
    public Text ghostScoreText;

    public GameObject host;
    public GameObject thief11;
    public GameObject thief12;
    public GameObject thief21;
    public GameObject thief22;
    public bool checkTeam1;
    public bool checkTeam2;
    public bool gameEnd = false;
    public int thief1Score;
    public int thief2Score;
    public GameObject ghostWinObject;
    /// <summary>
    /// Doors lit by thieves and doors lit by the host are kept in separate lists, which
    /// HighlightDetector fills and empties.
    /// </summary>
    public List<GameObject> hightLightedDoors;
    public List<GameObject> hightLightedDoorsSeenByHost;
    public Material hightedDoorMaterial;
    public Material DoorMaterial;
    /// <summary>
    /// Once set, updateTime, changeThiefScore and checkBothCaught all return without acting.
    /// </summary>
    public bool StopGame;


    // Awake is called first
    void Awake()
    {
        if (gm == null) {
            gm = this;
        } else if (gm != this) {
            Destroy(gameObject);
            gm = this;
        }
    }
    void Start()
    {
        if (GameObject.Find("Tutorial") != null)
        {
            // A scene object named "Tutorial" stretches the clock to 30000 seconds, far longer
            // than a normal round.
            initTime = 30000f;
        }
        StartCoroutine(shiningText());
        if (TutorialControl.tc == null) {
            if (timeText != null) {
                    timeText.text = "Time: " + initTime.ToString() + "s";
                }
            // The second and third displays are activated only when they exist, so this step is
            // skipped on a single screen.
            if (Display.displays.Length > 1) {
                Display.displays[1].Activate();
                }
            if(Display.displays.Length > 2) {
                Display.displays[2].Activate();
                }
        }


        if (thief1Text != null) {
            thief1Text.text = "Chest: " + thief1Score.ToString() + "  / 6";
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Number keys act as shortcuts: 2 reloads the current scene, 6 ends the game, and 7 moves
        // initTime so about three seconds remain.
        if (Input.GetKeyDown("2")) {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        if (Input.GetKeyDown("6")) {
            gameOver();
        }

        if (Input.GetKeyDown("7")) {
            initTime = Time.timeSinceLevelLoad + 3f;
        }

        // While a TutorialControl exists, none of the timer, capture check or text refresh runs
        // here.
        if(TutorialControl.tc == null) {
            if (!gameEnd && !StopGame) {
            updateTime();
            checkBothCaught();
            }
            thief1Text.text = "Chest: " + thief1Score.ToString() + "  / 6";
            ghostScoreText.text = "Chest Lost: " + thief1Score.ToString() + " /" + totalScore.ToString() + "Chests";
        }

    }

    private void updateTime() {
        if (StopGame) {
            return;
        }
        // Whole seconds left, rounded down: with initTime 300 and 120.4 s since load this gives
        // 179.
        float gametime = Mathf.Floor(initTime - Time.timeSinceLevelLoad);
        if (gametime <= 0) {
            timeText.text = "Time: 0s";
            ghostTimeText.text = "Time to win: 0s";
            ThiefCameraFollow.thiefCamFollow.speed = 1;
            ThiefCameraFollow.thiefCamFollow.lockToFullMap();
            SoundPlayer.sp.playtimeOutBell(transform.position);
            ghostWinObject.SetActive(true);
            // Update skips this method once StopGame is set, so the bell and the win screen fire
            // only once.
            StopGame = true;
        } else {
            timeText.text = "Time Left: " + gametime.ToString() + "s";
            ghostTimeText.text = "Time to win: " + gametime.ToString() + "s";
        }
    }

    private IEnumerator shiningText() {
        for (;;) {
            float gametime = Mathf.Floor(initTime - Time.timeSinceLevelLoad);
            // Blinks the clock text every half second once less than a quarter of initTime
            // remains, for example below 75 s of a 300 s match; the loop runs for the life of the
            // object.
            if (gametime < initTime * 0.25) {
                flipTextColor();
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    private void flipTextColor()
    {
        if (timeText == null || ghostTimeText == null) {
            return;
        }
        // A green channel of 1 means the text is white, so it turns red; any other colour goes
        // back to white, which gives the red-white blink.
        if (timeText.color.g == 1) {
            timeText.color = new Color(1f, 0f, 0f, 1f);
            ghostTimeText.color = new Color(1f, 0f, 0f, 1f);
        } else {
            timeText.color = new Color(1f, 1f, 1f, 1f);
            ghostTimeText.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    public void gameOver() {
        gameEnd = true;
        StopGame = false;
        // Passes the thief score, the total and the chests not taken, for example 4, 10 and 6.
        PassingInfo.pi.updateScore(thief1Score, totalScore, totalScore - thief1Score);
        SceneManager.LoadScene("ScoreScene",LoadSceneMode.Single);
    }

    public void changeThiefScore(int n)
    {
        if (StopGame) {
            return;
        }
        if (!gameEnd) {
            // The incoming value is divided by 10 with integer division, so 35 becomes 3 chests.
            thief1Score = n/10;
            thief1Text.text = "Chest: " + thief1Score.ToString() + "  / 6";
            if (thief1ScoreUI != null) {
                thief1ScoreUI.GetComponent<ThiefScoreCountUI>().setScore(thief1Score);
            }

            Debug.Log(thief1Score);
        }
        // Reaching the total freezes play and sends the camera to the full map, but unlike the
        // other end conditions it does not show ghostWinObject.
        if (thief1Score >= totalScore) {
            ThiefCameraFollow.thiefCamFollow.speed = 1;
            ThiefCameraFollow.thiefCamFollow.lockToFullMap();
            StopGame = true;
        }
    }

    public void updateRemainScore()
    {
    }

    private void replay() {
        gameEnd = false;
        SceneManager.LoadScene("GameScence", LoadSceneMode.Single);
    }

    private void checkBothCaught() {
        if (StopGame) {
            return;
        }
        PlayerManagement player11 = thief11.GetComponent<PlayerManagement>();
        PlayerManagement player12 = thief12.GetComponent<PlayerManagement>();
        // Only the two team-one thieves are checked, and checkTeam1 makes this fire once even
        // while both stay caught.
        if (player11.getIsCaught() && player12.getIsCaught() && !checkTeam1) {
            checkTeam1 = true;
            ThiefCameraFollow.thiefCamFollow.speed = 1;
            ThiefCameraFollow.thiefCamFollow.lockToFullMap();
            SoundPlayer.sp.playbothCaught(transform.position);
            ghostWinObject.SetActive(true);
            StopGame = true;
        }
    }

    public bool compareTag(GameObject obj1, GameObject obj2) {
        if (obj1 == null || obj2 == null) {
            return false;
        }
        // Identity is by tag, so any object that shares a tag with one of the reference players
        // counts as that player.
        return obj1.tag == obj2.tag;
    }

    public bool IsPlayer(Transform transform) {
        if (transform == null) {
            return false;
        }
        return compareTag(transform.gameObject, host)
            || compareTag(transform.gameObject, thief11)
            || compareTag(transform.gameObject, thief12)
            || compareTag(transform.gameObject, thief21)
            || compareTag(transform.gameObject, thief22);
    }

    public bool IsThief(Transform transform) {
        if (transform == null) {
            return false;
        }
        return compareTag(transform.gameObject, thief11)
            || compareTag(transform.gameObject, thief12)
            || compareTag(transform.gameObject, thief21)
            || compareTag(transform.gameObject, thief22);
    }

    public bool IsHost(Transform transform) {
        if (transform == null) {
            return false;
        }
        return compareTag(transform.gameObject, host);
    }

    /// <summary>
    /// Ghost status is only whether a GhostState component is present on the transform, not whether
    /// that ghost is currently active.
    /// </summary>
    public bool IsThiefGhost(Transform transform) {
        if (transform == null || gameObject == null) {
            return false;
        }
        return transform.GetComponent<GhostState>() != null;
    }

    public float getTimeLeft() {
        // Not rounded, and it goes negative once time has run out.
        return initTime - Time.timeSinceLevelLoad;
    }



}
