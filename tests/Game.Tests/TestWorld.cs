using System.Collections.Generic;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Gives each test a fresh engine stand-in: no objects, time at zero, its own PlayerPrefs file,
// and the lines a player would see collected in Output.
public static class TestWorld
{
    public static List<string> Output = new List<string>();

    public static void Reset()
    {
        Runtime.Reset();
        Output.Clear();
        Runtime.Output = Output.Add;
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N") + ".txt");
        PlayerPrefs.DeleteAll();
        Random.seed = 1;
        Chartboost.adAvailable = false;
    }

    // Runs typed commands as the player does.
    public static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    public static void Run(float dt, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Runtime.Frame(dt);
        }
    }
}
