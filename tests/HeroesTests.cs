// The main menu as a signed-in user plays it: the tabs, the Heroes tab's decks, upgrade and decomposition, the hero
// book, the options and the tutorials.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test signs in a brand-new account, so a row saved by one test never meets another's; the
/// helpers below read the same DB.Instance.USER that the menu changes.
/// </summary>
public class HeroesTests
{
    // A first sign-in through the login scene, up to the main menu (its decks are built a second later).
    static UserInfo SignInToMenu()
    {
        // An 8-hex-digit nickname from a new Guid also goes into the account id, so each call is a
        // first sign-in and the nickname popup appears.
        string nick = "M" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Game.SignIn("menu-" + nick);
        Assert.True(Game.Until(() => GameObject.Find("PopupNickName") != null));
        Game.Run("type LabelNickName " + nick, "call PopupNickname.CreateAccountBtnClick");
        // Account creation and the scene change may take up to 20 seconds of game time, which is
        // 600 frames.
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu", 20f));
        return DB.Instance.USER;
    }

    static yWaveSettingMenu Heroes()
    {
        // Waits for the menu's PlAY state before tapping the tab, so that the decks exist when the
        // test reads them.
        yWaveSettingMenu menu = Game.Find<yWaveSettingMenu>();
        Assert.True(Game.Until(() => menu.MyState == yWaveSettingMenu.WAVESETTINGSTATE.PlAY));
        Game.Run("tap BtnHeroes");
        return menu;
    }

    static void Own(UserInfo user, UNITCODE code)
    {
        // The unique number is the account id followed by the counter, post-incremented so that
        // units owned one after another differ: with the counter at 3 a unit gets the id plus "3"
        // and the next the id plus "4". Each unit is rank D.
        user.UserHaveMonsterList.MonsterList.Add(COMMON.UnitCodeToMonsterdata(code, "D", user.UserGoogleId + user.UserMonsterUniqueNumCnt++));
    }

    static string Unique(UserInfo user, int slot, int deck = 0)
    {
        // An empty slot holds the unique number "NoNumber".
        return user.UserWaveDeckList.WaveDeckAll[deck].WaveList[slot].Monster.MonsterUniqueNum;
    }

    static string Notice()
    {
        // The newest notice popup is read and then closed; with none open the result is null,
        // which the deck test takes as "accepted".
        PopupCommonNotice notice = UnityEngine.Object.FindObjectsOfType<PopupCommonNotice>().LastOrDefault();
        string text = notice == null ? null : notice.LabelDescript.text;
        if (notice != null)
            notice.ClickDone();
        // Gives the close a moment to take effect before the next command.
        Game.Run("wait 0.1");
        return text;
    }

    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    // The user's row as DynamoDB holds it once the saves have gone out.
    static UserInfo Saved(UserInfo user)
    {
        // Reloaded resets the engine, so after Saved the menu is gone and a test must sign in
        // again to keep playing.
        Assert.True(Game.Until(() => !DB.Instance.AWSDDB.isSaving));
        return Game.Reloaded(user.UserGoogleId);
    }

    // Some inactive object under the UI root, as a button or another menu would open it.
    static GameObject Closed(string path)
    {
        // transform.Find reaches inactive children, which GameObject.Find skips.
        return GameObject.Find("UI Root").transform.Find(path).gameObject;
    }

    [Fact]
    public void TabsSwitchThePanelASwipeSnapsAndBackClosesThePopupOrAsksToQuit()
    {
        SignInToMenu();
        yWaveSettingMenu menu = Heroes();
        yPanelCtrl panel = Game.Find<yPanelCtrl>();
        // Unpaced, because these swipes wait on game time only.
        Game.Unpaced(() =>
        {
            Game.Run("wait 3");
            // The panel sits at x -1280 on the wave tab; a drag to -1500 and a snap carry it to
            // -2560, the battle tab, and UserNowNemu follows.
            Assert.Equal(-1280f, panel.transform.localPosition.x);
            Assert.Equal(NOWMENU.WAVE, DB.Instance.USER.UserNowNemu);
            Assert.Equal("ui_txt_cost", GameObject.Find("SpriteIAC").GetComponent<UISprite>().spriteName);

            Game.Run("call yPanelCtrl.UpdatePosition -1500", "wait 3", "tap ScrollSnap", "wait 3");
            Assert.Equal(-2560f, panel.transform.localPosition.x);
            Assert.Equal(NOWMENU.BATTLE, DB.Instance.USER.UserNowNemu);
        });

        // Escape with the unit panel open closes only that panel; the next Escape opens the quit
        // prompt, and a third closes it.
        Game.Run("tap BtnHeroes", "tap UnitInventoryGrid/Knight", "key Escape", "wait 0.1");
        Assert.False(menu.SelectUseMonsterObj.activeSelf);
        Assert.Null(GameObject.Find("PopupExit"));
        Game.Run("key Escape", "wait 0.1");
        Assert.Equal("Quit Battle King?", Text("PopupExit/LabelExit"));
        Game.Run("key Escape", "wait 0.1");
        Assert.Null(GameObject.Find("PopupExit"));
        Game.NoErrorsFrom("yTopmenuPostion");
    }

    [Fact]
    public void DeckTakesMovesAndRemovesUnitsAndTimersAndIsSavedOnLeavingTheTab()
    {
        UserInfo user = SignInToMenu();
        yWaveSettingMenu menu = Heroes();
        // Index 2 of the starting units is the Knight; index 0 is the Defender, which goes into
        // slot 1 below.
        string knight = user.UserHaveMonsterList.MonsterList[2].MonsterUniqueNum;
        Assert.Equal("LV 1", Text("UnitInventoryGrid/Knight/MyLevelLabel"));

        // Placing the Knight takes it out of the inventory grid, and the cost viewer then reads 4
        // of 15.
        Game.Run("tap UnitInventoryGrid/Knight", "call SelectUseIcon.ClickUseButton", "tap Socet0");
        Assert.Equal(knight, Unique(user, 0));
        Assert.Equal("LV 1", Text("Socet0/Knight/MyLevelLabel"));
        Assert.Null(GameObject.Find("UnitInventoryGrid/Knight"));
        Assert.Equal("4 / 15", menu.CostViewer.text);

        // Moving to slot 3 leaves slot 0 BLANK, with its empty-slot button back.
        Game.Run("tap Socet0/Knight", "call yIconSubMenu.OnMove", "tap Socet3");
        Assert.Equal(knight, Unique(user, 3));
        Assert.Equal((int)UNITCODE.BLANK, user.UserWaveDeckList.WaveDeckAll[0].WaveList[0].Monster.MonsterCode);
        Assert.NotNull(GameObject.Find("Socet0/BtnSocet0"));

        // Tapping empty slot 5 puts a timer there; two pluses and a minus leave its delay, stored
        // as MonsterLv, at 2.
        Game.Run("tap Socet5", "call SelectTimer.PlusDelayTime", "call SelectTimer.PlusDelayTime", "call SelectTimer.MinusDelayTime");
        Assert.Equal((int)UNITCODE.TIMER, user.UserWaveDeckList.WaveDeckAll[0].WaveList[5].Monster.MonsterCode);
        Assert.Equal(2, user.UserWaveDeckList.WaveDeckAll[0].WaveList[5].Monster.MonsterLv);
        Assert.Equal("2", Text("Socet5/Timer/MyLevelLabel"));

        // Removing sends the Knight back, so the rest list again holds three units.
        Game.Run("tap Socet3/Knight", "call yIconSubMenu.OnRemove", "wait 0.1");
        Assert.Equal("NoNumber", Unique(user, 3));
        Assert.Equal(3, menu.RestMonsterList.Count);
        Game.Run("tap UnitInventoryGrid/Defender", "call SelectUseIcon.ClickUseButton", "tap Socet1");
        // A deck change sets ChangeDeckExist to OK; leaving the tab saves the deck and sets it
        // back to NO.
        Assert.Equal("OK", PlayerPrefs.GetString("ChangeDeckExist"));

        Game.Run("tap BtnBattle");
        Assert.True(Game.Until(() => PlayerPrefs.GetString("ChangeDeckExist") == "NO"));
        UserInfo saved = Saved(user);
        // The reloaded row must show the Defender in slot 1, the timer at 2 and slot 3 empty.
        Assert.Equal(user.UserHaveMonsterList.MonsterList[0].MonsterUniqueNum, Unique(saved, 1));
        Assert.Equal(2, saved.UserWaveDeckList.WaveDeckAll[0].WaveList[5].Monster.MonsterLv);
        Assert.Equal("NoNumber", Unique(saved, 3));

        // At the next start, a deck unit's first tap opens its sub menu.
        Game.SignIn(user.UserGoogleId);
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu", 20f));
        Heroes();
        // The sign-in reloads the row, so Socet1 is built from the saved deck.
        Game.Run("tap Socet1/Defender");
        Assert.NotNull(GameObject.Find("IconSubMenu"));
    }

    [Fact]
    public void DeckRefusesASecondArtifactTheSameUniqueAndOverCost()
    {
        UserInfo user = SignInToMenu();
        Own(user, UNITCODE.GABRIEL);
        Own(user, UNITCODE.MANTICORE);
        Own(user, UNITCODE.AVENGER);
        Own(user, UNITCODE.AVENGER);
        yWaveSettingMenu menu = Heroes();
        // Slot i gets units[i], so the five units go to sockets 0 to 4 in order.
        UNITCODE[] units = { UNITCODE.GABRIEL, UNITCODE.MANTICORE, UNITCODE.AVENGER, UNITCODE.AVENGER, UNITCODE.KNIGHT };
        string[] refusals = new string[units.Length];
        for (int i = 0; i < units.Length; i++)
        {
            Game.Run("tap UnitInventoryGrid/" + COMMON.UnitCodeToName(units[i]), "call SelectUseIcon.ClickUseButton", "tap Socet" + i);
            refusals[i] = Notice();
        }
        // Null means accepted. Gabriel and the first Avenger go in; Manticore is refused as a
        // second artifact and the second Avenger as a duplicate unique. The Knight is refused for
        // cost: Gabriel's 8 and the Avenger bring the deck to 13, and the Knight's 4 would make
        // 17, over the cap of 15.
        Assert.Equal(new[] { null, Localization.dictionary["OnlyArtifact"][0], null, Localization.dictionary["OnlyUnique"][0], Localization.dictionary["OverCost"][0] }, refusals);
        Assert.Equal(13, menu.CurrentCost);
        // Every refused slot stays BLANK.
        Assert.Equal(new[] { (int)UNITCODE.GABRIEL, (int)UNITCODE.BLANK, (int)UNITCODE.AVENGER, (int)UNITCODE.BLANK, (int)UNITCODE.BLANK },
            user.UserWaveDeckList.WaveDeckAll[0].WaveList.Take(5).Select(d => d.Monster.MonsterCode));
    }

    [Fact]
    public void DecksSwitchSortAndReleaseAUnitFromEveryDeck()
    {
        UserInfo user = SignInToMenu();
        yWaveSettingMenu menu = Heroes();
        Game.Run("tap UnitInventoryGrid/Defender", "call SelectUseIcon.ClickUseButton", "tap Socet0");
        // SetWaveEndless switches to deck index 1 and stores it in LAST_SET_WAVE; the grid shows
        // all three starting units again, with the Defender marked by IndeckTicker1 for sitting in
        // another deck.
        Game.Run("call yWaveSettingMenu.SetWaveEndless", "wait 0.1");
        Assert.Equal(1, user.UserCurrentSettingWaveNum);
        Assert.Equal(1, PlayerPrefs.GetInt("LAST_SET_WAVE"));
        Assert.Equal(3, menu.UnitInventoryGrid.transform.childCount);
        Assert.True(GameObject.Find("UnitInventoryGrid/Defender/IndeckTicker1") != null);
        Game.Run("tap UnitInventoryGrid/Defender", "call SelectUseIcon.ClickUseButton", "tap Socet2");
        // The same unit may sit in two decks: slot 2 of deck 1 holds the unique number from slot 0
        // of deck 0.
        Assert.Equal(Unique(user, 0, 0), Unique(user, 2, 1));

        // Sorting by cost stores 2 in LAST_SET_SORT; with the Defender in this deck, the grid
        // orders Knight before Archer by x.
        Game.Run("call yWaveSettingMenu.SortRestUnits");
        Assert.Equal("COST", menu.LabelSortUnit.text);
        Assert.Equal(2, PlayerPrefs.GetInt("LAST_SET_SORT"));
        Assert.Equal(new[] { "Knight", "Archer" }, menu.UnitInventoryGrid.transform.Cast<Transform>().OrderBy(t => t.localPosition.x).Select(t => t.name));

        // Release all clears the unit from both decks and returns it to the rest list.
        Game.Run("tap Socet2/Defender", "call SelectUseIcon.ClickReleaseAllButton", "wait 0.1");
        Assert.Equal("NoNumber", Unique(user, 2, 1));
        Assert.Equal("NoNumber", Unique(user, 0, 0));
        Assert.Equal(3, menu.RestMonsterList.Count);
        // Back on the PvP deck, slot 0 no longer shows the Defender.
        Game.Run("call yWaveSettingMenu.SetWavePVP", "wait 0.1");
        Assert.Null(GameObject.Find("Socet0/Defender"));
        Game.NoErrorsFrom("yWaveSettingMenu");
    }

    [Fact]
    public void UpgradeSpendsGoldAndSoulStonesRaisesTheLevelEverywhereAndRefusesWhenShortOrAtMax()
    {
        UserInfo user = SignInToMenu();
        // 100 soul stones pay for the first two upgrades but not the third.
        user.UserHaveProperty.UserSoulStone = 100;
        yWaveSettingMenu menu = Heroes();
        Game.Run("tap UnitInventoryGrid/Knight", "call SelectUseIcon.ClickUseButton", "tap Socet0", "tap Socet0/Knight");
        // The first upgrade goes through a yes/no popup. It raises the level in both the owned
        // list and the deck, the slot, panel and top-menu labels follow, and soul stones drop from
        // 100 to 70.
        Game.Run("call SelectUseIcon.ClickUpgradeButton", "wait 0.1", "call PopupCommonNoticeP2.ClickBtnYes");
        Assert.Equal(2, user.UserHaveMonsterList.MonsterList[2].MonsterLv);
        Assert.Equal(2, user.UserWaveDeckList.WaveDeckAll[0].WaveList[0].Monster.MonsterLv);
        Assert.Equal("LV 2", Text("Socet0/Knight/MyLevelLabel"));
        Assert.Equal("LV 2", Text("SelectUseIcon/MyLevelLabel"));
        Assert.Equal("900", Text("TopMenu/LabelGold"));
        Assert.Equal("70", Text("TopMenu/LabelSoulStone"));
        // Waits for that save before the next upgrade starts another.
        Assert.True(Game.Until(() => !DB.Instance.AWSDDB.isSaving));

        // From the info popup, the upgrade raises the deck's copy and the panel label to level 3.
        Game.Run("call yIconSubMenu.OnInfo", "call PopupMonsterInfo.ClickUpgradeButton");
        Assert.Equal(3, user.UserWaveDeckList.WaveDeckAll[0].WaveList[0].Monster.MonsterLv);
        Assert.Equal("LV 3", Text("SelectUseIcon/MyLevelLabel"));
        Game.NoErrorsFrom("yWaveSettingMenu");

        Game.Run("call PopupMonsterInfo.ClickUpgradeButton");
        // The third upgrade is refused for lack of resources.
        Assert.Equal(Localization.dictionary["NotEnough"][0], Notice());
        user.UserHaveProperty.UserSoulStone = user.UserHaveProperty.UserGold = 1000000;
        // With plenty of resources, a unit at the Normal max level is refused with MaxLevel
        // instead.
        user.UserHaveMonsterList.MonsterList[2].MonsterLv = COMMON.GetGradeMaxLevel("Normal");
        Game.Run("call PopupMonsterInfo.ClickUpgradeButton");
        Assert.Equal(Localization.dictionary["MaxLevel"][0], Notice());
        user.UserHaveMonsterList.MonsterList[2].MonsterLv = 3;
        // The level is set back to 3, and the stored row must also read 3.
        Assert.Equal(3, Saved(user).UserHaveMonsterList.MonsterList[2].MonsterLv);
    }

    [Fact]
    public void DecompositionCreditsSoulStonesRemovesTheUnitsAndRefusesDeckUnits()
    {
        UserInfo user = SignInToMenu();
        Own(user, UNITCODE.AVENGER);
        Own(user, UNITCODE.SKELETON);
        yWaveSettingMenu menu = Heroes();
        Game.Run("tap UnitInventoryGrid/Knight", "call SelectUseIcon.ClickUseButton", "tap Socet0");
        // In decompose mode, tapping the Knight in slot 0 adds nothing: the popup's total of 25
        // matches the later pass with only Archer and Avenger selected.
        Game.Run("call yWaveSettingMenu.DivideReady", "tap Socet0/Knight", "tap UnitInventoryGrid/Archer", "tap UnitInventoryGrid/Avenger", "call yWaveSettingMenu.DivideReady", "wait 0.1");
        Assert.Equal("25", Text("PopupDecomposition(Clone)/LabelSoulStoneNum"));
        Game.Run("call PopupDecomposition.ClickBtnNo", "wait 0.1");
        // No cancels: the selection is cleared and all five units are kept.
        Assert.Empty(menu.DivideUnitIconList);
        Assert.Equal(5, user.UserHaveMonsterList.MonsterList.Count);

        Game.Run("call yWaveSettingMenu.DivideReady", "tap UnitInventoryGrid/Archer", "tap UnitInventoryGrid/Avenger", "call yWaveSettingMenu.DivideReady", "wait 0.1", "call PopupDecomposition.ClickBtnYes");
        Assert.True(Game.Until(() => !menu.IsDecomposition));
        Assert.Equal(25, user.UserHaveProperty.UserSoulStone);
        Assert.Equal("25", Text("TopMenu/LabelSoulStone"));
        // Yes credits the 25 soul stones and removes the two units.
        Assert.Equal(new[] { "Defender", "Knight", "Skeleton" }, user.UserHaveMonsterList.MonsterList.Select(m => COMMON.UnitCodeToName((UNITCODE)m.MonsterCode)).OrderBy(n => n));

        Game.Run("tap Socet0/Knight", "call yIconSubMenu.OnInfo", "call PopupMonsterInfo.ClickDivideButton");
        // A unit in a deck is refused from its info popup.
        Assert.Equal(Localization.dictionary["NotDecomposition"][0], Notice());
        // A unit that is in no deck, from its panel.
        Game.Run("call SelectUseIcon.CancleSelectIcon", "tap UnitInventoryGrid/Skeleton", "call SelectUseIcon.ClickDivideButton");
        // The Skeleton, decomposed from its panel, adds 5, taking 25 to 30, and leaves the grid at
        // once.
        Assert.Equal(30, user.UserHaveProperty.UserSoulStone);
        Assert.Equal("30", Text("TopMenu/LabelSoulStone"));
        Assert.Null(GameObject.Find("UnitInventoryGrid/Skeleton"));
        UserInfo saved = Saved(user);
        Assert.Equal(30, saved.UserHaveProperty.UserSoulStone);
        // The saved row has 30 soul stones and 5 - 2 - 1 = 2 units.
        Assert.Equal(2, saved.UserHaveMonsterList.MonsterList.Count);
    }

    [Fact]
    public void HeroBookShowsACardPerUnitOwnedOnesInColourAndTheDetail()
    {
        SignInToMenu();
        Heroes();
        Game.Run("tap BtnHeroBook", "call PopupHeroBook.CreateBookHero");
        UnitBookIcon[] cards = UnityEngine.Object.FindObjectsOfType<UnitBookIcon>();
        // The book has 25 cards, 21 of which carry a monster code; only the four sprites listed
        // are neither grey nor a card back.
        Assert.Equal(25, cards.Length);
        Assert.Equal(21, cards.Count(c => c.UnitMonsterCode != 0));
        Assert.Equal(new[] { "Dealer_icon", "Defender_icon", "Delaytime_card", "Twohand_icon" }, cards.Select(c => c.UnitImg.spriteName).Where(s => !s.EndsWith("_Gray") && s != "herobook_back").OrderBy(s => s));

        // Cards react to OnClick, sent straight to the component.
        cards.First(c => c.UnitMonsterCode == (int)UNITCODE.GABRIEL).SendMessage("OnClick");
        Game.Run("call BookHeroInfo.ShowActiveSkillDesc");
        Assert.Equal(COMMON.UnitCodeToName(UNITCODE.GABRIEL), Text("BookHeroInfo/MyNameLabel"));
        // Gabriel's detail shows the name, a cost of 8 and the skill text from the dictionary's
        // first column.
        Assert.Equal("8", Text("BookHeroInfo/MyCostLabel"));
        Assert.Equal(Localization.dictionary["GABRIEL desc"][0], Text("BookHeroInfo/LabelSkillInfoDesc"));
        Game.Run("call PopupHeroBook.ClosePopupHeroBook", "wait 0.1");
        // Closing the book removes every card.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<UnitBookIcon>());
    }

    [Fact]
    public void OptionsKeepSoundChoicesSwitchTheLanguageResetTheAccountAndQuit()
    {
        UserInfo user = SignInToMenu();
        Heroes();
        Closed("MenuOption").SetActive(true);
        // Each toggle flips its pref to 1, meaning muted.
        Game.Run("wait 0.1", "call MenuOption.OnMusicToggle", "call MenuOption.OnEffectsoundToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("BK_MUSIC_MUTE"));
        Assert.Equal(1, PlayerPrefs.GetInt("BK_SOUND_MUTE"));
        Assert.Equal("ui_speaker_off", GameObject.Find("MenuOption/MusicIcon").GetComponent<UISprite>().spriteName);
        try
        {
            // SetLenguage toggles between columns 0 and 1 of Localization; the finally block
            // toggles back so that a failed assertion still leaves column 0 for the later steps.
            Game.Run("call MenuOption.SetLenguage");
            Assert.Equal(1, user.UserLenguage);
            Assert.Equal("한글", Text("MenuOption/LabelLanguage"));
            Assert.Equal(Localization.dictionary["KNIGHT"][1], Text("UnitInventoryGrid/Knight/MyNameLabel"));
        }
        finally
        {
            Game.Run("call MenuOption.SetLenguage");
        }
        Assert.Equal("Knight", Text("UnitInventoryGrid/Knight/MyNameLabel"));

        Own(user, UNITCODE.SLAYER);
        // Reset returns to the login scene with the three starting units and the Slayer gone, and
        // marks the menu tutorial done at step 100; the saved row agrees.
        Game.Run("call MenuOption.ClickResetOption", "wait 0.1", "call PopupCommonNotice2.ClickBtnYes");
        Assert.True(Game.Until(() => Engine.LoadedScene == "LoginScene"));
        Assert.Equal(3, user.UserHaveMonsterList.MonsterList.Count);
        Assert.Equal(100, user.UserTutorialStepMenu);
        Assert.Equal(3, Saved(user).UserHaveMonsterList.MonsterList.Count);
    }

    [Fact]
    public void TutorialsTurnPagesAndGuideANewUserStepByStepUntilSkipped()
    {
        UserInfo user = SignInToMenu();
        // Step 1 shows no touch target; the background touch is sent only once the contents are
        // fully shown.
        Assert.True(Game.Until(() => Text("TutorialLabel") == Localization.dictionary["Tutorial_Menu_1"][0]));
        Assert.Null(GameObject.Find("ShowTouchTarget"));
        Assert.True(Game.Until(() => Game.Find<yTutorialContents>().GetState() == yTutorialContents.STATE.SHOWED));
        Game.Run("call yTutorialManager.OnBGTouch");
        Assert.True(Game.Until(() => Text("TutorialLabel") == Localization.dictionary["Tutorial_Menu_2"][0] && Game.Find<yTutorialContents>().GetState() == yTutorialContents.STATE.SHOWED));
        Assert.NotNull(GameObject.Find("ShowTouchTarget"));
        // Next moves the panel to index 1 and sets step 2.
        Game.Run("call yTutorialManager.OnNext");
        Assert.Equal(1, Game.Find<yPanelCtrl>().CurrentMenuIndex);
        Assert.Equal(2, user.UserTutorialStepMenu);

        // The next start goes on at the saved step.
        Assert.True(Game.Until(() => !DB.Instance.AWSDDB.isSaving));
        // Once saving finishes, the next sign-in resumes at step 3.
        Game.SignIn(user.UserGoogleId);
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu", 20f));
        user = DB.Instance.USER;
        Assert.True(user.UserIsTutorail);
        Assert.True(Game.Until(() => Text("TutorialLabel") == Localization.dictionary["Tutorial_Menu_3"][0]));
        // A pause and resume mid-tutorial must not stop the skip below.
        yGametime.Instance.OnPause();
        yGametime.Instance.OnResume();
        // Skipping with confirmation closes the tutorial and marks the battle tutorial done at
        // 100.
        Game.Run("call yTutorialManager.OnSkip", "wait 0.1", "call PopupCommonNotice2.ClickBtnYes", "wait 0.1");
        Assert.Null(GameObject.Find("TutorialMenu"));
        Assert.Equal(100, user.UserTutorialStepBattle);

        Closed("PopupTutorial").SetActive(true);
        // Five Next presses from page 1 stop at 5/5, so the last page holds; Prev then goes back
        // one page.
        Game.Run("call PopupTutorial.ShowCurrentTutorial 1");
        for (int i = 0; i < 5; i++)
            Game.Run("call PopupTutorial.NextTutorial");
        Assert.Equal("5/5", Text("PopupTutorial/LabelPage"));
        Game.Run("call PopupTutorial.PrevTutorial");
        Assert.Equal("4/5", Text("PopupTutorial/LabelPage"));
        Game.Run("call PopupTutorial.CloseTutorial");
        Assert.Null(GameObject.Find("PopupTutorial"));
        Game.NoErrorsFrom("yTutorialManager");
    }
}
