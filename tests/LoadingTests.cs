/*
 * Tests for asset loading, scene entry, config round trips and a sample scene, each run against a
 * game started through Play. The loading tests write a temporary zip package, point
 * Engine.dataPath at it, queue requests through ResourceHelper and ResourceLoader, and then
 * advance game time with "wait" commands so queued callbacks can fire. The town test enters
 * MainScene, places two NPCs and clicks them. The config test writes each config, reads it back
 * and writes it again. Disposing each Play checks that the engine counted no exceptions, and the
 * package file is deleted once its Play is disposed.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;
using UnityEngine;
using Xunit;

public class LoadingTests
{
    /// <summary>A package like the game's, holding a bundle, a sound and a texture.</summary>
    static string package()
    {
        // The GUID in the name keeps packages from separate tests or runs from meeting in the
        // shared temp folder.
        string zip = Path.Combine(Path.GetTempPath(), "package-" + Guid.NewGuid().ToString("N") + ".apk");
        using (ZipArchive a = ZipFile.Open(zip, ZipArchiveMode.Create))
        {
            // Each pair is an entry path and its text. Only the bundle entry has content: a
            // GameObject named box holding a label with text "packed". The sound and texture
            // entries are written empty.
            foreach (string[] e in new[] {
                new[] { "assets/android/ui/box.dat", "<GameObject name=\"box\"><UILabel text=\"packed\" /></GameObject>" },
                new[] { "assets/music/theme.ogg", "" },
                new[] { "assets/android/ui/cover.png", "" } })
                using (StreamWriter w = new StreamWriter(a.CreateEntry(e[0]).Open())) w.Write(e[1]);
        }
        return zip;
    }

    [Fact]
    public void PackagedAssetsReachTheirCallbacksOnceLoaded()
    {
        string zip = package();
        // The suffix makes every resource key in this test new, so the singleton loader cannot
        // hand back something it cached during an earlier test.
        string tag = Guid.NewGuid().ToString("N");
        // These commands walk from start-up past the title screens before anything is loaded, the
        // same way in each loading test.
        using (Play p = new Play().run("wait 3", "key Return", "wait 2", "key A", "wait 1"))
        {
            Engine.dataPath = zip;
            UnityEngine.Object sound = null, box = null, other = null, resource = null;
            // Its callback has already run by the next line with no wait, although login_bg2 is
            // not one of the package entries.
            ResourceHelper.LoadMp3("login_bg2", "music/login_bg2", (n, o) => resource = o);
            Assert.Equal("login_bg2", resource.name);
            // A sound from the package is not delivered at once: sound is still null until the 0.2
            // second wait has passed.
            ResourceHelper.LoadMp3("theme" + tag, "music/theme.ogg", (n, o) => sound = o);
            // The returned asset is named theme and box, not by the tagged key, so names come from
            // the loaded content.
            ResourceLoader.getInstance().addObjResource("box" + tag, "ui/box", (n, o) => box = o, 1, true);
            // A second request under the same key gets the very same object in its own callback,
            // as checked further down.
            ResourceLoader.getInstance().addObjResource("box" + tag, "ui/box", (n, o) => other = o, 1, true);
            Assert.Null(sound);
            p.run("wait 0.2");
            Assert.Equal("theme", sound.name);
            Assert.Equal("packed", ((GameObject)box).GetComponent<UILabel>().text);
            Assert.Same(box, other);

            TextureResource cover = new TextureResource("cover", "ui/cover.png");
            // Loading the texture twice still leaves implement() true with no error.
            cover.load();
            cover.load();
            Assert.True(cover.implement());
            Assert.Null(cover.error);
        }
        File.Delete(zip);
    }

    [Fact]
    public void MissingEntryIsLoggedAndCallsNothing()
    {
        string zip = package();
        string tag = Guid.NewGuid().ToString("N");
        using (Play p = new Play().run("wait 3", "key Return", "wait 2", "key A", "wait 1"))
        {
            Engine.dataPath = zip;
            bool called = false;
            // printed swaps the console writer only while the action runs, so the wait has to
            // happen inside it for the loader's error line to be captured.
            string log = Play.printed(() =>
            {
                ResourceLoader.getInstance().addObjResource("nobox" + tag, "ui/nobox", (n, o) => called = true, 1, true);
                p.run("wait 0.2");
            });
            Assert.False(called);
            // The error line starts with "Load: " and the key, followed by ",error:".
            Assert.Contains("Load: nobox" + tag + ",error:", log);
        }
        File.Delete(zip);
    }

    [Fact]
    public void BundleWhoseBundleIsGoneIsRequestedAgain()
    {
        string zip = package();
        string tag = Guid.NewGuid().ToString("N");
        using (Play p = new Play().run("wait 3", "key Return", "wait 2", "key A", "wait 1"))
        {
            Engine.dataPath = zip;
            WWW first = ResourceHelper.LoadWWW("bundle" + tag, "ui/box");
            p.run("wait 0.2");
            // While the bundle is still held, the same key returns the same WWW object.
            Assert.Same(first, ResourceHelper.LoadWWW("bundle" + tag, "ui/box"));
            // After clean(), the next request makes a new WWW whose bundle's main asset is box,
            // the root object of the package entry.
            ResourceLoader.getInstance().getResource("bundle" + tag).clean();
            WWW again = ResourceHelper.LoadWWW("bundle" + tag, "ui/box");
            Assert.NotSame(first, again);
            Assert.Equal("box", again.assetBundle.mainAsset.name);
        }
        File.Delete(zip);
    }

    [Fact]
    public void TownPutsTheHeroInAndANearNpcTalks()
    {
        using (Play p = new Play().run("wait 3"))
        {
            // Both loading types are set before the level loads, so MainScene starts with them in
            // place.
            LoadingPanel.type = LoadingEventType.Copy;
            LoadingPanel.lastType = LoadingEventType.EnterArena;
            Application.LoadLevel("MainScene");
            p.run("wait 1.5");
            GameObject.Find("CameraObject").AddComponent<WatchPlayerBehaviour>();
            Scene.prepare("101");
            // Two NPCs from template "2" go to x = -4 and x = 4 and are named npc-4 and npc4 after
            // their x.
            foreach (float x in new[] { -4f, 4f })
                NpcConfig.createNpc("2", (n, o) => {
                    GameObject npc = (GameObject)o;
                    npc.name = "npc" + x;
                    npc.transform.localPosition = new Vector3(x, 0, 0);
                    npc.AddComponent<NpcControl>().npc_template = NpcConfig.findById("2");
                });
            p.run("wait 0.5");
            Assert.Contains("actor Player (-6.0, 0.0, 0.0) ready", p.screen);
            Assert.NotNull(Play.at("Player/Jiantou(Clone)"));
            Assert.Contains("gui enter:101", p.screen);
            // The camera ends up at the hero's x of -6 because WatchPlayerBehaviour was added to
            // it.
            Assert.Equal(-6, GameObject.Find("CameraObject").transform.position.x, 1);

            // With the hero at -6, npc4 is 10 units away and opens no message; npc-4 is 2 units
            // away and its line appears in the Title label.
            p.run("click _Npc/npc4", "wait 0.5");
            Assert.False(p.open("MessagePanel"));
            p.run("click _Npc/npc-4", "wait 0.5");
            Assert.Contains("Title: label \"勇士，魔王就在前方的城堡里！\"", p.screen);
        }
    }

    [Fact]
    public void ConfigsAreWrittenBackAsTheyWereRead()
    {
        using (Play p = new Play().run("wait 3"))
        {
            // The save folder belongs to this Play and is deleted in Dispose, so the XML files
            // need no cleanup of their own.
            string dir = p.save;
            Directory.CreateDirectory(dir);
            MonsterConfig.serialize(Path.Combine(dir, "m1.xml"));
            NpcConfig.serialize(Path.Combine(dir, "n1.xml"));
            SceneMapConfig.serialize("102", Path.Combine(dir, "s1.xml"));
            // A scene id with no config produces no file at all.
            SceneMapConfig.serialize("999", Path.Combine(dir, "none.xml"));
            Assert.False(File.Exists(Path.Combine(dir, "none.xml")));

            byte[] bytes = File.ReadAllBytes(Path.Combine(dir, "m1.xml"));
            // The first byte is not 0xEF, so no UTF-8 byte order mark is written; the next check
            // expects each monster element on a new line indented by two spaces.
            Assert.NotEqual(0xEF, bytes[0]);
            Assert.Contains("\n  <monster", Encoding.UTF8.GetString(bytes));

            // The configs are reloaded from the files just written and written again; equal text
            // for each pair shows nothing is lost or reordered in a round trip.
            MonsterConfig.fromXml(load(Path.Combine(dir, "m1.xml")));
            NpcConfig.fromXml(load(Path.Combine(dir, "n1.xml")));
            SceneMapConfig.loadFromDisk(Path.Combine(dir, "s1.xml"));
            MonsterConfig.serialize(Path.Combine(dir, "m2.xml"));
            NpcConfig.serialize(Path.Combine(dir, "n2.xml"));
            SceneMapConfig.serialize("102", Path.Combine(dir, "s2.xml"));
            foreach (string f in new[] { "m", "n", "s" })
                Assert.Equal(File.ReadAllText(Path.Combine(dir, f + "1.xml")), File.ReadAllText(Path.Combine(dir, f + "2.xml")));
        }
    }

    static XmlDocument load(string file)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(file);
        return doc;
    }

    [Fact]
    public void ITweenSamplesMoveTurnAndLink()
    {
        // This Play opens the sample scene directly instead of the normal start-up scene.
        using (Play p = new Play("iTweenSamples"))
        {
            Vector3 place = Play.at("MoveCube").transform.position;
            Quaternion turn = Play.at("RotateCube").transform.localRotation;
            p.run("wait 1");
            Assert.NotEqual(place, Play.at("MoveCube").transform.position);
            Assert.NotEqual(turn, Play.at("RotateCube").transform.localRotation);
            Assert.Contains("gui iTween works with C#", p.screen);
            // The link click is observed only through the line it prints.
            Assert.Contains("open URL http://itween.pixelplacement.com", Play.printed(() => p.run("guiclick http://itween.pixelplacement.com")));
        }
    }
}
