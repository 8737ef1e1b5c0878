// Test helper: starts a scene through the start and plays typed commands, as a player would.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static void Start(string scene)
    {
        World.Log = TextWriter.Null;
        ThiefWarning.shakingNum = 0;
        DriveAway.leaveTurckNum = 0;
        Program.Start(scene);
    }

    /// <summary>Runs the commands, one a line, and returns what they printed.</summary>
    public static string Do(string commands)
    {
        return string.Concat(commands.Split('\n').Select(Program.Command));
    }

    public static GameObject Find(string name)
    {
        return Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(g => g.name == name);
    }

    public static T Get<T>(string name) where T : class { return Find(name).GetComponent<T>(); }

    public static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }

    public static bool Shown(string name) { return Find(name).activeInHierarchy; }
}
