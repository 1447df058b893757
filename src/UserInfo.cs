using System;
using System.Collections.Generic;
using UnityEngine;

// The signed-in user: what DynamoDB keeps of them (AWSDynamoDB loads and saves it) and the session's state.
// It sits on the Database object beside DB and AWSDynamoDB.
public class UserInfo : MonoBehaviour
{
    // Where the user's server work stands: SERVERTIME while the server's clock is asked for; NONE and GETINFOSUCCESS are the idle state.
    public enum SERVERSTATE
    {
        NONE,
        SERVERTIME,
        GETINFOSUCCESS,
    }

    // Identity
    public string UserGoogleId;
    public string UserGoogleName;
    public string UserGoogleAccount;
    public string UserPlayfabID;
    public string UserNickName;
    public int UserLenguage;

    // Kept in DynamoDB
    public HaveProperty UserHaveProperty = new HaveProperty();
    public HaveRewardBoxCnt UserHaveRewardBoxCnt = new HaveRewardBoxCnt();
    public HaveMonsterList UserHaveMonsterList = new HaveMonsterList();
    public WaveDeckList UserWaveDeckList = new WaveDeckList();
    public HaveTreasure UserHaveTreasure = new HaveTreasure();
    public PvpInfoData UserPvpInfoData = new PvpInfoData();
    public EndlessInfoData UserEndlessInfoData = new EndlessInfoData();
    public GettedMonsterList UserGettedMonsterList = new GettedMonsterList();
    public int UserPvpScore;
    public int UserChallengeDungeonCode;
    public int UserMonsterUniqueNumCnt;
    public int UserPossibleCost;
    public int UserSeasonRankingVersion;
    public int UserTutorialStepMenu;
    public int UserTutorialStepBattle;
    public bool UserIsTutorail;
    public string UserSaledStarterPackageA = COMMON.NOSALED;
    public string UserSaledStarterPackageB = COMMON.NOSALED;
    public string UserSaledStarterPackageC = COMMON.NOSALED;

    // From the version row
    public VersionData GameVersion = new VersionData();
    public string StartVersionCheck;
    public string GameUpdateURL;

    // Session
    public int UserCurrentSettingWaveNum;
    public int UserCurrentPvpRanking = -1;
    public int TestWaveNum;
    public BATTLEKIND UserBattleKind;
    public NOWMENU UserNowNemu;
    public DungeonWaveData UserDungeonInfo = new DungeonWaveData();
    public WaveDeckList DungeonWaveDeckList = new WaveDeckList();
    public WaveDeckList EnemyWaveDeckList = new WaveDeckList();
    public HaveTreasure EnemyUserHaveTreasure = new HaveTreasure();
    public string EnemyNickName;
    public string EnemyGoogleId;
    public bool IsEnemyGetID;
    public bool IsGetGoogleId;
    public List<PvpTopRankerData> UserPvpTopRankerData = new List<PvpTopRankerData>();
    public List<PvpTopRankerData> UserPvpTopLegendRankerData = new List<PvpTopRankerData>();
    public DateTime UserCurrentSeverTime;
    public DateTime NextGetKeyTimeDungeonMenu;
    public TimeSpan UserSubstractTime;
    public int UserSubstractTimePlus;
    public GameObject LoadContentsObj;
    // The back key's popups: none until a popup registers itself.
    [NonSerialized] public GameObject CurrentOpenPopupDestroy;
    [NonSerialized] public GameObject CurrentOpenPopupActiveFalse;
    [NonSerialized] public GameObject CurrentOpenPopupInPopupActiveFalse;
    public bool IsGetFirstKey;
    public bool IsNoticeOverTrophy;
    public bool IsOverTrophy;
    public bool IsPvpLeagueUp;
    public bool IsResetAccountUser;
    public bool IsShowActionKeyIncrease;
    public bool UserFirstInMainMenu;

    public SERVERSTATE ServerState { get; private set; }

    public void ChangeServerState(SERVERSTATE state)
    {
        // Any state may follow any other, because no transition is checked here.
        ServerState = state;
    }

    // The monsters the user has ever had: the hero book.
    public void GettedMonsterListAdd(int monsterCode)
    {
        // The check keeps each code in the book at most once. Contains scans the whole list, so
        // each add costs one pass over it.
        if (!IsGettedMonster(monsterCode))
        {
            UserGettedMonsterList.GMonList.Add(monsterCode);
        }
    }

    public bool IsGettedMonster(int monsterCode)
    {
        return UserGettedMonsterList.GMonList.Contains(monsterCode);
    }

    public bool IsIndeckMonster(HaveMonster monster)
    {
        foreach (WaveDeck deck in UserWaveDeckList.WaveDeckAll)
        {
            foreach (DeckMonster slot in deck.WaveList)
            {
                // Monsters match by unique number, not by reference, so a separate copy of the
                // same monster still counts as in a deck. A slot whose Monster is null throws
                // here.
                if (slot.Monster.MonsterUniqueNum == monster.MonsterUniqueNum)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void RemoveHaveMonster(string monsterUniqueNum)
    {
        // Every entry with that number goes, and a number that is absent is no error. Decks still
        // holding the monster are left unchanged.
        UserHaveMonsterList.MonsterList.RemoveAll(m => m.MonsterUniqueNum == monsterUniqueNum);
    }

    // The soul stones a dismantled unit of that grade gives back.
    public int GetSoulStone(string grade)
    {
        // Only these two exact, case-sensitive names pay more. Any other grade, including null,
        // gives 5.
        switch (grade)
        {
            case "Artifact":
                return 50;
            case "Unique":
                return 20;
            default:
                return 5;
        }
    }

    // The endless floor of a running wave number: ten waves a floor.
    public int GetUserEndlessBattleLevel(int challengeEndlessCode)
    {
        // Waves 1 to 10 give floor 1 and wave 11 gives floor 2. C# division truncates toward zero,
        // so wave 0 also gives floor 1.
        return (challengeEndlessCode - 1) / 10 + 1;
    }

    // The code of a floor's first endless wave.
    public int GetMissionFCode(int stage)
    {
        // Floor 1 starts at 8000001 and floor 3 at 8000021, ten codes a floor.
        return 8000000 + (stage - 1) * 10 + 1;
    }

    // The Google Play achievement of that key, to the value reached.
    public void SetUserAchivement(string key, float value)
    {
        // The result is only logged. A failed report is neither retried nor passed back to the
        // caller.
        Social.ReportProgress(key, value, success => Debug.Log("Achievement " + key + " " + value + " " + success));
    }
}
