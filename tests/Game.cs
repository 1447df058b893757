// Starts a scene as the Player does and feeds it the Player's commands.
using System;
using System.Collections.Generic;
using System.IO;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Amazon.Runtime;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All tests share this class's statics, Engine, DB.Instance, PlayerPrefs and the process
/// environment, which is why the assembly turns off test parallelization.
/// </summary>
static class Game
{
    public static void Start(string scene)
    {
        // Fresh runs before the scene starts, so the scene never sees the last test's objects,
        // downloads or prefs.
        Fresh();
        Player.Program.Start(scene);
    }

    // A new start of the game in this process: the last test's objects go, and so do the downloads that its
    // MngNetwork left unfinished (a real start begins with none).
    public static void Fresh()
    {
        Engine.Reset();
        jAssetBundleMng.DownloadingWWWs.Clear();
        // Prefs are cleared too, since tests assert on keys such as ChangeDeckExist and
        // LAST_SET_WAVE that a previous test may have set.
        PlayerPrefs.DeleteAll();
    }

    public static void Run(params string[] commands)
    {
        foreach (string c in commands)
            Player.Program.Run(c);
    }

    // The Player's `show`, as text.
    public static string Screen()
    {
        TextWriter console = Console.Out;
        StringWriter screen = new StringWriter();
        // Show writes to the console, so its output is captured by swapping Console.Out for a
        // buffer.
        Console.SetOut(screen);
        try
        {
            Player.Program.Show();
        }
        finally
        {
            // Restoring in finally means a throwing Show cannot leave the rest of the run writing
            // into a dropped buffer.
            Console.SetOut(console);
        }
        return screen.ToString();
    }

    // Runs frames without the real-time pacing (for game time that waits on no network), then paces them again.
    public static void Unpaced(Action run)
    {
        Unpaced(() => { run(); return true; });
    }

    public static T Unpaced<T>(Func<T> run)
    {
        Engine.Paced = false;
        try
        {
            return run();
        }
        finally
        {
            // Pacing comes back in finally, so a failing assertion inside run still leaves the
            // next test paced.
            Engine.Paced = true;
        }
    }

    // Runs frames until the condition holds, for at most that many seconds of game time.
    public static bool Until(System.Func<bool> condition, float seconds = 10f)
    {
        // The loop counts 30 frames per second of game time, so the default 10 seconds is at most
        // 300 frames. The condition is checked once more after the loop, so success on the last
        // frame still counts.
        for (int i = 0; i < seconds * 30 && !condition(); i++)
            Engine.RunFrame();
        return condition();
    }

    // The sign-in stand-in's Google id, then the login scene.
    public static void SignIn(string googleId)
    {
        // The variable has to be set before the login scene starts, because a scene started
        // earlier would not pick it up.
        System.Environment.SetEnvironmentVariable("GOOGLE_PLAY_ID", googleId);
        Start("LoginScene");
    }

    // A fresh start that loads that user's row from DynamoDB, as the login does.
    public static UserInfo Reloaded(string googleId)
    {
        // Only the engine is reset, not Fresh, so prefs and downloads stay. The USER read next
        // belongs to the new start, not to the caller's object.
        Engine.Reset();
        UserInfo loaded = DB.Instance.USER;
        loaded.UserGoogleId = googleId;
        bool done = false;
        // The handler is attached before the request goes out, so a success raised during the call
        // itself is not missed.
        DB.Instance.AWSDDB.GetDBUserInfoSuccess += () => done = true;
        DB.Instance.AWSDDB.GetDynamoDBUserInfoTest();
        Assert.True(Until(() => done));
        return loaded;
    }

    // A client of the tests' DynamoDB, beside the game's own.
    public static AmazonDynamoDBClient Client()
    {
        // The endpoint comes from DYNAMODB_ENDPOINT. A region is still given because the SDK needs
        // one to sign requests when ServiceURL is set.
        return new AmazonDynamoDBClient(new BasicAWSCredentials("local", "local"),
            new AmazonDynamoDBConfig { ServiceURL = Environment.GetEnvironmentVariable("DYNAMODB_ENDPOINT"), AuthenticationRegion = "us-east-1" });
    }

    // Empties a league's ranking table, so that no one else is in it.
    public static void ClearLeague(string league)
    {
        // Table names follow Ranking<league>Table, for example RankingSeniorTable.
        string table = "Ranking" + league + "Table";
        using (AmazonDynamoDBClient client = Client())
            foreach (Dictionary<string, AttributeValue> row in client.ScanAsync(new ScanRequest(table)).Result.Items)
                client.DeleteItemAsync(table, new Dictionary<string, AttributeValue> { ["GoogleId"] = row["GoogleId"] }).Wait();
    }

    public static int LeagueRows(string league)
    {
        using (AmazonDynamoDBClient client = Client())
            return client.ScanAsync(new ScanRequest("Ranking" + league + "Table")).Result.Items.Count;
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    // The 13 tables, as the game loads them: the version row from DynamoDB, then the bundles. They stay loaded
    // for the whole run, as jAssetBundleMng keeps them in statics.
    public static void LoadBundles()
    {
        // Once loaded, the tables are not loaded again. Later calls only assert.
        if (!BundlesDone())
        {
            Fresh();
            jAssetBundleMng.Instance.Init();
            // 150 frames is five seconds at the rate Until counts.
            for (int i = 0; i < 150 && !BundlesDone(); i++)
                Engine.RunFrame();
        }
        Assert.True(BundlesDone());
    }

    static bool BundlesDone()
    {
        return jAssetBundleMng.MngItemData.IsDone && jAssetBundleMng.MngMonsterData.IsDone && jAssetBundleMng.MngWaveData.IsDone
            && jAssetBundleMng.MngUgradeData.IsDone && jAssetBundleMng.MngMonsterAbilityData.IsDone && jAssetBundleMng.MngDungeonWaveData.IsDone
            && jAssetBundleMng.MngInfinityWaveData.IsDone && jAssetBundleMng.MngInfinityLevelData.IsDone && jAssetBundleMng.MngRewardBoxData.IsDone
            && jAssetBundleMng.MngPvpRewardBoxData.IsDone && jAssetBundleMng.MngPvpRankingReward.IsDone && jAssetBundleMng.MngTreasureData.IsDone
            && jAssetBundleMng.MngTreasureAbilityData.IsDone;
    }

    public static void NoErrors()
    {
        Assert.Empty(Engine.Errors);
    }

    // None of the errors logged so far came from that class.
    public static void NoErrorsFrom(string className)
    {
        // The leading space and trailing dot match a stack frame such as "
        // yWaveSettingMenu.Method". A class whose name only ends with the given one does not
        // match.
        Assert.DoesNotContain(Engine.Errors, e => e.StackTrace.Contains(" " + className + "."));
    }
}
