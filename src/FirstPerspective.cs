using UnityEngine;

/// <summary>
/// Turns this object toward the left stick of the second input device while copying the thief's
/// velocity.
/// </summary>
public class FirstPerspective : MonoBehaviour
{
    public float scale;
    public int playerNum;
    private PlayerManagement pm;
    private Rigidbody rb;
    public GameObject thief1;

    // Start is called before the first frame update
    void Start()
    {
        pm = thief1.GetComponent<PlayerManagement>();
        playerNum = pm.playerNum;
        rb = GetComponent<Rigidbody>();
        scale = pm.getWeightedSpeed();
    }

    // Update is called once per frame
    void Update()
    {
        // Always reads device index 1, which throws if fewer than two devices are connected.
        var inputDevice = InControl.InputManager.Devices[1];

        float rota = 0;
        rb.velocity = thief1.GetComponent<Rigidbody>().velocity;
        if(inputDevice.LeftStickY > 0)
        {
            // Atan of x/y gives the stick heading in degrees when pushed forward; the turn is the
            // shorter way round from the current yaw.
            rota = Mathf.DeltaAngle(transform.eulerAngles.y, Mathf.Atan(inputDevice.LeftStickX / inputDevice.LeftStickY) / Mathf.PI * 180);
        }
        if(inputDevice.LeftStickY < 0)
        {
            // Adds 180 degrees for a backward push because Atan only covers half a turn.
            rota = Mathf.DeltaAngle(transform.eulerAngles.y, ((Mathf.Atan(inputDevice.LeftStickX / inputDevice.LeftStickY) / Mathf.PI) + 1) * 180);
        }
        // Turns 1% of the remaining angle per frame, so the heading eases toward the stick.
        transform.Rotate(new Vector3(0, rota*0.01f, 0));

    }
}
