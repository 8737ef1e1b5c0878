// Both sides of the tutorial and the way into the round, then the step rules.
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// Covers the two tutorial sides, played alone or together, the skip key and the rules for
/// advancing lines and steps, all driven through Play scripts of waits, presses and stick moves.
/// </summary>
public class TutorialTests
{
    /// <summary>
    /// Reads the current prompt text of the named panel. The tests check a whole line with Equal
    /// and a prompt prefix with StartsWith.
    /// </summary>
    static string Step(string panel) { return Play.Text(panel); }

    /// <summary>Waits for the fade and the trucks, then answers each robber line with A.</summary>
    static void RobbersTalk()
    {
        Play.Do("wait 9");
        Assert.True(Play.Shown("Robber1") && Play.Shown("Robber2"));
        Assert.True(Play.Get<TruckTutorial>("TruckLeft").stopped());
        // line % 2 gives 0, 1, 0, ... so the six lines are answered by players 1, 2, 1, 2, 1, 2.
        // Each 3.5 s wait lets the line finish showing, since an earlier press does not advance
        // it.
        for (int line = 0; line < 6; line++) Play.Do("wait 3.5\npress " + (1 + line % 2) + " A\nwait 0.1\nrelease " + (1 + line % 2) + " A");
        Play.Do("wait 0.1");
    }

    static void RobbersPlay()
    {
        RobbersTalk();
        Assert.Equal("Use left stick to move.", Step("RobberStep"));
        // Both robbers push forward for 0.3 s and then wait 2.1 s. Each later step uses the same
        // 2.1 s wait before its prompt is checked.
        Play.Do("stick 1 0 1\nstick 2 0 1\nwait 0.3\nstick 1 0 0\nstick 2 0 0\nwait 2.1");
        Assert.StartsWith("Press button X", Step("RobberStep"));
        // Places Robber1 at a fixed spot before X is pressed, so the step is tried from there.
        Round.Put("Robber1", -8.5f, 2.5f);
        Play.Do("press 1 X\nwait 0.1\nrelease 1 X\nwait 2.1");
        Assert.StartsWith("Press button B", Step("RobberStep"));
        Round.Put("Robber1", -10, 15);
        Play.Do("press 1 B\nwait 0.1\nrelease 1 B\nwait 2.1");
        Assert.StartsWith("Press A to pick up", Step("RobberStep"));
        Round.Pick(1, "Chest", 0.5f);
        Vector3 truck = Play.Find("TruckRight").transform.position;
        // Carries the chest to the right truck's x and z. The 2.2 s wait then brings the
        // ghost-catch prompt.
        Round.Put("Robber1", truck.x, truck.z);
        Play.Do("wait 2.2");
        Assert.StartsWith("You were caught by the ghost", Step("RobberStep"));
        Play.Do("wait 0.5");
        Assert.True(Round.Pm("Robber2").isCaught);
        Play.Do("wait 2.6");
        Assert.Null(Play.Find("TutorialGhost"));
        Assert.True(Play.Shown("Arrow"));
        Vector3 body = Play.Find("Robber2").transform.position;
        // Stands Robber1 1.4 units along x from Robber2's body. Over the next 5.1 s Robber2 stops
        // being caught.
        Round.Put("Robber1", body.x + 1.4f, body.z);
        Play.Do("wait 5.1");
        Assert.False(Round.Pm("Robber2").isCaught);
        Play.Do("wait 2.1");
    }

    static void GhostPlay()
    {
        // The ghost has three lines, all answered by player 0.
        for (int line = 0; line < 3; line++) Play.Do("wait 3.5\npress 0 A\nwait 0.1\nrelease 0 A");
        Play.Do("wait 0.1");
        Assert.Equal("Use left stick to move.", Step("GhostStep"));
        Play.Do("stick 0 0 1\nwait 0.3\nstick 0 0 0\nwait 2.1");
        Assert.StartsWith("Press A to use my Invisibility", Step("GhostStep"));
        Assert.True(Round.Pm("Host").canInvi);
        // Waits until 35.2 s after level load: with 20 s gone it waits 15.2 s. The invariant
        // culture keeps the decimal point as a period in the script.
        Play.Do("wait " + (35.2f - Time.timeSinceLevelLoad).ToString(CultureInfo.InvariantCulture) + "\npress 0 A\nwait 0.1\nrelease 0 A\nwait 2.1");
        Assert.StartsWith("I hate light", Step("GhostStep"));
        Round.Put("Host", 44, -2);
        Play.Do("press 0 B\nwait 0.1\nrelease 0 B\nwait 2.1");
        Assert.StartsWith("Press X", Step("GhostStep"));
        Round.Put("Host", 31.5f, 5);
        Play.Do("press 0 X\nwait 0.1\nrelease 0 X\nwait 2.1");
        Assert.StartsWith("When I catch a thief", Step("GhostStep"));
        Round.Put("Host", 45, 5);
        Play.Do("stick 0 0 -1\nwait 0.3\nstick 0 0 0\nwait 2.2");
        Assert.Equal("I guess I'm ready for today.", Step("GhostStep"));
    }

    [Fact]
    public void RobbersTalkThenLearnEachStepAndWait()
    {
        Play.Start("Tutorial");
        RobbersPlay();
        Assert.Equal("Looks like you are prepared for the stealing tonight.", Step("RobberStep"));
        Assert.True(Play.Shown("RobbersWaiting"));
        Assert.False(Play.Shown("Arrow"));
    }

    [Fact]
    public void GhostTalksThenLearnsEachStepAndWaits()
    {
        Play.Start("Tutorial");
        // Alone the ghost side waits 5.1 s before its lines. In the combined test RobbersPlay uses
        // up that time first.
        Play.Do("wait 5.1");
        GhostPlay();
        Assert.True(Play.Shown("GhostWaiting"));
    }

    [Fact]
    public void BothSidesDoneFadeIntoTheRound()
    {
        Play.Start("Tutorial");
        RobbersPlay();
        GhostPlay();
        // Once both sides finish, every tutorial canvas is hidden and the camera fade starts. 5.2
        // s later the round scene is active.
        Assert.False(Play.Shown("ThiefCanvas") || Play.Shown("HostCanvas") || Play.Shown("HostCanvas1"));
        Assert.True(Play.Get<SmoothSceneTransition>("ThiefCamera").fadeOut);
        Play.Do("wait 5.2");
        Assert.Equal("GameScence", World.ActiveScene);
    }

    [Fact]
    public void TrucksFacingTheirWayStillStop()
    {
        Play.Start("Tutorial");
        // Turns both trucks to a 90 degree yaw. They must still stop, with TruckRight at z = -20
        // to one decimal place.
        foreach (string truck in new[] { "TruckLeft", "TruckRight" }) Play.Find(truck).transform.rotation = Quaternion.Euler(0, 90, 0);
        Play.Do("wait 9");
        Assert.True(Play.Get<TruckTutorial>("TruckRight").stopped());
        Assert.Equal(-20, Play.Find("TruckRight").transform.position.z, 1);
        Assert.True(Play.Shown("Robber1"));
    }

    [Fact]
    public void KeySSkipsToTheRound()
    {
        Play.Start("Tutorial");
        Play.Do("wait 1\nkey s\nwait 0.1");
        Assert.Equal("GameScence", World.ActiveScene);
    }

    [Fact]
    public void ALineAdvancesOnlyOnceItIsFullyShown()
    {
        Play.Start("Tutorial");
        // The press at 5.5 s comes before the first line is fully shown. After 3.5 s more the
        // first line is still displayed whole, so that press was ignored.
        Play.Do("wait 5.5\npress 0 A\nwait 0.1\nrelease 0 A\nwait 3.5");
        Assert.StartsWith("Super Evil Ghost: Hi buddy", Play.Text("GhostLine"));
        Assert.EndsWith("rite finish", Play.Text("GhostLine"));
        Play.Do("press 0 A\nwait 0.5\nrelease 0 A");
        Assert.StartsWith("Super Evil Ghost: Unf", Play.Text("GhostLine"));
    }

    [Fact]
    public void AStepWaitsForTheOneBeforeIt()
    {
        Play.Start("Tutorial");
        Play.Do("wait 5.1");
        for (int line = 0; line < 3; line++) Play.Do("wait 3.5\npress 0 A\nwait 0.1\nrelease 0 A");
        Play.Do("wait 0.1\nstick 0 0 1\nwait 0.3\nstick 0 0 0");
        // B is pressed at the light spot before the invisibility step is done.
        Round.Put("Host", 44, -2);
        Play.Do("wait 0.1\npress 0 B\nwait 0.1\nrelease 0 B\nwait 2.1");
        Assert.StartsWith("Press A to use my Invisibility", Step("GhostStep"));
        Play.Do("wait " + (35.2f - Time.timeSinceLevelLoad).ToString(CultureInfo.InvariantCulture) + "\nwait 2.1");
        // Even past 35.2 s the prompt stays on invisibility until A is pressed.
        Assert.StartsWith("Press A to use my Invisibility", Step("GhostStep"));
        Play.Do("press 0 A\nwait 0.1\nrelease 0 A\nwait 2.1");
        // After A the prompt skips the light step and goes straight to X, so the early B press was
        // kept.
        Assert.StartsWith("Press X", Step("GhostStep"));
    }
}
