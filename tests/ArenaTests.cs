/*
 * Drives the game through Play scripts of "wait" and "key" steps, then checks the text dump in
 * p.screen and static game state for the endless mode and the two-player arena. Each test owns a
 * fresh Play in a using block, so it is disposed when the test ends. The route into each mode
 * differs only in the arrow key pressed before confirming: RightArrow leads to tollgate "4", which
 * the endless test checks, and LeftArrow leads to the arena that toArena opens.
 */
using UnityEngine;
using Xunit;

public class ArenaTests
{
    [Fact]
    public void EndlessAnnouncesEachWaveAndFailsWithoutRevive()
    {
        using (Play p = new Play().run("wait 3", "key Return", "wait 2", "key RightArrow", "wait 0.3", "key Return", "wait 2", "key Return", "wait 6"))
        {
            Assert.Equal("4", Zone.tollgate.id);
            Assert.Contains("RoundPanel/Label: label \"1/1\"", p.screen);
            Assert.Contains("panel RoundPanel\n  Label: label \"A1B\"", p.screen);
            // Clearing the first wave must switch the round panel to the second wave's text within
            // 2 seconds, and 5 seconds later the panel must be gone.
            p.killWave();
            p.run("wait 2");
            Assert.Contains("panel RoundPanel\n  Label: label \"A2B\"", p.screen);
            p.run("wait 5");
            Assert.False(p.open("RoundPanel"));
            // The hero deals 100000 damage to itself, which is enough to fell it. No MessagePanel
            // appears, so endless mode offers no revive, and the failure sprite leads back to
            // LoginScene within 5 seconds.
            Play.hero.hurt(Play.hero, 100000, false);
            p.run("wait 1.5");
            Assert.False(p.open("MessagePanel"));
            Assert.Contains("Failure: sprite failure", p.screen);
            p.run("wait 5");
            Assert.Equal("LoginScene", Application.loadedLevelName);
        }
    }

    /// <summary>
    /// The two trailing "wait 2" steps give 4 seconds after the last Return before the caller's
    /// checks begin.
    /// </summary>
    static Play toArena()
    {
        return new Play().run("wait 3", "key Return", "wait 2", "key LeftArrow", "wait 0.3", "key Return", "wait 2", "key Return", "wait 2", "wait 2");
    }

    /// <summary>
    /// Looked up again on each access, so it reads whichever player-two object exists at that
    /// moment.
    /// </summary>
    static PlayerControl hero2 { get { return Game.player2Object.GetComponent<PlayerControl>(); } }

    [Fact]
    public void ArenaIsBestOfThree()
    {
        using (Play p = toArena())
        {
            Bag.findByType(ItemType.Hp).count = 1;
            // The heroes start 8 apart and face each other; player two turns left, and its ring is
            // tinted blue where player one's is red.
            Assert.Equal(new Vector3(-4, 0, 0), Play.hero.transform.position);
            Assert.Equal(new Vector3(4, 0, 0), hero2.transform.position);
            Assert.True(hero2.isLeft());
            Assert.Equal(Color.blue, Play.at("Player2/jiaodiguangquan(Clone)").GetComponent<Renderer>().material.values["_TintColor"]);
            Assert.Contains("Tips: sprite 2", p.screen);
            p.run("wait 2");
            Assert.Contains("Tips: sprite fight", p.screen);
            p.run("wait 5");
            Assert.InRange(Play.hero.angry, 10, 20);

            // Moving to x 3 puts the hero one unit from player two, in reach of the Z attack. The
            // hp and Hp item checks that follow show that RightShift, which spends an item in a
            // copy, neither heals the hero nor uses up the item here.
            Play.hero.transform.position = new Vector3(3, 0, 0);
            Play.hero.hp = 500;
            p.run("key Z", "wait 0.5", "key RightShift", "wait 0.2");
            Assert.True(hero2.hp < hero2.maxhp);
            Assert.Equal(500, Play.hero.hp);
            Assert.Equal(1, Bag.findByType(ItemType.Hp).count);

            // Felling player two wins the first round 1:0. The next round must start with no NaN
            // anywhere on screen, and with player two back at full hp.
            hero2.hp = 0;
            p.run("wait 1.5");
            Assert.Contains("FIghtSttlementPanel/Myself/WinOrFail: sprite win", p.screen);
            Assert.Contains("FIghtSttlementPanel/Result: label \"1:0\"", p.screen);
            Assert.Contains("FIghtSttlementPanel/OtherSide/Name: label \"2P\"", p.screen);
            p.run("wait 4", "wait 1");
            Assert.Contains("Tips: sprite", p.screen);
            Assert.DoesNotContain("NaN", p.screen);
            p.run("wait 1", "wait 6");
            Assert.Equal(hero2.maxhp, hero2.hp);
            Assert.Equal(1, Arena.win1p);
            // A second win ends the best of three, and after 6 seconds the game is back at
            // LoginScene.
            hero2.hp = 0;
            p.run("wait 1.5", "wait 4.5");
            Assert.Equal("LoginScene", Application.loadedLevelName);
        }
    }

    [Fact]
    public void BothFallingOnOneTickCountsForPlayerTwo()
    {
        using (Play p = toArena())
        {
            // With both heroes at 0 hp on the same tick, the round goes to player two: the result
            // reads 0:1 and player one sees the failure sprite.
            p.run("wait 6");
            Play.hero.hp = 0;
            hero2.hp = 0;
            p.run("wait 1.5");
            Assert.Contains("FIghtSttlementPanel/Result: label \"0:1\"", p.screen);
            Assert.Contains("FIghtSttlementPanel/Myself/WinOrFail: sprite failure", p.screen);
        }
    }
}
