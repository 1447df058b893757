/*
 * Drives the PvP tab of the lobby UI: it fills the score, win/loss, win-rate, trophy, league badge
 * and top-three labels from the shared UserInfo, starts matchmaking through AWSDynamoDB, and turns
 * trophies into reward boxes. SetUserPvpRankingInfo also binds User and Awsddb from DB.Instance on
 * its first call, so the handlers that follow rely on it having run unless those fields were set
 * in the Inspector. Matchmaking takes two callbacks: one leads to a daily-limit check and then the
 * Battle scene load, the other to a ranking save and then a no-match notice. Reward claiming
 * changes the user's counts locally, saves them, and shows the reward popup from the save
 * callback, with PvpRewardName carrying the chosen box between those two steps.
 */
using UnityEngine;
using System;
using Amazon.DynamoDBv2.Model;
using System.Collections.Generic;

/// <summary>
/// The class keeps no private data. Everything lives in the public serialized fields below, so
/// values such as PvpRewardName and FirstStart can also be seen and set in the Inspector.
/// </summary>
public class PopupPvpBattle : MonoBehaviour {

    /// <summary>
    /// Replaced with DB.Instance.USER on the first SetUserPvpRankingInfo call while FirstStart is
    /// false. Every handler in this class reads or writes it.
    /// </summary>
    public UserInfo User;                   // 유저 정보
    /// <summary>
    /// Replaced with DB.Instance.AWSDDB under the same FirstStart rule as User. It is used for the
    /// matchmaking request, the league lookup, the ranking saves and the user-info save.
    /// </summary>
    public AWSDynamoDB Awsddb;              // DB 정보
    public GameObject PopupPvpRankingObj;       // PvP 순위 팝업
    public GameObject PopupPvpLegendRankingObj;     // PvP 레전드 순위 팝업
    public UILabel LabelMyPvpScore;         // 나의 PvP점수
    public UILabel LabelWinCount;           // 승리 수
    public UILabel LabelLossCnt;            // 패배 수
    public UILabel LabelRunWinCnt;          // 도망 승리 수
    public UILabel LabelWinRate;            // 승리 확률
    public UILabel LabelTrophy;             // 획득 트로피 수
    public UILabel LabelRank1;              // 1순위 점수
    public UILabel LabelRank2;              // 2순위 점수
    public UILabel LabelRank3;              // 3순위 점수
    public UILabel LabelRank1Score;
    public UILabel LabelRank2Score;
    public UILabel LabelRank3Score;
    /// <summary>
    /// SetPvpTopPlayer writes indexes 0 to 2, so this array and LabelRankScoreList each need at
    /// least three entries. Slot i here pairs with slot i in the score list.
    /// </summary>
    public UILabel[] LabelRankList;         // 순위 아이디
    public UILabel[] LabelRankScoreList;    // 순의 점수
    /// <summary>
    /// False until SetUserPvpRankingInfo has copied User and Awsddb from DB.Instance. If it is set
    /// true in the Inspector, that copy is skipped and the Inspector references stay in use.
    /// </summary>
    public bool FirstStart;                 // 첫 시작 여부
    public GameObject PopupPvpRewardObj;        // PvP 승리 보상 획득 팝업
    /// <summary>
    /// Holds the name of the box most recently granted by GetPvpRewardBox. ShowPvpReward prints it
    /// and picks the icon from it, so it must be set before the save callback fires.
    /// </summary>
    public string PvpRewardName = "Normal";     // PvP 승리 보상 박스
    public UISprite UserPvpLeagueImg;       // 유저 PvP 리그 이미지
    public GameObject PopupOverTrophyObj;
    public GameObject PopupPvpRankingRewardObj;     // 정규 랭킹 보상
    public yWaveSettingMenu WaveMenu;                 // PVP 버튼
    /// <summary>
    /// Switched off whenever fewer than 5 trophies are left, which is the cost of one reward box.
    /// Nothing in this class switches it back on.
    /// </summary>
    public GameObject BtnGetBoxEffectObj;
    public UISprite SpriteLeague;

    void Start()
    {

    }

    void Update()
    {
    }

    /** 
	 * @brief   창닫기 버튼
	 * @param 	없음.
	 * @return	없음.
	 */
    public void ClosePvpBattlePopup()
    {
        // PVP 버튼 활성화
        WaveMenu.ChangeWaveSetBtn(4);
        // The box effect is turned off together with the popup. SetUserPvpRankingInfo does not
        // turn it back on, even when 5 or more trophies are held.
        BtnGetBoxEffectObj.SetActive(false);
        this.gameObject.SetActive(false);
    }

    /** 
	 * @brief   전투 시작 버튼
	 * @param 	없음.
	 * @return	없음.
	 */
    public void GoPVPBattleScene()
    {
        // This method changes no state itself. All follow-up happens in whichever callback
        // DdbFindMachingEnemy invokes: GoPVPBattleSceneComplete when an opponent is found,
        // PvpNoMaching otherwise.
        Awsddb.DdbFindMachingEnemy(GoPVPBattleSceneComplete, PvpNoMaching);            // PVP 시작
    }

    /** 
	 * @brief   전투 완료
	 * @param 	없음.
	 * @return	없음.
	 */
    public void GoPVPBattleSceneComplete()
    {
        // The daily gate applies only once the PlayerPrefs counter has reached 50. Below that, or
        // with no saved key (default 0), the battle starts directly.
        if(PlayerPrefs.GetInt("PvpPointDayCnt", 0) >= 50)
        {
            // PVP 횟수를 초과 했는지 확인 한다.
            string StrCompareTime = PlayerPrefs.GetString("PvpPointTime", "FirstPvp");          // 저장된 시간을 읽어온다.

            // With no saved time, the default marker skips the time test, so the battle starts
            // even when the counter is 50 or more.
            if(StrCompareTime != "FirstPvp")
            {
                DateTime CurTime = DateTime.Now;                                                    // 현재 시간
                
                // 전투 시작 시도 시간이 - 기존 저장된 시간보다 하루이상 차이 날 경우 접속이 가능하다.
                if (CurTime.CompareTo(DateTime.Parse(StrCompareTime).AddDays(1)) != 1 && User.IsNoticeOverTrophy == false)
                {
                    PopupOverTrophyObj.SetActive(true);
                    // The notice popup is recorded in UserInfo as the current nested popup, the
                    // same way the ranking popups are.
                    User.CurrentOpenPopupInPopupActiveFalse = PopupOverTrophyObj;

                    User.IsNoticeOverTrophy = true;

                    // This flag is raised with the notice, and this class never resets it.
                    // IsNoticeOverTrophy, by contrast, is cleared on the next battle start.
                    User.IsOverTrophy = true;
                    return;
                }
            }
        }

        // 그 외에는 PLAYMODE를 Normal로 해서 전투씬으로 넘어간다.
        User.IsNoticeOverTrophy = false;

        // Clearing the notice flag just above makes attempts inside the one-day window alternate.
        // One attempt shows the over-trophy popup and returns; the next one proceeds to battle and
        // clears the flag again.
        User.LoadContentsObj.GetComponent<LoadingContents>().OnLoading();

        // Battle kind and play mode are written to shared objects before LoadLevelAsync starts, so
        // they are already set when the Battle scene runs.
        User.UserBattleKind = BATTLEKIND.PVP;
        DB.Instance.MyPlayMode = PLAYMODE.NORMAL;
        SOUND.Instance.StopBGM();
        Application.LoadLevelAsync("Battle");
    }

    /** 
	 * @brief   PVP 실패
	 * @param 	없음.
	 * @return	없음.
	 */
    public void PvpNoMaching()
    {
        // This is the no-match callback. The server state is set before the ranking save below is
        // issued.
        User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);

        // The league is looked up with the score plus 15, while SetUserPvpRankingInfo passes the
        // plain score, so the ranking table written here can differ from the badge the player
        // sees. Each league's save calls PvpNoMachingNotice on success. A league string that
        // matches no case, null included, saves nothing and shows no notice.
        string UserLeague = Awsddb.GetUserLeague(User.UserPvpScore + 15);
        switch (UserLeague)
        {
            case "Rookie":
                Awsddb.DdbSaveUserPvpRookieRanking(PvpNoMachingNotice, Awsddb.DDbDefaultFail); break;
            case "Junior":
                Awsddb.DdbSaveUserPvpJuniorRanking(PvpNoMachingNotice, Awsddb.DDbDefaultFail); break;
            case "Senior":
                Awsddb.DdbSaveUserPvpSeniorRanking(PvpNoMachingNotice, Awsddb.DDbDefaultFail); break;
            case "Veteran":
                Awsddb.DdbSaveUserPvpVeteranRanking(PvpNoMachingNotice, Awsddb.DDbDefaultFail); break;
            case "Champion":
                Awsddb.DdbSaveUserPvpChampionRanking(PvpNoMachingNotice, Awsddb.DDbDefaultFail); break;
            case "Legend":
                Awsddb.DdbSaveUserPvpLegendRanking(PvpNoMachingNotice, Awsddb.DDbDefaultFail); break;
        }
    }

    /** 
	 * @brief   대전상대를 찾을 수 없음 알림창 보여주기
	 * @param 	없음.
	 * @return	없음.
	 */
    public void PvpNoMachingNotice()
    {
        // The notice prefab is cloned from Resources and made a child of this popup, so it is
        // hidden along with it.
        GameObject NoticeObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
        PopupCommonNotice CurPopup = NoticeObj.GetComponent<PopupCommonNotice>();
        // Localization.dictionary maps a text key to entries indexed by the language number held
        // in User.UserLenguage.
        CurPopup.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
        CurPopup.LabelDescript.text = Localization.dictionary["NOMATCHPVP"][User.UserLenguage];
        // Assigning transform.parent keeps the world transform, so scale and local position are
        // set explicitly right after. This notice uses z -500; the no-trophy notice in
        // GetPvpRewardBox uses -300.
        NoticeObj.transform.parent = this.gameObject.transform;
        NoticeObj.transform.localScale = Vector3.one;
        NoticeObj.transform.localPosition = new Vector3(0, 0, -500);
    }

    /** 
	 * @brief   순위보기 버튼 누르기
	 * @param 	없음.
	 * @return	없음.
	 */
    public void ShowTopPvpRanker()
    {
        PopupPvpRankingObj.SetActive(true);
        // The popup is activated and recorded in UserInfo before GetRankerData is asked to fill
        // it.
        User.CurrentOpenPopupInPopupActiveFalse = PopupPvpRankingObj;

        PopupPvpRankingObj.GetComponent<PopupPvpRanking>().GetRankerData();
    }

    /** 
	 * @brief   레전드 순위보기 버튼 누르기
	 * @param 	없음.
	 * @return	없음.
	 */
    public void ShowTopPvpLegendRanker()
    {
        PopupPvpLegendRankingObj.SetActive(true);
        User.CurrentOpenPopupInPopupActiveFalse = PopupPvpLegendRankingObj;

        // This follows the same order as ShowTopPvpRanker, but uses the legend popup and its own
        // data request.
        PopupPvpLegendRankingObj.GetComponent<PopupPvpLegendRanking>().GetLegendRankerData();
    }

    /**
     * @brief   Pvp 텝 시작 할 때 정보 셋팅 
     * @param   없음.
     * @return  없음.
     */
    public void SetUserPvpRankingInfo()
    {
        // The references are bound only once. Later calls reuse whatever User and Awsddb already
        // hold.
        if (FirstStart == false)
        {
            User = DB.Instance.USER;
            Awsddb = DB.Instance.AWSDDB;

            FirstStart = true;
        }

        // 나의 점수
        LabelMyPvpScore.text = User.UserPvpScore.ToString();
        // 승수
        LabelWinCount.text = User.UserPvpInfoData.WinCount.ToString();
        // 패수
        LabelLossCnt.text = User.UserPvpInfoData.LoseCount.ToString();
        // 도망승리
        LabelRunWinCnt.text = User.UserPvpInfoData.RunWinCount.ToString();



        // The league comes from the plain score and selects both the badge and the title sprite.
        // English gets the plain title name; every other language gets the _h variant. A null or
        // unmatched league leaves both sprites as they were.
        string UserLeague = Awsddb.GetUserLeague(User.UserPvpScore);

        if (UserLeague != null)
        {
            switch (UserLeague)
            {
                case "Rookie": 
                    UserPvpLeagueImg.spriteName = "ui_class01";
                    if(User.UserLenguage == (int)USER_LENGUAGE.ENGLISH)
                    {
                        SpriteLeague.spriteName = "ui_txt_rookie";
                    }
                    else
                    {
                        SpriteLeague.spriteName = "ui_txt_rookie_h";
                    }                        
                    break;
                case "Junior":
                    UserPvpLeagueImg.spriteName = "ui_class02";
                    if (User.UserLenguage == (int)USER_LENGUAGE.ENGLISH)
                    {
                        SpriteLeague.spriteName = "ui_txt_junior";
                    }
                    else
                    {
                        SpriteLeague.spriteName = "ui_txt_junior_h";
                    }  
                    break;
                case "Senior":
                    UserPvpLeagueImg.spriteName = "ui_class03";
                    if (User.UserLenguage == (int)USER_LENGUAGE.ENGLISH)
                    {
                        SpriteLeague.spriteName = "ui_txt_senior";
                    }
                    else
                    {
                        SpriteLeague.spriteName = "ui_txt_senior_h";
                    }  
                    break;
                case "Veteran":
                    UserPvpLeagueImg.spriteName = "ui_class04";
                    if (User.UserLenguage == (int)USER_LENGUAGE.ENGLISH)
                    {
                        SpriteLeague.spriteName = "ui_txt_veteran";
                    }
                    else
                    {
                        SpriteLeague.spriteName = "ui_txt_veteran_h";
                    }  
                    break;
                case "Champion":
                    UserPvpLeagueImg.spriteName = "ui_class05";
                    if (User.UserLenguage == (int)USER_LENGUAGE.ENGLISH)
                    {
                        SpriteLeague.spriteName = "ui_txt_champion";
                    }
                    else
                    {
                        SpriteLeague.spriteName = "ui_txt_champion_h";
                    }  
                    break;
                case "Legend":
                    UserPvpLeagueImg.spriteName = "ui_class06";
                    if (User.UserLenguage == (int)USER_LENGUAGE.ENGLISH)
                    {
                        SpriteLeague.spriteName = "ui_txt_legend";
                    }
                    else
                    {
                        SpriteLeague.spriteName = "ui_txt_legend_h";
                    }  
                    break;
            }
        }


        // 승률
        if (User.UserPvpInfoData.WinCount != 0)
        {
            // The rate is truncated, not rounded, and run wins are not counted. Example: 2 wins
            // and 1 loss give 200 / 3 = 66.67, shown as "66 %". 7 wins and 3 losses give exactly
            // "70 %".
            LabelWinRate.text = ((int)((User.UserPvpInfoData.WinCount * 100f) / (User.UserPvpInfoData.WinCount + User.UserPvpInfoData.LoseCount))).ToString() + " %";
        }
        else
        {
            // Zero wins shows 0 % even after losses. This also avoids dividing zero by zero when
            // no games have been played.
            LabelWinRate.text = "0 %";
        }
        // 보유 트로피
        if(User.UserPvpInfoData.PvpPoint < 5)
        {
            // The effect is only ever switched off here. Once fewer than 5 trophies remain,
            // GetPvpRewardBox would refuse a claim anyway.
            BtnGetBoxEffectObj.SetActive(false);
        }
        LabelTrophy.text = User.UserPvpInfoData.PvpPoint.ToString();
        // 랭킹 테이블
        SetPvpTopPlayer();
    }

    /**
     * @brief   PVP 랭킹 Top3 셋팅
     * @param   없음.
     * @return  없음.
     */
    public void SetPvpTopPlayer()
    {
        // 탑랭커가 없이 순위권이면 셋팅
        if (User.UserPvpTopRankerData.Count <= 0)
        {
            // With no stored rankers, only slot 0 is filled, with the player's own name and live
            // score. Slots 1 and 2 keep whatever text they had.
            LabelRankList[0].text = User.UserNickName;
            LabelRankScoreList[0].text = User.UserPvpScore.ToString();
            return;
        }

        // 탑랭커 카운트가 1명이고 이름이 동일하면 셋팅
        if (User.UserPvpTopRankerData.Count == 1 && User.UserNickName == User.UserPvpTopRankerData[0].NickName)
        {
            // There is no return here. The general path below still runs with CheckSize 1 and
            // overwrites slot 0 with the stored entry if that entry's score is higher than the
            // player's live score.
            LabelRankList[0].text = User.UserNickName;
            LabelRankScoreList[0].text = User.UserPvpScore.ToString();
        }

        // Top3 중 2위이하인지 여부 확인 쿼리
        int i;
        // CheckSize is the smaller of the stored count and 3, and it is the number of slots this
        // method writes.
        int CheckSize = 3;
        if (User.UserPvpTopRankerData.Count < 3)
        {
            CheckSize = User.UserPvpTopRankerData.Count;
        }

        // Top3 중 3위 점수보다 높으면 다시 2위가 될 수 있는지 판단.
        List<PvpTopRankerData> NewTop3 = new List<PvpTopRankerData>();
        // The player's entry is built from the live UserPvpScore, not from any stored ranking
        // entry.
        PvpTopRankerData MyPvpData = new PvpTopRankerData()
        {
            NickName = User.UserNickName,
            PvpScore = User.UserPvpScore,
            UserRanking = 0,
        };

        // The player's entry is merged in only when the lowest considered stored score is at most
        // the player's score. Example: stored A 300, B 250, C 200 with player U at 220. Since 200
        // <= 220, NewTop3 is U 220, A 300, B 250, which sorts to A, B, U.
        if (User.UserPvpTopRankerData[CheckSize - 1].PvpScore <= User.UserPvpScore)
        {
            // 대체
            NewTop3.Add(MyPvpData);
            int j = 0;
            int k = 0;
            // k walks the stored list and j counts the entries taken, stopping at CheckSize - 1.
            // Stored entries carrying the player's nickname are skipped, so the player appears
            // once, with the live score.
            while(j < CheckSize - 1)
            {
                if(User.UserNickName == User.UserPvpTopRankerData[k].NickName)
                {
                    k++;
                }
                else
                {
                    NewTop3.Add(User.UserPvpTopRankerData[k]);
                    k++;
                    j++;
                }
            }

            // 새 Top랭커 Sort
            NewTop3.Sort((x, y) => (y.PvpScore.CompareTo(x.PvpScore)));

            // 셋팅
            for (i = 0; i < NewTop3.Count; i++)
            {
                // NewTop3 is sorted highest score first, so the player lands in the slot their
                // score earns. It holds CheckSize entries.
                LabelRankList[i].text = NewTop3[i].NickName;
                LabelRankScoreList[i].text = NewTop3[i].PvpScore.ToString();
            }
        }
        else
        {
            // When the player scores below the lowest considered entry, the stored list is shown
            // unchanged, up to CheckSize rows.
            for (i = 0; i < CheckSize; i++)
            {
                LabelRankList[i].text = User.UserPvpTopRankerData[i].NickName;
                LabelRankScoreList[i].text = User.UserPvpTopRankerData[i].PvpScore.ToString();
            }
        }



    }

    /**
     * @brief   PVP 승리 보상박스 획득
     * @param   없음.
     * @return  없음.
     */
    public void GetPvpRewardBox()
    {
        // Each box costs 5 trophies. Below that, only a notice is shown and no count, number or
        // trophy total changes.
        if (User.UserPvpInfoData.PvpPoint < 5)
        {
            // 트로피가 없으면 보상을 못받습니다.
            GameObject NoticeObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice CurPopup = NoticeObj.GetComponent<PopupCommonNotice>();
            CurPopup.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            CurPopup.LabelDescript.text = Localization.dictionary["NotTrophies"][User.UserLenguage];
            NoticeObj.transform.parent = this.gameObject.transform;
            NoticeObj.transform.localScale = Vector3.one;
            NoticeObj.transform.localPosition = new Vector3(0, 0, -300);
            return;
        }

        // The box type comes from the reward table entry keyed 4000000 plus PvpRewardNum; for
        // example, PvpRewardNum 7 gives key 4000007. PvpRewardName starts as that type and is
        // replaced only by the upgrade roll in the Normal case.
        string CurPvpRewardBoxType = jAssetBundleMng.MngPvpRewardBoxData.Get(4000000 + User.UserPvpInfoData.PvpRewardNum).PvpRewardBoxType;
        PvpRewardName = CurPvpRewardBoxType;
        GameObject RewardBox = null;


        switch (CurPvpRewardBoxType)
        {
            // 노말 상자를 주기로 한 경우
            case "Normal":
                // A second roll replaces the plain Normal box only when ProbCalculator(1, 100)
                // returns true.
                bool ProbUnderHundred = yGameUtil.Instance.ProbCalculator(1, 100);

                // 노말상자, 레어상자, 유니크상자, 아티팩트 상자 중 1%확률로 뽐기
                if (ProbUnderHundred == true)
                {
                    // Random.Range with int arguments excludes the upper bound, so BombRoll runs
                    // from 0 to 99. Per the branches below, 0 to 69 (70 values) grants a Rare box,
                    // 70 to 98 (29 values) a Unique box, and 99 an Artifact box.
                    int BombRoll = UnityEngine.Random.Range(0, 100);
                    bool NormalBomb = BombRoll < 70;   // 70%
                    bool RareBomb = BombRoll >= 70 && BombRoll < 99;     // 29%
                    bool UniqueBomb = BombRoll >= 99;    // 1%

                    // Artifact 박스에 당첨되면
                    if (UniqueBomb == true)
                    {
                        PvpRewardName = "Artifact";
                        // GameObject.Find returns only active objects. Slots RewardBox1 to
                        // RewardBox4 hold Normal, Rare, Unique and Artifact, matching RewardBoxBtn
                        // indexes 0 to 3.
                        RewardBox = GameObject.Find("RewardBox4");
                        // If the player held none of this box, the slot's icon object is replaced
                        // by the BoxArtifact2 prefab and the matching open button gets the
                        // ui_btn_open10 sprite. If one or more were already held, only the count
                        // changes.
                        if (User.UserHaveRewardBoxCnt.ArtifactBoxCnt <= 0)
                        {
                            // DestroyImmediate removes the old icon at once, before the new one is
                            // parented under the same slot at z -80.
                            DestroyImmediate(RewardBox.GetComponent<RewardBoxIcon>().BoxObj);
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj = Instantiate(Resources.Load("UI/BoxArtifact2")) as GameObject;
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.parent = RewardBox.transform;
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localPosition = new Vector3(0, 0, -80);
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localScale = Vector3.one;

                            RewardBoxSettingMenu CurRewardBoxList = FindObjectOfType<RewardBoxSettingMenu>();
                            CurRewardBoxList.RewardBoxBtn[3].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                        }

                        // The count is raised and then copied to the slot's label and to its
                        // RewardBoxCnt, so the display and the component match UserInfo.
                        User.UserHaveRewardBoxCnt.ArtifactBoxCnt += 1;
                        RewardBox.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.ArtifactBoxCnt.ToString();
                        RewardBox.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.ArtifactBoxCnt;

                    }
                    // Unique 박스에 당첨되면
                    else if (RareBomb == true)
                    {
                        // A BombRoll from 70 to 98 lands here and grants a Unique box, using
                        // RewardBox3 and button index 2.
                        PvpRewardName = "Unique";
                        RewardBox = GameObject.Find("RewardBox3");
                        if (User.UserHaveRewardBoxCnt.UniqueBoxCnt <= 0)
                        {
                            DestroyImmediate(RewardBox.GetComponent<RewardBoxIcon>().BoxObj);
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj = Instantiate(Resources.Load("UI/BoxUnique2")) as GameObject;
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.parent = RewardBox.transform;
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localPosition = new Vector3(0, 0, -80);
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localScale = Vector3.one;

                            RewardBoxSettingMenu CurRewardBoxList = FindObjectOfType<RewardBoxSettingMenu>();
                            CurRewardBoxList.RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                        }

                        User.UserHaveRewardBoxCnt.UniqueBoxCnt += 1;
                        RewardBox.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.UniqueBoxCnt.ToString();
                        RewardBox.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.UniqueBoxCnt;
                    }
                    // Rare 박스에 당첨되면
                    else if (NormalBomb == true)
                    {
                        // A BombRoll below 70 lands here and grants a Rare box, using RewardBox2
                        // and button index 1.
                        PvpRewardName = "Rare";
                        RewardBox = GameObject.Find("RewardBox2");
                        if (User.UserHaveRewardBoxCnt.RareBoxCnt <= 0)
                        {
                            DestroyImmediate(RewardBox.GetComponent<RewardBoxIcon>().BoxObj);
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj = Instantiate(Resources.Load("UI/BoxRare2")) as GameObject;
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.parent = RewardBox.transform;
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localPosition = new Vector3(0, 0, -80);
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localScale = Vector3.one;

                            RewardBoxSettingMenu CurRewardBoxList = FindObjectOfType<RewardBoxSettingMenu>();
                            CurRewardBoxList.RewardBoxBtn[1].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                        }

                        User.UserHaveRewardBoxCnt.RareBoxCnt += 1;
                        RewardBox.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.RareBoxCnt.ToString();
                        RewardBox.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.RareBoxCnt;
                    }
                    // Normal 박스에 당첨되면
                    else
                    {
                        RewardBox = GameObject.Find("RewardBox1");
                        if (User.UserHaveRewardBoxCnt.NormalBoxCnt <= 0)
                        {
                            DestroyImmediate(RewardBox.GetComponent<RewardBoxIcon>().BoxObj);
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj = Instantiate(Resources.Load("UI/BoxNormal2")) as GameObject;
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.parent = RewardBox.transform;
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localPosition = new Vector3(0, 0, -80);
                            RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localScale = Vector3.one;

                            RewardBoxSettingMenu CurRewardBoxList = FindObjectOfType<RewardBoxSettingMenu>();
                            CurRewardBoxList.RewardBoxBtn[0].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                        }

                        User.UserHaveRewardBoxCnt.NormalBoxCnt += 1;
                        RewardBox.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.NormalBoxCnt.ToString();
                        RewardBox.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.NormalBoxCnt;
                    }
                }
                // Normal 박스에 당첨되면
                else
                {
                    // When the upgrade roll fails, the Normal box from the table is granted, using
                    // RewardBox1 and button index 0.
                    RewardBox = GameObject.Find("RewardBox1");
                    if (User.UserHaveRewardBoxCnt.NormalBoxCnt <= 0)
                    {
                        DestroyImmediate(RewardBox.GetComponent<RewardBoxIcon>().BoxObj);
                        RewardBox.GetComponent<RewardBoxIcon>().BoxObj = Instantiate(Resources.Load("UI/BoxNormal2")) as GameObject;
                        RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.parent = RewardBox.transform;
                        RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localPosition = new Vector3(0, 0, -80);
                        RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localScale = Vector3.one;

                        RewardBoxSettingMenu CurRewardBoxList = FindObjectOfType<RewardBoxSettingMenu>();
                        CurRewardBoxList.RewardBoxBtn[0].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                    }

                    User.UserHaveRewardBoxCnt.NormalBoxCnt += 1;
                    RewardBox.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.NormalBoxCnt.ToString();
                    RewardBox.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.NormalBoxCnt;
                }
                break;
            // 레어 상자를 주기로 한 경우
            case "Rare":
                // The table's Rare box gets the same first-box icon swap and count update as
                // above, using RewardBox2 and button index 1.
                RewardBox = GameObject.Find("RewardBox2");
                if (User.UserHaveRewardBoxCnt.RareBoxCnt <= 0)
                {
                    DestroyImmediate(RewardBox.GetComponent<RewardBoxIcon>().BoxObj);
                    RewardBox.GetComponent<RewardBoxIcon>().BoxObj = Instantiate(Resources.Load("UI/BoxRare2")) as GameObject;
                    RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.parent = RewardBox.transform;
                    RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localPosition = new Vector3(0, 0, -80);
                    RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localScale = Vector3.one;

                    RewardBoxSettingMenu CurRewardBoxList = FindObjectOfType<RewardBoxSettingMenu>();
                    CurRewardBoxList.RewardBoxBtn[1].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                }

                User.UserHaveRewardBoxCnt.RareBoxCnt += 1;
                RewardBox.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.RareBoxCnt.ToString();
                RewardBox.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.RareBoxCnt;

                break;

            // 유니크 상자를 주기로 한 경우
            case "Unique":
                // The table's Unique box uses RewardBox3 and button index 2.
                RewardBox = GameObject.Find("RewardBox3");
                if (User.UserHaveRewardBoxCnt.UniqueBoxCnt <= 0)
                {
                    DestroyImmediate(RewardBox.GetComponent<RewardBoxIcon>().BoxObj);
                    RewardBox.GetComponent<RewardBoxIcon>().BoxObj = Instantiate(Resources.Load("UI/BoxUnique2")) as GameObject;
                    RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.parent = RewardBox.transform;
                    RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localPosition = new Vector3(0, 0, -80);
                    RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localScale = Vector3.one;

                    RewardBoxSettingMenu CurRewardBoxList = FindObjectOfType<RewardBoxSettingMenu>();
                    CurRewardBoxList.RewardBoxBtn[2].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                }

                User.UserHaveRewardBoxCnt.UniqueBoxCnt += 1;
                RewardBox.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.UniqueBoxCnt.ToString();
                RewardBox.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.UniqueBoxCnt;

                break;

            // 아티팩트 상자를 주기로 한 경우
            case "Artifact":
                // The table's Artifact box uses RewardBox4 and button index 3.
                RewardBox = GameObject.Find("RewardBox4");
                if (User.UserHaveRewardBoxCnt.ArtifactBoxCnt <= 0)
                {
                    DestroyImmediate(RewardBox.GetComponent<RewardBoxIcon>().BoxObj);
                    RewardBox.GetComponent<RewardBoxIcon>().BoxObj = Instantiate(Resources.Load("UI/BoxArtifact2")) as GameObject;
                    RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.parent = RewardBox.transform;
                    RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localPosition = new Vector3(0, 0, -80);
                    RewardBox.GetComponent<RewardBoxIcon>().BoxObj.transform.localScale = Vector3.one;

                    RewardBoxSettingMenu CurRewardBoxList = FindObjectOfType<RewardBoxSettingMenu>();
                    CurRewardBoxList.RewardBoxBtn[3].GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open10";
                }

                User.UserHaveRewardBoxCnt.ArtifactBoxCnt += 1;
                RewardBox.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.ArtifactBoxCnt.ToString();
                RewardBox.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.ArtifactBoxCnt;

                break;


            // An unrecognised type grants no box. The trophy cost and the counter advance below
            // still apply, and PvpRewardName keeps the unrecognised name.
            default:
                break;
        }

        // 유저 정보에 PVP 포인트 처리하기
        User.UserPvpInfoData.PvpRewardNum++;
        // PvpRewardNum cycles from 1 to 50. For example, 50 becomes 51 and wraps to 1, so the next
        // claim reads key 4000001.
        if (User.UserPvpInfoData.PvpRewardNum > 50) User.UserPvpInfoData.PvpRewardNum = 1;
        // The check at the top guarantees at least 5 trophies, so the total stays non-negative
        // after this deduction.
        User.UserPvpInfoData.PvpPoint -= 5;

        if(User.UserPvpInfoData.PvpPoint < 5)
        {
            BtnGetBoxEffectObj.SetActive(false);
        }

        // The label is refreshed from the reduced total. If that total fell under 5, the box
        // effect was switched off just above.
        LabelTrophy.text = User.UserPvpInfoData.PvpPoint.ToString();

        // Local counts are already changed before this save. ShowPvpReward runs only as the save's
        // success callback. Otherwise DDbDefaultFail is called and the reward popup does not
        // appear.
        Awsddb.DdbSaveUserInfo(ShowPvpReward, Awsddb.DDbDefaultFail, false);
    }

    /**
     * @brief   PVP 승리 보상 팝업 보여주기
     * @param   없음.
     * @return  없음.
     */
    public void ShowPvpReward()
    {
        // This is entered as the save's success callback, so PvpRewardName already holds the box
        // chosen in GetPvpRewardBox.
        User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);

        PopupPvpRewardObj.SetActive(true);
        User.CurrentOpenPopupInPopupActiveFalse = PopupPvpRewardObj;

        PopupPvpRewardObj.GetComponent<PopupPvpReward>().LabelPvpReward.text = this.PvpRewardName;

        // The icons a1 to d1 follow Normal, Rare, Unique and Artifact. Any other name leaves the
        // sprite from the previous display.
        switch (PvpRewardName)
        {
            case "Normal":
                PopupPvpRewardObj.GetComponent<PopupPvpReward>().SpritePvpRewardBox.spriteName = "ui_icon_box_a1";
                break;
            case "Rare":
                PopupPvpRewardObj.GetComponent<PopupPvpReward>().SpritePvpRewardBox.spriteName = "ui_icon_box_b1";
                break;
            case "Unique":
                PopupPvpRewardObj.GetComponent<PopupPvpReward>().SpritePvpRewardBox.spriteName = "ui_icon_box_c1";
                break;
            case "Artifact":
                PopupPvpRewardObj.GetComponent<PopupPvpReward>().SpritePvpRewardBox.spriteName = "ui_icon_box_d1";
                break;
        }
    }

    /**
     * @brief   오버트로피 팝업 닫기
     * @param   없음.
     * @return  없음.
     */
    public void ClosePopupOverTrophy()
    {
        // This only hides the popup. User.CurrentOpenPopupInPopupActiveFalse keeps pointing at it.
        PopupOverTrophyObj.SetActive(false);
    }

    /**
     * @brief   정규 랭킹 보상 정보 팝업 켜기
     * @param   없음.
     * @return  없음.
     */
    public void ShowPopupPvpRankingReward()
    {
        PopupPvpRankingRewardObj.SetActive(true);

        // The popup is recorded in UserInfo like the other nested popups opened here.
        User.CurrentOpenPopupInPopupActiveFalse = PopupPvpRankingRewardObj;
    }

    /**
     * @brief   정규 랭킹 보상 정보 팝업 닫기
     * @param   없음.
     * @return  없음.
     */
    public void ClosePopupPvpRankingReward()
    {
        // As with the over-trophy popup, this only deactivates it and leaves the UserInfo record
        // unchanged.
        PopupPvpRankingRewardObj.SetActive(false);
    }
}
