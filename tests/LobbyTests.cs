using System;
using System.Collections.Generic;
using System.Linq;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Amazon.Runtime;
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
        Assert.True(Game.Until(() => Engine.LoadedScene == "Mainmenu"));
        Game.Run("wait 0.5");
        return DB.Instance.USER;
    }

    static void Save(UserInfo user)
    {
        bool done = false;
        DB.Instance.AWSDDB.DdbSaveUserInfo(() => done = true, null);
        Assert.True(Game.Until(() => done));
    }

    static string Notice()
    {
        PopupCommonNotice notice = UnityEngine.Object.FindObjectsOfType<PopupCommonNotice>().LastOrDefault();
        return notice == null ? null : notice.LabelDescript.text;
    }

    static string Text(string key)
    {
        return Localization.dictionary[key][0];
    }

    static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    static AmazonDynamoDBClient Client()
    {
        return new AmazonDynamoDBClient(new BasicAWSCredentials("local", "local"),
            new AmazonDynamoDBConfig { ServiceURL = Environment.GetEnvironmentVariable("DYNAMODB_ENDPOINT"), AuthenticationRegion = "us-east-1" });
    }

    // Empties a league's ranking table, so that no one else is in it.
    static void ClearLeague(string league)
    {
        string table = "Ranking" + league + "Table";
        using (AmazonDynamoDBClient client = Client())
            foreach (Dictionary<string, AttributeValue> row in client.ScanAsync(new ScanRequest(table)).Result.Items)
                client.DeleteItemAsync(table, new Dictionary<string, AttributeValue> { ["GoogleId"] = row["GoogleId"] }).Wait();
    }

    static int LeagueRows(string league)
    {
        using (AmazonDynamoDBClient client = Client())
            return client.ScanAsync(new ScanRequest("Ranking" + league + "Table")).Result.Items.Count;
    }

    // The Treasure tab's reward box icons (RewardBox1..4), as the shop issue's table places them, where the scene lacks them.
    static void RewardBoxes()
    {
        if (GameObject.Find("RewardBox1") != null)
            return;
        Engine.ArrayLengths["RewardBoxSettingMenu.RewardBoxBtn"] = 4;
        Engine.AddComponent(Engine.CreateSceneObject("RewardBoxMenu", true, null), typeof(RewardBoxSettingMenu), c => { });
        Assert.True(Game.Until(() => GameObject.Find("RewardBox4") != null));
    }

    [Fact]
    public void PvpLobbyShowsTheUserAndStartFindsAnOpponentOfTheLeagueOrSavesTheUsersRow()
    {
        UserInfo user = SignedIn();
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

        ClearLeague("Senior");
        Game.Run("call PopupPvpBattle.GoPVPBattleScene");
        Assert.True(Game.Until(() => Notice() == Text("NOMATCHPVP")));
        Assert.Equal(1, LeagueRows("Senior"));

        DB.Instance.AWSDDB.DummyCreatePvpSeniorRankingList();
        Assert.True(Game.Until(() => LeagueRows("Senior") == 11));
        PlayerPrefs.SetInt("PvpPointDayCnt", 50);
        PlayerPrefs.SetString("PvpPointTime", DateTime.Now.ToString());
        Game.Run("call PopupPvpBattle.GoPVPBattleScene");
        Assert.True(Game.Until(() => GameObject.Find("PopupOverTrophy") != null));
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
        Assert.True(Game.Until(() => LeagueRows("Rookie") >= 14 && LeagueRows("Legend") >= 10));
        Game.Run("call MenuBattle.OpenPvpBattlePopup", "call PopupPvpBattle.ShowTopPvpRanker");
        Assert.True(Game.Until(() => Game.Find<PopupPvpRanking>().EndlessScrollList.Count == 12));
        List<PvpRankerItem> rows = Game.Find<PopupPvpRanking>().EndlessScrollList.Select(r => r.GetComponent<PvpRankerItem>()).ToList();
        Assert.Equal("1", rows[0].LabelRanking.text);
        Assert.Equal(user.UserPvpTopRankerData[0].NickName, rows[0].LabelNickName.text);
        Assert.All(rows, r => Assert.Equal("ui_class01", r.SpriteClass.spriteName));
        Assert.Equal(user.UserPvpTopRankerData[2].NickName, Find<UILabel>("LabelRank3").text);

        GameObject panel = GameObject.Find("PvpRankerPanel");
        panel.transform.localPosition = new Vector3(0f, 70f, 0f);
        Game.Run("wait 0.1");
        Assert.Equal(user.UserPvpTopRankerData[12].NickName, rows[0].LabelNickName.text);
        Assert.Equal(rows[11].transform.localPosition.y - 68f, rows[0].transform.localPosition.y);
        Game.Run("call PopupPvpRanking.ExitPvpRankingList", "wait 0.1");
        Assert.Equal(0, GameObject.Find("PopupPvpBattle").transform.Find("PopupPvpRanking/PvpRankerPanel/PvpRankerGrid").childCount);
        Assert.Equal(Vector3.zero, panel.transform.localPosition);
        Assert.Null(GameObject.Find("PopupPvpRanking"));

        Game.Run("call PopupPvpBattle.ShowTopPvpLegendRanker");
        Assert.True(Game.Until(() => Game.Find<PopupPvpLegendRanking>().EndlessScrollList.Count >= 10));
        List<PvpRankerItem> legends = Game.Find<PopupPvpLegendRanking>().EndlessScrollList.Select(r => r.GetComponent<PvpRankerItem>()).ToList();
        Assert.Equal(user.UserPvpTopLegendRankerData.Max(r => r.PvpScore).ToString(), legends[0].LabelRankerScore.text);
        Assert.All(legends, r => Assert.Equal("ui_class06", r.SpriteClass.spriteName));
        Game.NoErrorsFrom("PopupPvpRanking");
    }

    [Fact]
    public void FiveTrophiesBuyTheBoxOfTheStepWhichWrapsAfterFiftyAndFewerShowNotTrophies()
    {
        UserInfo user = SignedIn();
        RewardBoxes();
        user.UserPvpInfoData.PvpPoint = 9;
        user.UserPvpInfoData.PvpRewardNum = 50;
        Game.Run("call MenuBattle.OpenPvpBattlePopup", "call PopupPvpBattle.GetPvpRewardBox");
        Assert.True(Game.Until(() => GameObject.Find("PopupPvpReward") != null));
        Assert.Contains("PopupPvpReward/LabelPvpReward: Artifact", Game.Screen());
        Assert.Contains("PopupPvpReward/SpritePvpRewardBox [ui_icon_box_d1]", Game.Screen());
        Assert.Equal("1", Find<RewardBoxIcon>("RewardBox4").LabelRewardBoxCnt.text);
        Assert.Equal("4", Find<UILabel>("LabelTrophy").text);

        Game.Run("call PopupPvpBattle.GetPvpRewardBox");
        Assert.Equal(Text("NotTrophies"), Notice());
        user = SignedIn(user.UserGoogleId);
        Assert.Equal(1, user.UserHaveRewardBoxCnt.ArtifactBoxCnt);
        Assert.Equal(1, user.UserPvpInfoData.PvpRewardNum);
        Assert.Equal(4, user.UserPvpInfoData.PvpPoint);
    }

    [Fact]
    public void SeasonRewardGivesTheRewardsOfTheUsersLeagueAndRankAndNothingWithoutARank()
    {
        UserInfo user = SignedIn();
        ClearLeague("Champion");
        user.UserPvpScore = 1600;
        int gold = user.UserHaveProperty.UserGold, diamond = user.UserHaveProperty.UserDiamond;
        Game.Run("call MenuBattle.PopupRankingSeasonReward");
        Assert.Equal("Get Pvp Ranking Reward", Game.Find<PopupCommonNotice2>().LabelName.text);
        Game.Find<PopupCommonNotice2>().ClickBtnYes();
        Assert.True(Game.Until(() => Find<UILabel>("LabelTestGG").text.Contains("/No Reward = -1")));

        bool saved = false;
        DB.Instance.AWSDDB.DdbSaveUserPvpChampionRanking(() => saved = true, null);
        Assert.True(Game.Until(() => saved));
        Game.Run("call MenuBattle.PopupRankingSeasonReward");
        Game.Find<PopupCommonNotice2>().ClickBtnYes();
        Assert.True(Game.Until(() => user.UserHaveProperty.UserGold == gold + 5000));
        Assert.Equal(diamond + 250, user.UserHaveProperty.UserDiamond);
        Assert.Contains("/Reward Position = 1", Find<UILabel>("LabelTestGG").text);
        Assert.True(Game.Until(() => !DB.Instance.AWSDDB.isSaving));
        Assert.Equal(gold + 5000, SignedIn(user.UserGoogleId).UserHaveProperty.UserGold);
    }

    [Fact]
    public void BattleMenuTestButtonsWriteTheirLabelAndTheVersionCheckQuitsUnderInspection()
    {
        UserInfo user = SignedIn();
        Game.Run("call MenuBattle.TestVersionCheck", "call MenuBattle.PlayfabGetSeverTime", "call MenuBattle.TestGetDisplayAccount",
            "call MenuBattle.ShowMenuOption", "call MenuBattle.ShowTutorial");
        string label = Find<UILabel>("LabelTestGG").text;
        Assert.Contains("/GameVersion = " + Application.version, label);
        Assert.Contains("/GetServerTime = ", label);
        Assert.Contains("/FID = ", label);
        MenuBattle menu = Game.Find<MenuBattle>();
        Assert.True(menu.MenuOptionObj.activeSelf);
        Assert.Equal(menu.MenuOptionObj, user.CurrentOpenPopupActiveFalse);
        Assert.Equal(1, menu.PopupTutorialObj.GetComponent<PopupTutorial>().TutorialNum);
        Game.NoErrorsFrom("MenuBattle");

        try
        {
            PlayFabServer.TitleData["ServerCheck"] = "true";
            Engine.LoadScene("Mainmenu");
            Assert.True(Game.Until(() => Notice() == "Quit battle king  for gameserver inspection."));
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
        Game.Run("call MenuInfinityBattle.OpenPopupEndlessBattle", "call PopupMissionEnemy.CreateMissionEnemy");
        string screen = Game.Screen();
        Assert.Contains("PopupEndlessBattle/LabelCurrentWave: 3", screen);
        Assert.Contains("PopupEndlessBattle/LabelMaxWave: 25", screen);
        Assert.Contains("PopupEndlessBattle/LabelMaxPoint: 900", screen);
        MissionEnemyItem[] waves = UnityEngine.Object.FindObjectsOfType<MissionEnemyItem>();
        Assert.Equal(Enumerable.Range(1, 10).Select(n => "WAVE " + n), waves.Select(w => w.LabelWaveLv.text));
        string[] icons = waves[0].GetComponentsInChildren<DungeonUnitIcon>().Where(i => i.MyIcon.enabled).Select(i => i.MyIcon.spriteName).ToArray();
        Assert.Equal(jAssetBundleMng.MngInfinityWaveData.Get(8000021).InfinityWaveDeckList.WaveDeckAll[0].WaveList.Where(w => w.Monster.MonsterCode != 5110000)
            .Select(w => jAssetBundleMng.MngMonsterData.Get(w.Monster.MonsterCode).MonsterImgName + "_icon"), icons);

        Game.Run("call PopupMissionEnemy.DestroyMissionEnemy", "wait 0.1");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<MissionEnemyItem>());
        Game.Run("call PopupEndlessBattle.GoEndlessBattleScene");
        Assert.True(Game.Until(() => Engine.LoadedScene == "Battle"));
        Assert.Equal(BATTLEKIND.INFINITYBATTLE, user.UserBattleKind);
        Assert.Equal(PLAYMODE.CHALLENGE, DB.Instance.MyPlayMode);
    }
}
