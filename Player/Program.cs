using System;
using UnityEngine;

/// <summary>
/// Does the Unity player's part: opens the first scene (or the named one) and plays it by the
/// commands read from standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host host = new Host();
        host.Start(args.Length > 0 ? args[0] : "Start_new");
        Console.WriteLine("type 'help' for the commands");
        string line;
        while ((line = Console.ReadLine()) != null && host.Do(line))
        {
        }
        PlayerPrefs.Save();
    }
}
