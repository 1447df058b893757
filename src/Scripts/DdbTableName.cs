// The names of the game's DynamoDB tables, as the [DynamoDBTable] classes of TestUserInfoASW.cs declare them (namespace AWSDynamoDBDefine: the definitions of the AWS DynamoDB side).
namespace AWSDynamoDBDefine
{
    public static class DdbTableName
    {
        public const string UserInfo = "TestUserInfoTable";
        public const string VersionInfo = "VersionInfoTable";
        public const string RankingRookie = "RankingRookieTable";
        public const string RankingJunior = "RankingJuniorTable";
        public const string RankingSenior = "RankingSeniorTable";
        public const string RankingVeteran = "RankingVeteranTable";
        public const string RankingChampion = "RankingChampionTable";
        public const string RankingLegend = "RankingLegendTable";
    }
}
