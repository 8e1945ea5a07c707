/*
 * Runs the game through scripted waits, key presses and clicks via Play, then checks screen text,
 * open panels, quit state and loaded configs. It covers the title screen leading into mode select,
 * the Escape quit dialog, and config loading from a copied asset folder with one map file deleted.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TitleScreenLoadsConfigsThenEntersModeSelect()
    {
        using (Play p = new Play())
        {
            p.run("wait 1", "key Return", "wait 0.5");
            Assert.True(p.open("EnterPanel"));
            Assert.Contains("VersionLabel: label \"欢迎进入", p.screen);
            Assert.Contains("v" + Config.version + "\"", p.screen);
            Assert.Contains("audio login_bg2", p.screen);
            Assert.NotNull(SceneMapConfig.findById("302"));
            Assert.NotNull(SkillConfig.findSkill("a1"));

            // A second Return after the configs load closes EnterPanel and shows the mode list.
            p.run("wait 2", "key Return", "wait 2");
            Assert.False(p.open("EnterPanel"));
            Assert.Contains("List/Mode1: sprite adventurous_normal", p.screen);
            Assert.Contains("List/Mode3: sprite fight_press", p.screen);
        }
    }

    [Fact]
    public void EscapeAsksBeforeQuitting()
    {
        using (Play p = new Play())
        {
            // Escape opens a quit prompt; Cancel must close it, keep the title panel and leave
            // quit unrequested.
            p.run("wait 3", "key Escape", "wait 1");
            Assert.Contains("Title: label \"是否退出游戏？\"", p.screen);
            p.run("click UIContainer/MessagePanel/CancelButton", "wait 0.5");
            Assert.False(p.open("MessagePanel"));
            Assert.True(p.open("EnterPanel"));
            Assert.False(Engine.quitRequested);

            // Pressing Escape again while the prompt is open dismisses it instead of quitting.
            p.run("key Escape", "wait 1", "key Escape", "wait 1");
            Assert.False(p.open("MessagePanel"));
            Assert.True(p.open("EnterPanel"));
            // Return confirms the prompt, so quit is requested and mode select never opens.
            p.run("key Escape", "wait 1", "key Return", "wait 1");
            Assert.True(Engine.quitRequested);
            Assert.False(p.open("ModePanel"));
        }
    }

    [Fact]
    public void MissingMapIsLoggedAndTheOthersLoad()
    {
        // A unique temp copy lets 102.xml be deleted without touching the shared assets.
        string copy = Path.Combine(Path.GetTempPath(), "assets-" + Guid.NewGuid().ToString("N"));
        foreach (string file in Directory.GetFiles(Path.Combine(Play.assets, "StreamingAssets"), "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(copy, "StreamingAssets", Path.GetRelativePath(Path.Combine(Play.assets, "StreamingAssets"), file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        File.Delete(Path.Combine(copy, "StreamingAssets", "map", "102.xml"));
        string log;
        try
        {
            Engine.reset(copy, copy);
            log = Play.printed(() =>
            {
                TollgateConfig.loadFromLocal();
                // Clearing scenes first means map 201 found afterwards came from this load.
                SceneMapConfig.scenes.Clear();
                SceneMapConfig.loadFromLocal();
            });
        }
        finally { Directory.Delete(copy, true); }
        // The missing file is named in the printed output, while the remaining maps still load.
        Assert.Contains("102.xml", log);
        Assert.Null(SceneMapConfig.findById("102"));
        Assert.NotNull(SceneMapConfig.findById("201"));
    }
}
