/*
 * Keeps the host's camera high above the host until the match ends by time or by score. It then
 * glides the camera to the thief camera's full-map position and widens its field of view to match.
 */
using UnityEngine;

public class HostCamera : MonoBehaviour
{
    public GameObject host;
    public AudioClip truckClip;
    // Start is called before the first frame update
    public bool lockFullMap = false;
    public Vector3 lockPos = Vector3.zero;
    void start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        updatePos();

        if (!lockFullMap) {
            if (Mathf.Floor(GameManager.gm.initTime - Time.timeSinceLevelLoad) <= 0 ||
                GameManager.gm.thief1Score >= GameManager.gm.totalScore) {

                lockToFullMap();
                // The truck clip plays only for a score win, and only once, because lockFullMap is
                // already set on later frames.
                if (GameManager.gm.thief1Score >= GameManager.gm.totalScore && GetComponent<AudioSource>() != null) {
                    SoundPlayer.sp.playClip(truckClip, transform.position);
                }
            }
        }
    }

    public void lockToFullMap() {
        lockFullMap = true;
    }

    void updatePos()
    {
        if (!lockFullMap) {
            // Fixed offset: a host at (10, 0, 50) puts the camera at (10, 100, 14).
            Vector3 newPos = new Vector3(host.transform.position.x, 100f, host.transform.position.z - 36f);
            transform.position = newPos;
        } else {
            lockPos = ThiefCameraFollow.thiefCamFollow.fullMapPos;
            // Moves at most 5 units a frame, and widens the view by 0.5 degrees a frame while the
            // two fields of view differ.
            transform.position = Vector3.MoveTowards(transform.position, lockPos, 5f);

            if (GetComponent<Camera>().fieldOfView != ThiefCameraFollow.thiefCamFollow.GetComponent<Camera>().fieldOfView) {
                GetComponent<Camera>().fieldOfView += 0.5f;
            }
        }
    }
}
