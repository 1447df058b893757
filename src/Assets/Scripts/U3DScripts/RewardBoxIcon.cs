/*
 * Opens one reward box of a set grade. OpenRewardBox checks inventory room and the box count,
 * draws the reward, and adds currencies and new monsters to the shared user record. It then
 * refreshes labels, swaps in an opened box model and saves the user info through Awsddb. On
 * success, GetRewardComplete shows the reward popup and, two seconds later, ChageBoxImgUsually
 * puts back a closed model chosen by whether boxes remain.
 */
using UnityEngine;
using System;
public class RewardBoxIcon : MonoBehaviour
{

    /// <summary>
    /// Grade key, matched literally against "Normal", "Rare", "Unique" and "Artifact" in every
    /// switch here and passed to the reward box data lookups.
    /// </summary>
    public string RewardBoxGrade;
    /// <summary>
    /// Local box count shown in LabelRewardBoxCnt; opening a box lowers it along with the user's
    /// per-grade counter.
    /// </summary>
    public int RewardBoxCnt;

    public UILabel LabelRewardBoxGrade;
    public UILabel LabelRewardBoxCnt;
    public UserInfo User;
    public AWSDynamoDB Awsddb;
    public GameObject PopupGetRewardBoxObj;
    public yWaveSettingMenu waveMenuObj;
    public GameObject RewardBoxGridObj;
    public InventorySettingMenu InventoryMenu;
    /// <summary>
    /// Reward drawn by the latest OpenRewardBox; GetRewardComplete reads it later, so the callback
    /// depends on that call having run first.
    /// </summary>
    private GetRewardBoxData MyData = new GetRewardBoxData();

    public GameObject RewardBoxOpenBtnObj;

    /// <summary>
    /// Currently displayed box model, parented to this object; each state change destroys it and
    /// instantiates a new prefab.
    /// </summary>
    public GameObject BoxObj;

    void Start()
    {
        // Start replaces any inspector-assigned User and Awsddb with the shared DB instances.
        User = DB.Instance.USER;
        Awsddb = DB.Instance.AWSDDB;
    }

    void Update()
    {
    }

    public void OpenRewardBox()
    {
		Debug.Log (">>>> Start Get Reward Box = " + DateTime.Now);
        // Uses the worst case for the grade: with 48 owned monsters, a box giving up to 3 cards
        // and a 50-slot cap, 48 + 3 > 50 shows the notice even if fewer cards would drop.
        if (User.UserHaveMonsterList.MonsterList.Count + jAssetBundleMng.MngRewardBoxData.GetRewardBoxCardMaxCnt(RewardBoxGrade) > User.UserHaveProperty.UserMaxMonCnt)
        {
            GameObject loadObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
            PopupCommonNotice popupObj = loadObj.GetComponent<PopupCommonNotice>();
            popupObj.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
            popupObj.LabelDescript.text = Localization.dictionary["NotEnoughSlot"][User.UserLenguage];
            loadObj.transform.parent = GameObject.Find("InventorySetting").transform;
            loadObj.transform.localScale = Vector3.one;
            loadObj.transform.localPosition = new Vector3(0, 0, -300);
            return;
        }

        // The slot check runs first, so a zero count with full slots still shows the notice.
        if (RewardBoxCnt <= 0)
            return;
        // 각 등급별 보상받기 여기서
        // 여기서 각 보상받아 유저인포에 넣어줌
        MyData = jAssetBundleMng.MngRewardBoxData.GetUserRewardBox(RewardBoxGrade);
		Debug.Log (">>>> Reward Box Get End = " + DateTime.Now);
        // The local count and the user's per-grade counter are lowered separately; a grade outside
        // the four cases lowers only the local one.
        RewardBoxCnt -= 1;
        LabelRewardBoxCnt.text = RewardBoxCnt.ToString();

        //유저 인포에서 횟수 차감
        // 유저 인포에 등급별 보상 추가
        switch (RewardBoxGrade)
        {
            case "Normal":
                User.UserHaveRewardBoxCnt.NormalBoxCnt -= 1;
                break;
            case "Rare":
                User.UserHaveRewardBoxCnt.RareBoxCnt -= 1;
                break;
            case "Unique":
                User.UserHaveRewardBoxCnt.UniqueBoxCnt -= 1;
                break;
            case "Artifact":
                User.UserHaveRewardBoxCnt.ArtifactBoxCnt -= 1;
                break;
        }
        // Each currency from the reward is added to the user totals; gold, diamond and treasure
        // labels are refreshed, while soul stone has no label here.
        User.UserHaveProperty.UserGold += MyData.GetGold;
        waveMenuObj.LabelGold.text = User.UserHaveProperty.UserGold.ToString();
        User.UserHaveProperty.UserSoulStone += MyData.GetSoulStone;
        User.UserHaveProperty.UserDiamond += MyData.GetDiamond;
        waveMenuObj.LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
        User.UserHaveProperty.UserTreasurePoint += MyData.GetTreasure;
        InventoryMenu.LabelTresaurePoint.text = User.UserHaveProperty.UserTreasurePoint.ToString();

        // The counter is raised once before the loops and again after each card: from 5, two cards
        // get ids ending in 6 and 7, and the counter ends at 8.
        User.UserMonsterUniqueNumCnt++;
        for (int i = 0; i < MyData.NormalCardCodeList.Count; i++)
        {
            // Each card becomes a level 1 monster with a rank from COMMON.GetMonsterRank and an id
            // made of the user's Google id followed by the counter.
            HaveMonster tempdata = new HaveMonster
            {
                MonsterCode = MyData.NormalCardCodeList[i],
                MonsterLv = 1,
                MonsterRank = COMMON.GetMonsterRank(),
                MonsterUniqueNum = User.UserGoogleId + User.UserMonsterUniqueNumCnt.ToString()
            };
            User.UserMonsterUniqueNumCnt++;
            User.UserHaveMonsterList.MonsterList.Add(tempdata);
            // The new monster is recorded through GettedMonsterListAdd and handed to the wave
            // menu's rest units as well as the owned list.
            User.GettedMonsterListAdd(tempdata.MonsterCode);
            waveMenuObj.AddRestUnits(tempdata);
        }
        // Unique and artifact cards go through the same steps as normal cards.
        for (int i = 0; i < MyData.UniqueCardCodeList.Count; i++)
        {
            HaveMonster tempdata = new HaveMonster
            {
                MonsterCode = MyData.UniqueCardCodeList[i],
                MonsterLv = 1,
                MonsterRank = COMMON.GetMonsterRank(),
                MonsterUniqueNum = User.UserGoogleId + User.UserMonsterUniqueNumCnt.ToString()
            };
            User.UserMonsterUniqueNumCnt++;
            User.UserHaveMonsterList.MonsterList.Add(tempdata);
            User.GettedMonsterListAdd(tempdata.MonsterCode);
            waveMenuObj.AddRestUnits(tempdata);
        }
        for (int i = 0; i < MyData.ArtifactCardCodeList.Count; i++)
        {
            HaveMonster tempdata = new HaveMonster
            {
                MonsterCode = MyData.ArtifactCardCodeList[i],
                MonsterLv = 1,
                MonsterRank = COMMON.GetMonsterRank(),
                MonsterUniqueNum = User.UserGoogleId + User.UserMonsterUniqueNumCnt.ToString()
            };
            User.UserMonsterUniqueNumCnt++;
            User.UserHaveMonsterList.MonsterList.Add(tempdata);
            User.GettedMonsterListAdd(tempdata.MonsterCode);
            waveMenuObj.AddRestUnits(tempdata);
        }
        // The previous model is destroyed immediately, before the grade's opened prefab (suffix 3)
        // is loaded in its place.
        DestroyImmediate(BoxObj);
        switch (RewardBoxGrade)
        {
            case "Normal":
                BoxObj = Instantiate(Resources.Load("UI/BoxNormal3")) as GameObject;
                break;
            case "Rare":
                BoxObj = Instantiate(Resources.Load("UI/BoxRare3")) as GameObject;
                break;
            case "Unique":
                BoxObj = Instantiate(Resources.Load("UI/BoxUnique3")) as GameObject;
                break;
            case "Artifact":
                BoxObj = Instantiate(Resources.Load("UI/BoxArtifact3")) as GameObject;
                break;
        }

        // Same local position, scale and rotation as ChageBoxImgUsually uses, so the swap keeps
        // the model in place.
        BoxObj.transform.parent = gameObject.transform;
        BoxObj.transform.localPosition = new Vector3(7f, 12f, -200f);
        BoxObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        BoxObj.transform.localRotation = Quaternion.Euler(10f, -170f, 0f);
		Debug.Log (">>>> Finish Get = " + DateTime.Now);
        // 유저인포 서버에 보냄
        Awsddb.DdbSaveUserInfo(GetRewardComplete, Awsddb.DDbDefaultFail, true);
    }
    /// <summary>
    /// Success callback of DdbSaveUserInfo. The delayed call is scheduled by method name, so
    /// renaming ChageBoxImgUsually stops it from running.
    /// </summary>
    public void GetRewardComplete()
    {
		Debug.Log (">>>> Show Start = " + DateTime.Now);
		Invoke ("ChageBoxImgUsually", 2f);
        User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);

        PopupGetRewardBoxObj.SetActive(true);
        // RewardIDX is reset to 0 before CreateBoxReward builds the popup from MyData and
        // ShowGetRewardBox displays it.
        PopupGetRewardBoxObj.GetComponent<PopupGetRewardBox>().RewardIDX = 0;
        PopupGetRewardBoxObj.GetComponent<PopupGetRewardBox>().CreateBoxReward(MyData);
        PopupGetRewardBoxObj.GetComponent<PopupGetRewardBox>().ShowGetRewardBox();
    }

	/// <summary>
	/// With RewardBoxCnt at 0 or below, the open button sprite becomes ui_btn_open02 and the
	/// grade's prefab with suffix 1 is used; otherwise suffix 2 is used.
	/// </summary>
	public void ChageBoxImgUsually(){
		if (RewardBoxCnt <= 0)
		{
			RewardBoxOpenBtnObj.GetComponent<RewardBoxOpen>().SpriteRewardOpenBtn.spriteName = "ui_btn_open02";
		}


		DestroyImmediate (BoxObj);
		switch (RewardBoxGrade)
		{
		case "Normal":
			if (RewardBoxCnt <= 0)
			{
				BoxObj = Instantiate(Resources.Load("UI/BoxNormal1")) as GameObject;
			}
			else
			{
				BoxObj = Instantiate(Resources.Load("UI/BoxNormal2")) as GameObject;
			}
			break;
		case "Rare":
			if (RewardBoxCnt <= 0)
			{
				BoxObj = Instantiate(Resources.Load("UI/BoxRare1")) as GameObject;
			}
			else
			{
				BoxObj = Instantiate(Resources.Load("UI/BoxRare2")) as GameObject;
			}
			break;
		case "Unique":
			if (RewardBoxCnt <= 0)
			{
				BoxObj = Instantiate(Resources.Load("UI/BoxUnique1")) as GameObject;
			}
			else
			{
				BoxObj = Instantiate(Resources.Load("UI/BoxUnique2")) as GameObject;
			}
			break;
		case "Artifact":
			if (RewardBoxCnt <= 0)
			{
				BoxObj = Instantiate(Resources.Load("UI/BoxArtifact1")) as GameObject;
			}
			else
			{
				BoxObj = Instantiate(Resources.Load("UI/BoxArtifact2")) as GameObject;
			}
			break;
		}

		BoxObj.transform.parent = gameObject.transform;
		BoxObj.transform.localPosition = new Vector3(7f, 12f, -200f);
		BoxObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		BoxObj.transform.localRotation = Quaternion.Euler(10f, -170f, 0f);
	}
}
