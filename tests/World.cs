// Each test starts the game afresh at MenuScene, with no saved data, and reads what it prints.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected World()
    {
        Environment.SetEnvironmentVariable("PREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt"));
        Environment.SetEnvironmentVariable("LEVELS_DIR", Path.Combine(AppContext.BaseDirectory, "levels"));
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        ControllerManager.player = null;
        Rooster.MoreGameManager.moreGameCache = null;
        Console.SetOut(output);
        Game.Boot();
    }

    // Plays level n from tests/scenes/LevelN.txt: saved lives as given, hero at its 'S'.
    protected string Level(int n, int lives = 3)
    {
        Environment.SetEnvironmentVariable("LEVELS_DIR", Path.Combine(AppContext.BaseDirectory, "scenes"));
        Rooster.GameSharedPref.SetCurrentLevel(n);
        Rooster.GameSharedPref.SetLife(lives);
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainGameScene");
        return Play("wait 0.1");
    }

    protected static PlayerController Hero { get { return ControllerManager.player; } }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    // Runs host input lines and returns what they printed.
    protected string Play(params string[] lines)
    {
        int from = output.GetStringBuilder().Length;
        foreach (var line in lines) Game.Command(line);
        return output.ToString().Substring(from);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset();
        PlayerPrefs.DeleteAll();
    }
}
