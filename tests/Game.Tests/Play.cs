using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the game through the host, with the user's data folder in a temporary one.
public sealed class Play : IDisposable
{
    public readonly string Home;
    public List<string> Screen;

    public Play(string home = null, string dataPath = null)
    {
        Home = home ?? Directory.CreateTempSubdirectory("game").FullName;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
        GameHost.Start(dataPath);
        Screen = Program.Run(new List<string>());
    }

    // A typed command, then frames until the screen is still.
    public Play Do(params string[] commands)
    {
        foreach (string c in commands)
        {
            Assert.Null(Program.Command(c));
            Screen = Program.Run(Screen);
        }
        return this;
    }

    public bool Shows(string line) => Screen.Contains(line);

    // The same data folder, as the next start of the program finds it.
    public Play Restart() => new Play(Home);

    public void Dispose() { }
}
