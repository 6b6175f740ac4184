// The start: a console program that plays the engine's part (frame loop, scenes, input) so the
// game's scripts run here. It reads typed commands and prints what changed after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const int StillFrames = 25;
    const int MaxFrames = 6000;

    public static int Main(string[] args)
    {
        EngineHost.Logged += message => Console.WriteLine("! " + message);
        int at = Array.IndexOf(args, "--level");
        if (at >= 0 && at + 1 < args.Length) LevelScene.Grid = System.IO.File.ReadAllText(args[at + 1]);
        GameHost.Start(null, args);
        var shown = new List<string>();
        shown = Run(shown);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            if (line == "look")
            {
                foreach (string l in HostScreen.Snapshot()) Console.WriteLine("  " + l);
                continue;
            }
            string error = Command(line);
            if (error != null) Console.WriteLine("? " + error);
            else shown = Run(shown);
        }
        return 0;
    }

    // Acts on one typed command; returns what was wrong with it, or null.
    public static string Command(string line)
    {
        string[] w = line.Split(' ', 2);
        string arg = w.Length > 1 ? w[1].Trim() : "";
        switch (w[0])
        {
            case "cell":
                return LevelScene.Cell(arg, true);
            case "level":
                int level;
                return int.TryParse(arg, out level) ? LevelScene.Open(level) : "level N";
            case "click":
            case "over":
                if (w[0] == "over" && arg.Contains(' ')) return LevelScene.Cell(arg, false);
                if (arg.Length > 0)
                {
                    GameObject go = FindShown(arg);
                    if (go == null) return "nothing shown is named " + arg;
                    EngineHost.MousePosition = Where(go);
                }
                if (w[0] == "click") EngineHost.Press("Fire1");
                return null;
            case "key":
                if (arg == "Return")
                {
                    EngineHost.HoldKey(KeyCode.Return, true);
                    EngineHost.Step();
                    EngineHost.HoldKey(KeyCode.Return, false);
                }
                else if (arg == "Cancel" || arg == "Fire1" || arg == "Fire2" || arg == "Fire3") EngineHost.Press(arg);
                else return "keys: Cancel, Fire1, Fire2, Fire3, Return";
                return null;
            case "type":
                InputField field = EngineHost.AllObjects.Select(o => o.GetComponent<InputField>())
                    .LastOrDefault(f => f != null && f.isActiveAndEnabled && f.isFocused);
                if (field == null) return "no text field has the focus";
                field.Type(arg.Replace("\\b", "\b"));
                return null;
            case "frames":
                int n;
                if (!int.TryParse(arg, out n)) return "frames N";
                EngineHost.Step(n);
                return null;
        }
        return "commands: click [NAME], over NAME, cell X Y, over X Y, level N, key KEY, type TEXT, frames N, look, quit";
    }

    // The object shown under this name or path end, the last made first.
    public static GameObject FindShown(string name)
        => EngineHost.AllObjects.LastOrDefault(o => o.activeInHierarchy && (o.name == name || ("/" + Path(o)).EndsWith("/" + name)));

    static string Path(GameObject go)
    {
        string p = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
        return p;
    }

    static Vector3 Where(GameObject go)
    {
        var box2D = go.GetComponent<BoxCollider2D>();
        Vector3 p = go.transform.position;
        return box2D != null ? p + (Vector3)box2D.offset : p;
    }

    // Runs frames until the screen is still (no load pending, no clip ending, the same lines for a
    // while), printing the last lines of each scene left on the way; returns the lines shown.
    public static List<string> Run(List<string> shown)
    {
        List<string> last = HostScreen.Snapshot();
        int same = 0;
        for (int i = 0; i < MaxFrames && !EngineHost.QuitRequested; i++)
        {
            EngineHost.Step();
            List<string> now = HostScreen.Snapshot();
            if (now[0] != last[0])
            {
                HostScreen.PrintChanges(shown, last);
                shown = last;
            }
            same = now.SequenceEqual(last) ? same + 1 : 0;
            last = now;
            if (same >= StillFrames && !EngineHost.Busy && !LevelScene.Moving) break;
        }
        HostScreen.PrintChanges(shown, last);
        return last;
    }
}
