// The start: does Unity's part as host. It loads a scene through the scene builders, runs frames
// of 0.02 s and reads one command a line, printing the screen as text.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using InControl;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Runs the scene named by the first argument, or MainMenu, then one command per line until
    /// input ends, a line reads "quit", or the world asks to quit.
    /// </summary>
    public static int Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!World.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            // Each command's text already ends in its own newline, so Write adds none.
            Console.Write(Command(line));
        }
        return 0;
    }

    /// <summary>Three pads and one display connected, then the scene loaded.</summary>
    public static void Start(string scene)
    {
        World.SceneBuilder = Scenes.Build;
        World.Reset();
        InputManager.Connect(0);
        InputManager.Connect(3);
        Display.Connect(1);
        World.LoadNow(scene);
    }

    /// <summary>Carries out one typed command and returns what it prints.</summary>
    public static string Command(string line)
    {
        // RemoveEmptyEntries lets extra spaces through, e.g. "wait   2" gives ["wait", "2"].
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # print nothing.
        if (w.Length == 0 || w[0].StartsWith("#")) return "";
        try
        {
            switch (w[0])
            {
                case "pads": InputManager.Connect(int.Parse(w[1])); return "";
                case "displays": Display.Connect(int.Parse(w[1])); return "";
                case "load": World.LoadNow(w[1]); return "";
                case "press": Pad(w[1]).Button(w[2]).Set(true); return "";
                case "release": Pad(w[1]).Button(w[2]).Set(false); return "";
                // Numbers parse with the invariant culture, so "0.5" reads the same in any locale.
                case "stick": Pad(w[1]).SetStick(Num(w[2]), Num(w[3])); return "";
                // A key tap is followed by exactly one frame.
                case "key": Input.TapKey(w[1]); World.Frame(); return "";
                case "wait": World.Run(Num(w[1])); return "";
                case "show": return Show();
                // The remaining words are rejoined, so names with spaces such as "Directional
                // Light" or "Minimap Camera" work.
                case "inspect": return Inspect(string.Join(" ", w.Skip(1)));
                default: return "unknown command: " + w[0] + "\n";
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException || e is NullReferenceException)
        {
            return "bad command: " + line + "\n";
        }
    }

    static InputDevice Pad(string n) { return InputManager.Devices[int.Parse(n)]; }
    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Includes inactive objects; Show filters to active ones while Find and Inspect do not.
    /// </summary>
    static GameObject[] All() { return Resources.FindObjectsOfTypeAll<GameObject>(); }

    /// <summary>The screen as text.</summary>
    public static string Show()
    {
        var o = new StringWriter();
        o.WriteLine("== " + World.ActiveScene + "  t=" + Time.timeSinceLevelLoad.ToString("0.00", CultureInfo.InvariantCulture) + "s");
        foreach (GameObject go in All().Where(g => g.activeInHierarchy))
        {
            Text t = go.GetComponent<Text>();
            // Empty and disabled texts are skipped; newlines print as \n and a colour is shown
            // only when it isn't white.
            if (t != null && t.enabled && t.text != "") o.WriteLine("text  " + Label(go) + ": " + t.text.Replace("\n", "\\n") + (t.color == Color.white ? "" : "  (" + t.color + ")"));
        }
        foreach (GameObject go in All().Where(g => g.activeInHierarchy))
        {
            Image i = go.GetComponent<Image>();
            if (i != null && i.enabled && i.sprite != null) o.WriteLine("image " + Label(go) + ": " + i.sprite.name + " alpha " + i.color.a.ToString("0.##", CultureInfo.InvariantCulture));
        }
        // Only tagged objects are listed, and door detectors (tag Door) are left out.
        foreach (GameObject go in All().Where(g => g.activeInHierarchy && g.tag != "Untagged" && g.tag != "Door"))
            o.WriteLine("obj   " + go.name + " [" + go.tag + "] at " + go.transform.position + (go.transform.parent == null ? "" : " in " + go.transform.parent.name));
        foreach (GameObject go in All().Where(g => g.activeInHierarchy))
        {
            AudioSource a = go.GetComponent<AudioSource>();
            if (a != null && a.isPlaying) o.WriteLine("music " + go.name + ": " + (a.clip == null ? "none" : a.clip.name) + " volume " + a.volume.ToString("0.00", CultureInfo.InvariantCulture));
        }
        // Sounds gathered since the previous Show are printed and then cleared, so each Show lists
        // only new ones.
        if (World.Sounds.Count > 0) o.WriteLine("sounds " + string.Join(", ", World.Sounds));
        World.Sounds.Clear();
        o.WriteLine("displays " + Display.displays.Length + ", active: " + string.Join(" ", Enumerable.Range(0, Display.displays.Length).Where(i => Display.displays[i].active)));
        for (int i = 0; i < InputManager.Devices.Count; i++)
            o.WriteLine("pad " + i + " rumble " + InputManager.Devices[i].LeftMotor.ToString("0.00", CultureInfo.InvariantCulture));
        return o.ToString();
    }

    /// <summary>A screen element's name, with its owner's where it is one of several alike.</summary>
    static string Label(GameObject go)
    {
        Transform parent = go.transform.parent;
        // E.g. "StateText" under "Robber1State" prints as "Robber1State/StateText", while an
        // element placed straight on a canvas prints by its own name.
        return parent == null || parent.GetComponent<Canvas>() != null ? go.name : parent.name + "/" + go.name;
    }

    /// <summary>An object by name, active or not, or by a path such as "Door1/Rotator/Door".</summary>
    public static GameObject Find(string path)
    {
        // At most two parts: "Door1/Rotator/Door" gives "Door1" and "Rotator/Door", the second
        // resolved by Transform.Find under the first match. Where several objects share the first
        // name, whichever FindObjectsOfTypeAll lists first is used.
        string[] parts = path.Split('/', 2);
        GameObject go = All().FirstOrDefault(g => g.name == parts[0]);
        Transform t = go == null || parts.Length == 1 ? go?.transform : go.transform.Find(parts[1]);
        return t == null ? null : t.gameObject;
    }

    /// <summary>The named object's state and its components' public fields and properties.</summary>
    public static string Inspect(string name)
    {
        GameObject go = Find(name);
        if (go == null) return "no object named " + name + "\n";
        var o = new StringWriter();
        o.WriteLine(go.name + " active " + go.activeInHierarchy + " at " + go.transform.position + " rotation " + go.transform.eulerAngles
            + " layer " + go.layer + " tag " + go.tag + " parent " + (go.transform.parent == null ? "none" : go.transform.parent.name));
        foreach (Component c in go.GetComponents<Component>())
        {
            o.WriteLine("  " + c.GetType().Name);
            // Walks from the component's own type up through its bases, stopping at Component or
            // Transform; DeclaredOnly lists each level's members once, and for a Transform the
            // loop never runs.
            for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
            {
                foreach (MemberInfo m in t.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    object v;
                    if (m is FieldInfo f) v = f.GetValue(c);
                    else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0) v = p.GetValue(c);
                    else continue;
                    o.WriteLine("    " + m.Name + " = " + Describe(v));
                }
            }
        }
        return o.ToString();
    }

    static string Describe(object v)
    {
        // Unity objects are tested first with Unity's own ==, so a destroyed one prints as null;
        // strings come before IEnumerable because a string is enumerable too.
        if (v is UnityEngine.Object uo) return uo == null ? "null" : uo.name;
        if (v == null) return "null";
        if (v is string s) return "\"" + s.Replace("\n", "\\n") + "\"";
        if (v is IEnumerable list) return "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]";
        return Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
