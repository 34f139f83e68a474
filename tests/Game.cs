using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the host from a scene, with the screen captured and prefs in a folder of the test's own.</summary>
public sealed class Game
{
    public static PlayerController Player { get { return PlayerSpawner.instance.playerController; } }
    public static PlayerController Enemy { get { return PlayerSpawner.instance.enemyController; } }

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

    /// <summary>A small trigger box with no fighter on it, such as a skill object, at a point of the scene.</summary>
    public static GameObject Crate(Vector3 at, string tag = "Untagged")
    {
        var crate = new GameObject("Crate") { tag = tag };
        var box = crate.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(0.1f, 0.1f);
        crate.transform.position = at;
        return crate;
    }

    /// <summary>Scene 1 (or scene) with the fighters and mode saved as the menu saves them, once the ready text has
    /// started the fight.</summary>
    public static Game Fight(int player = 0, int enemy = 0, bool training = false, int scene = 1)
    {
        var menu = new Game();
        PlayerPrefs.SetInt("playerIndex", player);
        PlayerPrefs.SetInt("enemyIndex", enemy);
        PlayerPrefs.SetInt("IsTraining", training ? 1 : 0);
        PlayerPrefs.Save();
        var game = new Game(scene, menu.prefs);
        game.Do("wait 2");
        return game;
    }
}
