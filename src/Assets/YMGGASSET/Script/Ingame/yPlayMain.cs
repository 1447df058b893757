/*
 * Runs one battle scene as a state machine that advances once per frame. Update passes control to
 * UpdateNormalMode or UpdateChallengeMode according to DB.Instance.MyPlayMode. Each mode steps
 * MyState from waiting on the asset-bundle tables, to building the WaveData spawn queues, to
 * spawning units whenever a side's energy machine can pay their cost, and finally to deciding the
 * outcome. Spawned units are instantiated from Resources under EnemyRoot or ArmyRoot and tracked
 * in EnemyList and ArmyList, with ids from one counter that the icon managers use to remove icons.
 * Results are written to the shared UserInfo and saved through AWSDynamoDB callbacks, which chain
 * further saves and end by loading the Mainmenu scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class yPlayMain : MonoBehaviour
{
    /// <summary>
    /// The order of these members matters. UpdatePlayerScore and UpdateEnemyScore return early when
    /// MyState &gt;= FINAL, so FINAL and every member declared after it (FAIL through TIMEOVER)
    /// freeze both scores, while WAVEFINAL and the states before it still accept score changes. A
    /// new state must be placed with that comparison in mind.
    /// </summary>
    public enum PLAYSTATE
    {
        DATALOAD = 0,
        GETDB,
        LOADDB,
        GETTESTENEMYDATA,
        JOINROBBY,
        CREATEROOM,
        GETENEMYDECK,
        LOADDECK,
        WAIT,
        START,
        PLAYING,
        WAVEFINAL,
        FINAL,
        FAIL,
        FAILED,
        DRAW,
        DRAWED,
        SUCCESS,
        SUCCESSED,
        EXITROBBY,
        ENDPVP,
        TIMEOVER,
    };

    public bool AutoBattle = false;

    /// <summary>
    /// Per-side energy pools. A queued unit is spawned only when ENERGY covers its cost and
    /// UseEnergy succeeds. Challenge mode pauses the enemy pool when its queue empties and resumes
    /// both pools in InfinityWaveSetDone.
    /// </summary>
    public yBattleEnergyMachine PlayerEnergy;
    public yBattleEnergyMachine EnemyEnergy;

    /// <summary>
    /// Live spawned units for each side. The Create methods add a unit only when its prefab has a
    /// yUnitCtrl, and RemoveEnemy/RemoveArmy take it out again. AllDeadCheck, OnCheckDeadTarget,
    /// GetFriendList and the challenge wave advance all read these lists.
    /// </summary>
    [HideInInspector]
    public List<GameObject> EnemyList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> ArmyList = new List<GameObject>();
    public yMapManager MyMap;

    public GameObject Hero;

    /// <summary>
    /// Spawn queue for the enemy side. Index 0 is the next entry in every branch that reads it, and
    /// entries leave from the front when spawned or skipped, so an empty Monsterlist means the side
    /// has deployed its whole wave.
    /// </summary>
    public WaveData EnemyWave;

    public yBattleIconManager EnemyIconManager;

    public WaveData ArmyWave;

    public yBattleIconManager ArmyIconManager;

    /// <summary>
    /// Compared with EnemyScore in ReportBattle and GetReward to decide win, draw or loss. Both
    /// scores are clamped at zero when an update would make them negative.
    /// </summary>
    public int PlayerScore = 0;

    public int EnemyScore = 0;

    int MaxLife = 0; //원정에서 목숨은 없앰...

    public UILabel PlayerScoreUI;
    public UILabel EnemyScoreUI;

    public UILabel PlayerName;
    public UILabel EnemyName;

    public UILabel InventoryBootyCount = null;  // Recive Item

    public UILabel LabelUserHeart;
    public UILabel LabelGetGold;

    /// <summary>
    /// Challenge-mode running totals shown in LabelGetGold. UpdateInfinityPlayerScore adds ten gold
    /// per point of cost, and the POTOFGOLD treasure bonus is applied to InfinityGold when the last
    /// heart breaks.
    /// </summary>
    public int InfinityGold = 0;
    public int InfinityGetGoalCost = 0;
    public int InfinityGetKillCost = 0;

    public GameObject UserHeartObj = null;

    public yBattleMessageMachine MyMessage;

    /// <summary>
    /// Current step of the battle flow. Both update methods branch on it every frame, and outside
    /// callers such as TimeOver, GetEnemyDeck and GetMyDeck set it directly.
    /// </summary>
    public PLAYSTATE MyState = PLAYSTATE.DATALOAD;

	/// <summary>
	/// Game-time accumulator for the one-second pause in the normal-mode WAIT state. It is reset to
	/// zero once the waves are built.
	/// </summary>
	private float MyStackTime;

	private bool bEnemyWaveEnd = false;

	private bool bArmyWaveEnd = false;

	private bool bEnemyWaveFinal = false;

	private bool bArmyWaveFinal = false;

	private float EnemyStackTime = 0.0f;

	private int EnemyMaxWave = 0;

	private int EnemyWaveCount = 0;

	private float ArmyStackTime = 0.0f;

	private int ArmyMaxWave = 0;

	private int ArmyWaveCount = 0;

	/// <summary>
	/// Passed to PhotonNetwork.ConnectUsingSettings as the game version, which Photon uses to keep
	/// clients with different version strings apart.
	/// </summary>
	public string version = "v1.0";

	public Transform EnemyRoot;

	public Transform ArmyRoot;

	/// <summary>
	/// Assigned from DB.Instance.AWSDDB when a logged-in user finishes normal-mode DATALOAD, and in
	/// challenge-mode GETDB. The save and ranking methods below dereference it, so they rely on one
	/// of those states having run first.
	/// </summary>
	private AWSDynamoDB Awsddb = null;

    private UserInfo User = null;

    public bool isTest = false;

    public UILabel LabelTest = null;

    public GameObject MyMenu;

	/// <summary>
	/// "UserLeague" serves as the marker for "no league recorded": GoToLoby skips the ranking-table
	/// update while PrevPvpLeague holds it. ReportBattle fills both fields with league names after
	/// a PvP win or loss and resets both to this marker on a draw.
	/// </summary>
	public string PrevPvpLeague = "UserLeague";

	public string CurrPvpLeague = "UserLeague";

    public GameObject PopupDungeonRewardObj;

    public yBattleEffectList MyEffectManager;
    public int InfinityNormalBoxCnt = 0;
    public int InfinityRareBoxCnt = 0;
    public int InfinityUniqueBoxCnt = 0;
    public int InfinityArtifactBoxCnt = 0;

    public UILabel LabelGoldResult = null;
    public UILabel LabelNormalBoxResult = null;
    public UILabel LabelRareBoxResult = null;
    public UILabel LabelUniqueBoxResult = null;
    public UILabel LabelArtifactBoxResult = null;
    public UILabel LabelTreasurePointResult = null;
    public UILabel LabelSoulStoneResult = null;
    public GameObject PopupInfinityRewardObj;

    #region Test
    /// <summary>
    /// Set when the last challenge heart breaks. After that, UpdateEnemyScore returns at once in
    /// challenge mode, so the fail handling and the save run a single time.
    /// </summary>
    public bool IsInfinityEnd = false;
    public yDungeonData TestDungeonData;
    public yTestUserData TestUserData;
    private yBattleUIManager MyUI;
    #endregion

    /// <summary>
    /// EndlessStartWaveNum is the wave being fought and is incremented as each challenge wave is
    /// cleared. EndlessStandWaveNum starts at the same value and moves up by ten when a floor is
    /// finished. InfinityCostRewardResult multiplies their difference into the treasure point
    /// reward.
    /// </summary>
    public int EndlessStartWaveNum = 0;
    public int EndlessStandWaveNum = 0;

    /// <summary>
    /// Amounts added to the result labels in InfinityCostRewardResult. They change only the
    /// displayed text, not the user's stored property.
    /// </summary>
    public int PreGetGold = 0;
    public int PreGetSoulStone = 0;
    public int PreGetThreasurePiont = 0;

    private yLeftEnergy LeftEnergy = null;

    /// <summary>
    /// Finds the scene's yLeftEnergy the first time it is read and caches it. If none exists, the
    /// search runs again on every read and callers receive null.
    /// </summary>
    private yLeftEnergy LEFTENERGY
    {
        get
        {
            if(LeftEnergy == null)
            {
                LeftEnergy = FindObjectOfType<yLeftEnergy>();
            }
            return LeftEnergy;
        }
    }

    public GameObject BattleOption;

    public GameObject LoadingContentsObj;

    private yTimmer MyTimmer;
    /// <summary>
    /// Records that WAVEFINAL has already switched game time to FAST, so the switch is requested
    /// once. It is cleared when normal speed is restored.
    /// </summary>
    private bool Speedmode = false;
    public GameObject TestCharacter;

    /// <summary>
    /// Army-side Timer wait. While IsAppearDelayTime is set, army spawning stops until
    /// PastDelayTime, accumulated from game time, reaches AppearDelayTime, which comes from the
    /// Timer entry's MonsterLv. TimerIconId is the icon removed when the wait ends.
    /// </summary>
    public bool IsAppearDelayTime = false;

    public float AppearDelayTime = 0.0f;

    public float PastDelayTime = 0.0f;

    public int TimerIconId = 0;

    /// <summary>
    /// Enemy-side counterparts of the army Timer wait fields above, with the same meaning and
    /// handling.
    /// </summary>
    public bool IsAppearDelayTimeE = false;

    public float AppearDelayTimeE = 0.0f;

    public float PastDelayTimeE = 0.0f;

    public int TimerIconIdE = 0;


    /// <summary>
    /// Makes the loading-box handover in Update run a single time, on the first frame.
    /// </summary>
    private bool IsBattleloadingSet = false;

    public GameObject CenterObj;

    /// <summary>
    /// Unity calls this after Awake, so User and MyPlaySoundManager are already set. Without a
    /// logged-in user, Start loads the inspector test data and picks the play mode from it, so the
    /// scene can run on its own.
    /// </summary>
    void Start()
    {
        // Keeps the device screen awake for the whole battle.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        MyMap = FindObjectOfType<yMapManager>();

        // Writes 0 to both score labels. The state is still DATALOAD, below FINAL, so these calls
        // pass the guard and also play the unit-enter sound.
        UpdatePlayerScore(0);
        UpdateEnemyScore(0);

        // Looks the roots up by name. Scene objects named exactly "Enemys" and "Armys" must exist,
        // or .transform throws.
        EnemyRoot = GameObject.Find("Enemys").transform;
        ArmyRoot = GameObject.Find("Armys").transform;

        if(DB.Instance.IsLoginUser == false)
        {
            jAssetBundleMng.Instance.Init();

            TestDungeonData.LoadData();
            TestUserData.SetData();

            // NORMAL test data runs as a dungeon battle. ENDLESS test data runs as challenge mode
            // and reads its starting wave from TestDungeonData.
            if (TestDungeonData.BattleMode == BATTLEMODE.NORMAL)
            {
                DB.Instance.MyPlayMode = PLAYMODE.NORMAL;
                User.UserBattleKind = BATTLEKIND.DUNGEON;
            }
            else if (TestDungeonData.BattleMode == BATTLEMODE.ENDLESS)
            {
                DB.Instance.MyPlayMode = PLAYMODE.CHALLENGE;
                User.UserBattleKind = BATTLEKIND.INFINITYBATTLE;
                User.TestWaveNum = TestDungeonData.GetTestWaveNum();
                Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> TestWaveNum = " + User.TestWaveNum);
            }
        }
    }

    /// <summary>
    /// Caches scene references before any Start or Update runs. It also registers the pause and
    /// resume handlers with yGametime, and links the scene timer back to this component so it can
    /// reach TimeOver.
    /// </summary>
    void Awake()
    {
        DB.Instance.ResetUnitID();

        // Every later access to User goes through this cached reference to DB.Instance.USER.
        User = DB.Instance.USER;
        
        yGametime.Instance.AddPauseAction(OnPause);
        yGametime.Instance.AddResumeAction(OnResume);

        MyMessage = FindObjectOfType<yBattleMessageMachine>();

        MyEffectManager = GetComponent<yBattleEffectList>();

        // Picks each side's next-unit preview by its MyOwner. If several previews share an owner,
        // the last one found wins.
        yShowNextIcon[] nextIcons = FindObjectsOfType<yShowNextIcon>();

        for (int i = 0; i < nextIcons.Length; i++)
        {
            if (nextIcons[i].MyOwner == PLAYOWNER.PLAYER)
            {
                ArmyNextIconManager = nextIcons[i];
            }

            if (nextIcons[i].MyOwner == PLAYOWNER.ENEMY)
            {
                EnemyNextIconManager = nextIcons[i];
            }
        }

        MyPlaySoundManager = gameObject.GetComponent<yBGMList>();

        MyLifeUI = FindObjectOfType<yPlayerLifeUI>();
        MyUI = FindObjectOfType<yBattleUIManager>();
        MyTimmer = FindObjectOfType<yTimmer>();

        MyTimmer.Manager = this;
    }

    /// <summary>
    /// Switches to TIMEOVER. On the next frame UpdateNormalMode calls ReportBattle with the scores
    /// as they stand, without waiting for units to die. UpdateChallengeMode has no branch for this
    /// state.
    /// </summary>
    public void TimeOver()
    {
        MyState = PLAYSTATE.TIMEOVER;
    }

    #region GameTimeEvent
    /// <summary>
    /// Stops pathfinding on every yAstarNavigation under both roots when game time is paused. Units
    /// spawned later are not affected.
    /// </summary>
    void OnPause()
    {
        Debug.Log("Pause battle");

        if (EnemyRoot != null)
        {
            yAstarNavigation[] astar = EnemyRoot.gameObject.GetComponentsInChildren<yAstarNavigation>();

            for (int i = 0; i < astar.Length; i++)
            {
                astar[i].Stop();
            }
        }

        if (ArmyRoot != null)
        {
            yAstarNavigation[] astar = ArmyRoot.gameObject.GetComponentsInChildren<yAstarNavigation>();

            for (int i = 0; i < astar.Length; i++)
            {
                astar[i].Stop();
            }
        }
    }

    /// <summary>
    /// Resumes every navigator under both roots, mirroring OnPause.
    /// </summary>
    void OnResume()
    {
        Debug.Log("Resume battle");

        if (EnemyRoot != null)
        {
            yAstarNavigation[] astar = EnemyRoot.gameObject.GetComponentsInChildren<yAstarNavigation>();

            for (int i = 0; i < astar.Length; i++)
            {
                astar[i].Resume();
            }
        }

        if (ArmyRoot != null)
        {
            yAstarNavigation[] astar = ArmyRoot.gameObject.GetComponentsInChildren<yAstarNavigation>();

            for (int i = 0; i < astar.Length; i++)
            {
                astar[i].Resume();
            }
        }
    }
    #endregion


    /// <summary>
    /// Hands the loading-content object to User on the first frame and hides a scene LoadingBox if
    /// one is present. It then runs the update for the current play mode. Pressing K opens the win
    /// panel directly, without changing state.
    /// </summary>
    void Update()
    {
        if (!IsBattleloadingSet)
        {
            // The Find is done twice: once to test for the object and once to deactivate it. Both
            // branches store LoadingContentsObj so ChangeSceneToMainmenu can use it later.
            if(GameObject.Find("LoadingBox")  != null)
            {
                User.LoadContentsObj = LoadingContentsObj;
                GameObject.Find("LoadingBox").SetActive(false);
                IsBattleloadingSet = true;
            }
            else
            {
                User.LoadContentsObj = LoadingContentsObj;
                IsBattleloadingSet = true;
            }
        }

        if (DB.Instance.MyPlayMode == PLAYMODE.NORMAL)
        {
            UpdateNormalMode();
        }
        else if (DB.Instance.MyPlayMode == PLAYMODE.CHALLENGE)
        {
            UpdateChallengeMode();
        }

        if(Input.GetKeyDown(KeyCode.K))
        {
            MyUI.Start(yBattleUIManager.UIRES.WIN);
        }
    }

    /// <summary>
    /// Returns true when no entry passes yGameUtil.IsTargetLive. An empty list therefore counts as
    /// all dead, and the end-of-battle checks rely on this.
    /// </summary>
    bool AllDeadCheck(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (yGameUtil.Instance.IsTargetLive(list[i]))
            {
                return false;
            }
        }
        return true;
    }   

	/// <summary>
	/// Returns whichever side's wave counter is larger.
	/// </summary>
	int GetWaveCount()
	{
		return EnemyWaveCount > ArmyWaveCount ? EnemyWaveCount : ArmyWaveCount;
	}

    /// <summary>
    /// Adds v to the player score, clamps the result at zero and refreshes the label. It does
    /// nothing once MyState has reached FINAL or a later state. Example: score 2, v = -5 gives 0.
    /// The unit-enter sound plays on every call that passes the guard, including calls with v = 0.
    /// </summary>
    public void UpdatePlayerScore(int v)
    {
        if (MyState >= PLAYSTATE.FINAL)
        {
            return;
        }

        MyPlaySoundManager.PlaySound(yBGMList.PLAYEFFECTSOUND.UNITENTER);

		PlayerScore += v;

        if(PlayerScore < 0)
        {
            PlayerScore = 0;
        }

		PlayerScoreUI.text = PlayerScore.ToString();
	}

    /// <summary>
    /// Challenge-mode scoring with no state guard. It adds v to the score and adds cost to
    /// InfinityGetGoalCost, then passes cost to yLeftEnergy. Example: cost 3 adds 30 to
    /// InfinityGold and 3 to InfinityGetGoalCost.
    /// </summary>
    public void UpdateInfinityPlayerScore(int v, int cost)
    {
        PlayerScore += v;
        InfinityGold += cost * 10;
        InfinityGetGoalCost += cost;

        LabelGetGold.text = "Gold: " + InfinityGold.ToString() + " Cost1: " + InfinityGetGoalCost.ToString() + " Cost2: " + InfinityGetKillCost.ToString(); 

        if (PlayerScore < 0)
        {
            PlayerScore = 0;
        }

        PlayerScoreUI.text = PlayerScore.ToString();
        LEFTENERGY.UpdateEnergy(cost);
    }

	/// <summary>
	/// In normal mode this adds v to EnemyScore with the same zero clamp as the player score. In
	/// challenge mode v is ignored and each call breaks one heart. The FINAL guard applies to both
	/// modes.
	/// </summary>
	public void UpdateEnemyScore(int v)
    {
        if (MyState >= PLAYSTATE.FINAL)
        {
            return;
        }

        MyPlaySoundManager.PlaySound(yBGMList.PLAYEFFECTSOUND.UNITENTER);

        if (DB.Instance.MyPlayMode == PLAYMODE.NORMAL)
        {
            EnemyScore += v;

            if (EnemyScore < 0)
            {
                EnemyScore = 0;
            }

            EnemyScoreUI.text = EnemyScore.ToString();
        }
        else if (DB.Instance.MyPlayMode == PLAYMODE.CHALLENGE)
        {
            if (IsInfinityEnd == true)
            {
                return;
            }

            // CurrentHeart is set from TotalHeart in challenge GETDB, so with TotalHeart = 1 the
            // first call reaches zero and ends the run.
            CurrentHeart--;
			MyLifeUI.BreakeHeart();
            
            if (CurrentHeart <= 0)
            {
                // Applies the POTOFGOLD treasure percentage to the gold collected. Example: 200
                // gold with a value of 10 gives 200 + (int)(200 * 0.10) = 220. The cast truncates
                // fractions. It then shows the fail panel, pauses spawning and saves the user,
                // which reopens MyMenu on success.
                IsInfinityEnd = true;

                // Protector Of Gold Trasure
                InfinityGold = InfinityGold + (int)(InfinityGold * (jAssetBundleMng.MngTreasureAbilityData.GetValue(yUnitCtrl.UNITOWNER.PLAYER, TREASURE.POTOFGOLD) / 100.0f));

                MyUI.Start(yBattleUIManager.UIRES.FAIL);
                SOUND.Instance.StopBGM();
                MyPlaySoundManager.PlaySound(yBGMList.PLAYEFFECTSOUND.LOSE);

                MyState = PLAYSTATE.FAIL;

                PlayerEnergy.Pause();
                ArmyIconManager.Pause();

                Awsddb.DdbSaveUserInfo(SaveInfinityGetPropertyComplete, Awsddb.DDbDefaultFail);
            }
        }
    }

    /// <summary>
    /// Grants the reward list of the current endless level, shows the clear panel and saves the
    /// user. SaveInfinityGetPropertyComplete then reopens the menu. Challenge mode calls this when
    /// a wave change crosses a floor or the next wave is BLANK.
    /// </summary>
    public void MissionBattleWin()
    {
        int endlessEndCode = User.GetUserEndlessBattleLevel(User.UserEndlessInfoData.ChallengeEndlessCode);

        // Records an achievement at every fifth level. Example: level 6 gives (6 - 1) % 5 == 0, so
        // "AciveMission" is set with 5.
        if(((endlessEndCode - 1) % 5) == 0)
        {
            User.SetUserAchivement("AciveMission", (endlessEndCode - 1));
        }

        // Once the level reaches the table count, it is pinned to count + 1. The reward row read
        // below is then GetLevelInfo(count).
        if(endlessEndCode >= jAssetBundleMng.MngInfinityLevelData.GetCount())
        {
            endlessEndCode = jAssetBundleMng.MngInfinityLevelData.GetCount() + 1;
        }

        DungeonRewardList endlessReward = jAssetBundleMng.MngInfinityLevelData.GetLevelInfo(endlessEndCode - 1).InfinityLevelRewardList;

        // Each reward entry adds RewardItem to the matching property or box counter. A "Monster"
        // entry creates a level-1 monster whose unique number joins the Google id with the
        // incremented counter. Types not listed are ignored.
        for (int i = 0; i < endlessReward.RewardList.Count; i++)
        {
            switch (endlessReward.RewardList[i].RewardType)
            {
                case "Monster":
                    {
                        User.UserMonsterUniqueNumCnt++; // 몬스터 얻는순서로 유니크 값을 만들기 위해서 

                        HaveMonster getMonster = new HaveMonster();
                        getMonster.MonsterCode = endlessReward.RewardList[i].RewardItem;        // 몬스터 코드
                        getMonster.MonsterLv = 1;                      // 몬스터 레벨 
                        getMonster.MonsterRank = COMMON.GetMonsterRank();
                        getMonster.MonsterUniqueNum = User.UserGoogleId + User.UserMonsterUniqueNumCnt.ToString();
                        User.UserHaveMonsterList.MonsterList.Add(getMonster);

                        // Check Monster For Sensor
                        User.GettedMonsterListAdd(getMonster.MonsterCode);
                        break;
                    }
                case "Gold":
                    {
                        User.UserHaveProperty.UserGold += endlessReward.RewardList[i].RewardItem;
                        break;
                    }
                case "Diamond":
                    {
                        User.UserHaveProperty.UserDiamond += endlessReward.RewardList[i].RewardItem;
                        break;
                    }
                case "SoulStone":
                    {
                        User.UserHaveProperty.UserSoulStone += endlessReward.RewardList[i].RewardItem;
                        break;
                    }
                case "ActionKey":
                    {
                        User.UserHaveProperty.UserActionKey += endlessReward.RewardList[i].RewardItem;
                        break;
                    }
                case "NormalBox":
                    {
                        User.UserHaveRewardBoxCnt.NormalBoxCnt += endlessReward.RewardList[i].RewardItem;
                        break;
                    }
                case "RareBox":
                    {
                        User.UserHaveRewardBoxCnt.RareBoxCnt += endlessReward.RewardList[i].RewardItem;
                        break;
                    }
                case "UniqueBox":
                    {
                        User.UserHaveRewardBoxCnt.UniqueBoxCnt += endlessReward.RewardList[i].RewardItem;
                        break;
                    }
                case "ArtifactBox":
                    {
                        User.UserHaveRewardBoxCnt.ArtifactBoxCnt += endlessReward.RewardList[i].RewardItem;
                        break;
                    }
            }
        }
        MyUI.Start(yBattleUIManager.UIRES.CLEAR);
        MyPlaySoundManager.PlaySound(yBGMList.PLAYEFFECTSOUND.WIN);
        SOUND.Instance.StopBGM();

        Awsddb.DdbSaveUserInfo(SaveInfinityGetPropertyComplete, Awsddb.DDbDefaultFail);
    }

	/// <summary>
	/// Posts the endless MaxPoint to the leaderboard and reuses SaveInfinityGetPropertyComplete as
	/// its success callback.
	/// </summary>
	public void PostLBSaveInfinityGetPropertyComplete()
	{
		Awsddb.PostScoreLB(User.UserEndlessInfoData.MaxPoint, SaveInfinityGetPropertyComplete, Awsddb.DDbDefaultFail);
	}

	/// <summary>
	/// Success callback for the challenge saves. It marks the server state as fetched and reopens
	/// MyMenu.
	/// </summary>
	public void SaveInfinityGetPropertyComplete()
    {
        User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);

        MyMenu.SetActive(true);
	}

    int UnitID = 0;

    /// <summary>
    /// Returns the current value and then increments it, so ids start at 0 and each read gives a
    /// new one. Enemies, armies and Timer icons all draw from this one counter, which keeps icon
    /// ids distinct across both sides. Example: three reads give 0, 1 and 2.
    /// </summary>
    int UNITID
    {
        get
        {
            return UnitID++;
        }
    }

    int IconID = 0;

    /// <summary>
    /// Post-increment counter for the challenge-hand icons inserted into ArmyIconManager.
    /// </summary>
    int ICONID
    {
        get
        {
            return IconID++;
        }
    }

	/// <summary>
	/// Debug spawner that builds an enemy straight from a MonsterData row rather than an owned
	/// monster. Rows named "Blank" spawn nothing. The prefab is loaded from Resources at "Unit/"
	/// plus MonsterImgName and placed at the map's enemy start point under EnemyRoot.
	/// </summary>
	void CreateEnemyTest(MonsterData Data , bool bTest = false)
	{
		if (Data.MonsterName == "Blank")
		{
			return;
		}

        MyPlaySoundManager.PlaySound(yBGMList.PLAYEFFECTSOUND.UNITAPPEAR);

        // Resources.Load returns null when no prefab exists at that path, and Instantiate then
        // throws. The name must therefore match a prefab under a Resources/Unit folder.
        GameObject obj = Instantiate(Resources.Load("Unit/" + Data.MonsterImgName)) as GameObject;
        obj.name = Data.MonsterImgName;
		obj.transform.position = MyMap.EnemyStartPoint.transform.position;
		obj.transform.rotation = MyMap.EnemyStartPoint.transform.rotation;
		obj.transform.SetParent(EnemyRoot);

		yUnitCtrl ctrl = obj.GetComponent<yUnitCtrl>();

		int id = 0;
		if (ctrl != null)
		{
            ctrl.SetOwner(yUnitCtrl.UNITOWNER.ENEMY);
			id = ctrl.ID = UNITID;
		}

		// Builds a placeholder owned-monster record at level 1 with rank "M". The ability table
		// lookup needs it alongside AbilityCode + 1.
		HaveMonster monster = new HaveMonster();
        monster.MonsterCode = Data.MonsterCode;
		monster.MonsterLv = 1;
        monster.MonsterRank = "M";
		monster.MonsterUniqueNum = "DungeonMonster";
        MonsterAbilityData ability = jAssetBundleMng.MngMonsterAbilityData.Get(Data.AbilityCode + 1 , monster);

		// With bTest the attribute setup is skipped, so the unit keeps whatever values its prefab
		// carries. The debug keys in UpdateNormalMode always pass true.
		if(!bTest)
		{
            int Lv = 1;

            obj.GetComponent<yUnitAttribute>().SetAttribute(Data.MonsterCode, ability.SP, ability.MoveSpeed, ability.HP, ability.AP, Lv, 1);
            
            // 한번만  받아와서...
            if(Data.MonsterName == "Thunderbolt")
            {
                obj.GetComponent<yThunderbolt>().KeepTimeCalc(monster.MonsterRank, monster.MonsterLv );
            }
        }

		// Only units that carry a yUnitCtrl enter EnemyList, so objects without one never take
		// part in the end-of-battle checks.
		if (ctrl != null)
        {
            EnemyList.Add(obj);
        }

        // The icon id is the unit's id, or 0 when the prefab has no yUnitCtrl. RemoveEnemy later
        // removes icons by that same id.
        EnemyIconManager.AddIcon(Data.MonsterImgName, 1, 1, id, Data.Grade);
	}

    /// <summary>
    /// Spawns one queued enemy. It looks up the monster's table row, skips "Blank" rows,
    /// instantiates the prefab at the enemy start point, assigns ownership and an id, and sets
    /// stats from the ability table. It then records the unit and adds its icon.
    /// </summary>
    void CreateEnemy(HaveMonster Data , bool bTest = false)
    {
        MonsterData monster = jAssetBundleMng.MngMonsterData.Get(Data.MonsterCode);

        if (monster.MonsterName == "Blank")
        {
            return;
        }

        MyPlaySoundManager.PlaySound(yBGMList.PLAYEFFECTSOUND.UNITAPPEAR);

        GameObject obj = Instantiate(Resources.Load("Unit/" + monster.MonsterImgName)) as GameObject;
        obj.name = monster.MonsterImgName;
        obj.transform.position = MyMap.EnemyStartPoint.transform.position;
        obj.transform.rotation = MyMap.EnemyStartPoint.transform.rotation;
        obj.transform.SetParent(EnemyRoot);

        yUnitCtrl ctrl = obj.GetComponent<yUnitCtrl>();

        int id = 0;
        if (ctrl != null)
        {
            ctrl.SetOwner(yUnitCtrl.UNITOWNER.ENEMY);
            id = ctrl.ID = UNITID;
        }

        // Stats come from the ability row at AbilityCode + 1, looked up together with the owned
        // record, which carries the monster's level and rank.
        MonsterAbilityData ability = jAssetBundleMng.MngMonsterAbilityData.Get(monster.AbilityCode + 1, Data);

        int battleLevel = 1;

        // In challenge mode HP and AP are multiplied by infinityMonsterAbilityUp. It starts at 1,
        // so for example HP 120 stays 120 unless that field is raised. Normal mode uses a
        // multiplier of 1.
        if(DB.Instance.MyPlayMode == PLAYMODE.CHALLENGE)
        {
            battleLevel = infinityMonsterAbilityUp;
        }
        Debug.Log(">>>>> Enemy HP = " + ability.HP * battleLevel);
        if (!bTest)
        {
            obj.GetComponent<yUnitAttribute>().SetAttribute(Data.MonsterCode, ability.SP, ability.MoveSpeed, ability.HP * battleLevel, ability.AP * battleLevel, ability.Lv, monster.Cost);

            // 한번만  받아와서...
            if(Data.MonsterCode == (int)UNITCODE.THUNDERBOLT)
            {
                obj.GetComponent<yThunderbolt>().KeepTimeCalc(Data.MonsterRank, Data.MonsterLv);
            }
        }

        if (ctrl != null)
        {
            EnemyList.Add(obj);
        }

        EnemyIconManager.AddIcon(monster.MonsterImgName, monster.Cost, ability.Lv, id, monster.Grade);
    }

	/// <summary>
	/// Debug spawner for the player side. It works like CreateEnemyTest but uses the army start
	/// point, ArmyRoot and ArmyList.
	/// </summary>
	public void CreateArmyTest(MonsterData Data, bool bTest = false)
	{
		if (Data.MonsterName == "Blank")
		{
			return;
		}

        MyPlaySoundManager.PlaySound(yBGMList.PLAYEFFECTSOUND.UNITAPPEAR);

        GameObject obj = Instantiate(Resources.Load("Unit/" + Data.MonsterImgName)) as GameObject;
        obj.name = Data.MonsterImgName;
		obj.transform.position = MyMap.ArmyStartPoint.transform.position;
		obj.transform.rotation = MyMap.ArmyStartPoint.transform.rotation;
		obj.transform.SetParent(ArmyRoot);

		yUnitCtrl ctrl = obj.GetComponent<yUnitCtrl>();

		int id = 0;
		if (ctrl != null)
		{
            ctrl.SetOwner(yUnitCtrl.UNITOWNER.PLAYER);
			id = ctrl.ID = UNITID;
		}

		HaveMonster monster = new HaveMonster();
        monster.MonsterCode = Data.MonsterCode;
		monster.MonsterLv = 1;
        monster.MonsterRank = "M";
		monster.MonsterUniqueNum = "DungeonMonster";
        MonsterAbilityData ability = jAssetBundleMng.MngMonsterAbilityData.Get(Data.AbilityCode + 1 , monster);

        if (!bTest)
        {
            int Lv = 1;

            obj.GetComponent<yUnitAttribute>().SetAttribute(Data.MonsterCode, ability.SP, ability.MoveSpeed, ability.HP , ability.AP, Lv, 1);

            // 한번만  받아와서...
            if(Data.MonsterCode == (int)UNITCODE.THUNDERBOLT)
            {
                obj.GetComponent<yThunderbolt>().KeepTimeCalc(monster.MonsterRank, monster.MonsterLv);
            }
        }

        if (ctrl != null)
        {
            ArmyList.Add(obj);
        }

		// Icons for the army side are added only in normal mode. In challenge mode ArmyIconManager
		// holds the selectable hand filled by InsertStartIcons and SelectedIcon.
		if(DB.Instance.MyPlayMode == PLAYMODE.NORMAL)
        {
            ArmyIconManager.AddIcon(Data.MonsterImgName, 1, 1, id, Data.Grade);
        }
	}

    /// <summary>
    /// Spawns one player unit from an owned monster. It works like CreateEnemy but has no challenge
    /// stat multiplier. Normal-mode waves and the challenge hand (through SelectedIcon) both call
    /// it.
    /// </summary>
    void CreateArmy(HaveMonster Data , bool bTest = false)
    {
        MonsterData monster = jAssetBundleMng.MngMonsterData.Get(Data.MonsterCode);

        if (monster.MonsterName == "Blank")
        {
            return;
        }

        MyPlaySoundManager.PlaySound(yBGMList.PLAYEFFECTSOUND.UNITAPPEAR);

        GameObject obj = Instantiate(Resources.Load("Unit/" + monster.MonsterImgName)) as GameObject;
        obj.name = monster.MonsterImgName;
        obj.transform.position = MyMap.ArmyStartPoint.transform.position;
        obj.transform.rotation = MyMap.ArmyStartPoint.transform.rotation;
        obj.transform.SetParent(ArmyRoot);

        yUnitCtrl ctrl = obj.GetComponent<yUnitCtrl>();

        int id = 0;
        if (ctrl != null)
        {
            ctrl.SetOwner(yUnitCtrl.UNITOWNER.PLAYER);
            id = ctrl.ID = UNITID;
        }

        MonsterAbilityData ability = jAssetBundleMng.MngMonsterAbilityData.Get(monster.AbilityCode + 1, Data);

        if (!bTest)
        {
            obj.GetComponent<yUnitAttribute>().SetAttribute(Data.MonsterCode, ability.SP, ability.MoveSpeed, ability.HP, ability.AP, ability.Lv, monster.Cost);

            // 한번만  받아와서...
            if(Data.MonsterCode == (int)UNITCODE.THUNDERBOLT)
            {
                obj.GetComponent<yThunderbolt>().KeepTimeCalc(Data.MonsterRank, Data.MonsterLv);
            }
        }

        if (ctrl != null)
        {
            ArmyList.Add(obj);
        }

        // In normal mode the queue icon tracks the spawned unit. In challenge mode the hand icon
        // is replaced inside SelectedIcon instead.
        if (DB.Instance.MyPlayMode == PLAYMODE.NORMAL)
        {
            ArmyIconManager.AddIcon(monster.MonsterImgName, monster.Cost, ability.Lv, id, monster.Grade);
        }
    }
    /// <summary>
    /// Removes the dead unit's icon by its yUnitCtrl id, so tr must carry that component. It then
    /// drops the matching GameObject from EnemyList.
    /// </summary>
    public void RemoveEnemy(Transform tr)
    {
        EnemyIconManager.RemoveIcon(tr.gameObject.GetComponent<yUnitCtrl>().ID);

        // The index moves forward only when there is no match, so after a removal the same slot is
        // checked again. Example: list [a, x, b], tr = x: i = 0 misses, i = 1 matches, x is
        // removed, slot 1 now holds b and misses, and the loop ends.
        for (int i = 0; i < EnemyList.Count;)
        {
            if (tr == EnemyList[i].transform)
            {
                EnemyList.Remove(tr.gameObject);
            }
            else
            {
                i++;
            }
        }
    }

	/// <summary>
	/// Army counterpart of RemoveEnemy. The icon is removed only in normal mode, matching how
	/// CreateArmy adds icons.
	/// </summary>
	public void RemoveArmy(Transform tr)
	{
        if (DB.Instance.MyPlayMode == PLAYMODE.NORMAL)
        {
            ArmyIconManager.RemoveIcon(tr.gameObject.GetComponent<yUnitCtrl>().ID);
        }

		for (int i = 0; i < ArmyList.Count;)
		{
			if (tr == ArmyList[i].transform)
			{
				ArmyList.Remove(tr.gameObject);
			}
			else
			{
				i++;
			}
		}
	}

	/// <summary>
	/// Sends the normal-mode flow to WAIT, where the waves are built after one second.
	/// </summary>
	public void GetEnemyDeck()
	{
		MyState = PLAYSTATE.WAIT;
	}



	/// <summary>
	/// Moves to GETDB. UpdateNormalMode calls this once the tables are loaded for a logged-in user.
	/// </summary>
	public void GetMyDeck()
	{
		MyState = PLAYSTATE.GETDB;
	}

	

	/// <summary>
	/// Starts the Photon connection. The lobby and room callbacks below carry the flow on from
	/// there.
	/// </summary>
	public void PhotonConnect()
	{
		PhotonNetwork.ConnectUsingSettings(version);
	}

    void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        LabelTest.text += "/FailConnect";
    }

    /// <summary>
    /// Tries to join any random room whose "Level" property is 5 and that allows 2 players. If none
    /// matches, Photon calls OnPhotonRandomJoinFailed.
    /// </summary>
    void OnJoinedLobby()
    {
        LabelTest.text += "/Robby";

		ExitGames.Client.Photon.Hashtable roomOptions = new ExitGames.Client.Photon.Hashtable() { { "Level", 5 } };

		PhotonNetwork.JoinRandomRoom(roomOptions, 2);
    }

    /// <summary>
    /// Creates a visible, open room for two players, named "MyRoom", with Level = 5. "Level" is
    /// listed as lobby-visible so that other clients' JoinRandomRoom filters can match it.
    /// </summary>
    void OnPhotonRandomJoinFailed()
    {
        LabelTest.text += "/CreateRoom";

        RoomOptions myroom = new RoomOptions() {
			IsVisible = true, IsOpen = true, maxPlayers = 2, CustomRoomProperties = new ExitGames.Client.Photon.Hashtable() { { "Level", 5 } }, CustomRoomPropertiesForLobby = new string[]{"Level"}

		};
        PhotonNetwork.CreateRoom("MyRoom", myroom, null);
    }

    /// <summary>
    /// After entering a room, the GamePlayer prefab is network-instantiated through a coroutine.
    /// </summary>
    void OnJoinedRoom()
    {
        LabelTest.text += "/JoinRoom";

        Debug.Log("Enter Room");
        StartCoroutine(CreateUser());
    }

    /// <summary>
    /// PhotonNetwork.Instantiate spawns GamePlayer for all clients in the room, in group 0, placed
    /// above the scene at y = 200.
    /// </summary>
    IEnumerator CreateUser()
    {
        PhotonNetwork.Instantiate("GamePlayer", new Vector3(0, 200, 0), Quaternion.identity, 0);
        yield return null;
    }

    /// <summary>
    /// Guards GoToLoby so the save-and-leave chain starts a single time, even if several buttons or
    /// paths call it.
    /// </summary>
    public bool IsGoToLobby = false;
    
    /// <summary>
    /// Saves the user and then leaves for the main menu through the matching callback. For PvP with
    /// a recorded league, the chain goes through SavePvpRankChangeSceneToMainmenu, and from there
    /// to the ranking tables, before the scene changes.
    /// </summary>
    public void GoToLoby()
    {
        if(IsGoToLobby == true)
        {
            return;
        }

        IsGoToLobby = true;

        User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);

        // A PvP draw resets PrevPvpLeague to "UserLeague", so it saves and leaves without touching
        // the rankings. Wins and losses store a league name, so they take the ranking path.
        if(User.UserBattleKind == BATTLEKIND.PVP)
        {
            if(PrevPvpLeague == "UserLeague")
            {
                Awsddb.DdbSaveUserInfo(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
            }
            else
            {
                Awsddb.DdbSaveUserInfo(SavePvpRankChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
            }
        }
		else
		{
            Awsddb.DdbSaveUserInfo(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
		}
    }

	/// <summary>
	/// If the league changed, the entry is deleted from the previous league's ranking table. Its
	/// success callback, SavePvpRankingServer, then writes the entry to the new table. If the
	/// league did not change, the entry is written directly. A PrevPvpLeague outside the six names
	/// deletes nothing and ends the chain, apart from setting IsPvpLeagueUp.
	/// </summary>
	public void SavePvpRankChangeSceneToMainmenu()
	{
		if(PrevPvpLeague != CurrPvpLeague)
		{
			switch (PrevPvpLeague)
			{
				case "Rookie":
					Awsddb.DdbDeleteUserPvpRookieRanking(SavePvpRankingServer, Awsddb.DDbDefaultFail);
					break;
				case "Junior":
					Awsddb.DdbDeleteUserPvpJuniorRanking(SavePvpRankingServer, Awsddb.DDbDefaultFail);
					break;
				case "Senior":
					Awsddb.DdbDeleteUserPvpSeniorRanking(SavePvpRankingServer, Awsddb.DDbDefaultFail);
					break;
				case "Veteran":
					Awsddb.DdbDeleteUserPvpVeteranRanking(SavePvpRankingServer, Awsddb.DDbDefaultFail);
					break;
				case "Champion":
					Awsddb.DdbDeleteUserPvpChampionRanking(SavePvpRankingServer, Awsddb.DDbDefaultFail);
					break;
				case "Legend":
					Awsddb.DdbDeleteUserPvpLegendRanking(SavePvpRankingServer, Awsddb.DDbDefaultFail);
					break;
			}
			User.IsPvpLeagueUp = true;
		}
		else
		{
			SavePvpRankingServer();
		}
	}

	/// <summary>
	/// Writes the user's ranking into the table for CurrPvpLeague, then loads the main menu from
	/// the success callback. Any other league string matches no case, no save is made and the scene
	/// does not change.
	/// </summary>
	public void SavePvpRankingServer()
	{
		switch (CurrPvpLeague)
		{
			case "Rookie":
				Awsddb.DdbSaveUserPvpRookieRanking(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
				break;
			case "Junior":
				Awsddb.DdbSaveUserPvpJuniorRanking(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
				break;
			case "Senior":
				Awsddb.DdbSaveUserPvpSeniorRanking(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
				break;
			case "Veteran":
				Awsddb.DdbSaveUserPvpVeteranRanking(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
				break;
			case "Champion":
				Awsddb.DdbSaveUserPvpChampionRanking(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
				break;
			case "Legend":
				Awsddb.DdbSaveUserPvpLegendRanking(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
				break;
		}
	}

	/// <summary>
	/// Fetches the PvP ranking list and then changes the scene.
	/// </summary>
	public void GetPvpLeagueTopRanker()
	{
		Awsddb.DdbGetPvpRankingList(ChangeSceneToMainmenu, Awsddb.DDbDefaultFail);
	}

	/// <summary>
	/// Final step of every save chain. It marks the server state as fetched, starts the loading
	/// overlay stored in Update, restores Unity's time scale to 1 after any FAST mode, and loads
	/// Mainmenu asynchronously.
	/// </summary>
	public void ChangeSceneToMainmenu()
	{
        User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);
        User.LoadContentsObj.GetComponent<LoadingContents>().OnLoading();
        Time.timeScale = 1;
        Application.LoadLevelAsync("Mainmenu");
	}

    /// <summary>
    /// Makes GetReward grant rewards a single time, even if it is called repeatedly.
    /// </summary>
    bool IsGetReward = false;

    /// <summary>
    /// Grants dungeon rewards only to a dungeon battle that the player won on score, then always
    /// calls GoToLoby. Draws, losses and other battle kinds just save and leave.
    /// </summary>
    public void GetReward()
	{
        if(IsGetReward == true)
        {
            return;
        }

        IsGetReward = true;

        if (User.UserBattleKind == BATTLEKIND.DUNGEON)
        {
            if (PlayerScore > EnemyScore)
            {
                DungeonRewardList dungeonReward = User.UserDungeonInfo.DungeonRewardDataList;

                // Dungeon codes are offset by 9000000. Example: 9000010 gives 10, which is a
                // multiple of 5, so "AchiveDeungeon" is recorded with 10.
                float achiveDungeonCode = User.UserChallengeDungeonCode - 9000000;

                if(((User.UserChallengeDungeonCode - 9000000) % 5) == 0)
                {
                    User.SetUserAchivement("AchiveDeungeon", achiveDungeonCode);
                }

                // Moves on to the next dungeon while the code is below table count + 9000001.
                // Example: with 20 dungeons, the code stops increasing at 9000021.
                if (User.UserChallengeDungeonCode < (jAssetBundleMng.MngDungeonWaveData.m_Data.Count + 9000000 + 1))
                {
                    User.UserChallengeDungeonCode++;
                }

                for (int i = 0; i < dungeonReward.RewardList.Count; i++)
                {
                    switch (dungeonReward.RewardList[i].RewardType)
                    {
                        case "Monster":
                            {
                                User.UserMonsterUniqueNumCnt++; // 몬스터 얻는순서로 유니크 값을 만들기 위해서 

                                HaveMonster getMonster = new HaveMonster();
                                getMonster.MonsterCode = dungeonReward.RewardList[i].RewardItem;        // 몬스터 코드
                                getMonster.MonsterLv = 1;                      // 몬스터 레벨 
                                getMonster.MonsterRank = COMMON.GetMonsterRank();
                                getMonster.MonsterUniqueNum = User.UserGoogleId + User.UserMonsterUniqueNumCnt.ToString();
                                User.UserHaveMonsterList.MonsterList.Add(getMonster);

                                // Check Monster For Sensor
                                User.GettedMonsterListAdd(getMonster.MonsterCode);
                                break;
                            }
                        case "Gold":
                            {
                                User.UserHaveProperty.UserGold += dungeonReward.RewardList[i].RewardItem;
                                break;
                            }
                        case "Mine":
                            {
                                User.UserHaveProperty.UserMine += dungeonReward.RewardList[i].RewardItem;
                                break;
                            }
                        case "Wood":
                            {
                                User.UserHaveProperty.UserWood += dungeonReward.RewardList[i].RewardItem;
                                break;
                            }
                        case "Gas":
                            {
                                User.UserHaveProperty.UserGas += dungeonReward.RewardList[i].RewardItem;
                                break;
                            }
                        case "Diamond":
                            {
                                User.UserHaveProperty.UserDiamond += dungeonReward.RewardList[i].RewardItem;
                                break;
                            }
                        case "SoulStone":
                            {
                                User.UserHaveProperty.UserSoulStone += dungeonReward.RewardList[i].RewardItem;
                                break;
                            }
                        case "ActionKey":
                            {
                                User.UserHaveProperty.UserActionKey += dungeonReward.RewardList[i].RewardItem;
                                // Action keys from dungeon rewards are capped at 30. The endless
                                // rewards in MissionBattleWin add them without this cap.
                                if(User.UserHaveProperty.UserActionKey > 30)
                                {
                                    User.UserHaveProperty.UserActionKey = 30;
                                }
                                break;
                            }
                        case "NormalBox":
                            {
                                User.UserHaveRewardBoxCnt.NormalBoxCnt += dungeonReward.RewardList[i].RewardItem;
                                break;
                            }
                        case "RareBox":
                            {
                                User.UserHaveRewardBoxCnt.RareBoxCnt += dungeonReward.RewardList[i].RewardItem;
                                break;
                            }
                        case "UniqueBox":
                            {
                                User.UserHaveRewardBoxCnt.UniqueBoxCnt += dungeonReward.RewardList[i].RewardItem;
                                break;
                            }
                        case "ArtifactBox":
                            {
                                User.UserHaveRewardBoxCnt.ArtifactBoxCnt += dungeonReward.RewardList[i].RewardItem;
                                break;
                            }
                    }
                }
            }
         }

        GoToLoby();
	}

    /// <summary>
    /// Photon callback after leaving a room. It leaves the lobby and waits in EXITROBBY until
    /// Photon reports that it is no longer inside the lobby.
    /// </summary>
    void OnLeftRoom()
    {
        PhotonNetwork.LeaveLobby();
        MyState = PLAYSTATE.EXITROBBY;
    }

    /// <summary>
    /// When told which side changed, it asks each unit on the opposing side to re-check its current
    /// target through yRangeSystem. ENEMY refreshes the army units and PLAYER refreshes the
    /// enemies. Units without that component are skipped.
    /// </summary>
    public void OnCheckDeadTarget(yUnitCtrl.UNITOWNER owner)
    {
        if (owner == yUnitCtrl.UNITOWNER.ENEMY)
        {
            for (int i = 0; i < ArmyList.Count; i++)
            {
                yRangeSystem ctrl = ArmyList[i].GetComponent<yRangeSystem>();
                if (ctrl != null)
                {
                    ctrl.CheckDeadTarget();
                }
            }
        }
        else if (owner == yUnitCtrl.UNITOWNER.PLAYER)
        {
            for (int i = 0; i < EnemyList.Count; i++)
            {
                yRangeSystem ctrl = EnemyList[i].GetComponent<yRangeSystem>();
                if (ctrl != null)
                {
                    ctrl.CheckDeadTarget();
                }
            }
        }
    }

    #region NormalMode
    public bool EnemyPause = false;
    /// <summary>
    /// MonsterData of each queue's front entry while it waits for energy. Null means the front
    /// entry has not been looked up yet, and the lookup also updates the next-unit preview.
    /// </summary>
    MonsterData ReserveEnemy = null;
    MonsterData ReserveArmy = null;

    /// <summary>
    /// Normal (dungeon/PvP) flow: DATALOAD → GETDB → (GETENEMYDECK) → WAIT → START → PLAYING →
    /// WAVEFINAL or FINAL → ReportBattle. TIMEOVER and EXITROBBY are side exits. Debug keys are
    /// checked every frame whatever the state.
    /// </summary>
    void UpdateNormalMode()
    {
        if (MyState == PLAYSTATE.DATALOAD)
        {
            // Waits until every asset-bundle table has finished loading, because spawning and
            // rewards read from all of them.
            if (jAssetBundleMng.MngWaveData.IsDone && jAssetBundleMng.MngMonsterData.IsDone && 
                jAssetBundleMng.MngItemData.IsDone && jAssetBundleMng.MngUgradeData.IsDone &&
                jAssetBundleMng.MngMonsterAbilityData.IsDone && jAssetBundleMng.MngDungeonWaveData.IsDone &&
                jAssetBundleMng.MngInfinityWaveData.IsDone && jAssetBundleMng.MngInfinityLevelData.IsDone &&
                jAssetBundleMng.MngRewardBoxData.IsDone && jAssetBundleMng.MngTreasureData.IsDone &&
                jAssetBundleMng.MngTreasureAbilityData.IsDone && jAssetBundleMng.MngPvpRewardBoxData.IsDone &&
                jAssetBundleMng.MngPvpRankingReward.IsDone)
            {
                // A test run goes straight to GETDB. A logged-in user first picks up the DynamoDB
                // client, because later saves need it.
                if(DB.Instance.IsLoginUser == false)
                {
                    MyState = PLAYSTATE.GETDB;
                }
                else
                {
                    Awsddb = DB.Instance.AWSDDB;
                    GetMyDeck();
                }
            }
        }

        else if (MyState == PLAYSTATE.GETDB)
        {
            if (DB.Instance.IsLoginUser == false)
            {
                MyState = PLAYSTATE.WAIT;
            }
            else
            {
                if(User.UserBattleKind == BATTLEKIND.DUNGEON)
                {
                    MyState = PLAYSTATE.WAIT;
                }
                else if(User.UserBattleKind == BATTLEKIND.PVP)
                {
                    // PvP takes 15 rank points at the start of the match. ReportBattle compares
                    // leagues using score + 15 and gives the 15 back on a draw. Example: 100
                    // becomes 85 here. A first win adds 30 for 115, a draw returns 100, and a loss
                    // stays at 85.
                    User.UserPvpScore -= 15;

                    MyState = PLAYSTATE.GETENEMYDECK;
                }
            }
        }
        else if (MyState == PLAYSTATE.GETENEMYDECK)
        {
            Debug.Log(">>> FindEnemy!!");

            MyState = PLAYSTATE.WAIT;
		}

		else if (MyState == PLAYSTATE.WAIT)
		{
            Debug.Log(">>> MyState == PLAYSTATE.WAIT!!");

            MyStackTime += yGametime.Instance.GameTimeDelta;

            // Waits one second of game time before building the two queues, so time paused through
            // yGametime delays the start.
            if (MyStackTime >= 1.0f)
            {
                if(DB.Instance.IsLoginUser == false)
                {
                    // Test runs copy the inspector decks into fresh queues. The HaveMonster
                    // objects are the deck's own references, so later edits affect the test
                    // assets.
                    WaveData newEnemyWave = new WaveData();

                    foreach (DeckMonster deckMonster in TestDungeonData.Deck)
                    {
                        HaveMonster newMonster = new HaveMonster();
                        newMonster = deckMonster.Monster;
                        newEnemyWave.Monsterlist.Add(newMonster);
                    }

                    newEnemyWave.NextTime = 3.0f;
                    EnemyWave = newEnemyWave;

                    WaveData newArmyWave = new WaveData();

                    foreach (DeckMonster deckMonster in TestUserData.Deck)
                    {
                        HaveMonster newMonster = new HaveMonster();
                        newMonster = deckMonster.Monster;
                        newArmyWave.Monsterlist.Add(newMonster);
                    }

                    newArmyWave.NextTime = 3.0f;
                    ArmyWave = newArmyWave;
                }
                else
                {
                    if(User.UserBattleKind == BATTLEKIND.DUNGEON)
                    {
                        EnemyWave = DB.Instance.GetDungeonWaveData();
                        ArmyWave = DB.Instance.GetPlayerWaveData(COMMON.WAVEDECKNUMDUNGEON);
                    }
                    else
                    {
                        EnemyWave = DB.Instance.GetEnemyWaveData();
                        ArmyWave = DB.Instance.GetPlayerWaveData(COMMON.WAVEDECKNUMPVP);
                    }
                }

                MyStackTime = 0;
                MyState = PLAYSTATE.START;
                
                // Passes 600 to the scene timer. TimeOver is reached from the timer through the
                // Manager link set in Awake.
                MyTimmer.SetTimmer(600);
            }
        }
        else if (MyState == PLAYSTATE.START)
        {
            // Runs for one frame: it shows the names, plays the fight-start panel and sound, and
            // moves on to PLAYING.
            MyState = PLAYSTATE.PLAYING;

            PlayerName.text = User.UserNickName;
            
            if(DB.Instance.MyPlayMode == PLAYMODE.NORMAL)
            {
                EnemyName.text = User.EnemyNickName;
            }
            else if(DB.Instance.MyPlayMode == PLAYMODE.CHALLENGE)
            {
                EnemyName.text = "Challenge Wave" + User.UserEndlessInfoData.ChallengeEndlessCode.ToString();
            }


            MyUI.Start(yBattleUIManager.UIRES.FIGHTSTART);
            MyPlaySoundManager.PlaySound(yBGMList.PLAYEFFECTSOUND.BATTLESTART);
        }

        else if (MyState == PLAYSTATE.PLAYING)
        {
            // Enemy spawning for this frame. An empty queue ends the side. An active Timer wait
            // only advances the clock. Otherwise the front entry is looked up, and either kept to
            // wait for energy or, if it costs nothing, handled and dropped.
            if (bEnemyWaveEnd == false)
            {
                if (EnemyWave.Monsterlist.Count == 0)
                {
                    EnemyNextIconManager.ClearIcon();
                    bEnemyWaveEnd = true;
                }
                else if(IsAppearDelayTimeE == true)
                {
                    PastDelayTimeE += yGametime.Instance.GameTimeDelta;

                    if(AppearDelayTimeE <= PastDelayTimeE)
                    {
						AppearDelayTimeE = 0.0f;
						PastDelayTimeE = 0.0f;
						IsAppearDelayTimeE = false;
						EnemyIconManager.RemoveIcon(TimerIconIdE);
					}
                }
                else
                {
                    if (ReserveEnemy == null)
                    {
                        ReserveEnemy = jAssetBundleMng.MngMonsterData.Get(EnemyWave.Monsterlist[0].MonsterCode);

                        // Units that cost energy stay reserved and are shown in the preview until
                        // the energy machine can pay for them.
                        if (ReserveEnemy.Cost > 0)
                        {
                            EnemyNextIconManager.InsertIcon(EnemyWave.Monsterlist[0], 0.75f);
                        }
                        else
                        {
                            // A Timer entry starts a wait only if a real unit follows it. Its
                            // MonsterLv is used as the wait length, and it gets an icon under a
                            // fresh UNITID. Cost-free entries that are not Timers are simply
                            // dropped.
                            if(ReserveEnemy.MonsterName == "Timer")
                            {
                                bool checktimer = false;

                                // checktimer ends true only if some entry is neither TIMER nor
                                // BLANK. Example: [Timer, Blank, Knight] gives true, while [Timer,
                                // Blank] gives false and no wait.
                                foreach (HaveMonster item in EnemyWave.Monsterlist)
                                {
                                    if(item.MonsterCode == (int)UNITCODE.TIMER || item.MonsterCode == (int)UNITCODE.BLANK)
                                    {
                                        checktimer = false;
                                        continue;
                                    }
                                    checktimer = true;
                                    break;
                                }

                                if (checktimer == true)
                                {
                                    AppearDelayTimeE = EnemyWave.Monsterlist[0].MonsterLv;
                                    IsAppearDelayTimeE = true;
                                    PastDelayTimeE = 0.0f;
                                    TimerIconIdE = UNITID;
                                    EnemyIconManager.AddIcon("Timer", 0, EnemyWave.Monsterlist[0].MonsterLv, TimerIconIdE, "Normal");
                                    if(EnemyWave.Monsterlist.Count > 1)
                                    {
                                        EnemyNextIconManager.InsertIcon(EnemyWave.Monsterlist[1], 0.75f);
                                    }
                                }

							}

                            // The cost-free front entry is removed in every case, so the next
                            // frame looks at the following entry or enters the Timer wait.
                            EnemyWave.Monsterlist.Remove(EnemyWave.Monsterlist[0]);
                            ReserveEnemy = null;
                        }


                    }

                    // Spawns only when the energy pool covers the cost and UseEnergy succeeds. On
                    // success the front entry is removed and the reservation cleared.
                    if (ReserveEnemy != null && EnemyEnergy.ENERGY >= ReserveEnemy.Cost)
                    {

						if (EnemyEnergy.UseEnergy(ReserveEnemy.Cost))
						{
							CreateEnemy(EnemyWave.Monsterlist[0]);

							EnemyWave.Monsterlist.Remove(EnemyWave.Monsterlist[0]);
							ReserveEnemy = null;
						}
                    }
                }
            }

            // Army spawning mirrors the enemy block above, but uses PlayerEnergy, ArmyWave and the
            // army Timer fields.
            if (bArmyWaveEnd == false)
            {
                if (ArmyWave.Monsterlist.Count == 0)
                {
                    ArmyNextIconManager.ClearIcon();
                    bArmyWaveEnd = true;
                }
                else if(IsAppearDelayTime == true)
                {
                    PastDelayTime += yGametime.Instance.GameTimeDelta;

                    if(AppearDelayTime <= PastDelayTime)
                    {
						AppearDelayTime = 0.0f;
						PastDelayTime = 0.0f;
						IsAppearDelayTime = false;
						ArmyIconManager.RemoveIcon(TimerIconId);
					}
                }
                else
                {
                    if (ReserveArmy == null)
                    {
                        ReserveArmy = jAssetBundleMng.MngMonsterData.Get(ArmyWave.Monsterlist[0].MonsterCode);

                        if (ReserveArmy.Cost > 0)
                        {
                            ArmyNextIconManager.InsertIcon(ArmyWave.Monsterlist[0], 0.75f);
                        }
                        else
                        {
                            if(ReserveArmy.MonsterName == "Timer")
                            {
                                bool checktimer = false;

                                foreach (HaveMonster item in ArmyWave.Monsterlist)
                                {
                                    if (item.MonsterCode == (int)UNITCODE.TIMER || item.MonsterCode == (int)UNITCODE.BLANK)
                                    {
                                        checktimer = false;
                                        continue;
                                    }
                                    checktimer = true;
                                    break;
								}

								if (checktimer == true)
								{
									AppearDelayTime = ArmyWave.Monsterlist[0].MonsterLv;
									IsAppearDelayTime = true;
									PastDelayTime = 0.0f;
									TimerIconId = UNITID;
									ArmyIconManager.AddIcon("Timer", 0, ArmyWave.Monsterlist[0].MonsterLv, TimerIconId , "Normal");
                                    if(ArmyWave.Monsterlist.Count > 1)
                                    {
                                        ArmyNextIconManager.InsertIcon(ArmyWave.Monsterlist[1], 0.75f);
                                    }
								}
                            }

                            ArmyWave.Monsterlist.Remove(ArmyWave.Monsterlist[0]);
                            ReserveArmy = null;
                        }

                    }

                    if (ReserveArmy != null && PlayerEnergy.ENERGY >= ReserveArmy.Cost && PlayerEnergy.UseEnergy(ReserveArmy.Cost))
					{
						CreateArmy(ArmyWave.Monsterlist[0]);

						ArmyWave.Monsterlist.Remove(ArmyWave.Monsterlist[0]);
						ReserveArmy = null;

					}
                }
            }

            // Both queues empty → WAVEFINAL, which waits for the fighting to finish.
            if (bEnemyWaveEnd && bArmyWaveEnd)
            {
                MyState = PLAYSTATE.WAVEFINAL;

                if (GameObject.Find("LabelTest") != null)
                {
                    GameObject.Find("LabelTest").GetComponent<UILabel>().text += "/EndFight";
                }
            }
            else if (bEnemyWaveEnd && AllDeadCheck(EnemyList))
            {
                // One side has deployed everything and all its units are dead. Each unit the other
                // side still has queued or alive adds one point for that side. Example: 2 queued
                // and 3 alive gives the player +5. The state moves to FINAL only after the loops,
                // so these updates pass the FINAL guard.
                for (int i = 0; i < ArmyWave.Monsterlist.Count;)
				{
					UpdatePlayerScore(1);
					ArmyWave.Monsterlist.Remove(ArmyWave.Monsterlist[i]);
				}

				for (int i = 0; i < ArmyList.Count;)
				{
					UpdatePlayerScore(1);
					ArmyList.Remove(ArmyList[i]);
				}

				// The remaining units are only removed from the list, not destroyed. FINAL then
				// waits until AllDeadCheck holds for both lists before reporting.
				MyState = PLAYSTATE.FINAL;

                MyTimmer.Pause();

                if (GameObject.Find("LabelTest") != null)
                {
                    GameObject.Find("LabelTest").GetComponent<UILabel>().text += "/EndFight";
                }
            }
            else if (bArmyWaveEnd && AllDeadCheck(ArmyList))
            {
                // Same scoring as above when the army side is wiped out and its queue is empty:
                // each enemy queued or alive adds one point to EnemyScore.
                for (int i = 0; i < EnemyWave.Monsterlist.Count;)
				{
					UpdateEnemyScore(1);
					EnemyWave.Monsterlist.Remove(EnemyWave.Monsterlist[i]);
				}

				for (int i = 0; i < EnemyList.Count;)
				{
					UpdateEnemyScore(1);
					EnemyList.Remove(EnemyList[i]);
				}

                MyState = PLAYSTATE.FINAL;

                MyTimmer.Pause();

                if (GameObject.Find("LabelTest") != null)
                {
                    GameObject.Find("LabelTest").GetComponent<UILabel>().text += "/EndFight";
                }

            }
        }
        else if (MyState == PLAYSTATE.WAVEFINAL)
        {
            // Once every unit on both sides is dead, normal speed is restored and the battle moves
            // to FINAL. While only one side is wiped out, time runs at FAST, switched once through
            // Speedmode.
            if (AllDeadCheck(EnemyList) && AllDeadCheck(ArmyList))
            {
                yGametime.Instance.SetTimeScale(yGametime.TIMESCALE.NORMAL);
                Speedmode = false;
                MyState = PLAYSTATE.FINAL;
                MyTimmer.Pause();
            }
            else
            {
                if (Speedmode == false)
                {
                    if (AllDeadCheck(EnemyList) || AllDeadCheck(ArmyList))
                    {
                        yGametime.Instance.SetTimeScale(yGametime.TIMESCALE.FAST);
                        Speedmode = true;
                    }
                }
            }
        }
        else if (MyState == PLAYSTATE.FINAL)
        {
            if (GameObject.Find("LabelTest") != null)
            {
                GameObject.Find("LabelTest").GetComponent<UILabel>().text += "/Final";
            }

            // Reports as soon as no unit on either side is alive. ReportBattle moves MyState out
            // of FINAL, so it is called a single time.
            if (AllDeadCheck(EnemyList) && AllDeadCheck(ArmyList))
            {
                ReportBattle();
            }
        }
        else if (MyState == PLAYSTATE.TIMEOVER)
        {
            // Reports at once with the current scores. ReportBattle always leaves TIMEOVER.
            ReportBattle();
        }
        else if (MyState == PLAYSTATE.EXITROBBY)
        {
            // Waits until Photon reports that it has left the lobby, then disconnects, resets the
            // time scale and loads Mainmenu. ENDPVP has no branch, so the flow stops there.
            if (PhotonNetwork.insideLobby == false)
            {
                PhotonNetwork.Disconnect();

                Time.timeScale = 1;
                Application.LoadLevelAsync("Mainmenu");
                MyState = PLAYSTATE.ENDPVP;
            }
        }

        // Escape opens the battle options panel if it is not already showing.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(BattleOption.GetActive() == false)
            {
                BattleOption.SetActive(true);
            }
        }

        //Test Code
        if (Input.GetKeyDown(KeyCode.F1))
        {
            // Debug spawn keys, checked every frame in normal mode. Each key builds a bare
            // MonsterData with only an image name and spawns that prefab on one side with bTest
            // set, so no stats are applied. The pairs alternate enemy then army, apart from F1/F2
            // and A/S.
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Defender";

            CreateEnemyTest(TestData, true);

        }

        if (Input.GetKeyDown(KeyCode.F2))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Mechanic";

            CreateArmyTest(TestData, true);
        }

		if (Input.GetKeyDown(KeyCode.F3))
		{
			MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Dealer";

            CreateEnemyTest(TestData, true);
		}

		if (Input.GetKeyDown(KeyCode.F4))
		{
			MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Dealer";

            CreateArmyTest(TestData, true);
		}

		if (Input.GetKeyDown(KeyCode.F5))
		{
			MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Healer";

            CreateEnemyTest(TestData, true);
		}

		if (Input.GetKeyDown(KeyCode.F6))
		{
			MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Healer";

            CreateArmyTest(TestData, true);
		}

		if (Input.GetKeyDown(KeyCode.F7))
		{
			MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "DoubleAxe";

            CreateEnemyTest(TestData, true);
		}

		if (Input.GetKeyDown(KeyCode.F8))
		{
			MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "DoubleAxe";

            CreateArmyTest(TestData, true);
		}

		if (Input.GetKeyDown(KeyCode.F9))
		{
			MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Twohand";

            CreateEnemyTest(TestData, true);
		}

		if (Input.GetKeyDown(KeyCode.F10))
		{
			MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Twohand";

            CreateArmyTest(TestData, true);
		}

        if (Input.GetKeyDown(KeyCode.Keypad1))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Avenger";

            CreateEnemyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.Keypad2))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Avenger";

            CreateArmyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.Keypad3))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Slayer";

            CreateEnemyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.Keypad4))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Slayer";

            CreateArmyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.Keypad5))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Warlock";

            CreateEnemyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.Keypad6))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Warlock";

            CreateArmyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.Keypad7))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Wizard";

            CreateEnemyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.Keypad8))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Wizard";

            CreateArmyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.Keypad9))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Manticore";

            CreateEnemyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.Keypad0))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Manticore";

            CreateArmyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Cannon";

            CreateEnemyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.W))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Cannon";

            CreateArmyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Angel";

            CreateEnemyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Angel";

            CreateArmyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "CowardBill";

            CreateEnemyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.Y))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "CowardBill";

            CreateArmyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.U))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Skeleton";

            CreateEnemyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Skeleton";

            CreateArmyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Crap";

            CreateEnemyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Crap";

            CreateArmyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Mechanic";

            CreateEnemyTest(TestData, true);
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            MonsterData TestData = new MonsterData();
            TestData.MonsterImgName = "Mechanic";

            CreateArmyTest(TestData, true);
        }
    }

    /// <summary>
    /// Decides the result from the scores. A win shows the WIN panel and applies PvP points or the
    /// dungeon reward popup. A draw or a loss updates PvP records. MyState always moves to SUCCESS,
    /// DRAW or FAIL, and this stops FINAL from calling again.
    /// </summary>
    void ReportBattle()
    {
        if (PlayerScore > EnemyScore)
        {
            MyState = PLAYSTATE.SUCCESS;
            MyUI.Start(yBattleUIManager.UIRES.WIN);
            SOUND.Instance.StopBGM();
            MyPlaySoundManager.PlaySound(yBGMList.PLAYEFFECTSOUND.WIN);

            // A dungeon win returns early. GetReward grants the rewards, and TotalCount is not
            // incremented on this path.
            if(User.UserBattleKind == BATTLEKIND.DUNGEON)
            {
                if(DB.Instance.IsLoginUser == true)
                {
                    PopupDungeonRewardObj.SetActive(true);
                }
                return;
            }
            else if(User.UserBattleKind == BATTLEKIND.PVP)
            {
				if (GameObject.Find("LabelTest") != null)
				{
					GameObject.Find("LabelTest").GetComponent<UILabel>().text += "/PvpWin";
				}

                User.UserPvpInfoData.IsSeasonPvp = true;

				// The + 15 gives back the stake taken in GETDB, so the previous league reflects
				// the score from before the match.
				PrevPvpLeague = Awsddb.GetUserLeague(User.UserPvpScore + 15);

				// The win bonus depends on the streak before this win: 30 with no streak, 33 after
				// one win, 37 after two, and 45 from three onward. Example: 85 during the match
				// with RunWinCount 2 gives 122.
				if (User.UserPvpInfoData.RunWinCount == 1)
				{
					User.UserPvpScore += 33;
				}
				else if (User.UserPvpInfoData.RunWinCount == 2)
				{
					User.UserPvpScore += 37;
				}
				else if (User.UserPvpInfoData.RunWinCount >= 3)
				{
					User.UserPvpScore += 45;
				}
				else
				{
					User.UserPvpScore += 30;
				}

                CurrPvpLeague = Awsddb.GetUserLeague(User.UserPvpScore);

				if (GameObject.Find("LabelTest") != null)
				{
					GameObject.Find("LabelTest").GetComponent<UILabel>().text += "/WinPrevRegue = " + PrevPvpLeague + " , WinCurrentLeague = " + CurrPvpLeague;
				}

                // Achievements are checked before the counters increase. The first PvP battle ever
                // records "AchiveFirstPVP". Every 50th stored win (50, 100, …) records "AchivePVP"
                // on the next win.
                if(User.UserPvpInfoData.WinCount == 0 && User.UserPvpInfoData.LoseCount == 0)
                {
                    User.SetUserAchivement("AchiveFirstPVP", 5);
                }
                else if((User.UserPvpInfoData.WinCount % 50) == 0  && User.UserPvpInfoData.WinCount != 0)
                {
                    User.SetUserAchivement("AchivePVP", User.UserPvpInfoData.WinCount);
                }

				User.UserPvpInfoData.RunWinCount++;
				User.UserPvpInfoData.WinCount++;

                // The PvP win bonus is 20 gold, or 10 soul stones if "PvpRestRewardType" has been
                // set to anything other than "Gold".
                if(PlayerPrefs.GetString("PvpRestRewardType", "Gold") == "Gold")
                {
					User.UserHaveProperty.UserGold += 20;
                }
                else
                {
                    User.UserHaveProperty.UserSoulStone += 10;
                }


                GetPvpPoint(3);
            }
        }
        else if(PlayerScore == EnemyScore)
        {
			if (GameObject.Find("LabelTest") != null)
			{
				GameObject.Find("LabelTest").GetComponent<UILabel>().text += "/PvpDraw";
			}

			// A PvP draw restores the 15-point stake and breaks the win streak. Resetting both
			// league fields makes GoToLoby skip the ranking update.
			if (User.UserBattleKind == BATTLEKIND.PVP)
			{
				User.UserPvpInfoData.IsSeasonPvp = true;
				User.UserPvpInfoData.RunWinCount = 0;
				User.UserPvpScore += 15;
			}

            PrevPvpLeague = "UserLeague";
            CurrPvpLeague = "UserLeague";

            SOUND.Instance.StopBGM();
            MyPlaySoundManager.PlaySound(yBGMList.PLAYEFFECTSOUND.LOSE);
            MyState = PLAYSTATE.DRAW;
            MyUI.Start(yBattleUIManager.UIRES.DRAW);

            if (DB.Instance.IsLoginUser == true)
            {
                MyMenu.SetActive(true);
            }
        }
        else if (PlayerScore < EnemyScore)
        {
			if (User.UserBattleKind == BATTLEKIND.PVP)
			{
				if (GameObject.Find("LabelTest") != null)
				{
					GameObject.Find("LabelTest").GetComponent<UILabel>().text += "/PvpLose";
				}

				User.UserPvpInfoData.IsSeasonPvp = true;

				// On a loss the stake stays deducted, so CurrPvpLeague uses the lowered score
				// while PrevPvpLeague uses the score from before the match.
				PrevPvpLeague = Awsddb.GetUserLeague(User.UserPvpScore + 15);

                User.UserPvpInfoData.RunWinCount = 0;

				CurrPvpLeague = Awsddb.GetUserLeague(User.UserPvpScore );

				if (User.UserPvpInfoData.WinCount == 0 && User.UserPvpInfoData.LoseCount == 0)
				{
					User.SetUserAchivement("AchiveFirstPVP", 5);
				}

				User.UserPvpInfoData.LoseCount++;

                GetPvpPoint(1);
			}
			
            MyUI.Start(yBattleUIManager.UIRES.LOSE);
            SOUND.Instance.StopBGM();
            MyPlaySoundManager.PlaySound(yBGMList.PLAYEFFECTSOUND.LOSE);
            MyState = PLAYSTATE.FAIL;
        }

		// Counts every reported battle except dungeon wins, which return above.
		User.UserPvpInfoData.TotalCount++;
    }

    /// <summary>
    /// Adds PvP points with a daily cap of 50, tracked in PlayerPrefs. The first call of a new
    /// window, or any call more than a day after the saved time, grants the full amount and
    /// restarts the count. Calls within the window are trimmed so the total stays at or below 50.
    /// </summary>
    public void GetPvpPoint(int point)
    {
        string pvpPointime = PlayerPrefs.GetString("PvpPointTime", "FirstPvp");
        int pvpPointDayCnt = PlayerPrefs.GetInt("PvpPointDayCnt", 0);
        

        // "FirstPvp" is the default when no time has been saved yet. The stored value is
        // DateTime.Now.ToString(), which is parsed back below.
        if(PlayerPrefs.GetString("PvpPointTime", "FirstPvp") == "FirstPvp")
        {
            User.UserPvpInfoData.PvpPoint += point;

            PlayerPrefs.SetString("PvpPointTime", System.DateTime.Now.ToString());
            PlayerPrefs.SetInt("PvpPointDayCnt", point);
            Debug.Log(">>> First pvpPointDayCnt = " + pvpPointDayCnt);
        }
        else
        {
            // CompareTo returns 1 only when now is later than the saved time plus one day. That
            // case resets the window to now and the count to this point.
            System.DateTime getSaveTime = System.DateTime.Parse(pvpPointime);
            int pushChecktime = System.DateTime.Now.CompareTo(getSaveTime.AddDays(1));

            if (pushChecktime == 1)
            {
                User.UserPvpInfoData.PvpPoint += point;

                PlayerPrefs.SetString("PvpPointTime", System.DateTime.Now.ToString());
                PlayerPrefs.SetInt("PvpPointDayCnt", point);
                Debug.Log(">>> Over Night pvpPointDayCnt = " + pvpPointDayCnt);
            }
            else
            {
                // Within the window: a count of 50 grants nothing. If the new total would reach
                // 50, only the remainder is granted. Example: count 48 with point 3 grants 2 and
                // stores 50.
                if(pvpPointDayCnt >= 50)
                {
                    Debug.Log(">>> Over Cnt1 pvpPointDayCnt = " + pvpPointDayCnt);
                    return;
                }
                else if((pvpPointDayCnt + point) >= 50)
                {
                    User.UserPvpInfoData.PvpPoint += (50 - pvpPointDayCnt);
                    PlayerPrefs.SetInt("PvpPointDayCnt", 50);
                    Debug.Log(">>> Over Cnt2 pvpPointDayCnt = " + pvpPointDayCnt);
                }
                else
                {
                    User.UserPvpInfoData.PvpPoint += point;
                    PlayerPrefs.SetInt("PvpPointDayCnt", (pvpPointDayCnt + point));
                    Debug.Log(">>> pvpPointDayCnt = " + pvpPointDayCnt);
                }
                
            }
        }
    }
    #endregion

    #region ChallengeMode
    /// <summary>
    /// UserRandomDeck is a queue of indexes into TestChallengeUserDeck, filled in order as 0..n-1.
    /// Each draw takes the head and moves it to the tail, so the hand cycles through the deck in a
    /// fixed order.
    /// </summary>
    List<int> UserRandomDeck = new List<int>();
    HaveMonster[] TestChallengeUserDeck;
    yShowNextIcon ArmyNextIconManager;
    yShowNextIcon EnemyNextIconManager;
    bool isInfinityWaveSet = false;

    /// <summary>
    /// Deals the opening hand of five icons, one every 0.25 s, rotating the index queue. It then
    /// shows the next card and moves to PLAYING. While it runs, MyState is START, which
    /// UpdateChallengeMode does not handle, so nothing else advances.
    /// </summary>
    IEnumerator InsertStartIcons()
    {
        int count = 0;
        while (count < 5)
        {
            ArmyIconManager.InsertIcon(TestChallengeUserDeck[UserRandomDeck[0]], ICONID );
            // Add then Remove rotates the head to the tail. Remove takes the first matching value,
            // which is index 0. Example: [0,1,2] deals card 0 and becomes [1,2,0]. With fewer than
            // five cards the hand repeats cards.
            UserRandomDeck.Add(UserRandomDeck[0]);
            UserRandomDeck.Remove(UserRandomDeck[0]);
            count++;
            yield return new WaitForSeconds(0.25f);
        }

        yield return new WaitForSeconds(0.25f);
        ArmyNextIconManager.InsertIcon(TestChallengeUserDeck[UserRandomDeck[0]], 0.75f);

        MyState = PLAYSTATE.PLAYING;
        yield return null;
    }

    /// <summary>
    /// Called when the player picks a hand icon. It spawns that unit, deals the queue head into the
    /// hand, rotates the queue and updates the next-card preview. The deck must not be empty.
    /// </summary>
    public void SelectedIcon(HaveMonster data)
    {
        CreateArmy(data);
        ArmyIconManager.InsertIcon(TestChallengeUserDeck[UserRandomDeck[0]], ICONID);
        UserRandomDeck.Add(UserRandomDeck[0]);
        UserRandomDeck.Remove(UserRandomDeck[0]);
        ArmyNextIconManager.InsertIcon(TestChallengeUserDeck[UserRandomDeck[0]], 0.75f);
    }

    /// <summary>
    /// GETDB sets CurrentHeart from TotalHeart, so the run ends on the first enemy score, whatever
    /// value CurrentHeart starts with.
    /// </summary>
    int TotalHeart = 1; // 원정정복에서는 필요없음..
    int CurrentHeart = 2; //원정정복에서는 필요없음

    /// <summary>
    /// Challenge flow: DATALOAD → GETDB (hearts, names, player deck) → WAIT (enemy wave and energy
    /// count) → START while InsertStartIcons runs → PLAYING, where enemies spawn from each wave and
    /// the next wave is loaded when the field is clear. The run ends in SUCCESS, or in FAIL from
    /// UpdateEnemyScore.
    /// </summary>
    void UpdateChallengeMode()
    {
        if (MyState == PLAYSTATE.DATALOAD)
        {
            if (jAssetBundleMng.MngWaveData.IsDone && jAssetBundleMng.MngMonsterData.IsDone &&
                jAssetBundleMng.MngItemData.IsDone && jAssetBundleMng.MngUgradeData.IsDone &&
                jAssetBundleMng.MngMonsterAbilityData.IsDone && jAssetBundleMng.MngDungeonWaveData.IsDone &&
                jAssetBundleMng.MngInfinityWaveData.IsDone && jAssetBundleMng.MngInfinityLevelData.IsDone &&
                jAssetBundleMng.MngRewardBoxData.IsDone && jAssetBundleMng.MngTreasureData.IsDone && 
                jAssetBundleMng.MngTreasureAbilityData.IsDone && jAssetBundleMng.MngPvpRewardBoxData.IsDone &&
                jAssetBundleMng.MngPvpRankingReward.IsDone )
            {
                MyState = PLAYSTATE.GETDB;
            }
        }

        else if (MyState == PLAYSTATE.GETDB)
        {
            Awsddb = DB.Instance.AWSDDB;        // 무한대전

            // Challenge runs start with TotalHeart lives, and MyLifeUI is set to match below.
            CurrentHeart = TotalHeart;

            MyPlaySoundManager.PlaySound(yBGMList.PLAYEFFECTSOUND.BATTLESTART);

            if (DB.Instance.IsLoginUser == false)
            {
                EnemyName.text = "Challenge Wave" + (User.TestWaveNum + 1).ToString();
                PlayerName.text = "TestGuy";

                MyMessage.OnMessage("Wave " + (User.TestWaveNum + 1).ToString(), Color.yellow, 1.0f);

                List<HaveMonster> newTestDeck = new List<HaveMonster>();

                foreach (DeckMonster deckMonster in TestUserData.Deck)
                {
                    HaveMonster newMonster = new HaveMonster();
                    newMonster = deckMonster.Monster;

                    MonsterData data = jAssetBundleMng.MngMonsterData.Get(newMonster.MonsterCode);

                    // Deck entries whose table row is "Blank" are left out of the test hand.
                    if (data.MonsterName == "Blank")
                    {
                    }
                    else
                    {
                        newTestDeck.Add(newMonster);
                    }

                }

                TestChallengeUserDeck = newTestDeck.ToArray();
            }
            else
            {
                int nowWave = User.GetUserEndlessBattleLevel(User.UserEndlessInfoData.ChallengeEndlessCode);

                EnemyName.text = "Challenge Wave" + nowWave.ToString() + " - 1";
                PlayerName.text = User.UserNickName;

                MyMessage.OnMessage("Wave " + nowWave.ToString() +" - 1", Color.yellow, 1.0f);

                TestChallengeUserDeck = DB.Instance.GetTestUserDeck();
            }
            
		
            MyState = PLAYSTATE.WAIT;

            LabelGetGold.enabled = true;
            
			MyLifeUI.SetLife(TotalHeart);
        }
        else if (MyState == PLAYSTATE.WAIT)
        {
            // Fills the index queue once. The state changes later in this branch, so it does not
            // run again.
            for (int i = 0; i < TestChallengeUserDeck.Length; i++)
			{
				UserRandomDeck.Add(i);
			}

            if (DB.Instance.IsLoginUser == false)
            {
                WaveData newEnemyWave = new WaveData();

                foreach (DeckMonster deckMonster in TestDungeonData.Deck)
                {
                    HaveMonster newMonster = new HaveMonster();
                    newMonster = deckMonster.Monster;
                    newEnemyWave.Monsterlist.Add(newMonster);
                }
                // Starts the yLeftEnergy count from the level table's cost for the test level: row
                // Lv + 1 here, and row nowWave for real users.
                LEFTENERGY.StartCount(jAssetBundleMng.MngInfinityLevelData.GetLevelInfo((int)TestDungeonData.Lv + 1).InfinityLevelCost);
                Debug.Log(">>>>>>>>>>>> Use Cost Count = " + jAssetBundleMng.MngInfinityLevelData.GetLevelInfo((int)TestDungeonData.Lv + 1).InfinityLevelCost.ToString());

                newEnemyWave.NextTime = 3.0f;
                EnemyWave = newEnemyWave;
            }
            else
            {
                int nowWave = User.GetUserEndlessBattleLevel(User.UserEndlessInfoData.ChallengeEndlessCode);

                int StartWave = 0;

                // Each level covers a block of ten waves: nowWave 3 gives StartWave 21. Wave codes
                // are offset by 8000000, so wave 21 loads entry 8000021.
                StartWave = (nowWave - 1) * 10 + 1;

                EndlessStartWaveNum = StartWave;
                EndlessStandWaveNum = StartWave;
                User.UserEndlessInfoData.ChallengeEndlessCode = EndlessStartWaveNum;

				EnemyWave = DB.Instance.GetInfinityWaveData(StartWave + 8000000);

                LEFTENERGY.StartCount(jAssetBundleMng.MngInfinityLevelData.GetLevelInfo(nowWave).InfinityLevelCost);
                
                
            }

            MyState = PLAYSTATE.START;
            
			StartCoroutine(InsertStartIcons());
        }
        else if (MyState == PLAYSTATE.PLAYING)
        {
            if (bEnemyWaveEnd == false)
            {
                if (EnemyWave.Monsterlist.Count == 0)
                {
                    EnemyNextIconManager.ClearIcon();

                    bEnemyWaveEnd = true;

					// Enemy energy stops once the wave has fully spawned, and InfinityWaveSetDone
					// resumes it for the next wave.
					EnemyEnergy.Pause();
                }
                else
                {
                    if(ReserveEnemy == null)
                    {
                        ReserveEnemy = jAssetBundleMng.MngMonsterData.Get(EnemyWave.Monsterlist[0].MonsterCode);

                        // Unlike normal mode there is no Timer wait here. Any entry that costs
                        // nothing is dropped.
                        if(ReserveEnemy.Cost > 0)
                        {
                            EnemyNextIconManager.InsertIcon(EnemyWave.Monsterlist[0], 0.75f);
                        }
                        else
                        {
                            EnemyWave.Monsterlist.Remove(EnemyWave.Monsterlist[0]);
                            ReserveEnemy = null;
                        }
                        
                    }

                    if (ReserveEnemy != null && EnemyEnergy.ENERGY >= ReserveEnemy.Cost)
                    {
						if (EnemyEnergy.UseEnergy(ReserveEnemy.Cost))
						{
							CreateEnemy(EnemyWave.Monsterlist[0]);

							EnemyWave.Monsterlist.Remove(EnemyWave.Monsterlist[0]);
							ReserveEnemy = null;

                            if(EnemyWave.Monsterlist.Count == 0)
                            {
                                EnemyNextIconManager.ClearIcon(); 
                            }
						}
                    }
                }
            }
            else if (EnemyList.Count == 0 && isInfinityWaveSet == false)
            {
                // Runs once the wave has fully spawned and EnemyList is empty. Units leave that
                // list only through RemoveEnemy. isInfinityWaveSet stops this from running again
                // until InfinityWaveSetDone clears the flags.
                isInfinityWaveSet = true;

                if (DB.Instance.IsLoginUser == false)
                {
                    User.TestWaveNum++;

                    // The test run succeeds after ten waves, or when the next test wave starts
                    // with BLANK.
                    if(User.TestWaveNum >= 10)
                    {
                        MyState = PLAYSTATE.SUCCESS;
                        MyMessage.OnMessage("Mission Success!!", Color.yellow, 1.0f);
                        return;
                    }

                    WaveData newEnemyWave = new WaveData();
                    List<DeckMonster> MonsterList = TestDungeonData.LoadEndlessDeckInPlay(User.TestWaveNum);

                    foreach (DeckMonster deckMonster in MonsterList)
                    {
                        HaveMonster newMonster = new HaveMonster();
                        newMonster = deckMonster.Monster;
                        newEnemyWave.Monsterlist.Add(newMonster);
                    }

                    newEnemyWave.NextTime = 3.0f;
                    EnemyWave = newEnemyWave;

                    if (EnemyWave.Monsterlist[0].MonsterCode == (int)UNITCODE.BLANK)
                    {
                        MyMessage.OnMessage("Mission Success!!", Color.yellow, 1.0f);
                        MyState = PLAYSTATE.SUCCESS;
                        return;
                    }

                    EnemyName.text = "Challenge Wave" + (User.TestWaveNum + 1).ToString();
                    MyMessage.OnMessage("Wave " + (User.TestWaveNum + 1).ToString(), Color.yellow, 1.0f);

                    InfinityWaveSetDone();
                }
                else
                {
                    // Floors are compared before and after moving to the next wave. Crossing into
                    // a new floor, or leaving floor 50, ends the run with MissionBattleWin.
                    // Otherwise the next wave starts straight away.
                    int beforeFloor = User.GetUserEndlessBattleLevel(EndlessStartWaveNum);

					EndlessStartWaveNum++;

                    User.UserEndlessInfoData.ChallengeEndlessCode = EndlessStartWaveNum;

					// MaxWave keeps the highest wave code reached.
					if (User.UserEndlessInfoData.MaxWave < User.UserEndlessInfoData.ChallengeEndlessCode)
					{
						User.UserEndlessInfoData.MaxWave = User.UserEndlessInfoData.ChallengeEndlessCode;
					}

					int nowFloor = User.GetUserEndlessBattleLevel(EndlessStartWaveNum);

                    EnemyWave = DB.Instance.GetInfinityWaveData(EndlessStartWaveNum + 8000000);

                    // A wave whose first entry is BLANK ends the run. The code is set to the first
                    // wave of the next block (nowFloor 2 gives 21) before the win rewards are
                    // granted.
                    if (EnemyWave.Monsterlist[0].MonsterCode == (int)UNITCODE.BLANK)
                    {
                        User.UserEndlessInfoData.ChallengeEndlessCode = nowFloor * 10 + 1;
                        MissionBattleWin();
                        MyState = PLAYSTATE.SUCCESS;
                        return;
                    }
					EnemyName.text = "Challenge Wave" + User.UserEndlessInfoData.ChallengeEndlessCode.ToString();
                    MyMessage.OnMessage("Wave " + User.UserEndlessInfoData.ChallengeEndlessCode.ToString(), Color.yellow, 1.0f);

					// EndlessStandWaveNum moves up by ten so it stays aligned with the start of
					// the block just finished.
					if (beforeFloor != nowFloor || beforeFloor == 50)
					{
						EndlessStandWaveNum += 10;
						MissionBattleWin();
						MyState = PLAYSTATE.SUCCESS;
						return;
					}
					else
					{
                        
                        InfinityWaveSetDone();
                    }
				}
            }
        }
        else if (MyState == PLAYSTATE.FAIL)
        {
           // 하트 다 깨졌을때..
        }
    }


  /// <summary>
  /// Prepares the next challenge wave: it clears the end and set flags so PLAYING spawns again,
  /// marks the server state as fetched, and resumes both energy pools.
  /// </summary>
  public void  InfinityWaveSetDone()
    {
        bEnemyWaveEnd = false;
        isInfinityWaveSet = false;
        User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);

        EnemyEnergy.Resume();
        PlayerEnergy.Resume();
    }

    /// <summary>
    /// Pays out the challenge result and fills the reward popup. Treasure points use the wave
    /// difference, and gold and soul stones scale with goalCost. Each amount is multiplied by the
    /// current floor. Box counts are added as collected.
    /// </summary>
    public void InfinityCostRewardResult(int goalCost)
    {
        int nowFloor = User.GetUserEndlessBattleLevel(EndlessStartWaveNum);
        // Example: floor 2, EndlessStartWaveNum 25, EndlessStandWaveNum 21 and goalCost 3 give
        // 2*10*4 = 80 treasure points, 2*10*3 = 60 gold and 2*5*3 = 30 soul stones.
        User.UserHaveProperty.UserTreasurePoint += nowFloor * 10 * (EndlessStartWaveNum - EndlessStandWaveNum);
        User.UserHaveProperty.UserGold += nowFloor * 10 * goalCost;
        User.UserHaveProperty.UserSoulStone += nowFloor * 5 * goalCost;

        User.UserHaveRewardBoxCnt.NormalBoxCnt += InfinityNormalBoxCnt;
        User.UserHaveRewardBoxCnt.RareBoxCnt += InfinityRareBoxCnt;
        User.UserHaveRewardBoxCnt.UniqueBoxCnt += InfinityUniqueBoxCnt;
        User.UserHaveRewardBoxCnt.ArtifactBoxCnt += InfinityArtifactBoxCnt;

        PopupInfinityRewardObj.SetActive(true);

        // Labels show the Pre* amounts plus what this call added, while the user's properties
        // receive only the added part.
        LabelGoldResult.text = (PreGetGold + (nowFloor * 10 * goalCost)).ToString();
        LabelNormalBoxResult.text = InfinityNormalBoxCnt.ToString();
        LabelRareBoxResult.text = InfinityRareBoxCnt.ToString();
        LabelUniqueBoxResult.text = InfinityUniqueBoxCnt.ToString();
        LabelArtifactBoxResult.text = InfinityArtifactBoxCnt.ToString();
        LabelSoulStoneResult.text = (PreGetSoulStone + (nowFloor * 5 * goalCost)).ToString();
        LabelTreasurePointResult.text = (PreGetThreasurePiont + (nowFloor * 10 * (EndlessStartWaveNum - EndlessStandWaveNum))).ToString();
        
    }
    #endregion

    /// <summary>
    /// Returns a new array copy of the requested side's live units, so callers can iterate while
    /// units are added or removed. Any other owner value gives null.
    /// </summary>
    public GameObject[] GetFriendList(yUnitCtrl.UNITOWNER owner)
    {
        if (owner == yUnitCtrl.UNITOWNER.ENEMY)
        {
            return EnemyList.ToArray();
        }
        else if (owner == yUnitCtrl.UNITOWNER.PLAYER)
        {
            return ArmyList.ToArray();
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Multiplier for enemy HP and AP in challenge mode, read by CreateEnemy. It starts at 1.
    /// </summary>
    int infinityMonsterAbilityUp = 1;

    yPlayerLifeUI MyLifeUI;

    yBGMList MyPlaySoundManager;
}
