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
        ((System.Collections.Generic.HashSet<string>)typeof(DemonstratePanel)
            .GetField("showedIds", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
        Host.start(assets, save, typeof(Startup), scene);
    }

    public Play run(params string[] commands)
    {
        foreach (string c in commands) Host.command(c);
        return this;
    }

    public string screen { get { return Host.screen(); } }

    /// <summary>From the title screen into the copy of that place in the list, one player, until
    /// the stage's opening is over and the joystick is there.</summary>
    public static Play toCopy(int copy, System.Action beforeStage = null) { return new Play().enterCopy(copy, beforeStage); }

    /// <summary>The same from the title screen of this game.</summary>
    public Play enterCopy(int copy, System.Action beforeStage = null)
    {
        run("wait 3", "key Return", "wait 2", "key Return", "wait 2", "key Return", "wait 3.5");
        for (int i = 0; i < copy; i++) run("key RightArrow", "wait 1.5");
        if (beforeStage != null) beforeStage();
        return run("key Return", "wait 6.5");
    }

    /// <summary>What the program prints while the action runs.</summary>
    public static string printed(System.Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    public static PlayerControl hero { get { return Game.playerObject.GetComponent<PlayerControl>(); } }

    public static MonsterControl[] monsters
    {
        get { GameObject root = GameObject.Find("_Monster"); return root == null ? new MonsterControl[0] : root.GetComponentsInChildren<MonsterControl>(); }
    }

    /// <summary>Waits until every monster there is has finished its entrance and showcase.</summary>
    public void untilFighting()
    {
        for (int i = 0; i < 60 && (monsters.Length == 0 || System.Array.Exists(monsters, m => m.fsm == null)); i++) run("wait 0.5");
    }

    /// <summary>Waits for the wave, then brings every monster down.</summary>
    public void killWave()
    {
        untilFighting();
        foreach (MonsterControl m in monsters) if (m.hp > 0) m.hurt(hero, 100000, false);
        run("wait 1.5");
    }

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
