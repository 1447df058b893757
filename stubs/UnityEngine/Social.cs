// Stand-in for the Unity engine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms), the sign-in behind
// Google Play Games: Authenticate succeeds with the Google id of the setting GOOGLE_PLAY_ID (default "GoogleTestId");
// scores and achievement progress are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string leaderboardID { get; }
        string userID { get; }
        long value { get; }
        int rank { get; }
    }

    internal class UserProfile : ILocalUser
    {
        public string id { get; internal set; }
        public string userName { get; internal set; }
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            id = Environment.GetEnvironmentVariable("GOOGLE_PLAY_ID") ?? "GoogleTestId";
            userName = id;
            authenticated = true;
            // The callback runs before Authenticate returns, where a real sign-in calls it later,
            // once the platform answers.
            callback(true);
        }
    }

    internal class Score : IScore
    {
        public string leaderboardID { get; internal set; }
        public string userID { get; internal set; }
        public long value { get; internal set; }
        public int rank { get; internal set; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly UserProfile user = new UserProfile();
        // Each leaderboard's best score per user, and each achievement's progress.
        internal static readonly Dictionary<string, Dictionary<string, long>> Boards = new Dictionary<string, Dictionary<string, long>>();
        public static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

        public static ILocalUser localUser
        {
            get { return user; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                callback(false);
                return;
            }
            if (!Boards.ContainsKey(board))
                Boards[board] = new Dictionary<string, long>();
            long best;
            if (!Boards[board].TryGetValue(user.id, out best) || score > best)
                Boards[board][user.id] = score;
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated)
                Achievements[achievementID] = progress;
            callback(user.authenticated);
        }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            // Each id comes back as a profile named by the id itself, without asking any service.
            callback(userIDs.Select(i => (IUserProfile)new UserProfile { id = i, userName = i }).ToArray());
        }

        internal static IScore[] TopScores(string board, int count)
        {
            Dictionary<string, long> scores;
            if (!Boards.TryGetValue(board, out scores))
                return new IScore[0];
            return scores.OrderByDescending(p => p.Value).Take(count)
                .Select((p, i) => (IScore)new Score { leaderboardID = board, userID = p.Key, value = p.Value, rank = i + 1 }).ToArray();
        }
    }
}
