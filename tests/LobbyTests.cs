/*
 * Drives the game's lobby screens end to end through the Game and Engine harness: PvP battle and
 * ranking popups, PvP reward boxes and season rewards, the battle menu's test buttons, the endless
 * battle popup, and the dungeon menu with its search keys and floor list. Each test signs in a
 * fresh user and edits that user's in-memory UserInfo to set up a case. It then invokes UI
 * handlers by "call" commands and polls with Game.Until for scenes, popups or server saves.
 * Persistence is checked by saving, then signing the same id in again and reading the reloaded
 * DB.Instance.USER.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    // A new user signed in through the login scene, in the Mainmenu scene; with an id, that user's next start.
    static UserInfo SignedIn(string id = null)
    {
        bool fresh = id == null;
        id = id ?? "lobby-" + Guid.NewGuid().ToString("N");
        Game.SignIn(id);
        if (fresh)
        {
            Assert.True(Game.Until(() => GameObject.Find("PopupNickName") != null));
            Game.Run("type LabelNickName L" + id.Substring(6, 8), "call PopupNickname.CreateAccountBtnClick");
        }
        // The half-second wait after Mainmenu loads gives the menus time to fill in before tests
        // read their labels.
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu"));
        Game.Run("wait 0.5");
        return DB.Instance.USER;
    }

    /// <summary>
    /// Saves whatever DB.Instance.USER holds, not the passed object, and blocks until the save
    /// callback sets the flag.
    /// </summary>
    static void Save(UserInfo user)
    {
        bool done = false;
        DB.Instance.AWSDDB.DdbSaveUserInfo(() => done = true, null);
        Assert.True(Game.Until(() => done));
    }

    static string Notice()
    {
        // Returns null while no notice is open, so a Game.Until comparison against localized text
        // simply keeps polling until one appears.
        PopupCommonNotice notice = UnityEngine.Object.FindObjectsOfType<PopupCommonNotice>().LastOrDefault();
        return notice == null ? null : notice.LabelDescript.text;
    }

    static string Text(string key)
    {
        // Tests compare against the first localized entry for a key rather than a literal string,
        // so they follow the active localization table.
        return Localization.dictionary[key][0];
    }

    static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    // The Treasure tab's reward box icons (RewardBox1..4), as the shop issue's table places them, where the scene lacks them.
    static void RewardBoxes()
    {
        // Returns early when the scene already has the icons, so calling it twice does not create
        // a second menu.
        if (GameObject.Find("RewardBox1") != null)
            return;
        // The length is set before AddComponent so that it applies to the component being created;
        // four matches the RewardBox4 object awaited below.
        Engine.ArrayLengths["RewardBoxSettingMenu.RewardBoxBtn"] = 4;
        Engine.AddComponent(Engine.CreateSceneObject("RewardBoxMenu", true, null), typeof(RewardBoxSettingMenu), c => { });
        Assert.True(Game.Until(() => GameObject.Find("RewardBox4") != null));
    }

    [Fact]
    public void PvpLobbyShowsTheUserAndStartFindsAnOpponentOfTheLeagueOrSavesTheUsersRow()
    {
        UserInfo user = SignedIn();
        // A score of 700 puts the user in the Senior league, as the league sprites below show.
        // Three wins and one loss give 3 / (3 + 1) = 75 %.
        user.UserPvpScore = 700;
        user.UserPvpInfoData.WinCount = 3;
        user.UserPvpInfoData.LoseCount = 1;
        user.UserPvpTopRankerData = new List<PvpTopRankerData> { new PvpTopRankerData { NickName = "Top", PvpScore = 900, UserRanking = 1 } };
        Game.Run("call MenuBattle.OpenPvpBattlePopup");
        string screen = Game.Screen();
        Assert.Contains("PopupPvpBattle/LabelMyPvpScore: 700", screen);
        Assert.Contains("PopupPvpBattle/LabelWinRate: 75 %", screen);
        Assert.Contains("PopupPvpBattle/UserPvpLeagueImg [ui_class03]", screen);
        Assert.Contains("PopupPvpBattle/SpriteLeague [ui_txt_senior]", screen);
        Assert.Contains("PopupPvpBattle/LabelRank1: Top", screen);
        Game.NoErrorsFrom("PopupPvpBattle");

        // With the Senior league emptied there is no opponent, so starting shows NOMATCHPVP. The
        // row count of 1 confirms that the user's own row was saved instead.
        Game.ClearLeague("Senior");
        Game.Run("call PopupPvpBattle.GoPVPBattleScene");
        Assert.True(Game.Until(() => Notice() == Text("NOMATCHPVP")));
        Assert.Equal(1, Game.LeagueRows("Senior"));

        DB.Instance.AWSDDB.DummyCreatePvpSeniorRankingList();
        Assert.True(Game.Until(() => Game.LeagueRows("Senior") >= 11));
        // These prefs make the first start open PopupOverTrophy after an opponent is picked. The
        // second call to GoPVPBattleScene then loads the Battle scene.
        PlayerPrefs.SetInt("PvpPointDayCnt", 50);
        PlayerPrefs.SetString("PvpPointTime", DateTime.Now.ToString());
        Game.Run("call PopupPvpBattle.GoPVPBattleScene");
        Assert.True(Game.Until(() => GameObject.Find("PopupOverTrophy") != null));
        // The dummy Senior rows have nicknames starting with "Senior", so this prefix shows the
        // opponent came from that league.
        Assert.StartsWith("Senior", user.EnemyNickName);
        Game.Run("call PopupPvpBattle.GoPVPBattleScene");
        Assert.True(Game.Until(() => Engine.LoadedScene == "Battle"));
        Assert.Equal(BATTLEKIND.PVP, user.UserBattleKind);
        Assert.Equal(PLAYMODE.NORMAL, DB.Instance.MyPlayMode);
    }

    [Fact]
    public void RankingsListTwelveRowsRecycledAsThePanelScrollsAndCloseCleanly()
    {
        UserInfo user = SignedIn();
        AWSDynamoDB server = DB.Instance.AWSDDB;
        server.DummyCreatePvpRookieRankingList();
        server.TestDummyCreateAccountList();
        server.DummyCreatePvpLegendRankingList();
        // Waits for the seeded Rookie and Legend rows, because the ranking lists read them
        // asynchronously.
        Assert.True(Game.Until(() => Game.LeagueRows("Rookie") >= 14 && Game.LeagueRows("Legend") >= 10));
        Game.Run("call MenuBattle.OpenPvpBattlePopup", "call PopupPvpBattle.ShowTopPvpRanker");
        // The ranking list is recycled: only 12 row objects exist, however many rankers there are.
        Assert.True(Game.Until(() => Game.Find<PopupPvpRanking>().EndlessScrollList.Count == 12));
        List<PvpRankerItem> rows = Game.Find<PopupPvpRanking>().EndlessScrollList.Select(r => r.GetComponent<PvpRankerItem>()).ToList();
        Assert.Equal("1", rows[0].LabelRanking.text);
        Assert.Equal(user.UserPvpTopRankerData[0].NickName, rows[0].LabelNickName.text);
        Assert.All(rows, r => Assert.Equal("ui_class01", r.SpriteClass.spriteName));
        Assert.Equal(user.UserPvpTopRankerData[2].NickName, Find<UILabel>("LabelRank3").text);

        GameObject panel = GameObject.Find("PvpRankerPanel");
        float x = GameObject.Find("PvpRankerDrag").transform.position.x;
        // Dragging 70 units scrolls the panel so that the top row leaves the view. That row is
        // then reused at the bottom and shows ranker index 12, the 13th entry, placed one 68-unit
        // row spacing below row 11.
        Game.Run("mouse " + x + " 0 down", "mouse " + x + " 70 move", "mouse " + x + " 70 up", "wait 0.1");
        Assert.Equal(new Vector2(0f, -70f), panel.GetComponent<UIPanel>().clipOffset);
        Assert.Equal(user.UserPvpTopRankerData[12].NickName, rows[0].LabelNickName.text);
        Assert.Equal(rows[11].transform.localPosition.y - 68f, rows[0].transform.localPosition.y);
        Game.Run("call PopupPvpRanking.ExitPvpRankingList", "wait 0.1");
        // Closing must destroy the grid's row objects and reset the panel position, or the next
        // opening would start scrolled and with stale rows.
        Assert.Equal(0, GameObject.Find("PopupPvpBattle").transform.Find("PopupPvpRanking/PvpRankerPanel/PvpRankerGrid").childCount);
        Assert.Equal(Vector3.zero, panel.transform.localPosition);
        Assert.Null(GameObject.Find("PopupPvpRanking"));

        Game.Run("call PopupPvpBattle.ShowTopPvpLegendRanker");
        Assert.True(Game.Until(() => Game.Find<PopupPvpLegendRanking>().EndlessScrollList.Count >= 10));
        List<PvpRankerItem> legends = Game.Find<PopupPvpLegendRanking>().EndlessScrollList.Select(r => r.GetComponent<PvpRankerItem>()).ToList();
        // The first Legend row shows the highest score, so that list is ordered from the top score
        // down.
        Assert.Equal(user.UserPvpTopLegendRankerData.Max(r => r.PvpScore).ToString(), legends[0].LabelRankerScore.text);
        Assert.All(legends, r => Assert.Equal("ui_class06", r.SpriteClass.spriteName));
        Game.NoErrorsFrom("PopupPvpRanking");
    }

    [Fact]
    public void FiveTrophiesBuyTheBoxOfTheStepWhichWrapsAfterFiftyAndFewerShowNotTrophies()
    {
        UserInfo user = SignedIn();
        RewardBoxes();
        // Nine trophies cover one box at five each and leave 4, the value LabelTrophy shows.
        // PvpRewardNum 50 is the last step, so it wraps to 1 and gives the Artifact box
        // (RewardBox4).
        user.UserPvpInfoData.PvpPoint = 9;
        user.UserPvpInfoData.PvpRewardNum = 50;
        Game.Run("call MenuBattle.OpenPvpBattlePopup", "call PopupPvpBattle.GetPvpRewardBox");
        Assert.True(Game.Until(() => GameObject.Find("PopupPvpReward") != null));
        Assert.Contains("PopupPvpReward/LabelPvpReward: Artifact", Game.Screen());
        Assert.Contains("PopupPvpReward/SpritePvpRewardBox [ui_icon_box_d1]", Game.Screen());
        Assert.Equal("1", Find<RewardBoxIcon>("RewardBox4").LabelRewardBoxCnt.text);
        Assert.Equal("4", Find<UILabel>("LabelTrophy").text);

        // With 4 trophies left, a second claim shows NotTrophies instead of granting a box.
        Game.Run("call PopupPvpBattle.GetPvpRewardBox");
        Assert.Equal(Text("NotTrophies"), Notice());
        // Signing in again reloads from the server, proving that the box count, the step and the
        // trophies were saved.
        user = SignedIn(user.UserGoogleId);
        Assert.Equal(1, user.UserHaveRewardBoxCnt.ArtifactBoxCnt);
        Assert.Equal(1, user.UserPvpInfoData.PvpRewardNum);
        Assert.Equal(4, user.UserPvpInfoData.PvpPoint);
    }

    [Fact]
    public void SeasonRewardGivesTheRewardsOfTheUsersLeagueAndRankAndNothingWithoutARank()
    {
        UserInfo user = SignedIn();
        // Score 1600 with an empty Champion league means the user has no rank, so the first claim
        // reports "No Reward = -1" and grants nothing.
        Game.ClearLeague("Champion");
        user.UserPvpScore = 1600;
        int gold = user.UserHaveProperty.UserGold, diamond = user.UserHaveProperty.UserDiamond;
        Game.Run("call MenuBattle.PopupRankingSeasonReward");
        Assert.Equal("Get Pvp Ranking Reward", Game.Find<PopupCommonNotice2>().LabelName.text);
        Game.Find<PopupCommonNotice2>().ClickBtnYes();
        Assert.True(Game.Until(() => Find<UILabel>("LabelTestGG").text.Contains("/No Reward = -1")));

        bool saved = false;
        // Saving the user's Champion ranking row gives rank 1. That earns 5000 gold and 250
        // diamonds, and the reload below confirms they were stored.
        DB.Instance.AWSDDB.DdbSaveUserPvpChampionRanking(() => saved = true, null);
        Assert.True(Game.Until(() => saved));
        Game.Run("call MenuBattle.PopupRankingSeasonReward");
        Game.Find<PopupCommonNotice2>().ClickBtnYes();
        Assert.True(Game.Until(() => user.UserHaveProperty.UserGold == gold + 5000));
        Assert.Equal(diamond + 250, user.UserHaveProperty.UserDiamond);
        Assert.Contains("/Reward Position = 1", Find<UILabel>("LabelTestGG").text);
        // Waits until the save finishes before reloading, or the reload could read the gold from
        // before the reward.
        Assert.True(Game.Until(() => !DB.Instance.AWSDDB.isSaving));
        Assert.Equal(gold + 5000, SignedIn(user.UserGoogleId).UserHaveProperty.UserGold);
    }

    [Fact]
    public void BattleMenuTestButtonsWriteTheirLabelAndTheVersionCheckQuitsUnderInspection()
    {
        UserInfo user = SignedIn();
        // The five handlers run in order. The first three append to LabelTestGG, and the last two
        // open the option menu and the tutorial.
        Game.Run("call MenuBattle.TestVersionCheck", "call MenuBattle.PlayfabGetSeverTime", "call MenuBattle.TestGetDisplayAccount",
            "call MenuBattle.ShowMenuOption", "call MenuBattle.ShowTutorial");
        string label = Find<UILabel>("LabelTestGG").text;
        Assert.Contains("/GameVersion = " + Application.version, label);
        Assert.Contains("/GetServerTime = ", label);
        Assert.Contains("/FID = ", label);
        MenuBattle menu = Game.Find<MenuBattle>();
        Assert.True(menu.MenuOptionObj.activeSelf);
        // The open option menu is recorded as the user's current popup.
        Assert.Equal(menu.MenuOptionObj, user.CurrentOpenPopupActiveFalse);
        Assert.Equal(1, menu.PopupTutorialObj.GetComponent<PopupTutorial>().TutorialNum);
        Game.NoErrorsFrom("MenuBattle");

        try
        {
            // ServerCheck is cleared in the finally block, so later tests load Mainmenu without
            // the inspection notice even if an assert fails here.
            PlayFabServer.TitleData["ServerCheck"] = "true";
            user.UserChallengeDungeonCode = 9000004;
            Engine.LoadScene("Mainmenu");
            Assert.True(Game.Until(() => Notice() == "Quit battle king  for gameserver inspection."));
            // The dungeon achievement is reported from the challenge code set above when Mainmenu
            // loads.
            Assert.Equal(3, Social.Achievements[COMMON.ACHIVEDUNGEON]);
            // Confirming the inspection notice requests an application quit.
            UnityEngine.Object.FindObjectsOfType<PopupCommonNotice>().Last().ClickDone();
            Assert.True(Engine.QuitRequested);
        }
        finally
        {
            PlayFabServer.TitleData.Clear();
        }
    }

    [Fact]
    public void EndlessLobbyShowsTheFloorPreviewsItsWavesAndStartsTheChallenge()
    {
        UserInfo user = SignedIn();
        user.UserEndlessInfoData = new EndlessInfoData { ChallengeEndlessCode = 23, MaxWave = 25, MaxPoint = 900 };
        // Opening the popup fills the wave labels, and CreateMissionEnemy builds one item for each
        // of the ten preview waves.
        Game.Run("call MenuInfinityBattle.OpenPopupEndlessBattle", "call PopupMissionEnemy.CreateMissionEnemy");
        string screen = Game.Screen();
        Assert.Contains("PopupEndlessBattle/LabelCurrentWave: 3", screen);
        Assert.Contains("PopupEndlessBattle/LabelMaxWave: 25", screen);
        Assert.Contains("PopupEndlessBattle/LabelMaxPoint: 900", screen);
        MissionEnemyItem[] waves = UnityEngine.Object.FindObjectsOfType<MissionEnemyItem>();
        Assert.Equal(Enumerable.Range(1, 10).Select(n => "WAVE " + n), waves.Select(w => w.LabelWaveLv.text));
        // Only enabled icons are compared, because deck entries with code 5110000 show no icon and
        // are filtered out of the expected list too.
        string[] icons = waves[0].GetComponentsInChildren<DungeonUnitIcon>().Where(i => i.MyIcon.enabled).Select(i => i.MyIcon.spriteName).ToArray();
        Assert.Equal(jAssetBundleMng.MngInfinityWaveData.Get(8000021).InfinityWaveDeckList.WaveDeckAll[0].WaveList.Where(w => w.Monster.MonsterCode != 5110000)
            .Select(w => jAssetBundleMng.MngMonsterData.Get(w.Monster.MonsterCode).MonsterImgName + "_icon"), icons);

        // Destroying the preview must remove every wave item before the start tests run.
        Game.Run("call PopupMissionEnemy.DestroyMissionEnemy", "wait 0.1");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<MissionEnemyItem>());
        // With no unit in deck 1 the run cannot start: the notice opens and the menu stays.
        Game.Run("call PopupEndlessBattle.GoEndlessBattleScene", "wait 1");
        Assert.NotNull(GameObject.Find("PopupEndlessBattle/PopupNoStart"));
        Assert.Equal("Mainmenu", Engine.LoadedScene);
        // Giving deck 1 its first monster is enough for the second start to load Battle in
        // challenge mode.
        user.UserWaveDeckList.WaveDeckAll[1].WaveList[0].Monster = user.UserHaveMonsterList.MonsterList[0];
        Game.Run("call PopupEndlessBattle.GoEndlessBattleScene");
        Assert.True(Game.Until(() => Engine.LoadedScene == "Battle"));
        Assert.Equal(BATTLEKIND.INFINITYBATTLE, user.UserBattleKind);
        Assert.Equal(PLAYMODE.CHALLENGE, DB.Instance.MyPlayMode);
        Game.NoErrors();
    }

    [Fact]
    public void DungeonMenuShowsTheFloorAndChallengeLoadsItsBattleUnlessSlotsOrFloorsRunOut()
    {
        UserInfo user = SignedIn();
        // The icons share a name: their places in the paths left out.
        string screen = System.Text.RegularExpressions.Regex.Replace(Game.Screen(), @"\[\d+\]", "");
        // A fresh user is on floor 1 (code 9000001), whose enemies and 200-gold reward the menu
        // lists.
        Assert.Contains("DungeonSettingMenu/LabelDungeonNum: Dungeon 1 floor", screen);
        foreach (DeckMonster enemy in jAssetBundleMng.MngDungeonWaveData.Get(9000001).DungeonWaveDeckList.WaveDeckAll[0].WaveList.Where(w => w.Monster.MonsterCode != 5110000))
            Assert.Contains("UserDungeon/DungeonListGrid/DungeonUnitIcon(Clone)/MyIcon [" + jAssetBundleMng.MngMonsterData.Get(enemy.Monster.MonsterCode).MonsterImgName + "_icon]", screen);
        Assert.Contains("DungeonRewardView/PropertyReward(Clone)/SpriteRewardType [ui_icon_gold]", screen);
        Assert.Contains("DungeonRewardView/PropertyReward(Clone)/LabelReward: 200", screen);
        // Searching on floor 1 fails with ClearStage1, since there is no cleared floor below to
        // search.
        Game.Run("call DungeonSettingMenu.ClickSearchDungeonBtn");
        Assert.Equal(Text("ClearStage1"), Notice());

        // Two monster slots are too few to start, which gives NotEnoughSlot. Thirty is enough, so
        // the next failure comes only from the floor code.
        user.UserHaveProperty.UserMaxMonCnt = 2;
        Game.Run("call DungeonSettingMenu.GoBattleSceneForDungeon");
        Assert.Equal(Text("NotEnoughSlot"), Notice());
        user.UserHaveProperty.UserMaxMonCnt = 30;
        // Challenge code 9000011 gets AllClear instead of a battle.
        user.UserChallengeDungeonCode = 9000011;
        Game.Run("call DungeonSettingMenu.GoBattleSceneForDungeon");
        Assert.Equal(Text("AllClear"), Notice());
        user.UserChallengeDungeonCode = 9000001;
        Game.Run("call DungeonSettingMenu.GoBattleSceneForDungeon");
        Assert.True(Game.Until(() => Engine.LoadedScene == "Battle"));
        Assert.Equal(BATTLEKIND.DUNGEON, user.UserBattleKind);
        Assert.Equal(PLAYMODE.NORMAL, DB.Instance.MyPlayMode);
        // The battle loads the challenged floor's wave deck.
        Assert.Equal(9000001, user.UserDungeonInfo.DungeonWaveDeckCode);
    }

    [Fact]
    public void SearchSpendsAKeyAndGrantsRewardsOfThePreviousFloorShownOneAtATime()
    {
        UserInfo user = SignedIn();
        // On floor 2, a search draws from floor 1's three search rewards, which are checked below.
        user.UserChallengeDungeonCode = 9000002;
        Save(user);
        user = SignedIn(user.UserGoogleId);
        // The JSON round trip snapshots the property values, because the live object is changed in
        // place by the search.
        HaveProperty before = jJSON.FromJSON<HaveProperty>(jJSON.ToJSON(user.UserHaveProperty));
        DungeonSettingMenu menu = Game.Find<DungeonSettingMenu>();
        Game.Run("call DungeonSettingMenu.ClickSearchDungeonBtn");
        Assert.True(Game.Until(() => GameObject.Find("PopupSearchRewardNotice") != null));
        List<DungeonReward> drawn = menu.GetSearchRewardList.ToList();
        Assert.InRange(drawn.Count, 1, 3);
        Assert.Equal(4, user.UserHaveProperty.UserActionKey);
        Assert.Equal(before.UserGold + drawn.Where(r => r.RewardType == "Gold").Sum(r => r.RewardItem), user.UserHaveProperty.UserGold);
        Assert.Equal(before.UserDiamond + drawn.Where(r => r.RewardType == "Diamond").Sum(r => r.RewardItem), user.UserHaveProperty.UserDiamond);
        Assert.Equal(3, jAssetBundleMng.MngDungeonWaveData.Get(9000001).DungeonSearchRewardDataList.RewardList.Count);
        // The popup shows rewards one at a time: each OK swaps in the next item, and the last OK
        // closes it.
        for (int i = 0; i < drawn.Count; i++)
        {
            Assert.Single(GameObject.Find("SearchRewardItemParent").GetComponentsInChildren<PropertyReward>());
            Game.Run("call DungeonSettingMenu.ClickRewardSearchOk");
        }
        Assert.Null(GameObject.Find("PopupSearchRewardNotice"));
        // The values granted in memory must equal those reloaded from the server.
        Assert.Equal(jJSON.ToJSON(user.UserHaveProperty), jJSON.ToJSON(SignedIn(user.UserGoogleId).UserHaveProperty));

        user = DB.Instance.USER;
        // With no keys, the search is refused with NeedKey.
        user.UserHaveProperty.UserActionKey = 0;
        Game.Run("call DungeonSettingMenu.ClickSearchDungeonBtn");
        Assert.Equal(Text("NeedKey"), Notice());

        // A draw of keys only: more keys than icons, and nothing that the reward popup shows.
        DungeonRewardList searchList = jAssetBundleMng.MngDungeonWaveData.Get(9000001).DungeonSearchRewardDataList;
        List<DungeonReward> kept = searchList.RewardList;
        try
        {
            // Swaps in a key-only draw on the shared asset data. The finally block restores it, so
            // other tests see the normal list.
            searchList.RewardList = new List<DungeonReward> { new DungeonReward { RewardType = "ActionKey", RewardItem = 10 } };
            user.UserHaveProperty.UserActionKey = 1;
            Game.Run("call DungeonSettingMenu.ClickSearchDungeonBtn");
            // The longer 3-second wait covers the save and the return of the server state to NONE.
            Assert.True(Game.Until(() => !DB.Instance.AWSDDB.isSaving && user.ServerState == UserInfo.SERVERSTATE.NONE, 3f));
            Assert.Equal(10, user.UserHaveProperty.UserActionKey);
            // Ten keys exceed the five key icons, so every icon is lit, and no reward popup opens
            // for a draw of keys alone.
            Assert.All(Game.Find<DungeonSettingMenu>().KeyObjList, k => Assert.True(k.activeSelf));
            Assert.Null(GameObject.Find("PopupSearchRewardNotice"));
            Game.NoErrorsFrom("DungeonSettingMenu");
        }
        finally
        {
            searchList.RewardList = kept;
        }
    }

    [Fact]
    public void KeysRegrowOnePerHalfHourOfServerTimeUpToFive()
    {
        UserInfo user = SignedIn();
        DungeonSettingMenu menu = Game.Find<DungeonSettingMenu>();
        user.UserHaveProperty.UserActionKey = 2;
        // 65 minutes at one key per half hour gives two keys, 2 → 4. The leftover 5 minutes carry
        // over, so the last-get time is set about 5 minutes back, which the 4–6 minute range
        // checks.
        user.UserHaveProperty.UserActionKeyLastGetTime = DateTime.UtcNow.AddMinutes(-65).ToString();
        Game.Run("call DungeonSettingMenu.FirstInMenuGetDungeonSearchKey");
        Assert.True(Game.Until(() => user.IsGetFirstKey));
        Assert.Equal(4, user.UserHaveProperty.UserActionKey);
        Assert.Equal("4", menu.LabelKeyCnt.text);
        Assert.Equal(new[] { true, true, true, true, false }, menu.KeyObjList.Select(k => k.activeSelf));
        Assert.InRange((DateTime.UtcNow - DateTime.Parse(user.UserHaveProperty.UserActionKeyLastGetTime)).TotalMinutes, 4, 6);

        // With periodic checks on but the next check time not yet reached, a wait adds no key.
        menu.IsGetDungeonSearchKey = true;
        Game.Run("wait 1");
        Assert.Equal(4, user.UserHaveProperty.UserActionKey);
        // Moving the next check into the past and the last-get time 31 minutes back grants the
        // fifth key, which lights KeyObjList[4].
        user.NextGetKeyTimeDungeonMenu = DateTime.Now.AddSeconds(-1);
        user.UserHaveProperty.UserActionKeyLastGetTime = DateTime.UtcNow.AddMinutes(-31).ToString();
        Assert.True(Game.Until(() => menu.KeyObjList[4].activeSelf));
        Assert.Equal(5, user.UserHaveProperty.UserActionKey);
        Game.NoErrorsFrom("DungeonSettingMenu");
    }

    [Fact]
    public void FloorListChallengesTheCurrentFloorWithAKeyAndSearchesOlderOnes()
    {
        UserInfo user = SignedIn();
        user.UserChallengeDungeonCode = 9000003;
        user.UserHaveProperty.UserActionKey = 2;
        Save(user);
        user = SignedIn(user.UserGoogleId);
        DungeonItem[] floors = Enumerable.Range(0, 3).Select(i => Find<DungeonItem>("DungeonItem" + i)).ToArray();
        // With the challenge on floor 3, the two older floors carry one button label and the
        // current floor another.
        Assert.Equal(new[] { "수색", "수색", "도전" }, floors.Select(f => f.LabelBtnStart.text));
        Assert.Equal("Dungeon 2 floor", floors[1].LabelDungeonNum.text);
        int gold = user.UserHaveProperty.UserGold;

        // "call DungeonItem0 …" targets that floor item's handler. Searching floor 1 grants its
        // 200 gold and a soul stone icon.
        Game.Run("call DungeonItem0 DungeonItem.BtnDungeonItem");
        Assert.True(Game.Until(() => GameObject.Find("PopupSearchReward") != null));
        Assert.Equal(gold + 200, user.UserHaveProperty.UserGold);
        Assert.Equal(new[] { "ui_icon_gold", "ui_icon_soulstone" }, Game.Find<PopupSearchReward>().GetComponentsInChildren<PropertyReward>().Select(p => p.SpriteRewardType.spriteName));
        Game.Run("call PopupSearchReward.ClickBtnCloss");

        Game.Run("call DungeonItem2 DungeonItem.BtnDungeonItem");
        Assert.True(Game.Until(() => Engine.LoadedScene == "Battle"));
        Assert.Equal(BATTLEKIND.DUNGEON, user.UserBattleKind);
        // The search and the challenge together used up both keys set above.
        Assert.Equal(0, user.UserHaveProperty.UserActionKey);

        user = SignedIn(user.UserGoogleId);
        // After the reload, searching floor 2 opens PopupNoSoulStone instead of searching.
        Game.Run("call DungeonItem1 DungeonItem.BtnDungeonItem");
        Assert.NotNull(GameObject.Find("PopupNoSoulStone"));
    }

    [Fact]
    public void FloorListScrolledDownAndBackShowsEachFloorOnceWithTheChallengeFloor()
    {
        UserInfo user = SignedIn();
        user.UserChallengeDungeonCode = 9000008;
        Save(user);
        SignedIn(user.UserGoogleId);
        DungeonList list = Game.Find<DungeonList>();
        // Moving the content just past LastYpos loads floors further down the list.
        // DownScrollDungeonCode − 9000000 gives the floor number, here 2.
        list.DungeonContentsToDragObj.transform.localPosition = new Vector3(0, list.LastYpos - 1, 0);
        Game.Run("wait 0.1");
        Assert.Equal(2, list.DownScrollDungeonCode - 9000000);
        list.DungeonContentsToDragObj.transform.localPosition = Vector3.zero;
        Game.Run("wait 0.1");
        DungeonItem[] floors = list.EndlessScrollList.Select(i => i.GetComponent<DungeonItem>()).OrderBy(f => f.DungeonCode).ToArray();
        // After scrolling back, the recycled items hold floors 9000003–9000008, each once. The
        // last of them is the challenge floor.
        Assert.Equal(Enumerable.Range(9000003, 6), floors.Select(f => f.DungeonCode));
        Assert.Equal("도전", floors[5].LabelBtnStart.text);
    }
}
