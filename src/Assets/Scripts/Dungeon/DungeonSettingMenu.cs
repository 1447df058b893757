/*
 * Runs the dungeon menu. On Start it reads the user's challenge dungeon from the wave data, shows
 * that floor's reward preview and hands the data to UserDungeonObj; from there the player can
 * enter the battle scene or spend an action key on a search. A search rolls random rewards from
 * the previous floor's search table, credits them to User, saves through Awsddb and then shows
 * them one at a time in a popup. Keys come back one per KeyCoolTime minutes, measured on the
 * PlayFab server clock and capped at 5 by the regeneration code. FirstInMenuGetDungeonSearchKey
 * does the catch-up on entry and keeps User.IsGetFirstKey false until its save finishes, which
 * keeps Update from polling GetDungeonSearchKey in the meantime. isNetworking blocks a new key
 * request while a search or key save is still running.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Inspector-assigned UI references sit next to User and Awsddb, which Start takes from the DB
/// singleton. Every method here reads or changes that shared User state.
/// </summary>
public class DungeonSettingMenu : MonoBehaviour
{
    /// <summary>
    /// DungeonSearchState moves between these: WAIT when no search start time is saved in
    /// PlayerPrefs, SEARCHING for the first two hours after it, and RECEIVE after that.
    /// </summary>
    public enum SEARCHSTATE
    {
        WAIT = 0, SEARCHING = 1, RECEIVE = 2
    }

    public UserInfo User;

    public AWSDynamoDB Awsddb;
    public yWaveSettingMenu WaveManager;

    /// <summary>
    /// Holds the user's raw challenge code. CreateDungeon shows and loads a clamped copy, so the
    /// two can differ once every floor is cleared.
    /// </summary>
    public int ChanllengeDungeonCode;

    public UILabel LabelDungeonNum;
    public DungeonItem UserDungeonObj;
    public DungeonWaveData DungeonInfo;
    /// <summary>
    /// Minutes per regenerated key. Every key calculation divides or takes a remainder by it, so it
    /// must be positive.
    /// </summary>
    public int KeyCoolTime = 30;
    /// <summary>
    /// Set from PlayerPrefs when DungeonSearchState enters SEARCHING; SearchCompTime is the same
    /// moment plus two hours.
    /// </summary>
    public DateTime SearchTime = new DateTime();
    public DateTime SearchCompTime = new DateTime();
    /// <summary>
    /// Popup entries built hidden by GetSearchRewardComplete. SearchRewardIDX selects the visible
    /// one, and ClickRewardSearchOk clears the list after the last.
    /// </summary>
    public List<GameObject> GetSearchRewardBoxObjList = new List<GameObject>();
    /// <summary>
    /// Rewards rolled by the latest search. It is cleared at the start of each
    /// ClickSearchDungeonBtn and read again when the popup is built after the save.
    /// </summary>
    public List<DungeonReward> GetSearchRewardList = new List<DungeonReward>();

    /// <summary>
    /// Set when battle entry begins and reset only when a popup refuses entry, so extra taps during
    /// the async scene load are ignored.
    /// </summary>
    public bool IsBattleSceneMove;

    public GameObject DungeonRewardView;

    public UILabel LabelSearch;
    public UILabel LabelSearchRestTime;

    public UILabel LabelSoulStone;

    public GameObject PopupSearchRewardNoticeObj;
    public GameObject SearchRewardItemParentObj;

    public UISprite SpriteSearchBtn;

    public GameObject BtnSearchObj;
    public GameObject SpriteRotationTimeObj;

    public UILabel LabelKeyCnt;

    /// <summary>
    /// Compared before every change in DungeonSearchState, so the label and button updates run only
    /// on a transition and not on every call.
    /// </summary>
    public SEARCHSTATE SearchState;

    /// <summary>
    /// Index into GetSearchRewardBoxObjList of the entry now shown; reset to 0 each time the popup
    /// is rebuilt.
    /// </summary>
    public int SearchRewardIDX;

    /// <summary>
    /// Current box model under UserDungeonObj. Each change destroys it immediately and instantiates
    /// a new prefab at the same fixed pose.
    /// </summary>
    public GameObject DungeonBox;

    public bool IsFirst;

    /// <summary>
    /// Key icons. Every refresh hides indices 0 to 4 unconditionally, so the array needs at least
    /// five elements.
    /// </summary>
    public GameObject[] KeyObjList;

    /// <summary>
    /// Update polls key regeneration only while this flag and User.IsGetFirstKey are both true.
    /// </summary>
    public bool IsGetDungeonSearchKey;

    public bool IsMaxKey;

    /// <summary>
    /// Minute value written by the key calculations. GetDungeonSearchKey stores the minutes left
    /// until the next key, FirstInMenuGetDungeonSearchKey stores minutes already elapsed toward it,
    /// and other branches write 0 or KeyCoolTime.
    /// </summary>
    public int RestMiutesInDungeon;

    private bool isStop;
    /// <summary>
    /// True from the start of a key request or a search until its save callback runs.
    /// GetDungeonSearchKey does nothing while it is set.
    /// </summary>
    private bool isNetworking;
    /// <summary>
    /// Cleared by CompleteReviceTime together with isNetworking.
    /// </summary>
    private bool isTimeOver;
    /// <summary>
    /// Counts key requests that GetDungeonSearchKey has started.
    /// </summary>
    private int keyGetCount;
    /// <summary>
    /// Trace text that GetDungeonSearchKey builds up and writes into the LabelDungeonTest label
    /// when that object exists.
    /// </summary>
    private string keyLog = ", NoGet";
    private string rst = ", No RST";

    /// <summary>
    /// User must be assigned before CreateDungeon, which reads the challenge code and the preview
    /// data from it.
    /// </summary>
    void Start()
    {
        User = DB.Instance.USER;
        Awsddb = DB.Instance.AWSDDB;

        CreateDungeon();
    }

    /// <summary>
    /// Runs every frame. GetDungeonSearchKey returns early at five or more keys, during a request,
    /// or before the next key time, but it still looks up the diagnostics label each time.
    /// </summary>
    void Update()
    {
        if(IsGetDungeonSearchKey && User.IsGetFirstKey)
        {
            GetDungeonSearchKey();
        }
    }

    // Awake 가 아직 완료되지 않았을때 호출되는 경우가 있다. 해서 Start 로

    // 생성 끝낸거는 UsreDungeon 으로 넘김
    public void CreateDungeon()
    {
        // Loads the wave data for the user's challenge floor and builds the reward preview under
        // DungeonRewardView. Dungeon codes are 9000000 plus the floor number.
        ChanllengeDungeonCode = User.UserChallengeDungeonCode;
        int _ChallengeCode = 0;

        // Clamps the code to the last floor in the table. For example, with 50 entries a code of
        // 9000060 becomes 9000050, so Get receives a code the table can serve.
        if (User.UserChallengeDungeonCode >= jAssetBundleMng.MngDungeonWaveData.m_Data.Count + 9000000)
        {
            _ChallengeCode = jAssetBundleMng.MngDungeonWaveData.m_Data.Count + 9000000;
        }
        else
        {
            _ChallengeCode = ChanllengeDungeonCode;
        }

        // Test mode reads the same code from the table's test set through GetTest.
        if (DB.Instance.MyTestMode == TESTMODE.TESTON)
        {
            DungeonInfo = jAssetBundleMng.MngDungeonWaveData.GetTest(_ChallengeCode);
        }
        else
        {
            DungeonInfo = jAssetBundleMng.MngDungeonWaveData.Get(_ChallengeCode);
        }

        // UserDungeonObj receives the loaded data and the clamped code; the monster list below is
        // built after that.
        UserDungeonObj.DungeonInfo = DungeonInfo;
        UserDungeonObj.DungeonCode = _ChallengeCode;

        // The floor number is the clamped code minus 9000000, so 9000003 shows "Dungeon 3 floor".
        LabelDungeonNum.text = "Dungeon " + (_ChallengeCode - 9000000).ToString() + " floor";

        // 해당 던전에 몬스터 리스트 만들어 짐
        UserDungeonObj.CreateDungeonMonsterList();

        // Creates one preview object per reward whose RewardType matches a known string and skips
        // any other type. RewardItem is a monster code for "Monster" and an amount for every other
        // type.
        DungeonRewardList _DungeonRewardList = DungeonInfo.DungeonRewardDataList;
        List<GameObject> _RewardGetRewardObjList = new List<GameObject>();
        for (int i = 0; i < _DungeonRewardList.RewardList.Count; i++)
        {
            if (_DungeonRewardList.RewardList[i].RewardType == "Monster")
            {
                // Monster rewards use a RewardUnitIcon. Grade and cost are hidden and the sprite
                // name is the monster's image name plus "_icon".
                GameObject _UnitIcon = (GameObject)GameObject.Instantiate(Resources.Load("UI/RewardUnitIcon"));
                _UnitIcon.transform.parent = DungeonRewardView.transform;
                _UnitIcon.transform.localPosition = new Vector3(-38, 64, 0);
                _UnitIcon.transform.localScale = new Vector3(1.13f, 1.13f, 1f);

                RewardUnitIcon _RewardUnitIcon = _UnitIcon.GetComponent<RewardUnitIcon>();
                MonsterData _UnitInfo = jAssetBundleMng.MngMonsterData.Get(_DungeonRewardList.RewardList[i].RewardItem);

                _RewardUnitIcon.MyIcon.spriteName = _UnitInfo.MonsterImgName + "_icon";
                _RewardUnitIcon.MyGrade.enabled = false;
                _RewardUnitIcon.MyCostLabel.enabled = false;
                _RewardGetRewardObjList.Add(_UnitIcon);
            }
            else if (_DungeonRewardList.RewardList[i].RewardType == "Gold")
            {
                // Gold, Diamond, SoulStone and the four box types show a sprite icon at full scale
                // at y 30.
                GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                _PropertyObj.transform.parent = DungeonRewardView.transform;
                _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
                _PropertyObj.transform.localScale = new Vector3(1f, 1f, 1f);

                PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                _Property.SpriteRewardType.spriteName = "ui_icon_gold";
                _Property.LabelReward.text = _DungeonRewardList.RewardList[i].RewardItem.ToString();

                _RewardGetRewardObjList.Add(_PropertyObj);
            }
            else if (_DungeonRewardList.RewardList[i].RewardType == "Mine")
            {
                // Mine, Wood, Gas and ActionKey show a fixed text label instead of a sprite, at
                // 0.6 scale and y 40.
                GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                _PropertyObj.transform.parent = DungeonRewardView.transform;
                _PropertyObj.transform.localPosition = new Vector3(0, 40, 0);
                _PropertyObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

                PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                _Property.LabelRewardType.text = "광석";
                _Property.LabelReward.text = _DungeonRewardList.RewardList[i].RewardItem.ToString();

                _RewardGetRewardObjList.Add(_PropertyObj);
            }
            else if (_DungeonRewardList.RewardList[i].RewardType == "Wood")
            {
                GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                _PropertyObj.transform.parent = DungeonRewardView.transform;
                _PropertyObj.transform.localPosition = new Vector3(0, 40, 0);
                _PropertyObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

                PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                _Property.LabelRewardType.text = "목재";
                _Property.LabelReward.text = _DungeonRewardList.RewardList[i].RewardItem.ToString();

                _RewardGetRewardObjList.Add(_PropertyObj);
            }
            else if (_DungeonRewardList.RewardList[i].RewardType == "Gas")
            {
                GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                _PropertyObj.transform.parent = DungeonRewardView.transform;
                _PropertyObj.transform.localPosition = new Vector3(0, 40, 0);
                _PropertyObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

                PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                _Property.LabelRewardType.text = "가스";
                _Property.LabelReward.text = _DungeonRewardList.RewardList[i].RewardItem.ToString();

                _RewardGetRewardObjList.Add(_PropertyObj);
            }
            else if (_DungeonRewardList.RewardList[i].RewardType == "Diamond")
            {
                GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                _PropertyObj.transform.parent = DungeonRewardView.transform;
                _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
                _PropertyObj.transform.localScale = new Vector3(1, 1, 1);

                PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                _Property.SpriteRewardType.spriteName = "ui_icon_diamond";
                _Property.LabelReward.text = _DungeonRewardList.RewardList[i].RewardItem.ToString();

                _RewardGetRewardObjList.Add(_PropertyObj);
            }
            else if (_DungeonRewardList.RewardList[i].RewardType == "SoulStone")
            {
                GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                _PropertyObj.transform.parent = DungeonRewardView.transform;
                _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
                _PropertyObj.transform.localScale = new Vector3(1f, 1f, 1f);

                PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                _Property.SpriteRewardType.spriteName = "ui_icon_soulstone";
                _Property.LabelReward.text = _DungeonRewardList.RewardList[i].RewardItem.ToString();

                _RewardGetRewardObjList.Add(_PropertyObj);
            }
            else if (_DungeonRewardList.RewardList[i].RewardType == "ActionKey")
            {
                GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                _PropertyObj.transform.parent = DungeonRewardView.transform;
                _PropertyObj.transform.localPosition = new Vector3(0, 40, 0);
                _PropertyObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

                PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                _Property.LabelRewardType.text = "열쇠";
                _Property.LabelReward.text = _DungeonRewardList.RewardList[i].RewardItem.ToString();

                _RewardGetRewardObjList.Add(_PropertyObj);
            }
            else if (_DungeonRewardList.RewardList[i].RewardType == "NormalBox")
            {
                GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                _PropertyObj.transform.parent = DungeonRewardView.transform;
                _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
                _PropertyObj.transform.localScale = new Vector3(1, 1, 1);

                PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                _Property.SpriteRewardType.spriteName = "ui_icon_box_a";
                _Property.LabelReward.text = _DungeonRewardList.RewardList[i].RewardItem.ToString();

                _RewardGetRewardObjList.Add(_PropertyObj);
            }
            else if (_DungeonRewardList.RewardList[i].RewardType == "RareBox")
            {
                GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                _PropertyObj.transform.parent = DungeonRewardView.transform;
                _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
                _PropertyObj.transform.localScale = new Vector3(1, 1, 1);

                PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                _Property.SpriteRewardType.spriteName = "ui_icon_box_b";
                _Property.LabelReward.text = _DungeonRewardList.RewardList[i].RewardItem.ToString();

                _RewardGetRewardObjList.Add(_PropertyObj);
            }
            else if (_DungeonRewardList.RewardList[i].RewardType == "UniqueBox")
            {
                GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                _PropertyObj.transform.parent = DungeonRewardView.transform;
                _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
                _PropertyObj.transform.localScale = new Vector3(1, 1, 1);

                PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                _Property.SpriteRewardType.spriteName = "ui_icon_box_c";
                _Property.LabelReward.text = _DungeonRewardList.RewardList[i].RewardItem.ToString();

                _RewardGetRewardObjList.Add(_PropertyObj);
            }
            else if (_DungeonRewardList.RewardList[i].RewardType == "ArtifactBox")
            {
                GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                _PropertyObj.transform.parent = DungeonRewardView.transform;
                _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
                _PropertyObj.transform.localScale = new Vector3(1, 1, 1);

                PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                _Property.SpriteRewardType.spriteName = "ui_icon_box_d";
                _Property.LabelReward.text = _DungeonRewardList.RewardList[i].RewardItem.ToString();

                _RewardGetRewardObjList.Add(_PropertyObj);
            }
        }

        // Spreads the objects sideways. With two they move to -110 and +110. With three the outer
        // ones move to -170 and +170 and the middle stays, and any other count keeps the prefab
        // positions.
        if (_RewardGetRewardObjList.Count == 2)
        {
            _RewardGetRewardObjList[0].transform.localPosition += new Vector3(-110, 0, 0);
            _RewardGetRewardObjList[1].transform.localPosition += new Vector3(110, 0, 0);
        }
        else if (_RewardGetRewardObjList.Count == 3)
        {
            _RewardGetRewardObjList[0].transform.localPosition += new Vector3(-170, 0, 0);
            _RewardGetRewardObjList[2].transform.localPosition += new Vector3(170, 0, 0);
        }
    }

    // 이 던전으로 들어감
    public void GoBattleSceneForDungeon()
    {
        // Checks that the user has monster slots and floors left, then puts the loaded dungeon
        // into User and loads the battle scene. It depends on DungeonInfo having been set by
        // CreateDungeon, and it also returns at once while the user's server state is SERVERTIME.
        if (IsBattleSceneMove || User.ServerState == UserInfo.SERVERSTATE.SERVERTIME )
            return;

        IsBattleSceneMove = true;

        // Counts the "Monster" rewards this floor can grant, because each one takes a slot when
        // the battle is won.
        DungeonRewardList _DungeonRewardList = DungeonInfo.DungeonRewardDataList;
        int _UnitRewardCount = 0;

        // 던전에 Unit 이 보상일때 갯수
        for (int i = 0; i < _DungeonRewardList.RewardList.Count; i++)
        {
            if (_DungeonRewardList.RewardList[i].RewardType == "Monster")
            {
                _UnitRewardCount += 1;
            }
        }

        // Refuses entry if the rewards could overflow the roster. With 48 owned, 2 monster rewards
        // and a maximum of 49, 50 > 49 shows NotEnoughSlot and clears the move flag so the player
        // can try again.
        if ((User.UserHaveMonsterList.MonsterList.Count + _UnitRewardCount) > User.UserHaveProperty.UserMaxMonCnt)
        {
            GameObject _PopupNoticeObj = (GameObject)(GameObject.Instantiate(Resources.Load("UI/PopupCommonNotice")));
            PopupCommonNotice _PopupCommonNotice = _PopupNoticeObj.GetComponent<PopupCommonNotice>();
            _PopupCommonNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            _PopupCommonNotice.LabelDescript.text = Localization.dictionary["NotEnoughSlot"][User.UserLenguage];
            _PopupNoticeObj.transform.parent = this.gameObject.transform;
            _PopupNoticeObj.transform.localScale = Vector3.one;
            _PopupNoticeObj.transform.localPosition = new Vector3(0, 0, -300);
            IsBattleSceneMove = false;
            return;
        }

        // Strictly greater than the last floor's code shows AllClear; a code equal to that value
        // still enters the last floor.
        if(User.UserChallengeDungeonCode > jAssetBundleMng.MngDungeonWaveData.m_Data.Count + 9000000)
        {
            GameObject _PopupNoticeObj = (GameObject)(GameObject.Instantiate(Resources.Load("UI/PopupCommonNotice")));
            PopupCommonNotice _PopupCommonNotice = _PopupNoticeObj.GetComponent<PopupCommonNotice>();
            _PopupCommonNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            _PopupCommonNotice.LabelDescript.text = Localization.dictionary["AllClear"][User.UserLenguage];
            _PopupNoticeObj.transform.parent = this.gameObject.transform;
            _PopupNoticeObj.transform.localScale = Vector3.one;
            _PopupNoticeObj.transform.localPosition = new Vector3(0, 0, -300);
            IsBattleSceneMove = false;
            return;
        }

        // The battle scene reads the battle kind, the wave decks and the dungeon info from User,
        // so they are set before the scene load starts.
        User.UserBattleKind = BATTLEKIND.DUNGEON;


        User.DungeonWaveDeckList = DungeonInfo.DungeonWaveDeckList;
        User.UserDungeonInfo = DungeonInfo;


        // The enemy name uses the deck code minus 9000000, for example 9000012 gives "Dungeon 12
        // F".
        User.EnemyNickName = "Dungeon " + (User.UserDungeonInfo.DungeonWaveDeckCode - 9000000).ToString() + " F";
        GoWaveBattleScene();
    }


    /// <summary>
    /// Switches to normal play mode, shows the loading overlay, stops the background music and
    /// starts loading "Battle" asynchronously; this menu keeps running until the load completes.
    /// </summary>
    public void GoWaveBattleScene()
    {
        DB.Instance.MyPlayMode = PLAYMODE.NORMAL;

        User.LoadContentsObj.GetComponent<LoadingContents>().OnLoading();
        SOUND.Instance.StopBGM();
        Application.LoadLevelAsync("Battle");
    }

    /// <summary>
    /// Spends one action key to roll one to three rewards from the search table of the floor before
    /// the current challenge. It credits them to User at once, saves, and shows the popup after the
    /// save.
    /// </summary>
    public void ClickSearchDungeonBtn()
    {
        GetSearchRewardList.Clear();

        // The search reads the table at code minus 1, so at the first challenge floor (9000001)
        // there is no earlier floor, and a ClearStage1 notice is shown instead.
        if (User.UserChallengeDungeonCode == 9000001) 
        {
            GameObject _PopupNoticeObj = (GameObject)(GameObject.Instantiate(Resources.Load("UI/PopupCommonNotice")));
            PopupCommonNotice _PopupCommonNotice = _PopupNoticeObj.GetComponent<PopupCommonNotice>();
            _PopupCommonNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            _PopupCommonNotice.LabelDescript.text = Localization.dictionary["ClearStage1"][User.UserLenguage];
            _PopupNoticeObj.transform.parent = this.gameObject.transform;
            _PopupNoticeObj.transform.localScale = Vector3.one;
            _PopupNoticeObj.transform.localPosition = new Vector3(0, 0, -300);
            return;
        }

        // Needs at least one key; at zero or below it shows NeedKey and changes nothing.
        if (User.UserHaveProperty.UserActionKey <= 0)
        {
            GameObject _PopupNoticeObj = (GameObject)(GameObject.Instantiate(Resources.Load("UI/PopupCommonNotice")));
            PopupCommonNotice _PopupCommonNotice = _PopupNoticeObj.GetComponent<PopupCommonNotice>();
            _PopupCommonNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            _PopupCommonNotice.LabelDescript.text = Localization.dictionary["NeedKey"][User.UserLenguage];
            _PopupNoticeObj.transform.parent = this.gameObject.transform;
            _PopupNoticeObj.transform.localScale = Vector3.one;
            _PopupNoticeObj.transform.localPosition = new Vector3(0, 0, -300);
            return;
        }


        // Swaps in the opening box model (BoxDungeon3); the Invoke further down puts the normal
        // model back after two seconds.
        DestroyImmediate (DungeonBox);
        DungeonBox = (GameObject)(GameObject.Instantiate(Resources.Load("UI/BoxDungeon3")));
        DungeonBox.transform.parent = UserDungeonObj.transform;
        DungeonBox.transform.localScale = Vector3.one;
        DungeonBox.transform.localPosition = new Vector3(177f, -495f, -200f);
        DungeonBox.transform.localRotation = Quaternion.Euler(10, -170, 0 );

        GameObject _GetBoxObj = null;

        // 1개는 무조건
        DungeonRewardList _DungeonSearchRewardList = new DungeonRewardList();

        // Test mode uses GetTest, otherwise Get, both for the previous floor's code.
        if(DB.Instance.MyTestMode == TESTMODE.TESTON)
        {
            _DungeonSearchRewardList = jAssetBundleMng.MngDungeonWaveData.GetTest(User.UserChallengeDungeonCode - 1).DungeonSearchRewardDataList;
        }else
        {
            _DungeonSearchRewardList = jAssetBundleMng.MngDungeonWaveData.Get(User.UserChallengeDungeonCode - 1).DungeonSearchRewardDataList;
        }


        // Wraps the list returned by COMMON.CopyList in a new DungeonRewardList, so the Remove
        // calls below act on that list.
        _DungeonSearchRewardList = new DungeonRewardList() { RewardList = COMMON.CopyList<DungeonReward>(_DungeonSearchRewardList.RewardList) };
        int _RewardCount = _DungeonSearchRewardList.RewardList.Count;
        // With two entries the first pick is random and the second can only be the other entry.
        if (_RewardCount == 2)
        {
            int _One = UnityEngine.Random.Range(0, _RewardCount);
            GetSearchRewardList.Add(_DungeonSearchRewardList.RewardList[_One]);

            // 2개 일때는 두번째에 확률도 2개 일수 밖에 없다 그래서 _Second 값만 구한다
            int _Second = 0;
            // _Second is the index not picked: 1 when _One is 0, otherwise 0.
            if(_One == 0)
            {
                _Second = 1;
            }

            // A second reward is added only when ProbCalculator(10, 100) returns true.
            if (yGameUtil.Instance.ProbCalculator(10, 100))
            {
                GetSearchRewardList.Add(_DungeonSearchRewardList.RewardList[_Second]);
            }

        }else if(_RewardCount > 2)
        {
            // With more than two entries, each pick is removed before the next draw, so no entry
            // is granted twice. With 4 entries the first draw is from 0 to 3, the second from 0 to
            // 2 and the third from 0 to 1, because Random.Range with ints excludes the upper
            // bound.
            int _One = UnityEngine.Random.Range(0, _RewardCount);
            GetSearchRewardList.Add(_DungeonSearchRewardList.RewardList[_One]);
            _DungeonSearchRewardList.RewardList.Remove(_DungeonSearchRewardList.RewardList[_One]);

            if (yGameUtil.Instance.ProbCalculator(10, 100))
            {
                int _Second = UnityEngine.Random.Range(0, _RewardCount - 1);
                GetSearchRewardList.Add(_DungeonSearchRewardList.RewardList[_Second]);
                _DungeonSearchRewardList.RewardList.Remove(_DungeonSearchRewardList.RewardList[_Second]);

                // A third reward needs a second passing roll, nested inside the first, so it can
                // only follow a second reward.
                if (yGameUtil.Instance.ProbCalculator(10, 100))
                {
                    int _Third = UnityEngine.Random.Range(0, _RewardCount - 2);
                    GetSearchRewardList.Add(_DungeonSearchRewardList.RewardList[_Third]);
                }
            }
        }
        else
        {
            // Exactly one entry is always granted; an empty table would make this index out of
            // range.
            GetSearchRewardList.Add(_DungeonSearchRewardList.RewardList[0]);
        }

        // Credits each rolled reward to the user's totals and refreshes the matching labels;
        // RewardItem is an amount everywhere except for Monster.
        for (int i = 0; i < GetSearchRewardList.Count; i ++)
        {
            switch (GetSearchRewardList[i].RewardType)
            {
                case "Monster":
                    {
                        // The counter goes up before use, so each new monster's unique number is
                        // the user's id followed by a fresh counter value.
                        User.UserMonsterUniqueNumCnt += 1;
                        
                        HaveMonster _Monster = new HaveMonster();
                        _Monster.MonsterCode = GetSearchRewardList[i].RewardItem;
                        _Monster.MonsterLv = 1;
                        _Monster.MonsterRank = COMMON.GetMonsterRank();
                        _Monster.MonsterUniqueNum = User.UserGoogleId + User.UserMonsterUniqueNumCnt.ToString();
                        User.UserHaveMonsterList.MonsterList.Add(_Monster);
                        User.GettedMonsterListAdd(_Monster.MonsterCode);
                        // WaveManager.AddRestUnits receives the new monster together with the
                        // roster list above.
                        WaveManager.AddRestUnits(_Monster);
                    }
                    break;

                case "Gold":
                    {
                        // Gold, Diamond and SoulStone also update WaveManager's labels so the
                        // totals shown on screen match.
                        User.UserHaveProperty.UserGold += GetSearchRewardList[i].RewardItem;
                        WaveManager.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
                    }
                    break;
                case "Mine":
                    {
                        // Mine, Wood and Gas change only the stored totals; this menu has no label
                        // for them.
                        User.UserHaveProperty.UserMine += GetSearchRewardList[i].RewardItem;
                    }
                    break;
                case "Wood":
                    {
                        User.UserHaveProperty.UserWood += GetSearchRewardList[i].RewardItem;
                    }
                    break;
                case "Gas":
                    {
                        User.UserHaveProperty.UserGas += GetSearchRewardList[i].RewardItem;
                    }
                    break;
                case "Diamond":
                    {
                        User.UserHaveProperty.UserDiamond += GetSearchRewardList[i].RewardItem;
                        WaveManager.LabelDiamond.text  = User.UserHaveProperty.UserDiamond.ToString();
                    }
                    break;
                case "SoulStone":
                    {
                        User.UserHaveProperty.UserSoulStone += GetSearchRewardList[i].RewardItem;
                        WaveManager.LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();
                    }
                    break;
                case "ActionKey":
                    {
                        // Search rewards can raise the key count to 30 at most; the timed
                        // regeneration below stops adding keys at 5.
                        User.UserHaveProperty.UserActionKey += GetSearchRewardList[i].RewardItem;
                        if (User.UserHaveProperty.UserActionKey > 30)
                            User.UserHaveProperty.UserActionKey = 30;
                    }
                    break;
                case "NormalBox":
                     {
                        // Each box type updates the RewardBoxIcon on a scene object found by name
                        // (RewardBox1 to RewardBox4). Find returns null when that object is
                        // missing, and the next call then fails.
                        User.UserHaveRewardBoxCnt.NormalBoxCnt += GetSearchRewardList[i].RewardItem;
                        _GetBoxObj = GameObject.Find("RewardBox1");
                        _GetBoxObj.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.NormalBoxCnt.ToString();
                        _GetBoxObj.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.NormalBoxCnt;
                    }
                     break;
                case "RareBox":
                     {
                        User.UserHaveRewardBoxCnt.RareBoxCnt += GetSearchRewardList[i].RewardItem;
                        _GetBoxObj = GameObject.Find("RewardBox2");
                        _GetBoxObj.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.RareBoxCnt.ToString();
                        _GetBoxObj.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.RareBoxCnt;
                     }
                     break;
                case "UniqueBox":
                     {
                        User.UserHaveRewardBoxCnt.UniqueBoxCnt += GetSearchRewardList[i].RewardItem;
                        _GetBoxObj = GameObject.Find("RewardBox3");
                        _GetBoxObj.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.UniqueBoxCnt.ToString();
                        _GetBoxObj.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.UniqueBoxCnt;
                     }
                     break;
                case "ArtifactBox":
                     {
                        User.UserHaveRewardBoxCnt.ArtifactBoxCnt += GetSearchRewardList[i].RewardItem;
                        _GetBoxObj =  GameObject.Find("RewardBox4");
                        _GetBoxObj.GetComponent<RewardBoxIcon>().LabelRewardBoxCnt.text = User.UserHaveRewardBoxCnt.ArtifactBoxCnt.ToString();
                        _GetBoxObj.GetComponent<RewardBoxIcon>().RewardBoxCnt = User.UserHaveRewardBoxCnt.ArtifactBoxCnt;
                     }
                     break;

            }
        }

        // Blocks GetDungeonSearchKey until GetSearchRewardComplete clears the flag, so a timed key
        // grant cannot save over the search.
        isNetworking = true;
        Invoke("ChageDungeonBoxImgUsually", 2f);

        // At five or more keys the regeneration clock is stopped, so going from 5 to 4 has to
        // restart it from server time in GetSearchRewardCompleteMaxkey. Below five the clock is
        // already running, and the key is spent and saved straight away.
        if (User.UserHaveProperty.UserActionKey >= 5)
        {
            User.UserHaveProperty.UserActionKey -= 1;
            LabelKeyCnt.text = User.UserHaveProperty.UserActionKey.ToString();

            // Hides all five key icons, then shows one per remaining key, limited by the array
            // length. With 3 keys, icons 0 to 2 are visible.
            for (int i = 0; i < 5; i++)
            {
                KeyObjList[i].SetActive(false);
            }

            for (int i = 0; i < User.UserHaveProperty.UserActionKey && i < KeyObjList.Length; i++)
            {
                KeyObjList[i].SetActive(true);
            }

            GetSearchRewardCompleteMaxkey();
        }
        else
        {
            User.UserHaveProperty.UserActionKey -= 1;
            LabelKeyCnt.text = User.UserHaveProperty.UserActionKey.ToString();

            for (int i = 0; i < 5; i++)
            {
                KeyObjList[i].SetActive(false);
            }

            for (int i = 0; i < User.UserHaveProperty.UserActionKey && i < KeyObjList.Length; i++)
            {
                KeyObjList[i].SetActive(true);
            }

            // Saves the rewards and the spent key; GetSearchRewardComplete runs when the save
            // succeeds.
            Awsddb.DdbSaveUserInfo(GetSearchRewardComplete, Awsddb.DDbDefaultFail, false);
        }
    }

    /// <summary>
    /// Restarts key regeneration from the server clock after a search spent a key from a full
    /// stock. The last-get time becomes server now, the next key is due KeyCoolTime minutes from
    /// local now, and then it saves.
    /// </summary>
    public void GetSearchRewardCompleteMaxkey()
    {
        var requestTime = new PlayFab.ClientModels.GetTimeRequest();
        PlayFab.PlayFabClientAPI.GetTime(requestTime, resultTime =>
        {
            User.UserCurrentSeverTime = resultTime.Time;
            User.UserHaveProperty.UserActionKeyLastGetTime = User.UserCurrentSeverTime.ToString();
            User.NextGetKeyTimeDungeonMenu = System.DateTime.Now.AddMinutes(KeyCoolTime);
            RestMiutesInDungeon = 0;


            Awsddb.DdbSaveUserInfo(GetSearchRewardComplete, Awsddb.DDbDefaultFail, false);
        },
        errorTime =>
        {
            // When the time request fails it saves anyway, so the rewards are stored even though
            // the key timer keeps its old values.
            Awsddb.DdbSaveUserInfo(GetSearchRewardComplete, Awsddb.DDbDefaultFail, false);
        });
    }

    /// <summary>
    /// Runs after the search save. It releases the server state and isNetworking, builds one hidden
    /// popup entry per displayable reward, and shows the first.
    /// </summary>
    public void GetSearchRewardComplete()
    {

        User.ChangeServerState(UserInfo.SERVERSTATE.NONE);
        isNetworking = false;

        PopupSearchRewardNoticeObj.SetActive(true);

        // 보상 보여주는 창에 수집한 보상 만들기
        for (int i = 0; i < GetSearchRewardList.Count; i++)
        {
            // Only Monster, Gold, Diamond, SoulStone and the four box types get popup entries.
            // Mine, Wood, Gas and ActionKey were credited in ClickSearchDungeonBtn but have no
            // case here.
            switch (GetSearchRewardList[i].RewardType)
            {
                case "Monster":
                    {
                        // Same icon setup as the preview, parented under SearchRewardItemParentObj
                        // at (-38, 77).
                        GameObject _UnitIcon = (GameObject)GameObject.Instantiate(Resources.Load("UI/RewardUnitIcon"));
                        _UnitIcon.transform.parent = SearchRewardItemParentObj.transform;
                        _UnitIcon.transform.localPosition = new Vector3(-38 , 77, 0);
                        _UnitIcon.transform.localScale = new Vector3(1.13f, 1.13f, 1f);

                        RewardUnitIcon _RewardUnitIcon = _UnitIcon.GetComponent<RewardUnitIcon>();

                        MonsterData _UnitInfo = jAssetBundleMng.MngMonsterData.Get(GetSearchRewardList[i].RewardItem);
                        _RewardUnitIcon.MyIcon.spriteName = _UnitInfo.MonsterImgName + "_icon";
                        _RewardUnitIcon.MyGrade.enabled = false;
                        _RewardUnitIcon.MyCostLabel.enabled = false;
                        // Entries are created inactive so that ShowGetSearchRewardBox and
                        // ClickRewardSearchOk can show them one at a time.
                        _UnitIcon.SetActive(false);
                        GetSearchRewardBoxObjList.Add(_UnitIcon);
                    }
                    break;

                case "Gold":
                    {
                        GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                        _PropertyObj.transform.parent = SearchRewardItemParentObj.transform;
                        _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
                        _PropertyObj.transform.localScale = new Vector3(1, 1, 1);
                        

                        PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                        _Property.SpriteRewardType.spriteName = "ui_icon_gold";
                        _Property.LabelReward.text = GetSearchRewardList[i].RewardItem.ToString();

                        _PropertyObj.SetActive(false);
                        GetSearchRewardBoxObjList.Add(_PropertyObj);
                    }
                    break;
                case "Diamond":
                    {
                        GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                        _PropertyObj.transform.parent = SearchRewardItemParentObj.transform;
                        _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
                        _PropertyObj.transform.localScale = new Vector3(1, 1, 1);
                        
                        PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                        _Property.SpriteRewardType.spriteName = "ui_icon_diamond";
                        _Property.LabelReward.text = GetSearchRewardList[i].RewardItem.ToString();

                        _PropertyObj.SetActive(false);
                        GetSearchRewardBoxObjList.Add(_PropertyObj);
                    }
                    break;
                case "SoulStone":
                    {
                        GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                        _PropertyObj.transform.parent = SearchRewardItemParentObj.transform;
                        _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
                        _PropertyObj.transform.localScale = new Vector3(1, 1, 1);

                        PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                        _Property.SpriteRewardType.spriteName = "ui_icon_soulstone";
                        _Property.LabelReward.text = GetSearchRewardList[i].RewardItem.ToString();
                        _PropertyObj.SetActive(false);
                        GetSearchRewardBoxObjList.Add(_PropertyObj);
                    }
                    break;
                case "NormalBox":
                    {
                        GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                        _PropertyObj.transform.parent = SearchRewardItemParentObj.transform;
                        _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
                        _PropertyObj.transform.localScale = new Vector3(1, 1, 1);

                        PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                        _Property.SpriteRewardType.spriteName = "ui_icon_box_a";
                        _Property.LabelReward.text = GetSearchRewardList[i].RewardItem.ToString();
                        _PropertyObj.SetActive(false);
                        GetSearchRewardBoxObjList.Add(_PropertyObj);
                    }
                    break;
                case "RareBox":
                    {
                        GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                        _PropertyObj.transform.parent = SearchRewardItemParentObj.transform;
                        _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
                        _PropertyObj.transform.localScale = new Vector3(1, 1, 1);

                        PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                        _Property.SpriteRewardType.spriteName = "ui_icon_box_b";
                        _Property.LabelReward.text = GetSearchRewardList[i].RewardItem.ToString();
                        _PropertyObj.SetActive(false);
                        GetSearchRewardBoxObjList.Add(_PropertyObj);
                    }
                    break;
                case "UniqueBox":
                    {
                        GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                        _PropertyObj.transform.parent = SearchRewardItemParentObj.transform;
                        _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
                        _PropertyObj.transform.localScale = new Vector3(1, 1, 1);

                        PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                        _Property.SpriteRewardType.spriteName = "ui_icon_box_c";
                        _Property.LabelReward.text = GetSearchRewardList[i].RewardItem.ToString();
                        _PropertyObj.SetActive(false);
                        GetSearchRewardBoxObjList.Add(_PropertyObj);
                    }
                    break;
                case "ArtifactBox":
                    {
                        GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
                        _PropertyObj.transform.parent = SearchRewardItemParentObj.transform;
                        _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
                        _PropertyObj.transform.localScale = new Vector3(1, 1, 1);

                        PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
                        _Property.SpriteRewardType.spriteName = "ui_icon_box_d";
                        _Property.LabelReward.text = GetSearchRewardList[i].RewardItem.ToString();
                        _PropertyObj.SetActive(false);
                        GetSearchRewardBoxObjList.Add(_PropertyObj);
                    }
                    break;
            }
        }


        // If every rolled reward was a type without an entry, the popup closes at once, because
        // ShowGetSearchRewardBox would index an empty list.
        SearchRewardIDX = 0;
        if (GetSearchRewardBoxObjList.Count == 0)
        {
            PopupSearchRewardNoticeObj.SetActive(false);
            return;
        }
        ShowGetSearchRewardBox();
    }

    /// <summary>
    /// Activates the entry at SearchRewardIDX; callers keep the index within the list.
    /// </summary>
    public void ShowGetSearchRewardBox()
    {
        GetSearchRewardBoxObjList[SearchRewardIDX].SetActive(true);
    }

    /// <summary>
    /// Confirm button: hides the current entry and shows the next. After the last entry it clears
    /// the list, destroys the created objects and closes the popup.
    /// </summary>
    public void ClickRewardSearchOk()
    {
        GetSearchRewardBoxObjList[SearchRewardIDX].SetActive(false);
        SearchRewardIDX += 1;

        if (SearchRewardIDX < GetSearchRewardBoxObjList.Count)
        {
            ShowGetSearchRewardBox();
        }
        else
        {
            GetSearchRewardBoxObjList.Clear();

            // Destroys every child of the parent object, not only the entries in the list. Destroy
            // takes effect at the end of the frame.
            foreach (Transform _Transform in SearchRewardItemParentObj.transform)
            {
                Destroy(_Transform.gameObject);
            }

            PopupSearchRewardNoticeObj.SetActive(false);
        }
    }

    /// <summary>
    /// Works out the timed search state from the start time saved under the PlayerPrefs key
    /// "SearchDungeonTime" and updates the search button to match. A missing key returns the
    /// default "SearchWait", which means WAIT.
    /// </summary>
    public void DungeonSearchState()
    {
        DateTime CurrTime = DateTime.Now;
       
        if (PlayerPrefs.GetString("SearchDungeonTime", "SearchWait") == "SearchWait")
        {
            SearchState = SEARCHSTATE.WAIT;
        }
        else
        {
            // The saved string is parsed with DateTime.Parse, so it must be in a format the
            // current culture accepts.
            DateTime TempCurrTime = DateTime.Parse(PlayerPrefs.GetString("SearchDungeonTime"));
            // _Check is 1 once local now is later than the saved start plus two hours. A start at
            // 10:00 checked at 12:01 gives RECEIVE, and checked at 11:30 gives SEARCHING.
            int _Check = CurrTime.CompareTo(TempCurrTime.AddHours(2));

            if (_Check == 1) // 이후에 시간일때 즉 , 2시간을 채웠을때
            {
                // Switches to the collect display: the countdown label is off, the button text is
                // "GET", the spinner is hidden and the button is shown.
                if (SearchState != SEARCHSTATE.RECEIVE)
                {
                    SearchState = SEARCHSTATE.RECEIVE;
                    LabelSearchRestTime.enabled = false;
                    LabelSearch.text = "GET";
                    SpriteRotationTimeObj.SetActive(false);
                    BtnSearchObj.SetActive(true);
                }

            }
            else
            {
                if (SearchState != SEARCHSTATE.SEARCHING)
                {
                    // Entering SEARCHING records the start and end times for the countdown and
                    // shows the countdown label.
                    SearchTime = DateTime.Parse(PlayerPrefs.GetString("SearchDungeonTime"));
                    SearchCompTime = SearchTime.AddHours(2);

                    SearchState = SEARCHSTATE.SEARCHING;
                    LabelSearchRestTime.enabled = true;
                    // After the button is hidden, the second check is always true, so entering
                    // SEARCHING always shows the spinner.
                    if (BtnSearchObj.GetActive())
                    {
                        BtnSearchObj.SetActive(false);
                    }
                    if (!BtnSearchObj.GetActive())
                    {
                        SpriteRotationTimeObj.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the key count label and icons, then replaces the box model: BoxDungeon1 when no
    /// keys are left and BoxDungeon2 otherwise. It runs after each key save so the box matches the
    /// new count.
    /// </summary>
    public void CreateDungeonBox()
    {
        LabelKeyCnt.text = User.UserHaveProperty.UserActionKey.ToString();

        for (int i = 0; i < 5; i++)
        {
            KeyObjList[i].SetActive(false);
        }

        for (int i = 0; i < User.UserHaveProperty.UserActionKey && i < KeyObjList.Length; i++)
        {
            KeyObjList[i].SetActive(true);
        }

        if (DungeonBox != null)
        {
            DestroyImmediate(DungeonBox);
        }
        if (User.UserHaveProperty.UserActionKey <= 0)
        {
            DungeonBox = (GameObject)(GameObject.Instantiate(Resources.Load("UI/BoxDungeon1")));
        }else
        {
            DungeonBox = (GameObject)(GameObject.Instantiate(Resources.Load("UI/BoxDungeon2")));
        }
        DungeonBox.transform.parent = UserDungeonObj.transform;
        DungeonBox.transform.localScale = Vector3.one;
        DungeonBox.transform.localPosition = new Vector3(177f, -495f, -200f);
        DungeonBox.transform.localRotation = Quaternion.Euler(10, -170, 0);
        // Marks that the box has been built at least once.
        IsFirst = true;
    }

    /// <summary>
    /// Invoked two seconds after a search to replace the opening box model. It picks the same
    /// prefab as CreateDungeonBox from the current key count but leaves the key icons alone.
    /// </summary>
    public void ChageDungeonBoxImgUsually()
    {

            DestroyImmediate(DungeonBox);
        if (User.UserHaveProperty.UserActionKey <= 0)
        {
            DungeonBox = (GameObject)(GameObject.Instantiate(Resources.Load("UI/BoxDungeon1")));
        }
        else
        {
            DungeonBox = (GameObject)(GameObject.Instantiate(Resources.Load("UI/BoxDungeon2")));
        }
        DungeonBox.transform.parent = UserDungeonObj.transform;
        DungeonBox.transform.localScale = Vector3.one;
        DungeonBox.transform.localPosition = new Vector3(177f, -495f, -200f);
        DungeonBox.transform.localRotation = Quaternion.Euler(10, -170, 0);
    }

    /// <summary>
    /// Polled every frame by Update. Once the local next-key time has passed, it asks PlayFab for
    /// server time and grants one key per full KeyCoolTime minutes since the stored last-get time,
    /// with the stock capped at 5. It then saves, and CompleteGetKey releases isNetworking.
    /// </summary>
    public void GetDungeonSearchKey()
    {
        // When the LabelDungeonTest object exists, shows local time, minutes to the next local key
        // time, server minutes since the last get, and the key log.
        if (GameObject.Find("LabelDungeonTest") != null)
        {
            GameObject.Find("LabelDungeonTest").GetComponent<UILabel>().text = " Current Time = " + System.DateTime.Now + " , D Past Minutes = " + ((int)User.NextGetKeyTimeDungeonMenu.Subtract(System.DateTime.Now).TotalMinutes)
          + " , S Past Minutes = " + ((int)User.UserCurrentSeverTime.Subtract(System.DateTime.Parse(User.UserHaveProperty.UserActionKeyLastGetTime)).TotalMinutes) + keyLog;
        }

        // Regeneration stops at five keys, so the stored last-get time stays unchanged until a
        // spend restarts it.
        if (User.UserHaveProperty.UserActionKey >= 5)
            return;

        if (isNetworking)
            return;

        // The local clock only decides when to ask; the number of keys comes from server time
        // below.
        if (System.DateTime.Now.CompareTo(User.NextGetKeyTimeDungeonMenu) == 1)
        {
            keyGetCount += 1;
            keyLog = ", Get Key";
            // Set before the request so that later frames do not send a second request while this
            // one is pending.
            isNetworking = true;
            if (GameObject.Find ("LabelDungeonTest2") != null) {
                GameObject.Find ("LabelDungeonTest2").GetComponent<UILabel> ().text += ", T1";
            }

            var requestTime = new PlayFab.ClientModels.GetTimeRequest();
            PlayFab.PlayFabClientAPI.GetTime(requestTime, resultTime =>
            {
                if (GameObject.Find ("LabelDungeonTest2") != null) {
                    GameObject.Find ("LabelDungeonTest2").GetComponent<UILabel> ().text += ", T2";
                }
                User.UserCurrentSeverTime = resultTime.Time;

                int _PastMinutes, _RestMinutes, _GetCnt;
                bool _NoError = true;
                // The last-get time is stored as a string from DateTime.ToString and read back
                // with DateTime.Parse, both in the current culture. Elapsed minutes are truncated
                // to whole minutes.
                TimeSpan _SubTime = User.UserCurrentSeverTime.Subtract(System.DateTime.Parse(User.UserHaveProperty.UserActionKeyLastGetTime));
                _PastMinutes = (int)_SubTime.TotalMinutes;
                _RestMinutes = _PastMinutes % KeyCoolTime;
                keyLog += ", PM = " + _PastMinutes.ToString() + ", RM = " + _RestMinutes;
                // With a cool time of 30, a last get at 10:00 and server time 11:10, 70 minutes
                // gives _GetCnt 2 and _RestMinutes 10.
                _GetCnt = _PastMinutes / KeyCoolTime;
                keyLog += ", GN = " + _GetCnt.ToString();

                // 빨리 획득 못하게!
                if (_GetCnt < 1)
                {
                    // The local clock said a key was due but the server shows less than one full
                    // period, so no key is given and both timers restart from now. The result is
                    // still saved below.
                    User.UserHaveProperty.UserActionKeyLastGetTime = User.UserCurrentSeverTime.ToString();
                    User.NextGetKeyTimeDungeonMenu = System.DateTime.Now.AddMinutes(KeyCoolTime);
                    if (GameObject.Find ("LabelDungeonTest2") != null) {
                        var _DungeonTest3 = GameObject.Find ("LabelDungeonTest2").GetComponent<UILabel> ();
                        _DungeonTest3.text += ", TimeFakeError E DLT = " + User.NextGetKeyTimeDungeonMenu.ToString() + ", E SLT = " + User.UserHaveProperty.UserActionKeyLastGetTime;
                    }
                    _NoError = false;
                }
                
                if (_NoError)
                {
                    // If the new keys would reach five, the count is set to 5 and the last-get
                    // time becomes server now, so the leftover minutes are dropped.
                    if ((User.UserHaveProperty.UserActionKey + _GetCnt) >= 5)
                    {
                        User.UserHaveProperty.UserActionKey = 5; 
                        User.UserHaveProperty.UserActionKeyLastGetTime = User.UserCurrentSeverTime.ToString();
                        keyLog += ", Current Server LastGet Time = " + User.UserHaveProperty.UserActionKeyLastGetTime;
                        if (GameObject.Find ("LabelDungeonTest2") != null) {
                            GameObject.Find ("LabelDungeonTest2").GetComponent<UILabel> ().text += ", T31";
                        }
                    }
                    else
                    {
                        // Below the cap, the keys are added and the leftover minutes carry over to
                        // the next key.
                        User.UserHaveProperty.UserActionKey += _GetCnt;

                        DateTime _CurrentSeverTime = User.UserCurrentSeverTime;

         
                        // Continuing the example: the last get becomes 11:00, the next key is due
                        // in 20 local minutes, and RestMiutesInDungeon is 20. With no remainder, a
                        // full period starts from now.
                        if (_RestMinutes > 0)
                        {
                            User.UserHaveProperty.UserActionKeyLastGetTime = _CurrentSeverTime.AddMinutes(_RestMinutes * -1).ToString();
                            User.NextGetKeyTimeDungeonMenu = System.DateTime.Now.AddMinutes(KeyCoolTime - _RestMinutes);
                            
                            RestMiutesInDungeon = KeyCoolTime - _RestMinutes;
                        }
                        else
                        {
                            User.UserHaveProperty.UserActionKeyLastGetTime = User.UserCurrentSeverTime.ToString();
                            User.NextGetKeyTimeDungeonMenu = System.DateTime.Now.AddMinutes(KeyCoolTime);

                            RestMiutesInDungeon = KeyCoolTime;
                        }
                        keyLog += ", Current Server LastGet Time = " + User.UserHaveProperty.UserActionKeyLastGetTime;
                        if (GameObject.Find ("LabelDungeonTest2") != null) {
                            GameObject.Find ("LabelDungeonTest2").GetComponent<UILabel> ().text += ", T32";
                        }
                    }
                }
                // Saves in every success case, including the no-key case; CompleteGetKey then
                // rebuilds the box.
                Awsddb.DdbSaveUserInfo(CompleteGetKey, Awsddb.DDbDefaultFail, false);
            },
            error =>
                {
                    // On a failed time request only the flag is cleared. The local next-key time
                    // is still in the past, so the next frame tries again.
                    if (GameObject.Find ("LabelDungeonTest2") != null) {
                        GameObject.Find ("LabelDungeonTest2").GetComponent<UILabel> ().text += ", E1";
                    }
                    keyLog += ", E1";
                    isNetworking = false;
                }
            );
        }
    }

    /// <summary>
    /// Save callback for GetDungeonSearchKey: releases the server state and the request flag, then
    /// refreshes the key display and the box model.
    /// </summary>
    public void CompleteGetKey()
    {
        if (GameObject.Find ("LabelDungeonTest2") != null) {
            GameObject.Find ("LabelDungeonTest2").GetComponent<UILabel> ().text += ", CompleteGetKey";
        }
        User.ChangeServerState(UserInfo.SERVERSTATE.NONE);
        
        isNetworking = false;
        CreateDungeonBox();
    }

    /// <summary>
    /// Resets the server state and clears both isNetworking and isTimeOver, after noting "OR" on
    /// the diagnostics label when it exists.
    /// </summary>
    public void CompleteReviceTime()
    {
        if (GameObject.Find("LabelDungeonTest2") != null)
        {

        GameObject.Find("LabelDungeonTest2").GetComponent<UILabel>().text += ", OR";
        }
        User.ChangeServerState(UserInfo.SERVERSTATE.NONE);
        isNetworking = false;
        isTimeOver = false;
    }

    /// <summary>
    /// Catch-up on entering the menu. It turns off the per-frame poll, fetches server time, credits
    /// the keys earned while away, and saves; GetFirstKey turns polling back on.
    /// </summary>
    public void FirstInMenuGetDungeonSearchKey()
    {
        // Cleared before the request so that Update does not call GetDungeonSearchKey against a
        // last-get time that is about to change.
        User.IsGetFirstKey = false;
        
        if (GameObject.Find("LabelTestGG") != null)
        {
            GameObject.Find("LabelTestGG").GetComponent<UILabel>().text += "/FistGetKey ";
        }
        
        var requestTime = new PlayFab.ClientModels.GetTimeRequest();
        PlayFab.PlayFabClientAPI.GetTime(requestTime, resultTime =>
        {

            User.UserCurrentSeverTime = resultTime.Time;
            if (GameObject.Find("LabelTestGG") != null)
            {
                UILabel _TestLabel = GameObject.Find("LabelTestGG").GetComponent<UILabel>();
                _TestLabel.text += ", Current Server Time = " + User.UserCurrentSeverTime.ToString();
            }
            // An empty last-get time means keys have never been timed. The device-to-server clock
            // offset is recorded as a sign plus an absolute TimeSpan, and the timer starts at
            // server now without granting keys.
            if (User.UserHaveProperty.UserActionKeyLastGetTime == string.Empty)
            {
                // The sign comes from comparing local now with server now: zero or more means the
                // device is at or ahead of the server, and the difference is then local minus
                // server.
                User.UserSubstractTimePlus = System.DateTime.Now.CompareTo(User.UserCurrentSeverTime);
                if (User.UserSubstractTimePlus >= 0)
                {
                    User.UserSubstractTime = System.DateTime.Now.Subtract(User.UserCurrentSeverTime);
                }
                else
                {
                    User.UserSubstractTime = User.UserCurrentSeverTime.Subtract(System.DateTime.Now);
                }
                User.UserHaveProperty.UserActionKeyLastGetTime = User.UserCurrentSeverTime.ToString();
                if (GameObject.Find("LabelTestGG") != null)
                {
                    UILabel _TestLabel = GameObject.Find("LabelTestGG").GetComponent<UILabel>();
                    _TestLabel.text += ", First Server Last Time = " + User.UserHaveProperty.UserActionKeyLastGetTime;
                }
                User.UserHaveProperty.UserDeviceSubtractTime = User.UserSubstractTime.ToString();
                User.UserHaveProperty.UserDeviceSubtractTimePlus = User.UserSubstractTimePlus;
                User.NextGetKeyTimeDungeonMenu = System.DateTime.Now.AddMinutes(KeyCoolTime);
                RestMiutesInDungeon = 0;
            }
            else
            {
                // Both values are parsed from the same stored string, so the two dates are equal.
                DateTime _DeviceLastGetTime = DateTime.Parse(User.UserHaveProperty.UserActionKeyLastGetTime);
                DateTime _ServerLastGetTime = DateTime.Parse(User.UserHaveProperty.UserActionKeyLastGetTime);
                DateTime _CurrentSeverTime = User.UserCurrentSeverTime;
             
                // More than five full periods (150 minutes at a cool time of 30) refills to five
                // and restarts the timer from server now. Adding 5 and then capping gives 5
                // whatever the previous count was.
                int _CheckCalculator = User.UserCurrentSeverTime.CompareTo(_ServerLastGetTime.AddMinutes(KeyCoolTime * 5));
                if (_CheckCalculator == 1)
                {
                    User.UserHaveProperty.UserActionKey += 5;
                    if (User.UserHaveProperty.UserActionKey > 5)
                        User.UserHaveProperty.UserActionKey = 5;

                    User.UserHaveProperty.UserActionKeyLastGetTime = User.UserCurrentSeverTime.ToString();
                }
                else
                {
                    // The cast binds to TotalMinutes before the division, so both results are
                    // integer math. With a last get at 10:00 and server time 11:15, 75 minutes
                    // gives 2 periods and 15 minutes left over.
                    int _PastMinutes = (int)User.UserCurrentSeverTime.Subtract(_DeviceLastGetTime).TotalMinutes / KeyCoolTime;
                    int _RestMinutes = (int)User.UserCurrentSeverTime.Subtract(_DeviceLastGetTime).TotalMinutes % KeyCoolTime;

                    if (_PastMinutes > 0)
                    {
                        User.UserHaveProperty.UserActionKey += _PastMinutes;
                        // If the keys go past five they are capped and the timer restarts from
                        // server now. The next local key time is not changed here, because
                        // regeneration is paused at five.
                        if (User.UserHaveProperty.UserActionKey > 5)
                        {
                            User.UserHaveProperty.UserActionKey = 5;
                            User.UserHaveProperty.UserActionKeyLastGetTime = User.UserCurrentSeverTime.ToString();

                            if (GameObject.Find("LabelTestGG") != null)
                            {
                                UILabel _TestLabel = GameObject.Find("LabelTestGG").GetComponent<UILabel>();
                                _TestLabel.text += ", L Time = " + User.UserHaveProperty.UserActionKeyLastGetTime;
                            }
                        }
                        else
                        {
                            // Under the cap, the last get moves to the start of the current period
                            // (11:00 in the example), the next key is due in 15 minutes, and
                            // RestMiutesInDungeon is 15.
                            User.UserHaveProperty.UserActionKeyLastGetTime = _CurrentSeverTime.AddMinutes(_RestMinutes * -1).ToString();

                            if (GameObject.Find("LabelTestGG") != null)
                            {
                                UILabel _TestLabel = GameObject.Find("LabelTestGG").GetComponent<UILabel>();
                                _TestLabel.text += ", L Time = " + User.UserHaveProperty.UserActionKeyLastGetTime;
                            }
                            User.NextGetKeyTimeDungeonMenu = System.DateTime.Now.AddMinutes(KeyCoolTime - _RestMinutes);

                            RestMiutesInDungeon = _RestMinutes;
                        }
                    }
                    else
                    {
                        // With less than one full period no keys are added, and the last-get time
                        // is rewritten to the same period start, server now minus the leftover
                        // minutes.
                        User.UserHaveProperty.UserActionKeyLastGetTime = _CurrentSeverTime.AddMinutes(_RestMinutes * -1).ToString();

                        if (GameObject.Find("LabelTestGG") != null)
                        {
                            UILabel _TestLabel = GameObject.Find("LabelTestGG").GetComponent<UILabel>();
                            _TestLabel.text += ", L Time = " + User.UserHaveProperty.UserActionKeyLastGetTime;
                        }
                        User.NextGetKeyTimeDungeonMenu = System.DateTime.Now.AddMinutes(KeyCoolTime - _RestMinutes);
                        RestMiutesInDungeon = _RestMinutes;

                    }
                }
            }
            // Saves the updated keys and times; GetFirstKey runs when the save succeeds.
            Awsddb.DdbSaveUserInfo(GetFirstKey, Awsddb.DDbDefaultFail, true);
        },
        errorTime =>
        {
            // On a failed time request the flag is restored, so that Update can fall back to
            // GetDungeonSearchKey.
            User.IsGetFirstKey = true;
        }
        );
    }

    /// <summary>
    /// Save callback for the catch-up: releases the server state, rebuilds the key display and box,
    /// then re-enables the per-frame key polling.
    /// </summary>
    public void GetFirstKey()
    {
        if (GameObject.Find("LabelTestGG") != null)
        {
            GameObject.Find("LabelTestGG").GetComponent<UILabel>().text += "/F GetKey End";
        }
       
        User.ChangeServerState(UserInfo.SERVERSTATE.NONE);
        CreateDungeonBox();
        User.IsGetFirstKey = true;

    }
}
