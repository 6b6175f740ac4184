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
    const string Usage = "commands:";
    static int framesAhead;   // frames the next run takes before it looks for a still screen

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
            string error = Do(line, ref shown);
            if (error != null) Console.WriteLine("? " + error);
        }
        return 0;
    }

    // A screen that a click skips: a splash logo, or a story once it may be skipped.
    static bool Waiting => s_SplashScreen.instance != null || s_Common.isStoryNow == 2;

    // Acts on one typed command, then runs frames until the screen is still; returns what was wrong
    // with the command, or null. A waiting screen that can't take the command plays on first.
    public static string Do(string line, ref List<string> shown)
    {
        string error = Command(line);
        if (error != null && Waiting && !error.StartsWith(Usage))
        {
            shown = Run(shown, false);
            error = Command(line);
        }
        if (error == null) shown = Run(shown);
        return error;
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
                if (w[0] == "over" && arg.Contains(' ') && int.TryParse(arg.Split(' ')[0], out _)) return LevelScene.Cell(arg, false);
                if (arg.Length > 0)
                {
                    // NAME, or NAME and a point along it (0 its left or top end, 1 the other).
                    float along = 0.5f;
                    int space = arg.LastIndexOf(' ');
                    if (FindShown(arg) == null && space > 0
                        && float.TryParse(arg.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float at))
                        (arg, along) = (arg.Substring(0, space), at);
                    GameObject go = FindShown(arg);
                    if (go == null) return "nothing shown is named " + arg;
                    EngineHost.MousePosition = Where(go, along);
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
                framesAhead = n;
                return null;
        }
        return Usage + " click [NAME [AT]], over NAME [AT], cell X Y, over X Y, level N, key KEY, type TEXT, frames N, look, quit";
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

    // The point of the object's collider at this fraction along its longer side (left to right, or
    // top to bottom); 0.5 is its middle.
    static Vector3 Where(GameObject go, float along)
    {
        var box2D = go.GetComponent<BoxCollider2D>();
        var box = go.GetComponent<BoxCollider>();
        Vector3 p = go.transform.position + (box2D != null ? (Vector3)box2D.offset : Vector3.zero);
        Vector2 size = box != null ? (Vector2)box.size : box2D != null ? box2D.size : Vector2.zero;
        along -= 0.5f;
        return size.x >= size.y ? p + new Vector3(along * size.x, 0f) : p - new Vector3(0f, along * size.y);
    }

    // Runs frames until the screen is still (no load pending, no clip ending, the same lines for a
    // while) or, if asked, waits to be skipped; prints the last lines of each scene, splash logo
    // and new award left on the way; returns the lines shown.
    public static List<string> Run(List<string> shown, bool stopWhenWaiting = true)
    {
        List<string> last = HostScreen.Snapshot();
        int same = 0;
        int ahead = framesAhead;
        framesAhead = 0;
        for (int i = 0; i < MaxFrames + ahead && !EngineHost.QuitRequested; i++)
        {
            int heard = HostScreen.EffectsHeard;
            EngineHost.Step();
            List<string> now = HostScreen.Snapshot();
            if (HostScreen.Passing(last, now))
            {
                HostScreen.PrintChanges(shown, last, heard);
                shown = last;
            }
            same = now.SequenceEqual(last) ? same + 1 : 0;
            last = now;
            if (i >= ahead && same >= StillFrames && (!EngineHost.Busy && !LevelScene.Moving || stopWhenWaiting && Waiting)) break;
        }
        HostScreen.PrintChanges(shown, last);
        return last;
    }
}
