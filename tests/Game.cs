using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh run of the game through the example host, with its own saved data (PlayerPrefs) in a
/// temporary file; Dispose checks that the engine caught no exception.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly StringWriter Output = new StringWriter();
    public readonly string PrefsPath;
    public Host Host;

    public Game(string prefsPath = null)
    {
        PrefsPath = prefsPath ?? Path.GetTempFileName();
        if (prefsPath == null) File.Delete(PrefsPath);
        Host = new Host(Output, PrefsPath);
        UnityEngine.Random.InitState(1);
    }

    /// <summary>Starts the game on saved data that <paramref name="save"/> writes first.</summary>
    public static Game After(Action save)
    {
        string path = Path.GetTempFileName();
        File.Delete(path);
        PlayerPrefs.path = path;
        save();
        return new Game(path);
    }

    public GameManager Manager => GameManager.Instance;
    public Player Player => Manager.player.GetComponent<Player>();

    /// <summary>Runs the commands and returns the screen after the last one.</summary>
    public string Run(params string[] commands)
    {
        foreach (string command in commands) Host.Execute(command);
        return Host.Screen();
    }

    public string Play() => Run("click UI_Main.OnBtnPlay", "wait 1", "land");

    /// <summary>A short jump, a landing on the next tile and time for the tile left behind to recycle.</summary>
    public void Jump()
    {
        Host.Press();
        Host.Release();
        Host.Land();
        Host.Wait(0.5f);
    }

    /// <summary>Lands at the end of each arc of an N-jump, as physics would; returns the arcs.</summary>
    public int LandEachArc()
    {
        int arcs = 0;
        while (Manager.IsNjumping)
        {
            bool inArc = Manager.IsNjumping_n;
            Host.Wait(1 / 60f);
            if (inArc && !Manager.IsNjumping_n)
            {
                Host.Land();
                arcs++;
            }
        }
        return arcs;
    }

    /// <summary>Three falls onto the floor, each after the camera has settled and the floor is back.</summary>
    public string Die() => Run("touch Floor", "wait 2", "touch Floor", "wait 2", "touch Floor", "wait 1");

    /// <summary>Level 1's grass weights at zero, so that only the weights a test sets pick new tiles.</summary>
    public GameSettings WithoutGrass()
    {
        GameSettings settings = Manager.Advance;
        settings.grassL.weight = settings.grassM.weight = settings.grassS.weight = 0;
        return settings;
    }

    /// <summary>Holds a charge until the skill is ready, then jumps and lands.</summary>
    public void ChargeSkill() => Run("press", "wait 20.5", "release", "land");

    public void ClimbTo(float height)
    {
        while (Manager.Height < height) Jump();
    }

    public static void Save(string key, int value) => PlayerPrefs.SetInt(key, value);

    public static T Find<T>() where T : Component =>
        Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).First(c => c != null);

    public void Dispose()
    {
        Assert.Equal(0, Engine.ExceptionCount);
        File.Delete(PrefsPath);
    }
}
