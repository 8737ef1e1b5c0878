// The start's builder for GameScence, the round.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Make;

public static partial class Scenes
{
    static void Round()
    {
        // Pads, score carrier and prefab templates come first; Ghost and Robber take the
        // templates.
        PadManager();
        ScoreCarrier();
        Prefabs prefabs = MakePrefabs();

        // Host camera first and robbers' second: CoinIntoTruck and InteractiveButton take them by index.
        GameObject hostCamera = Obj("HostCamera", null, 5, 100, -26);
        hostCamera.transform.rotation = Quaternion.Euler(70, 0, 0);
        // The host view and the minimap render to display 1, while the thief camera stays on the
        // default display 0.
        hostCamera.AddComponent<Camera>().targetDisplay = 1;
        GameObject thiefCamera = Obj("ThiefCamera", null, 0, 150, -60);
        thiefCamera.transform.rotation = Quaternion.Euler(70, 0, 0);
        thiefCamera.AddComponent<Camera>();
        GameObject minimapCamera = Obj("Minimap Camera", null, 0, 200, 0);
        minimapCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
        minimapCamera.AddComponent<Camera>().targetDisplay = 1;
        minimapCamera.AddComponent<MinimapCameraRender>();

        Control control = MenuControl(3);
        control.thiefCamera = thiefCamera;
        control.hostCamera = hostCamera;

        GameObject thiefCanvas = UiCanvas("ThiefCanvas").gameObject, hostCanvas = UiCanvas("HostCanvas").gameObject;
        GameManager gm = Manager();
        // Six matches the six chests, the six score marks and the six chest positions below.
        gm.totalScore = 6;
        gm.timeText = Label("TimeText", thiefCanvas);
        gm.thief1Text = Label("ChestText", thiefCanvas);
        gm.ghostTimeText = Label("GhostTimeText", hostCanvas);
        gm.ghostScoreText = Label("ChestLostText", hostCanvas);
        GameObject hud = Obj("ScoreHud", thiefCanvas);
        for (int i = 1; i <= 6; i++) Picture("Mark" + i, hud, Art("chestMark"));
        hud.AddComponent<ThiefScoreCountUI>();
        // Both coins are shared by the two trucks built further down.
        GameObject coin1 = Coin("Coin1", thiefCanvas), coin2 = Coin("Coin2", thiefCanvas);

        Sounds(thiefCamera);
        GameObject music = Obj("Music");
        music.AddComponent<AudioSource>();
        AudioPlayer player = music.AddComponent<AudioPlayer>();
        player.sneakBGM = Clip("sneakMusic", 60);
        player.BGM_2 = Clip("music2", 60);
        player.BGM_3 = Clip("music3", 60);
        player.clockClip = Clip("clock", 10);
        player.chaseClip = Clip("chaseMusic", 30);
        Obj("Displays").AddComponent<DisplayScript>();
        GraveStoneAt(0, 40);

        SceneLights();
        // Room1 at (-10, 10) with size 20 spans x -20 to 0 and z 0 to 20 on layer 8; Room2 mirrors
        // it on x 0 to 20 and layer 9.
        Room("Room1", -10, 10, 20, 8);
        Room("Room2", 10, 10, 20, 9);
        GameObject blackRoom = Obj("BlackRoom", null, 0, 0, 30, "BlackRoom");
        // The black room's 10 x 10 trigger spans x -5 to 5 and z 25 to 35.
        Box(blackRoom, 10, 0.4f, 10, true);

        DoorSet doorSet = Obj("DoorSet").AddComponent<DoorSet>();
        float[,] doorAt = { { -4, -12 }, { 6, -12 }, { -20, 0 }, { -10, 0 }, { 10, 0 }, { 20, 0 }, { -20, 20 }, { -10, 20 },
            { 10, 20 }, { 20, 20 }, { -5, 25 }, { 5, 25 }, { -5, 35 }, { 5, 35 }, { -25, 10 }, { 25, 10 }, { -15, -25 },
            { 15, -25 }, { 0, 45 } };
        // The bound 19 matches the rows of doorAt; door i goes into DoorSet's public field "d" +
        // (i + 1) through reflection, so DoorSet needs fields d1 to d19 or GetField returns null
        // and this throws.
        for (int i = 0; i < 19; i++)
        {
            GameObject door = Door("Door" + (i + 1), doorAt[i, 0], doorAt[i, 1], gm.DoorMaterial);
            typeof(DoorSet).GetField("d" + (i + 1)).SetValue(doorSet, door);
        }
        Closet(-10, -5, gm.DoorMaterial);

        GameObject itemSet = Obj("ItemSet");
        float[,] chestAt = { { -4, -16 }, { -10, 5 }, { 10, 5 }, { -15, 20 }, { 15, 20 }, { 0, 25 } };
        for (int i = 0; i < 6; i++) Chest("Chest" + (i + 1), itemSet, chestAt[i, 0], chestAt[i, 1]);
        GameObject powerUps = Obj("PowerUpSet");
        // Power-ups are bare tagged 1-unit triggers with no behaviour of their own.
        Box(Obj("Banana", powerUps, 9, 1, 10, "Banana"), 1, 1, 1, true);
        Box(Obj("Sneaker", powerUps, -8, 1, -20, "Sneaker"), 1, 1, 1, true);
        Box(Obj("Powder", powerUps, 8, 1, -20, "Powder"), 1, 1, 1, true);
        GameObject ball = Obj("Ball", powerUps, 0, 1, -24, "Ball");
        ball.transform.localScale = Vector3.one * 0.6f;
        ball.AddComponent<SphereCollider>().isTrigger = true;
        // This Rigidbody is added directly rather than through Body, so the ball keeps default
        // gravity and free rotation, with drag 1.
        ball.AddComponent<Rigidbody>().drag = 1;
        ball.AddComponent<BallController>();

        GameObject left = Truck("TruckLeft", -15, -32, coin1, coin2), right = Truck("TruckRight", 15, -32, coin1, coin2);
        left.AddComponent<DriveAway>();
        right.AddComponent<DriveAway>();

        GameObject ghost = Ghost(5, 10, hostCanvas, prefabs.bananaTrap);
        // Souls come before robbers because Robber wires each one to its soul; SoulRescues then
        // needs the robbers' save bars.
        GameObject soul1 = Soul(1), soul2 = Soul(2);
        GameObject robber1 = Robber(1, -4, -20, thiefCanvas, soul1, prefabs), robber2 = Robber(2, 4, -20, thiefCanvas, soul2, prefabs);
        SoulRescues(soul1, robber1);
        SoulRescues(soul2, robber2);
        gm.host = ghost;
        gm.thief11 = robber1;
        gm.thief12 = robber2;

        hostCamera.AddComponent<HostCamera>().host = ghost;
        // Relies on SceneLights above having made "Directional Light".
        hostCamera.AddComponent<HostCameraRender>().lig = GameObject.Find("Directional Light").GetComponent<Light>();
        ThiefCameraFollow follow = thiefCamera.AddComponent<ThiefCameraFollow>();
        follow.targets = new List<GameObject> { robber1, robber2, soul1, soul2 };
        ThiefCameraRender render = thiefCamera.AddComponent<ThiefCameraRender>();
        render.Thief11Light = robber1.transform.Find("Lighting").gameObject;
        render.Thief12Light = robber2.transform.Find("Lighting").gameObject;
        render.ghost = ghost;

        // The ghost-win text starts inactive; once shown, ClipEvent sends gameOver to it after its
        // default length of 3 seconds.
        GameObject ghostWin = Obj("GhostWin", hostCanvas, active: false);
        ghostWin.AddComponent<Text>().text = "The ghost wins!";
        ghostWin.AddComponent<GhostWinEvent>().dirLight = GameObject.Find("Directional Light");
        ghostWin.AddComponent<ClipEvent>();
        gm.ghostWinObject = ghostWin;
    }

    /// <summary>A closet: its door hangs on "RotatorDoor" under "Door", with the closet's own highlight trigger and detectors.</summary>
    static void Closet(float x, float z, Material material)
    {
        // The frame and the panel are both named "Door", so the panel's path is
        // "Closet/Door/RotatorDoor/Door", and Program.Find with "Closet/Door" returns the frame.
        GameObject closet = Obj("Closet", null, x, 0, z);
        closet.AddComponent<Closet>();
        GameObject frame = Obj("Door", closet);
        GameObject rotator = Obj("RotatorDoor", frame);
        rotator.AddComponent<ClosetDoor>();
        GameObject door = Obj("Door", rotator, 1.5f, 1, 0);
        door.AddComponent<MeshRenderer>().material = material;
        GameObject highlight = Obj("Highlight", door);
        highlight.AddComponent<HighlightDetector>();
        // With the centre raised 1.8 and height 4.7, the trigger spans local y -0.55 to 4.15
        // around the panel, which itself sits 1 above the hinge.
        Box(highlight, 7, 4.7f, 7, true).center = new Vector3(0, 1.8f, 0);
        // The detectors hang on the frame, so their offsets are measured from the frame, not from
        // the panel.
        Detectors(frame, rotator);
    }
}
