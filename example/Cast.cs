// The start's builders for what GameScence and the Tutorial share: the players with their
// screens' prompts, bars and item slots, the souls, doors, rooms, trucks and chests.
using InControl;
using UnityEngine;
using UnityEngine.UI;
using static Make;

public static partial class Scenes
{
    /// <summary>
    /// Created once for the class and shared by every prompt built below; the RB and rescue icons
    /// in Prompts are made anew on each call.
    /// </summary>
    static readonly Sprite aButton = Art("aButton"), bButton = Art("bButton"), xButton = Art("xButton"), yButton = Art("yButton");

    /// <summary>A fill bar with its "Bar" and "timeCountText" children.</summary>
    static GameObject Bar(string name, GameObject canvas, string label)
    {
        // The bar sits straight on the canvas, so Program.Show prints it by its own name, while
        // its fill and caption print under the bar's name, e.g. "Robber1SaveBar/timeCountText".
        GameObject bar = Obj(name, canvas);
        bar.AddComponent<GridLayoutGroup>();
        bar.AddComponent<TimeCountBar>();
        GameObject fill = Obj("Bar", bar);
        fill.AddComponent<GridLayoutGroup>();
        fill.AddComponent<Image>().sprite = Art("bar");
        Label("timeCountText", bar, label);
        return bar;
    }

    /// <summary>The item slot with its "Text" and "Image" children.</summary>
    static GameObject ItemSlot(string name, GameObject canvas)
    {
        // The slot goes on the canvas it is given: the ghost's lands on the host canvas and the
        // robbers' on the thief canvas.
        GameObject slot = Obj(name, canvas);
        PowerUpItemUI ui = slot.AddComponent<PowerUpItemUI>();
        ui.shoes = Art("sneakerIcon");
        ui.banana = Art("bananaIcon");
        ui.powder = Art("powderIcon");
        ui.ball = Art("ballIcon");
        Label("Text", slot, "Item");
        // The image starts with no sprite and a fully transparent colour, so Program.Show lists
        // nothing for it until a sprite is set, and then reports its alpha.
        Picture("Image", slot).color = Color.clear;
        return slot;
    }

    /// <summary>
    /// Adds the prompt to the player itself and builds its image on the canvas under the player's
    /// name, e.g. "Robber1Prompt" or "HostPrompt"; countDown is the player's save bar, or null for
    /// the ghost.
    /// </summary>
    static InteractiveButton Prompts(GameObject player, GameObject canvas, GameObject countDown)
    {
        InteractiveButton b = player.AddComponent<InteractiveButton>();
        b.imageui = Picture(player.name + "Prompt", canvas);
        b.cv = canvas.GetComponent<Canvas>();
        b.countDownUI = countDown;
        b.abutton = aButton;
        b.xbutton = xButton;
        b.ybutton = yButton;
        b.RB = Art("rbButton");
        b.rescueIcon = Art("rescueIcon");
        return b;
    }

    /// <summary>
    /// A child named "Lighting" three units above its owner; Round finds the robbers' lights by
    /// that name for ThiefCameraRender, so the name must stay. The ghost uses intensity 10, robbers
    /// and souls 4.
    /// </summary>
    static GameObject Lighting(GameObject player, float intensity)
    {
        GameObject lighting = Obj("Lighting", player, 0, 3, 0);
        lighting.AddComponent<Light>().intensity = intensity;
        return lighting;
    }

    /// <summary>The ghost, tag Host, pad 0.</summary>
    static GameObject Ghost(float x, float z, GameObject canvas, GameObject bananaTrap)
    {
        GameObject ghost = Obj("Host", null, x, 1, z, "Host");
        Body(ghost);
        Box(ghost, 2, 2, 2);
        ghost.AddComponent<MeshRenderer>().material = Paint("GhostMaterial", new Color(0, 0, 1, 1));
        GameObject model = Obj("BlockyAnimated2", ghost);
        Obj("Mesh", model);
        PlayerManagement pm = ghost.AddComponent<PlayerManagement>();
        pm.anim = model.AddComponent<Animator>();
        PlayerMovement move = ghost.AddComponent<PlayerMovement>();
        // The same slot object is handed to Collector below, so both components work on one UI
        // element.
        move.powerItemUI = ItemSlot("GhostItem", canvas);
        move.invisCoolDownUI = Bar("InvisibilityBar", canvas, "Invisibility");
        ghost.AddComponent<AudioSource>();
        ghost.AddComponent<HostCatch>().fightSound = Clip("fight");
        ghost.AddComponent<HostGrab>();
        ghost.AddComponent<HostDropThief>();
        ghost.AddComponent<OpenDoor>();
        ghost.AddComponent<Collector>().powerItemUI = move.powerItemUI;
        ghost.AddComponent<UseBanana>().Banana = bananaTrap;
        ghost.AddComponent<UseBall>();
        ghost.AddComponent<StopMove>();
        Prompts(ghost, canvas, null);
        GameObject lighting = Lighting(ghost, 10);
        // HostLighting is given the clip read back from this AudioSource, so the clip must be set
        // here before the next line runs.
        lighting.AddComponent<AudioSource>().clip = Clip("invisibility");
        lighting.AddComponent<HostLighting>().invisClip = lighting.GetComponent<AudioSource>().clip;
        GameObject arrow = Obj("ArrowIcon", ghost, 0, 5, 0);
        arrow.AddComponent<SpriteRenderer>().sprite = Art("hostArrow");
        arrow.AddComponent<HostArrowIcon>();
        return ghost;
    }

    /// <summary>
    /// A robber (tag Thief11 or Thief12): a solid collider that a catch turns into a trigger, a
    /// trigger for ball hits, a solid child collider that keeps a caught body touchable, and the
    /// 20-unit warning sensor with its own kinematic body.
    /// </summary>
    static GameObject Robber(int n, float x, float z, GameObject canvas, GameObject soul, Prefabs prefabs, bool active = true)
    {
        // The tag comes from n: n = 1 gives "Thief11" and n = 2 gives "Thief12", the same tag its
        // soul carries. With active false the robber is built switched off.
        GameObject robber = Obj("Robber" + n, null, x, 1, z, "Thief1" + n, active);
        Body(robber);
        Box(robber, 1.5f, 2, 1.5f);
        Box(robber, 2, 1.2f, 2, true);
        GameObject model = Obj("Model", robber);
        PlayerManagement pm = robber.AddComponent<PlayerManagement>();
        pm.anim = model.AddComponent<Animator>();
        // The state panel goes on the thief canvas with caption "Steal"; its StateImage has no
        // sprite yet, so Program.Show skips it.
        pm.stateUI = Obj("Robber" + n + "State", canvas);
        Label("StateText", pm.stateUI, "Steal");
        Picture("StateImage", pm.stateUI);
        pm.stealState = Art("steal");
        pm.CarryState = Art("carry");
        pm.findBody = Art("findBody");
        PlayerMovement move = robber.AddComponent<PlayerMovement>();
        move.powerItemUI = ItemSlot("Robber" + n + "Item", canvas);
        robber.AddComponent<PickUpCollectable>().powerItemUI = move.powerItemUI;
        robber.AddComponent<DropDownCollectable>();
        robber.AddComponent<OpenDoor>();
        // One save bar serves three users: ThiefSaveMate here, the prompt's countdown below, and
        // the soul's ThiefSaveMate through SoulRescues, which therefore must run after this
        // builder.
        GameObject saveBar = Bar("Robber" + n + "SaveBar", canvas, "Saving");
        robber.AddComponent<ThiefSaveMate>().saveCountDownUI = saveBar;
        // The soul must already exist, which is why Round builds both souls before either robber.
        robber.AddComponent<HumanState>().GhostBody = soul;
        robber.AddComponent<Caught>();
        robber.AddComponent<StopMove>();
        robber.AddComponent<UseSneaker>();
        robber.AddComponent<UseBall>();
        robber.AddComponent<UseBanana>().Banana = prefabs.bananaTrap;
        PowderDetect powder = robber.AddComponent<PowderDetect>();
        powder.powder_demon = prefabs.powderDemon;
        powder.ps = prefabs.powderSmoke;
        Prompts(robber, canvas, saveBar);
        Lighting(robber, 4);
        Obj("MinimapIcon", robber, 0, 10, 0, active: false).AddComponent<SpriteRenderer>().sprite = Art("robberMinimapIcon");
        GameObject rings = Obj("PlayerHighlight", robber);
        // Three rings, "Plane (3)" to "Plane (5)", each with its own material of the same gold
        // colour.
        for (int i = 3; i <= 5; i++)
            Obj("Plane (" + i + ")", rings).AddComponent<MeshRenderer>().material = Paint("Ring", new Color(1, 0.8f, 0, 1));
        // With no Rigidbody of its own this box joins the robber's body; centred 0.3 up with
        // height 1.4, it spans local heights -0.4 to 1.0.
        Box(Obj("Body", robber, 0, 0.3f, 0), 1.5f, 1.4f, 1.5f);
        GameObject sensor = Obj("Warning", robber);
        sensor.AddComponent<SphereCollider>().radius = 20;
        sensor.GetComponent<SphereCollider>().isTrigger = true;
        // Its own kinematic Rigidbody makes the sensor a separate body, so the wide trigger is not
        // merged into the robber's colliders and forces do not move it.
        Body(sensor, true);
        sensor.AddComponent<ThiefWarning>();
        return robber;
    }

    /// <summary>A robber's soul (GhostState), inactive until the robber is caught; its robber's pad steers it.</summary>
    static GameObject Soul(int n, string name = null, bool steered = true)
    {
        // Default name "Robber" + n + "Soul", e.g. "Robber2Soul"; it starts inactive at height
        // -100, well below everything else built here, and Body's frozen Y keeps that height until
        // something moves it.
        GameObject soul = Obj(name ?? "Robber" + n + "Soul", null, 0, -100, 0, "Thief1" + n, false);
        Body(soul);
        Box(soul, 1.5f, 2, 1.5f);
        soul.AddComponent<PlayerManagement>();
        soul.AddComponent<GhostState>();
        if (steered) soul.AddComponent<PlayerMovement>();
        // The model child shares its name with the GhostState component on the root, so the path
        // "Robber1Soul/GhostState" reaches the model.
        GameObject model = Obj("GhostState", soul);
        model.AddComponent<Animator>();
        model.AddComponent<ButtonFunction>();
        Obj("DarkElf", soul);
        Lighting(soul, 4).SetActive(false);
        return soul;
    }

    /// <summary>Wires a soul's rescue to its robber's bar; a soul frees its own body too.</summary>
    static void SoulRescues(GameObject soul, GameObject robber)
    {
        // Both ThiefSaveMate components then point at one bar object. GetComponent returns null if
        // the robber lacks ThiefSaveMate, so this must follow Robber for the same n.
        soul.AddComponent<ThiefSaveMate>().saveCountDownUI = robber.GetComponent<ThiefSaveMate>().saveCountDownUI;
    }

    class Prefabs
    {
        public GameObject bananaTrap, powderDemon;
        public ParticleSystem powderSmoke;
    }

    /// <summary>The prefabs that UseBanana and PowderDetect instantiate, kept out of the running scene.</summary>
    static Prefabs MakePrefabs()
    {
        var p = new Prefabs();
        // A trigger tagged "Trap", so contact is reported without blocking movement.
        p.bananaTrap = Obj("BananaTrap", tag: "Trap");
        Box(p.bananaTrap, 1.5f, 1, 1.5f, true);
        p.bananaTrap.AddComponent<BananaController>();
        World.MakePrefab(p.bananaTrap);
        p.powderDemon = Obj("PowderDemon", tag: "Powder");
        p.powderDemon.AddComponent<SphereCollider>().radius = 6;
        World.MakePrefab(p.powderDemon);
        p.powderSmoke = Obj("PowderSmoke").AddComponent<ParticleSystem>();
        World.MakePrefab(p.powderSmoke.gameObject);
        return p;
    }

    /// <summary>A door: "Rotator" (the hinge, ClosetDoor) with its "Door", and a detector on each side.</summary>
    static GameObject Door(string name, float x, float z, Material material)
    {
        // The root sits on the floor; the hinge "Rotator" is at its origin and the panel 1.5 along
        // x and 1 up from it, so turning the rotator swings the panel about its edge.
        GameObject door = Obj(name, null, x, 0, z);
        GameObject rotator = Obj("Rotator", door);
        rotator.AddComponent<ClosetDoor>();
        Obj("Door", rotator, 1.5f, 1, 0).AddComponent<MeshRenderer>().material = material;
        Detectors(door, rotator);
        return door;
    }

    static void Detectors(GameObject parent, GameObject rotator)
    {
        // Each detector is a 3 x 2 x 1.5 trigger centred at x 1.5: the front one covers local z
        // -2.25 to -0.75, the back one 0.75 to 2.25. Tag "Door" keeps both out of Program.Show's
        // object list.
        GameObject front = Obj("FrontDetector", parent, 1.5f, 1, -1.5f, "Door");
        Box(front, 3, 2, 1.5f, true);
        front.AddComponent<FrontDoorDetector>().rotatorDoor = rotator;
        GameObject back = Obj("BackDetector", parent, 1.5f, 1, 1.5f, "Door");
        Box(back, 3, 2, 1.5f, true);
        back.AddComponent<BackDoorDetector>().rotatorDoor = rotator;
    }

    /// <summary>A room on its own layer: a floor-level trigger and its light.</summary>
    static RoomLightController Room(string name, float x, float z, float size, int layer)
    {
        GameObject room = Obj(name, null, x, 0, z);
        // Round gives its two rooms layers 8 and 9.
        room.layer = layer;
        Box(room, size, 0.4f, size, true);
        RoomLightController controller = room.AddComponent<RoomLightController>();
        controller.roomDirLight = Obj("RoomLight", room, 0, 8, 0);
        // A culling mask of 0 means the light touches no layer as built.
        controller.roomDirLight.AddComponent<Light>().cullingMask = 0;
        return controller;
    }

    static void SceneLights()
    {
        // Round later finds "Directional Light" by name for HostCameraRender and GhostWinEvent, so
        // this must run before those lookups.
        Obj("Directional Light", null, 0, 50, 0).AddComponent<Light>();
        Obj("RoomLightBack", null, 0, 20, 40).AddComponent<Light>().cullingMask = 0;
        Obj("RoomLightFront", null, 0, 20, -40).AddComponent<Light>().cullingMask = 0;
    }

    static GameObject Chest(string name, GameObject set, float x, float z)
    {
        // Scaling y to 0.6 squashes the 1.5 trigger to an effective height of 0.9.
        GameObject chest = Obj(name, set, x, 1.3f, z, "Collectable");
        chest.transform.localScale = new Vector3(1, 0.6f, 1);
        Box(chest, 1.5f, 1.5f, 1.5f, true);
        chest.AddComponent<CollectableItem>();
        chest.AddComponent<gold>();
        Obj("MinimapIcon", chest, 0, 10, 0).AddComponent<SpriteRenderer>();
        return chest;
    }

    static GameObject Truck(string name, float x, float z, GameObject coin1, GameObject coin2)
    {
        // Both trucks in Round are given the same two coins, so either truck's Scorer works on the
        // same coin images.
        GameObject truck = Obj(name, null, x, 1, z);
        Box(truck, 6, 4, 6, true);
        truck.AddComponent<AudioSource>();
        Scorer scorer = truck.AddComponent<Scorer>();
        scorer.cit = coin1;
        scorer.cit2 = coin2;
        scorer.scoreSound = Clip("score");
        return truck;
    }

    /// <summary>A coin that rises on the robbers' screen when a chest goes into a truck.</summary>
    static GameObject Coin(string name, GameObject canvas)
    {
        GameObject coin = Obj(name, canvas);
        coin.AddComponent<Image>().color = Color.clear;
        CoinIntoTruck anim = coin.AddComponent<CoinIntoTruck>();
        // A straight ramp from 0 at time 0 to 1 at time 0.5, e.g. 0.5 at 0.25.
        anim.ac = AnimationCurve.Linear(0, 0, 0.5f, 1);
        anim.p10 = Art("coin10");
        return coin;
    }

    static SoundPlayer Sounds(GameObject listener)
    {
        SoundPlayer sp = Obj("SoundPlayer").AddComponent<SoundPlayer>();
        sp.listener = listener.AddComponent<AudioListener>();
        sp.openDoor = Clip("openDoor");
        sp.closeDoor = Clip("closeDoor");
        sp.pickUpGold = Clip("pickUpGold");
        sp.dropGold = Clip("dropGold");
        sp.savedMate = Clip("savedMate");
        sp.timeOutBell = Clip("timeOutBell");
        sp.TutorialBGM = Clip("tutorialMusic");
        sp.bothCaught = Clip("bothCaught");
        return sp;
    }

    static GameManager Manager()
    {
        // Round passes gm.DoorMaterial to every door and the closet, so they all share this one
        // material.
        GameManager gm = Obj("GameManager").AddComponent<GameManager>();
        gm.DoorMaterial = Paint("DoorMaterial", new Color(0.5f, 0.3f, 0.1f, 1));
        gm.hightedDoorMaterial = Paint("HighlightedDoorMaterial", new Color(1, 1, 0, 1));
        gm.hightLightedDoors = new System.Collections.Generic.List<GameObject>();
        gm.hightLightedDoorsSeenByHost = new System.Collections.Generic.List<GameObject>();
        Obj("GlobalSprite").AddComponent<GlobalSprite>().coinMinimapIcon = Art("coinMinimapIcon");
        return gm;
    }

    static GameObject GraveStoneAt(float x, float z)
    {
        GameObject grave = Obj("GraveStone", null, x, 1, z);
        Box(grave, 6, 4, 6, true);
        grave.AddComponent<GraveStone>();
        return grave;
    }
}
