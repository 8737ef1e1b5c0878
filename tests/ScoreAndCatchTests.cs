// Scoring, catching, rescue, carrying a robber, invisibility and displays.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoringTests
{
    /// <summary>
    /// Takes the chest half a unit past its centre, puts Robber1 at (-15, -28) and walks south for
    /// 0.3 s so the chest lands in the left truck.
    /// </summary>
    static void Deliver(int chest)
    {
        Round.Pick(1, "Chest" + chest, 0.5f);
        Round.Put("Robber1", -15, -28);
        Play.Do("stick 1 0 -1\nwait 0.3\nstick 1 0 0\nwait 0.1");
    }

    /// <summary>
    /// One delivery moves the chest under TruckLeft, shows 1 of 6 on both texts, lights only the
    /// first mark and sets the first coin's sprite. After all six the full map locks. The truck is
    /// past z -52 within 5 s, and the score scene with a thief win follows 4 s later.
    /// </summary>
    [Fact]
    public void ChestsInTheTruckScoreAndSixWinTheRoundForTheRobbers()
    {
        Play.Start("GameScence");
        Deliver(1);
        Assert.Equal("TruckLeft", Play.Find("Chest1").transform.parent.name);
        Assert.Equal("Chest: 1  / 6", Play.Text("ChestText"));
        Assert.Equal("Chest Lost: 1 /6Chests", Play.Text("ChestLostText"));
        Assert.True(Play.Shown("ScoreHud/Mark1"));
        Assert.False(Play.Shown("ScoreHud/Mark2"));
        Assert.Equal("coin10", Play.Get<Image>("Coin1").sprite.name);
        Assert.Contains("score", World.Sounds);
        for (int i = 2; i <= 6; i++) Deliver(i);
        Assert.Equal("Chest: 6  / 6", Play.Text("ChestText"));
        Assert.True(ThiefCameraFollow.thiefCamFollow.lockFullMap);
        Play.Do("wait 5");
        Assert.True(Play.Find("TruckLeft").transform.position.z < -32 - 20);
        Play.Do("wait 4");
        Assert.Equal("ScoreScene", World.ActiveScene);
        Assert.True(PassingInfo.pi.thiefWin);
    }

    /// <summary>
    /// changeThiefScore(60) alone reaches the full score. After the ghost's X the scene is still
    /// GameScence. The right truck is then slowed to 0.05 and the score filled again. The scene
    /// stays for 8.5 s and has changed by 17 s.
    /// </summary>
    [Fact]
    public void ANewRoundAfterTheRobbersWinEndsWhenBothTrucksHaveLeft()
    {
        Play.Start("GameScence");
        Play.Do("wait 0.1");
        GameManager.gm.changeThiefScore(60);
        Play.Do("wait 8.5\npress 0 X\nwait 0.1\nrelease 0 X\nwait 0.1");
        Assert.Equal("GameScence", World.ActiveScene);
        Play.Get<DriveAway>("TruckRight").moveSpeed = 0.05f;
        GameManager.gm.changeThiefScore(60);
        Play.Do("wait 8.5");
        Assert.Equal("GameScence", World.ActiveScene);
        Play.Do("wait 8.5");
        Assert.Equal("ScoreScene", World.ActiveScene);
    }

    /// <summary>
    /// The argument is divided by ten, so 37 gives 3. Adding 60 reaches the total and stops the
    /// game. A further 10 leaves the score at 6 rather than 3 + 6 + 1 = 10, so it is capped at the
    /// total.
    /// </summary>
    [Fact]
    public void ScoreIsTheTrucksValueOverTenAndStopsTheRoundAtTheTotal()
    {
        Play.Start("GameScence");
        Play.Do("wait 0.1");
        GameManager.gm.changeThiefScore(37);
        Assert.Equal(3, GameManager.gm.thief1Score);
        Assert.False(GameManager.gm.StopGame);
        GameManager.gm.changeThiefScore(60);
        Assert.True(GameManager.gm.StopGame);
        GameManager.gm.changeThiefScore(10);
        Assert.Equal(6, GameManager.gm.thief1Score);
    }
}

public class CatchTests
{
    /// <summary>
    /// Robber1 carries Chest1 to (-4, 0) before the catch. During the 2 s catch the ghost is
    /// frozen. Afterwards the robber can neither move nor use power-ups, and the chest reappears at
    /// (-4, 1.3, -16) under ItemSet. The soul is active above ground 0.2 s later and is rescuable
    /// at z 36 to 38 within 5 s more.
    /// </summary>
    [Fact]
    public void GhostCatchesARobberWhoseGoldGoesBackAndWhoseSoulFliesToTheGrave()
    {
        Play.Start("GameScence");
        Round.Pick(1, "Chest1", 1);
        Round.Put("Robber1", -4, 0);
        Round.Catch(1);
        Assert.True(Round.Pm("Robber1").isCaught);
        Assert.False(Round.Pm("Host").canMove);
        Assert.True(Round.Pm("Host").catching);
        Assert.Contains("fight", World.Sounds);
        Assert.Equal("Find \nBody", Play.Text("Robber1State/StateText"));
        Play.Do("wait 2");
        Assert.True(Round.Pm("Host").canMove);
        Assert.False(Round.Pm("Robber1").canMove || Round.Pm("Robber1").canUsePowerUp);
        Assert.Equal(new Vector3(-4, 1.3f, -16), Play.Find("Chest1").transform.position);
        Assert.Equal("ItemSet", Play.Find("Chest1").transform.parent.name);
        Play.Do("wait 0.2");
        Transform soul = Play.Find("Robber1Soul").transform;
        Assert.True(soul.gameObject.activeSelf);
        Assert.True(soul.position.y > 0);
        Play.Do("wait 5");
        Assert.True(Play.Get<GhostState>("Robber1Soul").saveAble);
        Assert.InRange(soul.position.z, 36f, 38f);
    }

    /// <summary>
    /// The second catch shows the ghost's win at once, and the score scene follows within 3.2 s.
    /// </summary>
    [Fact]
    public void BothCaughtEndsWithTheGhostsWin()
    {
        Play.Start("GameScence");
        Round.Catch(1);
        Play.Do("wait 2");
        Round.Catch(2);
        Assert.True(Play.Shown("GhostWin"));
        Play.Do("wait 3.2");
        Assert.Equal("ScoreScene", World.ActiveScene);
        Assert.False(PassingInfo.pi.thiefWin);
    }

    /// <summary>
    /// Robber1 at (0, 28) is not caught. Once Robber1 is caught at (-4, -20), walking the free
    /// ghost into the body for 0.3 s neither freezes it nor starts another catch.
    /// </summary>
    [Fact]
    public void NoCatchInsideABlackRoomNorOfACaughtRobber()
    {
        Play.Start("GameScence");
        Round.Put("Robber1", 0, 28);
        Round.Catch(1);
        Assert.False(Round.Pm("Robber1").isCaught);
        Round.Put("Robber1", -4, -20);
        Play.Do("wait 0.1");
        Round.Catch(1);
        Play.Do("wait 2.1");
        Assert.True(Round.Pm("Host").canMove);
        Round.Put("Host", -4, -25);
        Play.Do("stick 0 0 1\nwait 0.3\nstick 0 0 0\nwait 0.1");
        Assert.True(Round.Pm("Host").canMove);
        Assert.False(Round.Pm("Host").catching);
    }

    /// <summary>
    /// Robber2 at (0, 25.5) is caught by the ghost walking north from (0, 22). Lifting with X and
    /// dropping with Y frees it, and it can then walk right past x = 2.
    /// </summary>
    [Fact]
    public void CaughtRobberLeavingABlackRoomIsFreed()
    {
        Play.Start("GameScence");
        Round.Put("Robber2", 0, 25.5f);
        Round.Put("Host", 0, 22);
        Play.Do("wait 0.1\nstick 0 0 1\nwait 0.6\nstick 0 0 0\nwait 2");
        Assert.True(Round.Pm("Robber2").isCaught);
        Play.Do("press 0 X\nwait 0.3\nrelease 0 X\npress 0 Y\nwait 0.1\nrelease 0 Y\nwait 0.5");
        Assert.False(Round.Pm("Robber2").isCaught);
        Play.Do("stick 2 1 0\nwait 0.5");
        Assert.True(Play.Find("Robber2").transform.position.x > 2);
    }
}

public class RescueTests
{
    /// <summary>
    /// Robber2 at (-2.6, -20) stands 1.4 units from the body at (-4, -20). The save bar shows after
    /// 2 s, and after about 5 s of contact the body is freed, the soul drops below y = -50 and the
    /// robber can walk.
    /// </summary>
    [Fact]
    public void TeammateTouchingTheBodyForFiveSecondsFreesIt()
    {
        Play.Start("GameScence");
        Round.Catch(1);
        Play.Do("wait 2");
        Round.Put("Host", 20, 20);
        Round.Put("Robber2", -2.6f, -20);
        Play.Do("wait 2");
        Assert.True(Play.Get<Image>("Robber2SaveBar/Bar").color.a > 0);
        Play.Do("wait 3.1");
        Assert.False(Round.Pm("Robber1").isCaught);
        Assert.Contains("savedMate", World.Sounds);
        Assert.True(Play.Find("Robber1Soul").transform.position.y < -50);
        Play.Do("stick 1 1 0\nwait 0.5");
        Assert.True(Play.Find("Robber1").transform.position.x > -3);
    }

    /// <summary>
    /// Contact for 3 s, a step away and 3 s more do not free the body. Leaving resets the bar width
    /// to 0, so the 6 s in total never add up to the 5 s needed.
    /// </summary>
    [Fact]
    public void LeavingTheBodyResetsTheRescue()
    {
        Play.Start("GameScence");
        Round.Catch(1);
        Play.Do("wait 2");
        Round.Put("Host", 20, 20);
        Round.Put("Robber2", -2.6f, -20);
        Play.Do("wait 3");
        Round.Put("Robber2", 10, -20);
        Play.Do("wait 0.1");
        Assert.Equal(0, Play.Get<GridLayoutGroup>("Robber2SaveBar/Bar").cellSize.x);
        Round.Put("Robber2", -2.6f, -20);
        Play.Do("wait 3");
        Assert.True(Round.Pm("Robber1").isCaught);
    }

    /// <summary>
    /// Eight seconds after the catch the soul can rescue. Placed 1.5 units from the body at (-4,
    /// -18.5), it frees it in just over 5 s.
    /// </summary>
    [Fact]
    public void TheSoulCanFreeItsOwnBody()
    {
        Play.Start("GameScence");
        Round.Catch(1);
        Round.Put("Host", 20, 20);
        Play.Do("wait 8");
        Assert.True(Play.Get<GhostState>("Robber1Soul").saveAble);
        Round.Put("Robber1Soul", -4, -18.5f);
        Play.Do("wait 5.2");
        Assert.False(Round.Pm("Robber1").isCaught);
    }
}

public class GhostPowerTests
{
    /// <summary>
    /// Lifting parents Robber1 under Host at height 3.7, halves the ghost's speed scale from 5 to
    /// 2.5 and shows a Y prompt. After Y the robber stays parented briefly and is unparented within
    /// 0.2 s. The ghost can still take and place a banana afterwards.
    /// </summary>
    [Fact]
    public void GhostLiftsACaughtRobberWithXAndDropsThemWithY()
    {
        Play.Start("GameScence");
        Round.Catch(1);
        Play.Do("wait 2\npress 0 X\nwait 0.3\nrelease 0 X");
        Assert.Equal("Host", Play.Find("Robber1").transform.parent.name);
        Assert.Equal(3.7f, Play.Find("Robber1").transform.position.y, 2);
        Assert.Equal(2.5f, Play.Get<PlayerMovement>("Host").scale, 2);
        Assert.Equal("yButton", Play.Get<Image>("HostPrompt").sprite.name);
        Play.Do("press 0 Y\nwait 0.1\nrelease 0 Y");
        Assert.NotNull(Play.Find("Robber1").transform.parent);
        Play.Do("wait 0.2");
        Assert.Null(Play.Find("Robber1").transform.parent);
        Assert.False(Round.Pm("Host").isHolded);
        Round.Put("Host", 9, 9.5f);
        Play.Do("wait 0.1\npress 0 B\nwait 0.1\nrelease 0 B\nwait 0.1");
        Assert.NotNull(Play.Find("BananaTrap(Clone)"));
    }

    /// <summary>
    /// Holding A for 34 s does not turn the ghost invisible, while a press ending about 35.2 s in
    /// does. While invisible the mesh is on layer 14, the material alpha is 0.5 and the light
    /// reaches 20 in green with its sound playing. The arrow alpha is 0.3. Five seconds later the
    /// layer is 0 and the range 8 again.
    /// </summary>
    [Fact]
    public void InvisibilityAfterItsCooldownLastsFiveSeconds()
    {
        Play.Start("GameScence");
        Play.Do("press 0 A\nwait 34\nrelease 0 A\nwait 0.1");
        Assert.False(Round.Pm("Host").isInvisible);
        Play.Do("press 0 A\nwait 1.1\nrelease 0 A");
        Assert.True(Round.Pm("Host").isInvisible);
        Assert.Equal(14, Play.Find("Host/BlockyAnimated2/Mesh").layer);
        Assert.Equal(0.5f, Play.Get<MeshRenderer>("Host").material.color.a);
        Light light = Play.Get<Light>("Host/Lighting");
        Assert.Equal(20, light.range);
        Assert.Equal(Play.Get<HostLighting>("Host/Lighting").greenColor, light.color);
        Assert.True(Play.Get<AudioSource>("Host/Lighting").isPlaying);
        Assert.Equal(0.3f, Play.Get<SpriteRenderer>("Host/ArrowIcon").color.a, 3);
        Play.Do("wait 5");
        Assert.False(Round.Pm("Host").isInvisible);
        Assert.Equal(0, Play.Find("Host/BlockyAnimated2").layer);
        Assert.Equal(8, light.range);
    }

    /// <summary>
    /// Walking into a robber through Round.Catch ends invisibility.
    /// </summary>
    [Fact]
    public void BumpingARobberEndsInvisibility()
    {
        Play.Start("GameScence");
        Play.Do("wait 35\npress 0 A\nwait 0.1\nrelease 0 A");
        Assert.True(Round.Pm("Host").isInvisible);
        Round.Catch(1);
        Assert.False(Round.Pm("Host").isInvisible);
    }

    /// <summary>
    /// With three displays reported, loading GameScence activates displays 1 and 2.
    /// </summary>
    [Fact]
    public void ThreeDisplaysAreAllActivated()
    {
        Play.Start("MainMenu");
        Play.Do("displays 3\nload GameScence\nwait 0.1");
        Assert.True(Display.displays[1].active && Display.displays[2].active);
    }
}

public class WeightTests
{
    /// <summary>
    /// The expected speeds fit a base of 5 scaled by (15 - load) / 15: a load of 6 gives 5 × 9 / 15
    /// = 3, and 15 gives 0. Adding 10 to 6 would pass 15 and is refused without changing the load.
    /// Holding halves 3 to 1.5.
    /// </summary>
    [Fact]
    public void LoadOverTheMaximumIsRefusedAndHoldingHalvesTheSpeed()
    {
        Play.Start("GameScence");
        Play.Do("wait 0.1");
        PlayerManagement pm = Round.Pm("Robber1");
        Assert.True(pm.addWeighted(6));
        Assert.Equal(3, pm.getWeightedSpeed(), 3);
        Assert.False(pm.addWeighted(10));
        Assert.True(pm.addWeighted(9));
        Assert.Equal(0, pm.getWeightedSpeed(), 3);
        pm.addWeighted(-9);
        pm.updateHold(true);
        Assert.Equal(1.5f, pm.getWeightedSpeed(), 3);
    }
}
