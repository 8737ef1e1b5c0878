// Stand-in for Unity's static services (Time, Input, Screen, Application, Debug, Display): the
// start and the tests tap keys and connect displays; nothing reads hardware.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return World.DeltaTime; } }
        public static float time { get { return (float)World.time; } }
        public static float timeSinceLevelLoad { get { return (float)(World.time - World.levelLoadTime); } }
    }

    public static class Input
    {
        static readonly HashSet<string> pending = new HashSet<string>(), held = new HashSet<string>(), down = new HashSet<string>();
        static readonly HashSet<string> releasing = new HashSet<string>();

        /// <summary>Presses a key on the next frame and lets it go after that one frame.</summary>
        public static void TapKey(string key) { pending.Add(key); releasing.Add(key); }

        internal static void BeginFrame()
        {
            down.Clear();
            held.RemoveWhere(k => releasing.Remove(k));
            foreach (string k in pending) if (held.Add(k)) down.Add(k);
            pending.Clear();
        }

        public static bool GetKeyDown(string key) { return down.Contains(key); }
        public static bool GetKey(string key) { return held.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Application
    {
        public static void Quit() { World.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { World.Log.WriteLine(message); }
    }

    public class Display
    {
        public static Display[] displays = { new Display { active = true } };
        public bool active { get; private set; }
        public void Activate() { active = true; }

        /// <summary>Connects n displays (the stand-in's setting); the first is always active.</summary>
        public static void Connect(int n)
        {
            displays = new Display[n];
            for (int i = 0; i < n; i++) displays[i] = new Display { active = i == 0 };
        }
    }
}
