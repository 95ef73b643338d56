using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the host, with a save file of its own; what the host prints is
// the screen.
public abstract class GameTest : IDisposable
{
    readonly string save = Path.GetTempFileName();
    readonly TextWriter console = Console.Out;
    readonly StringWriter screen = new StringWriter();
    protected Host host;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", save);
        Console.SetOut(screen);
    }

    // A returning player who accepted consent, in the gameplay scene.
    protected void Play(params string[] commands)
    {
        PlayerPrefs.SetInt("ConsentPopUp", 1);
        host = new Host();
        Run("wait 1.5");
        Run(commands);
    }

    protected string Run(params string[] commands)
    {
        screen.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            host.Run(command);
        }
        return screen.ToString();
    }

    protected static T Find<T>(string path) => Host.Find(path).GetComponent<T>();

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(save);
        Assert.Empty(Engine.exceptions);
    }
}
