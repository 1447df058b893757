// The dungeon floor shown on the Dungeon panel: DungeonSettingMenu hands it the floor's data, and it lists the floor's monsters as DungeonUnitIcons.
using UnityEngine;

public class UserDungeon : MonoBehaviour
{
    public UIGrid DungeonListGrid;

    public DungeonWaveData DungeonInfo;
    public int DungeonCode;

    public void CreateDungeonMonsterList()
    {
        // the icons of a floor shown before
        int childNum = DungeonListGrid.transform.childCount;
        for (int i = 0; i < childNum; i++)
        {
            DestroyImmediate(DungeonListGrid.transform.GetChild(0).gameObject);
        }

        for (int i = 0; i < DungeonInfo.DungeonWaveDeckList.WaveDeckAll[0].WaveList.Count; i++)
        {
            GameObject go = (GameObject)Instantiate(Resources.Load("UI/DungeonUnitIcon"));
            go.transform.parent = DungeonListGrid.transform;
            go.transform.localScale = Vector3.one;

            DungeonUnitIcon scri = go.GetComponent<DungeonUnitIcon>();

            HaveMonster monsterInfo = DungeonInfo.DungeonWaveDeckList.WaveDeckAll[0].WaveList[i].Monster;
            MonsterData tempMonster = jAssetBundleMng.MngMonsterData.Get(monsterInfo.MonsterCode);

            if (tempMonster.MonsterName == "Blank")
            {
                scri.MyLevelLabel.enabled = false;
                scri.MyCostLabel.enabled = false;
                scri.MyGrade.enabled = false;
                scri.MyIcon.enabled = false;
                scri.MyLabel.enabled = false;
            }
            else if (tempMonster.MonsterName == "Timer")
            {
                scri.MyLevelLabel.text = monsterInfo.MonsterLv.ToString();
                scri.MyLevelLabel.color = new Color(0.03f, 1f, 0f);
                scri.MyLevelLabel.pivot = UIWidget.Pivot.Center;
                scri.MyLevelLabel.fontSize = 42;
                scri.MyLevelLabel.transform.localPosition = new Vector3(68f, -60f, 0f);

                scri.MyCostLabel.text = "sec.";
                scri.MyCostLabel.color = new Color(0.03f, 1f, 0f);
                scri.MyCostLabel.fontSize = 18;
                scri.MyCostLabel.transform.localPosition = new Vector3(71f, -92f, 0f);

                scri.MyIcon.spriteName = "Delaytime_card";
                scri.MyGrade.enabled = false;
            }
            else
            {
                scri.MyLevelLabel.text = "LV " + monsterInfo.MonsterLv.ToString();
                scri.MyCostLabel.text = (tempMonster.Cost).ToString();

                scri.MyIcon.spriteName = tempMonster.MonsterImgName + "_icon";
            }
        }

        DungeonListGrid.Reposition();
    }
}
