using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the example: empty PlayerPrefs, no connection, no second device,
/// standard output captured.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        System.Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        PhotonNetwork.Disconnect();
        PhotonNetwork.SecondDeviceLeave();
        Input.axes.Clear();
        Engine.quitting = false;
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Command(command);
    }

    protected static GameObject Get(string name) => Program.Find(name);
    protected static T Get<T>(string name) => Program.Find(name).GetComponent<T>();

    /// <summary>Starts at Splash, loads GamePlay at the given level and closes the story.</summary>
    protected static void PlayLevel(int level, int unlocked = 1)
    {
        Preferences.Instance.Level = level;
        Preferences.Instance.LevelUnlock = unlocked;
        Program.Begin();
        Engine.Load("GamePlay");
        Run("click btnCloseStory", "wait 0.1");
    }
}
