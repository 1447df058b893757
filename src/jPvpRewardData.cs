/*
 * Loads one PvP ranking reward set from an XML table, exposes it as the editable Reward list and
 * writes edits back into the same file. Awake picks the row from a PlayerPrefs integer cast to
 * PVPREWARDKIND, so the enum order maps directly to row positions in the file. LoadData clears
 * both lists and re-reads the file: every row becomes a dictionary of code and reward JSON, and
 * the selected row's JSON is deserialized into Reward. SaveData serializes Reward into the
 * selected row, rebuilds the whole XML from PvpRewardXMLInfo, overwrites the file and reloads, so
 * it depends on a prior LoadData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.IO;

public class jPvpRewardData : MonoBehaviour {

    /// <summary>
    /// Values run 0 to 22 in declaration order and are used as row indexes; for example JUNIOR_1 is
    /// 3, the fourth row.
    /// </summary>
    public enum PVPREWARDKIND
    {
        ROOKIE_1 = 0,
        ROOKIE_2_10,
        ROOKIE_ALL,

        JUNIOR_1,
        JUNIOR_2_10,
        JUNIOR_11_30,
        JUNIOR_ALL,

        SENIOR_1,
        SENIOR_2_10,
        SENIOR_11_30,
        SENIOR_ALL,

        VETERAN_1,
        VETERAN_2_10,
        VETERAN_11_30,
        VETERAN_ALL,

        CHAMPION_1,
        CHAMPION_2_10,
        CHAMPION_11_30,
        CHAMPION_ALL,

        LEGEND_1,
        LEGEND_2_10,
        LEGEND_11_30,
        LEGEND_ALL,
    }

    public PVPREWARDKIND RewardKind;
    public List<Dictionary<string, string>> PvpRewardXMLInfo = new List<Dictionary<string, string>>();      //보상 정보가 들어가는 듸셔너리 리스트

    public List<DungeonReward> Reward = new List<DungeonReward>();  //대충 3개
    public DungeonReward AddReward = new DungeonReward();           //AddReward - 아직는 쓸 일이 없는데 나중이 어떻게 될진 잘 몰라서 넣어둔다...(랜덤보상 같은거 나오면 혹시...)

    private REWARDTYPE AddRewardType;
    public REWARDTYPE GetAddRewardType
    {
        get
        {
            return AddRewardType;
        }
        set
        {
            AddRewardType = value;
        }
    }
    void Awake()
    {
        // With no stored key the default 0 selects ROOKIE_1.
        RewardKind = (PVPREWARDKIND)PlayerPrefs.GetInt("BATTLEKING_TEST_PVPREWARD_KIND", 0);
    }
	void Start () {
	}
	
	void Update () {
	}

    void ClearData()
    {
        Reward.Clear();
        PvpRewardXMLInfo.Clear();
    }

    public void LoadData()
    {
        // Clearing first keeps repeated loads from appending duplicate rows and rewards.
        ClearData();

        LoadPvpRewardData();
    }

    public void SaveData()
    {
        SavePvpRewardData();

        // Reloading after the save refills both lists from what was just written.
        LoadData();
    }

    void LoadPvpRewardData()
    {
        XmlDocument doc = new XmlDocument();

        String str_path = Application.dataPath.ToString() + "/Resources/XMLTestData/PvpRankingRewardTable.xml";
        // FileMode.Open throws if the table file is missing; the path lies under
        // Application.dataPath.
        using (System.IO.FileStream stream = new System.IO.FileStream(str_path, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
        using (XmlReader reader = XmlReader.Create(stream))
        {
            doc.Load(reader);
        }

        XmlNode rootNode = doc.DocumentElement;
        XmlNodeList itemNodeList = rootNode.ChildNodes;

        for (int i = 0; i < itemNodeList.Count; i++)
        {
            XmlNode cuItemNode = itemNodeList[i];

            XmlNodeList detailItemnodeList = cuItemNode.ChildNodes;


            Dictionary<String, String> newReward = new Dictionary<String, String>();

            // Children are read by position, not by name: the first must be the code and the
            // second the reward JSON.
            newReward.Add("PvpRankingRewardCode", detailItemnodeList[0].InnerText);
            newReward.Add("PvpRankingReward", detailItemnodeList[1].InnerText);

            PvpRewardXMLInfo.Add(newReward);
        }

        //PvpRewardXMLInfo의 RewardKind번째 값이 있다면
        if ((int)RewardKind < PvpRewardXMLInfo.Count)
        {
            //해당 key값으로 검색
            DungeonRewardList RewardList = jJSON.FromJSON<DungeonRewardList>(PvpRewardXMLInfo[(int)RewardKind]["PvpRankingReward"]);

            for (int i = 0; i < RewardList.RewardList.Count; i++)
            {
                Reward.Add(RewardList.RewardList[i]);
            }
        }
        else
        {
            // When the selected index is past the last row, Reward stays empty after the clear.
            Debug.Log("Data Load Err : Over Stage");
        }
    }

    void SavePvpRewardData()
    {
        if ((int)RewardKind < PvpRewardXMLInfo.Count)
        {
            DungeonRewardList RewardList = jJSON.FromJSON<DungeonRewardList>(PvpRewardXMLInfo[(int)RewardKind]["PvpRankingReward"]);
            // The rest of the deserialized DungeonRewardList keeps its stored values; only the
            // list is replaced by the in-memory Reward.
            RewardList.RewardList = Reward; //Reward를 Save할 리스트에 할당

            // Written back into the dictionary so the rebuilt XML below carries the edit.
            PvpRewardXMLInfo[(int)RewardKind]["PvpRankingReward"] = jJSON.ToJSON<DungeonRewardList>(RewardList);  ///리워드 정보 변경
            //XML 생성
            XmlDocument doc = new XmlDocument();

            //doc의 첫줄을 만든다.
            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(xmldecl);

            //doc의 루트 노드를 만든다.
            XmlElement root = doc.CreateElement("PvpRankingRewardList");
            doc.AppendChild(root);

            //리스트 돌면서 만든다.
            foreach (Dictionary<string, string> rewardRow in PvpRewardXMLInfo)
            {
                // Element names and order match what the loader reads positionally: code first,
                // then reward.
                XmlElement rowNode = (XmlElement)root.AppendChild(doc.CreateElement("PvpRankingRewardData"));

                rowNode.AppendChild(doc.CreateElement("PvpRankingRewardCode")).InnerText = rewardRow["PvpRankingRewardCode"];
                rowNode.AppendChild(doc.CreateElement("PvpRankingReward")).InnerText = rewardRow["PvpRankingReward"];
            }

            //doc로 변환한다.
            String str = Application.dataPath.ToString() + "/Resources/XMLTestData/PvpRankingRewardTable.xml";

            // Nothing is written if the file does not exist, yet SaveData still calls LoadData
            // afterwards.
            if (File.Exists(str))
            {
                // The false argument overwrites the file rather than appending.
                using (TextWriter writer = new StreamWriter(str, false, Encoding.UTF8))
                {
                    doc.Save(writer);
                    writer.Close();

                    Debug.Log("Success PvpReward File Save");
                }
            }
        }
        else
        {
            Debug.Log("Data Save Err : Over Stage");
        }
    }
}
