/*
 * Gives the thief and host views of one scene different lighting and door materials. OnPreRender
 * and OnPostRender swap door materials around this camera's own render. MyPreCull is hooked to the
 * static Camera.onPreCull outside tutorials and runs before every camera culls, switching the
 * directional light, the host light and the two thief lights by the current camera's name. Lights
 * keep whatever state the previous camera left, so cameras not named here see them as last set,
 * apart from the thief lights.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThiefCameraRender : MonoBehaviour
{
    Camera camera;
    public float lightIntense = 8f;

    public Light dirctLight;

    public List<GameObject> enableList;
    public List<GameObject> disableList;
    public GameObject Thief11Light, Thief12Light;
    public GameObject ghost;
    public Material thiefGhostModelMateral;
    public Material ghostModelMateral;
    public Shader ghostModelShader;

    private float storeIntense;
    private bool savedIntense;
    public bool isTutorial = false;

    void Start()
    {
        if (ghostModelMateral != null)
        {
            ghostModelShader = ghostModelMateral.shader;
        }
    }

    void Update()
    {
    }

    void OnPreRender()
    {
        if (GameManager.gm != null)
        {
            // During this camera's render, doors seen by the host show the plain material and
            // highlighted doors show the highlight; a door in both lists ends up highlighted
            // because the second loop runs last.
            for (int i = 0; i < GameManager.gm.hightLightedDoorsSeenByHost.Count; ++i)
            {
                GameManager.gm.hightLightedDoorsSeenByHost[i].GetComponent<MeshRenderer>().material = GameManager.gm.DoorMaterial;
            }

            for (int i = 0; i < GameManager.gm.hightLightedDoors.Count; ++i)
            {
                GameManager.gm.hightLightedDoors[i].GetComponent<MeshRenderer>().material = GameManager.gm.hightedDoorMaterial;
            }

        }
    }

    void OnPostRender()
    {
        if (GameManager.gm != null)
        {
            // After the render the two materials swap, so other cameras see host-seen doors
            // highlighted and the rest plain; a door in both lists ends up plain.
            for (int i = 0; i < GameManager.gm.hightLightedDoorsSeenByHost.Count; ++i)
            {
                GameManager.gm.hightLightedDoorsSeenByHost[i].GetComponent<MeshRenderer>().material = GameManager.gm.hightedDoorMaterial;
            }

            for (int i = 0; i < GameManager.gm.hightLightedDoors.Count; ++i)
            {
                GameManager.gm.hightLightedDoors[i].GetComponent<MeshRenderer>().material = GameManager.gm.DoorMaterial;
            }
        }
    }

    public void MyPreCull(Camera cam)
    {
        // Camera.current is read instead of the cam argument, and the checks match exact
        // GameObject names, so a renamed camera falls into the last branch.
        if (UnityEngine.Camera.current.gameObject.name == "ThiefCamera" || UnityEngine.Camera.current.gameObject.name == "Minimap Camera")
        {

            //enable dirct light and change color
            if (GameObject.Find("Directional Light") != null)
            {
                Light curLight = GameObject.Find("Directional Light").GetComponent<Light>();
                curLight.enabled = true;
                if (UnityEngine.Camera.current.gameObject.name == "Minimap Camera")
                {
                    // The minimap saves the scene intensity and renders at 1; the thief camera
                    // restores it once it is saved, so the default 8 is never applied.
                    lightIntense = curLight.intensity;
                    curLight.intensity = 1f;
                    savedIntense = true;
                }
                else if (savedIntense)
                {
                    curLight.intensity = lightIntense;
                }

                if (UnityEngine.Camera.current.gameObject.name == "ThiefCamera")
                {
                    if (Thief11Light != null) { Thief11Light.GetComponent<Light>().enabled = true; }
                    if (Thief12Light != null) { Thief12Light.GetComponent<Light>().enabled = true; }
                }
            }

            //disable host light
            if (GameObject.Find("Lighting") != null && GameObject.Find("Host/Lighting") != null)
            {
                GameObject.Find("Host/Lighting").GetComponent<Light>().enabled = false;
            }
        }
        else if (UnityEngine.Camera.current.gameObject.name == "HostCamera")
        {
            Debug.Log("PreRender: " + gameObject.name + " " + gameObject.tag);
            // disable dirct light
            if (GameObject.Find("Directional Light") != null)
            {
                Light curLight = GameObject.Find("Directional Light").GetComponent<Light>();
                curLight.enabled = false;
            }

            //enable host light
            if (GameObject.Find("Lighting") != null)
            {
                GameObject.Find("Host/Lighting").GetComponent<Light>().enabled = true;
            }
            if (Thief11Light != null) { Thief11Light.GetComponent<Light>().enabled = false; }
            if (Thief12Light != null) { Thief12Light.GetComponent<Light>().enabled = false; }
        }
        else
        {
            if (Thief11Light != null) { Thief11Light.GetComponent<Light>().enabled = true; }
            if (Thief12Light != null) { Thief12Light.GetComponent<Light>().enabled = true; }
        }
    }

    public void myPostRender(Camera cam)
    {
        //hight light doors
        foreach (GameObject door in GameManager.gm.hightLightedDoors)
        {
            door.GetComponent<MeshRenderer>().material = GameManager.gm.hightedDoorMaterial;
        }
    }

    //Register PreCull event
    public void OnEnable()
    {
        // Adding and removing the handler in the matching OnEnable and OnDisable keeps at most one
        // handler per component and stops callbacks while it is disabled. isTutorial must not
        // change while the component is enabled, or the removal is skipped.
        if (!isTutorial)
        {
            Camera.onPreCull += MyPreCull;
        }
    }

    //Remove event registration
    public void OnDisable()
    {
        if (!isTutorial)
        {
            Camera.onPreCull -= MyPreCull;
        }
    }
}
