/*
 * Fills a table with one enemy summary item per mission. It starts from the mission mapped from
 * the user's endless battle level for the current challenge and walks through consecutive mission
 * codes. DestroyMissionEnemy clears those items, undoes the 162-unit panel shift that creation
 * applies, and hides the popup.
 */
using UnityEngine;

public class PopupMissionEnemy : MonoBehaviour
{
	//----------instance----------
	public UITable MissionEnemyTableObj;
	public GameObject MissionToDragObj;
	//----------instance----------
	
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public void CreateMissionEnemy()
	{
		UserInfo u = DB.Instance.USER;

		int Stage = u.GetUserEndlessBattleLevel(u.UserEndlessInfoData.ChallengeEndlessCode);

		//미션당 스테이지 수가 넘어가면 안되기 때문에
		int Mission = u.GetMissionFCode(Stage);
		int First = Mission;
		bool IsMissionStopFor = false;
		int Count = 1;
		// Covers at most ten missions (First to First + 9). It ends early at a mission whose first
		// wave's first monster has code 5110000.
		while(!IsMissionStopFor)
		{
			WaveDeckList TempList = jAssetBundleMng.MngInfinityWaveData.Get(Mission).InfinityWaveDeckList;
			if(Mission - First >= 10)
			{
				IsMissionStopFor = true;
				break;
			}

			if(TempList.WaveDeckAll[0].WaveList[0].Monster.MonsterCode == 5110000)
			{
				IsMissionStopFor = true;
				break;
			}

			bool AddHideObj = false;
			int NowCount = 0;
			for(int i = 0; i < TempList.WaveDeckAll[0].WaveList.Count; i++)
			{
				if(AddHideObj)
				{
					continue;
				}

				// Only the first wave index that either holds code 5110000 or reaches 9 makes an
				// item, and AddHideObj skips the rest. A list shorter than ten without that code
				// adds nothing, yet Count still advances.
				if(TempList.WaveDeckAll[0].WaveList[i].Monster.MonsterCode == 5110000 ||
				   i == 9)
				{
					AddHideObj = true;
					NowCount = i;
                    GameObject Obj = Instantiate(Resources.Load("UI/MissionEnemyItem")) as GameObject;

					Obj.transform.parent = this.MissionEnemyTableObj.transform;
					Obj.transform.localScale = Vector3.one;
					Obj.transform.localPosition = new Vector3(0.0f, 0.0f, -50.0f);
					
					MissionEnemyItem Item = Obj.GetComponent<MissionEnemyItem>();

					// When the stop index is below 6, the background is 160 high and the label
					// sits at y 61.
					if(NowCount < 6)
					{
						Item.SpriteItemBg.height = 160;
						Item.LabelWaveLv.transform.localPosition = new Vector3(0, 61, -5);
					}

					// Position and clip offset shift by 162 in opposite directions.
					// DestroyMissionEnemy resets both to zero.
					this.MissionToDragObj.transform.localPosition = new Vector3(0, 162, 0);
					this.MissionToDragObj.GetComponent<UIPanel>().clipOffset = new Vector2(0 ,-162);
					Item.LabelWaveLv.text = "WAVE " + Count;
					Item.CreateMissionEnemyItem(TempList, NowCount);
				}
			}

			Count++;
			Mission ++;
		}

		this.MissionEnemyTableObj.Reposition();

	}

	public void DestroyMissionEnemy()
	{	
		int deleteChildCount = MissionEnemyTableObj.transform.childCount;
		
		for( int i = 0; i < deleteChildCount; i++)
		{
			NGUITools.Destroy(MissionEnemyTableObj.transform.GetChild(0).gameObject);
		}

		MissionToDragObj.transform.localPosition = new Vector3(0, 0, 0);
		MissionToDragObj.GetComponent<UIPanel>().clipOffset = new Vector2(0 ,0);
		this.gameObject.SetActive(false);
	}
	
}
