/*
 * These tests round-trip user data through the AWSDynamoDB object on DB.Instance: account
 * creation, a full save and reload of every column, and the PvP league ranking, matchmaking and
 * deletion calls. Every server request goes through Call, which passes success and failure
 * callbacks and waits until one of them fires. User ids are built from fresh GUIDs, so each run
 * writes rows of its own.
 */
using System;
using UnityEngine;
using Xunit;

public class ServerTests
{
    // A signed-in user whose account exists, on the Database object as the game has it.
    static UserInfo NewUser(string googleId, string nick)
    {
        // The engine is reset first so DB.Instance starts fresh. The Google id must be set before
        // TestCreateAccount, and a failure callback fails the test with its error code.
        Engine.Reset();
        UserInfo user = DB.Instance.USER;
        user.UserGoogleId = googleId;
        bool created = false;
        DB.Instance.AWSDDB.TestCreateAccount(nick, () => created = true, code => Assert.Fail("create failed " + code));
        Assert.True(Game.Until(() => created));
        return user;
    }

    static void Call(Action<MyDelegate, MyDelegate> request, bool expectOk = true)
    {
        // A nullable bool tells "not answered yet" from "failed", so Until waits for either
        // callback. Passing expectOk false lets a test require a failure instead.
        bool? ok = null;
        request(() => ok = true, () => ok = false);
        Assert.True(Game.Until(() => ok.HasValue));
        Assert.Equal(expectOk, ok.Value);
    }

    static string Columns(UserInfo u)
    {
        // All columns are serialised into one JSON string, so a saved and reloaded user compares
        // in a single assertion. Both sides use this same order.
        return jJSON.ToJSON(new object[] { u.UserNickName, u.UserGoogleAccount, u.UserHaveProperty, u.UserHaveMonsterList, u.UserMonsterUniqueNumCnt,
            u.UserWaveDeckList, u.UserPossibleCost, u.UserChallengeDungeonCode, u.UserEndlessInfoData, u.UserHaveRewardBoxCnt, u.UserHaveTreasure,
            u.UserPvpScore, u.UserPvpInfoData, u.UserGettedMonsterList, u.UserSeasonRankingVersion });
    }

    [Fact]
    public void SavedUserRowLoadsBackWithEveryColumn()
    {
        // The id is "save-" plus 32 hex digits; Substring(5, 8) takes the first 8 hex digits to
        // make a short nickname.
        string id = "save-" + Guid.NewGuid().ToString("N");
        UserInfo user = NewUser(id, "S" + id.Substring(5, 8));
        user.UserHaveProperty.UserGold = 4321;
        user.UserHaveMonsterList.MonsterList.Add(COMMON.UnitCodeToMonsterdata(UNITCODE.GABRIEL, "SS", id + "x"));
        user.UserMonsterUniqueNumCnt = 77;
        user.UserWaveDeckList.WaveDeckAll[2].WaveList[4].Monster = COMMON.UnitCodeToMonsterdata(UNITCODE.SLAYER, "A", id + "y");
        user.UserPossibleCost = 21;
        user.UserChallengeDungeonCode = 9000004;
        user.UserEndlessInfoData = new EndlessInfoData { ChallengeEndlessCode = 23, MaxWave = 25, MaxPoint = 900 };
        user.UserHaveRewardBoxCnt.UniqueBoxCnt = 2;
        user.UserHaveTreasure.FrozenHeartLv = 4;
        user.UserPvpScore = 612;
        user.UserPvpInfoData.WinCount = 9;
        user.GettedMonsterListAdd((int)UNITCODE.GABRIEL);
        user.UserSeasonRankingVersion = 3;
        // The snapshot is taken before saving, so the reloaded row must match the values set
        // above, not later ones.
        string before = Columns(user);
        Call((ok, fail) => DB.Instance.AWSDDB.DdbSaveUserInfo(ok, fail));

        Assert.Equal(before, Columns(Game.Reloaded(id)));
    }

    [Fact]
    public void LeagueRankingAndMatchmakingUseTheUsersLeagueTable()
    {
        AWSDynamoDB server = DB.Instance.AWSDDB;
        // These cases check the league boundaries: -15 and 199 are Rookie, 200 Junior, 500 Senior,
        // 1000 Veteran, 1500 Champion and 5000 Legend. A negative score falls into the lowest
        // league.
        Assert.Equal(new[] { "Rookie", "Rookie", "Junior", "Senior", "Veteran", "Champion", "Legend" },
            Array.ConvertAll(new[] { -15, 199, 200, 500, 1000, 1500, 5000 }, server.GetUserLeague));

        string id = "pvp-" + Guid.NewGuid().ToString("N");
        UserInfo user = NewUser(id, "P" + id.Substring(4, 8));
        // The server object is read again after NewUser's Engine.Reset, so the calls below go
        // through the current DB.Instance.
        server = DB.Instance.AWSDDB;
        Game.ClearLeague("Junior");
        server.DummyCreatePvpJuniorRankingList();
        Assert.True(Game.Until(() => Game.LeagueRows("Junior") == 10));
        // The Junior table holds 10 dummy rows, and a score of 255 lies in Junior's range (200 up
        // to 500), so the user's row joins them.
        user.UserPvpScore = 255;
        Call((ok, fail) => server.DdbSaveUserPvpJuniorRanking(ok, fail));

        Call((ok, fail) => server.DdbGetPvpRankingList(ok, fail));
        // There are at least 11 rows: the 10 dummies plus the user. The user's UserRanking must
        // equal its 1-based position, and the loop below checks that scores never rise down the
        // list.
        Assert.True(user.UserPvpTopRankerData.Count >= 11);
        Assert.Equal(user.UserPvpTopRankerData.FindIndex(r => r.NickName == user.UserNickName) + 1, user.UserPvpTopRankerData.Find(r => r.NickName == user.UserNickName).UserRanking);
        for (int i = 1; i < user.UserPvpTopRankerData.Count; i++)
            Assert.True(user.UserPvpTopRankerData[i - 1].PvpScore >= user.UserPvpTopRankerData[i].PvpScore);

        Call((ok, fail) => server.DddGetUserPvpRanking(ok, fail));
        Assert.Equal(user.UserPvpTopRankerData.Find(r => r.NickName == user.UserNickName).UserRanking, user.UserCurrentPvpRanking);

        // Matchmaking must choose someone other than the user, here a Junior dummy, whose first
        // wave deck has 10 waves.
        Call((ok, fail) => server.DdbFindMachingEnemy(ok, fail));
        Assert.NotEqual(id, user.EnemyGoogleId);
        Assert.StartsWith("Junior", user.EnemyNickName);
        Assert.Equal(10, user.EnemyWaveDeckList.WaveDeckAll[0].WaveList.Count);

        Call((ok, fail) => server.DdbDeleteUserPvpJuniorRanking(ok, fail));
        Call((ok, fail) => server.DddGetUserPvpRanking(ok, fail));
        // Once the user's row is deleted, the ranking lookup reports -1.
        Assert.Equal(-1, user.UserCurrentPvpRanking);
    }
}
