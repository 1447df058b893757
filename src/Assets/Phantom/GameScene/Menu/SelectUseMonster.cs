/*
 * Fills the detail panel for one owned monster. Static data and the owned copy supply the name,
 * level, rank and cost. The ability and upgrade tables supply the stats and upgrade prices, and
 * the unit prefab supplies the attack-type icon. It then resets the wave scroll view and sets the
 * use button's label and the release sprite from the user's three wave decks.
 */
using UnityEngine;
using System;

public class SelectUseMonster : MonoBehaviour
{
    public SelectUseIcon SelectIcon;
    public GameObject WaveContentsToDragObj;
    public UserInfo User;

    public UISprite SpriteBtnReleaseAll;
    public UILabel LabelBtnUse;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SelectMonsterIconSet(MonsterData data, HaveMonster haveMon)
    {
        // Falls back to the shared user record when none was assigned, because the language and
        // the wave decks below are read from it.
        if (User == null)
        {
            User = DB.Instance.USER;
        }

        SelectIcon.MyIcon.spriteName = data.MonsterImgName + "_icon";
        SelectIcon.MyNameLabel.text = COMMON.UnitCodeToName((UNITCODE)data.MonsterCode);
        SelectIcon.MyLevelLabel.text = "LV " + haveMon.MonsterLv.ToString();
        SelectIcon.MyRankLabel.text = haveMon.MonsterRank;

        // Ranks S, SS and SSS get a green rank label; any other rank string, including an empty
        // one, takes the else branch.
        if (haveMon.MonsterRank == "S" || haveMon.MonsterRank == "SS" || haveMon.MonsterRank == "SSS")
        {
            SelectIcon.MyRankLabel.color = new Color(0.38f, 1.0f, 0.0f);
        }
        else
        {
            SelectIcon.MyRankLabel.color = new Color(255, 255, 255);
        }
        SelectIcon.MyCostLabel.text = data.Cost.ToString();
        MonsterAbilityData abilityData = jAssetBundleMng.MngMonsterAbilityData.Get(data.AbilityCode + 1, haveMon);
        SelectIcon.LabelHP.text = ((int)abilityData.HP).ToString();
        SelectIcon.LabelAP.text = ((int)abilityData.AP).ToString();
        SelectIcon.LabelSP.text = abilityData.SP.ToString();
        SelectIcon.LabelMoveSpeed.text = abilityData.MoveSpeed.ToString();
        // The gold cost looks up the grade name with "Gold" appended, while the soul stone cost
        // below uses the bare grade, both at the monster's current level.
        SelectIcon.LabelUpGold.text = jAssetBundleMng.MngUgradeData.GetConsumptionAmount(data.Grade + "Gold", haveMon.MonsterLv).ToString();
        SelectIcon.LabelUpSoulStone.text = jAssetBundleMng.MngUgradeData.GetConsumptionAmount(data.Grade, haveMon.MonsterLv).ToString();
        SelectIcon.UnitData = data;

        SelectIcon.UnitDescObj.SetActive(false);

        string loadPath = "Unit/" + data.MonsterName;
        // The prefab at Unit/<MonsterName> must exist and carry a yUnitCtrl, because the next line
        // reads its attack type without a null check.
        GameObject loadObj = Resources.Load(loadPath) as GameObject;

        SelectIcon.SpriteTypeIcon.spriteName = COMMON.GetMonsterAttackTypeImg(loadObj.GetComponent<yUnitCtrl>().MyAttackType);

        // The literal "none" marks a missing skill; otherwise only the text before the first '/'
        // is used as the localization key.
        if (data.PassiveSkill == "none")
        {
            SelectIcon.LabelSkillName1.text = "None";
        }
        else
        {
            string[] tempSkillName1 = data.PassiveSkill.ToString().Split('/');
            SelectIcon.LabelSkillName1.text = Localization.dictionary[tempSkillName1[0]][User.UserLenguage];
        }

        if (data.ActiveSkill == "none")
        {
            SelectIcon.LabelSkillName2.text = "None";
        }
        else
        {
            string[] tempSkillName2 = data.ActiveSkill.Split('/');
            SelectIcon.LabelSkillName2.text = tempSkillName2[0];
            SelectIcon.LabelSkillName2.text = Localization.dictionary[tempSkillName2[0]][User.UserLenguage];
        }

        // Returns the wave list scroll panel to its origin so each newly shown monster starts
        // unscrolled.
        WaveContentsToDragObj.transform.localPosition = new Vector3(0f, 0f, -20f);
        WaveContentsToDragObj.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);

        SpriteBtnReleaseAll.spriteName = "ui_btn_baceD01";

        LabelBtnUse.text = Localization.dictionary["Use"][User.UserLenguage];

        // Defaults are "Use" and the D01 sprite. A wave in any deck holding this same
        // MonsterUniqueNum switches the sprite to D04, and switches the label to "Move" if that
        // deck is the one being edited.
        for (int i = 0; i < 3; i++)
        {
            for(int j = 0; j < User.UserWaveDeckList.WaveDeckAll[i].WaveList.Count; j++)
            {
                if(User.UserWaveDeckList.WaveDeckAll[i].WaveList[j].Monster.MonsterUniqueNum == haveMon.MonsterUniqueNum)
                {
                    if(i == User.UserCurrentSettingWaveNum)
                    {
                        LabelBtnUse.text = Localization.dictionary["Move"][User.UserLenguage];
                    }

                    SpriteBtnReleaseAll.spriteName = "ui_btn_baceD04";
                    // Ends only the scan of this deck's waves; the outer loop still checks the
                    // remaining decks.
                    break;
                }
            }
        }
    }
}
