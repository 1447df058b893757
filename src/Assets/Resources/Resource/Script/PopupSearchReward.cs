/*
 * Builds the dungeon search reward popup: CreateSearchReward reads the current user's dungeon
 * reward list, clones one PropertyReward prefab under ParentRewardObj for each reward type it
 * recognizes, then spreads two or three of them across a row. Each entry shows the reward amount
 * plus either an icon sprite or a text label naming the type. ClickBtnCloss destroys the children
 * under ParentRewardObj and hides the popup, so closing between opens keeps entries from a
 * previous list from piling up under the parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupSearchReward : MonoBehaviour {

	# region 클래스 변수

	// 유저데이타
	public UserInfo User;

	// 보상을 표시하는 부모 오브젝트
	public GameObject ParentRewardObj;
	
	// 영혼석
	public UILabel LabelSoulStone;
	
	# endregion

	void Start()
	{
	
	}
	
	void Update()
	{
	
	}

	// 탐색보상 리스트 생성
	public void CreateSearchReward()
	{
		// User is re-read from the DB singleton on each call, so the list is built from whoever is
		// the current user at that moment.
		User = DB.Instance.USER;
		// 데이터 임시 보관
		DungeonRewardList TemDungeonRewardList = User.UserDungeonInfo.DungeonRewardDataList;
		// 리스트로 보관
		List<GameObject> ListObjProperty = new List<GameObject>();
		
		// Entries are handled in list order, which is also their left-to-right order in the layout
		// below; an entry whose type matches no case creates no object.
		for( int i = 0; i < TemDungeonRewardList.RewardList.Count; i++ )
		{
			// RewardType is compared as an exact string, so a value differing only in letter case
			// falls through every case.
			switch( TemDungeonRewardList.RewardList[i].RewardType )
			{
			// Monster rewards are ignored here, so they add nothing to ListObjProperty and do not
			// affect the spacing after the loop.
			case "Monster":
				break;
			case "Gold":
				// Every case clones the same prefab at local position (0, 40, 0); the horizontal
				// offset is added only after the loop, once the number of created entries is
				// known.
				GameObject ObjReward_Gold = Instantiate(Resources.Load( "UI/PropertyReward" )) as GameObject;
				ObjReward_Gold.transform.parent = ParentRewardObj.transform;
				ObjReward_Gold.transform.localPosition = new Vector3( 0.0f, 40.0f, 0.0f );
				ObjReward_Gold.transform.localScale = Vector3.one;
				PropertyReward Cont_Property_Gold = ObjReward_Gold.GetComponent<PropertyReward>();
				// Gold, Diamond and the four box types identify themselves with an icon sprite,
				// while Mine, Wood, Gas and ActionKey set the type label text instead.
				Cont_Property_Gold.SpriteRewardType.spriteName = "ui_icon_gold";
				Cont_Property_Gold.LabelReward.text = TemDungeonRewardList.RewardList[i].RewardItem.ToString();
				ListObjProperty.Add( ObjReward_Gold );
				break;
			case "Mine":
				GameObject ObjReward_Mine = Instantiate(Resources.Load( "UI/PropertyReward" )) as GameObject;
				ObjReward_Mine.transform.parent = ParentRewardObj.transform;
				ObjReward_Mine.transform.localPosition = new Vector3( 0.0f, 40.0f, 0.0f );
				ObjReward_Mine.transform.localScale = Vector3.one;
				PropertyReward Cont_Property_Mine = ObjReward_Mine.GetComponent<PropertyReward>();
				// The label is a fixed Korean word, so this entry shows the same text whatever the
				// user's language setting.
				Cont_Property_Mine.LabelRewardType.text = "광석";
				Cont_Property_Mine.LabelReward.text = TemDungeonRewardList.RewardList[i].RewardItem.ToString();
				ListObjProperty.Add( ObjReward_Mine );
				break;
			case "Wood":
				GameObject ObjReward_Wood = Instantiate(Resources.Load( "UI/PropertyReward" )) as GameObject;
				ObjReward_Wood.transform.parent = ParentRewardObj.transform;
				ObjReward_Wood.transform.localPosition = new Vector3( 0.0f, 40.0f, 0.0f );
				ObjReward_Wood.transform.localScale = Vector3.one;
				PropertyReward Cont_Property_Wood = ObjReward_Wood.GetComponent<PropertyReward>();
				Cont_Property_Wood.LabelRewardType.text = "목재";
				Cont_Property_Wood.LabelReward.text = TemDungeonRewardList.RewardList[i].RewardItem.ToString();
				ListObjProperty.Add( ObjReward_Wood );
				break;
			case "Gas":
				GameObject ObjReward_Gas = Instantiate(Resources.Load( "UI/PropertyReward" )) as GameObject;
				ObjReward_Gas.transform.parent = ParentRewardObj.transform;
				ObjReward_Gas.transform.localPosition = new Vector3( 0.0f, 40.0f, 0.0f );
				ObjReward_Gas.transform.localScale = Vector3.one;
				PropertyReward Cont_Property_Gas = ObjReward_Gas.GetComponent<PropertyReward>();
				Cont_Property_Gas.LabelRewardType.text = "가스";
				Cont_Property_Gas.LabelReward.text = TemDungeonRewardList.RewardList[i].RewardItem.ToString();
				ListObjProperty.Add( ObjReward_Gas );
				break;
			case "Diamond":
				GameObject ObjReward_Diamond = Instantiate(Resources.Load( "UI/PropertyReward" )) as GameObject;
				ObjReward_Diamond.transform.parent = ParentRewardObj.transform;
				ObjReward_Diamond.transform.localPosition = new Vector3( 0.0f, 40.0f, 0.0f );
				ObjReward_Diamond.transform.localScale = Vector3.one;
				PropertyReward Cont_Property_Diamond = ObjReward_Diamond.GetComponent<PropertyReward>();
				Cont_Property_Diamond.SpriteRewardType.spriteName = "ui_icon_diamond";
				Cont_Property_Diamond.LabelReward.text = TemDungeonRewardList.RewardList[i].RewardItem.ToString();
				ListObjProperty.Add( ObjReward_Diamond );
				break;
			case "SoulStone":
				GameObject ObjReward_SoulSton = Instantiate(Resources.Load( "UI/PropertyReward" )) as GameObject;
				ObjReward_SoulSton.transform.parent = ParentRewardObj.transform;
				ObjReward_SoulSton.transform.localPosition = new Vector3( 0.0f, 40.0f, 0.0f );
				// SoulStone is the only entry scaled up, to 1.5 on X and Y, and the only one that
				// also writes to a field of this class.
				ObjReward_SoulSton.transform.localScale = new Vector3( 1.5f, 1.5f, 1.0f );
				PropertyReward Cont_Property_SoulSton = ObjReward_SoulSton.GetComponent<PropertyReward>();
				Cont_Property_SoulSton.SpriteRewardType.spriteName = "ui_icon_soulstone";
				Cont_Property_SoulSton.LabelReward.text = TemDungeonRewardList.RewardList[i].RewardItem.ToString();
				// LabelSoulStone receives the user's total soul stones, not the amount in this
				// reward, which goes to the entry's own label above.
				LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();
				ListObjProperty.Add( ObjReward_SoulSton );
				break;
			case "ActionKey":
				GameObject ObjReward_ActionKey = Instantiate(Resources.Load( "UI/PropertyReward" )) as GameObject;
				ObjReward_ActionKey.transform.parent = ParentRewardObj.transform;
				ObjReward_ActionKey.transform.localPosition = new Vector3( 0.0f, 40.0f, 0.0f );
				ObjReward_ActionKey.transform.localScale = Vector3.one;
				PropertyReward Cont_Property_ActionKey = ObjReward_ActionKey.GetComponent<PropertyReward>();
				Cont_Property_ActionKey.LabelRewardType.text = "열쇠";
				Cont_Property_ActionKey.LabelReward.text = TemDungeonRewardList.RewardList[i].RewardItem.ToString();
				ListObjProperty.Add( ObjReward_ActionKey );
				break;
			case "NormalBox":
				GameObject ObjReward_NormalBox = Instantiate(Resources.Load( "UI/PropertyReward" )) as GameObject;
				ObjReward_NormalBox.transform.parent = ParentRewardObj.transform;
				ObjReward_NormalBox.transform.localPosition = new Vector3( 0.0f, 40.0f, 0.0f );
				ObjReward_NormalBox.transform.localScale = Vector3.one;
				PropertyReward Cont_Property_NormalBox = ObjReward_NormalBox.GetComponent<PropertyReward>();
				Cont_Property_NormalBox.SpriteRewardType.spriteName = "ui_icon_box_a";
				Cont_Property_NormalBox.LabelReward.text = TemDungeonRewardList.RewardList[i].RewardItem.ToString();
				ListObjProperty.Add( ObjReward_NormalBox );
				break;
			case "RareBox":
				GameObject ObjReward_RareBox = Instantiate(Resources.Load( "UI/PropertyReward" )) as GameObject;
				ObjReward_RareBox.transform.parent = ParentRewardObj.transform;
				ObjReward_RareBox.transform.localPosition = new Vector3( 0.0f, 40.0f, 0.0f );
				ObjReward_RareBox.transform.localScale = Vector3.one;
				PropertyReward Cont_Property_RareBox = ObjReward_RareBox.GetComponent<PropertyReward>();
				Cont_Property_RareBox.SpriteRewardType.spriteName = "ui_icon_box_b";
				Cont_Property_RareBox.LabelReward.text = TemDungeonRewardList.RewardList[i].RewardItem.ToString();
				ListObjProperty.Add( ObjReward_RareBox );
				break;
			case "UniqueBox":
				GameObject ObjReward_UniqueBox = Instantiate(Resources.Load( "UI/PropertyReward" )) as GameObject;
				ObjReward_UniqueBox.transform.parent = ParentRewardObj.transform;
				ObjReward_UniqueBox.transform.localPosition = new Vector3( 0.0f, 40.0f, 0.0f );
				ObjReward_UniqueBox.transform.localScale = Vector3.one;
				PropertyReward Cont_Property_UniqueBox = ObjReward_UniqueBox.GetComponent<PropertyReward>();
				Cont_Property_UniqueBox.SpriteRewardType.spriteName = "ui_icon_box_c";
				Cont_Property_UniqueBox.LabelReward.text = TemDungeonRewardList.RewardList[i].RewardItem.ToString();
				ListObjProperty.Add( ObjReward_UniqueBox );
				break;
			case "ArtifactBox":
				GameObject ObjReward_ArtifactBox = Instantiate(Resources.Load( "UI/PropertyReward" )) as GameObject;
				ObjReward_ArtifactBox.transform.parent = ParentRewardObj.transform;
				ObjReward_ArtifactBox.transform.localPosition = new Vector3( 0.0f, 40.0f, 0.0f );
				ObjReward_ArtifactBox.transform.localScale = Vector3.one;
				PropertyReward Cont_Property_ArtifactBox = ObjReward_ArtifactBox.GetComponent<PropertyReward>();
				Cont_Property_ArtifactBox.SpriteRewardType.spriteName = "ui_icon_box_d";
				Cont_Property_ArtifactBox.LabelReward.text = TemDungeonRewardList.RewardList[i].RewardItem.ToString();
				ListObjProperty.Add( ObjReward_ArtifactBox );
				break;
			}
		}
		
		// Spacing depends on the count: one entry stays at x 0; two move to x -110 and 110; three
		// put the first at -170 and the last at 170. With four or more, no offset is applied and
		// all stay at x 0.
		if( ListObjProperty.Count == 2 )
		{
			ListObjProperty[0].transform.localPosition += new Vector3( -110.0f, 0.0f, 0.0f );
			ListObjProperty[1].transform.localPosition += new Vector3( 110.0f, 0.0f, 0.0f );
		}
		else if( ListObjProperty.Count == 3 )
		{
			// The middle entry of three keeps x 0, so the row reads -170, 0, 170.
			ListObjProperty[0].transform.localPosition += new Vector3( -170.0f, 0.0f, 0.0f );
			ListObjProperty[2].transform.localPosition += new Vector3( 170.0f, 0.0f, 0.0f );
		}
	}

	// 팝업창 닫기
	public void ClickBtnCloss()
	{
		// 보상 리스트 초기화
		foreach( Transform child in ParentRewardObj.transform )
		{
			// Unity's Destroy takes effect at the end of the frame, so enumerating the transform
			// while destroying its children still visits each one.
			Destroy(child.gameObject);
		}
		// Only the created entries are removed; LabelSoulStone keeps the last value written to it.
		gameObject.SetActive( false );
	}
}
