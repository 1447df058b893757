// The popup of an opened reward box: it shows what the box gave (gold, soul stones, diamonds, treasure points, then the unit cards), one at a time.
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// CreateBoxReward builds every piece hidden under RewardItemParentObj in the order it will appear.
/// ShowGetRewardBox shows the piece at RewardIDX, and each OK hides that piece and shows the next.
/// When the list runs out, the popup closes.
/// </summary>
public class PopupGetRewardBox : MonoBehaviour
{
    public GameObject RewardItemParentObj;
    /// <summary>
    /// Nothing in this class sets this back to 0, so it must be reset before a new box is shown, or
    /// the pieces before it are skipped.
    /// </summary>
    public int RewardIDX;
    private List<GameObject> RewardObjList = new List<GameObject>();

    public void CreateBoxReward(GetRewardBoxData data)
    {
        // what a box opened before left
        for (int i = 0; i < RewardObjList.Count; i++)
        {
            Destroy(RewardObjList[i]);
        }
        RewardObjList.Clear();

        // An amount of zero or below makes no piece, so a box that gives only cards starts at its
        // first card.
        if (data.GetGold > 0)
        {
            CreatePropertyReward("ui_icon_gold", data.GetGold);
        }
        if (data.GetSoulStone > 0)
        {
            CreatePropertyReward("ui_icon_soulstone", data.GetSoulStone);
        }
        if (data.GetDiamond > 0)
        {
            CreatePropertyReward("ui_icon_diamond", data.GetDiamond);
        }
        if (data.GetTreasure > 0)
        {
            CreatePropertyReward("ui_icon_treasure", data.GetTreasure);
        }

        // Cards come after the four amounts, normal before unique before artifact; a code listed
        // twice gives two cards.
        for (int i = 0; i < data.NormalCardCodeList.Count; i++)
        {
            CreateUnitReward(data.NormalCardCodeList[i]);
        }
        for (int i = 0; i < data.UniqueCardCodeList.Count; i++)
        {
            CreateUnitReward(data.UniqueCardCodeList[i]);
        }
        for (int i = 0; i < data.ArtifactCardCodeList.Count; i++)
        {
            CreateUnitReward(data.ArtifactCardCodeList[i]);
        }
    }

    void CreatePropertyReward(string spriteName, int amount)
    {
        GameObject _PropertyObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/PropertyReward"));
        _PropertyObj.transform.parent = RewardItemParentObj.transform;
        // Every amount piece sits at the same spot, and every card at another; they do not clash
        // because only one is active at a time.
        _PropertyObj.transform.localPosition = new Vector3(0, 30, 0);
        _PropertyObj.transform.localScale = Vector3.one;

        PropertyReward _Property = _PropertyObj.GetComponent<PropertyReward>();
        _Property.SpriteRewardType.spriteName = spriteName;
        _Property.LabelReward.text = amount.ToString();

        // It stays hidden until ShowGetRewardBox reaches its index.
        _PropertyObj.SetActive(false);
        RewardObjList.Add(_PropertyObj);
    }

    void CreateUnitReward(int monsterCode)
    {
        GameObject _UnitIcon = (GameObject)GameObject.Instantiate(Resources.Load("UI/RewardUnitIcon"));
        _UnitIcon.transform.parent = RewardItemParentObj.transform;
        _UnitIcon.transform.localPosition = new Vector3(-38, 77, 0);
        _UnitIcon.transform.localScale = new Vector3(1.13f, 1.13f, 1f);

        RewardUnitIcon _RewardUnitIcon = _UnitIcon.GetComponent<RewardUnitIcon>();
        MonsterData _UnitInfo = jAssetBundleMng.MngMonsterData.Get(monsterCode);
        _RewardUnitIcon.MyIcon.spriteName = _UnitInfo.MonsterImgName + "_icon";
        _RewardUnitIcon.MyNameLabel.text = COMMON.UnitCodeToName((UNITCODE)monsterCode);
        _RewardUnitIcon.MyCostLabel.text = _UnitInfo.Cost.ToString();

        _UnitIcon.SetActive(false);
        RewardObjList.Add(_UnitIcon);
    }

    // shows the reward at RewardIDX; with nothing to show, the popup closes
    public void ShowGetRewardBox()
    {
        // For example, with three pieces RewardIDX becomes 3 after the third OK, which equals
        // Count, so the popup closes; an empty box closes on the first show.
        if (RewardIDX >= RewardObjList.Count)
        {
            CloseGetRewardBox();
            return;
        }

        RewardObjList[RewardIDX].SetActive(true);
    }

    // OK button: the next reward, or closes after the last
    public void ClickGetRewardOk()
    {
        // After a close the list is empty, so this check keeps a further OK from indexing past it.
        if (RewardIDX < RewardObjList.Count)
        {
            RewardObjList[RewardIDX].SetActive(false);
        }
        RewardIDX += 1;

        ShowGetRewardBox();
    }

    void CloseGetRewardBox()
    {
        // The pieces are destroyed so the next box starts empty; RewardIDX is left where it
        // stopped.
        for (int i = 0; i < RewardObjList.Count; i++)
        {
            Destroy(RewardObjList[i]);
        }
        RewardObjList.Clear();

        gameObject.SetActive(false);
    }
}
