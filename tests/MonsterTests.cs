/*
 * Combat tests inside a copy reached with Play.toCopy and the copy's index. Each one waits with
 * untilFighting until every monster under _Monster has finished its entrance, then calls hurt on
 * monsters directly or moves the hero. It then checks monster counts, body heights, HP and combo
 * panels, the music volume and gold drops. The damage passed to hurt ranges from a light 1 to an
 * overwhelming 100000, and the last argument launches the monster.
 */
using UnityEngine;
using Xunit;

public class MonsterTests
{
    [Fact]
    public void WavesComeByTheirModeAndEntrance()
    {
        using (Play p = Play.toCopy(0))
        {
            Assert.Equal(2, Play.monsters.Length);
            // Monsters of this copy start with their body below ground and rise to height 0 once
            // they fight.
            Assert.True(Play.monsters[0].transform.Find("body").localPosition.y < 0);
            p.untilFighting();
            foreach (MonsterControl m in Play.monsters) Assert.Equal(0, m.transform.Find("body").localPosition.y, 2);
            p.killWave();
            // With the first wave dead, moving the hero to x = 9.5 brings one monster 3 units
            // ahead of the hero.
            Play.hero.transform.position = new Vector3(9.5f, 0, 2);
            p.run("wait 3");
            p.untilFighting();
            Assert.Single(Play.monsters);
            Assert.Equal(Play.hero.transform.position.x + 3, Play.monsters[0].transform.position.x, 1);
            // Moving the hero back to x = 0 brings a wave of two, together with an object named
            // LieFeng.
            Play.hero.transform.position = new Vector3(0, 0, 0);
            p.run("wait 1.5");
            Assert.Equal(2, Play.monsters.Length);
            Assert.NotNull(GameObject.Find("LieFeng"));
        }
    }

    [Fact]
    public void ShowcaseHidesTheOthersOncePerType()
    {
        using (Play p = Play.toCopy(1))
        {
            // The showcase is polled in half-second steps, at most 20 times, and given 1.1 seconds
            // more for its label to be filled.
            for (int i = 0; i < 20 && !p.open("DemonstratePanel"); i++) p.run("wait 0.5");
            p.run("wait 1.1");
            Assert.Contains("DemonName: label \"林间小妖\"", p.screen);
            // While the showcase is open, no object tagged Monster exists.
            Assert.Empty(GameObject.FindGameObjectsWithTag("Monster"));
            p.untilFighting();
            Assert.False(p.open("DemonstratePanel"));
            Assert.Equal(2, GameObject.FindGameObjectsWithTag("Monster").Length);
            // Killing one monster brings a showcase for a second monster type. After the next kill
            // no showcase returns within five seconds.
            Play.monsters[0].hurt(Play.hero, 100000, false);
            for (int i = 0; i < 20 && !p.open("DemonstratePanel"); i++) p.run("wait 0.5");
            p.run("wait 1.1");
            Assert.Contains("DemonName: label \"裂地刀客\"", p.screen);
            p.untilFighting();
            Play.monsters[0].hurt(Play.hero, 100000, false);
            p.run("wait 5");
            Assert.False(p.open("DemonstratePanel"));
        }
    }

    [Fact]
    public void OneByOneWaitsUntilThePreviousBatchThins()
    {
        using (Play p = Play.toCopy(1))
        {
            p.untilFighting();
            p.run("wait 2");
            Assert.Equal(2, Play.monsters.Length);
            // With two monsters alive, killing one lets the next batch in: three seconds later
            // _Monster has three children.
            Play.monsters[0].hurt(Play.hero, 100000, false);
            p.run("wait 3");
            Assert.Equal(3, GameObject.Find("_Monster").transform.childCount);
        }
    }

    [Fact]
    public void MonstersHitTheHeroAndTheHeroHitsBack()
    {
        using (Play p = Play.toCopy(0))
        {
            p.untilFighting();
            p.run("wait 5");
            Assert.True(Play.hero.hp < Play.hero.maxhp);
            // 250 HP sets the owner bar sprite to enemy_a. 90 HP adds the ScreenOverlay object and
            // lowers the music volume to 0.3 × 0.85 = 0.255.
            Play.hero.hp = 250;
            HpPanel.instance.updateOwnerHp();
            Assert.Contains("Panel/HpBar/Foreground: sprite enemy_a", p.screen);
            Play.hero.hp = 90;
            p.run("wait 0.2");
            Assert.NotNull(GameObject.Find("ScreenOverlay"));
            Assert.Equal(0.3f * 0.85f, MusicManager.getInstance().getVolume(), 3);

            Play.hero.hp = Play.hero.maxhp;
            // The huge defence keeps the hero alive, and the fixed seed makes the attack's random
            // rolls repeat. The hero faces right one unit left of the monster before Z attacks.
            Play.hero.def = 10000;
            MonsterControl m = Play.monsters[0];
            Play.hero.changeOriToRight();
            Play.hero.transform.position = m.transform.position - new Vector3(1, 0, 0);
            Random.seed = 5;
            p.run("key Z", "wait 0.3");
            Assert.Contains("Label: label \"林间小妖\"", p.screen);
            Assert.Contains("Panel3/HpBar: bar 0.67", p.screen);
            Assert.Contains("Slider: bar 0.67", p.screen);
            // A further 140 damage marks the head with a cross, and the combo text reaches 3.
            m.hurt(Play.hero, 140, false);
            Assert.Contains("Panel3/Head/Cross", p.screen);
            Assert.Contains("3连击", p.screen);
        }
    }

    [Fact]
    public void DeathRemovesTheMonsterAndADropIsTakenOnce()
    {
        using (Play p = Play.toCopy(0))
        {
            p.untilFighting();
            MonsterControl m = Play.monsters[0];
            m.hurt(Play.hero, 100000, false);
            // The dead animation plays at once, and after 1.2 seconds the object is destroyed, so
            // Unity's == compares it to null.
            Assert.True(m.anim.IsPlaying("dead"));
            p.run("wait 1.2");
            Assert.True(m == null);
            Assert.Single(Play.monsters);

            int gold = Bag.gold;
            Zone.gold = 0;
            // createDrop may make no drop or one worth no gold, so the loop clears the Drop
            // children and tries again until the first drop adds gold.
            do
            {
                foreach (Transform d in GameObject.Find("Drop").transform) Object.DestroyImmediate(d.gameObject);
                Zone.instance.createDrop(101, new Vector3(5, 0, 0));
            } while (GameObject.Find("Drop").transform.childCount == 0 || GameObject.Find("Drop").GetComponentsInChildren<DropControl>()[0].gold_added == 0);
            // Standing on the drop picks it up once: Bag gold rises by 1, Zone.gold becomes 1 and
            // the drop is removed.
            Play.hero.transform.position = new Vector3(5, 0, 0);
            p.run("wait 1");
            Assert.Equal(gold + 1, Bag.gold);
            Assert.Equal(1, Zone.gold);
            Assert.Equal(0, GameObject.Find("Drop").transform.childCount);
            Assert.Contains("Panel/Gold/GoldLabel: label \"" + Bag.gold + "\"", p.screen);
        }
    }

    [Fact]
    public void LaunchedMonsterFallsBackAndStandsUp()
    {
        using (Play p = Play.toCopy(0))
        {
            p.untilFighting();
            MonsterControl m = Play.monsters[0];
            // A launched monster's body is above height 1 after 0.4 seconds. It is back at 0 after
            // 1.6 seconds, in a state that is neither float nor fall.
            m.hurt(Play.hero, 1, true);
            p.run("wait 0.4");
            Assert.True(m.transform.Find("body").localPosition.y > 1);
            p.run("wait 1.2");
            Assert.Equal(0, m.transform.Find("body").localPosition.y, 2);
            Assert.NotNull(m.fsm.current());
            Assert.False(m.fsm.current() is MonsterFSMFloatState || m.fsm.current() is MonsterFSMFallState);
        }
    }

    [Fact]
    public void ComboBreaksAfterAPause()
    {
        using (Play p = Play.toCopy(0))
        {
            p.untilFighting();
            Play.monsters[0].hurt(Play.hero, 1, false);
            p.run("wait 1");
            // Hits one second apart keep the combo going at 2. A 2.5 second pause resets it to 0
            // and hides the text, while max_combo keeps 2.
            Play.monsters[0].hurt(Play.hero, 1, false);
            Assert.Equal(2, ComboPanel.instance.combo);
            p.run("wait 2.5");
            Assert.Equal(0, ComboPanel.instance.combo);
            Assert.DoesNotContain("连击", p.screen);
            Play.monsters[0].hurt(Play.hero, 1, false);
            Assert.Equal(1, ComboPanel.instance.combo);
            Assert.Equal(2, ComboPanel.instance.max_combo);
            Assert.InRange(ComboPanel.instance.combo_duration_time, 0.9f, 1.1f);
        }
    }
}
