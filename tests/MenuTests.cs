// The main menu, the lobby, the score screen and the credits.
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// With one pad each side reports 2 missing, and with three pads the thief warning hides. After
    /// player 2's A the menu is still loaded 4 s later, with the host camera's fade running.
    /// Tutorial is active 1.2 s after that.
    /// </summary>
    [Fact]
    public void MainMenuCountsPadsThenFadesIntoTheTutorial()
    {
        Play.Start("MainMenu");
        Play.Do("pads 1\nwait 0.1");
        Assert.Equal("Missing 2 Controllers", Play.Text("ThiefMissing"));
        Assert.Equal("Missing 2 Controllers", Play.Text("HostMissing"));
        Play.Do("pads 3\nwait 0.1");
        Assert.False(Play.Shown("ThiefMissing"));
        Play.Do("press 2 A\nwait 0.1\nrelease 2 A\nwait 4");
        Assert.Equal("MainMenu", World.ActiveScene);
        Assert.True(Play.Get<SmoothSceneTransition>("HostCamera").fadeOut);
        Play.Do("wait 1.2");
        Assert.Equal("Tutorial", World.ActiveScene);
    }

    [Fact]
    public void MainMenuYOpensTheCredits()
    {
        Play.Start("MainMenu");
        Play.Do("press 1 Y\nwait 0.1");
        Assert.Equal("Credits", World.ActiveScene);
    }

    /// <summary>
    /// Robber1's two A presses turn ready on and off again, so Robber1Ready1 stays hidden while the
    /// ghost's single press shows GhostReady2. Once both robbers press A every ready marker shows,
    /// and the ghost's next A loads GameScence.
    /// </summary>
    [Fact]
    public void LobbyTogglesRolesAndStartsOnlyWhenAllAreReady()
    {
        Play.Start("CharacterSelection");
        Play.Do("press 1 A\nwait 0.1\nrelease 1 A\nwait 0.1\npress 1 A\nwait 0.1\nrelease 1 A\npress 0 A\nwait 0.1\nrelease 0 A\nwait 0.1");
        Assert.False(Play.Shown("Robber1Ready1"));
        Assert.True(Play.Shown("GhostReady2"));
        Assert.False(Play.Shown("AllReady1"));
        Play.Do("press 1 A\npress 2 A\nwait 0.1\nrelease 1 A\nrelease 2 A\nwait 0.1");
        Assert.True(Play.Shown("AllReady1") && Play.Shown("AllReady2") && Play.Shown("Robber2Ready2"));
        Play.Do("press 0 A\nwait 0.1");
        Assert.Equal("GameScence", World.ActiveScene);
    }

    [Fact]
    public void LobbyBGoesBackToTheMenu()
    {
        Play.Start("CharacterSelection");
        Play.Do("press 2 B\nwait 0.1");
        Assert.Equal("MainMenu", World.ActiveScene);
    }

    /// <summary>
    /// updateScore gets 6, 6 and the ghost's score. A ghost score of 0 counts as a robber win, and
    /// 1 as a loss. The two result texts show opposite outcomes and the winners get Swim. The ghost
    /// plays SitandLook only when the robbers won.
    /// </summary>
    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void ScoreScreenShowsEachSidesResultAndPlaysTheirAnimations(int hostScore, bool robbersWon)
    {
        Play.Start("ScoreScene");
        PassingInfo.pi.updateScore(6, 6, hostScore);
        Play.Do("wait 0.1");
        Assert.StartsWith(robbersWon ? "You Win" : "You Lose", Play.Text("Result1"));
        Assert.StartsWith(robbersWon ? "You Lose" : "You Win", Play.Text("Result2"));
        Assert.Equal("Host \n" + hostScore, Play.Text("GhostScore2"));
        Assert.Equal(robbersWon, Play.Get<Animator>("Robber1Character").GetBool("Swim"));
        Assert.Equal(robbersWon, Play.Get<Animator>("Robber2Character").GetBool("Swim"));
        Assert.Equal(!robbersWon, Play.Get<Animator>("GhostCharacter").GetBool("Swim"));
        Assert.Equal(robbersWon, Play.Get<Animator>("GhostCharacter").GetBool("SitandLook"));
    }

    /// <summary>
    /// Player 0's choice changes the scene within 0.1 s.
    /// </summary>
    [Theory]
    [InlineData("A", "Tutorial")]
    [InlineData("X", "GameScence")]
    [InlineData("B", "MainMenu")]
    public void ScoreScreenChoicesLoadTheirScenes(string button, string scene)
    {
        Play.Start("ScoreScene");
        Play.Do("press 0 " + button + "\nwait 0.1");
        Assert.Equal(scene, World.ActiveScene);
    }

    /// <summary>
    /// The credits run until 60 s: still shown at 59.9 s, main menu by 60.1 s.
    /// </summary>
    [Fact]
    public void CreditsReturnAfterSixtySecondsOrOnB()
    {
        Play.Start("Credits");
        Play.Do("wait 59.9");
        Assert.Equal("Credits", World.ActiveScene);
        Play.Do("wait 0.2");
        Assert.Equal("MainMenu", World.ActiveScene);
        Play.Start("Credits");
        Play.Do("press 0 B\nwait 0.1");
        Assert.Equal("MainMenu", World.ActiveScene);
    }
}
