/*
 * Plays the first copy as a single hero and checks how it moves, where it is stopped, its skills
 * and mana, its items and buffs, and its rage, through scripted input and the text in p.screen.
 * Each test either walks the menus itself or starts through Play.toCopy(0), which also takes an
 * optional bag setup. Positions and times are checked within ranges, because movement is judged
 * over whole waits.
 */
using UnityEngine;
using Xunit;

public class HeroTests
{
    [Fact]
    public void EnteringAStageShowsTheHeroAndTheHud()
    {
        // At 1.8 seconds after the last Return the loading bar is not yet full. By 3 seconds the
        // hero stands ready at (-9, 0, 0) with a red ring and full hp and mp bars. The vs sprite
        // follows 0.5 seconds later and the joystick 2 seconds after that.
        using (Play p = new Play().run("wait 3", "key Return", "wait 2", "key Return", "wait 2", "key Return", "wait 3.5", "key Return", "wait 1.8"))
        {
            Assert.Contains("panel LoadingPanel", p.screen);
            Assert.DoesNotContain("Progress Bar: bar 1.00", p.screen);
            p.run("wait 1.2");
            Assert.Contains("actor Player (-9.0, 0.0, 0.0) ready", p.screen);
            Assert.Equal(Color.red, Play.at("Player/jiaodiguangquan(Clone)").GetComponent<Renderer>().material.values["_TintColor"]);
            Assert.Contains("Panel/HpBar: bar 1.00", p.screen);
            Assert.Contains("Panel/MpBar: bar 1.00", p.screen);
            Assert.Contains("Panel/Head/Icon: sprite hero1_small", p.screen);
            Assert.Contains("Panel/Good/Label: label \"x0\"", p.screen);
            Assert.Contains("audio zone_bg2", p.screen);
            p.run("wait 0.5");
            Assert.Contains("vs/vs: sprite vs", p.screen);
            p.run("wait 2");
            Assert.Contains("gui joystick", p.screen);
        }
    }

    [Fact]
    public void StickWalksAndTurnsTheHeroAndTheCameraFollows()
    {
        using (Play p = Play.toCopy(0))
        {
            // Half a second of diagonal stick input moves the hero along both x and z, and the
            // camera keeps the hero's x to one decimal place.
            p.run("stick 1 0.5", "wait 1");
            Vector3 pos = Play.hero.transform.position;
            Assert.InRange(pos.x, -6.2f, -5.8f);
            Assert.InRange(pos.z, 2.1f, 2.4f);
            Assert.True(Play.hero.anim.IsPlaying("move"));
            Assert.Equal(pos.x, Play.at("CameraObject").transform.position.x, 1);
            p.run("stick -1 0", "wait 0.2");
            Assert.True(Play.hero.isLeft());
            p.run("stick 0 0", "wait 0.2");
            Assert.True(Play.hero.anim.IsPlaying("ready"));
            // After 3 seconds walking left the hero ends between -12 and -11 while the camera
            // stays at -7.5, so the camera stops following before the hero stops.
            p.run("stick -1 0", "wait 3", "stick 0 0");
            Assert.InRange(Play.hero.transform.position.x, -12f, -11f);
            Assert.Equal(-7.5f, Camera.main.transform.position.x, 1);
        }
    }

    [Fact]
    public void MapEdgesAndObstaclesStopTheHero()
    {
        using (Play p = Play.toCopy(0))
        {
            // From (3, 0, 2.5) a push right stops at 3.5 to 4, which is the obstacle case. From
            // (10, 0, 0) it stops at 11.5 to 12 on the map edge, and pushing up stops at a z of
            // 2.5 to 3.
            Play.hero.transform.position = new Vector3(3, 0, 2.5f);
            p.run("stick 1 0", "wait 1", "stick 0 0");
            Assert.InRange(Play.hero.transform.position.x, 3.5f, 4f);
            Play.hero.transform.position = new Vector3(10, 0, 0);
            p.run("stick 1 0", "wait 1.5", "stick 0 0");
            Assert.InRange(Play.hero.transform.position.x, 11.5f, 12f);
            p.run("stick 0 1", "wait 1.5", "stick 0 0");
            Assert.InRange(Play.hero.transform.position.z, 2.5f, 3f);
        }
    }

    [Fact]
    public void SkillsChargeManaChainAndQueue()
    {
        using (Play p = Play.toCopy(0))
        {
            Play.hero.transform.position = new Vector3(8, 0, 0);
            // At 50 mp the V skill does not start: mp stays 50, no SkillSequenceAction is added
            // and its D button shows grey.
            Play.hero.mp = 50;
            p.run("wait 0.1", "key V", "wait 0.1");
            Assert.Equal(50, Play.hero.mp);
            Assert.Null(Play.hero.GetComponent<SkillSequenceAction>());
            Assert.Contains("gui button D grey", p.screen);

            // X costs 20 mp, 50 to 30, and holds the hero at x 8 against the stick until the skill
            // ends.
            p.run("key X", "wait 0.1");
            Assert.Equal(30, Play.hero.mp);
            Assert.True(Play.hero.anim.IsPlaying("skill1"));
            p.run("stick 1 0", "wait 0.2", "stick 0 0");
            Assert.Equal(8, Play.hero.transform.position.x, 1);
            p.run("wait 1.5");
            Assert.Null(Play.hero.GetComponent<SkillSequenceAction>());

            Play.hero.mp = 100;
            // X pressed during the Z attack is queued: mp is still 100 after 0.05 seconds and
            // becomes 80 only when the skill runs.
            p.run("key Z", "wait 0.1", "key X", "wait 0.05");
            Assert.Equal(100, Play.hero.mp);
            p.run("wait 3");
            Assert.Equal(80, Play.hero.mp);

            Play.hero.mp = 100;
            // Two Z presses chain to attack2. C then plays skill2 and takes mp from 100 to 60.
            p.run("key Z", "key Z", "wait 0.45");
            Assert.True(Play.hero.anim.IsPlaying("attack2"));
            p.run("key C", "wait 0.8");
            Assert.True(Play.hero.anim.IsPlaying("skill2"));
            Assert.Equal(60, Play.hero.mp);

            // Two rounds check that the V skill's full-screen sprite is shown on a second use as
            // well as the first.
            for (int use = 0; use < 2; use++)
            {
                Play.hero.mp = 100;
                p.run("wait 2", "key V", "wait 0.6");
                Assert.True(GameObject.Find("CameraObject/Sy/sy").GetComponent<SpriteRenderer>().enabled);
            }
        }
    }

    [Fact]
    public void ItemsAreChosenUsedAndTheirBuffsExpire()
    {
        using (Play p = Play.toCopy(0, () => { Bag.findByType(ItemType.Hp).count = 1; Bag.findByType(ItemType.Atk).count = 1; }))
        {
            Play.hero.hp = 300;
            Play.hero.def = 10000;
            // With one Hp item, RightShift heals 300 to 800 and the count drops to x0. A second
            // press with none left changes nothing.
            p.run("key RightShift", "wait 0.1");
            Assert.Equal(800, Play.hero.hp);
            Assert.Contains("Panel/Good/Label: label \"x0\"", p.screen);
            p.run("key RightShift", "wait 0.1");
            Assert.Equal(800, Play.hero.hp);

            p.run("key Q", "wait 0.1");
            Assert.Contains("Panel/Good/Panel/Icon: sprite 06", p.screen);
            int atk = Play.hero.atk;
            // Item03 adds 50 atk. The timings fit a 120-second buff: 118 seconds shown after 2,
            // still active at 119, gone with its label by 121.
            p.run("click UIContainer/HpPanel/Panel/Good/List/Item03", "wait 2");
            Assert.Equal(atk + 50, Play.hero.atk);
            Assert.Contains("Panel/BuffList/Buff/Label: label \"118秒\"", p.screen);
            p.run("wait 117");
            Assert.Equal(atk + 50, Play.hero.atk);
            p.run("wait 2");
            Assert.Equal(atk, Play.hero.atk);
            Assert.DoesNotContain("BuffList/Buff", p.screen);
            // After a restart the Atk item count is still 0, so the used item stays spent.
            p.start();
            p.run("wait 3");
            Assert.Equal(0, Bag.findByType(ItemType.Atk).count);
        }
    }

    [Fact]
    public void FullRageStartsRageModeUntilItRunsOut()
    {
        using (Play p = Play.toCopy(0))
        {
            Play.hero.angry = 100;
            // The refresh call brings the HUD up to date with the rage just set, showing the full
            // sprite and the RtLabel tip.
            HpPanel.instance.updateOwnerHp();
            Assert.Contains("Panel/Angry: sprite angry_full", p.screen);
            Assert.Contains("Tips/RtLabel", p.screen);
            // Pressing R2 starts rage mode. The bounds fit a drain of about ten a second: 40 to 60
            // left after 5 seconds, then 0 and out of rage by 10.5 seconds.
            p.run("button R2 down", "button R2 up", "wait 5");
            Assert.True(Play.hero.isInAngry);
            Assert.InRange(Play.hero.angry, 40, 60);
            p.run("wait 5.5");
            Assert.False(Play.hero.isInAngry);
            Assert.Equal(0, Play.hero.angry);
        }
    }
}
