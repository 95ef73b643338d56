using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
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
    protected static GameHandler Game => Find<GameHandler>("Game Handler");
    protected static int Count(string text, string part) => text.Split(part).Length - 1;

    // The path of the notification that shows this art.
    protected static string Notification(string art)
    {
        var icons = Host.Find("Canvas/Notifications").GetComponentsInChildren<Image>().Where(i => i.name == "Icon").ToList();
        int n = icons.FindIndex(i => i.sprite.name == art) + 1;
        Assert.True(n > 0, "no notification shows " + art);
        return "Canvas/Notifications/Notification(Clone)#" + n;
    }

    // A restart: the game quits, and a new start reads the save.
    protected void Restart(params string[] commands)
    {
        host.Quit();
        host = new Host();
        Run("wait 1.5");
        Run(commands);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(save);
        Assert.Empty(Engine.exceptions);
    }
}
