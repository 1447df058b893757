/*
 * Declares plain data shapes that have no behaviour. Some classes are tagged for the AWS DynamoDB
 * object persistence model, each mapped to a named table and keyed by one string hash key. The
 * untagged classes describe game tables, player holdings, decks, rewards, treasures, PvP, endless
 * mode and version numbers. No class has methods; they link only by holding one another, as
 * WaveDeckList holds WaveDeck, which holds DeckMonster, which holds HaveMonster. Several shapes
 * come twice: a full-named form and an SC form with the same members in the same order and types
 * under short names.
 */
using System;
using System.Collections.Generic;
using Amazon.DynamoDBv2.DataModel;


/// <summary>
/// Maps to TestUserInfoTable with GoogleId as the hash key, so the table holds at most one item per
/// GoogleId, and saving an object whose id already exists addresses that same item. Auto-properties
/// and public fields are mixed under the same attribute. Nested structures such as properties,
/// monsters, decks, rewards, treasures and PvP state are each stored as a single string rather than
/// as a typed object.
/// </summary>
[DynamoDBTable("TestUserInfoTable")]
public class TestUserInfoASW {
    [DynamoDBHashKey]
    public string GoogleId { get; set; }
    [DynamoDBProperty]
    public string GoogleAccount { get; set; }
    [DynamoDBProperty]
    public int UserLv { get; set; }
    [DynamoDBProperty]
    public string NickName { get; set; }
    [DynamoDBProperty]
    public int Exp { get; set; }
    [DynamoDBProperty]
    public string HavePropertyData;
    [DynamoDBProperty]
    public string HaveMonsterData { get; set; }
    [DynamoDBProperty]
    public int MonsterUniqueNumCnt;
    [DynamoDBProperty]
    public string WaveDeckData { get; set; }
    [DynamoDBProperty]
    public int PossibleCost { get; set; }
    [DynamoDBProperty]
    public int ChallengeDungeonCode;
    [DynamoDBProperty]
    public string EndlessData;
    [DynamoDBProperty]
    public int SearchDungeonCode;
    [DynamoDBProperty]
    public string HaveRewardBoxData;
    [DynamoDBProperty]
    public string HaveTreasureData;
    [DynamoDBProperty]
    public int PvpScore;
    [DynamoDBProperty]
    public string PvpData;
    [DynamoDBProperty]
    public string GettedMonster;
    [DynamoDBProperty]
    public int SeasonRankingVersionData;
    [DynamoDBProperty]
    public string SaledStarterPackageA;
    [DynamoDBProperty]
    public string SaledStarterPackageB;
    [DynamoDBProperty]
    public string SaledStarterPackageC;
    [DynamoDBProperty]
    public int TutorialStepMenu;
    [DynamoDBProperty]
    public int TutorialStepBattle;
    [DynamoDBProperty]
    public bool IsTutorial;
}
/// <summary>
/// One item per VersionName. Its twelve int properties name the same twelve data sets as the fields
/// of VersionData, each with a Data suffix added.
/// </summary>
[DynamoDBTable("VersionInfoTable")]
public class VersionInfoASW {
    [DynamoDBHashKey]
    public string VersionName { get; set; }
    [DynamoDBProperty]
    public int MonsterVersionData { get; set; }
    [DynamoDBProperty]
    public int UpgradeMonsterVersionData { get; set; }
    [DynamoDBProperty]
    public int MonsterAbilityVersionData { get; set; }
    [DynamoDBProperty]
    public int DungeonWaveVersionData { get; set; }
    [DynamoDBProperty]
    public int InfinityWaveVersionData { get; set; }
    [DynamoDBProperty]
    public int InfinityLevelVersionData { get; set; }
    [DynamoDBProperty]
    public int RewardBoxVersionData { get; set; }
    [DynamoDBProperty]
    public int PvpRewardBoxVersionData { get; set; }
    [DynamoDBProperty]
    public int TreasureVersionData { get; set; }
    [DynamoDBProperty]
    public int TreasureAbilityVersionData { get; set; }
    [DynamoDBProperty]
    public int RankingSeasonVersionData { get; set; }
    [DynamoDBProperty]
    public int PvpRankingRewardVersionData { get; set; }
}


/// <summary>
/// NewRankingTable and the six tier tables below share one shape: a GoogleId hash key plus class,
/// nickname, PvP score and ranking position. Because each tier is its own table, one GoogleId can
/// have a separate item in several of these tables, and each is read and written on its own.
/// </summary>
[DynamoDBTable("NewRankingTable")]
public class NewRankingASW
{
    [DynamoDBHashKey]
    public string GoogleId { get; set; }
    [DynamoDBProperty]
    public string RankingClass { get; set; }
    [DynamoDBProperty]
    public string NickName { get; set; }
    [DynamoDBProperty]
    public int PvpScore { get; set; }
    [DynamoDBProperty]
    public int UserRanking { get; set; }
}

[DynamoDBTable("RankingRookieTable")]
public class RankingRookieASW
{
    [DynamoDBHashKey]
    public string GoogleId { get; set; }
    [DynamoDBProperty]
    public string RankingClass { get; set; }
    [DynamoDBProperty]
    public string NickName { get; set; }
    [DynamoDBProperty]
    public int PvpScore { get; set; }
    [DynamoDBProperty]
    public int UserRanking { get; set; }
}

[DynamoDBTable("RankingJuniorTable")]
public class RankingJuniorASW
{
    [DynamoDBHashKey]
    public string GoogleId { get; set; }
    [DynamoDBProperty]
    public string RankingClass { get; set; }
    [DynamoDBProperty]
    public string NickName { get; set; }
    [DynamoDBProperty]
    public int PvpScore { get; set; }
    [DynamoDBProperty]
    public int UserRanking { get; set; }
}

[DynamoDBTable("RankingSeniorTable")]
public class RankingSeniorASW
{
    [DynamoDBHashKey]
    public string GoogleId { get; set; }
    [DynamoDBProperty]
    public string RankingClass { get; set; }
    [DynamoDBProperty]
    public string NickName { get; set; }
    [DynamoDBProperty]
    public int PvpScore { get; set; }
    [DynamoDBProperty]
    public int UserRanking { get; set; }
}

[DynamoDBTable("RankingVeteranTable")]
public class RankingVeteranASW
{
    [DynamoDBHashKey]
    public string GoogleId { get; set; }
    [DynamoDBProperty]
    public string RankingClass { get; set; }
    [DynamoDBProperty]
    public string NickName { get; set; }
    [DynamoDBProperty]
    public int PvpScore { get; set; }
    [DynamoDBProperty]
    public int UserRanking { get; set; }
}

[DynamoDBTable("RankingChampionTable")]
public class RankingChampionASW
{
    [DynamoDBHashKey]
    public string GoogleId { get; set; }
    [DynamoDBProperty]
    public string RankingClass { get; set; }
    [DynamoDBProperty]
    public string NickName { get; set; }
    [DynamoDBProperty]
    public int PvpScore { get; set; }
    [DynamoDBProperty]
    public int UserRanking { get; set; }
}

[DynamoDBTable("RankingLegendTable")]
public class RankingLegendASW
{
    [DynamoDBHashKey]
    public string GoogleId { get; set; }
    [DynamoDBProperty]
    public string RankingClass { get; set; }
    [DynamoDBProperty]
    public string NickName { get; set; }
    [DynamoDBProperty]
    public int PvpScore { get; set; }
    [DynamoDBProperty]
    public int UserRanking { get; set; }
}

/// <summary>
/// Minimal two-column table keyed by ManID, with one int score per key.
/// </summary>
[DynamoDBTable("ManTest")]
public class TestManASW
{
    [DynamoDBHashKey]
    public string ManID { get; set; }
    [DynamoDBProperty]
    public int ManScore { get; set; }
}

/// <summary>
/// Holds the same twelve version numbers as VersionInfoASW, as plain fields without the Data suffix
/// and without DynamoDB attributes. Copying between the two is a field-by-field match on names.
/// </summary>
public class VersionData
{
    public int MonsterVersion;
    public int UpgradeMonsterVersion;
    public int MonsterAbilityVersion;
    public int DungeonWaveVersion;
    public int InfinityWaveVersion;
    public int InfinityLevelVersion;
    public int RewardBoxVersion;
	public int PvpRewardBoxVersion;
	public int PvpRankingRewardVersion;
	public int TreasureVersion;
	public int TreasureAbilityVersion;
	public int RankingSeasonVersion;
}



///////////////////////XML 데이터//////////////////////////////////
public class ItemFullData
{
    public int Code;                                                                    //아이템 코드
    public string Name;                                                                 //아이템 이름
    public string Explanation;                                                          //아이템 설명
    public string Icon;                                                                 //아이템 아이콘
    public int Price;                                                                   //아이템 가격
    public ITEM_GRADE Grade;                                                            //아이템 등급
    public ITEM_TYPE Type;                                                              //아이템 타입
    /// <summary>
    /// Not initialised, so it is null on a fresh ItemFullData until assigned, unlike the list
    /// inside ItemAttributeList, which is created empty.
    /// </summary>
    public ItemAttributeList ItemAttrlist;                                              //아이템 어빌리티 리스트
	
}
public class ItemAttributeList
{
	public List<STAT_ATTRIBUTE> Attrlist = new List<STAT_ATTRIBUTE>();
}

public class MonsterData
{
	public int MonsterCode;
	public string MonsterName;
	public string	MonsterImgName;
	public string Description;
	public string Grade;
	public int Cost;
	public float RegenTime;
	public int AbilityCode;
	public int SkillCode;
	public string PassiveSkill;
	public string ActiveSkill;
	
}
/// <summary>
/// Each object pairs an AbilityCode and a MonsterCode with one Lv and that level's four stats, so
/// one monster's stats over several levels take one object per level.
/// </summary>
public class MonsterAbilityData
{
	public int AbilityCode;
	public int MonsterCode;
	public int Lv;
	public float HP;
	public float AP;
	public float SP;
	public float MoveSpeed;
	
}
public class WaveFullData
{
	public int WaveCode;
    public string WaveName;  //웨이브 이름
    public int MonsterCode; //몬스터 코드
	public int MonsterLevel;
	public int MonsterCount;
	public float NextTime;

}

/// <summary>
/// MonsterUniqueNum is a string, so it is compared as text, not as a number.
/// </summary>
public class HaveMonster
{
	public int MonsterCode;
	public int MonsterLv;
	public string MonsterRank;
	public string MonsterUniqueNum;
	
}
/// <summary>
/// Mirrors HaveMonster member for member: two ints, then two strings, in the same order.
/// </summary>
public class HaveMonsterSC
{
    public int MC;
    public int ML;
    public string MR;
    public string MN;
}
/// <summary>
/// Monster is created along with each DeckMonster, so reading its fields on a fresh object never
/// meets null; it can still become null if something assigns null to it.
/// </summary>
public class DeckMonster
{
	public int DeckNum;
	public HaveMonster Monster=new HaveMonster();
	
}
/// <summary>
/// Mirrors DeckMonster, with M created at construction in the same way.
/// </summary>
public class DeckMonsterSC
{
    public int DN;
    public HaveMonsterSC M = new HaveMonsterSC();
}
public class HaveMonsterList
{
	public List<HaveMonster> MonsterList=new List<HaveMonster>();

}
public class HaveMonsterListSC
{
    public List<HaveMonsterSC> MList = new List<HaveMonsterSC>();
}
/// <summary>
/// MaxCost starts at 15 and CurrentCosts at 0. Nothing here recomputes CurrentCosts when WaveList
/// changes or checks it against MaxCost, so keeping the three in step is up to the code that edits
/// a deck.
/// </summary>
public class WaveDeck
{
	public int CurrentCosts;
	public List<DeckMonster> WaveList = new List<DeckMonster>();
    public int MaxCost = 15;
}
/// <summary>
/// Mirrors WaveDeck, including the default of 15 for MxC and an empty list for WList.
/// </summary>
public class WaveDeckSC
{
    public int CC;
    public List<DeckMonsterSC> WList = new List<DeckMonsterSC>();
    public int MxC = 15;
}
public class WaveDeckList
{
    public List<WaveDeck> WaveDeckAll = new List<WaveDeck>();

}
public class WaveDeckListSC
{
    public List<WaveDeckSC> WAll = new List<WaveDeckSC>();
}

/// <summary>
/// Holds plain int codes, so adding the same code twice stores it twice.
/// </summary>
public class GettedMonsterList
{
    public List<int> GMonList = new List<int>();

}

/// <summary>
/// A fresh object has IsGetID false and PlayerID empty rather than null, so string checks on
/// PlayerID work without a null test.
/// </summary>
public class GamePVPID
{
    public bool IsGetID;
    public string PlayerID = string.Empty;
}

/// <summary>
/// The two time values are strings, and no format for them is fixed here. The other members are int
/// counts that start at 0.
/// </summary>
public class HaveProperty
{
	public int UserGold;
	public int UserMine;
	public int UserWood;
	public int UserGas;
	public int UserDiamond;
	public int UserSoulStone;
	public int UserActionKey;
	public string UserActionKeyLastGetTime;
	public string UserDeviceSubtractTime;
	public int UserDeviceSubtractTimePlus;
	public int UserBattlePoint;
	public int UserLoyalPoint;
	public int UserTreasurePoint;
	public int UserMaxMonCnt;
}
/// <summary>
/// Has forty-nine separate int fields, Level1 through Level49, one for each level. There is no
/// index, so code that reaches a level by number must choose the field by name; level 50 or 0 has
/// no field.
/// </summary>
public class UpgradeData
{
	public int UpgradeCode;
	public string MonsterGrade;
	public int Level1;
	public int Level2;
	public int Level3;
	public int Level4;
	public int Level5;
	public int Level6;
	public int Level7;
	public int Level8;
	public int Level9;
	public int Level10;
	public int Level11;
	public int Level12;
	public int Level13;
	public int Level14;
	public int Level15;
	public int Level16;
	public int Level17;
	public int Level18;
	public int Level19;
	public int Level20;
	public int Level21;
	public int Level22;
	public int Level23;
	public int Level24;
	public int Level25;
	public int Level26;
	public int Level27;
	public int Level28;
	public int Level29;
	public int Level30;
	public int Level31;
	public int Level32;
	public int Level33;
	public int Level34;
	public int Level35;
	public int Level36;
	public int Level37;
	public int Level38;
	public int Level39;
	public int Level40;
	public int Level41;
	public int Level42;
	public int Level43;
	public int Level44;
	public int Level45;
	public int Level46;
	public int Level47;
	public int Level48;
	public int Level49;
}




///////Dungeon Infinity Log///////////////////

public class DungeonReward
{
	public string RewardType;
	public int RewardItem;
}
public class DungeonRewardList
{
	public List<DungeonReward> RewardList = new List<DungeonReward>();
}

/// <summary>
/// Every member object is built at construction. The normal rewards and the search rewards are two
/// separate DungeonRewardList instances, so adding to one leaves the other unchanged.
/// </summary>
public class DungeonWaveData
{
	public int DungeonWaveDeckCode;
	public WaveDeckList DungeonWaveDeckList = new WaveDeckList();
	public DungeonRewardList DungeonRewardDataList = new DungeonRewardList();
	public HaveTreasure DungeonTreasure = new HaveTreasure();
	public DungeonRewardList DungeonSearchRewardDataList = new DungeonRewardList();
	public BanList DungeonWaveBan = new BanList();
}
public class InfinityWaveData
{
	public int InfinityWaveDeckCode;
	public WaveDeckList InfinityWaveDeckList = new WaveDeckList();
	public HaveTreasure InfinityWaveTreasure = new HaveTreasure();
	public BanList InfinityWaveBan = new BanList();
}
/// <summary>
/// Unlike the other reward holders here, InfinityLevelRewardList is not initialised and stays null
/// until assigned.
/// </summary>
public class InfinityLevelData
{
	public int InfinityLevelCode;
	public int InfinityLevel;
	public int InfinityLevelCost;
	public DungeonRewardList InfinityLevelRewardList;
}


/////////////Reward Box//////////////
public class BoxMonsterInfo
{
	public int MinNum;
	public int MaxNum;
	/// <summary>
	/// A float list of any length, created empty. Nothing here ties its count to MinNum or MaxNum.
	/// </summary>
	public List<float> PercentList=new List<float>();
}

/// <summary>
/// Each reward kind has a Min/Max pair, and each card grade has its own BoxMonsterInfo.
/// GetRewardBoxData below has one Get amount for each of the four pairs and one code list for each
/// of the three card grades.
/// </summary>
public class RewardBoxData
{
	public int RewardBoxCode;
	public string RewardBoxName;
	public string RewardBoxGrade;
	public int RewardBoxPrice;
	public int GoldMin;
	public int GoldMax;
	public int SoulStoneMin;
	public int SoulStoneMax;
	public int DiamondMin;
	public int DiamondMax;
	public int TreasureMin;
	public int TreasureMax;
	public BoxMonsterInfo  NormalCard	= new BoxMonsterInfo();
	public BoxMonsterInfo  UniqueCard	= new BoxMonsterInfo();
	public BoxMonsterInfo ArtifactCard	= new BoxMonsterInfo();
}

/// <summary>
/// Plain result holder: amounts start at 0 and the three card code lists start empty.
/// </summary>
public class GetRewardBoxData
{
	public int RewardBoxCode;
	public string RewardBoxName;
	public string RewardBoxGrade;
	public int RewardBoxPrice;
	public int GetGold;
	public int GetSoulStone;
	public int GetDiamond;
	public int GetTreasure;
	public List<int> NormalCardCodeList= new List<int>();
	public List<int> UniqueCardCodeList= new List<int>();
	public List<int> ArtifactCardCodeList= new List<int>();
}

public class HaveRewardBoxCnt
{
	public int NormalBoxCnt;
	public int RareBoxCnt;
	public int UniqueBoxCnt;
	public int ArtifactBoxCnt;
}


///////////Treasure//////

public class TreasureData
{
	public int TreasureCode;
	public string TreasureName;
	public string TreasureImgName;
	public string Description;
	public int AbilityCode;
}

public class TreasureAbilityData
{
	public int AbilityCode;
	public int TreasureCode;
	public int Lv;
	public int Price;
	public int Effect;
}

/// <summary>
/// Ten int members, one for each treasure, all 0 on a fresh object. DungeonWaveData and
/// InfinityWaveData each create their own instance.
/// </summary>
public class HaveTreasure
{
	public int KingsBladeLv;
	public int KingsCrownLv;
	public int GodsArrowLv;
	public int HolyStaffLv;
	public int RingOfSunLv;
	public int HammerOfThunder;
	public int LoveOfWidowSpiderLv;
	public int FrozenHeartLv;
	public int GoldCowLv;
	public int JarOfSoulLv;
}


///////////PVP

public class PvpInfoData
{
	/// <summary>
	/// All counters start at 0 and IsSeasonPvp starts false. Nothing here keeps TotalCount equal to
	/// WinCount plus LoseCount.
	/// </summary>
	public int RunWinCount;
	public int TotalCount;
	public int WinCount;
	public int LoseCount;
	public int PvpPoint;
	public int PvpRewardNum;
	public bool IsSeasonPvp;
}
public class PvpRewardBoxData
{
	public int PvpRewardBoxCode;
	public string PvpRewardBoxType;
}

public class PvpTopRankerData
{
	public string NickName;
	public int PvpScore;
	public int UserRanking;
}

///////////////Endless
public class EndlessInfoData
{
	public int ChallengeEndlessCode;
	public int MaxWave;
	public int MaxPoint;
}

public class EndlessTopRankerData
{
	public int EndlessRank;
	public string NickName;
	/// <summary>
	/// EndlessScore is a long, while PvP scores elsewhere are int, so converting between the two
	/// can overflow above int range.
	/// </summary>
	public long EndlessScore;
}



/// <summary>
/// Carries the scalar members of TestUserInfoASW and none of its string-stored structures. Some
/// names differ: GoogleID for GoogleId, MonsterUniqueCnt for MonsterUniqueNumCnt, and
/// SeasonRankingVersion for SeasonRankingVersionData. Copying by name alone would therefore miss
/// these.
/// </summary>
public class PlayFabUserDatas
{
	public string GoogleID;
	public int UserLv;
	public string NickName;
	public int PossibleCost;
	public int MonsterUniqueCnt;
	public int ChallengeDungeonCode;
	public int SearchDungeonCode;
	public int PvpScore;
	public int SeasonRankingVersion;
	public string SaledStarterPackageA;
	public string SaledStarterPackageB;
	public string SaledStarterPackageC;
    public int TutorialStepMenu;
    public int TutorialStepBattle;
    public bool IsTutorial;
}

/// <summary>
/// This and the following Play classes each wrap exactly one PlayFabUserDatas member, with the same
/// name and type.
/// </summary>
public class PlayGoogleID
{
	public string GoogleID;
}
public class PlayUserLv
{
	public int UserLv;
}
public class PlayNickName
{
	public string NickName;
}
public class PlayPossibleCost
{
	public int PossibleCost;
}
public class PlayMonsterUniqueCnt
{
	public int MonsterUniqueCnt;
}
public class PlayChallengeDungeonCode
{
	public int ChallengeDungeonCode;
}
public class PlaySearchDungeonCode
{
	public int SearchDungeonCode;
}

public class PlayPvpScore
{
	public int PvpScore;
}




///////////Pvp Reward/////
public class PvpRankingRewardData
{
	public int PvpRankingRewardCode;
	public DungeonRewardList PvpRankingReward=new DungeonRewardList();
}

////Playfab Data Version/////

public class PlayfabGameVersion
{
	/// <summary>
	/// Eleven version numbers named as in VersionInfoASW, without the ranking-season one, plus a
	/// separate VersionCode.
	/// </summary>
	public int DungeonWaveVersionData;
	public int InfinityLevelVersionData;
	public int InfinityWaveVersionData;
	public int MonsterAbilityVersionData;
	public int MonsterVersionData;
	public int PvpRankingRewardVersionData;
	public int PvpRewardBoxVersionData;
	public int RewardBoxVersionData;
	public int TreasureAbilityVersionData;
	public int TreasureVersionData;
	public int UpgradeMonsterVersionData;
	public int VersionCode;
}







//////Test Data/////////
public class BanList
{
	/// <summary>
	/// A plain int list, created empty; duplicates are kept and order is insertion order.
	/// </summary>
	public List<int> BanCodeList = new List<int>();
}
/// <summary>
/// Two free-text string fields, both null until set.
/// </summary>
public class TestPlayfabUser
{
	public string Name;
	public string Sex;
}
