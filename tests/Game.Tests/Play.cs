using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the game through the host, with the user's data folder in a temporary one.
public sealed class Play : IDisposable
{
    public readonly string Home;
    public List<string> Screen;
    public string Output;   // what the host printed for the last commands

    // The program started and run on past the splash to the first still screen.
    public Play(string home = null, string dataPath = null, params string[] options) : this(home, dataPath, true, options) { }

    Play(string home, string dataPath, bool pastSplash, string[] options)
    {
        Home = home ?? Directory.CreateTempSubdirectory("game").FullName;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
        GameHost.Start(dataPath, options);
        Printing(() => Screen = Program.Run(new List<string>(), !pastSplash));
    }

    // The program started as the host starts it: waiting at the splash's first logo.
    public static Play Boot(string dataPath) => new Play(null, dataPath, false, new string[0]);

    void Printing(Action run)
    {
        var output = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(output);
        try { run(); }
        finally { Console.SetOut(stdout); }
        Output = output.ToString();
    }

    // A folder holding a data folder "Data" with the bundled texts, for files put beside it.
    public static string NewRoot()
    {
        string root = Directory.CreateTempSubdirectory("game").FullName;
        string texts = Path.Combine(root, "Data", "Resources", "tData", "Common");
        Directory.CreateDirectory(texts);
        File.Copy(Path.Combine(GameHost.RepoRoot, "src", "Resources", "tData", "Common", "en.xml"), Path.Combine(texts, "en.xml"));
        return root;
    }

    public static void Write(string root, string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, path)));
        File.WriteAllText(Path.Combine(root, path), text);
    }

    // Typed commands, each followed by frames until the screen is still, as the host takes them.
    public Play Do(params string[] commands)
    {
        Printing(() =>
        {
            foreach (string c in commands) Assert.Null(Program.Do(c, ref Screen));
        });
        return this;
    }

    public bool Printed(string line) => Output.Split('\n').Contains(line);

    public bool Shows(string line) => Screen.Contains(line);

    // How many board cells show this token.
    public int Count(string token) => Screen.Where(l => l.StartsWith("row ")).Sum(l => l.Split(' ').Count(t => t == token));

    // A profile, then level N opened as the map opens it, built from this grid; with start, the
    // click that takes the task popup away (a grid with a dialog has its lines first).
    public static Play Level(string grid, int level = 0, bool start = true)
    {
        var play = new Play().Do("type Anna", "click EnterName/Ok");
        LevelScene.Grid = grid;
        EngineHost.Seed(1);
        play.Do("level " + level);
        return start ? play.Do("click") : play;
    }

    // The same data folder, as the next start of the program finds it.
    public Play Restart() => new Play(Home);

    public void Dispose() { }
}
