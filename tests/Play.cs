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
        Program.Start(scene);
    }

    /// <summary>Runs the commands, one a line, and returns what they printed.</summary>
    public static string Do(string commands)
    {
        return string.Concat(commands.Split('\n').Select(Program.Command));
    }

    public static GameObject Find(string path) { return Program.Find(path); }

    public static T Get<T>(string name) where T : class { return Find(name).GetComponent<T>(); }

    public static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }

    public static bool Shown(string name) { return Find(name).activeInHierarchy; }
}

static class Round
{
    /// <summary>Puts a player (or anything) at x, z keeping its height.</summary>
    public static void Put(string name, float x, float z)
    {
        Transform t = Play.Find(name).transform;
        t.position = new Vector3(x, t.position.y, z);
    }

    public static PlayerManagement Pm(string name) { return Play.Get<PlayerManagement>(name); }

    /// <summary>Puts the robber on an item and has them take it with A.</summary>
    public static void Pick(int robber, string item, float dz = 0)
    {
        Vector3 p = Play.Find(item).transform.position;
        Put("Robber" + robber, p.x, p.z + dz);
        Play.Do("wait 0.1\npress " + robber + " A\nwait 0.1\nrelease " + robber + " A\nwait 0.3");
    }

    /// <summary>Walks the ghost into robber n and lets the catch finish.</summary>
    public static void Catch(int n)
    {
        Vector3 p = Play.Find("Robber" + n).transform.position;
        Put("Host", p.x, p.z + 3);
        Play.Do("stick 0 0 -1\nwait 0.3\nstick 0 0 0\nwait 0.1");
    }
}
