/*
 * Fills an endless-battle result popup with reward widgets. On Start it takes the user from the DB
 * singleton, finds the reward list for the user's current endless stage, and makes one prefab
 * instance per recognized reward entry as a child of this object. Each reward type picks a prefab,
 * a sprite or label and a base local position. Once all entries are processed, a vertical offset
 * chosen by list index is added when there are two, three or four widgets, so they stack instead
 * of overlapping.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupInfinityReward : MonoBehaviour
{
	//----------instance----------
	public UserInfo User;
	/// <summary>
	/// Must hold a yPlayMain component; here it is read only for the score debug log.
	/// </summary>
	public GameObject PlayMenuObj;
	
	//----------instance----------

	public void CreateInfinityReward()
	{
		// Widgets are collected in reward-list order, and that order decides the vertical offset
		// each one gets after the loop. Entries of unknown type add nothing.
		List<GameObject> Obj = new List<GameObject>();
		//승리시 던전 보상 아이템

		
		Debug.Log ("End Mission Result = " + PlayMenuObj.GetComponent<yPlayMain> ().PlayerScore + " , "
			+ PlayMenuObj.GetComponent<yPlayMain> ().EnemyScore);

		// Stage number comes from the user's endless battle level for the challenge code currently
		// stored in UserEndlessInfoData.
		int InfinityStage = User.GetUserEndlessBattleLevel(User.UserEndlessInfoData.ChallengeEndlessCode);

		// A stage at or beyond the level count is replaced by count + 1 before the lookup.
		if(InfinityStage >= jAssetBundleMng.MngInfinityLevelData.GetCount() )
		{
			InfinityStage = jAssetBundleMng.MngInfinityLevelData.GetCount() + 1;
		}

		// Stages are treated as 1-based, so stage 3 reads the level info at index 2.
		DungeonRewardList RewardList =  jAssetBundleMng.MngInfinityLevelData.GetLevelInfo(InfinityStage - 1).InfinityLevelRewardList;

		for (int i = 0; i < RewardList.RewardList.Count; i++)
		{
			// The match is an exact string comparison, so any other spelling or casing falls
			// through to default and shows no widget.
			switch(RewardList.RewardList[i].RewardType)
			{
			case "Monster":
				//unit icon
                GameObject UniticonObj = Instantiate(Resources.Load("UI/RewardUnitIcon")) as GameObject;
				// Assigning parent keeps the world transform, so local position and scale are set
				// after parenting to place the widget inside this popup.
				UniticonObj.transform.parent = this.gameObject.transform;
				UniticonObj.transform.localPosition = new Vector3(-40, 60, 0);
				UniticonObj.transform.localScale = Vector3.one;
				
				RewardUnitIcon UnitIcon = UniticonObj.GetComponent<RewardUnitIcon>();
				// For Monster entries, RewardItem is a monster code used to find its image, name
				// and cost. For every other type it is shown as an amount.
				MonsterData selectUnit = jAssetBundleMng.MngMonsterData.Get(RewardList.RewardList[i].RewardItem);
				UnitIcon.MyIcon.spriteName = selectUnit.MonsterImgName + "_icon";
						// The same code is cast to UNITCODE to get the display name.
						UnitIcon.MyNameLabel.text = COMMON.UnitCodeToName ((UNITCODE)RewardList.RewardList[i].RewardItem);
						UnitIcon.MyCostLabel.text = selectUnit.Cost.ToString ();
				
				Obj.Add (UniticonObj);
				
				break;
			case "Gold":
				//gold
                GameObject objG = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
				objG.transform.parent = this.gameObject.transform;
				// Gold, soul stone and the four box types start at y 9. Mine, Wood, Gas, Diamond
				// and ActionKey start at y 40, and the unit icon starts at (-40, 60).
				objG.transform.localPosition = new Vector3(0, 9, 0);
				objG.transform.localScale = Vector3.one;
				
				PropertyReward PGold = objG.GetComponent<PropertyReward>();
				PGold.SpriteRewardType.spriteName = "ui_icon_gold";
				// The amount is printed as-is with no formatting.
				PGold.LabelReward.text = RewardList.RewardList[i].RewardItem.ToString();
				Obj.Add (objG);
				break;
			case "Mine":
				//Mine
                GameObject objM = Instantiate(Resources.Load("UI/TestReward")) as GameObject;
				objM.transform.parent = this.gameObject.transform;
				objM.transform.localPosition = new Vector3(0, 40, 0);
				objM.transform.localScale = Vector3.one;
				
				TestReward MineReward = objM.GetComponent<TestReward>();
				// TestReward shows the reward type as label text, while PropertyReward uses a
				// sprite.
				MineReward.LabelRewardType.text = "Stone";
				MineReward.LabelReward.text = RewardList.RewardList[i].RewardItem.ToString();
				Obj.Add (objM);
				break;
			case "Wood":
				//Wood
                GameObject objW = Instantiate(Resources.Load("UI/TestReward")) as GameObject;
				objW.transform.parent = this.gameObject.transform;
				objW.transform.localPosition = new Vector3(0, 40, 0);
				objW.transform.localScale = Vector3.one;
				
				TestReward WoodReward = objW.GetComponent<TestReward>();
				WoodReward.LabelRewardType.text = "목재";
				WoodReward.LabelReward.text = RewardList.RewardList[i].RewardItem.ToString();
				Obj.Add (objW);
				break;
			case "Gas":
				//Gas
				GameObject objS = (GameObject)Instantiate(Resources.Load("UI/TestReward"));
				objS.transform.parent = this.gameObject.transform;
				objS.transform.localPosition = new Vector3(0, 40, 0);
				objS.transform.localScale = Vector3.one;
				
				TestReward GasReward = objS.GetComponent<TestReward>();
				GasReward.LabelRewardType.text = "가스";
				GasReward.LabelReward.text = RewardList.RewardList[i].RewardItem.ToString();
				Obj.Add (objS);
				break;
			case "Diamond":
				//diamond
                GameObject objD = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
				objD.transform.parent = this.gameObject.transform;
				objD.transform.localPosition = new Vector3(0, 40, 0);
				objD.transform.localScale = Vector3.one;
				
				PropertyReward PDia = objD.GetComponent<PropertyReward>();
				PDia.SpriteRewardType.spriteName = "ui_icon_diamond";
				PDia.LabelReward.text = RewardList.RewardList[i].RewardItem.ToString();
				Obj.Add (objD);
				break;
			case "SoulStone":
				//soulstone
                GameObject objSS = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
				objSS.transform.parent = this.gameObject.transform;
				objSS.transform.localPosition = new Vector3(0, 9, 0);
				objSS.transform.localScale = Vector3.one;
				
				PropertyReward PSoulstone = objSS.GetComponent<PropertyReward>();
				PSoulstone.SpriteRewardType.spriteName = "ui_icon_soulstone";
				PSoulstone.LabelReward.text = RewardList.RewardList[i].RewardItem.ToString();
				Obj.Add (objSS);
				break;
			case "ActionKey":
				//ActionKey
                GameObject objAK = Instantiate(Resources.Load("UI/TestReward")) as GameObject;
				objAK.transform.parent = this.gameObject.transform;
				objAK.transform.localPosition = new Vector3(0, 40, 0);
				objAK.transform.localScale = Vector3.one;
				
				TestReward ActionKey = objAK.GetComponent<TestReward>();
				ActionKey.LabelRewardType.text = "열쇠";
				ActionKey.LabelReward.text = RewardList.RewardList[i].RewardItem.ToString();
				Obj.Add (objAK);
				break;
			case "NormalBox":
				//NormalBox
                GameObject objNA = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
				objNA.transform.parent = this.gameObject.transform;
				objNA.transform.localPosition = new Vector3(0, 9, 0);
				objNA.transform.localScale = Vector3.one;
				
				PropertyReward PNormalBox = objNA.GetComponent<PropertyReward>();
				PNormalBox.SpriteRewardType.spriteName = "ui_icon_box_a";
				PNormalBox.LabelReward.text = RewardList.RewardList[i].RewardItem.ToString();
				Obj.Add (objNA);
				break;
			case "RareBox":
				//RareBox
                GameObject objRA = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
				objRA.transform.parent = this.gameObject.transform;
				objRA.transform.localPosition = new Vector3(0, 9, 0);
				objRA.transform.localScale = Vector3.one;
				
				PropertyReward PRareBox = objRA.GetComponent<PropertyReward>();
				PRareBox.SpriteRewardType.spriteName = "ui_icon_box_b";
				PRareBox.LabelReward.text = RewardList.RewardList[i].RewardItem.ToString();
				Obj.Add (objRA);
				break;
			case "UniqueBox":
				//UniqueBox
                GameObject objUA = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
				objUA.transform.parent = this.gameObject.transform;
				objUA.transform.localPosition = new Vector3(0, 9, 0);
				objUA.transform.localScale = Vector3.one;
				
				PropertyReward PUniqueBox = objUA.GetComponent<PropertyReward>();
				PUniqueBox.SpriteRewardType.spriteName = "ui_icon_box_c";
				PUniqueBox.LabelReward.text = RewardList.RewardList[i].RewardItem.ToString();
				Obj.Add (objUA);
				break;
			case "ArtifactBox":
				//ArtifactBox
                GameObject objAA = Instantiate(Resources.Load("UI/PropertyReward")) as GameObject;
				objAA.transform.parent = this.gameObject.transform;
				objAA.transform.localPosition = new Vector3(0, 9, 0);
				objAA.transform.localScale = Vector3.one;
				
				PropertyReward PArtifactBox = objAA.GetComponent<PropertyReward>();
				PArtifactBox.SpriteRewardType.spriteName = "ui_icon_box_d";
				PArtifactBox.LabelReward.text = RewardList.RewardList[i].RewardItem.ToString();
				Obj.Add (objAA);
				break;
			default:
				break;
			}
		}


		// Offsets are added to each widget's base position. For example, three gold widgets at y 9
		// end at 71, 9 and -53. With one widget, or more than four, no offset is applied, and
		// widgets that share a base position overlap.
		if (Obj.Count == 2)
		{
			Obj[0].transform.localPosition += new Vector3(0, 48, 0);
			Obj[1].transform.localPosition += new Vector3(0, -40, 0);
		}
		else if (Obj.Count == 3)
		{
			Obj[0].transform.localPosition += new Vector3(0, 62, 0);
			Obj[1].transform.localPosition += new Vector3(0, 0, 0);
			Obj[2].transform.localPosition += new Vector3(0, -62, 0);
		}
		else if (Obj.Count == 4)
		{
			Obj[0].transform.localPosition += new Vector3(0, 84, 0);
			Obj[1].transform.localPosition += new Vector3(0, 32, 0);
			Obj[2].transform.localPosition += new Vector3(0, -20, 0);
			Obj[3].transform.localPosition += new Vector3(0, -72, 0);
		}
		
	}


	// Use this for initialization
	void Start()
	{
		// User has to be assigned before CreateInfinityReward runs, because the stage lookup reads
		// it.
		User = DB.Instance.USER;
		CreateInfinityReward();
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
