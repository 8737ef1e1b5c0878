// Doors, room lights, power-ups, the warning, music and the cameras, then their rules.
using System.Collections.Generic;
using InControl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Records, as a camera renders, its door's material and the lights that its hooks set.</summary>
public class RenderProbe : MonoBehaviour
{
    /// <summary>
    /// door holds the scene path of the door whose material is sampled. seen is rebuilt on every
    /// render from that material's name and whether the directional light and the host's lighting
    /// are enabled at that moment.
    /// </summary>
    public string door, seen;
    /// <summary>
    /// Directional light intensity as it stands just before this camera draws. A camera that sets
    /// its own intensity for its pass therefore reads differently from one that does not.
    /// </summary>
    public float intensity;

    /// <summary>
    /// Unity sends OnPreRender to scripts on a camera's GameObject, so the probe is added to camera
    /// objects and door must be set before the next frame renders.
    /// </summary>
    void OnPreRender()
    {
        Light directional = GameObject.Find("Directional Light").GetComponent<Light>();
        intensity = directional.intensity;
        // Reading .material gives the renderer's own material instance, which is why the expected
        // names end in " (Instance)".
        seen = Play.Get<MeshRenderer>(door).material.name + " directional " + directional.enabled
            + " host " + GameObject.Find("Host/Lighting").GetComponent<Light>().enabled;
    }
}

public class DoorTests
{
    /// <summary>
    /// Robber1 stands on one side of Door1. The door is still turning 0.5 s after the press and
    /// reaches 270 degrees by 1.1 s. A second X brings it back to 0. Pressing from the spot five
    /// units further along z opens it to 90, so the swing direction follows the side the robber
    /// stands on.
    /// </summary>
    [Fact]
    public void XSwingsADoorAwayFromEachSideAndBack()
    {
        Play.Start("GameScence");
        Round.Put("Robber1", -4, -14.5f);
        Play.Do("press 1 X\nwait 0.1\nrelease 1 X\nwait 0.4");
        Assert.True(Play.Get<ClosetDoor>("Door1/Rotator").operating);
        Play.Do("wait 0.6");
        Assert.Equal(270, Play.Find("Door1/Rotator/Door").transform.eulerAngles.y, 1);
        Assert.Contains("openDoor", World.Sounds);
        Play.Do("press 1 X\nwait 0.1\nrelease 1 X\nwait 1");
        Assert.Equal(0, Play.Find("Door1/Rotator/Door").transform.eulerAngles.y, 1);
        Assert.Contains("closeDoor", World.Sounds);
        Round.Put("Robber1", -4, -9.5f);
        Play.Do("press 1 X\nwait 0.1\nrelease 1 X\nwait 1");
        Assert.Equal(90, Play.Find("Door1/Rotator/Door").transform.eulerAngles.y, 1);
    }

    /// <summary>
    /// Front is requested first, then Back 0.2 s later while the door is still turning. The door
    /// ends open at 270, the Front angle, so the second request neither reverses nor redirects the
    /// swing.
    /// </summary>
    [Fact]
    public void ADoorIgnoresRequestsWhileItMoves()
    {
        Play.Start("GameScence");
        Play.Do("wait 0.1");
        ClosetDoor door = Play.Get<ClosetDoor>("Door2/Rotator");
        door.operateDoor("Front");
        Play.Do("wait 0.2");
        door.operateDoor("Back");
        Play.Do("wait 1");
        Assert.True(door.opened);
        Assert.Equal(270, Play.Find("Door2/Rotator/Door").transform.eulerAngles.y, 1);
    }

    /// <summary>
    /// From (-8.5, -6.5) the same X press opens the closet door to 90, and its highlight is flagged
    /// isCloset.
    /// </summary>
    [Fact]
    public void ClosetDoorOpensFromItsFrontDetector()
    {
        Play.Start("GameScence");
        Round.Put("Robber1", -8.5f, -6.5f);
        Play.Do("press 1 X\nwait 0.1\nrelease 1 X\nwait 1");
        Assert.True(Play.Get<ClosetDoor>("Closet/Door/RotatorDoor").opened);
        Assert.True(Play.Get<HighlightDetector>("Closet/Door/RotatorDoor/Door/Highlight").isCloset);
        Assert.Equal(90, Play.Find("Closet/Door/RotatorDoor/Door").transform.eulerAngles.y, 1);
    }

    /// <summary>
    /// Both cameras sample the same door in the same frame. The thief camera draws it highlighted,
    /// with the directional light on and the host light off. The host camera draws the plain
    /// material with the opposite lights, so the material and light swaps happen per camera around
    /// each render.
    /// </summary>
    [Fact]
    public void EachSideSeesItsOwnHighlightedDoorsWithItsOwnLights()
    {
        Play.Start("GameScence");
        RenderProbe thief = Play.Find("ThiefCamera").AddComponent<RenderProbe>(), host = Play.Find("HostCamera").AddComponent<RenderProbe>();
        thief.door = host.door = "Door1/Rotator/Door";
        Round.Put("Robber1", -4, -14.5f);
        Play.Do("wait 0.1");
        Assert.Equal("HighlightedDoorMaterial (Instance) directional True host False", thief.seen);
        Assert.Equal("DoorMaterial (Instance) directional False host True", host.seen);
        // Moving the robber out of range empties the robbers' highlight list. The host at the same
        // spot makes only the host camera draw the highlight. The host keeps its own list, which
        // empties once the host walks away.
        Round.Put("Robber1", -4, -30);
        Round.Put("Host", -4, -14.5f);
        Play.Do("wait 0.1");
        Assert.Empty(GameManager.gm.hightLightedDoors);
        Assert.StartsWith("DoorMaterial", thief.seen);
        Assert.StartsWith("HighlightedDoorMaterial", host.seen);
        Round.Put("Host", -4, -30);
        Play.Do("wait 0.1");
        Assert.Empty(GameManager.gm.hightLightedDoorsSeenByHost);
    }
}

public class LightTests
{
    /// <summary>
    /// At (-4, 5) Robber1 is in Room1. Lighting it sets bit 8 (value 256) in the masks of RoomLight
    /// and RoomLightFront and leaves bit 9 of RoomLightBack clear. The ghost's B inside the lit
    /// room sets defend, the Defend animator flag and bit 9 on RoomLightBack. Defend lapses within
    /// 2 s, and the robber's second press clears the room light's whole mask.
    /// </summary>
    [Fact]
    public void BTogglesTheRoomLightAndMakesTheGhostInsideDefend()
    {
        Play.Start("GameScence");
        Round.Put("Robber1", -4, 5);
        Play.Do("press 1 B\nwait 0.1\nrelease 1 B\nwait 0.1");
        Assert.True(Play.Get<RoomLightController>("Room1").lightOpen);
        Assert.Equal(1 << 8, Play.Get<Light>("Room1/RoomLight").cullingMask & (1 << 8));
        Assert.Equal(1 << 8, Play.Get<Light>("RoomLightFront").cullingMask & (1 << 8));
        Assert.Equal(0, Play.Get<Light>("RoomLightBack").cullingMask & (1 << 9));
        Play.Do("press 0 B\nwait 0.1\nrelease 0 B\nwait 0.1");
        Assert.True(Round.Pm("Host").defend);
        Assert.True(Play.Get<Animator>("BlockyAnimated2").GetBool("Defend"));
        Assert.Equal(1 << 9, Play.Get<Light>("RoomLightBack").cullingMask & (1 << 9));
        Play.Do("wait 2");
        Assert.False(Round.Pm("Host").defend);
        Play.Do("press 1 B\nwait 0.1\nrelease 1 B\nwait 0.1");
        Assert.Equal(0, Play.Get<Light>("Room1/RoomLight").cullingMask);
    }
}

public class PowerUpTests
{
    /// <summary>
    /// At (9, 9.5) the ghost gains a banana. Using it empties the item icon and spawns
    /// BananaTrap(Clone). The robber starts 3 units before the trap and walks into it within 1 s,
    /// which destroys the trap and stops the robber. Its z stays fixed for the next 3 s, and
    /// movement returns 1.5 s after that.
    /// </summary>
    [Fact]
    public void GhostsBananaTrapFreezesTheNextRobberForFiveSeconds()
    {
        Play.Start("GameScence");
        Round.Put("Host", 9, 9.5f);
        Play.Do("wait 0.1");
        Assert.Equal("bananaIcon", Play.Get<Image>("GhostItem/Image").sprite.name);
        Play.Do("press 0 B\nwait 0.1\nrelease 0 B\nwait 0.1");
        Assert.Null(Play.Get<Image>("GhostItem/Image").sprite);
        Vector3 trap = Play.Find("BananaTrap(Clone)").transform.position;
        Round.Put("Host", 30, 30);
        Round.Put("Robber1", trap.x, trap.z - 3);
        Play.Do("stick 1 0 1\nwait 1");
        Assert.False(Round.Pm("Robber1").canMove);
        Assert.Null(Play.Find("BananaTrap(Clone)"));
        float z = Play.Find("Robber1").transform.position.z;
        Play.Do("wait 3");
        Assert.Equal(z, Play.Find("Robber1").transform.position.z);
        Play.Do("wait 1.5");
        Assert.True(Round.Pm("Robber1").canMove);
    }

    /// <summary>
    /// With the sneaker active the robber walks at 6.5 along x instead of 5. By 1 + 19.1 = 20.1 s
    /// after use the speed is back to 5.
    /// </summary>
    [Fact]
    public void SneakerMakesItsRobberFasterForTwentySeconds()
    {
        Play.Start("GameScence");
        Round.Pick(1, "Sneaker");
        Assert.Equal("sneakerIcon", Play.Get<Image>("Robber1Item/Image").sprite.name);
        Play.Do("press 1 B\nwait 0.1\nrelease 1 B\nstick 1 1 0\nwait 1");
        Assert.Equal(6.5f, Play.Get<Rigidbody>("Robber1").velocity.x, 3);
        Play.Do("wait 19.1");
        Assert.Equal(5, Play.Get<Rigidbody>("Robber1").velocity.x, 3);
    }

    /// <summary>
    /// The 35 s wait outlasts the invisibility cooldown shown in the ghost power tests. With the
    /// ghost at (8, -14.5), Robber2's powder makes it visible again and consumes the Powder object.
    /// </summary>
    [Fact]
    public void PowderEndsTheGhostsInvisibilityNearby()
    {
        Play.Start("GameScence");
        Round.Pick(2, "Powder");
        Round.Put("Host", 8, -14.5f);
        Play.Do("wait 35\npress 0 A\nwait 0.1\nrelease 0 A");
        Assert.True(Round.Pm("Host").isInvisible);
        Play.Do("press 2 B\nwait 0.1\nrelease 2 B\nwait 0.1");
        Assert.False(Round.Pm("Host").isInvisible);
        Assert.Null(Play.Find("Powder"));
    }

    /// <summary>
    /// Robber2 carries Chest1 at x = 20 on the ball's z line. Robber1 pushes right for 0.1 s to
    /// face +x, then throws: the ball leaves along +x at 45 to 50 per second, reparented under
    /// PowerUpSet. Within 0.5 s the ball is gone, Chest1 is back under ItemSet and Robber2 holds
    /// nothing.
    /// </summary>
    [Fact]
    public void BallFliesAlongTheFacingAndKnocksTheChestOffItsCarrier()
    {
        Play.Start("GameScence");
        Round.Pick(2, "Chest1", 0.5f);
        Round.Pick(1, "Ball");
        Round.Put("Robber2", 20, Play.Find("Ball").transform.position.z);
        // Capturing World.Log lets the test check that the hit printed no exception text.
        var log = new System.IO.StringWriter();
        World.Log = log;
        Play.Do("stick 1 1 0\nwait 0.1\nstick 1 0 0\npress 1 B\nwait 0.1\nrelease 1 B");
        Vector3 v = Play.Get<Rigidbody>("Ball").velocity;
        Assert.Equal(Vector3.right, v.normalized);
        Assert.InRange(v.magnitude, 45f, 50f);
        Assert.Equal("PowerUpSet", Play.Find("Ball").transform.parent.name);
        Play.Do("wait 0.5");
        Assert.Null(Play.Find("Ball"));
        Assert.Equal("ItemSet", Play.Find("Chest1").transform.parent.name);
        Assert.Null(Round.Pm("Robber2").collectableWith);
        Assert.DoesNotContain("Exception", log.ToString());
        // Robber2 can still take and use a power-up after losing the chest to the ball.
        Round.Pick(2, "Powder");
        Play.Do("press 2 B\nwait 0.1\nrelease 2 B");
        Assert.Null(Play.Find("Powder"));
    }
}

public class WarningTests
{
    /// <summary>
    /// The ghost stands distance units left of Robber1's start at (-4, -20). Pad 1's left motor is
    /// expected at 0.02, 0.4, 0.8 and 1 for 16, 12, 7 and 4 units, so closer means stronger. The
    /// ring colour changes within 0.2 s and chase music plays after about 2.3 s. The rumble stops
    /// as soon as the ghost is far, and sneak music is back 4.2 s later.
    /// </summary>
    [Theory]
    [InlineData(16, 0.02f)]
    [InlineData(12, 0.4f)]
    [InlineData(7, 0.8f)]
    [InlineData(4, 1f)]
    public void GhostNearARobberFlashesItsRingsAndRumblesItsPadByDistance(float distance, float rumble)
    {
        Play.Start("GameScence");
        Play.Do("wait 2");
        Round.Put("Host", -4 - distance, -20);
        Play.Do("wait 0.1");
        Assert.Equal(rumble, InputManager.Devices[1].LeftMotor);
        Color a = Play.Get<MeshRenderer>("Robber1/PlayerHighlight/Plane (3)").material.color;
        Play.Do("wait 0.2");
        Assert.NotEqual(a, Play.Get<MeshRenderer>("Robber1/PlayerHighlight/Plane (3)").material.color);
        Play.Do("wait 2");
        Assert.Equal("chaseMusic", Play.Get<AudioSource>("Music").clip.name);
        Round.Put("Host", 30, 30);
        Play.Do("wait 0.1");
        Assert.Equal(0, InputManager.Devices[1].LeftMotor);
        Play.Do("wait 4.2");
        Assert.Equal("sneakMusic", Play.Get<AudioSource>("Music").clip.name);
    }

    /// <summary>
    /// Key 2 reloads the scene mid-chase. Six seconds later the sneak clip plays and the pad is
    /// still, so no chase state carries over the reload.
    /// </summary>
    [Fact]
    public void ARoundReloadedDuringAChaseStartsWithoutIt()
    {
        Play.Start("GameScence");
        Play.Do("wait 2");
        Round.Put("Host", -8, -20);
        Play.Do("wait 2.5");
        Assert.Equal("chaseMusic", Play.Get<AudioSource>("Music").clip.name);
        Play.Do("key 2\nwait 6");
        Assert.Equal("sneakMusic", Play.Get<AudioSource>("Music").clip.name);
        Assert.Equal(0, InputManager.Devices[1].LeftMotor);
    }
}

public class MusicTests
{
    /// <summary>
    /// One second in, the volume is between 0.4 and 0.6 while fading in. The test then writes
    /// initTime directly, once to 70 and once to 11 s past the current level time. It expects
    /// music2, and then music3 with the clock sound, within a few seconds of each write.
    /// </summary>
    [Fact]
    public void MusicFadesInAndChangesAsTimeRunsLow()
    {
        Play.Start("GameScence");
        Play.Do("wait 1");
        AudioSource music = Play.Get<AudioSource>("Music");
        Assert.InRange(music.volume, 0.4f, 0.6f);
        Play.Do("wait 39");
        GameManager.gm.initTime = 70;
        Play.Do("wait 2.1");
        Assert.Equal("music2", music.clip.name);
        GameManager.gm.initTime = Time.timeSinceLevelLoad + 11;
        Play.Do("wait 4.1");
        Assert.Equal("music3", music.clip.name);
        Assert.Contains("clock", World.Sounds);
    }
}

public class CameraTests
{
    /// <summary>
    /// The ghost is steered down and right for 1 s, then left for 4 s. The host camera sits at
    /// height 100, 36 units behind it in z. The thief camera starts at x 0 and height 75 (30 ×
    /// 2.5). With Robber1 moved to x = -150 it settles within 7 s at x -73, halfway between -150
    /// and 4, and height 187.5 (75 × 2.5).
    /// </summary>
    [Fact]
    public void CamerasFollowTheirSideAndTheRobbersCameraRisesWithTheirSpread()
    {
        Play.Start("GameScence");
        Play.Do("stick 0 1 -1\nwait 1\nstick 0 0 0\nwait 4");
        Vector3 ghost = Play.Find("Host").transform.position;
        Assert.True(ghost.x > 8 && ghost.z < 7);
        Assert.Equal(new Vector3(ghost.x, 100, ghost.z - 36), Play.Find("HostCamera").transform.position);
        Vector3 near = Play.Find("ThiefCamera").transform.position;
        Assert.Equal(0, near.x, 1);
        Assert.Equal(30 * 2.5f, near.y, 1);
        Round.Put("Robber1", -150, -20);
        Play.Do("wait 7");
        Vector3 far = Play.Find("ThiefCamera").transform.position;
        Assert.Equal(-73, far.x, 1);
        Assert.Equal(75 * 2.5f, far.y, 1);
    }

    /// <summary>
    /// The scene's directional light is set to 2. The thief camera reads 2 at render time while the
    /// minimap camera reads 1, so the minimap pass applies its own intensity.
    /// </summary>
    [Fact]
    public void TheMinimapRendersAtIntensityOneAndTheRobbersCameraAtTheScenes()
    {
        Play.Start("GameScence");
        Play.Get<Light>("Directional Light").intensity = 2;
        RenderProbe thief = Play.Find("ThiefCamera").AddComponent<RenderProbe>(), minimap = Play.Find("Minimap Camera").AddComponent<RenderProbe>();
        thief.door = minimap.door = "Door1/Rotator/Door";
        Play.Do("wait 0.1");
        Assert.Equal(2, thief.intensity);
        Assert.Equal(1, minimap.intensity);
    }
}

public class PromptTests
{
    /// <summary>
    /// Null when the prompt image has no sprite, so assertions compare names without touching a
    /// null sprite.
    /// </summary>
    static string Prompt(string player)
    {
        Image i = Play.Get<Image>(player + "Prompt");
        return i.sprite == null ? null : i.sprite.name;
    }

    /// <summary>
    /// At (-4, -16.5), near Chest1, the A prompt shows, and at (-2.5, -14.5), beside Door1, the X
    /// prompt. After catching Robber2 the ghost is prompted with X. Robber1 at (2.6, -20), with the
    /// ghost far away, is shown the rescue icon.
    /// </summary>
    [Fact]
    public void PromptsShowWhatAPlayerCanDoWhereTheyStand()
    {
        Play.Start("GameScence");
        Round.Put("Robber1", -4, -16.5f);
        Play.Do("wait 0.2");
        Assert.Equal("aButton", Prompt("Robber1"));
        Round.Put("Robber1", -2.5f, -14.5f);
        Play.Do("wait 0.3");
        Assert.Equal("xButton", Prompt("Robber1"));
        Round.Catch(2);
        Play.Do("wait 2");
        Assert.Equal("xButton", Prompt("Host"));
        Round.Put("Host", 30, 30);
        Round.Put("Robber1", 2.6f, -20);
        Play.Do("wait 0.5");
        Assert.Equal("rescueIcon", Prompt("Robber1"));
    }
}
