using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the host from a scene, with the screen captured and prefs in a folder of the test's own.</summary>
public sealed class Game
{
    public readonly StringWriter screen = new StringWriter();
    public readonly string prefs;

    public Game(int scene = 0, string prefsFolder = null, int seed = 1)
    {
        prefs = prefsFolder ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Engine.Reset();
        Engine.Out = screen;
        Application.persistentDataPath = prefs;
        UnityEngine.Random.InitState(seed);
        Program.fast = true;
        Program.Start(scene);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int from = screen.GetStringBuilder().Length;
        foreach (var c in commands) Program.Command(c);
        return screen.ToString().Substring(from);
    }

    public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
