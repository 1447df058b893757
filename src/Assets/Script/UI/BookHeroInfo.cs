/*
 * Fills a unit detail panel for one monster code and shows skill or unit descriptions in a shared
 * sub-panel. SetBookHeroInfo loads the monster data and stores it in UnitData. The Show methods
 * read that stored data, so SetBookHeroInfo has to run before any of them. Skill strings hold
 * localization keys, and all text is looked up in the current user's language. CloseBookHeroDesc
 * hides the sub-panel and then the whole panel.
 */
using UnityEngine;

public class BookHeroInfo : MonoBehaviour {
	//도감 정보, 유닛별 정보
	public UILabel MyNameLabel;
	public UILabel MyCostLabel;
	public UISprite MyIcon;

	public UILabel LabelHP;
	public UILabel LabelAP;
	public UILabel LabelSP;
	public UILabel LabelMoveSpeed;
	public UILabel LabelSkillName1;
	public UILabel LabelSkillName2;
	public UILabel LabelSkillDesc1;
	public UILabel LabelSkillDesc2;

	public MonsterData UnitData;

	public GameObject UnitDescObj;
	public UILabel LabelSkillInfoName;
	public UILabel LabelSkillInfoDesc;

	public UISprite SpriteTypeIcon;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sets every label for monCode and keeps the loaded data for the later description calls.
	/// </summary>
	public void SetBookHeroInfo(int monCode){

		UserInfo User = DB.Instance.USER;
		
		UnitData = jAssetBundleMng.MngMonsterData.Get(monCode);
		
		// The Timer entry skips the ability and prefab lookups, shows fixed zero stats and hides
		// the attack type icon.
		if(UnitData.MonsterName == "Timer"){

			MyIcon.spriteName = "Delaytime_card";
			MyNameLabel.text = COMMON.UnitCodeToName((UNITCODE)monCode);
			MyCostLabel.text = "0";

			LabelHP.text = "0";
			LabelAP.text = "0";
			LabelSP.text = "0";
			LabelMoveSpeed.text = "0";
			
			LabelSkillName1.text = "Passive";
			LabelSkillDesc1.text = "None";
			
			LabelSkillName2.text = "Active";
			LabelSkillDesc2.text = "None";

			SpriteTypeIcon.enabled = false;

		}else{

			SpriteTypeIcon.enabled = true;

			// Base stats are read at AbilityCode + 1, so an AbilityCode of 4 reads base entry 5.
			MonsterAbilityData Ability = jAssetBundleMng.MngMonsterAbilityData.GetBase(UnitData.AbilityCode + 1);

			MyIcon.spriteName = UnitData.MonsterImgName + "_icon";
			MyNameLabel.text = COMMON.UnitCodeToName((UNITCODE)monCode);
			MyCostLabel.text = UnitData.Cost.ToString();

			LabelHP.text = Ability.HP.ToString();
			LabelAP.text = Ability.AP.ToString();
			LabelSP.text = Ability.SP.ToString();
			LabelMoveSpeed.text = Ability.MoveSpeed.ToString();

			// 공격타입 스프라이트 이름 찾기
			string LoadName = "Unit/" + UnitData.MonsterName;
			// The attack type comes from the yUnitCtrl on the unit prefab loaded from "Unit/" plus
			// MonsterName.
			GameObject LoadUnit = Resources.Load(LoadName) as GameObject;
			SpriteTypeIcon.spriteName = COMMON.GetMonsterAttackTypeImg(LoadUnit.GetComponent<yUnitCtrl>().MyAttackType);
			
			// A skill string is either "none" or "nameKey/descKey". Only the name key is used
			// here, so "A/B" shows the localized text of A.
			if(UnitData.PassiveSkill == "none"){
				LabelSkillName1.text = "None";
			}else{
				string[] PassiveSkillArray = UnitData.PassiveSkill.Split('/');
				
				LabelSkillName1.text = Localization.dictionary[PassiveSkillArray[0]][User.UserLenguage];
			}
			
			if(UnitData.ActiveSkill == "none"){
				LabelSkillName2.text = "None";
			}else{
				string[] ActiveSkillArray = UnitData.ActiveSkill.Split('/');
				Debug.Log (">>>>>>>>>>>>>>>> Skill Name2 = " + ActiveSkillArray[0]);
				
				LabelSkillName2.text = Localization.dictionary[ActiveSkillArray[0]][User.UserLenguage];
			}
		}
	}

	/// <summary>
	/// The sub-panel is hidden first so it does not stay open when this panel is shown again.
	/// </summary>
	public void CloseBookHeroDesc(){
		ClossDesc();
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Uses both keys of the split string, the name key and then the description key, in the user's
	/// language.
	/// </summary>
	public void ShowPassiveSkillDesc(){
		UserInfo User = DB.Instance.USER;
		
		UnitDescObj.SetActive(true);
		if(UnitData.PassiveSkill == "none"){
			LabelSkillInfoName.text = "None";
			LabelSkillInfoDesc.text = "None";
		}else{
			string[] PassiveSkillArray = UnitData.PassiveSkill.Split('/');
			
			LabelSkillInfoName.text = Localization.dictionary[PassiveSkillArray[0]][User.UserLenguage];
			LabelSkillInfoDesc.text = Localization.dictionary[PassiveSkillArray[1]][User.UserLenguage];
		}
	}
	
	public void ShowActiveSkillDesc(){
		UserInfo User = DB.Instance.USER;
		
		UnitDescObj.SetActive(true);
		if(UnitData.ActiveSkill == "none"){
			
			LabelSkillInfoName.text = "None";
			LabelSkillInfoDesc.text = "None";
		}else{
			string[] ActiveSkillArray = UnitData.ActiveSkill.Split('/');
			LabelSkillInfoName.text = Localization.dictionary[ActiveSkillArray[0]][User.UserLenguage];
			LabelSkillInfoDesc.text = Localization.dictionary[ActiveSkillArray[1]][User.UserLenguage];
		}
	}
	
	/// <summary>
	/// Takes its text from the unit code instead of the skill strings.
	/// </summary>
	public void ShowUnitDesc(){
		
		UnitDescObj.SetActive(true);
		
		LabelSkillInfoName.text = COMMON.UnitCodeToName((UNITCODE)UnitData.MonsterCode);
		LabelSkillInfoDesc.text = COMMON.UnitCodeToDesc((UNITCODE)UnitData.MonsterCode);
	}
	
	public void ClossDesc(){
		UnitDescObj.SetActive(false);
	}
}
