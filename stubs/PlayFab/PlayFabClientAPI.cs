// Stand-in for PlayFab (the game back-end service's client SDK): the client calls the game makes, answered from
// memory. A Google server auth code signs in as one PlayFab id per Google id; title data is what the server side
// (PlayFabServer.TitleData) holds. Answers come back at once.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId { get; set; } = "BattleKing";
    }

    public class PlayFabError
    {
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails = new Dictionary<string, List<string>>();
    }

    // The service's side: the title's data, and each player's data and statistics.
    public static class PlayFabServer
    {
        public static readonly Dictionary<string, string> TitleData = new Dictionary<string, string>();
        internal static readonly Dictionary<string, string> Players = new Dictionary<string, string>();
        internal static readonly Dictionary<string, Dictionary<string, string>> UserData = new Dictionary<string, Dictionary<string, string>>();
        internal static readonly Dictionary<string, Dictionary<string, int>> Statistics = new Dictionary<string, Dictionary<string, int>>();
        internal static string Current;
    }

    public static class PlayFabClientAPI
    {
        static bool SignedIn(Action<PlayFabError> error)
        {
            if (PlayFabServer.Current == null)
                error(new PlayFabError { ErrorMessage = "Must be logged in to call this method" });
            return PlayFabServer.Current != null;
        }

        public static void LoginWithGoogleAccount(LoginWithGoogleAccountRequest request, Action<LoginResult> result, Action<PlayFabError> error)
        {
            // The code is not exchanged with Google as on the service: any code that starts with
            // "authcode:" is accepted and the rest of it is taken as the Google id, and the
            // request's TitleId is not checked.
            if (string.IsNullOrEmpty(request.ServerAuthCode) || !request.ServerAuthCode.StartsWith("authcode:"))
            {
                error(new PlayFabError { ErrorMessage = "Invalid Google server auth code" });
                return;
            }
            string google = request.ServerAuthCode.Substring("authcode:".Length);
            string id;
            if (!PlayFabServer.Players.TryGetValue(google, out id))
            {
                if (!request.CreateAccount)
                {
                    error(new PlayFabError { ErrorMessage = "User not found" });
                    return;
                }
                // Ids are handed out in sign-up order rather than by the service: the first new
                // account gets "0000000000000001", the eleventh "000000000000000B".
                id = (PlayFabServer.Players.Count + 1).ToString("X16");
                PlayFabServer.Players[google] = id;
            }
            PlayFabServer.Current = id;
            result(new LoginResult { PlayFabId = id });
        }

        public static void GetTime(GetTimeRequest request, Action<GetTimeResult> result, Action<PlayFabError> error)
        {
            if (SignedIn(error))
                result(new GetTimeResult { Time = DateTime.UtcNow });
        }

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> result, Action<PlayFabError> error)
        {
            if (SignedIn(error))
                result(new GetTitleDataResult { Data = new Dictionary<string, string>(PlayFabServer.TitleData) });
        }

        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> result, Action<PlayFabError> error)
        {
            if (!SignedIn(error))
                return;
            if (!PlayFabServer.UserData.ContainsKey(PlayFabServer.Current))
                PlayFabServer.UserData[PlayFabServer.Current] = new Dictionary<string, string>();
            // The request's Permission is ignored, so GetUserData with another player's id returns
            // that player's private keys too, which the service leaves out.
            foreach (KeyValuePair<string, string> pair in request.Data)
                PlayFabServer.UserData[PlayFabServer.Current][pair.Key] = pair.Value;
            result(new UpdateUserDataResult());
        }

        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> result, Action<PlayFabError> error)
        {
            if (!SignedIn(error))
                return;
            Dictionary<string, string> data;
            PlayFabServer.UserData.TryGetValue(request.PlayFabId ?? PlayFabServer.Current, out data);
            result(new GetUserDataResult
            {
                Data = (data ?? new Dictionary<string, string>()).Where(p => request.Keys == null || request.Keys.Contains(p.Key))
                    .ToDictionary(p => p.Key, p => new UserDataRecord { Value = p.Value })
            });
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> result, Action<PlayFabError> error)
        {
            if (!SignedIn(error))
                return;
            foreach (StatisticUpdate update in request.Statistics)
            {
                if (!PlayFabServer.Statistics.ContainsKey(update.StatisticName))
                    PlayFabServer.Statistics[update.StatisticName] = new Dictionary<string, int>();
                // Each value replaces the player's last one, with none of the aggregation (such as
                // max or sum) a statistic can be set to on the service.
                PlayFabServer.Statistics[update.StatisticName][PlayFabServer.Current] = update.Value;
            }
            result(new UpdatePlayerStatisticsResult());
        }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> result, Action<PlayFabError> error)
        {
            if (!SignedIn(error))
                return;
            Dictionary<string, int> values;
            PlayFabServer.Statistics.TryGetValue(request.StatisticName, out values);
            // With no MaxResultsCount up to 100 entries come back, where the service gives 10, and
            // a larger count is not capped at 100.
            result(new GetLeaderboardResult
            {
                Leaderboard = (values ?? new Dictionary<string, int>()).OrderByDescending(p => p.Value)
                    .Select((p, i) => new PlayerLeaderboardEntry { PlayFabId = p.Key, StatValue = p.Value, Position = i })
                    .Skip(request.StartPosition).Take(request.MaxResultsCount ?? 100).ToList()
            });
        }

        public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> result, Action<PlayFabError> error)
        {
            // TitleDisplayName is ignored: the service looks up the player with that name, while
            // this stub always answers with the signed-in player.
            if (SignedIn(error))
                result(new GetAccountInfoResult { AccountInfo = new UserAccountInfo { PlayFabId = PlayFabServer.Current } });
        }
    }
}

namespace PlayFab.ClientModels
{
    public class LoginWithGoogleAccountRequest
    {
        public string TitleId;
        public string ServerAuthCode;
        public bool CreateAccount;
    }

    public class LoginResult
    {
        public string PlayFabId;
    }

    public class GetTimeRequest
    {
    }

    public class GetTimeResult
    {
        public DateTime Time;
    }

    public class GetTitleDataRequest
    {
    }

    public class GetTitleDataResult
    {
        public Dictionary<string, string> Data;
    }

    public enum UserDataPermission
    {
        Private,
        Public
    }

    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
        public UserDataPermission Permission;
    }

    public class UpdateUserDataResult
    {
    }

    public class GetUserDataRequest
    {
        public string PlayFabId;
        public List<string> Keys;
    }

    public class UserDataRecord
    {
        public string Value;
    }

    public class GetUserDataResult
    {
        public Dictionary<string, UserDataRecord> Data;
    }

    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
    }

    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics;
    }

    public class UpdatePlayerStatisticsResult
    {
    }

    public class GetLeaderboardRequest
    {
        public string StatisticName;
        public int StartPosition;
        public int? MaxResultsCount;
    }

    public class PlayerLeaderboardEntry
    {
        public string PlayFabId;
        public int StatValue;
        public int Position;
    }

    public class GetLeaderboardResult
    {
        public List<PlayerLeaderboardEntry> Leaderboard;
    }

    public class GetAccountInfoRequest
    {
        public string TitleDisplayName;
    }

    public class UserAccountInfo
    {
        public string PlayFabId;
    }

    public class GetAccountInfoResult
    {
        public UserAccountInfo AccountInfo;
    }
}
