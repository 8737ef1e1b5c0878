using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// a script for Host's lighting, it controls the lighting of the room and save player from being caught
/// attached on rooms or 3DObject
/// </summary>
public class RoomLightController : MonoBehaviour
{

    const int DEFAULT_LAYER = 0;
    public GameObject roomDirLight;
    public GameObject RoomLightBack;
    public GameObject RoomLightFront;
    public bool lightOpen = false;

    GameObject ghost;

    int roomLayer = 999;
    int layerMask = 1;
    // Each player's B as this room saw it at its last physics step, so a press toggles once however
    // many steps a frame holds, or none; at a player's first step inside, only a press begun in
    // that frame counts.
    Dictionary<int, bool> lightButtonHeld = new Dictionary<int, bool>();

    // Use this for initialization
    void Start()
    {
        roomLayer = gameObject.layer;
        // A mask holding only this room's layer bit; room objects must sit on their own layer for
        // the lights to isolate them.
        layerMask = 1 << roomLayer;
        // Finds the first objects with these names in the scene, so every room shares the same
        // front and back lights.
        RoomLightBack = GameObject.Find("RoomLightBack").gameObject;
        RoomLightFront = GameObject.Find("RoomLightFront").gameObject;

    }

    // Update is called once per frame
    void Update()
    {
        // Applied every frame, so changing lightOpen in the Inspector takes effect right away.
        setLight(lightOpen);
    }

    void OnTriggerEnter(Collider other)
    {

        PlayerManagement pm = other.GetComponent<PlayerManagement>();
        if (pm != null && other.CompareTag("Host"))
        {
            ghost = other.gameObject;
            // A host walking into an already lit room is forced to defend on entry.
            if (lightOpen)
            {
                Debug.Log("Host enter");
                pm.setDefend(true);
            }
        }
    }
     
    void OnTriggerStay(Collider other)
    {
        if (GameManager.gm.IsPlayer(other.transform))
        {
            if (other.GetComponent<PlayerManagement>() == null)
            {
                return;
            }
            if (other.GetComponent<PlayerManagement>().getIsCaught())
            {
                return;
            }
            int playerNum = other.GetComponent<PlayerManagement>().playerNum;
            var inputDevice = InControl.InputManager.Devices[playerNum];
            bool wasHeld;
            if (!lightButtonHeld.TryGetValue(playerNum, out wasHeld)) wasHeld = !inputDevice.Action2.HasChanged;
            lightButtonHeld[playerNum] = inputDevice.Action2.IsPressed;

            // Any player not caught and not a thief ghost toggles the light on the press;
            // Update also reapplies the state.
            if (inputDevice.Action2.IsPressed && !wasHeld)
            {
                Debug.Log("lightopen: " + lightOpen);
                if (GameManager.gm.IsThiefGhost(other.transform))
                {
                    return;

                }

                lightOpen = !lightOpen;
                setLight(lightOpen);
                if (ghost != null)
                {
                    // Only turning the light on triggers defend; turning it off leaves the host's
                    // state alone.
                    if (lightOpen == true) {
                        ghost.GetComponent<PlayerManagement>().setDefend(true);
                    }
                }
            }
        }
        else if (other.gameObject.layer == DEFAULT_LAYER)
        {
            other.gameObject.layer = roomLayer;
        }
    }

    void OnTriggerExit(Collider other)
    {

        // Any object on the room layer is reset on exit, including objects that started on that
        // layer.
        if (other.gameObject.layer == roomLayer)
        {
            other.gameObject.layer = DEFAULT_LAYER;
        }
        if (other.GetComponent<PlayerManagement>() != null)
        {
            lightButtonHeld.Remove(other.GetComponent<PlayerManagement>().playerNum);
        }
        if (other.CompareTag("Host"))
        {
            PlayerManagement pm = other.GetComponent<PlayerManagement>();
            if (pm != null)
            {
                ghost = null;
            }
        }
    }

    /// <summary>
    /// make it able to be seen by the room itself
    /// </summary>
    /// <param name="open"></param>
    void setLight(bool open)
    {
        if (open)
        {
            roomDirLight.GetComponent<Light>().cullingMask |= layerMask;
            RoomLightFront.GetComponent<Light>().cullingMask |= layerMask;
            RoomLightBack.GetComponent<Light>().cullingMask |= layerMask;
        }
        else
        {
            roomDirLight.GetComponent<Light>().cullingMask &= ~layerMask;
            RoomLightFront.GetComponent<Light>().cullingMask &= ~layerMask;
            RoomLightBack.GetComponent<Light>().cullingMask &= ~layerMask;
        }
    }
}
