/*
 * Shop tests, each opened through toShop with a chosen gold amount. They buy items by count, buy,
 * wear and upgrade equipment, and use the gold page, then check Bag state and label text found
 * through the label helper. A restart with p.start() shows what was saved.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    const string list = "UIContainer/ShopPanel/ShopPanel/Panel/ShopList/";

    /// <summary>
    /// Gold is set before A opens the shop, so the shop shows that amount from the start.
    /// </summary>
    static Play toShop(int gold)
    {
        Play p = new Play().run("wait 3", "key Return", "wait 2");
        Bag.gold = gold;
        return p.run("key A", "wait 1");
    }

    /// <summary>
    /// The path is relative to UIContainer.
    /// </summary>
    static UILabel label(string path) { return Play.at("UIContainer/" + path).GetComponent<UILabel>(); }

    [Fact]
    public void ItemsAreBoughtByTheClampedCount()
    {
        using (Play p = toShop(100))
        {
            // Typing 250 leaves "100" in the count field.
            p.run("key RightArrow", "wait 0.3", "key Return", "wait 0.5", "type UIContainer/ShopBuyCountPanel/Input 250");
            Assert.Contains("Input: input \"100\"", p.screen);
            // The field is cleared and set to 4, then cancelled, which leaves gold unchanged.
            p.run("type UIContainer/ShopBuyCountPanel/Input ", "type UIContainer/ShopBuyCountPanel/Input 4");
            p.run("click UIContainer/ShopBuyCountPanel/CancelButton", "wait 0.5");
            Assert.Equal(100, Bag.gold);
            // Four items cost 40 gold, 100 → 60, so each costs 10. Clicking the Mp item in the bag
            // opens the same count panel and buys one more, 60 → 50.
            p.run("key Return", "wait 0.5", "type UIContainer/ShopBuyCountPanel/Input 4", "key RightArrow", "wait 0.3",
                "click UIContainer/ShopBuyCountPanel/ConfirmButton", "wait 0.5");
            Assert.Equal(60, Bag.gold);
            Assert.Equal(4, Bag.findByType(ItemType.Mp).count);
            Assert.Contains("Bag/BagList/Item02/Label: label \"x4\"", p.screen);
            Assert.Contains("GoldLabel/Value: label \"60\"", p.screen);
            p.run("click UIContainer/ShopPanel/Bag/BagList/Item02", "wait 0.5", "type UIContainer/ShopBuyCountPanel/Input 1", "click UIContainer/ShopBuyCountPanel/ConfirmButton", "wait 0.5");
            Assert.Equal(5, Bag.findByType(ItemType.Mp).count);

            // Seven more would cost 70 with 50 left. Confirming the shortage message switches the
            // shop to its gold tab, Flag3, and the count stays 5.
            p.run("key Return", "wait 0.5", "type UIContainer/ShopBuyCountPanel/Input 7", "click UIContainer/ShopBuyCountPanel/ConfirmButton", "wait 0.5");
            Assert.Contains("金币不足，请充值", p.screen);
            p.run("click UIContainer/MessagePanel/ConfirmButton", "wait 0.5");
            Assert.Contains("TitleLabel/Grid/Flag3: label \"金币\", toggle on", p.screen);
            Assert.Equal(5, Bag.findByType(ItemType.Mp).count);

            p.run("key Escape", "wait 0.5");
            Assert.True(p.open("ModePanel"));
            // The restart shows 50 gold and five items, so both purchases were saved.
            p.start();
            p.run("wait 3");
            Assert.Equal(50, Bag.gold);
            Assert.Equal(5, Bag.findByType(ItemType.Mp).count);
        }
    }

    [Fact]
    public void EquipmentIsBoughtWornAndOccupied()
    {
        using (Play p = toShop(600))
        {
            // The equipment tab's first item costs 200, 600 → 400. Wearing it through Option01
            // sets the status to worn, attack to 120, and adds a weapon object to the model.
            p.run("click UIContainer/ShopPanel/TitleLabel/Grid/Flag2", "wait 1.5", "key Return", "wait 0.5",
                "click UIContainer/MessagePanel/ConfirmButton", "wait 0.5");
            Assert.Equal(400, Bag.gold);
            Assert.Equal("[5555ee]未装备[-]", label("ShopPanel/ShopPanel/Panel/ShopList/Item01/Status").text);
            p.run("key Return", "wait 0.5", "click UIContainer/EquipMenuPanel/Grid/Option01", "wait 0.5");
            Assert.Equal("[44ee44]已装备[-]", label("ShopPanel/ShopPanel/Panel/ShopList/Item01/Status").text);
            Assert.Equal("120", label("ShopPanel/CharacterPanel/AttackValue").text);
            Assert.NotNull(Play.at("Model3/Player/body/weapon"));

            // A second item is bought and its menu opened. Option02 is grey and opens no upgrade
            // panel; Option01 wears it and adds body_buff to the model.
            p.run("key RightArrow", "wait 0.5", "key Return", "wait 0.5", "click UIContainer/MessagePanel/ConfirmButton", "wait 0.5",
                "key Return", "wait 0.5");
            Assert.Equal(Color.gray, label("EquipMenuPanel/Grid/Option02/Label").color);
            p.run("click UIContainer/EquipMenuPanel/Grid/Option02", "wait 0.5");
            Assert.False(p.open("QiangHuaPanel"));
            p.run("click UIContainer/EquipMenuPanel/Grid/Option01", "wait 0.5");
            Assert.NotNull(Play.at("Model3/Player/body_buff"));

            // The list for the other career shows item 02 as occupied. Wearing it shows the
            // occupied message and leaves equip_vocation at 1.
            p.run("click UIContainer/ShopPanel/SwitchTitle", "wait 1.5");
            Assert.Equal("[222222]已占用[-]", label("ShopPanel/ShopPanel/Panel/ShopList/Item02/Status").text);
            p.run("key Return", "wait 0.5", "click UIContainer/EquipMenuPanel/Grid/Option01", "wait 0.5");
            Assert.Contains("已被占用，请先卸下", p.screen);
            Assert.Equal(1, Bag.findEquipById("11").equip_vocation);
        }
    }

    [Fact]
    public void UpgradeTakesGoldAndStopsAtLevelTen()
    {
        using (Play p = toShop(200))
        {
            // The 200 gold is spent on the item before its upgrade panel opens, showing +20 now,
            // +40 next and 100%.
            p.run("click UIContainer/ShopPanel/TitleLabel/Grid/Flag2", "wait 1.5", "key Return", "wait 0.5",
                "click UIContainer/MessagePanel/ConfirmButton", "wait 0.5", "key Return", "wait 0.5",
                "click UIContainer/EquipMenuPanel/Grid/Option02", "wait 0.5");
            Assert.Equal("+20", label("QiangHuaPanel/Panel1/Attribute/Value").text);
            Assert.Equal("+40", label("QiangHuaPanel/Panel2/Attribute/Value").text);
            Assert.Equal("100%", label("QiangHuaPanel/Ratio/Value").text);
            p.run("click UIContainer/QiangHuaPanel/QiangHuaButton", "wait 0.2");
            Assert.Equal(Color.red, label("QiangHuaPanel/TipsPanel/Label").color);
            Assert.Equal(1, Bag.findEquipById("1").qianghua);

            // With 8 gold, the next upgrade reaches level 2, leaves 0 gold and turns the tip
            // green.
            Bag.gold = 8;
            p.run("click UIContainer/QiangHuaPanel/QiangHuaButton", "wait 0.2");
            Assert.Equal(Color.green, label("QiangHuaPanel/TipsPanel/Label").color);
            Assert.Equal(2, Bag.findEquipById("1").qianghua);
            Assert.Equal(0, Bag.gold);

            // From level 9 with a fixed seed, upgrades repeat until level 10. At 10 the button is
            // hidden and the list shows "+10".
            Bag.findEquipById("1").qianghua = 9;
            Bag.gold = 1000;
            Random.seed = 3;
            while (Bag.findEquipById("1").qianghua < 10) p.run("click UIContainer/QiangHuaPanel/QiangHuaButton", "wait 0.2");
            Assert.False(Play.at("UIContainer/QiangHuaPanel/QiangHuaButton").activeSelf);
            p.run("click UIContainer/QiangHuaPanel/CloseButton", "wait 0.5");
            Assert.Equal("+10", label("ShopPanel/ShopPanel/Panel/ShopList/Item01/QiangHua").text);
        }
    }

    [Fact]
    public void GoldPageAnswersUnpaidUnlessTheTestPays()
    {
        using (Play p = toShop(0))
        {
            // An unpaid purchase shows the failure message with no cancel button and adds no gold.
            p.run("click UIContainer/ShopPanel/TitleLabel/Grid/Flag3", "wait 0.5", "key Return", "wait 0.5");
            Assert.Contains("支付失败", p.screen);
            Assert.False(Play.at("UIContainer/MessagePanel/CancelButton").activeSelf);
            p.run("click UIContainer/MessagePanel/ConfirmButton", "wait 0.5");
            Assert.Equal(0, Bag.gold);
            // After answerNextPaid, the same purchase adds 100 gold and shows the success message.
            SDK.answerNextPaid();
            p.run("key Return", "wait 0.5");
            Assert.Equal(100, Bag.gold);
            Assert.Contains("成功", p.screen);
        }
    }
}
