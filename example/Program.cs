using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays the Unity player: starts the first scene, then runs the commands typed on standard input
/// (see README) until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string save = "save", scene = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--save") save = args[i + 1];
            if (args[i] == "--scene") scene = args[i + 1];
        }
        Host.start(assets(), Path.GetFullPath(save), typeof(Startup), scene);
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null) Host.command(line);
    }

    /// <summary>The Assets folder of the checkout the program runs from.</summary>
    static string assets()
    {
        for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
            if (Directory.Exists(Path.Combine(dir, "Assets", "Scenes"))) return Path.Combine(dir, "Assets");
        throw new DirectoryNotFoundException("no Assets folder above " + AppContext.BaseDirectory);
    }
}
