/*
 * Runs stages of the copies picked by Play.toCopy, where an optional action prepares the bag
 * before the copy starts. Each test steers the hero through scripted waits, keys, stick moves and
 * clicks, then reads p.screen, static state such as Bag, Zone and CopyConfig, and the loaded
 * level. The tests cover portals, stage and copy clears, revives that cost gold, pausing,
 * two-player revives and the clearance-time rank bands. Some tests go back to LoginScene and then
 * carry on from there with p.start or p.enterCopy.
 */
using System;
using UnityEngine;
using Xunit;

public class CourseTests
{
    [Fact]
    public void PortalTakesTheHeroToTheNextStageWithItsHpAndMp()
    {
        using (Play p = Play.toCopy(0))
        {
            // The portal NPC stays disabled until the wave is cleared. Placing the hero at (9.5,
            // 0, 2) on the portal then moves it to stage 102 within 1.5 seconds, with the hp and
            // mp it had.
            Assert.False(GameObject.Find("_Npc/传送门").GetComponent<NpcControl>().enabled);
            p.killWave();
            Assert.True(GameObject.Find("_Npc/传送门").GetComponent<NpcControl>().enabled);
            Assert.Contains("CopyGoPanel", p.screen);
            Assert.Contains("actor _Npc/传送门", p.screen);
            Play.hero.hp = 700;
            Play.hero.mp = 150;
            Play.hero.transform.position = new Vector3(9.5f, 0, 2);
            p.run("wait 1.5");
            Assert.Equal(102, Zone.stage.id);
            Assert.Equal(700, Play.hero.hp);
            Assert.Equal(150, Play.hero.mp);
        }
    }

    [Fact]
    public void ClearingTheLastStageScoresItAndChoosesTheNextCopy()
    {
        using (Play p = Play.toCopy(1))
        {
            // Two cleared waves finish the copy. The score checks only the shape of the time and
            // rate labels, since their values depend on timing. The fixed combo count of 2 and the
            // sss rank, which is the band for a 60-second clearance in
            // RankFollowsTheClearanceTimeBands, are checked exactly.
            p.killWave();
            p.killWave();
            p.run("wait 1.5");
            Assert.True(p.open("CopyResultPanel"));
            Assert.NotNull(Play.at("UIContainer/CopyResultPanel/win"));
            p.run("wait 5");
            string score = p.screen;
            Assert.Contains("ScroeInfo/ClearanceTime/Value: label \"00:", score);
            Assert.Matches("ContinuSkillRote/Value: label \"[0-9]+\\.[0-9][0-9]%\"", score);
            Assert.Contains("ScroeInfo/HightDoubleHit/Value: label \"2\"", score);
            Assert.Contains("Sprite: sprite sss", score);
            Assert.Contains("副本奖励:50", score);
            // The clear is recorded as copy history under id "2", and 8 seconds later the copy
            // selection shows the next copy's name.
            Assert.NotNull(CopyConfig.findCopyHistoryInfo("2"));
            p.run("wait 5", "wait 3");
            Assert.Equal("SelectCopyScene", Application.loadedLevelName);
            Assert.Contains("NameLabel/Value: label \"魔王城\"", p.screen);
        }
    }

    [Fact]
    public void ClearingTheLastCopyShowsTheAllClear()
    {
        using (Play p = Play.toCopy(2))
        {
            // Shared route to the boss: clear the wave, step onto the portal at (9.5, 0, 2), wait
            // 5 seconds, then wait until the fight begins.
            Action toBoss = () => { p.killWave(); Play.hero.transform.position = new Vector3(9.5f, 0, 2); p.run("wait 5"); p.untilFighting(); };
            toBoss();
            Assert.Contains("audio damage_bg", p.screen);
            // The boss body must rest at height 0, checked to 2 decimal places.
            Assert.Equal(0, Play.monsters[0].transform.Find("body").localPosition.y, 2);
            p.killWave();
            p.run("wait 11");
            Assert.True(p.open("GameOverPanel"));
            Assert.Contains("tongguan: sprite all_clear", p.screen);
            p.run("wait 4");
            Assert.Equal("LoginScene", Application.loadedLevelName);

            // A second clear of the same copy is followed by a click on the score panel's CloseBtn
            // at 6.5 seconds. This run must end at SelectCopyScene instead of the all-clear
            // screen.
            p.enterCopy(2);
            toBoss();
            p.killWave();
            p.run("wait 6.5", "click UIContainer/CopyScorePanel/CloseBtn", "wait 3");
            Assert.Equal("SelectCopyScene", Application.loadedLevelName);
            Assert.Contains("NameLabel/Value: label \"魔王城\"", p.screen);
        }
    }

    [Fact]
    public void FallenHeroRevivesForThirtyGoldOrTheStageFails()
    {
        // The setup gives 40 gold and an equipped item "1", so the first revive, at 30 gold,
        // leaves 10. That is not enough for a second one.
        using (Play p = Play.toCopy(0, () => { Bag.gold = 40; Bag.setEquipBuyed("1"); Bag.findEquipById("1").equip = true; Bag.findEquipById("1").equip_vocation = 1; }))
        {
            Play.hero.hurt(Play.hero, 100000, false);
            p.run("wait 1.5");
            Assert.Contains("是否复活，需要30个金币", p.screen);
            p.run("click UIContainer/MessagePanel/ConfirmButton", "wait 0.5");
            Assert.Equal(Play.hero.maxhp, Play.hero.hp);
            Assert.Equal(10, Bag.gold);
            // The revive must restart the monster spawning as well as restore full hp.
            Assert.True(Zone.instance.IsInvoking("checkBornMonster"));

            Play.hero.hurt(Play.hero, 100000, false);
            // With only 10 gold, the two confirms lead to a panel with its Flag3 tab selected. Atk
            // reads 100 while that panel is open and 120 after Escape closes it, and the stage
            // then fails.
            p.run("wait 3.5", "click UIContainer/MessagePanel/ConfirmButton", "wait 0.5", "click UIContainer/MessagePanel/ConfirmButton", "wait 0.5");
            Assert.Contains("TitleLabel/Grid/Flag3: label \"金币\", toggle on", p.screen);
            Assert.Equal(100, Play.hero.atk);
            p.run("key Escape", "wait 0.5");
            Assert.Equal(120, Play.hero.atk);
            Assert.Contains("Failure: sprite failure", p.screen);
            p.run("wait 5.5");
            Assert.Equal("LoginScene", Application.loadedLevelName);
            // After a restart the 10 gold is still there, so the spent gold is kept across
            // sessions.
            p.start();
            p.run("wait 3");
            Assert.Equal(10, Bag.gold);

            p.enterCopy(0);
            Play.hero.hurt(Play.hero, 100000, false);
            // Escape on the revive prompt declines it: the prompt closes and the stage fails.
            p.run("wait 1.5", "key Escape", "wait 0.5");
            Assert.False(p.open("MessagePanel"));
            Assert.Contains("Failure: sprite failure", p.screen);
        }
    }

    [Fact]
    public void PauseFreezesThePlayAndEveryWayBackResumesIt()
    {
        using (Play p = Play.toCopy(0))
        {
            p.untilFighting();
            // Pausing must stop the current monster state, the spawning and the on-screen
            // joystick. UpArrow from the first option wraps to Option06, and DownArrow wraps back
            // to Option01.
            p.run("key Escape", "wait 0.5");
            Assert.True(p.open("PausePanel"));
            Assert.False(Play.monsters[0].fsm.current().enabled);
            Assert.False(Zone.instance.IsInvoking("checkBornMonster"));
            Assert.DoesNotContain("gui joystick", p.screen);
            p.run("key UpArrow", "wait 0.3");
            Assert.Contains("Grid/Option06: label \"退出游戏\", toggle on", p.screen);
            p.run("key DownArrow", "wait 0.3");
            Assert.Contains("Grid/Option01: label \"继续游戏\", toggle on", p.screen);
            p.run("key Return", "wait 0.5");
            assertPlaying(p);

            // Four ways out of the pause panel, each expected to resume play: Escape again;
            // DownArrow and Return, then Escape; UpArrow twice and Return, then SettingPanel's
            // CloseButton; UpArrow once and Return, then MessagePanel's CancelButton.
            string[][] ways = {
                new[] { "key Escape", "wait 0.5" },
                new[] { "key DownArrow", "wait 0.3", "key Return", "wait 0.5", "key Escape", "wait 0.5" },
                new[] { "key UpArrow", "wait 0.3", "key UpArrow", "wait 0.3", "key Return", "wait 0.5", "click UIContainer/SettingPanel/CloseButton", "wait 0.5" },
                new[] { "key UpArrow", "wait 0.3", "key Return", "wait 0.5", "click UIContainer/MessagePanel/CancelButton", "wait 0.5" },
            };
            foreach (string[] way in ways)
            {
                p.run("wait 0.5", "key Escape", "wait 0.5");
                Assert.True(p.open("PausePanel"));
                p.run(way);
                assertPlaying(p);
            }
            // UpArrow three times and Return from the pause panel quits to LoginScene.
            p.run("wait 0.5", "key Escape", "wait 0.5", "key UpArrow", "wait 0.3", "key UpArrow", "wait 0.3", "key UpArrow", "wait 0.3", "key Return", "wait 0.5");
            Assert.Equal("LoginScene", Application.loadedLevelName);
        }
    }

    /// <summary>
    /// The checks that pausing turned off, all of which must be back on once play resumes.
    /// </summary>
    static void assertPlaying(Play p)
    {
        Assert.False(p.open("PausePanel"));
        Assert.True(Zone.instance.enabled);
        Assert.True(Play.monsters[0].fsm.current().enabled);
        Assert.True(Zone.instance.IsInvoking("checkBornMonster"));
        Assert.Contains("gui joystick", p.screen);
    }

    [Fact]
    public void TwoHeroesReviveEachOtherOrBothFall()
    {
        // This key route, with "key A" at the character step, brings a second player into the
        // stage, so the camera's parent holds Watch2PlayersBehaviour.
        string[] enter2P = { "wait 3", "key Return", "wait 2", "key Return", "wait 2", "key A", "wait 1", "key Return", "wait 5.5", "key Return", "wait 6.5" };
        using (Play p = new Play().run(enter2P))
        {
            Assert.NotNull(Game.player2Object);
            Assert.NotNull(Camera.main.transform.parent.GetComponent<Watch2PlayersBehaviour>());
            Assert.Contains("Panel2/HpBar: bar 1.00", p.screen);
            // 31 gold covers one revive at 30 and leaves 1. Return on the join prompt revives
            // player one at full hp.
            Bag.gold = 31;
            Play.hero.hurt(Play.hero, 100000, false);
            p.run("wait 1.5");
            Assert.True(Play.at("UIContainer/HpPanel/Join/1").activeSelf);
            p.run("key Return", "wait 0.5");
            Assert.Equal(Play.hero.maxhp, Play.hero.hp);
            Assert.Equal(1, Bag.gold);

            // When both heroes fall, a Join counter shows, and after 10 seconds the game is back
            // at LoginScene.
            Play.hero.hurt(Play.hero, 100000, false);
            Game.player2Object.GetComponent<PlayerControl>().hurt(Play.hero, 100000, false);
            p.run("wait 2");
            Assert.Contains("Join/Counter: label \"", p.screen);
            p.run("wait 10");
            Assert.Equal("LoginScene", Application.loadedLevelName);

            p.run(enter2P);
            Bag.gold = 31;
            Play.hero.hurt(Play.hero, 100000, false);
            Game.player2Object.GetComponent<PlayerControl>().hurt(Play.hero, 100000, false);
            // In the second run, Space and then a press of button A after 10 seconds lead to
            // MainScene with no player object left. The run must also raise no engine exceptions.
            p.run("wait 2", "key Space", "wait 10", "button A down", "button A up");
            Assert.True(Game.playerObject == null);
            Assert.Equal("MainScene", Application.loadedLevelName);
            Assert.Equal(0, Engine.exceptions);
        }
    }

    [Fact]
    public void RankFollowsTheClearanceTimeBands()
    {
        using (Play p = new Play().run("wait 3"))
        {
            // Each time is paired with the rank at the same index. The pair 180 and 181 pins the c
            // to d edge to one second.
            int[] times = { 60, 75, 90, 120, 150, 180, 181 };
            string[] ranks = { "sss", "ss", "s", "a", "b", "c", "d" };
            for (int i = 0; i < times.Length; i++)
            {
                CopyScorePanel.mIclearanceTime = times[i];
                // The panel is opened again for each new clearance time and closed after its rank
                // is read.
                UIContainer.getInstance().activePanel("CopyScorePanel", true, true, true);
                Assert.Equal(ranks[i], Play.at("UIContainer/CopyScorePanel/Sprite").GetComponent<UISprite>().spriteName);
                UIContainer.getInstance().activePanel("CopyScorePanel", false);
            }
        }
    }
}
