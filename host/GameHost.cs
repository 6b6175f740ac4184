// The engine's part at start-up: the data folder, the scenes, the first scene and the game's
// [RuntimeInitializeOnLoadMethod] methods, as the player does before the first frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class GameHost
{
    static List<KeyValuePair<FieldInfo, object>> statics;

    public static string RepoRoot
    {
        get
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "src", "Game.csproj"))) dir = dir.Parent;
            return dir != null ? dir.FullName : Directory.GetCurrentDirectory();
        }
    }

    // Starts the game as a new run of the player: engine state and the game's static fields as at
    // launch, the data folder (src/ unless given), the boot scene loaded. The options:
    // --external-sound (sounds from "Sound And Music/" beside the data folder),
    // --screenshot-mode (Fire3 hides and shows the interface), --edit [INDEX] (the level editor mode,
    // placing the prefab bank's object INDEX),
    // --benchmark [textmesh] (the Benchmark03 scene instead of the game).
    public static void Start(string dataPath = null, params string[] options)
    {
        ResetStatics();
        EngineHost.Reset();
        EngineHost.SoundStarted = HostScreen.Effect;
        Application.dataPath = dataPath ?? Path.Combine(RepoRoot, "src");
        s_Common.loadSoundDataFromExternalFiles = options.Contains("--external-sound");
        s_Common.bgScreenshotMode = options.Contains("--screenshot-mode");
        int edit = Array.IndexOf(options, "--edit");
        s_Common.editLevelMode = edit >= 0;
        if (edit >= 0 && edit + 1 < options.Length) int.TryParse(options[edit + 1], out s_Editor.objIndex);
        BenchScene.Register(options.Contains("textmesh") ? 1 : 0);
        CommonScenes.Register();
        MenuScene.Register();
        MapScene.Register();
        StoryScenes.Register();
        LevelScene.Register();
        EngineHost.LoadScene(options.Contains("--benchmark") ? "Benchmark03" : "Boot");
        foreach (Type t in typeof(s_Common).Assembly.GetTypes())
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null)
                    try { m.Invoke(null, null); }
                    catch (TargetInvocationException e) { EngineHost.LogException(t.Name + "." + m.Name, e.InnerException); }
    }

    // The game keeps its state in static fields; a second start in one process (the tests) puts
    // them back as they were at the first, as a new process would have them.
    static void ResetStatics()
    {
        if (statics == null)
        {
            statics = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type t in typeof(s_Common).Assembly.GetTypes())
                if (!t.ContainsGenericParameters)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsLiteral && !f.IsInitOnly) statics.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
            return;
        }
        foreach (var s in statics) s.Key.SetValue(null, Copy(s.Value));
    }

    static object Copy(object value)
    {
        if (value is Array a) return a.Clone();
        if (value is IList list && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), list);
        return value;
    }
}
