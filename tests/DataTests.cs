/*
 * Checks the game's thirteen data tables once Game.LoadBundles has downloaded them: row counts and
 * lookups by code, decimal parsing under a comma culture, level and rank scaling of abilities,
 * reward box rolls, ranking reward bands, treasure bonuses and monsters built from unit codes. The
 * tables live in jAssetBundleMng statics, so the first LoadBundles call of a run downloads them
 * and each later call only confirms they are done. Tests that delete the version row, point the
 * bundle URL elsewhere or switch the culture restore it in a finally block. The login flag and the
 * user's treasures set here stay as each test leaves them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test here reads or changes the same static game state as the other test classes; Game's
/// assembly attribute turns off parallel runs, so they never overlap.
/// </summary>
public class DataTests
{
    [Fact]
    public void AllThirteenBundlesLoadWithEveryCodeTheGameLooksUp()
    {
        Game.LoadBundles();
        // The monster table's m_Data and t_Data dictionaries each hold 22 rows, and the BLANK code
        // resolves to a real row like any other code.
        Assert.Equal(22, jAssetBundleMng.MngMonsterData.m_Data.Count);
        Assert.Equal("Blank", jAssetBundleMng.MngMonsterData.Get((int)UNITCODE.BLANK).MonsterName);
        Assert.Equal(22, jAssetBundleMng.MngMonsterData.t_Data.Count);
        // Reward box codes run from 1000001 to 1000004 and PvP reward box codes from 4000001 to
        // 4000050; each Get must return a row.
        for (int i = 1; i <= 4; i++)
            Assert.NotNull(jAssetBundleMng.MngRewardBoxData.Get(1000000 + i));
        for (int i = 1; i <= 50; i++)
            Assert.NotNull(jAssetBundleMng.MngPvpRewardBoxData.Get(4000000 + i));
        Assert.Equal(9000001, jAssetBundleMng.MngDungeonWaveData.Get(9000001).DungeonWaveDeckCode);
        // The first monster of infinity wave 8000001's first deck must be a real unit, not the
        // blank filler.
        Assert.NotEqual((int)UNITCODE.BLANK, jAssetBundleMng.MngInfinityWaveData.Get(8000001).InfinityWaveDeckList.WaveDeckAll[0].WaveList[0].Monster.MonsterCode);
        Assert.Equal(1, jAssetBundleMng.MngInfinityLevelData.GetLevelInfo(1).InfinityLevel);
        Assert.Equal("NormalBox", jAssetBundleMng.MngRewardBoxData.Get(1000001).RewardBoxName);
        Assert.NotEmpty(jAssetBundleMng.MngItemData.GetWeaponList());
    }

    [Fact]
    public async Task BundlesStillDownloadWithoutTheVersionRow()
    {
        Game.LoadBundles();
        Dictionary<string, AttributeValue> key = new Dictionary<string, AttributeValue> { ["VersionName"] = new AttributeValue(AWSDynamoDB.VersionRowName) };
        using (AmazonDynamoDBClient client = Game.Client())
        {
            // The row is read before the delete so that the finally block can put back exactly
            // what was there.
            Dictionary<string, AttributeValue> row = (await client.GetItemAsync("VersionInfoTable", key)).Item;
            await client.DeleteItemAsync("VersionInfoTable", key);
            try
            {
                // Fresh drops the engine objects and any downloads still pending, so Init starts
                // over and must reach START with no version row present.
                Game.Fresh();
                jAssetBundleMng.Instance.Init();
                Assert.True(Game.Until(() => jAssetBundleMng.Instance.DownState == jAssetBundleMng.BUNDLEDOWNSTATE.START));
            }
            finally
            {
                await client.PutItemAsync("VersionInfoTable", row);
            }
        }
    }

    [Fact]
    public void ABundleThatFailsToDownloadIsDownloadedAgain()
    {
        Game.LoadBundles();
        // Forgetting the wave bundle and swapping in a new, not-done jMngWaveData makes the next
        // start download that one bundle again while the other twelve stay loaded.
        jAssetBundleMng.LoadedAssetBundles.Remove(jAssetBundleMng.WaveInfoBundleName);
        jAssetBundleMng.MngWaveData = new jMngWaveData();
        // A file URL to a missing folder makes that download fail.
        Environment.SetEnvironmentVariable("BUNDLE_BASE_URL", "file:///nowhere/");
        try
        {
            Game.Start("Battle");
            Assert.True(Game.Until(() => jAssetBundleMng.Instance.DownState == jAssetBundleMng.BUNDLEDOWNSTATE.START));
            // After another 0.1 seconds of game time the wave table is still not loaded, because
            // its download failed.
            Game.Run("wait 0.1");
            Assert.False(jAssetBundleMng.MngWaveData.IsDone);
        }
        finally
        {
            Environment.SetEnvironmentVariable("BUNDLE_BASE_URL", null);
        }
        // With the variable cleared, the next attempt uses the usual URL; 0.1 seconds allows at
        // most 3 frames, since Until runs seconds times 30 frames.
        Assert.True(Game.Until(() => jAssetBundleMng.MngWaveData.IsDone, 0.1f));
    }

    // A device whose locale writes decimals with a comma reads the tables' decimal points as the tables mean them.
    [Fact]
    public void TablesReadTheirDecimalsAlikeInACommaLocale()
    {
        Game.LoadBundles();
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // New managers are parsed under de-DE rather than reusing the loaded ones, which were
            // parsed before the culture changed.
            jMngMonsterData monsters = new jMngMonsterData();
            jMngMonsterAbilityData abilities = new jMngMonsterAbilityData();
            jMngWaveData waves = new jMngWaveData();
            monsters.XMLload();
            abilities.XMLload();
            waves.XMLload();
            // In de-DE a point is a group separator, so a culture-bound parse would read 1.2 as
            // 12; these values must come out as written.
            Assert.Equal(new[] { 8f, 8f }, new[] { monsters.m_Data[(int)UNITCODE.ACHER].RegenTime, monsters.t_Data[(int)UNITCODE.ACHER].RegenTime });
            Assert.Equal(new[] { 1.2f, 3f, 1.2f }, new[] { abilities.m_Data[5300101].SP, abilities.m_Data[5300101].MoveSpeed, abilities.t_Data[5300101].SP });
            Assert.Equal(3f, waves.m_Data[2300001].NextTime);
        }
        finally
        {
            // Restored in finally so that a failed assertion does not leave later tests running in
            // de-DE.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void AbilityGrowsByLevelAtTheRateOfGradeAndRank()
    {
        Game.LoadBundles();
        MonsterData archer = jAssetBundleMng.MngMonsterData.Get((int)UNITCODE.ACHER);
        // AbilityCode + 1 is used as the level-1 ability row; GetBase returns it unscaled, which
        // the level-1 check at the end relies on.
        MonsterAbilityData level1 = jAssetBundleMng.MngMonsterAbilityData.GetBase(archer.AbilityCode + 1);
        HaveMonster mine = new HaveMonster { MonsterCode = archer.MonsterCode, MonsterLv = 10, MonsterRank = "S" };

        // Signed in, Get scales by the owned unit's rank S; offline it uses the rate of rank M for
        // the same unit, as the asserts below show.
        DB.Instance.IsLoginUser = true;
        MonsterAbilityData signedIn = jAssetBundleMng.MngMonsterAbilityData.Get(archer.AbilityCode + 1, mine);
        DB.Instance.IsLoginUser = false;
        MonsterAbilityData offline = jAssetBundleMng.MngMonsterAbilityData.Get(archer.AbilityCode + 1, mine);

        // Level 10 is nine steps above level 1, so HP is the base HP times the rank-up rate to the
        // 9th power, checked to 3 decimals: with a rate of 1.1, a base HP of 100 becomes about
        // 235.8.
        float rate = COMMON.GetMonsterRankUpRate(archer.Grade, "S");
        Assert.Equal(level1.HP * Mathf.Pow(rate, 9), signedIn.HP, 3);
        Assert.Equal(level1.AP * Mathf.Pow(COMMON.GetMonsterRankUpRate(archer.Grade, "M"), 9), offline.AP, 3);
        // SP does not grow with level.
        Assert.Equal(level1.SP, signedIn.SP);
        mine.MonsterLv = 1;
        // At level 1 the power is 0, so the HP equals the base exactly.
        Assert.Equal(level1.HP, jAssetBundleMng.MngMonsterAbilityData.Get(archer.AbilityCode + 1, mine).HP);
    }

    [Fact]
    public void RewardBoxesGiveWhatTheirGradeAllows()
    {
        Game.LoadBundles();
        foreach (string grade in new[] { "Normal", "Rare", "Unique", "Artifact" })
        {
            // The bounds come from the first box of each grade, and each grade is rolled 20 times.
            RewardBoxData box = jAssetBundleMng.MngRewardBoxData.m_Data.Values.First(b => b.RewardBoxGrade == grade);
            for (int i = 0; i < 20; i++)
            {
                GetRewardBoxData got = jAssetBundleMng.MngRewardBoxData.GetUserRewardBox(grade);
                // InRange fails every value when low is above high, so the upper bound is raised
                // to the minimum when a row's max is below its min: min 50 and max 0 allow exactly
                // 50.
                Assert.InRange(got.GetGold, box.GoldMin, System.Math.Max(box.GoldMin, box.GoldMax));
                Assert.InRange(got.GetSoulStone, box.SoulStoneMin, System.Math.Max(box.SoulStoneMin, box.SoulStoneMax));
                // Every card a box gives must have the grade of the list it sits in.
                Assert.All(got.NormalCardCodeList, c => Assert.Equal("Normal", jAssetBundleMng.MngMonsterData.Get(c).Grade));
                Assert.All(got.UniqueCardCodeList, c => Assert.Equal("Unique", jAssetBundleMng.MngMonsterData.Get(c).Grade));
                Assert.All(got.ArtifactCardCodeList, c => Assert.Equal("Artifact", jAssetBundleMng.MngMonsterData.Get(c).Grade));
            }
        }
    }

    [Fact]
    public void RankingRewardFollowsTheLeagueAndTheRankBand()
    {
        Game.LoadBundles();
        jMngPvpRankingRewardData rewards = jAssetBundleMng.MngPvpRankingReward;
        // Assert.Same checks that GetRewardList hands back the row's own list object. Rookie ranks
        // 1 and 40 fall in the first and third rows, Legend ranks 10 and 11 fall on either side of
        // a band edge, and rank 31 falls in the fourth row.
        Assert.Same(rewards.Get(7100001).PvpRankingReward, rewards.GetRewardList("Rookie", 1));
        Assert.Same(rewards.Get(7100003).PvpRankingReward, rewards.GetRewardList("Rookie", 40));
        Assert.Same(rewards.Get(7600002).PvpRankingReward, rewards.GetRewardList("Legend", 10));
        Assert.Same(rewards.Get(7600003).PvpRankingReward, rewards.GetRewardList("Legend", 11));
        Assert.Same(rewards.Get(7600004).PvpRankingReward, rewards.GetRewardList("Legend", 31));
    }

    [Fact]
    public void TreasureBonusComesFromTheSideThatOwnsTheUnit()
    {
        Game.LoadBundles();
        UserInfo user = DB.Instance.USER;
        DB.Instance.IsLoginUser = true;
        // In a PvP battle each side's treasures come from its own HaveTreasure: the player has
        // only King's Blade at level 3, and the enemy has only Hammer of Thunder at level 2.
        user.UserHaveTreasure = new HaveTreasure { KingsBladeLv = 3 };
        user.EnemyUserHaveTreasure = new HaveTreasure { HammerOfThunder = 2 };
        user.UserBattleKind = BATTLEKIND.PVP;

        // The per-owner value is 6 for the player's level-3 blade and 0 for the enemy, which owns
        // none; the enemy's level-2 hammer gives 0.6.
        Assert.Equal(6f, jAssetBundleMng.MngTreasureAbilityData.GetValue(yUnitCtrl.UNITOWNER.PLAYER, TREASURE.KINGBLADE));
        Assert.Equal(0f, jAssetBundleMng.MngTreasureAbilityData.GetValue(yUnitCtrl.UNITOWNER.ENEMY, TREASURE.KINGBLADE));
        Assert.Equal(0.6f, jAssetBundleMng.MngTreasureAbilityData.GetValue(yUnitCtrl.UNITOWNER.ENEMY, TREASURE.HAMMEROFTHUNDER), 4);
        // TreasureAbilty.Set gathers the player's values, where the blade's 6 reads as 0.06, and
        // reports the hammer as absent because the player owns none.
        TreasureAbilty mine = new TreasureAbilty();
        mine.Set(yUnitCtrl.UNITOWNER.PLAYER);
        Assert.Equal(0.06f, mine.GetValue(TREASURE.KINGBLADE), 4);
        Assert.False(mine.IsAbilty(TREASURE.HAMMEROFTHUNDER));
    }

    [Fact]
    public void UnitCodesMakeTheirOwnMonstersAndRanksAreRolled()
    {
        Game.LoadBundles();
        // Every UNITCODE value, BLANK and TIMER included, must build a MonsterData carrying that
        // same code.
        foreach (UNITCODE code in System.Enum.GetValues(typeof(UNITCODE)))
            Assert.Equal((int)code, COMMON.UnitCodeToMonsterdata(code, "S").MonsterCode);
        string[] ranks = { "D", "C", "B", "A", "S", "SS", "SSS" };
        // Rank "R" rolls one of the seven ranks; over 300 rolls, D must come up more often than S.
        var rolled = Enumerable.Range(0, 300).Select(i => COMMON.UnitCodeToMonsterdata(UNITCODE.KNIGHT, "R").MonsterRank).ToList();
        Assert.All(rolled, r => Assert.Contains(r, ranks));
        Assert.True(rolled.Count(r => r == "D") > rolled.Count(r => r == "S"));
    }
}
