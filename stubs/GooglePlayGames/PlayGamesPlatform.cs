// Stand-in for Google Play Games (the plugin for Unity): the platform over UnityEngine.Social's sign-in stand-in.
// The server auth code names the signed-in id; leaderboards are Social's in-memory scores; the UI shows nothing.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            // This stub ignores the configuration, unlike Google Play Games, which builds its
            // client from it.
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public void GetServerAuthCode(Action<CommonStatusCodes, string> callback)
        {
            if (Social.localUser.authenticated)
                callback(CommonStatusCodes.Success, "authcode:" + Social.localUser.id);
            else
                callback(CommonStatusCodes.SignInRequired, null);
        }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            callback(new LeaderboardScoreData { Valid = Social.localUser.authenticated, Scores = Social.TopScores(leaderboardId, rowCount) });
        }

        /// <summary>
        /// In this stub nothing is shown, unlike Google Play Games, which opens its leaderboard
        /// screen for that id.
        /// </summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        Success = 0,
        SignInRequired = 4
    }

    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }

    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }

    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }

    public class LeaderboardScoreData
    {
        public bool Valid { get; internal set; }
        public IScore[] Scores { get; internal set; }
    }

    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder AddOauthScope(string scope)
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
