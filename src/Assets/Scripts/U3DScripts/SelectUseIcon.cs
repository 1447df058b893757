/*
 * Detail panel for the selected unit. Its buttons forward to the wave setting menu: divide, use,
 * release all, and upgrade after a confirmation popup. Its description buttons fill one shared
 * popup with skill or unit text, which ClossDesc hides.
 */
using UnityEngine;

public class SelectUseIcon : MonoBehaviour
{
    public UILabel MyNameLabel;
    public UILabel MyLevelLabel;
    public UILabel MyCostLabel;
    public UILabel MyRankLabel;
    public UISprite MyIcon;
    public GameObject InputObj;
    public yWaveSettingMenu WaveManager;
    public yIconSubMenu IconSubMenuObj;

    public UILabel LabelHP;
    public UILabel LabelAP;
    public UILabel LabelSP;
    public UILabel LabelMoveSpeed;
    public UILabel LabelSkillName1;
    public UILabel LabelSkillName2;
    public UILabel LabelSkillDesc1;
    public UILabel LabelSkillDesc2;

    public UILabel LabelUpGold;
    public UILabel LabelUpSoulStone;

    public GameObject UnitUpgradeEffect;
    public AudioClip BtnSNDCancleSelect;

	public UserInfo User;
	public GameObject UnitDescObj;
	public UILabel LabelSkillInfoName;
	public UILabel LabelSkillInfoDesc;
	/// <summary>
	/// Source of the skill strings and unit code read by the description methods.
	/// </summary>
	public MonsterData UnitData;
    public UISprite SpriteTypeIcon;

    void Start()
    {
		// The description and upgrade methods read the user's language from this record.
		User = DB.Instance.USER;
    }

    void Update()
    {

    }
    public void CancleSelectIcon()
    {
        SOUND.Instance.OneShotSound(BtnSNDCancleSelect, 1f);
        IconSubMenuObj.OnUnable();
    }
    public void ClickDivideButton()
    {
        WaveManager.DivideMonster(WaveManager.SelectUseMonsterObj);
    }
    /// <summary>
    /// Builds a yes/no notice under the wave menu showing two costs for the selected unit's grade
    /// and current level: the key grade + "Gold" gives the first, the bare grade the second. Yes
    /// calls WaveManager.UpradeMonster, and o1 hands this panel to the popup.
    /// </summary>
    public void ClickUpgradeButton()
    {
        GameObject gameObj = Instantiate(Resources.Load("UI/PopupCommonNoticeP2")) as GameObject;
        PopupCommonNoticeP2 popupObj = gameObj.GetComponent<PopupCommonNoticeP2>();
        popupObj.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
        popupObj.LabelDescript.text = string.Format(Localization.dictionary["UpgradeHoroAsk"][DB.Instance.USER.UserLenguage], jAssetBundleMng.MngUgradeData.GetConsumptionAmount(WaveManager.MonsterInfoData.Grade + "Gold", WaveManager.InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv).ToString(), jAssetBundleMng.MngUgradeData.GetConsumptionAmount(WaveManager.MonsterInfoData.Grade, WaveManager.InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv).ToString());
        popupObj.YesFunc = WaveManager.UpradeMonster;
        popupObj.o1 = this.gameObject;
        gameObj.transform.parent = this.WaveManager.gameObject.transform;
        gameObj.transform.localScale = Vector3.one;
        gameObj.transform.localPosition = new Vector3(0, 0, -300);
    }
    public void ClickUseButton()
    {
        WaveManager.OnInputSocet(true);

    }
    public void ClickReleaseAllButton()
    {
        WaveManager.ReleaseAll();
    }

	public void ShowPassiveSkillDesc()	// 패시브 스킬이 뭔지, 패시브 스킬 설명을 보여줌.
	{
        UnitDescObj.SetActive (true);

		// The literal "none" means no skill; otherwise the string must hold at least one '/'. For
		// example, "A/B" uses A as the localization key for the name and B for the description.
		if (UnitData.PassiveSkill == "none")
		{
			LabelSkillInfoName.text = "None";
			LabelSkillInfoDesc.text = "None";
		}
		else
		{
			string [] PassiveSkillArray =  UnitData.PassiveSkill.Split('/');
			LabelSkillInfoName.text = Localization.dictionary[PassiveSkillArray[0]][User.UserLenguage];
			LabelSkillInfoDesc.text = Localization.dictionary[PassiveSkillArray[1]][User.UserLenguage];
		}
	}
	public void ShowActiveSkillDesc()	// 액티브 스킬이 뭔지, 액티브 스킬 설명을 보여줌.
	{
        UnitDescObj.SetActive (true);
        // Same "none" check and '/' split as the passive skill, applied to ActiveSkill.
        if (UnitData.ActiveSkill == "none")
        {
            LabelSkillInfoName.text = "None";
            LabelSkillInfoDesc.text = "None";
        } else {
			string [] ActiveSkillArray =  UnitData.ActiveSkill.Split('/');
			LabelSkillInfoName.text = Localization.dictionary[ActiveSkillArray[0]][User.UserLenguage];
			LabelSkillInfoDesc.text = Localization.dictionary[ActiveSkillArray[1]][User.UserLenguage];
        }
    }

	public void ShowUnitDesc() // 읏니읏 테스스크립션.
	{
		UnitDescObj.SetActive (true);
		// MonsterCode is cast to UNITCODE so COMMON can map it to the name and description text.
		LabelSkillInfoName.text = COMMON.UnitCodeToName ((UNITCODE)UnitData.MonsterCode);
		LabelSkillInfoDesc.text = COMMON.UnitCodeToDesc ((UNITCODE)UnitData.MonsterCode);
	}

	public void ClossDesc()		// 설명 뜬 거 닫음.
	{
		UnitDescObj.SetActive (false);
	}
}
