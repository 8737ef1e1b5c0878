// The start's scene builders: each makes a scene's objects, components and field values in code,
// as Unity would load the scene.
using UnityEngine;
using UnityEngine.UI;
using static Make;

public static partial class Scenes
{
    /// <summary>
    /// Returns true once the named scene is built and false for any other name; the round's key is
    /// spelled "GameScence".
    /// </summary>
    public static bool Build(string name)
    {
        switch (name)
        {
            case "MainMenu": MainMenu(); break;
            case "CharacterSelection": CharacterSelectionScene(); break;
            case "Tutorial": Tutorial(); break;
            case "GameScence": Round(); break;
            case "ScoreScene": ScoreScene(); break;
            case "Credits": Credits(); break;
            default: return false;
        }
        return true;
    }

    /// <summary>
    /// Each scene's Control gets its own number: 0 for MainMenu, 2 for CharacterSelection, 3 for
    /// both GameScence and ScoreScene, 4 for Credits.
    /// </summary>
    static Control MenuControl(int scene)
    {
        Control control = Obj("Control").AddComponent<Control>();
        control.scene = scene;
        return control;
    }

    static void MainMenu()
    {
        // Every scene calls PadManager, which adds the "Incontrol" object only when none is found,
        // so moving between scenes keeps a single one.
        PadManager();
        // Each camera gets its own fade canvas and black panel.
        SmoothSceneTransition thiefFade = FadingCamera("ThiefCamera", 0, 50, -30);
        SmoothSceneTransition hostFade = FadingCamera("HostCamera", 0, 100, -36);
        GameObject thiefCanvas = UiCanvas("ThiefCanvas").gameObject, hostCanvas = UiCanvas("HostCanvas").gameObject;
        Label("ThiefTitle", thiefCanvas, "A: start   Y: credits");
        Label("HostTitle", hostCanvas, "A: start   Y: credits");
        Control control = MenuControl(0);
        control.thiefCamera = thiefFade.gameObject;
        control.hostCamera = hostFade.gameObject;
        control.thiefCanvas = thiefCanvas;
        control.hostCanvas = hostCanvas;
        // Both "missing" labels start empty and inactive; Control keeps the Text in one field and
        // its object in another.
        control.missingText1 = Label("ThiefMissing", thiefCanvas, "", false);
        control.missingText2 = Label("HostMissing", hostCanvas, "", false);
        control.missing1 = control.missingText1.gameObject;
        control.missing2 = control.missingText2.gameObject;
    }

    static void CharacterSelectionScene()
    {
        PadManager();
        GameObject thiefCanvas = UiCanvas("ThiefCanvas").gameObject, hostCanvas = UiCanvas("HostCanvas").gameObject;
        Label("ThiefLobby", thiefCanvas, "A: take your role   B: back");
        Label("HostLobby", hostCanvas, "A: take your role   B: back");
        CharacterSelection selection = Obj("CharacterSelection").AddComponent<CharacterSelection>();
        // Each ready label exists twice, once per canvas: suffix 1 on the thief canvas, suffix 2
        // on the host canvas, and all start hidden.
        selection.hosttext1 = Label("GhostReady1", thiefCanvas, "Ghost ready", false).gameObject;
        selection.thief1text1 = Label("Robber1Ready1", thiefCanvas, "Robber 1 ready", false).gameObject;
        selection.thief2text1 = Label("Robber2Ready1", thiefCanvas, "Robber 2 ready", false).gameObject;
        selection.hosttext2 = Label("GhostReady2", hostCanvas, "Ghost ready", false).gameObject;
        selection.thief1text2 = Label("Robber1Ready2", hostCanvas, "Robber 1 ready", false).gameObject;
        selection.thief2text2 = Label("Robber2Ready2", hostCanvas, "Robber 2 ready", false).gameObject;
        selection.ready1 = Label("AllReady1", thiefCanvas, "All ready: ghost, press A", false).gameObject;
        selection.ready2 = Label("AllReady2", hostCanvas, "All ready: ghost, press A", false).gameObject;
        // This Control gets no cameras or canvases.
        MenuControl(2);
    }

    static void ScoreScene()
    {
        PadManager();
        ScoreCarrier();
        GameObject thiefCanvas = UiCanvas("ThiefCanvas").gameObject, hostCanvas = UiCanvas("HostCanvas").gameObject;
        ScoreDisplay display = Obj("ScoreDisplay").AddComponent<ScoreDisplay>();
        display.thief1Score1 = Label("RobberScore1", thiefCanvas);
        // Only the second robber's score labels start hidden.
        display.thief2Score1 = Label("Robber2Score1", thiefCanvas, "", false);
        display.hostScore1 = Label("GhostScore1", thiefCanvas);
        display.winText1 = Label("Result1", thiefCanvas);
        display.thief1Score2 = Label("RobberScore2", hostCanvas);
        display.thief2Score2 = Label("Robber2Score2", hostCanvas, "", false);
        display.hostScore2 = Label("GhostScore2", hostCanvas);
        display.winText2 = Label("Result2", hostCanvas);
        // The choice line appears on the host canvas only.
        Label("Choices", hostCanvas, "A: tutorial   X: play again   B: main menu");
        // The three result characters stand free of both canvases.
        display.host = ResultCharacter("GhostCharacter");
        display.thief11 = ResultCharacter("Robber1Character");
        display.thief12 = ResultCharacter("Robber2Character");
        MenuControl(3);
    }

    static GameObject ResultCharacter(string name)
    {
        GameObject character = Obj(name);
        // PlayScoreAnim is handed the Animator on the same object.
        character.AddComponent<PlayScoreAnim>().anim = character.AddComponent<Animator>();
        return character;
    }

    static void Credits()
    {
        PadManager();
        // The credits text holds a newline, which Program.Show prints as \n.
        Label("Credits", UiCanvas("CreditsCanvas").gameObject, "Credits\nB: main menu");
        MenuControl(4);
    }
}
