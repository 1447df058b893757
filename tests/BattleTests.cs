/*
 * Plays whole battles end to end in the dungeon, PvP and endless modes, and in the battle tutorial
 * and the offline test battle. It checks the rewards, scores and counters written to the signed-in
 * user and, after a fresh sign-in, what was saved. The helpers create a new user through the
 * nickname popup, wait on the game's DynamoDB callbacks and enter the Battle scene the way each
 * lobby does; Fight runs unpaced game time until a state is reached. The last tests start the
 * Battle scene alone and call single rules directly: draws, endless box rewards, energy, and the
 * daily cap on PvP trophies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests
{
    // A new user signed in, on the main menu, with its three heroes in the first `heroes` slots of deck `deck`;
    // its battle tutorial is done unless `tutorial`. The menu's loading box stands by for the battle's start.
    static UserInfo NewUser(int deck, int heroes = 3, bool tutorial = false)
    {
        // The ID is the first 8 hex digits of a new GUID, so each test signs in as a fresh
        // account; the nickname is B followed by the ID's first 7 characters.
        string id = Guid.NewGuid().ToString("N").Substring(0, 8);
        Game.SignIn("g-" + id);
        // A new account is shown the nickname popup, and creating the account must then land on
        // the main menu.
        Assert.True(Game.Until(() => GameObject.Find("PopupNickName") != null));
        Game.Run("type LabelNickName B" + id.Substring(0, 7), "call PopupNickname.CreateAccountBtnClick");
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu"));
        UserInfo user = DB.Instance.USER;
        for (int i = 0; i < heroes; i++)
            user.UserWaveDeckList.WaveDeckAll[deck].WaveList[i].Monster = user.UserHaveMonsterList.MonsterList[i];
        if (!tutorial)
            user.UserTutorialStepBattle = 100;
        // The box is inactive and carries a LoadingContents with its own LoadingObj.
        GameObject loading = new GameObject("Loading");
        loading.SetActive(false);
        loading.AddComponent<LoadingContents>().LoadingObj = new GameObject("LoadingObj");
        user.LoadContentsObj = loading;
        return user;
    }

    // Game time without the real-time pacing, until the condition holds.
    static bool Fight(Func<bool> condition, float seconds)
    {
        return Game.Unpaced(() => Game.Until(condition, seconds));
    }

    static yPlayMain Main()
    {
        return Game.Find<yPlayMain>();
    }

    // A DynamoDB call of the game, waited for.
    static void Saved(Action<MyDelegate> call)
    {
        bool done = false;
        // The game invokes the passed delegate when its request completes, and the test waits
        // until that has happened.
        call(() => done = true);
        Assert.True(Game.Until(() => done));
    }

    // The dungeon tab's Challenge on the user's floor.
    static void StartDungeon(UserInfo user)
    {
        // Fills in what the tab's item would hold: the user, the DynamoDB client, a soul stone
        // label and the wave data of the user's current floor.
        DungeonItem item = new GameObject("DungeonItem").AddComponent<DungeonItem>();
        item.User = user;
        item.Awsddb = DB.Instance.AWSDDB;
        item.LabelSoulStoneCnt = new GameObject("LabelSoulStoneCnt").AddComponent<UILabel>();
        item.DungeonInfo = jAssetBundleMng.MngDungeonWaveData.Get(user.UserChallengeDungeonCode);
        item.GoBattleSceneForDungeon();
        Assert.True(Game.Until(() => Engine.LoadedScene == "Battle"));
    }

    // The endless lobby's Start.
    static void StartEndless(UserInfo user)
    {
        PopupEndlessBattle popup = new GameObject("PopupEndlessBattle").AddComponent<PopupEndlessBattle>();
        popup.User = user;
        popup.GoEndlessBattleScene();
        Assert.True(Game.Until(() => Engine.LoadedScene == "Battle"));
    }

    // An opponent with one hero alone in its league's ranking, then the user of the same score and ranking, and the
    // lobby's Start.
    static UserInfo StartPvp(int score, Action<MyDelegate> saveRanking)
    {
        UserInfo enemy = NewUser(0, 1);
        // Clearing the league that this score falls in leaves the enemy as the only ranked player
        // that matchmaking can pick.
        Game.ClearLeague(DB.Instance.AWSDDB.GetUserLeague(score));
        enemy.UserPvpScore = score;
        // The user info is saved first; the ranking row is saved in that call's completion, and
        // its own completion ends the wait.
        Saved(done => DB.Instance.AWSDDB.DdbSaveUserInfo(() => saveRanking(done), null));
        string enemyId = enemy.UserGoogleId;
        UserInfo user = NewUser(0);
        // With the same score the user falls in the same league, and the enemyId check confirms
        // the match.
        user.UserPvpScore = score;
        Saved(done => DB.Instance.AWSDDB.DdbSaveUserInfo(() => saveRanking(done), null));
        PopupPvpBattle lobby = new GameObject("PopupPvpBattle").AddComponent<PopupPvpBattle>();
        lobby.User = user;
        lobby.Awsddb = DB.Instance.AWSDDB;
        lobby.GoPVPBattleScene();
        Assert.True(Game.Until(() => Engine.LoadedScene == "Battle"));
        Assert.Equal(enemyId, user.EnemyGoogleId);
        return user;
    }

    static PvpTopRankerData RankingRow(UserInfo user)
    {
        Saved(done => DB.Instance.AWSDDB.DdbGetPvpRankingList(done, null));
        // Null when the fetched list has no row with the user's nickname.
        return user.UserPvpTopRankerData.Find(r => r.NickName == user.UserNickName);
    }

    [Fact]
    public void DungeonBattleWonGrantsTheFloorsRewardsAndMovesToTheNextFloor()
    {
        UserInfo user = NewUser(2);
        int floor = user.UserChallengeDungeonCode, gold = user.UserHaveProperty.UserGold, stones = user.UserHaveProperty.UserSoulStone;
        StartDungeon(user);

        // Allows up to 600 s of unpaced game time for three heroes to clear the floor.
        Assert.True(Fight(() => Main().MyState == yPlayMain.PLAYSTATE.SUCCESS, 600));
        Assert.Contains("Center/UIResources0(Clone): WIN", Game.Screen());
        Assert.True(GameObject.Find("PopupDungeonReward").activeSelf);
        Game.Run("call yPlayMain.GetReward");
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu"));
        // Clearing a floor raises the challenge code by one and adds 200 gold and 20 soul stones.
        Assert.Equal((floor + 1, gold + 200, stones + 20), (user.UserChallengeDungeonCode, user.UserHaveProperty.UserGold, user.UserHaveProperty.UserSoulStone));

        // Signing in again reloads the user from the database, showing that the new floor and gold
        // were saved.
        Game.SignIn(user.UserGoogleId);
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu"));
        Assert.Equal((floor + 1, gold + 200), (DB.Instance.USER.UserChallengeDungeonCode, DB.Instance.USER.UserHaveProperty.UserGold));
        Game.NoErrors();
    }

    [Fact]
    public void PvpBattleWonRaisesTheScoreGrantsTrophiesAndMovesTheRankingRowToTheNewLeague()
    {
        // A score of 990 is saved into the senior ranking.
        UserInfo user = StartPvp(990, done => DB.Instance.AWSDDB.DdbSaveUserPvpSeniorRanking(done, null));
        int gold = user.UserHaveProperty.UserGold;
        // Waits until a player unit is hurt; at that point health bars and damage numbers must be
        // on screen.
        Assert.True(Fight(() => Main().ArmyList.Exists(u => u.GetComponent<yUnitAttribute>().HP < u.GetComponent<yUnitAttribute>().MAXHP), 120));
        string fight = Game.Screen();
        Assert.Contains("UIBars/", fight);
        Assert.Contains("Numbers/", fight);

        Assert.True(Fight(() => Main().MyState == yPlayMain.PLAYSTATE.SUCCESS, 600));
        Assert.Contains("Center/UIResources0(Clone): WIN", Game.Screen());
        Game.Run("call yPlayMain.GoToLoby");
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu"));
        // A win at 990 gives 1005 (plus 15), one win, 3 trophies and 20 gold.
        Assert.Equal((1005, 1, 3, gold + 20), (user.UserPvpScore, user.UserPvpInfoData.WinCount, user.UserPvpInfoData.PvpPoint, user.UserHaveProperty.UserGold));
        Assert.Equal(1005, RankingRow(user).PvpScore);
        // With the local score put back to 990, the ranking fetch must find no row for the user,
        // because the row has moved with the new score.
        user.UserPvpScore = 990;
        Assert.Null(RankingRow(user));
        Game.NoErrors();
    }

    [Fact]
    public void PvpDrawByTheTimerRefundsTheStakeAndEndsTheWinStreak()
    {
        UserInfo user = StartPvp(1200, done => DB.Instance.AWSDDB.DdbSaveUserPvpVeteranRanking(done, null));
        user.UserPvpInfoData.RunWinCount = 2;
        Assert.True(Game.Until(() => Main().MyState == yPlayMain.PLAYSTATE.PLAYING));
        // The 15-point stake is taken once the fight starts: 1200 becomes 1185.
        Assert.Equal(1185, user.UserPvpScore);
        Main().TimeOver();
        Game.Run("wait 0.1");
        Assert.Contains("Center/UIResources2(Clone): DRAW", Game.Screen());
        // The timer draw returns the stake (back to 1200), ends the run of two wins and counts one
        // battle.
        Assert.Equal((1200, 0, 1), (user.UserPvpScore, user.UserPvpInfoData.RunWinCount, user.UserPvpInfoData.TotalCount));
        Game.Run("call yPlayMain.GoToLoby");
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu"));
    }

    [Fact]
    public void ControlsKeepAutoBattleOpenTheOptionsOnEscapeAndLeavingAPvpBattleCountsALoss()
    {
        UserInfo user = StartPvp(1600, done => DB.Instance.AWSDDB.DdbSaveUserPvpChampionRanking(done, null));
        Game.Run("tap AutoBattle");
        // Auto battle is stored in PlayerPrefs as 1, and the button shows ui_btn_auto02.
        Assert.Equal(1, PlayerPrefs.GetInt("Battleking_AutoBattle_State"));
        Assert.Contains("UI Root/AutoBattle/MySprite [ui_btn_auto02]", Game.Screen());

        // Escape opens BattleOption; its music toggle turns the speaker icon off, and OnEscape
        // closes the window again.
        Game.Run("key Escape", "wait 0.1");
        Game.Run("call yBattleOption.OnMusicToggle");
        Assert.Contains("BattleOption/MusicIcon [ui_speaker_off]", Game.Screen());
        Game.Run("call yBattleOption.OnEscape");
        Assert.Null(GameObject.Find("BattleOption"));
        // Leaving through the options' exit and confirming costs 15 points (1600 to 1585) and
        // counts a loss, and the ranking row shows the new score.
        Game.Run("key Escape", "wait 0.1", "call yBattleOption.OnExit", "call PopupCommonNotice2.ClickBtnYes");
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu"));
        Assert.Equal((1585, 1), (user.UserPvpScore, user.UserPvpInfoData.LoseCount));
        Assert.Equal(1585, RankingRow(user).PvpScore);
    }

    [Fact]
    public void EndlessFloorClearedByTappingAndAutoBattleGrantsTheFloorsRewards()
    {
        UserInfo user = NewUser(1);
        int gold = user.UserHaveProperty.UserGold, stones = user.UserHaveProperty.UserSoulStone;
        StartEndless(user);
        // Waits for 3 energy, the Defender's cost; the left budget then drops from 150 to 147.
        Assert.True(Fight(() => Main().MyState == yPlayMain.PLAYSTATE.PLAYING && Main().PlayerEnergy.ENERGY >= 3, 30));

        Game.Run("tap ArmyIconManager/Defender");
        Assert.Single(Main().ArmyList);
        Assert.Equal(5, Main().ArmyIconManager.MyIconlist.Count);
        Assert.Equal("147/150", Game.Find<yLeftEnergy>().Count.text);
        // The run as it stands on the floor's tenth wave: clearing it clears the floor.
        Main().EndlessStartWaveNum = 10;
        Game.Run("tap AutoBattle", "tap PlaySpeed");
        Assert.True(Fight(() => Main().MyState == yPlayMain.PLAYSTATE.SUCCESS, 200));
        Assert.Contains("Center/UIResources3(Clone): CLEAR", Game.Screen());
        Assert.True(GameObject.Find("PopupInfinityReward").activeSelf);
        Assert.True(Game.Until(() => GameObject.Find("MyMenu") != null));
        // Clearing floor 10 sets the challenge code to 11 and adds 300 gold and 30 soul stones.
        Assert.Equal((11, gold + 300, stones + 30), (user.UserEndlessInfoData.ChallengeEndlessCode, user.UserHaveProperty.UserGold, user.UserHaveProperty.UserSoulStone));
        Game.Run("call yPlayMain.GoToLoby");
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu"));

        Game.SignIn(user.UserGoogleId);
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu"));
        // After a fresh sign-in, code 11 gives endless level 2, and the gold matches what was
        // saved.
        Assert.Equal((2, gold + 300), (DB.Instance.USER.GetUserEndlessBattleLevel(DB.Instance.USER.UserEndlessInfoData.ChallengeEndlessCode), DB.Instance.USER.UserHaveProperty.UserGold));
    }

    [Fact]
    public void EndlessRunFailsWhenAnEnemyReachesTheGateAndGrantsNothing()
    {
        UserInfo user = NewUser(1);
        int gold = user.UserHaveProperty.UserGold;
        StartEndless(user);
        // With no taps from the test, enemies reach the gate within 120 s; every heart is gone,
        // the code stays at 1 and no gold is added.
        Assert.True(Fight(() => Main().MyState == yPlayMain.PLAYSTATE.FAIL, 120));
        Assert.Contains("Center/UIResources4(Clone): FAIL", Game.Screen());
        Assert.Empty(Game.Find<yPlayerLifeUI>().HeartList);
        Assert.True(Game.Until(() => GameObject.Find("MyMenu") != null));
        Game.Run("call yPlayMain.GoToLoby");
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu"));
        Assert.Equal((1, gold), (user.UserEndlessInfoData.ChallengeEndlessCode, user.UserHaveProperty.UserGold));
    }

    [Fact]
    public void BattleTutorialPausesTheFirstStepAndEndsOnTheSpeedButton()
    {
        UserInfo user = NewUser(2, 3, true);
        StartDungeon(user);
        Game.Run("wait 2");
        // Two seconds in, the first tutorial text is shown and game time is frozen.
        Assert.Contains("BattleTutorial/Contents/TutorialLabel: " + Localization.Get("BattleTutorial1"), Game.Screen());
        Assert.Equal(0f, yGametime.Instance.GameTimeDelta);

        // The first background touch lets time run, and the second moves to step 2; OnNext then
        // ends the tutorial at 2x speed with step 100.
        Game.Run("call yTutorialManager.OnBGTouch", "wait 1.5");
        Assert.True(yGametime.Instance.GameTimeDelta > 0f);
        Game.Run("call yTutorialManager.OnBGTouch", "wait 1.5");
        Assert.Equal(2, user.UserTutorialStepBattle);
        Game.Run("call yTutorialManager.OnNext", "wait 1");
        Assert.Equal(2f, Time.timeScale);
        Assert.Equal(100, user.UserTutorialStepBattle);
        Assert.Null(GameObject.Find("BattleTutorial"));
    }

    [Fact]
    public void BattleTutorialSkippedOnItsPausedStepResumesTheBattle()
    {
        UserInfo user = NewUser(2, 3, true);
        StartDungeon(user);
        // Skipping during the paused first step and confirming must finish the tutorial and
        // restart game time.
        Game.Run("wait 2", "call yTutorialManager.OnSkip", "call PopupCommonNotice2.ClickBtnYes", "wait 1");
        Assert.Equal(100, user.UserTutorialStepBattle);
        Assert.Null(GameObject.Find("BattleTutorial"));
        Assert.True(yGametime.Instance.GameTimeDelta > 0f);
    }

    // "Battle" started alone, with three heroes in the test user's deck (kept by the test tools in PlayerPrefs).
    static void StartOffline()
    {
        Game.Start("Battle");
        WaveDeckList decks = new WaveDeckList();
        decks.WaveDeckAll.Add(new WaveDeck());
        foreach (UNITCODE code in new[] { UNITCODE.DEFENDER, UNITCODE.KNIGHT, UNITCODE.ACHER })
            decks.WaveDeckAll[0].WaveList.Add(new DeckMonster { Monster = COMMON.UnitCodeToMonsterdata(code, "M", "DungeonMonster") });
        // The deck is stored as JSON before the scene loads again, so the new Battle finds it.
        PlayerPrefs.SetString("BATTLEKING_TEST_USER_DECK_DATA", jJSON.ToJSON(decks));
        Engine.LoadScene("Battle");
    }

    [Fact]
    public void OfflineTestBattleFightsTheTestDecksAndSavesNothing()
    {
        StartOffline();
        // Any state declared at or after SUCCESS counts as the battle's end.
        Assert.True(Fight(() => Main().MyState >= yPlayMain.PLAYSTATE.SUCCESS, 600));
        Assert.False(DB.Instance.IsLoginUser);
        // One of banners 0, 1 or 2 must be shown, since nobody is logged in and the battle kind
        // stays DUNGEON.
        Assert.Matches("Center/UIResources[012]\\(Clone\\)", Game.Screen());
        Assert.Equal(BATTLEKIND.DUNGEON, DB.Instance.USER.UserBattleKind);
        Game.NoErrorsFrom("yPlayMain");
    }

    [Fact]
    public void EndlessRewardGrantsAndShowsTheArtifactBoxesWithTheOthers()
    {
        Game.Start("Battle");
        HaveRewardBoxCnt boxes = DB.Instance.USER.UserHaveRewardBoxCnt;
        int unique = boxes.UniqueBoxCnt, artifact = boxes.ArtifactBoxCnt;
        // Sets both box counts on yPlayMain and calls InfinityCostRewardResult with 0; the user
        // gains 1 unique and 2 artifact boxes, and the artifact label reads 2.
        Game.Run("set yPlayMain.InfinityUniqueBoxCnt 1", "set yPlayMain.InfinityArtifactBoxCnt 2", "call yPlayMain.InfinityCostRewardResult 0");
        Assert.Equal((unique + 1, artifact + 2), (boxes.UniqueBoxCnt, boxes.ArtifactBoxCnt));
        Assert.Equal("2", Main().LabelArtifactBoxResult.text);
    }

    [Fact]
    public void DungeonDrawByTheTimerLeavesThePvpScoreAlone()
    {
        StartOffline();
        Assert.True(Game.Until(() => Main().MyState == yPlayMain.PLAYSTATE.PLAYING));
        Main().TimeOver();
        Game.Run("wait 0.1");
        Assert.Equal(yPlayMain.PLAYSTATE.DRAW, Main().MyState);
        Assert.Contains("Center/UIResources2(Clone): DRAW", Game.Screen());
        // A draw outside PvP leaves the offline user's score at 0.
        Assert.Equal(0, DB.Instance.USER.UserPvpScore);
    }

    [Fact]
    public void EnergyChargesABarInFourSecondsAndIsSpentOnlyWhenItAndTheLeftBudgetCoverTheCost()
    {
        Game.Start("Battle");
        // yPlayMain is disabled so its battle flow stays idle while the energy machine charges.
        Main().enabled = false;
        yBattleEnergyMachine energy = Main().PlayerEnergy;
        // At 4 s per bar, 11 s fills 2 bars; a third would need 12 s.
        Fight(() => false, 11f);
        Assert.Equal(2, energy.ENERGY);
        // Spending 0, or more than is charged, fails; spending exactly 2 empties the bars.
        Assert.False(energy.UseEnergy(0));
        Assert.False(energy.UseEnergy(3));
        Assert.True(energy.UseEnergy(2));
        Assert.Equal(0, energy.ENERGY);
        // From empty, 3 bars take 12 s, within the 13 s allowed.
        Assert.True(Fight(() => energy.ENERGY == 3, 13f));

        DB.Instance.MyPlayMode = PLAYMODE.CHALLENGE;
        // In CHALLENGE mode, a left budget of 2 caps spending: with 3 bars charged, spending 3
        // still fails, and spending 2 drops the budget to 0.
        Game.Find<yLeftEnergy>().StartCount(2);
        Assert.False(energy.UseEnergy(3));
        Assert.True(energy.UseEnergy(2));
        Assert.Equal(0, Game.Find<yLeftEnergy>().LEFT);
    }

    [Fact]
    public void PvpTrophiesStopAtFiftyADay()
    {
        Game.Start("Battle");
        PlayerPrefs.SetString("PvpPointTime", DateTime.Now.ToString());
        // 49 of the daily 50 are already granted today, so the first grant of 3 adds only 1 and
        // the second adds nothing.
        PlayerPrefs.SetInt("PvpPointDayCnt", 49);
        Main().GetPvpPoint(3);
        Main().GetPvpPoint(3);
        Assert.Equal(1, DB.Instance.USER.UserPvpInfoData.PvpPoint);

        // A last grant two days ago starts a new day: 3 are added, PvpPoint reaches 4 and the day
        // count restarts at 3.
        PlayerPrefs.SetString("PvpPointTime", DateTime.Now.AddDays(-2).ToString());
        Main().GetPvpPoint(3);
        Assert.Equal((4, 3), (DB.Instance.USER.UserPvpInfoData.PvpPoint, PlayerPrefs.GetInt("PvpPointDayCnt")));
    }
}
