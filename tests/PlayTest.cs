// Drives play/'s scenes as a player does, each test with its own prefs file, a fixed random seed
// and the printed output captured. Tests share the engine's statics, so none runs in parallel.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class PlayTest : IDisposable
{
    readonly string prefs = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected PlayTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        Environment.SetEnvironmentVariable("RANDOM_SEED", "1");
        Environment.SetEnvironmentVariable("ADS_RESULT", null);
        Console.SetOut(output);
        Game.Boot();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (var command in commands)
            Game.Run(command);
        return output.ToString().Substring(start);
    }

    /// <summary>Starts the game again, after saving what an earlier run would have left.</summary>
    protected static void Restart(params (string key, int value)[] saved)
    {
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        Game.Boot();
    }

    /// <summary>From the main menu through the shop, where the saved ball is owned, to a theme.</summary>
    protected string StartLevel(string theme = "Day", int ball = 1, params (string key, int value)[] saved)
    {
        Restart(saved.Append(("BallSelected", ball)).Append(("IsBall" + ball + "Bought?", 1)).ToArray());
        return Do("click Play", "click Select", "click " + theme);
    }

    protected static GameObject Obj(string name) => Game.Named(name);

    protected static bool Shown(string name) => Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);

    protected static string Text(string name) => Obj(name).GetComponent<Text>().text;

    protected static bool Interactable(string name) => Obj(name).GetComponent<Button>().interactable;

    protected static int Saved(string key) => PlayerPrefs.GetInt(key, 0);

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}
