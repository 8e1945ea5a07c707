/*
 * Tests of the menu flow from the mode panel through character and copy selection. Every test
 * starts at the mode panel through toModes, drives it with key presses and clicks on object paths,
 * and then checks the text dump in p.screen, which panels are open, and static game state such as
 * Bag, Game and Arena. Some tests call p.start() to relaunch with the same save folder, so
 * anything still true after that was saved.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Three seconds on the title, Return, and two more seconds reach the mode panel that every
    /// test here starts from.
    /// </summary>
    static Play toModes()
    {
        return new Play().run("wait 3", "key Return", "wait 2");
    }

    [Fact]
    public void ModeSelectWrapsAndEntersItsMode()
    {
        using (Play p = toModes())
        {
            // win1p is set beforehand so the later check shows that entering the mode resets it to
            // 0.
            Arena.win1p = 2;
            p.run("key LeftArrow", "wait 0.3");
            // The dump names each entry's sprite, so the highlighted mode is the one ending in
            // _press and the others end in _normal.
            Assert.Contains("List/Mode3: sprite fight_normal", p.screen);
            Assert.Contains("List/Mode1: sprite adventurous_press", p.screen);
            p.run("key RightArrow", "wait 0.3");
            Assert.Contains("List/Mode1: sprite adventurous_normal", p.screen);
            p.run("key LeftArrow", "wait 0.3", "key Return", "wait 1");
            // The character panel is still closed one second after Return and open one second
            // later, so the switch takes more than a second.
            Assert.False(p.open("SelectCharacterPanel"));
            p.run("wait 1");
            Assert.True(p.open("SelectCharacterPanel"));
            Assert.Equal(GamePlayerType.vs, Game.playerType);
            Assert.Equal(GameModeType.Vs, Game.gameMode);
            Assert.Equal(0, Arena.win1p);
            Assert.Contains("2P/Panel1/Name/Title: sprite hero1_1", p.screen);
        }
    }

    [Fact]
    public void ModeSelectEscapeGoesBackAndSOpensTheGiftCode()
    {
        using (Play p = toModes())
        {
            // S opens the gift code panel. Escape and Return from there return to the mode panel,
            // and Escape from the mode panel goes back to the entry panel.
            p.run("key S", "wait 0.5");
            Assert.True(p.open("InputCodePanel"));
            p.run("key Escape", "wait 0.5", "key Return", "wait 0.5");
            Assert.True(p.open("ModePanel"));
            p.run("key Escape", "wait 0.5");
            Assert.True(p.open("EnterPanel"));
        }
    }

    [Fact]
    public void SettingsAreSavedOnConfirmOnly()
    {
        using (Play p = toModes())
        {
            // Option1 is toggled and the panel closed without confirming; when reopened, the
            // toggle still shows on within this run.
            p.run("click UIContainer/ModePanel/R2Tips", "click UIContainer/SettingPanel/List/Option1/Toggle",
                "click UIContainer/SettingPanel/CloseButton", "wait 0.5", "click UIContainer/ModePanel/R2Tips");
            Assert.Contains("List/Option1/Toggle: toggle on", p.screen);
            p.run("click UIContainer/SettingPanel/List/Option2/Toggle", "click UIContainer/SettingPanel/ConfirmButton", "wait 0.5");
            Assert.False(p.open("SettingPanel"));
            // After the restart, Option1 is on and Option2 off, matching the toggles at the moment
            // Confirm was pressed.
            p.start();
            p.run("wait 3", "key Return", "wait 2", "click UIContainer/ModePanel/R2Tips");
            Assert.Contains("List/Option1/Toggle: toggle on", p.screen);
            Assert.Contains("List/Option2/Toggle: toggle off", p.screen);
        }
    }

    [Fact]
    public void GiftCodeIsRefusedAndEntryOpensAgain()
    {
        using (Play p = toModes())
        {
            // Entry starts with W. UpArrow, X and Q each change the first slot, whose icon ends as
            // "up", and no second slot exists yet.
            p.run("key W", "wait 0.5", "key UpArrow", "wait 0.3", "key X", "wait 0.3", "key Q", "wait 0.3");
            Assert.Contains("Code/Item01/Panel/Icon: sprite up", p.screen);
            Assert.DoesNotContain("Item02", p.screen);
            // Eleven more DownArrow presses complete the code. The refusal text is
            // StringUtil.ACTIVE_CODE_INCORRECT, and lastCode keeps the twelve characters that were
            // sent.
            for (int i = 0; i < 11; i++) p.run("key DownArrow", "wait 0.3");
            Assert.Contains("TipsLabel: label \"" + StringUtil.ACTIVE_CODE_INCORRECT + "\"", p.screen);
            Assert.Equal("233333333333", ActivateCode.lastCode);
            // After the refusal, input is taken again: Q and Y put Y in slot 12.
            p.run("key Q", "wait 0.3", "key Y", "wait 0.3");
            Assert.Contains("Code/Item12/Panel/Icon: sprite Y", p.screen);
        }
    }

    [Fact]
    public void LockedCareerIsBoughtOnlyWithEnoughGold()
    {
        using (Play p = toModes())
        {
            p.run("key Return", "wait 2");
            // Gold is set after the character panel opens, just below what the next unlock needs.
            Bag.gold = 499;
            p.run("key LeftArrow", "wait 0.5", "click UIContainer/MessagePanel/ConfirmButton", "wait 0.5");
            Assert.Contains("金币不足", p.screen);
            // Cancelling the shortage message leaves gold and open_careers unchanged and the flag
            // on the first character.
            p.run("click UIContainer/MessagePanel/CancelButton", "wait 0.5");
            Assert.Equal(499, Bag.gold);
            Assert.Equal(0, Bag.open_careers);
            Assert.Contains("CharacterListItem00/PlayerFlag", p.screen);
            p.run("key RightArrow", "wait 0.5", "key Return", "wait 1");
            Assert.Contains("金币不足", p.screen);
            // Return on the shortage message opens the shop. Escape comes back to the character
            // panel with the model at unit scale and the actionCounter invoke still scheduled.
            p.run("key Return", "wait 1");
            Assert.True(p.open("ShopPanel"));
            p.run("key Escape", "wait 1.5");
            Assert.False(p.open("ShopPanel"));
            Assert.True(p.open("SelectCharacterPanel"));
            Assert.Equal(Vector3.one, Play.at("Model/Player").transform.localScale);
            Assert.True(SelectCharacterPanel1PPanel.instance.IsInvoking("actionCounter"));

            // With 600 gold, the unlock leaves 100, so it cost 500. The second career is opened
            // and chosen.
            Bag.gold = 600;
            p.run("key RightArrow", "wait 0.5", "click UIContainer/MessagePanel/ConfirmButton", "wait 1.5");
            Assert.Equal(100, Bag.gold);
            Assert.Equal(2, Bag.open_careers);
            Assert.Contains("CharacterListItem01/PlayerFlag", p.screen);
            Assert.Equal(2, Game.player.getVocation());

            // After a restart, moving to that career asks for nothing and gold stays at 100, so
            // the purchase was saved.
            p.start();
            p.run("wait 3", "key Return", "wait 2", "key Return", "wait 2", "key RightArrow", "wait 0.5");
            Assert.False(p.open("MessagePanel"));
            Assert.Equal(100, Bag.gold);
        }
    }

    [Fact]
    public void CounterEntersCopySelectByItself()
    {
        using (Play p = toModes())
        {
            // With no key pressed, the label counts down to "01" and the copy selection scene
            // loads by itself about 2.5 seconds later.
            p.run("key Return", "wait 2", "wait 14");
            Assert.Contains("NoLabel: label \"01\"", p.screen);
            p.run("wait 2.5");
            Assert.Equal("SelectCopyScene", Application.loadedLevelName);
        }
    }

    [Fact]
    public void TwoPlayerPickerWrapsBothFlags()
    {
        using (Play p = toModes())
        {
            // A opens the two-player picker and both players confirm. Player 1 ends on career 2
            // and player 2 on career 1, shown by flags on items 01 and 00.
            p.run("key Return", "wait 2", "key A", "wait 1", "key LeftArrow", "wait 0.3", "key K", "wait 0.3", "key K", "wait 1.5");
            Assert.Contains("CharacterListItem01/PlayerFlag1", p.screen);
            Assert.Contains("CharacterListItem00/PlayerFlag2", p.screen);
            Assert.Equal(GamePlayerType.P2, Game.playerType);
            Assert.Equal(2, Game.player.getVocation());
            Assert.Equal(1, Game.player2.getVocation());
            p.run("key Return", "wait 2");
            Assert.Equal("SelectCopyScene", Application.loadedLevelName);
        }
    }

    [Fact]
    public void CopySelectStopsAtTheEndsAndEntersTheChosenCopy()
    {
        using (Play p = toModes())
        {
            // LeftArrow on the first copy does not wrap and still shows its name. Three RightArrow
            // presses then reach the last copy.
            p.run("key Return", "wait 2", "key Return", "wait 2", "wait 1", "key LeftArrow", "wait 1.5");
            Assert.Contains("NameLabel/Value: label \"密林\"", p.screen);
            for (int i = 0; i < 3; i++) p.run("key RightArrow", "wait 1.5");
            Assert.Contains("NameLabel/Value: label \"魔王城\"", p.screen);
            p.run("key Return", "wait 2");
            // Entering the last copy sets tollgate "3", stage 301 and EnterCopy as the loading
            // type.
            Assert.Equal("3", LoadingPanel.tollgate.id);
            Assert.Equal(301, LoadingPanel.tollgateStage.id);
            Assert.Equal(LoadingEventType.EnterCopy, LoadingPanel.type);
        }
    }
}
