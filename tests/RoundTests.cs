// The timer, movement and gold, played through the start's GameScence, then the rules they rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    /// <summary>
    /// After 12.7 s both counters read 287 (300 - 12.7 = 287.3) in white. After key 7 the text
    /// colour differs between samples 0.5 s apart. 2.1 s later the time is 0, the ghost has won,
    /// both cameras lock on the full map and the bell rings. The score scene follows 3.1 s later
    /// with a ghost score of 6 and no thief win.
    /// </summary>
    [Fact]
    public void TimerCountsDownFlashesAndTimeOutEndsWithTheGhostsWin()
    {
        Play.Start("GameScence");
        Play.Do("wait 12.7");
        Assert.Equal("Time Left: 287s", Play.Text("TimeText"));
        Assert.Equal("Time to win: 287s", Play.Text("GhostTimeText"));
        Assert.Equal(Color.white, Play.Get<Text>("TimeText").color);
        Play.Do("key 7\nwait 0.5");
        Color a = Play.Get<Text>("TimeText").color;
        Play.Do("wait 0.5");
        Assert.NotEqual(a, Play.Get<Text>("TimeText").color);
        Play.Do("wait 2.1");
        Assert.Equal("Time: 0s", Play.Text("TimeText"));
        Assert.True(Play.Shown("GhostWin"));
        Assert.True(ThiefCameraFollow.thiefCamFollow.lockFullMap);
        Assert.True(Play.Get<HostCamera>("HostCamera").lockFullMap);
        Assert.Contains("timeOutBell", World.Sounds);
        Play.Do("wait 3.1");
        Assert.Equal("ScoreScene", World.ActiveScene);
        Assert.False(PassingInfo.pi.thiefWin);
        Assert.Equal(6, PassingInfo.pi.hostScore);
    }

    /// <summary>
    /// Key 2 returns Robber1 to (-4, 1, -20) and the clock to 300 within 0.02 s, even after it
    /// walked away. Key 6 jumps straight to the score screen.
    /// </summary>
    [Fact]
    public void DebugKeysEndTheRoundAndReloadTheScene()
    {
        Play.Start("GameScence");
        Play.Do("stick 1 1 0\nwait 1\nstick 1 0 0\nkey 2\nwait 0.02");
        Assert.Equal(new Vector3(-4, 1, -20), Play.Find("Robber1").transform.position);
        Assert.Equal("Time Left: 300s", Play.Text("TimeText"));
        Play.Do("key 6\nwait 0.1");
        Assert.Equal("ScoreScene", World.ActiveScene);
    }

    /// <summary>
    /// In 1 s the robber covers 5 × 0.98 = 4.9, ending near x 0.9, facing 90 degrees along +x. The
    /// ghost faces 180 moving along -z. The run flag drops 0.1 s after the stick centres.
    /// </summary>
    [Fact]
    public void SticksMoveAndTurnPlayersWithTheirAnimations()
    {
        Play.Start("GameScence");
        Play.Do("stick 1 1 0\nstick 0 0 -1\nwait 1");
        Vector3 r = Play.Find("Robber1").transform.position;
        Assert.Equal(-4 + 5 * 0.98f, r.x, 1);
        Assert.Equal(90, Play.Find("Robber1").transform.eulerAngles.y, 1);
        Assert.True(Play.Get<Animator>("Model").GetBool("SprintJump"));
        Assert.Equal(180, Play.Find("Host").transform.eulerAngles.y, 1);
        Assert.True(Play.Get<Animator>("BlockyAnimated2").GetBool("Fly Forward"));
        Play.Do("stick 1 0 0\nwait 0.1");
        Assert.False(Play.Get<Animator>("Model").GetBool("SprintJump"));
    }

    /// <summary>
    /// Taking the chest is not instant: right after the press it is still under ItemSet, and 0.2 s
    /// later it is under Robber1. Carrying cuts the speed scale from 5 to 5 × 10 / 15 ≈ 3.33 and
    /// clears the chest's minimap sprite.
    /// </summary>
    [Fact]
    public void ChestIsCarriedSlowlyAndDroppedAndCannotBeTakenFromTheOtherRobber()
    {
        Play.Start("GameScence");
        Round.Put("Robber1", -4, -15);
        Play.Do("wait 0.1\npress 1 A\nwait 0.1\nrelease 1 A");
        Assert.Equal("ItemSet", Play.Find("Chest1").transform.parent.name);
        Play.Do("wait 0.2");
        Assert.Equal("Robber1", Play.Find("Chest1").transform.parent.name);
        Assert.Equal(5 * 10 / 15f, Play.Get<PlayerMovement>("Robber1").scale, 2);
        Assert.Equal("Carry", Play.Text("Robber1State/StateText"));
        Assert.Contains("pickUpGold", World.Sounds);
        Assert.Null(Play.Get<SpriteRenderer>("Chest1/MinimapIcon").sprite);

        // Robber2 holding A beside the carried chest for 0.5 s does not take it.
        Round.Put("Robber2", -4, -14);
        Play.Do("press 2 A\nwait 0.5\nrelease 2 A\nwait 0.1");
        Assert.Equal("Robber1", Play.Find("Chest1").transform.parent.name);

        // Dropping returns the chest to ItemSet with its base resting at y = 1 (centre at 1 plus
        // half its height) and restores speed 5.
        Play.Do("press 1 A\nwait 0.1\nrelease 1 A\nwait 0.3");
        Transform chest = Play.Find("Chest1").transform;
        Assert.Equal("ItemSet", chest.parent.name);
        Assert.Equal(1 + chest.localScale.y / 2, chest.position.y, 3);
        Assert.Equal(5, Play.Get<PlayerMovement>("Robber1").scale, 2);
    }
}
