/*
 * Fills a grid with one icon per entry of the first wave deck's wave list, styling each icon from
 * the monster data looked up by its code. Entries named "Blank" have their labels and icon hidden,
 * "Timer" entries show their level as a seconds count, and the rest show a level label and their
 * monster icon.
 */
using UnityEngine;


public class MissionEnemyItem : MonoBehaviour {
    public UISprite SpriteItemBg;
    public UIGrid MonsterItemGridObj;
    public UILabel LabelWaveLv;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void CreateMissionEnemyItem(WaveDeckList waveDeckList, int wCnt)
    {
       

        // Only WaveDeckAll[0] is read, so the list must hold at least one deck; an empty WaveList
        // creates no icons.
        for (int i = 0; i < waveDeckList.WaveDeckAll[0].WaveList.Count; i++)
        {
            GameObject DungeonUnitIconObj = Instantiate(Resources.Load("UI/DungeonUnitIcon")) as GameObject;            

            // With wCnt below 6 the grid moves to a fixed local spot; at 6 or more it keeps its
            // position.
            if (wCnt < 6)
            {
                MonsterItemGridObj.transform.localPosition = new Vector3(-268f, 42f, -10f);
            }
            

            DungeonUnitIconObj.transform.parent = MonsterItemGridObj.transform;
            DungeonUnitIconObj.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
            DungeonUnitIconObj.transform.localPosition = new Vector3(0f, 0f, -10f);

            DungeonUnitIcon newTroopUnit = DungeonUnitIconObj.GetComponent<DungeonUnitIcon>();

            HaveMonster myMonsterInfo = waveDeckList.WaveDeckAll[0].WaveList[i].Monster;
            MonsterData myMonsterNetData = jAssetBundleMng.MngMonsterData.Get(myMonsterInfo.MonsterCode);

            if (myMonsterNetData.MonsterName == "Blank")
            {
                newTroopUnit.MyLevelLabel.enabled = false;
                newTroopUnit.MyCostLabel.enabled = false;

                newTroopUnit.MyGrade.enabled = false;
                newTroopUnit.MyIcon.enabled = false;

                newTroopUnit.MyLabel.enabled = false;
          
            }
            else if (myMonsterNetData.MonsterName == "Timer")
            {


                // For a timer, MonsterLv is shown as a bare green number above "sec.", so
                // MonsterLv 30 reads "30" over "sec.".
                newTroopUnit.MyLevelLabel.text = myMonsterInfo.MonsterLv.ToString();
                newTroopUnit.MyLevelLabel.color = new Color(0.03f, 1f, 0f);
                newTroopUnit.MyLevelLabel.pivot = UIWidget.Pivot.Center;
                newTroopUnit.MyLevelLabel.fontSize = 42;

                newTroopUnit.MyCostLabel.text = "sec.";
                newTroopUnit.MyLevelLabel.transform.localPosition = new Vector3(68f, -60f, 0f);
                newTroopUnit.MyCostLabel.color = new Color(0.03f, 1f, 0f);
                newTroopUnit.MyCostLabel.fontSize = 18;
                newTroopUnit.MyCostLabel.transform.localPosition = new Vector3(71f, -92f, 0f);

                newTroopUnit.MyIcon.spriteName = "Delaytime_card";

                newTroopUnit.MyGrade.enabled = false;
            }
            else
            {
                // MonsterLv 5 reads "LV 5", and the icon sprite is the monster image name plus
                // "_icon".
                newTroopUnit.MyLevelLabel.text = "LV " + myMonsterInfo.MonsterLv.ToString();
                newTroopUnit.MyCostLabel.enabled = false;
                newTroopUnit.MyGrade.enabled = false;

                newTroopUnit.MyIcon.spriteName = myMonsterNetData.MonsterImgName + "_icon";
            }
            
            // Reposition runs after each child is added, so the grid has laid out every icon by
            // the time the loop ends.
            MonsterItemGridObj.Reposition();
        }
    }

    
}
