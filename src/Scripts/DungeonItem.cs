/*
 * Drives one row of the dungeon list: it shows the monsters of a dungeon's first wave deck as
 * icons. When its button is pressed, it either starts a battle against that dungeon or grants the
 * dungeon's rewards at once. Both paths spend one action key, save user info through Awsddb and
 * continue in a success callback. Its data and layout fields are filled by the list that creates
 * it, and CreateDungeonMonsterList must run after DungeonInfo is set.
 */
using UnityEngine;
using AWSDynamoDBDefine;

public class DungeonItem : MonoBehaviour
{
    public UIGrid DungeonListGrid;
    public BoxCollider Box;
    public UISprite BackIMG;
    public GameObject BtnStartObj;

    public DungeonWaveData DungeonInfo;
    public UserInfo User;
    public AWSDynamoDB Awsddb;
    public UILabel LabelBtnStart;

    public bool IsChallenge;
    public yWaveSettingMenu WaveManager;
    public GameObject PopupSearchRewardObj;
    /// <summary>
    /// Row height in UI units, written by DungeonList from the wave count and read there when
    /// recycled rows are placed.
    /// </summary>
    public float ySize;

    public bool IsFirst;
    public bool IsLast;
    public int DungeonCode;

    public UILabel LabelSoulStoneCnt;
    public GameObject PopupNoSoulStoneObj;

    public UILabel LabelDungeonNum;

    public bool IsSearch;
    public bool IsBattleSceneMove;

    // Use this for initialization
    void Start()
    {
        // The button handlers below use User and Awsddb, so they depend on Start having run.
        User = DB.Instance.USER;
        Awsddb = DB.Instance.AWSDDB;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CreateDungeonMonsterList()
    {
        // One icon is made per wave entry of the first wave deck only; other decks are not shown.
        for (int i = 0; i < DungeonInfo.DungeonWaveDeckList.WaveDeckAll[0].WaveList.Count; i++)
        {
            GameObject go = (GameObject)Instantiate(Resources.Load("UI/DungeonUnitIcon"));
            go.transform.parent = DungeonListGrid.transform;
            go.transform.localScale = Vector3.one;

            DungeonUnitIcon unitIcon = go.GetComponent<DungeonUnitIcon>();


            HaveMonster monsterInfo = DungeonInfo.DungeonWaveDeckList.WaveDeckAll[0].WaveList[i].Monster;
            MonsterData tempMonster = jAssetBundleMng.MngMonsterData.Get(monsterInfo.MonsterCode);

            // A "Blank" entry still gets an icon object with its labels, grade and image hidden,
            // so it keeps its slot in the grid.
            if (tempMonster.MonsterName == "Blank")
            {
                unitIcon.MyLevelLabel.enabled = false;
                unitIcon.MyCostLabel.enabled = false;
                unitIcon.MyGrade.enabled = false;
                unitIcon.MyIcon.enabled = false;
                unitIcon.MyLabel.enabled = false;

            }
            else
            {
                unitIcon.MyLevelLabel.text = "LV " + monsterInfo.MonsterLv.ToString();
                unitIcon.MyCostLabel.text = (tempMonster.Cost).ToString();

                // The sprite name is the monster image name plus "_icon".
                unitIcon.MyIcon.spriteName = tempMonster.MonsterImgName + "_icon";
            }
        }

        // Reposition lays out the icons just added under the grid.
        DungeonListGrid.Reposition();
    }

    public void GoBattleSceneForDungeon()
    {
        // IsBattleSceneMove blocks repeat presses while a move is under way, and nothing happens
        // while the server state is SERVERTIME.
        if (IsBattleSceneMove || User.ServerState == UserInfo.SERVERSTATE.SERVERTIME)
            return;

        IsBattleSceneMove = true;
        // With no action key the popup opens and the flag is cleared, so the player can press
        // again.
        if (User.UserHaveProperty.UserActionKey <= 0)
        {
            PopupNoSoulStoneObj.SetActive(true);
            IsBattleSceneMove = false;
            return;
        }
        else
        {
            // The battle context is written onto the shared user object before saving, which is
            // how the chosen dungeon reaches the battle.
            User.UserBattleKind = BATTLEKIND.DUNGEON;
            User.DungeonWaveDeckList = DungeonInfo.DungeonWaveDeckList;
            User.UserDungeonInfo = DungeonInfo;
            User.EnemyNickName = "Dungeon";

            // The key is spent and shown locally before the save; GoWaveBattleScene runs only from
            // the save's success callback.
            User.UserHaveProperty.UserActionKey--;

            LabelSoulStoneCnt.text = User.UserHaveProperty.UserActionKey.ToString();

            Awsddb.DdbSaveUserInfo(GoWaveBattleScene, Awsddb.DDbDefaultFail, false);
        }
    }

    public void GoWaveBattleScene()
    {
        User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);
        DB.Instance.MyPlayMode = PLAYMODE.NORMAL;
        Application.LoadLevelAsync("Battle");
    }

    public void GetSearchReward()
    {
        if (IsSearch || User.ServerState == UserInfo.SERVERSTATE.SERVERTIME)
            return;

        IsSearch = true;
        if (User.UserHaveProperty.UserActionKey <= 0)
        {
            IsSearch = false;
            PopupNoSoulStoneObj.SetActive(true);
            return;
        }
        // Rewards are added straight to the user's holdings; a "Monster" reward is skipped here
        // and any type not listed is ignored.
        User.DungeonWaveDeckList = DungeonInfo.DungeonWaveDeckList;
        User.UserDungeonInfo = DungeonInfo;
        for (int i = 0; i < DungeonInfo.DungeonRewardDataList.RewardList.Count; i++)
        {
            switch (DungeonInfo.DungeonRewardDataList.RewardList[i].RewardType)
            {
                case "Monster":
                    break;

                case "Gold":
                    User.UserHaveProperty.UserGold += DungeonInfo.DungeonRewardDataList.RewardList[i].RewardItem;
                    break;
                case "Mine":
                    User.UserHaveProperty.UserMine += DungeonInfo.DungeonRewardDataList.RewardList[i].RewardItem;
                    break;
                case "Wood":
                    User.UserHaveProperty.UserWood += DungeonInfo.DungeonRewardDataList.RewardList[i].RewardItem;
                    break;
                case "Gas":
                    User.UserHaveProperty.UserGas += DungeonInfo.DungeonRewardDataList.RewardList[i].RewardItem;
                    break;
                case "Diamond":
                    User.UserHaveProperty.UserDiamond += DungeonInfo.DungeonRewardDataList.RewardList[i].RewardItem;
                    break;
                case "SoulStone":
                    User.UserHaveProperty.UserSoulStone += DungeonInfo.DungeonRewardDataList.RewardList[i].RewardItem;
                    break;
                case "ActionKey":
                    // An ActionKey reward is added before the one-key cost below, e.g. 3 keys plus
                    // a reward of 2 gives 5, then 4.
                    User.UserHaveProperty.UserActionKey += DungeonInfo.DungeonRewardDataList.RewardList[i].RewardItem;
                    break;
            }
        }
        User.UserHaveProperty.UserActionKey--;

        LabelSoulStoneCnt.text = User.UserHaveProperty.UserActionKey.ToString();
        // IsSearch stays set until OpenPopupSearchReward clears it after a successful save.
        Awsddb.DdbSaveUserInfo(OpenPopupSearchReward, Awsddb.DDbDefaultFail, false);


    }

    public void BtnDungeonItem()
    {
        // Only the row DungeonList marked as the challenge floor starts a battle; every other row
        // searches.
        if (IsChallenge)
            GoBattleSceneForDungeon();
        else
            GetSearchReward();
    }

    public void OpenPopupSearchReward()
    {
        PopupSearchRewardObj.SetActive(true);
        // The popup is activated before CreateSearchReward builds its content.
        PopupSearchRewardObj.GetComponent<PopupSearchReward>().CreateSearchReward();
        IsSearch = false;

        User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);
    }



}
