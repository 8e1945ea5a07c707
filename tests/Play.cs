using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started as the example starts it, with a save folder of its own, driven by the example's
/// commands.
/// </summary>
public class Play : IDisposable
{
    public static readonly string assets = find();
    public readonly string save = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N"));

    public Play(string scene = null) { start(scene); }

    /// <summary>Starts the program again with the same save folder.</summary>
    public void start(string scene = null)
    {
        Game.last_key_ticket = 0;
        Host.start(assets, save, typeof(Startup), scene);
    }

    public Play run(params string[] commands)
    {
        foreach (string c in commands) Host.command(c);
        return this;
    }

    public string screen { get { return Host.screen(); } }

    /// <summary>The panel of that name is open.</summary>
    public bool open(string panel) { return UIContainer.getInstance() != null && UIContainer.getInstance().isPanelActive(panel); }

    public static GameObject at(string path) { return Host.find(path); }

    public void Dispose()
    {
        Assert.Equal(0, Engine.exceptions);
        if (Directory.Exists(save)) Directory.Delete(save, true);
    }

    static string find()
    {
        for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
            if (Directory.Exists(Path.Combine(dir, "Assets", "Scenes"))) return Path.Combine(dir, "Assets");
        throw new DirectoryNotFoundException("Assets");
    }
}
