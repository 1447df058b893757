/*
 * Builds the end-of-battle reward icons on this popup once, from Start, after binding the shared
 * UserInfo. A dungeon win shows one icon per entry of the user's dungeon reward list; a PVP win
 * shows a trophy count while IsOverTrophy is false, plus one rest reward that alternates between
 * gold and soul stones across wins. Each icon is instantiated from a Resources prefab, parented
 * here at a base position for its kind, and collected so the last step can spread two to four
 * icons vertically. When PlayerScore does not exceed EnemyScore, no icon is made.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupDungeonReward : MonoBehaviour {
    public UserInfo User;
    public GameObject PlayMenuObj;



	/// <summary>
	/// CreateDungeonReward reads User, so it must run after this assignment; PlayMenuObj must carry
	/// a yPlayMain component by then.
	/// </summary>
	void Start () {
        User = DB.Instance.USER;
        CreateDungeonReward(); 
	}
	

	void Update () {
	
	}


    public void CreateDungeonReward()
    {
        // DungeonReward
        
        List<GameObject> rewards = new List<GameObject>();

        // Only the DUNGEON and PVP battle kinds produce rewards.
        if (User.UserBattleKind == BATTLEKIND.DUNGEON)
        {
            // Strictly greater: equal scores make no reward icons.
            if (PlayMenuObj.GetComponent<yPlayMain>().PlayerScore > PlayMenuObj.GetComponent<yPlayMain>().EnemyScore)
            {
                // The list is read as it stands when this popup's Start runs, so it must be filled
                // before then.
                DungeonRewardList drl = User.UserDungeonInfo.DungeonRewardDataList;


                // Icons are created in list order, which becomes their top-to-bottom order after
                // the spacing step.
                for (int i = 0; i < drl.RewardList.Count; i++)
                {
                    // Matching is on exact, case-sensitive type strings; an entry whose type
                    // matches no case adds nothing and is left out of the layout count.
                    switch (drl.RewardList[i].RewardType)
                    {
                        // Monster icons sit at (-40, 60), unlike the (0, 9) or (0, 40) of other
                        // kinds, so the spacing offsets below add to a different base.
                        case "Monster":

                            GameObject go = Instantiate(Resources.Load("UI/RewardUnitIcon")) as GameObject;
                            // Parenting before setting local position and scale makes those values
                            // relative to this popup.
                            go.transform.parent = this.gameObject.transform;
                            go.transform.localPosition = new Vector3(-40f, 60f, 0f);
                            go.transform.localScale = Vector3.one;

                            RewardUnitIcon unitIcon = go.GetComponent<RewardUnitIcon>();
                            // For a monster reward RewardItem holds the monster code, used both
                            // for the data lookup and, cast to UNITCODE, for the name; the cost
                            // label shows the monster's cost.
                            MonsterData md = jAssetBundleMng.MngMonsterData.Get(drl.RewardList[i].RewardItem);

                            unitIcon.MyIcon.spriteName = md.MonsterImgName + "_icon";
                            unitIcon.MyNameLabel.text = COMMON.UnitCodeToName((UNITCODE)drl.RewardList[i].RewardItem);
                            unitIcon.MyCostLabel.text = md.Cost.ToString();
                            rewards.Add(go);
                            break;
                        // Gold, SoulStone and the four box kinds use the PropertyReward prefab at
                        // base y 9 with a sprite for the type and RewardItem shown as the amount.
                        case "Gold":
                            GameObject goGold = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                            goGold.transform.parent = this.gameObject.transform;
                            goGold.transform.localPosition = new Vector3(0f, 9f, 0f);
                            goGold.transform.localScale = Vector3.one;
                            PropertyReward prGold = goGold.GetComponent<PropertyReward>();
                            prGold.SpriteRewardType.spriteName = "ui_icon_gold";
                            prGold.LabelReward.text = drl.RewardList[i].RewardItem.ToString();
                            rewards.Add(goGold);
                            break;
                        // Mine, Wood, Gas and ActionKey use the TestReward prefab at base y 40
                        // with a fixed text type label instead of a sprite.
                        case "Mine":
                            GameObject goMine = Instantiate(Resources.Load("UI/TestReward")) as GameObject;
                            goMine.transform.parent = this.gameObject.transform;
                            goMine.transform.localPosition = new Vector3(0f, 40f, 0f);
                            goMine.transform.localScale = Vector3.one;
                            TestReward trMine = goMine.GetComponent<TestReward>();
                            trMine.LabelRewardType.text = "Stone";
                            trMine.LabelReward.text = drl.RewardList[i].RewardItem.ToString();
                            rewards.Add(goMine);
                            break;
                        case "Wood":
                            GameObject goWood = Instantiate(Resources.Load("UI/TestReward")) as GameObject;
                            goWood.transform.parent = this.gameObject.transform;
                            goWood.transform.localPosition = new Vector3(0f, 40f, 0f);
                            goWood.transform.localScale = Vector3.one;
                            TestReward trWood = goWood.GetComponent<TestReward>();
                            trWood.LabelRewardType.text = "목재";
                            trWood.LabelReward.text = drl.RewardList[i].RewardItem.ToString();
                            rewards.Add(goWood);
                            break;
                        case "Gas":
                            GameObject goGas = Instantiate(Resources.Load("UI/TestReward")) as GameObject;
                            goGas.transform.parent = this.gameObject.transform;
                            goGas.transform.localPosition = new Vector3(0f, 40f, 0f);
                            goGas.transform.localScale = Vector3.one;
                            TestReward trGas = goGas.GetComponent<TestReward>();
                            trGas.LabelRewardType.text = "가스";
                            trGas.LabelReward.text = drl.RewardList[i].RewardItem.ToString();
                            rewards.Add(goGas);
                            break;
                        // Diamond uses PropertyReward like gold but sits at base y 40, so it lands
                        // 31 units higher than the other PropertyReward kinds after the same
                        // offset.
                        case "Diamond":
                            GameObject goDia = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                            goDia.transform.parent = this.gameObject.transform;
                            goDia.transform.localPosition = new Vector3(0f, 40f, 0f);
                            goDia.transform.localScale = Vector3.one;
                            PropertyReward prDia = goDia.GetComponent<PropertyReward>();
                            prDia.SpriteRewardType.spriteName = "ui_icon_diamond";
                            prDia.LabelReward.text = drl.RewardList[i].RewardItem.ToString();
                            rewards.Add(goDia);
                            break;
                        case "SoulStone":
                            GameObject goSoulStone = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                            goSoulStone.transform.parent = this.gameObject.transform;
                            goSoulStone.transform.localPosition = new Vector3(0f, 9f, 0f);
                            goSoulStone.transform.localScale = Vector3.one;
                            PropertyReward prSoulStone = goSoulStone.GetComponent<PropertyReward>();
                            prSoulStone.SpriteRewardType.spriteName = "ui_icon_soulstone";
                            prSoulStone.LabelReward.text = drl.RewardList[i].RewardItem.ToString();
                            rewards.Add(goSoulStone);
                            break;
                        case "ActionKey":
                            GameObject goKey = Instantiate(Resources.Load("UI/TestReward")) as GameObject;
                            goKey.transform.parent = this.gameObject.transform;
                            goKey.transform.localPosition = new Vector3(0f, 40f, 0f);
                            goKey.transform.localScale = Vector3.one;
                            TestReward trKey = goKey.GetComponent<TestReward>();
                            trKey.LabelRewardType.text = "열쇠";
                            trKey.LabelReward.text = drl.RewardList[i].RewardItem.ToString();
                            rewards.Add(goKey);
                            break;
                        // The four box kinds differ only in sprite: a, b, c and d for normal,
                        // rare, unique and artifact.
                        case "NormalBox":
                            GameObject goNormalBox = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                            goNormalBox.transform.parent = this.gameObject.transform;
                            goNormalBox.transform.localPosition = new Vector3(0f, 9f, 0f);
                            goNormalBox.transform.localScale = Vector3.one;
                            PropertyReward prNormalBox = goNormalBox.GetComponent<PropertyReward>();
                            prNormalBox.SpriteRewardType.spriteName = "ui_icon_box_a";
                            prNormalBox.LabelReward.text = drl.RewardList[i].RewardItem.ToString();
                            rewards.Add(goNormalBox);
                            break;
                        case "RareBox":
                            GameObject goRareBox = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                            goRareBox.transform.parent = this.gameObject.transform;
                            goRareBox.transform.localPosition = new Vector3(0f, 9f, 0f);
                            goRareBox.transform.localScale = Vector3.one;
                            PropertyReward prRareBox = goRareBox.GetComponent<PropertyReward>();
                            prRareBox.SpriteRewardType.spriteName = "ui_icon_box_b";
                            prRareBox.LabelReward.text = drl.RewardList[i].RewardItem.ToString();
                            rewards.Add(goRareBox);
                            break;
                        case "UniqueBox":
                            GameObject goUniqueBox = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                            goUniqueBox.transform.parent = this.gameObject.transform;
                            goUniqueBox.transform.localPosition = new Vector3(0f, 9f, 0f);
                            goUniqueBox.transform.localScale = Vector3.one;
                            PropertyReward prUniqueBox = goUniqueBox.GetComponent<PropertyReward>();
                            prUniqueBox.SpriteRewardType.spriteName = "ui_icon_box_c";
                            prUniqueBox.LabelReward.text = drl.RewardList[i].RewardItem.ToString();
                            rewards.Add(goUniqueBox);
                            break;
                        case "ArtifactBox":
                            GameObject goArtifactBox = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                            goArtifactBox.transform.parent = this.gameObject.transform;
                            goArtifactBox.transform.localPosition = new Vector3(0f, 9f, 0f);
                            goArtifactBox.transform.localScale = Vector3.one;
                            PropertyReward prArtifactBox = goArtifactBox.GetComponent<PropertyReward>();
                            prArtifactBox.SpriteRewardType.spriteName = "ui_icon_box_d";
                            prArtifactBox.LabelReward.text = drl.RewardList[i].RewardItem.ToString();
                            rewards.Add(goArtifactBox);
                            break;
                    }
                }
            }
        }
        else if (User.UserBattleKind == BATTLEKIND.PVP)
        {
            // PVP icons also need PlayerScore strictly above EnemyScore.
            if (PlayMenuObj.GetComponent<yPlayMain>().PlayerScore > PlayMenuObj.GetComponent<yPlayMain>().EnemyScore)
            {
                // The key holds which rest reward to give next; a missing key starts with gold. A
                // stored value other than "Gold" or "SoulStone" shows no rest reward and is never
                // rewritten.
                string restRewardType = PlayerPrefs.GetString("PvpRestRewardType", "Gold");

                if (User.IsOverTrophy == false)
                {
                    int tropyReward = 1;
                    // The outer check already requires PlayerScore above EnemyScore, so this holds
                    // here and the label reads 3.
                    if (PlayMenuObj.GetComponent<yPlayMain>().PlayerScore > PlayMenuObj.GetComponent<yPlayMain>().EnemyScore)
                    {
                        tropyReward = 3;
                    }
                    // The trophy, when made, is added before the rest reward, so it sits on top
                    // after spacing.
                    GameObject goTrophy = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                    goTrophy.transform.parent = this.gameObject.transform;
                    goTrophy.transform.localPosition = new Vector3(0f, 9f, 0f);
                    goTrophy.transform.localScale = Vector3.one;
                    PropertyReward prTrophy = goTrophy.GetComponent<PropertyReward>();
                    prTrophy.SpriteRewardType.spriteName = "ui_icon_trophy";
                    prTrophy.LabelReward.text = tropyReward.ToString();
                    rewards.Add(goTrophy);
                }



                // Gold shows a fixed 20 and queues SoulStone for the next win; SoulStone shows 10
                // and queues Gold, so wins alternate 20 gold, 10 soul stones, 20 gold.
                if (restRewardType == "Gold")
                {
                    GameObject goGold = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                    goGold.transform.parent = this.gameObject.transform;
                    goGold.transform.localPosition = new Vector3(0f, 9f, 0f);
                    goGold.transform.localScale = Vector3.one;
                    PropertyReward prGold = goGold.GetComponent<PropertyReward>();
                    prGold.SpriteRewardType.spriteName = "ui_icon_gold";
                    prGold.LabelReward.text = "20";
                    rewards.Add(goGold);

                    // The preference is written while the popup is built, so each run of this
                    // popup's Start after a PVP win advances the rotation by one.
                    PlayerPrefs.SetString("PvpRestRewardType", "SoulStone");
                }
                else if (restRewardType == "SoulStone")
                {
                    GameObject goSoulStone = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
                    goSoulStone.transform.parent = this.gameObject.transform;
                    goSoulStone.transform.localPosition = new Vector3(0f, 9f, 0f);
                    goSoulStone.transform.localScale = Vector3.one;
                    PropertyReward prSoulStone = goSoulStone.GetComponent<PropertyReward>();
                    prSoulStone.SpriteRewardType.spriteName = "ui_icon_soulstone";
                    prSoulStone.LabelReward.text = "10";
                    rewards.Add(goSoulStone);
                    PlayerPrefs.SetString("PvpRestRewardType", "Gold");
                }
            }
            
        }
        
        
        // Offsets add to each icon's own base y, in creation order from top to bottom. Example:
        // Gold (base 9) then Mine (base 40) end at 57 and 0; a trophy then gold, both at 9, end at
        // 57 and -31.
        if (rewards.Count == 2)
        {
            rewards[0].transform.localPosition += new Vector3(0f, 48f, 0f);
            rewards[1].transform.localPosition += new Vector3(0f, -40f, 0f);
        }
        else if (rewards.Count == 3)
        {
            // Three icons are spaced 62 apart around their base, with the middle one unmoved.
            rewards[0].transform.localPosition += new Vector3(0f, 62f, 0f);
            rewards[1].transform.localPosition += new Vector3(0f, 0f, 0f);
            rewards[2].transform.localPosition += new Vector3(0f, -62f, 0f);
        }
        else if (rewards.Count == 4)
        {
            // Four icons step down 52 each, from +84 to -72; one icon, or five or more, get no
            // offset, so icons of the same kind share their base position.
            rewards[0].transform.localPosition += new Vector3(0f, 84f, 0f);
            rewards[1].transform.localPosition += new Vector3(0f, 32f, 0f);
            rewards[2].transform.localPosition += new Vector3(0f, -20f, 0f);
            rewards[3].transform.localPosition += new Vector3(0f, -72f, 0f);
        }
    }
}
