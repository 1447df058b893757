/*
 * These tests play the shop from the main menu as a newly created account. They cover buying gold
 * and reward boxes with diamonds, opening boxes, and the real-money flows through Unity
 * Purchasing. Each test signs in a fresh GUID-based account, creates it through the nickname
 * popup, then acts by tapping buttons and calling their handlers. Several tests sign in again and
 * check the reloaded user, so a change must have reached the server and not just memory. Shows
 * compares the newest PopupCommonNotice text with the first localized string for a key.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    // A new account, signed in through LoginScene and arrived in the main menu.
    static UserInfo NewUser(out string googleId)
    {
        // The id is "g-" plus 8 hex digits. Substring(2, 6) takes 6 of them for a nickname of the
        // form "Shop…".
        googleId = "g-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Game.SignIn(googleId);
        Assert.True(Game.Until(() => GameObject.Find("PopupNickName") != null));
        Game.Run("type LabelNickName Shop" + googleId.Substring(2, 6), "call PopupNickname.CreateAccountBtnClick");
        return Arrive();
    }

    static UserInfo Arrive()
    {
        // This is shared by the first login and later re-sign-ins: it waits for Mainmenu, then 0.1
        // s, before handing back DB.Instance.USER.
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu"));
        Game.Run("wait 0.1");
        return DB.Instance.USER;
    }

    static PopupCommonNotice Notice()
    {
        // The last notice found is treated as the newest one; null means no notice is open.
        return UnityEngine.Object.FindObjectsOfType<PopupCommonNotice>().LastOrDefault();
    }

    static bool Shows(string key)
    {
        return Notice() != null && Notice().LabelDescript.text == Localization.dictionary[key][0];
    }

    static RewardBoxIcon Box(int number)
    {
        return GameObject.Find("RewardBox" + number).GetComponent<RewardBoxIcon>();
    }

    [Fact]
    public void GoldForDiamondsIsSavedAndTooFewDiamondsBuyNothing()
    {
        string id;
        UserInfo user = NewUser(out id);
        user.UserHaveProperty.UserDiamond = 500;
        // With 500 diamonds, the confirm text must name a cost of 450. After buying, 50 diamonds
        // are left and gold is 11000, the new account's 1000 plus 10000.
        Game.Run("tap ShopGold10000");
        Assert.Contains("450", Game.Find<PopupCommonNotice2>().LabelDescript.text);
        Game.Run("call PopupCommonNotice2.ClickBtnYes");
        Assert.True(Game.Until(() => Shows("PurchaseOk")));
        yWaveSettingMenu wave = Game.Find<yWaveSettingMenu>();
        Assert.Equal(new[] { "50", "11000" }, new[] { wave.LabelDiamond.text, wave.LabelGold.text });

        // A second attempt with only 50 diamonds must show NotDiamonds and leave both labels as
        // they were.
        Game.Run("call PopupCommonNotice.ClickDone", "wait 0.1", "tap ShopGold10000", "call PopupCommonNotice2.ClickBtnYes");
        Assert.True(Shows("NotDiamonds"));
        Assert.Equal(new[] { "50", "11000" }, new[] { wave.LabelDiamond.text, wave.LabelGold.text });

        // Signing in again reloads the user, proving the purchase was saved.
        Game.SignIn(id);
        user = Arrive();
        Assert.Equal(50, user.UserHaveProperty.UserDiamond);
        Assert.Equal(11000, user.UserHaveProperty.UserGold);
        Game.NoErrorsFrom("ShopGold");
    }

    [Fact]
    public void TenBoxesForDiamondsGoToTheirIcon()
    {
        string id;
        UserInfo user = NewUser(out id);
        // 300 diamonds buy exactly 10 normal boxes and leave 0. The count of 10 must show on
        // RewardBox1, and its open button must switch to the open-10 sprite.
        user.UserHaveProperty.UserDiamond = 300;
        Game.Run("tap ShopBoxNormal", "call PopupCommonNotice2.ClickBtnYes");
        Assert.True(Game.Until(() => Shows("PurchaseOk")));
        Assert.Equal(0, user.UserHaveProperty.UserDiamond);
        Assert.Equal(10, user.UserHaveRewardBoxCnt.NormalBoxCnt);
        Assert.Equal(10, Box(1).RewardBoxCnt);
        Assert.Contains("RewardBox1/LabelRewardBoxCnt: 10", Game.Screen());
        Assert.Contains("RewardBoxOpen1/SpriteRewardOpenBtn [ui_btn_open10]", Game.Screen());
        Game.NoErrorsFrom("ShopBox");
    }

    [Fact]
    public void OpenedBoxGivesUnitsAndCurrenciesAndIsRefusedWithoutBoxOrSlot()
    {
        string id;
        UserInfo user = NewUser(out id);
        // One box is set both in the user data and on the icon, so the open button has something
        // to open.
        user.UserHaveRewardBoxCnt.NormalBoxCnt = Box(1).RewardBoxCnt = 1;
        int units = user.UserHaveMonsterList.MonsterList.Count;
        Game.Run("tap RewardBoxOpen1");
        Assert.True(Game.Until(() => GameObject.Find("PopupGetRewardBox") != null));
        Assert.Equal(0, user.UserHaveRewardBoxCnt.NormalBoxCnt);
        // Gold starts at 1000, so the range allows a reward of 100 to 300, plus 10 to 30 soul
        // stones. Each new unit must be level 1 and listed in the wave menu's RestMonsterList.
        Assert.InRange(user.UserHaveProperty.UserGold, 1100, 1300);
        Assert.InRange(user.UserHaveProperty.UserSoulStone, 10, 30);
        HaveMonster[] got = user.UserHaveMonsterList.MonsterList.Skip(units).ToArray();
        Assert.NotEmpty(got);
        Assert.All(got, m => Assert.True(m.MonsterLv == 1 && Game.Find<yWaveSettingMenu>().RestMonsterList.Contains(m)));
        // The reward label must show the gold gained, the current gold minus the starting 1000.
        Assert.Contains("PopupGetRewardBox/RewardItemParentObj/PropertyReward(Clone)/LabelReward: " + (user.UserHaveProperty.UserGold - 1000), Game.Screen());
        int steps = 0;
        // This counts Ok clicks until the popup closes. The test expects two steps plus one per
        // unit received.
        for (; GameObject.Find("PopupGetRewardBox") != null; steps++)
            Game.Run("call PopupGetRewardBox.ClickGetRewardOk");
        Assert.Equal(2 + got.Length, steps);

        // With no boxes left, a tap must open nothing and add no units.
        Game.Run("tap RewardBoxOpen1", "wait 0.5");
        Assert.Equal(units + got.Length, user.UserHaveMonsterList.MonsterList.Count);
        Assert.Null(GameObject.Find("PopupGetRewardBox"));
        // The slots are set to exactly the units held, so a tap must be refused with
        // NotEnoughSlot.
        user.UserHaveProperty.UserMaxMonCnt = units + got.Length;
        Game.Run("tap RewardBoxOpen1");
        Assert.True(Shows("NotEnoughSlot"));

        Game.SignIn(id);
        user = Arrive();
        Assert.Equal(units + got.Length, user.UserHaveMonsterList.MonsterList.Count);
        Assert.Equal("0", Box(1).LabelRewardBoxCnt.text);
        Game.NoErrorsFrom("RewardBox");
    }

    [Fact]
    public void UnpaidPurchaseGrantsNothing()
    {
        string id;
        UserInfo user = NewUser(out id);
        // The confirm popup must show the localized price. With no purchase completed after Yes,
        // no diamonds arrive and no notice appears.
        Game.Run("call ShopSettingMenu.StartBuyGameDiamond600");
        Assert.Contains(Localization.dictionary["PriceDiamond600"][0], Game.Find<PopupCommonNotice2>().LabelDescript.text);
        Game.Run("call PopupCommonNotice2.ClickBtnYes", "wait 1");
        Assert.Equal(0, user.UserHaveProperty.UserDiamond);
        Assert.Null(Notice());
        Game.NoErrorsFrom("ShopSettingMenu");
    }

    [Fact]
    public void PaidStarterPackIsGrantedOnceAndKeptSold()
    {
        string id;
        UserInfo user = NewUser(out id);
        int units = user.UserHaveMonsterList.MonsterList.Count;
        Game.Run("call ShopSettingMenu.StartBuyStarterPackageA", "call PopupCommonNotice2.ClickBtnYes");
        // This completes the store purchase of product "starterpack_a", which must report
        // Complete.
        Assert.Equal(PurchaseProcessingResult.Complete, UnityPurchasing.TestCompletePurchase("starterpack_a"));
        Assert.True(Game.Until(() => Notice() != null && Notice().LabelName.text == Localization.dictionary["THANKYOU"][0]));
        // The pack is expected to give 6000 gold, 10000 soul stones, 10 boxes on icon 3 and one
        // S-rank DEFENDER appended to the unit list. Its offer must then show as sold out.
        Assert.Equal(new[] { 6000, 10000, 10 }, new[] { user.UserHaveProperty.UserGold, user.UserHaveProperty.UserSoulStone, Box(3).RewardBoxCnt });
        HaveMonster hero = user.UserHaveMonsterList.MonsterList.Last();
        Assert.Equal(new object[] { units + 1, (int)UNITCODE.DEFENDER, "S" }, new object[] { user.UserHaveMonsterList.MonsterList.Count, hero.MonsterCode, hero.MonsterRank });
        Assert.NotNull(GameObject.Find("SoldOutImgObjStarterA"));

        // After re-sign-in, the sold-out mark must remain, and starting the purchase again must
        // open no confirm popup.
        Game.SignIn(id);
        user = Arrive();
        Assert.Equal(6000, user.UserHaveProperty.UserGold);
        Assert.NotNull(GameObject.Find("SoldOutImgObjStarterA"));
        Game.Run("call ShopSettingMenu.StartBuyStarterPackageA");
        Assert.Null(Game.Find<PopupCommonNotice2>());
        Game.NoErrorsFrom("ShopSettingMenu");
    }
}
