// Stand-in for the character pack's ButtonFunction script: the two animation switches that
// GhostState calls, on the object's Animator.
using UnityEngine;

public class ButtonFunction : MonoBehaviour
{
    public void SprintJump()
    {
        GetComponent<Animator>().SetBool("SprintJump", true);
    }

    public void Idle()
    {
        GetComponent<Animator>().SetBool("SprintJump", false);
    }
}
