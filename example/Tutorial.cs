// The start's builder for the Tutorial scene: both sides' dialogue panels and steps, the trucks
// that roll in, a door and a room on each side, the tutorial ghost that catches robber 2, and the
// robber in the ghost's room for the ghost's catch step.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Make;

public static partial class Scenes
{
    /// <summary>
    /// Builds every object of the scene in one pass and hands the ones the tutorial steps need to a
    /// single TutorialControl. That control is created first so each later step can fill its
    /// fields. Order matters wherever one object feeds another: the GameManager exists before its
    /// DoorMaterial is read for the doors and before its ghost and robber fields are set, and each
    /// soul exists before the robber that is given it.
    /// </summary>
    static void Tutorial()
    {
        PadManager();
        Prefabs prefabs = MakePrefabs();
        GameObject tutorial = Obj("Tutorial");
        TutorialControl tc = tutorial.AddComponent<TutorialControl>();
        tc.aButton = aButton;
        tc.bButton = bButton;
        tc.xButton = xButton;
        tc.yButton = yButton;

        SmoothSceneTransition hostFade = FadingCamera("HostCamera", 30, 100, -36);
        SmoothSceneTransition thiefFade = FadingCamera("ThiefCamera", -15, 75, -30);
        tc.hostCamera = hostFade.gameObject;
        tc.thiefCamera = thiefFade.gameObject;
        GameObject thiefCanvas = UiCanvas("ThiefCanvas").gameObject, hostCanvas = UiCanvas("HostCanvas").gameObject;
        GameObject hostCanvas1 = UiCanvas("HostCanvas1").gameObject;
        // Chained assignment, so the TutorialControl and the fading camera hold the very same
        // canvas object, not two canvases.
        tc.thiefCanvas = thiefFade.canvas = thiefCanvas;
        tc.hostCanvas = hostFade.canvas = hostCanvas;
        tc.hostCanvas1 = hostFade.canvas1 = hostCanvas1;
        Label("Minimap", hostCanvas1, "Minimap");

        // Each dialogue or instruction panel starts inactive, and its line label and button
        // picture are made with the panel passed in. The component each helper returns is stored
        // directly, unlike hostDisplay and the two waiting labels, which keep only their
        // GameObject.
        tc.thief1TalkPanel = Obj("Robber1Talk", thiefCanvas, active: false);
        tc.thief1TalkText = Label("Robber1Line", tc.thief1TalkPanel);
        tc.thief1Image = Picture("Robber1Next", tc.thief1TalkPanel);
        tc.thief2TalkPanel = Obj("Robber2Talk", thiefCanvas, active: false);
        tc.thief2TalkText = Label("Robber2Line", tc.thief2TalkPanel);
        tc.thief2Image = Picture("Robber2Next", tc.thief2TalkPanel);
        tc.hostDisplay = Picture("GhostGlimpse", thiefCanvas, Art("ghostGlimpse"), false).gameObject;
        tc.instructionPanel = Obj("RobberInstruction", thiefCanvas, active: false);
        tc.instructionText = Label("RobberStep", tc.instructionPanel);
        tc.instructionImage = Picture("RobberStepButton", tc.instructionPanel);
        tc.thiefWaitingText = Label("RobbersWaiting", thiefCanvas, "Waiting for the ghost...", false).gameObject;
        tc.ghostPanel = Obj("GhostTalk", hostCanvas, active: false);
        tc.ghostText = Label("GhostLine", tc.ghostPanel);
        tc.ghostImage = Picture("GhostNext", tc.ghostPanel);
        tc.ghostIntructionPanel = Obj("GhostInstruction", hostCanvas, active: false);
        tc.ghostInstructionText = Label("GhostStep", tc.ghostIntructionPanel);
        tc.ghostInstructionImage = Picture("GhostStepButton", tc.ghostIntructionPanel);
        tc.ghostWaitingText = Label("GhostWaiting", hostCanvas, "Waiting for the robbers...", false).gameObject;

        // Made here, ahead of the doors and the chest label, because both use this GameManager.
        GameManager gm = Manager();
        // The chest label belongs to the GameManager rather than TutorialControl and starts with
        // empty text.
        gm.thief1Text = Label("ChestText", thiefCanvas, "", false);
        // The sound player lives on the robbers' camera object and is switched to its tutorial
        // mode right away.
        SoundPlayer sp = Sounds(thiefFade.gameObject);
        sp.tutorialMode = true;
        GraveStoneAt(-25, 10);
        SceneLights();
        tc.thiefRoom = Room("RobbersRoom", -10, 15, 10, 8).gameObject;
        tc.ghostRoom = Room("GhostsRoom", 45, 0, 10, 9).gameObject;
        Door("RobbersDoor", -10, 5, gm.DoorMaterial);
        Door("GhostsDoor", 30, 8, gm.DoorMaterial);
        Chest("Chest", Obj("ItemSet"), -12, -6);
        Obj("PowerUpSet");

        // Both trucks are handed the same two coin objects, so they share one pair of coins on the
        // robbers' canvas.
        GameObject coin1 = Coin("Coin1", thiefCanvas), coin2 = Coin("Coin2", thiefCanvas);
        tc.truck1 = TutorialTruck("TruckLeft", -30, -10, coin1, coin2);
        tc.truck2 = TutorialTruck("TruckRight", -30, -20, coin1, coin2);

        GameObject ghost = Ghost(30, 0, hostCanvas, prefabs.bananaTrap);
        // Set after Ghost returns, so this value overrides whatever the helper left on
        // PlayerManagement.
        ghost.GetComponent<PlayerManagement>().canInvi = false;
        tc.ghost = ghost;
        // Souls come before the robbers because each Robber call takes its soul, and SoulRescues
        // is called with each soul and robber pair only once both exist.
        GameObject soul1 = Soul(1), soul2 = Soul(2);
        tc.thief1 = Robber(1, -15, -5, thiefCanvas, soul1, prefabs, false);
        tc.thief2 = Robber(2, -15, 0, thiefCanvas, soul2, prefabs, false);
        SoulRescues(soul1, tc.thief1);
        SoulRescues(soul2, tc.thief2);
        // The GameManager is given the ghost and both robbers only here, after all three are
        // built.
        gm.host = ghost;
        gm.thief11 = tc.thief1;
        gm.thief12 = tc.thief2;
        tc.arrow = Obj("Arrow", null, 0, 0, 0, active: false);
        tc.arrow.AddComponent<SpriteRenderer>().sprite = Art("arrow");

        // These two extra actors are kept apart from the playable robbers: the catch-step ghost,
        // and a soul that RoomRobber turns into its robber's GhostBody.
        tc.thiefTutorialGhost = TutorialGhost();
        tc.thiefGhost_GhostTutorial = Soul(1, "RoomRobberSoul", false);
        RoomRobber(tc.thiefGhost_GhostTutorial);

        hostFade.gameObject.AddComponent<HostCamera>().host = ghost;
        ThiefCameraFollow follow = thiefFade.gameObject.AddComponent<ThiefCameraFollow>();
        // The robbers' camera gets both robbers and both souls as targets, while the ghost's
        // camera is given only the ghost.
        follow.targets = new List<GameObject> { tc.thief1, tc.thief2, soul1, soul2 };
    }

    static GameObject TutorialTruck(string name, float x, float z, GameObject coin1, GameObject coin2)
    {
        // A tutorial truck is a plain Truck with the shared coins, plus the Body call with these
        // extra arguments and a TruckTutorial component.
        GameObject truck = Truck(name, x, z, coin1, coin2);
        Body(truck, false, 0);
        truck.AddComponent<TruckTutorial>();
        return truck;
    }

    /// <summary>The ghost that the robbers' catch step sends onto robber 2.</summary>
    static GameObject TutorialGhost()
    {
        // Starts inactive, so it plays no part until something activates it. It carries
        // PlayerManagement, an AudioSource and HostCatch, with the fight clip set as HostCatch's
        // fightSound.
        GameObject ghost = Obj("TutorialGhost", active: false);
        Body(ghost);
        Box(ghost, 2, 2, 2);
        ghost.AddComponent<PlayerManagement>();
        ghost.AddComponent<AudioSource>();
        ghost.AddComponent<HostCatch>().fightSound = Clip("fight");
        Lighting(ghost, 4);
        return ghost;
    }

    /// <summary>The robber standing in the ghost's room, for the ghost's catch step.</summary>
    static void RoomRobber(GameObject soul)
    {
        GameObject robber = Obj("RoomRobber", null, 45, 1, 2, "Thief11");
        Body(robber);
        // Clear of the room's floor trigger, so robber 1's B does not reach the ghost's room through it.
        Box(robber, 1.5f, 1, 1.5f).center = new Vector3(0, 0.5f, 0);
        robber.AddComponent<PlayerManagement>();
        // The soul made in Tutorial is attached here, so this robber has its own soul apart from
        // the two playable robbers' souls.
        robber.AddComponent<HumanState>().GhostBody = soul;
        Lighting(robber, 4);
        Obj("MinimapIcon", robber, 0, 10, 0, active: false);
    }
}
