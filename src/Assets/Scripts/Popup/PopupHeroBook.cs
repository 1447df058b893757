/*
 * Builds the hero collection grid from the full monster table. CreateBookHero adds one icon per
 * entry, pads the grid with hidden placeholder icons so that the last row of five is full, then
 * repositions the grid. ClosePopupHeroBook destroys every grid child and hides the popup, so each
 * create should be paired with a close or icons pile up.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupHeroBook : MonoBehaviour
{
	//----------instance----------
	public UIGrid BookHeroGrid;//히어로 도감에서 사용하는 그리드

	public GameObject BookHeroInfoObj;//히어로의 정보를 보여주는 오브젝트.

	//----------instance----------
	public PopupHeroBook()
	{
		
	}

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public void CreateBookHero()
	{
		Dictionary<int, MonsterData> heroDic = jAssetBundleMng.MngMonsterData.GetMonsterTotalData();

		foreach(KeyValuePair<int, MonsterData> x in heroDic)
		{
			// Entries named "Blank" get no icon, but they still count toward the padding total
			// below.
			if (x.Value.MonsterName == "Blank")
				continue;

            GameObject ObjItem = Instantiate(Resources.Load("UI/UnitBookIcon")) as GameObject;
			UnitBookIcon BookIcon = ObjItem.GetComponent<UnitBookIcon>();

			// "Timer" always gets a fixed card sprite. Other monsters show the colour icon if the
			// user owns that monster code, and the grey version otherwise.
			if (x.Value.MonsterName == "Timer")
			{
				BookIcon.UnitImg.spriteName = "Delaytime_card";
			}
			else
			{
				if (DB.Instance.USER.IsGettedMonster(x.Value.MonsterCode))
				{
					BookIcon.UnitImg.spriteName = x.Value.MonsterImgName + "_icon";
				}
				else
				{
					BookIcon.UnitImg.spriteName = x.Value.MonsterImgName + "_Gray";
				}
			}
            
			BookIcon.UnitMonsterCode = x.Value.MonsterCode;
			BookIcon.UnitCost.text = x.Value.Cost.ToString();
			BookIcon.UnitName.text = COMMON.UnitCodeToName((UNITCODE)x.Value.MonsterCode);
			// Every icon gets the same shared info object.
			BookIcon.BookHeroInfoObj = this.BookHeroInfoObj;

			ObjItem.transform.parent = BookHeroGrid.transform;
			ObjItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			ObjItem.transform.localPosition = new Vector3 (0, 0, -50);
		}
		//5개씬 한줄
		//보이지 않는 공백 유닛 생성.
		//한줄에 5개 이므로..
		int Count = ((heroDic.Count - 1) % 5);
		// Padding trace: with 13 dictionary entries, (13 - 1) % 5 = 2, and 5 - 2 = 3 hidden icons
		// are added. A remainder of 0 gives 5, which is reset to zero because the row is already
		// full.
		int UnitCnt = 5 - Count;

		if (UnitCnt == 5)
			UnitCnt = 0;
		
		for (int i = 0; i < UnitCnt; i++)
		{
            GameObject ObjItem = Instantiate(Resources.Load("UI/UnitBookIcon")) as GameObject;
			UnitBookIcon BookIcon = ObjItem.GetComponent<UnitBookIcon>();
			BookIcon.UnitMonsterCode = 0;
			BookIcon.UnitCost.enabled = false;
			BookIcon.UnitName.enabled = false;
			BookIcon.SpriteCostBackImg.enabled = false;
			BookIcon.UnitImg.spriteName = "herobook_back";
			ObjItem.transform.parent = BookHeroGrid.transform;
			ObjItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			ObjItem.transform.localPosition = new Vector3 (0, 0, -50);
		}

		BookHeroGrid.Reposition();
	}

	public void ClosePopupHeroBook()
	{	
		int deleteChildCount = BookHeroGrid.transform.childCount;

		// Child 0 is destroyed on each pass, using the child count read before the loop started.
		for( int i = 0; i < deleteChildCount; i++)
		{
			NGUITools.Destroy(BookHeroGrid.transform.GetChild(0).gameObject);
		}

		this.gameObject.SetActive(false);
	}
}
