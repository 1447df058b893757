/*
 * Keeps the signed-in player's account in a DynamoDB row, with nested game data stored as JSON
 * text, and keeps one PvP ranking row per user in the table of their score's league. It also reads
 * table versions and maintenance state, picks PvP opponents, and drives the Google Play
 * leaderboard, achievements and dummy test accounts. Each public method reads what it needs from
 * UserInfo on the main thread, then hands an async DynamoDB call to Request. Request's
 * continuation puts a closure on the finished queue, and Update runs those closures, so only the
 * background work leaves Unity's thread. All instances share one static context, built lazily
 * under a lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;
using Amazon.Runtime;
using GooglePlayGames;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

// The game's server: the user row, the version row and the six PvP league tables in DynamoDB (the [DynamoDBTable]
// classes of TestUserInfoASW.cs), and the Google Play leaderboard and achievements. It sits on the Database object
// beside DB and UserInfo. Requests run in the background; their callbacks run in Update, on the game's thread.
// The endpoint is the setting DYNAMODB_ENDPOINT (default http://127.0.0.1:8000).
public class AWSDynamoDB : MonoBehaviour
{
    // This build's version code; the title data's GameVersion names the newest.
    public const int ClientVersionCode = 1;
    /// <summary>
    /// Hash key of the single version row that DdbGetVersionInfo loads.
    /// </summary>
    public const string VersionRowName = "GameVersion";
    /// <summary>
    /// Parallel to LeagueMinScores: league i begins at LeagueMinScores[i]. Both arrays must stay
    /// the same length with ascending scores, because GetUserLeague scans downward from the top
    /// entry.
    /// </summary>
    static readonly string[] Leagues = { "Rookie", "Junior", "Senior", "Veteran", "Champion", "Legend" };
    static readonly int[] LeagueMinScores = { 0, 200, 500, 1000, 1500, 2000 };

    /// <summary>
    /// Raised directly, without a null check, by GetDynamoDBUserInfoTest, so a handler must be
    /// attached to each event before that call.
    /// </summary>
    public event MyDelegate GetDBUserInfoSuccess;
    public event MyDelegate GetDBUserInfoFail;
    /// <summary>
    /// True from the start of DdbSaveUserInfo until its callback runs in Update, on success or
    /// failure.
    /// </summary>
    public bool isSaving;
    /// <summary>
    /// TestGetLeaderBoardData only appends to this text; nothing here clears it.
    /// </summary>
    public string BuildTestText = string.Empty;

    /// <summary>
    /// Static, so every AWSDynamoDB component and scene shares one client and context.
    /// </summary>
    static IDynamoDBContext context;
    static readonly object contextLock = new object();
    /// <summary>
    /// Background continuations add to this queue from thread-pool threads, and only Update removes
    /// items, on the main thread.
    /// </summary>
    readonly ConcurrentQueue<Action> finished = new ConcurrentQueue<Action>();

    UserInfo User
    {
        // GetComponent is a Unity call and is only valid on the main thread. That is why each
        // method copies its values out of User before starting background work.
        get { return GetComponent<UserInfo>(); }
    }

    static IDynamoDBContext Context
    {
        get
        {
            // The first requests can reach this getter from several pool threads at once; the lock
            // makes sure only one client is built.
            lock (contextLock)
            {
                if (context == null)
                {
                    string endpoint = Environment.GetEnvironmentVariable("DYNAMODB_ENDPOINT") ?? "http://127.0.0.1:8000";
                    // The fixed credentials and region are only used to sign requests; ServiceURL
                    // decides where requests go.
                    AmazonDynamoDBClient client = new AmazonDynamoDBClient(new BasicAWSCredentials("local", "local"),
                        new AmazonDynamoDBConfig { ServiceURL = endpoint, AuthenticationRegion = "us-east-1" });
                    // The factory returns the same client each time, so every use of the context
                    // shares it.
                    context = new DynamoDBContextBuilder().WithDynamoDBClient(() => client).Build();
                }
                return context;
            }
        }
    }

    void Update()
    {
        Action done;
        // Drains the whole queue each frame, running callbacks in the order their tasks finished.
        while (finished.TryDequeue(out done))
        {
            done();
        }
    }

    // Runs a request in the background; its answer comes back to Update.
    void Request<T>(Func<Task<T>> work, Action<T> success, Action fail)
    {
        // Task.Run unwraps the Task<T> that work returns. ContinueWith runs for a failed task as
        // well as a successful one, but here it only enqueues, so success and fail always run in a
        // later Update.
        Task.Run(work).ContinueWith(t => finished.Enqueue(() =>
        {
            if (t.IsFaulted)
            {
                // GetBaseException unwraps the AggregateException to the innermost error, which is
                // usually the SDK's error.
                Debug.Log(">>> DynamoDB fail = " + t.Exception.GetBaseException().Message);
                if (fail != null)
                {
                    fail();
                }
            }
            else
            {
                // success is invoked without a null check, unlike fail, so callers of this
                // overload must supply one.
                success(t.Result);
            }
        }));
    }

    void Request(Func<Task> work, MyDelegate success, MyDelegate fail)
    {
        // Wraps a Task with no result as a Task<bool>, so both kinds of request share one queue
        // path. Null callbacks are allowed here.
        Request(async () => { await work(); return true; }, ok => { if (success != null) success(); }, () => { if (fail != null) fail(); });
    }

    public void DDbDefaultSuccess()
    {
        Debug.Log(">>> DynamoDB ok");
    }

    public void DDbDefaultFail()
    {
        Debug.Log(">>> DynamoDB fail");
    }

    // ---- the user row ----

    public void GetDynamoDBUserInfoTest()
    {
        string googleId = User.UserGoogleId;
        // LoadAsync gives null when no row has this hash key, and that case is reported as a
        // failure.
        Request(() => Context.LoadAsync<TestUserInfoASW>(googleId), row =>
        {
            if (row == null)
            {
                GetDBUserInfoFail();
                return;
            }
            // Overwrites the in-memory account with the row's columns.
            ReadRow(row, User);
            GetDBUserInfoSuccess();
        }, () => GetDBUserInfoFail());
    }

    // A fresh account under that nickname: 1 = the nickname is another user's, 4 = not letters and digits only,
    // 0 = the server failed.
    public void TestCreateAccount(string nickName, MyDelegate success, Action<int> fail)
    {
        // Allows only ASCII letters and digits: "abc1" passes and "é" fails because its code is
        // 128 or more. An empty name passes, because All over no characters is true.
        if (!nickName.All(c => c < 128 && char.IsLetterOrDigit(c)))
        {
            fail(4);
            return;
        }
        string googleId = User.UserGoogleId;
        // The scan reads the whole table and returns every row whose NickName matches.
        // GetRemainingAsync collects all pages of the result.
        Request(() => Context.ScanAsync<TestUserInfoASW>(new[] { new ScanCondition("NickName", Amazon.DynamoDBv2.DocumentModel.ScanOperator.Equal, nickName) }).GetRemainingAsync(), rows =>
        {
            // A match owned by this same GoogleId does not count, so an account can be created
            // again under its own name.
            if (rows.Any(r => r.GoogleId != googleId))
            {
                fail(1);
                return;
            }
            // Replaces the in-memory account with starter data before the save writes it under the
            // user's GoogleId.
            NewAccount(User, nickName);
            DdbSaveUserInfo(success, () => { if (fail != null) fail(0); });
        }, () => { if (fail != null) fail(0); });
    }

    // What a new player starts with: some gold, keys and slots, three heroes, and three empty ten-slot decks.
    static void NewAccount(UserInfo user, string nickName)
    {
        user.UserNickName = nickName;
        // The key timestamp is stored as DateTime.Now in the device culture's text format.
        user.UserHaveProperty = new HaveProperty { UserGold = 1000, UserActionKey = 5, UserMaxMonCnt = 30, UserActionKeyLastGetTime = DateTime.Now.ToString(), UserDeviceSubtractTime = TimeSpan.Zero.ToString() };
        user.UserHaveRewardBoxCnt = new HaveRewardBoxCnt();
        user.UserHaveTreasure = new HaveTreasure();
        user.UserPvpInfoData = new PvpInfoData();
        user.UserEndlessInfoData = new EndlessInfoData { ChallengeEndlessCode = 1 };
        user.UserGettedMonsterList = new GettedMonsterList();
        user.UserHaveMonsterList = new HaveMonsterList();
        user.UserMonsterUniqueNumCnt = 0;
        foreach (UNITCODE code in new[] { UNITCODE.DEFENDER, UNITCODE.ACHER, UNITCODE.KNIGHT })
        {
            // Unique ids are GoogleId plus a post-incremented counter. For id "G" the heroes get
            // "G0", "G1" and "G2", and the counter ends at 3.
            user.UserHaveMonsterList.MonsterList.Add(COMMON.UnitCodeToMonsterdata(code, "D", user.UserGoogleId + user.UserMonsterUniqueNumCnt++));
            user.GettedMonsterListAdd((int)code);
        }
        user.UserWaveDeckList = new WaveDeckList();
        for (int deck = 0; deck < 3; deck++)
        {
            WaveDeck waveDeck = new WaveDeck();
            for (int slot = 0; slot < 10; slot++)
            {
                // Slots are numbered 0 to 9, and each holds a BLANK unit made without a unique id.
                waveDeck.WaveList.Add(new DeckMonster { DeckNum = slot, Monster = COMMON.UnitCodeToMonsterdata(UNITCODE.BLANK, "M") });
            }
            user.UserWaveDeckList.WaveDeckAll.Add(waveDeck);
        }
        user.UserPvpScore = 0;
        // GoogleAchivementIncrease subtracts this same base to measure dungeon progress.
        user.UserChallengeDungeonCode = 9000001;
        user.UserPossibleCost = 15;
        user.UserTutorialStepMenu = 0;
        user.UserTutorialStepBattle = 0;
        user.UserIsTutorail = true;
    }

    public void DdbSaveUserInfo(MyDelegate success, MyDelegate fail, bool flag = false)
    {
        // The row is a snapshot taken now, so changes made to User while the save is in flight are
        // not in it.
        TestUserInfoASW row = WriteRow(User);
        isSaving = true;
        // isSaving is cleared on both paths, and the null checks let callers pass no callback.
        Request(() => Context.SaveAsync(row), () => { isSaving = false; if (success != null) success(); }, () => { isSaving = false; if (fail != null) fail(); });
    }

    /// <summary>
    /// Structured columns are JSON text turned back into objects. The GoogleId is not read, so the
    /// user keeps the id the row was loaded with.
    /// </summary>
    static void ReadRow(TestUserInfoASW row, UserInfo user)
    {
        user.UserNickName = row.NickName;
        user.UserGoogleAccount = row.GoogleAccount;
        user.UserHaveProperty = jJSON.FromJSON<HaveProperty>(row.HavePropertyData);
        user.UserHaveMonsterList = jJSON.FromJSON<HaveMonsterList>(row.HaveMonsterData);
        user.UserMonsterUniqueNumCnt = row.MonsterUniqueNumCnt;
        user.UserWaveDeckList = jJSON.FromJSON<WaveDeckList>(row.WaveDeckData);
        user.UserPossibleCost = row.PossibleCost;
        user.UserChallengeDungeonCode = row.ChallengeDungeonCode;
        user.UserEndlessInfoData = jJSON.FromJSON<EndlessInfoData>(row.EndlessData);
        user.UserHaveRewardBoxCnt = jJSON.FromJSON<HaveRewardBoxCnt>(row.HaveRewardBoxData);
        user.UserHaveTreasure = jJSON.FromJSON<HaveTreasure>(row.HaveTreasureData);
        user.UserPvpScore = row.PvpScore;
        user.UserPvpInfoData = jJSON.FromJSON<PvpInfoData>(row.PvpData);
        user.UserGettedMonsterList = jJSON.FromJSON<GettedMonsterList>(row.GettedMonster);
        user.UserSeasonRankingVersion = row.SeasonRankingVersionData;
        user.UserSaledStarterPackageA = row.SaledStarterPackageA;
        user.UserSaledStarterPackageB = row.SaledStarterPackageB;
        user.UserSaledStarterPackageC = row.SaledStarterPackageC;
        user.UserTutorialStepMenu = row.TutorialStepMenu;
        user.UserTutorialStepBattle = row.TutorialStepBattle;
        user.UserIsTutorail = row.IsTutorial;
    }

    static TestUserInfoASW WriteRow(UserInfo user)
    {
        // Mirrors ReadRow column by column, so a new column has to be added to both methods.
        return new TestUserInfoASW
        {
            GoogleId = user.UserGoogleId,
            GoogleAccount = user.UserGoogleAccount,
            NickName = user.UserNickName,
            HavePropertyData = jJSON.ToJSON(user.UserHaveProperty),
            HaveMonsterData = jJSON.ToJSON(user.UserHaveMonsterList),
            MonsterUniqueNumCnt = user.UserMonsterUniqueNumCnt,
            WaveDeckData = jJSON.ToJSON(user.UserWaveDeckList),
            PossibleCost = user.UserPossibleCost,
            ChallengeDungeonCode = user.UserChallengeDungeonCode,
            EndlessData = jJSON.ToJSON(user.UserEndlessInfoData),
            HaveRewardBoxData = jJSON.ToJSON(user.UserHaveRewardBoxCnt),
            HaveTreasureData = jJSON.ToJSON(user.UserHaveTreasure),
            PvpScore = user.UserPvpScore,
            PvpData = jJSON.ToJSON(user.UserPvpInfoData),
            GettedMonster = jJSON.ToJSON(user.UserGettedMonsterList),
            SeasonRankingVersionData = user.UserSeasonRankingVersion,
            SaledStarterPackageA = user.UserSaledStarterPackageA,
            SaledStarterPackageB = user.UserSaledStarterPackageB,
            SaledStarterPackageC = user.UserSaledStarterPackageC,
            TutorialStepMenu = user.UserTutorialStepMenu,
            TutorialStepBattle = user.UserTutorialStepBattle,
            IsTutorial = user.UserIsTutorail,
        };
    }

    // ---- versions ----

    // Maintenance (title data ServerCheck) or a newer build (title data GameVersion) stops the game; else it goes on.
    public void GetServerTitleVersion(MyDelegate stop, MyDelegate goOn)
    {
        // An empty request returns every title data key.
        PlayFabClientAPI.GetTitleData(new GetTitleDataRequest(), result =>
        {
            string value;
            // Maintenance takes precedence over a version check and matches only the exact text
            // "true".
            if (result.Data.TryGetValue("ServerCheck", out value) && value == "true")
            {
                User.StartVersionCheck = COMMON.SERVERCHECKTIME;
                stop();
            }
            else if (result.Data.TryGetValue("GameVersion", out value) && jJSON.FromJSON<PlayfabGameVersion>(value).VersionCode > ClientVersionCode)
            {
                // GameVersion is JSON whose VersionCode is compared with this build: for example 2
                // > 1 stops the game, while 1 lets it go on.
                User.StartVersionCheck = COMMON.NEEDUPDATAVERSION;
                // The out argument writes the field directly, and a missing key leaves it null.
                result.Data.TryGetValue("GameUpdateURL", out User.GameUpdateURL);
                stop();
            }
            else
            {
                goOn();
            }
        }, error => { DDbDefaultFail(); goOn(); });
    }

    // The data tables' versions, from the version row; without it they stay as they are (0: always download).
    public void DdbGetVersionInfo(MyDelegate done)
    {
        Request(() => Context.LoadAsync<VersionInfoASW>(VersionRowName), row =>
        {
            if (row == null)
            {
                DDbDefaultFail();
                // done runs on all three paths, so the caller's startup chain always continues.
                done();
                return;
            }
            VersionData v = User.GameVersion;
            v.MonsterVersion = row.MonsterVersionData;
            v.UpgradeMonsterVersion = row.UpgradeMonsterVersionData;
            v.MonsterAbilityVersion = row.MonsterAbilityVersionData;
            v.DungeonWaveVersion = row.DungeonWaveVersionData;
            v.InfinityWaveVersion = row.InfinityWaveVersionData;
            v.InfinityLevelVersion = row.InfinityLevelVersionData;
            v.RewardBoxVersion = row.RewardBoxVersionData;
            v.PvpRewardBoxVersion = row.PvpRewardBoxVersionData;
            v.PvpRankingRewardVersion = row.PvpRankingRewardVersionData;
            v.TreasureVersion = row.TreasureVersionData;
            v.TreasureAbilityVersion = row.TreasureAbilityVersionData;
            v.RankingSeasonVersion = row.RankingSeasonVersionData;
            done();
        }, () => done());
    }

    // ---- PvP leagues ----

    // The league of a score; below the first threshold (the stake taken at a battle's start) is still Rookie.
    public string GetUserLeague(int score)
    {
        // Walks down from Legend to index 1, and index 0 is the fallback. Score 750 fails 2000,
        // 1500 and 1000 but passes 500, giving Senior. A negative score gives Rookie.
        for (int i = Leagues.Length - 1; i > 0; i--)
        {
            if (score >= LeagueMinScores[i])
            {
                return Leagues[i];
            }
        }
        return Leagues[0];
    }

    // The league table's row class, Ranking<League>ASW.
    static Type LeagueRow(string league)
    {
        // The class is looked up by name in the assembly of RankingRookieASW. Assembly.GetType
        // returns null for a name that matches no class.
        return typeof(RankingRookieASW).Assembly.GetType("Ranking" + league + "ASW");
    }

    static Task CallForLeague(string method, string league, params object[] args)
    {
        // Finds one of this class's private static generic methods by name, closes it over the
        // league's row type and invokes it. args must match the method's parameters in order, and
        // the result is the method's Task.
        return (Task)typeof(AWSDynamoDB).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(LeagueRow(league)).Invoke(null, args);
    }

    static Task SaveRankingRow<T>(string googleId, string nickName, int score, string league) where T : new()
    {
        // dynamic lets a generic T with no shared interface be filled in. Every league row class
        // therefore needs GoogleId, NickName, PvpScore and RankingClass members of matching types;
        // binding errors at run time fault the task.
        dynamic row = new T();
        row.GoogleId = googleId;
        row.NickName = nickName;
        row.PvpScore = score;
        row.RankingClass = league;
        // The cast back to T lets SaveAsync<T> pick the league's table.
        return Context.SaveAsync((T)row);
    }

    static Task DeleteRankingRow<T>(string googleId)
    {
        return Context.DeleteAsync<T>(googleId);
    }

    // A league's rows, best score first.
    static async Task<List<RankingRow>> ScanRankingRows<T>()
    {
        List<RankingRow> rows = new List<RankingRow>();
        // An empty condition list scans the whole table, across all pages.
        foreach (dynamic row in await Context.ScanAsync<T>(new List<ScanCondition>()).GetRemainingAsync())
        {
            rows.Add(new RankingRow { GoogleId = row.GoogleId, NickName = row.NickName, PvpScore = row.PvpScore });
        }
        // Sorts by descending score. List.Sort is not stable, so the order among equal scores is
        // not fixed.
        rows.Sort((a, b) => b.PvpScore.CompareTo(a.PvpScore));
        return rows;
    }

    static List<PvpTopRankerData> Rankers(List<RankingRow> rows)
    {
        // Rank is index plus one, so equal scores still get different ranks.
        return rows.Select((r, i) => new PvpTopRankerData { NickName = r.NickName, PvpScore = r.PvpScore, UserRanking = i + 1 }).ToList();
    }

    class RankingRow
    {
        public string GoogleId;
        public string NickName;
        public int PvpScore;
    }

    void SaveRanking(string league, MyDelegate success, MyDelegate fail)
    {
        string googleId = User.UserGoogleId, nickName = User.UserNickName;
        int score = User.UserPvpScore;
        // league is passed twice: once to choose the table and once as the row's RankingClass
        // value.
        Request(() => CallForLeague("SaveRankingRow", league, googleId, nickName, score, league), success, fail);
    }

    void DeleteRanking(string league, MyDelegate success, MyDelegate fail)
    {
        string googleId = User.UserGoogleId;
        Request(() => CallForLeague("DeleteRankingRow", league, googleId), success, fail);
    }

    void ScanRanking(string league, Action<List<RankingRow>> done, MyDelegate fail)
    {
        // fail is wrapped into an Action and invoked without a null check, so it must not be null.
        Request(() => (Task<List<RankingRow>>)CallForLeague("ScanRankingRows", league), done, () => fail());
    }

    /// <summary>
    /// Each public wrapper fixes one league name for SaveRanking; the Delete wrappers below do the
    /// same for DeleteRanking.
    /// </summary>
    public void DdbSaveUserPvpRookieRanking(MyDelegate success, MyDelegate fail) { SaveRanking("Rookie", success, fail); }
    public void DdbSaveUserPvpJuniorRanking(MyDelegate success, MyDelegate fail) { SaveRanking("Junior", success, fail); }
    public void DdbSaveUserPvpSeniorRanking(MyDelegate success, MyDelegate fail) { SaveRanking("Senior", success, fail); }
    public void DdbSaveUserPvpVeteranRanking(MyDelegate success, MyDelegate fail) { SaveRanking("Veteran", success, fail); }
    public void DdbSaveUserPvpChampionRanking(MyDelegate success, MyDelegate fail) { SaveRanking("Champion", success, fail); }
    public void DdbSaveUserPvpLegendRanking(MyDelegate success, MyDelegate fail) { SaveRanking("Legend", success, fail); }

    public void DdbDeleteUserPvpRookieRanking(MyDelegate success, MyDelegate fail) { DeleteRanking("Rookie", success, fail); }
    public void DdbDeleteUserPvpJuniorRanking(MyDelegate success, MyDelegate fail) { DeleteRanking("Junior", success, fail); }
    public void DdbDeleteUserPvpSeniorRanking(MyDelegate success, MyDelegate fail) { DeleteRanking("Senior", success, fail); }
    public void DdbDeleteUserPvpVeteranRanking(MyDelegate success, MyDelegate fail) { DeleteRanking("Veteran", success, fail); }
    public void DdbDeleteUserPvpChampionRanking(MyDelegate success, MyDelegate fail) { DeleteRanking("Champion", success, fail); }
    public void DdbDeleteUserPvpLegendRanking(MyDelegate success, MyDelegate fail) { DeleteRanking("Legend", success, fail); }

    // The user's league, best first.
    public void DdbGetPvpRankingList(MyDelegate success, MyDelegate fail)
    {
        // The league comes from the current score, so once a score crosses a threshold the scan
        // reads the new league's table.
        ScanRanking(GetUserLeague(User.UserPvpScore), rows => { User.UserPvpTopRankerData = Rankers(rows); success(); }, fail);
    }

    public void DdbGetPvpLegendRankingList(MyDelegate success, MyDelegate fail)
    {
        ScanRanking("Legend", rows => { User.UserPvpTopLegendRankerData = Rankers(rows); success(); }, fail);
    }

    // The user's place in their league, -1 when they have no row there.
    public void DddGetUserPvpRanking(MyDelegate success, MyDelegate fail)
    {
        string googleId = User.UserGoogleId;
        ScanRanking(GetUserLeague(User.UserPvpScore), rows =>
        {
            // FindIndex gives -1 when the user has no row. Otherwise the result becomes 1-based,
            // so index 0 becomes rank 1.
            User.UserCurrentPvpRanking = rows.FindIndex(r => r.GoogleId == googleId);
            if (User.UserCurrentPvpRanking >= 0)
            {
                User.UserCurrentPvpRanking++;
            }
            success();
        }, fail);
    }

    // An opponent from the user's league, chosen at random: their deck, nickname and treasures.
    public void DdbFindMachingEnemy(MyDelegate success, MyDelegate fail)
    {
        string googleId = User.UserGoogleId;
        ScanRanking(GetUserLeague(User.UserPvpScore), rows =>
        {
            // Excludes the user's own row, so a league holding only the user fails.
            List<RankingRow> others = rows.FindAll(r => r.GoogleId != googleId);
            if (others.Count == 0)
            {
                fail();
                return;
            }
            // The integer Random.Range excludes its upper bound, so any index from 0 to Count-1
            // can be chosen. This runs in Update, on the main thread.
            string enemyId = others[UnityEngine.Random.Range(0, others.Count)].GoogleId;
            // A second request started from inside a callback; its answer arrives in a later
            // Update.
            Request(() => Context.LoadAsync<TestUserInfoASW>(enemyId), row =>
            {
                if (row == null)
                {
                    fail();
                    return;
                }
                // Only the opponent's id, name, deck and treasures are copied.
                User.EnemyGoogleId = row.GoogleId;
                User.EnemyNickName = row.NickName;
                User.EnemyWaveDeckList = jJSON.FromJSON<WaveDeckList>(row.WaveDeckData);
                User.EnemyUserHaveTreasure = jJSON.FromJSON<HaveTreasure>(row.HaveTreasureData);
                success();
            }, () => fail());
        }, fail);
    }

    // ---- Google Play ----

    public void PostScoreLB(int score, MyDelegate success, MyDelegate fail)
    {
        // Reports the score through Unity's active Social platform, which calls back with true on
        // success.
        Social.ReportScore(score, "YOUR_LEADERBOARD_ID", ok =>
        {
            if (ok)
                success();
            else
                fail();
        });
    }

    // The endless leaderboard's top ten, logged.
    public void TestGetLeaderBoardData(MyDelegate success, MyDelegate fail)
    {
        // Requests the top ten public, all-time scores.
        PlayGamesPlatform.Instance.LoadScores("YOUR_LEADERBOARD_ID", GooglePlayGames.BasicApi.LeaderboardStart.TopScores, 10, GooglePlayGames.BasicApi.LeaderboardCollection.Public, GooglePlayGames.BasicApi.LeaderboardTimeSpan.AllTime, data =>
        {
            if (!data.Valid)
            {
                fail();
                return;
            }
            foreach (UnityEngine.SocialPlatforms.IScore score in data.Scores)
            {
                // Appends one "/rank:userID=value" piece for each score.
                BuildTestText += "/" + score.rank + ":" + score.userID + "=" + score.value;
            }
            success();
        });
    }

    // Brings the achievements up to what the user has done.
    public void GoogleAchivementIncrease()
    {
        // For example, dungeon code 9000004 reports 3.
        User.SetUserAchivement(COMMON.ACHIVEDUNGEON, User.UserChallengeDungeonCode - 9000001);
        User.SetUserAchivement(COMMON.ACHIVEPVP, User.UserPvpInfoData.WinCount);
        // The endless level reached minus one.
        User.SetUserAchivement(COMMON.ACHIVEMISSON, User.GetUserEndlessBattleLevel(User.UserEndlessInfoData.ChallengeEndlessCode) - 1);
    }

    // Times one write of a ManTest row.
    public void WriteUserInfoPerformanceTest()
    {
        // Timed until the callback runs in Update, so the figure includes waiting for the next
        // frame.
        DateTime start = DateTime.Now;
        TestManASW row = new TestManASW { ManID = User.UserGoogleId, ManScore = User.UserPvpScore };
        Request(() => Context.SaveAsync(row), () => Debug.Log(">>> ManTest write " + (DateTime.Now - start).TotalMilliseconds + " ms"), DDbDefaultFail);
    }

    // ---- test accounts ----

    // An account with a full deck of random heroes and its row in the league of its score.
    void CreateDummy(string googleId, string nickName, int score)
    {
        UserInfo dummy = new UserInfo();
        dummy.UserGoogleId = googleId;
        // Starts from the normal starter account, then replaces every deck slot below.
        NewAccount(dummy, nickName);
        dummy.UserPvpScore = score;
        UNITCODE[] units = { UNITCODE.ACHER, UNITCODE.AVENGER, UNITCODE.AXESOLDIER, UNITCODE.CANNONSOLDIER, UNITCODE.DEFENDER, UNITCODE.KNIGHT, UNITCODE.MAGICIAN, UNITCODE.PRIEST, UNITCODE.SLAYER, UNITCODE.WARLOCK };
        foreach (WaveDeck deck in dummy.UserWaveDeckList.WaveDeckAll)
        {
            foreach (DeckMonster slot in deck.WaveList)
            {
                // Unique ids continue from the counter that NewAccount left at 3.
                slot.Monster = COMMON.UnitCodeToMonsterdata(units[UnityEngine.Random.Range(0, units.Length)], "R", googleId + dummy.UserMonsterUniqueNumCnt++);
            }
        }
        TestUserInfoASW row = WriteRow(dummy);
        string league = GetUserLeague(score);
        // Both writes run in one task in order, so if the user row fails, the league row is never
        // written.
        Request(async () => { await Context.SaveAsync(row); await CallForLeague("SaveRankingRow", league, googleId, nickName, score, league); }, DDbDefaultSuccess, DDbDefaultFail);
    }

    public void DummyCreateAccountList()
    {
        for (int i = 0; i < 12; i++)
        {
            // Scores run from 0 to 2200 in steps of 200. They fall as Rookie 0; Junior 200 and
            // 400; Senior 600 and 800; Veteran 1000, 1200 and 1400; Champion 1600 and 1800; Legend
            // 2000 and 2200.
            CreateDummy("Dummy" + i, "Dummy" + i, i * 200);
        }
    }

    public void TestDummyCreateAccountList()
    {
        for (int i = 0; i < COMMON.TESTENEMYID.Length; i++)
        {
            // Scores go up by 50 for each id in COMMON.TESTENEMYID.
            CreateDummy(COMMON.TESTENEMYID[i], COMMON.TESTENEMYID[i], i * 50);
        }
    }

    void DummyLeague(int league)
    {
        for (int i = 0; i < 10; i++)
        {
            // Scores run from the league minimum up by 0 to 90 in steps of 10, for example Legend
            // 2000 to 2090. Every threshold gap is at least 200, so all ten stay in that league.
            CreateDummy(Leagues[league] + i, Leagues[league] + i, LeagueMinScores[league] + i * 10);
        }
    }

    public void DummyCreatePvpRookieRankingList() { DummyLeague(0); }
    public void DummyCreatePvpJuniorRankingList() { DummyLeague(1); }
    public void DummyCreatePvpSeniorRankingList() { DummyLeague(2); }
    public void DummyCreatePvpVeteranRankingList() { DummyLeague(3); }
    public void DummyCreatePvpChampionRankingList() { DummyLeague(4); }
    public void DummyCreatePvpLegendRankingList() { DummyLeague(5); }
}
