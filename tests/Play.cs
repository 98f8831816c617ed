/*
 * Base class for the scene tests. Each test instance gets its own preferences file in a fresh
 * temporary folder and a Host that writes messages to log. Dispose deletes that folder. Tests run
 * one at a time because PlayerPrefs.PrefsPath and Host.Find are static and shared.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a scene through the Player's host, with its own saved preferences.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    /// <summary>
    /// The Guid keeps each instance's folder unique, so saved coins and keys never carry over
    /// between tests.
    /// </summary>
    private readonly string prefsFolder = Path.Combine(Path.GetTempPath(), "raindrop-tests-" + Guid.NewGuid());
    protected readonly Host host;

    protected Play()
    {
        // The path is set before the host is created and before any scene starts.
        PlayerPrefs.PrefsPath = Path.Combine(prefsFolder, "prefs.txt");
        host = new Host(log);
    }

    protected void Start(string scene, int coins = -1)
    {
        // The default of -1 leaves saved coins untouched; 0 or more overwrites them before the
        // scene loads.
        if (coins >= 0)
        {
            PlayerPrefs.SetInt("ReviveCoin", coins);
        }
        host.Start(scene);
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            host.Do(command);
        }
    }

    protected static GameObject Find(string path) => Host.Find(path);
    protected static T Get<T>(string path) => Find(path).GetComponent<T>();
    protected static string TextOf(string path) => Get<Text>(path).text;
    protected static Vector3 At(string path) => Find(path).transform.position;
    /// <summary>
    /// Reads HP through the IHealth component on the object, which defaults to the player.
    /// </summary>
    protected static float HP(string path = "Player") => Get<IHealth>(path).HealthData.HP;

    protected static void MoveTo(string path, float x, float y) => Find(path).transform.position = new Vector3(x, y);

    public void Dispose()
    {
        // Delete is recursive, so the preferences file inside the folder goes with it.
        if (Directory.Exists(prefsFolder))
        {
            Directory.Delete(prefsFolder, true);
        }
    }
}
