/*
 * Handles controller input for the scene picked by the scene field, where 0 is a menu, 2 and 4
 * return to MainMenu, and 3 is the game scene. In scene 0 it warns while fewer than three
 * controllers are connected. With both cameras set, Action1 fades both cameras out and loads
 * Tutorial once both fades finish, and Action4 loads Credits. With either camera missing, Action1
 * loads Tutorial directly and Action2 quits. Scene 3 stops controller vibration every frame. When
 * a camera reference is missing, controller 0 chooses Tutorial, GameScence or MainMenu. Scene 4
 * returns to the menu after 60 seconds or on Action2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;
using UnityEngine.UI;

public class Control : MonoBehaviour
{

    public GameObject thiefCamera;
    public GameObject hostCamera;
    public GameObject thiefCanvas;
    public GameObject hostCanvas;

    public GameObject missing1;
    public GameObject missing2;
    public Text missingText1;
    public Text missingText2;

    // scene record, 3 meana game scene
    public int scene;
    public bool nextScene;
    

	// Use this for initialization
	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
        if(scene==0)
        {
            // With 2 devices connected, both texts read "Missing 1 Controllers".
            if(InputManager.Devices.Count < 3)
            {
                Debug.Log(InputManager.Devices.Count);
                missing1.SetActive(true);
                missing2.SetActive(true);
                if (InputManager.Devices.Count == 0)
                {
                    missingText1.text = "Missing 3 Controllers";
                    missingText2.text = "Missing 3 Controllers";
                }
                else if(InputManager.Devices.Count == 1)
                {
                    missingText1.text = "Missing 2 Controllers";
                    missingText2.text = "Missing 2 Controllers";
                }
                else
                {
                    missingText1.text = "Missing 1 Controllers";
                    missingText2.text = "Missing 1 Controllers";
                }
                    
            }
            else { missing1.SetActive(false); missing2.SetActive(false);
            }
            if (thiefCamera != null && hostCamera != null)
            {
                // Devices 0 and 1 trigger this on any press; device 2 only until nextScene is set.
                if (InputManager.Devices[0].Action1.IsPressed || InputManager.Devices[1].Action1.IsPressed || (InputManager.Devices[2].Action1.IsPressed && !nextScene))
                {
                    nextScene = true;
                    thiefCamera.GetComponent<Camera>().GetComponent<SmoothSceneTransition>().fadeOut = true;
                    hostCamera.GetComponent<Camera>().GetComponent<SmoothSceneTransition>().fadeOut = true;
                    if(thiefCanvas != null)
                    {
                        thiefCanvas.SetActive(false);
                    }
                    if(hostCanvas != null)
                    {
                        hostCanvas.SetActive(false);
                    }
                }
                if (InputManager.Devices[0].Action4.IsPressed || InputManager.Devices[1].Action4.IsPressed || InputManager.Devices[2].Action4.IsPressed)
                {
                    SceneManager.LoadScene("Credits");
                }

                // The scene loads only after both cameras report a finished fade-out, so neither
                // view cuts early.
                if (nextScene && thiefCamera.GetComponent<Camera>().GetComponent<SmoothSceneTransition>().finishFadeOut && hostCamera.GetComponent<Camera>().GetComponent<SmoothSceneTransition>().finishFadeOut)
                {
                    SceneManager.LoadScene("Tutorial");
                }
            }
            else
            {
                if (InputManager.Devices[0].Action1.IsPressed || InputManager.Devices[1].Action1.IsPressed || InputManager.Devices[2].Action1.IsPressed)
                {
                    SceneManager.LoadScene("Tutorial");
                }
                if (InputManager.Devices[0].Action2.IsPressed || InputManager.Devices[1].Action2.IsPressed || InputManager.Devices[2].Action2.IsPressed)
                {
                    Application.Quit();
                }
            }
            
        }
        if(scene==2)
        {
            if (InputManager.Devices[0].Action2.IsPressed || InputManager.Devices[1].Action2.IsPressed || InputManager.Devices[2].Action2.IsPressed)
            {
                SceneManager.LoadScene("MainMenu");
            }
        }
        if (scene == 3)
        {
            
                // Any exception from stopping vibration is swallowed, for example when fewer than
                // three devices are connected.
                try {
                    InputManager.Devices[0].Vibrate(0f, 0f);
                    InputManager.Devices[1].Vibrate(0f, 0f);
                    InputManager.Devices[2].Vibrate(0f, 0f);
                }catch { }

            if (thiefCamera == null || hostCamera == null)
            {
                if (InputManager.Devices[0].Action1.IsPressed)
                {
                    SceneManager.LoadScene("Tutorial");
                }
                if (InputManager.Devices[0].Action3.IsPressed)
                {
                    SceneManager.LoadScene("GameScence");
                }
                if (InputManager.Devices[0].Action2.IsPressed)
                {
                    // Destroys the scene object named Incontrol before loading the menu.
                    Destroy(GameObject.Find("Incontrol"));
                    SceneManager.LoadScene("MainMenu");
                }
            }
        }
        if(scene==4)
        {
            // timeSinceLevelLoad restarts with each scene load, so the 60 seconds count from this
            // scene's start.
            if (Time.timeSinceLevelLoad >= 60f||InputManager.Devices[0].Action2.IsPressed || InputManager.Devices[1].Action2.IsPressed || InputManager.Devices[2].Action2.IsPressed)
            {
                Destroy(GameObject.Find("Incontrol"));
                SceneManager.LoadScene("MainMenu");
            }
        }

    }
}
