/*
 * Drives the battle main menu. On its first frame it shows a loading indicator and asks the
 * DynamoDB wrapper for the server title version. That request takes PopupServerCheckExit, a notice
 * whose button quits the app, and FailGetSeasonVer, which only hides the loader, as its callbacks.
 * It opens the PvP, option and tutorial popups and pays out PvP ranking season rewards: a confirm
 * popup calls GetPvpRankingSeasonReward, which fetches the player's ranking and hands control to
 * GetPvpRankingSeasonRewardForUser to add rewards to the shared UserInfo, refresh the menu labels
 * and box icons, and save. User and Awsddb are taken from the DB singleton in Start, which Unity
 * runs before the first Update that uses them. The remaining methods are button hooks that
 * exercise Google Play Games leaderboards, PlayFab calls and JSON serialization, mostly writing
 * results to an optional label named LabelTestGG or to the log.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using PlayFab;
using PlayFab.ClientModels;

public class MenuBattle : MonoBehaviour {

	/// <summary>
	/// Shared player state; any value set in the Inspector is replaced in Start by
	/// DB.Instance.USER, and the reward, popup and label methods below read or change it.
	/// </summary>
	public UserInfo User;
	/// <summary>
	/// Wrapper used for the version, ranking, save and achievement calls; it is also reassigned
	/// from the DB singleton in Start.
	/// </summary>
	public AWSDynamoDB Awsddb;
    public enum BattleMenuState { START, PLAY };
    /// <summary>
    /// Not initialised, so it starts at START, the enum's first value (0); Update relies on that to
    /// run its one-time server check on the first frame.
    /// </summary>
    BattleMenuState MenuState;
    public GameObject PopupPvpBattleObj;
    public GameObject MenuOptionObj;
    public yWaveSettingMenu WaveMenu;
    public GameObject PopupTutorialObj;
    /// <summary>
    /// Its text is the input for TestGetDisplayAccount; PostScoreLB reads a label of the same name
    /// through GameObject.Find instead of through this field.
    /// </summary>
    public UILabel LabelPostGG;

	void Start()
	{		
		User = DB.Instance.USER;
		Awsddb = DB.Instance.AWSDDB;

		// Runs once each time this component starts, before any Update, so the achievement step
		// happens on every entry to this menu.
		Awsddb.GoogleAchivementIncrease ();
	}

	// Update is called once per frame
	void Update ()
	{
        // The START branch runs only once, because it ends by switching to PLAY; the PLAY branch
        // does nothing, so the version request is not resent every frame.
        if(MenuState == MenuBattle.BattleMenuState.START)
        {
            // The loader shown here is hidden again by whichever callback runs,
            // PopupServerCheckExit or FailGetSeasonVer.
            User.LoadContentsObj.GetComponent<LoadingContents>().OnLoading();
            //DynamoDB에서 최신 서버 버전을 O
            Awsddb.GetServerTitleVersion(PopupServerCheckExit, FailGetSeasonVer);
            // Set right after the request is issued rather than inside a callback, so a slow or
            // failed reply cannot cause a second request on a later frame.
            MenuState = BattleMenuState.PLAY;
        }
        else if (MenuState == BattleMenuState.PLAY)
        {
        }
    }

    /// <summary>
    /// Resets the wave menu with ChangeWaveSetBtn(0) and records the popup in
    /// User.CurrentOpenPopupActiveFalse. It then activates the popup and its box effect object
    /// before asking it to refresh ranking info, so that refresh runs on an active popup.
    /// </summary>
    public void OpenPvpBattlePopup()
    {
        WaveMenu.ChangeWaveSetBtn(0);

        User.CurrentOpenPopupActiveFalse = PopupPvpBattleObj;
        PopupPvpBattleObj.SetActive(true);

        PopupPvpBattleObj.GetComponent<PopupPvpBattle>().BtnGetBoxEffectObj.SetActive(true);

        //서버에서 현재 유저정보를 한번 읽어서 등록한후 Pvp 타이머 탭에 보상받기 버튼 활성화 유무 체크 및 몬스터 정보 다시 뿌려주기
        PopupPvpBattleObj.GetComponent<PopupPvpBattle>().SetUserPvpRankingInfo();
    }

    /// <summary>
    /// Callback for the server version check: hides the loader and shows a notice whose done button
    /// calls ServerCheckExit, which quits the app.
    /// </summary>
    public void PopupServerCheckExit()
    {
        User.LoadContentsObj.GetComponent<LoadingContents>().OffLoading();

        GameObject PopupCommonNoticeObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
        PopupCommonNotice PopupCmObj = PopupCommonNoticeObj.GetComponent<PopupCommonNotice>();
        // The title comes from the localization entry NOTICE, indexed by the user's language slot,
        // while the description below is fixed English text.
        PopupCmObj.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
        PopupCmObj.LabelDescript.text = "Quit battle king  for gameserver inspection.";
        PopupCmObj.DoneFunc = ServerCheckExit;
        // Assigning transform.parent keeps the world transform, so the local scale and position
        // are reset afterward to centre the popup on this object with a local z of -300.
        PopupCommonNoticeObj.transform.parent = gameObject.transform;
        PopupCommonNoticeObj.transform.localScale = Vector3.one;
        PopupCommonNoticeObj.transform.localPosition = new Vector3(0f, 0f, -300f);
    }

    public void ServerCheckExit()
    {
        Application.Quit();
    }

    #region 리더보드 보상
    //<시즌1>보상 : 1)4월9일~4월13일 따로 보상 없이 종료 2)주차 체크 및 경기 횟수 체크 및 보상 - 끝(우편)
    // 19시~ 20시사이에 접속했을때 이번주 월요일이 지났으면 랭랭크 체크해서 보상주기
    public void PopupRankingSeasonReward()
    {
        // Hides the loader and shows a yes/no notice; choosing yes starts the reward chain,
        // GetPvpRankingSeasonReward, then the ranking fetch, then
        // GetPvpRankingSeasonRewardForUser.
        User.LoadContentsObj.GetComponent<LoadingContents>().OffLoading();

        GameObject PopupObj = Instantiate(Resources.Load("UI/PopupCommonNotice2")) as GameObject;
        PopupCommonNotice2 PopupCmObj = PopupObj.GetComponent<PopupCommonNotice2>();
        PopupCmObj.LabelName.text = "Get Pvp Ranking Reward";
        PopupCmObj.LabelDescript.text = "Thank You Man";
        PopupCmObj.YesFunc = GetPvpRankingSeasonReward;
        PopupObj.transform.parent = gameObject.transform;
        PopupObj.transform.localScale = Vector3.one;
        PopupObj.transform.localPosition = new Vector3(0f, 0f, -300f);
    }

    /// <summary>
    /// Failure callback for the version request: it only hides the loader, so the menu stays usable
    /// when the version can't be read.
    /// </summary>
    public void FailGetSeasonVer()
    {
        User.LoadContentsObj.GetComponent<LoadingContents>().OffLoading();
    }

    /// <summary>
    /// Hands the ranking fetch to Awsddb; on success GetPvpRankingSeasonRewardForUser runs, and on
    /// failure the wrapper's default failure handler runs.
    /// </summary>
    public void GetPvpRankingSeasonReward()
    {
        //O1.일단 이번주 리더보드에 랭크기록이 있는지 체크한다
        //O2.랭크 순위보상 지급하고 0보다작으면 보상없이 넘어가기
        //O3.위 두개가 모두 이뤄지면 새로운 시즌을 등록하고 시즌보상을 받았다는 체크 꼭해주어야한다.
        Awsddb.DddGetUserPvpRanking(GetPvpRankingSeasonRewardForUser, Awsddb.DDbDefaultFail);
    }

    /// <summary>
    /// Uses User.UserCurrentPvpRanking and User.UserPvpScore as left by the ranking fetch. A
    /// ranking of -1 ends here with no reward and no save; otherwise every reward is applied and
    /// the user info is saved at the end.
    /// </summary>
    public void GetPvpRankingSeasonRewardForUser()
    {
        // Marks the server request as finished before any reward work, so the state is set even on
        // the early return below.
        User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);

        //TEST - 랭킹 체크 못할 경우 Testls
        if (User.UserCurrentPvpRanking == -1)
        {
            // Diagnostics go to LabelTestGG only when that object exists, since GameObject.Find
            // returns null otherwise; the reward flow runs the same without it.
            if (GameObject.Find("LabelTestGG") != null)
            {
                GameObject.Find("LabelTestGG").GetComponent<UILabel>().text += "/No Reward = " + User.UserCurrentPvpRanking;
            }
            return;
        }
        else
        {
            if (GameObject.Find("LabelTestGG") != null)
            {
                GameObject.Find("LabelTestGG").GetComponent<UILabel>().text += "/Reward Position = " + User.UserCurrentPvpRanking;
            }
        }

        //1.여기서 랭킹을 지급해준다
        DungeonRewardList RewardListTemp = jAssetBundleMng.MngPvpRankingReward.GetRewardList(Awsddb.GetUserLeague(User.UserPvpScore), User.UserCurrentPvpRanking);
        GameObject RewardBoxTempObj = null;
        // Looked up once here and used only in the box cases, to set the open button sprite of
        // button index 0 to 3.
        RewardBoxSettingMenu RewardBoxTemp = FindObjectOfType<RewardBoxSettingMenu>();

        //TEST
        if (GameObject.Find("LabelTestGG") != null)
        {
            GameObject.Find("LabelTestGG").GetComponent<UILabel>().text += "/Reward Cnt = " + RewardListTemp.RewardList.Count;
        }
        // The reward list is picked by league, from GetUserLeague on the PvP score, and by current
        // ranking. Each entry adds its RewardItem amount to its RewardType, and a type not named
        // in the switch is skipped.
        for (int j = 0; j < RewardListTemp.RewardList.Count; j++)
        {
            switch (RewardListTemp.RewardList[j].RewardType)
            {
                case "Monster":
                    // The counter is raised before use, so each rewarded monster gets a fresh
                    // suffix: with counter 7 and Google id abc, the counter becomes 8 and the
                    // unique number is abc8.
                    User.UserMonsterUniqueNumCnt++;

                    HaveMonster RewardingMonster = new HaveMonster()
                    {
                        MonsterCode = RewardListTemp.RewardList[j].RewardItem,
                        MonsterLv = 1,
                        MonsterRank = COMMON.GetMonsterRank(),
                        MonsterUniqueNum = User.UserGoogleId + User.UserMonsterUniqueNumCnt.ToString()
                    };
                    // The monster is added at level 1 to the owned list and, through
                    // GettedMonsterListAdd, to the record of codes obtained.
                    User.UserHaveMonsterList.MonsterList.Add(RewardingMonster);
                    User.GettedMonsterListAdd(RewardingMonster.MonsterCode); //가진 몬스터 리스트 등록

                    break;
                case "Gold":
                    // Currency rewards add to the stored amount and refresh the matching wave menu
                    // label right away; ActionKey below has no label to refresh.
                    User.UserHaveProperty.UserGold += RewardListTemp.RewardList[j].RewardItem;
                    WaveMenu.LabelGold.text = User.UserHaveProperty.UserGold.ToString(); //사용자 돈 표시
		            break;
                case "Diamond":
                    User.UserHaveProperty.UserDiamond += RewardListTemp.RewardList[j].RewardItem;
                    WaveMenu.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
		            break;
                case "SoulStone":
                    User.UserHaveProperty.UserSoulStone += RewardListTemp.RewardList[j].RewardItem;
                    WaveMenu.LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();
		            break;
                case "ActionKey":
                    User.UserHaveProperty.UserActionKey += RewardListTemp.RewardList[j].RewardItem;
		            break;
                case "NormalBox":
                    // Slots are found by name: RewardBox1 to RewardBox4 pair with button indices 0
                    // to 3 for normal, rare, unique and artifact boxes.
                    RewardBoxTempObj = GameObject.Find("RewardBox1"); //1~4
                    // A slot whose count is 0 or less gets its icon replaced and its open button
                    // sprite set before the count is raised. For example, count 0 plus reward 2
                    // swaps the icon and shows 2, while count 3 plus 2 keeps the icon and shows 5.
                    if (User.UserHaveRewardBoxCnt.NormalBoxCnt <= 0)
                    {
                        //박스 이미지 및 사용 버튼 추가
                        DestroyImmediate(RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj);
                        // DestroyImmediate above removes the old icon within this frame, before
                        // the new prefab is parented under the same slot.
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj = Instantiate(Resources.Load("UI/BoxNormal2")) as GameObject;
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj.transform.parent = RewardBoxTempObj.transform;
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj.transform.localPosition = new Vector3(0f, 0f, -80f);
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj.transform.localScale = Vector3.one;
                        RewardBoxTemp.RewardBoxBtn[0].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                    }

                    User.UserHaveRewardBoxCnt.NormalBoxCnt += RewardListTemp.RewardList[j].RewardItem;
                    RewardBoxTempObj.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.NormalBoxCnt.ToString();
                    // The label and the icon's counter are both copied from the new total, so they
                    // stay in step with UserHaveRewardBoxCnt.
                    RewardBoxTempObj.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.NormalBoxCnt; //박스 사용을 위한 박스 카운트 설정
                    break;
                case "RareBox":
                    // Same steps as the normal box, for slot RewardBox2 and button index 1.
                    RewardBoxTempObj = GameObject.Find("RewardBox2"); //1~4
                    if (User.UserHaveRewardBoxCnt.RareBoxCnt <= 0)
                    {
                        //박스 이미지 및 사용 버튼 추가
                        DestroyImmediate(RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj);
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj = Instantiate(Resources.Load("UI/BoxRare2")) as GameObject;
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj.transform.parent = RewardBoxTempObj.transform;
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj.transform.localPosition = new Vector3(0f, 0f, -80f);
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj.transform.localScale = Vector3.one;
                        RewardBoxTemp.RewardBoxBtn[1].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                    }

                    User.UserHaveRewardBoxCnt.RareBoxCnt += RewardListTemp.RewardList[j].RewardItem;
                    RewardBoxTempObj.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.RareBoxCnt.ToString();
                    RewardBoxTempObj.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.RareBoxCnt; //박스 사용을 위한 박스 카운트 설정
                    
                    break;
                case "UniqueBox":
                    // Same steps as the normal box, for slot RewardBox3 and button index 2.
                    RewardBoxTempObj = GameObject.Find("RewardBox3"); //1~4
                    if (User.UserHaveRewardBoxCnt.UniqueBoxCnt <= 0)
                    {
                        //박스 이미지 및 사용 버튼 추가
                        DestroyImmediate(RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj);
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj = Instantiate(Resources.Load("UI/BoxUnique2")) as GameObject;
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj.transform.parent = RewardBoxTempObj.transform;
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj.transform.localPosition = new Vector3(0f, 0f, -80f);
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj.transform.localScale = Vector3.one;
                        RewardBoxTemp.RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                    }

                    User.UserHaveRewardBoxCnt.UniqueBoxCnt += RewardListTemp.RewardList[j].RewardItem;
                    RewardBoxTempObj.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.UniqueBoxCnt.ToString();
                    RewardBoxTempObj.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.UniqueBoxCnt; //박스 사용을 위한 박스 카운트 설정

                    break;
                case "ArtifactBox":
                    // Same steps as the normal box, for slot RewardBox4 and button index 3.
                    RewardBoxTempObj = GameObject.Find("RewardBox4"); //1~4
                    if (User.UserHaveRewardBoxCnt.ArtifactBoxCnt <= 0)
                    {
                        //박스 이미지 및 사용 버튼 추가
                        DestroyImmediate(RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj);
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj = Instantiate(Resources.Load("UI/BoxArtifact2")) as GameObject;
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj.transform.parent = RewardBoxTempObj.transform;
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj.transform.localPosition = new Vector3(0f, 0f, -80f);
                        RewardBoxTempObj.GetComponent<RewardBoxIcon>().BoxObj.transform.localScale = Vector3.one;
                        RewardBoxTemp.RewardBoxBtn[3].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                    }

                    User.UserHaveRewardBoxCnt.ArtifactBoxCnt += RewardListTemp.RewardList[j].RewardItem;
                    RewardBoxTempObj.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.ArtifactBoxCnt.ToString();
                    RewardBoxTempObj.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.ArtifactBoxCnt; //박스 사용을 위한 박스 카운트 설정

                    break;
            }
        }

        //3.유저정보 저장
        Awsddb.DdbSaveUserInfo(Awsddb.DDbDefaultSuccess, Awsddb.DDbDefaultFail, false);

    }
    #endregion

    #region 구글플레이 게임서비스 리더보드 체험
    //TEST
    public void TestShowLeaderBoard()
    {
        //플레이모드 에디터일때는 Show Default 리더보드 UI를 호출할 경우 화면이 멈추게된다.
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
    }

    public void PostScoreLB()
    {
        // Reports the number shown in the LabelPostGG label as a score through Unity's Social API.
        // int.Parse throws a FormatException on text that isn't a whole number, so nothing is
        // reported then, and the result callback ignores success.
        Social.ReportScore(int.Parse(GameObject.Find("LabelPostGG").GetComponent<UILabel>().text), "YOUR_LEADERBOARD_ID", success =>
        {
        });
    }

    /// <summary>
    /// Loads up to 10 top public all-time scores, then asks for the matching user profiles to
    /// resolve names.
    /// </summary>
    public void TestGetLeaderBoardData()
    {
        //다른 사람들 읽기
        GooglePlayGames.PlayGamesPlatform.Instance.LoadScores("YOUR_LEADERBOARD_ID", GooglePlayGames.BasicApi.LeaderboardStart.TopScores, 10, GooglePlayGames.BasicApi.LeaderboardCollection.Public, GooglePlayGames.BasicApi.LeaderboardTimeSpan.AllTime, (data) =>
        {
            // Filled in the order of data.Scores, so index i of the id, score and rank lists
            // refers to the same entry; the lists are local to this callback.
            List<string> LeaderScoreId = new List<string>();
            List<string> RankerName = new List<string>();
            List<long> RankerScore = new List<long>();
            List<int> RankerRank = new List<int>();
            //데이터 항목
            foreach (IScore score in data.Scores)
            {
                LeaderScoreId.Add(score.userID);
                RankerScore.Add(score.value);
                RankerRank.Add(score.rank);
            }
            //데이터 이름 가져오기
            Social.LoadUsers(LeaderScoreId.ToArray(), (users) =>
            {
                // Names follow the order of the returned profiles; the player's own entry takes
                // User.UserNickName instead of the platform user name.
                foreach (IUserProfile user in users)
                {
                    if (user.id == User.UserGoogleId)
                    {
                        RankerName.Add(User.UserNickName);
                    }
                    else
                    {
                        RankerName.Add(user.userName);
                    }
                }
            });
        });
    }

    public void TestExitMyGame()
    {
        // Quits the app at once with no confirm step, unlike ServerCheckExit, which runs from a
        // notice button.
        Application.Quit();
    }

	public void WriteTestDynamoDB()
	{
		Awsddb.WriteUserInfoPerformanceTest ();
	}

    public void MyPowTest()
    {
        // The cast binds to Math.Pow before the multiply, so the fraction is dropped first:
        // 1.13^49 is about 398.9, truncated to 398, giving 11940 rather than about 11966.
        int MyTest = 30 * (int)Math.Pow(1.13, 49);

        Debug.Log(">>> My Pow Result = " + MyTest);
    }
    #endregion

    #region 기타버튼
    public void ShowMenuOption()
    {
        // Shows the option menu and records it in User.CurrentOpenPopupActiveFalse, the same way
        // as the PvP popup.
        MenuOptionObj.SetActive(true);
        User.CurrentOpenPopupActiveFalse = MenuOptionObj;
    }

    public void ShowTutorial()
    {
        // Activated before TutorialNum is set and ShowCurrentTutorial(1) is called, so it always
        // starts from tutorial 1.
        PopupTutorialObj.SetActive(true);
        PopupTutorialObj.GetComponent<PopupTutorial>().TutorialNum = 1;
        PopupTutorialObj.GetComponent<PopupTutorial>().ShowCurrentTutorial(1);
    }
    #endregion

    #region 기타등등
    public void GoDirectCommunity()
    {
        // Opens a fixed community page through Application.OpenURL.
        Application.OpenURL("http://community.example/battleking");
    }

    #region PlayFab

    public void PlayfabSetUserData()
    {
        TestPlayfabUser TestUser = new TestPlayfabUser();
        TestUser.Name = "Alpha2";
        TestUser.Sex = "Man2";

        TestPlayfabUser TestUser2 = new TestPlayfabUser();
        TestUser2.Name = "Beta2";
        TestUser2.Sex = "Girl2";


        // Both objects are serialized with jJSON and written as user data under two keys with
        // Public permission; both callbacks are empty, so the outcome is not reported.
        UpdateUserDataRequest request = new UpdateUserDataRequest
        {
            Data = new Dictionary<string, string>
                {
                    {"alpha ab", jJSON.ToJSON(TestUser)},
                    {"beta cd", jJSON.ToJSON(TestUser2) }
                },

            Permission = UserDataPermission.Public
        };


        PlayFabClientAPI.UpdateUserData(
            request,
            result =>
            {
            },
            error =>
            {
            }
        );
    }

    public void PlayfabGetUserData()
    {
        // Requests user data for the stored PlayFab id with Keys left null; the reply is not used.
        GetUserDataRequest UserDataRequest = new GetUserDataRequest()
        {
            PlayFabId = User.UserPlayfabID,
            Keys = null
        };

        PlayFabClientAPI.GetUserData(
            UserDataRequest,
            result =>
            {
            },
            error =>
            {
            }
        );
    }

    public void PlayfabPostScoreTest()
    {
        // Each PlayfabPostScoreTest method sends one fixed value to one named statistic: Rookie
        // 1000, Junior 1600, Senior 2100, Veteran 2600, Champion 3100, Legend 3600. Their
        // callbacks are empty.
        int TestScoreTemp = 1000;
        UpdatePlayerStatisticsRequest ScoreRequest = new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate> {
                new StatisticUpdate { StatisticName = "RankingRookieTable", Value = TestScoreTemp}
            }
        };

        PlayFabClientAPI.UpdatePlayerStatistics(
            ScoreRequest,
            result =>
            {
            },
            error =>
            {
            }
        );
    }


    //여기에 값을 위처럼 밀어넣으면 점수가 플레이팹에 올라간다..
    public void PlayfabPostScoreTestJunior()
    {
        // Same request shape as PlayfabPostScoreTest, sent to RankingJuniorTable.
        int TestScoreTemp = 1600;
        UpdatePlayerStatisticsRequest ScoreRequest = new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate> {
                new StatisticUpdate { StatisticName = "RankingJuniorTable", Value = TestScoreTemp}
            }
        };

        PlayFabClientAPI.UpdatePlayerStatistics(
            ScoreRequest,
            result =>
            {
            },
            error =>
            {
            }
        );
    }

    public void PlayfabPostScoreTestSenior()
    {
        // Same request shape, sent to RankingSeniorTable.
        int TestScoreTemp = 2100;
        UpdatePlayerStatisticsRequest ScoreRequest = new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate> {
                new StatisticUpdate { StatisticName = "RankingSeniorTable", Value = TestScoreTemp}
            }
        };

        PlayFabClientAPI.UpdatePlayerStatistics(
            ScoreRequest,
            result =>
            {
            },
            error =>
            {
            }
        );
    }

    public void PlayfabPostScoreTestVeteran()
    {
        // Same request shape, sent to RankingVeteranTable.
        int TestScoreTemp = 2600;
        UpdatePlayerStatisticsRequest ScoreRequest = new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate> {
                new StatisticUpdate { StatisticName = "RankingVeteranTable", Value = TestScoreTemp}
            }
        };

        PlayFabClientAPI.UpdatePlayerStatistics(
            ScoreRequest,
            result =>
            {
            },
            error =>
            {
            }
        );
    }

    public void PlayfabPostScoreTestChampion()
    {
        // Same request shape, sent to RankingChampionTable.
        int TestScoreTemp = 3100;
        UpdatePlayerStatisticsRequest ScoreRequest = new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate> {
                new StatisticUpdate { StatisticName = "RankingChampionTable", Value = TestScoreTemp}
            }
        };

        PlayFabClientAPI.UpdatePlayerStatistics(
            ScoreRequest,
            result =>
            {
            },
            error =>
            {
            }
        );
    }

    public void PlayfabPostScoreTestLegend()
    {
        // Same request shape, sent to RankingLegendTable.
        int TestScoreTemp = 3600;
        UpdatePlayerStatisticsRequest ScoreRequest = new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate> {
                new StatisticUpdate { StatisticName = "RankingLegendTable", Value = TestScoreTemp}
            }
        };

        PlayFabClientAPI.UpdatePlayerStatistics(
            ScoreRequest,
            result =>
            {
            },
            error =>
            {
            }
        );
    }

    public void PlayfabGetLeaderBoardTest()
    {
        // Asks for the first 10 entries, from position 0, of the TestLeaderBoard statistic; the
        // reply is ignored.
        GetLeaderboardRequest LeaderBoardRequest = new GetLeaderboardRequest()
        {
            StatisticName = "TestLeaderBoard",
            StartPosition = 0,
            MaxResultsCount = 10
        };

        //Get Leader Board
        PlayFabClientAPI.GetLeaderboard(
            LeaderBoardRequest,
            result =>
            {
            },
            error =>
            {
            }
        );

    }

    public void PlayfabGetTitleDataTest()
    {
        // An empty request, sent as is; the title data reply is ignored.
        GetTitleDataRequest Request = new GetTitleDataRequest();

        PlayFabClientAPI.GetTitleData(
            Request,
            result =>
            {
            },
            error =>
            {
            }
        );
    }

    public void PlayfabGetSeverTime()
    {
        GetTimeRequest Request = new GetTimeRequest();

        PlayFabClientAPI.GetTime(
            Request,
            result =>
            {
                if (GameObject.Find("LabelTestGG") != null)
                {
                    UILabel TestLabel = GameObject.Find("LabelTestGG").GetComponent<UILabel>();
                    string tt = TestLabel.text;
                    // Hours and Minutes are components of the server-minus-device TimeSpan, not
                    // totals: a server 1 h 30 min ahead shows H : 1 M : 30, and a server behind
                    // shows negative values.
                    TestLabel.text = tt + "/GetServerTime = " + result.Time + " , Substract DeviceTime SeverTime H : "
                        + result.Time.Subtract(DateTime.UtcNow).Hours + " M : " + (result.Time.Subtract(DateTime.UtcNow)).Minutes;
                }
            },
            error =>
            {
            }
        );
    }
    #endregion

    public void TestJAVASCRIPT()
    {
        // Serializes a two-item string list with jJSON and logs the JSON text.
        List<string> TestList = new List<string>();
        TestList.Add("sexman");
        TestList.Add("sexgirl");

        string jtemp = jJSON.ToJSON(TestList);
        Debug.Log(">>>>>>> String List = " + jtemp);
    }

    public void TestMonsterRankProbability()
    {
        // Delegates to COMMON.TestRankProbability.
        COMMON.TestRankProbability();
    }

    public void TestBanDataJSON()
    {
        // Adds two codes to a new BanList and logs its JSON form.
        BanList TestBanList = new BanList();

        TestBanList.BanCodeList.Add(5110013);
        TestBanList.BanCodeList.Add(5120002);

        Debug.Log(">>>>>>> BanDataTest = " + jJSON.ToJSON(TestBanList));
    }

    public void TestMyTime()
    {
    }

    /// <summary>
    /// Looks up a PlayFab account by the display name in LabelPostGG and appends trace markers to
    /// LabelTestGG. It writes /TestAStart and /T1 before the call, /T2 and the PlayFab id on
    /// success, and /E1 with the error text on failure.
    /// </summary>
    public void TestGetDisplayAccount()
    {
        if (GameObject.Find("LabelTestGG") != null)
        {
            UILabel TestLabel = GameObject.Find("LabelTestGG").GetComponent<UILabel>();
            string tt = TestLabel.text;
            TestLabel.text = tt + "/TestAStart = " + LabelPostGG.text;
        }

        GetAccountInfoRequest Request = new GetAccountInfoRequest()
        {
            TitleDisplayName = LabelPostGG.text
        };

        if (GameObject.Find("LabelTestGG") != null)
        {
            GameObject.Find("LabelTestGG").GetComponent<UILabel>().text += "/T1";
        }

        PlayFabClientAPI.GetAccountInfo(
            Request,
            result =>
            {
                if (GameObject.Find("LabelTestGG") != null)
                {
                    if (GameObject.Find("LabelTestGG") != null)
                    {
                        GameObject.Find("LabelTestGG").GetComponent<UILabel>().text += "/T2";
                    }

                    UILabel TestLabel = GameObject.Find("LabelTestGG").GetComponent<UILabel>();
                    string tt = TestLabel.text;
                    TestLabel.text = tt + "/FID = " + result.AccountInfo.PlayFabId;
                }
            },
            error =>
            {
                if (GameObject.Find("LabelTestGG") != null)
                {
                    GameObject.Find("LabelTestGG").GetComponent<UILabel>().text += "/E1";
                    UILabel TestLabel = GameObject.Find("LabelTestGG").GetComponent<UILabel>();
                    string tt = TestLabel.text;
                    // The error details are serialized with jJSON so the whole detail map fits on
                    // the label line.
                    TestLabel.text = tt + "/ErrorMsg = " + error.ErrorMessage + ", Detail = " + jJSON.ToJSON(error.ErrorDetails);
                }
            }
        );
    }

    public void TestOpenURL()
    {
        // Opens a fixed external site through Application.OpenURL.
        Application.OpenURL("https://www.naver.com");
    }

    public void TestVersionCheck()
    {
        if (GameObject.Find("LabelTestGG") != null)
        {
            // Application.version is the app's build version string, appended only when the trace
            // label exists.
            GameObject.Find("LabelTestGG").GetComponent<UILabel>().text += "/GameVersion = " + Application.version;
        }
    }

    public void TestLocalization()
    {
        // Reads language slot 1 of the Sound entry directly, rather than using User.UserLenguage
        // as PopupServerCheckExit does.
        Debug.Log("Test Localization = " + Localization.dictionary["Sound"][1]);
    }
    #endregion
}
