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
}
