/*
 * Fades a full-screen black panel out at scene start and, on request, back in. Start forces the
 * panel opaque and turns the fade-in on. Each frame fade() moves the alphas by fadeDir times
 * fadeSpeed times the frame time, clamped to 0..1, and Update reacts when one of them reaches its
 * end. Setting fadeOut from outside starts the reverse fade, and finishFadeOut reports when it
 * ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SmoothSceneTransition : MonoBehaviour
{
    public GameObject blackPanel;
    public GameObject canvas;
    public GameObject canvas1;
    public bool fadeIn = true, fadeOut;
    public float fadeSpeed = 0.2f;
    public float fadeInAlpha = 1, fadeOutAlpha;
    public float fadeDir = -1;
    private Image img;
    public bool finishFadeOut;

    // Use this for initialization
    void Start()
    {
        img = blackPanel.GetComponent<Image>();
        img.color = new Color(0f, 0f, 0f, 255);
        fadeIn = true;
        fadeInAlpha = 1f;
        fadeOutAlpha = 0f;

    }

    // Update is called once per frame
    void Update()
    {

        // Clamp01 makes the alpha land on exactly 0, so this equality test is reached; with
        // fadeSpeed 0.2 that takes 5 seconds. The reset to 1 prepares a later fade-in, and the
        // tutorial trucks are launched along +x only after the screen is clear.
        if (fadeInAlpha == 0)
        {
            fadeIn = false;
            fadeInAlpha = 1;
            if (canvas != null) canvas.SetActive(true);
            if (canvas1 != null)  canvas1.SetActive(true);
            if (TutorialControl.tc != null) {
                TutorialControl.tc.truck1.GetComponent<Rigidbody>().velocity = TutorialControl.tc.truck1.GetComponent<TruckTutorial>().initSpeed * Vector3.right;
                TutorialControl.tc.truck2.GetComponent<Rigidbody>().velocity = TutorialControl.tc.truck2.GetComponent<TruckTutorial>().initSpeed * Vector3.right;
                TutorialControl.tc.truck1.GetComponent<TruckTutorial>().start = true;
                TutorialControl.tc.truck2.GetComponent<TruckTutorial>().start = true;
                TutorialControl.tc.ghostDiagNext = true;
            }
        }
        if (fadeOutAlpha == 1)
        {
            finishFadeOut = true;
        }
        fade();
    }

    void fade()
    {
        Debug.Log(this.name);

        if (fadeOut)
        {
            // Subtracting the negative fadeDir raises this alpha from 0 towards 1, the opposite of
            // the fade-in step.
            fadeOutAlpha -= (fadeDir * fadeSpeed) * Time.deltaTime;
            fadeOutAlpha = Mathf.Clamp01(fadeOutAlpha);
            Color newColor = img.color;
            newColor.a = fadeOutAlpha;
            img.color = newColor;
        }

        if (fadeIn)
        {
            fadeInAlpha += (fadeDir * fadeSpeed) * Time.deltaTime;
            fadeInAlpha = Mathf.Clamp01(fadeInAlpha);
            Color newColor = img.color;
            newColor.a = fadeInAlpha;
            img.color = newColor;
        }

    }
}
