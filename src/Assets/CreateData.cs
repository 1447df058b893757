/*
 * Builds placeholder wave, reward and treasure data as JSON strings and writes them into the
 * dungeon and infinity wave XML tables under Resources/XMLTestData. Each table method loads its
 * XML through Resources.Load and copies every row into a field list of dictionaries keyed by
 * column name. It then overwrites the JSON columns of the row whose code equals a fixed offset
 * plus the matching public wave number field, rebuilds the whole document from the list and writes
 * it back over the file. The three Create...Data methods keep no state and only return jJSON
 * output, which the two XML methods call for the selected row.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class CreateData : MonoBehaviour {


    /// <summary>
    /// 길드 보스 결투장 웨이브 코드 ( 길드 보스 데이터에서 0 플레이어 1 AI ) 
    /// </summary>
    public int DugeonWaveNum = 1;

    /// <summary>
    /// 무한 대전 결투장 웨이브 코드 ( 각 웨이브 데이터에서 0 플레이어 1 AI ) 
    /// </summary>
    public int InfinityWaveNum = 1;

    /// <summary>
    /// Dungeon table rows, one dictionary per row keyed by column name. Only CreateDungeonWaveXML
    /// fills it, and nothing clears it, so a second call appends the file's rows after the earlier
    /// ones and the next write contains both sets.
    /// </summary>
    List<Dictionary<string, string>> DungeonWaveXMLInfo = new List<Dictionary<string, string>>();

    /// <summary>
    /// Infinity table rows in the same form as DungeonWaveXMLInfo. Only CreateInfinityWaveWaveMXL
    /// fills it, and it is not cleared between calls either.
    /// </summary>
    List<Dictionary<string, string>> InfinityWaveXMLInfo = new List<Dictionary<string, string>>();

	void Start () {

	}
	
	void Update () {
	
	}

    /// <summary>
    /// 웨이브 정보 만들어주기
    /// </summary>
    /// <returns></returns>
    public string CreateEnemyWaveDeckData()
    {
        // Monster templates with consecutive codes starting at 5110000; ha1 alone has level 0 and
        // the unique number "NoNumber".
        HaveMonster ha1 = new HaveMonster();
        ha1.MonsterCode = 5110000;
        ha1.MonsterLv = 0;
        ha1.MonsterRank = "M";
        ha1.MonsterUniqueNum = "NoNumber";

        HaveMonster ha2 = new HaveMonster {MonsterCode = 5110001, MonsterLv = 1, MonsterRank = "M", MonsterUniqueNum = "DungeonMonster" };
        HaveMonster ha3 = new HaveMonster { MonsterCode = 5110002, MonsterLv = 1, MonsterRank = "M", MonsterUniqueNum = "DungeonMonster" };
        HaveMonster ha4 = new HaveMonster { MonsterCode = 5110003, MonsterLv = 1, MonsterRank = "M", MonsterUniqueNum = "DungeonMonster" };
        HaveMonster ha5 = new HaveMonster { MonsterCode = 5110004, MonsterLv = 1, MonsterRank = "M", MonsterUniqueNum = "DungeonMonster" };
        HaveMonster ha6 = new HaveMonster { MonsterCode = 5110005, MonsterLv = 1, MonsterRank = "M", MonsterUniqueNum = "DungeonMonster" };
        HaveMonster ha7 = new HaveMonster { MonsterCode = 5110006, MonsterLv = 1, MonsterRank = "M", MonsterUniqueNum = "DungeonMonster" };
        HaveMonster ha8 = new HaveMonster { MonsterCode = 5110007, MonsterLv = 1, MonsterRank = "M", MonsterUniqueNum = "DungeonMonster" };
        HaveMonster ha9 = new HaveMonster { MonsterCode = 5110008, MonsterLv = 1, MonsterRank = "M", MonsterUniqueNum = "DungeonMonster" };
        HaveMonster ha10 = new HaveMonster { MonsterCode = 5110009, MonsterLv = 1, MonsterRank = "M", MonsterUniqueNum = "DungeonMonster" };

        HaveMonster ha11 = new HaveMonster { MonsterCode = 5110010, MonsterLv = 1, MonsterRank = "M", MonsterUniqueNum = "DungeonMonster" };
        HaveMonster ha12 = new HaveMonster { MonsterCode = 5110011, MonsterLv = 1, MonsterRank = "M", MonsterUniqueNum = "DungeonMonster" };
        HaveMonster ha13 = new HaveMonster { MonsterCode = 5110012, MonsterLv = 1, MonsterRank = "M", MonsterUniqueNum = "DungeonMonster" };
        HaveMonster ha14 = new HaveMonster { MonsterCode = 5110013, MonsterLv = 1, MonsterRank = "M", MonsterUniqueNum = "DungeonMonster" };
        HaveMonster ha15 = new HaveMonster { MonsterCode = 5110014, MonsterLv = 1, MonsterRank = "M", MonsterUniqueNum = "DungeonMonster" };
       

        // The returned JSON holds one WaveDeck inside this list.
        WaveDeckList list = new WaveDeckList();

        // Slots DeckNum 0 through 9 all refer to the same ha6 instance (code 5110005, level 1,
        // rank "M"). The serialized deck repeats that monster in every slot, and a change to ha6
        // made before serialization would show in all ten.
        WaveDeck deck = new WaveDeck();
        deck.WaveList.Add(new DeckMonster { Monster = ha6, DeckNum = 0 });
        deck.WaveList.Add(new DeckMonster { Monster = ha6, DeckNum = 1 });
        deck.WaveList.Add(new DeckMonster { Monster = ha6, DeckNum = 2 });
        deck.WaveList.Add(new DeckMonster { Monster = ha6, DeckNum = 3 });
        deck.WaveList.Add(new DeckMonster { Monster = ha6, DeckNum = 4 });
        deck.WaveList.Add(new DeckMonster { Monster = ha6, DeckNum = 5 });
        deck.WaveList.Add(new DeckMonster { Monster = ha6, DeckNum = 6 });
        deck.WaveList.Add(new DeckMonster { Monster = ha6, DeckNum = 7 });
        deck.WaveList.Add(new DeckMonster { Monster = ha6, DeckNum = 8 });
        deck.WaveList.Add(new DeckMonster { Monster = ha6, DeckNum = 9 });

        list.WaveDeckAll.Add(deck);

        // The string becomes the text of a DungeonWaveDeckList or InfinityWaveDeckList cell in the
        // XML methods below.
        return jJSON.ToJSON<WaveDeckList>(list);
    }

    /// <summary>
    /// 던전 보상정보를 만들어 주기위한 함수
    /// </summary>
    /// <returns></returns>
    public string CreateDungeonRewardData()
    {
        DungeonRewardList list = new DungeonRewardList();

        // Monster rewards carry a monster code in RewardItem, while the resource rewards below
        // carry an amount.
        DungeonReward d1  = new DungeonReward { RewardType = "Monster", RewardItem = 5110001};
        DungeonReward d2 = new DungeonReward { RewardType = "Monster", RewardItem = 5110002 };
        DungeonReward d3 = new DungeonReward { RewardType = "Monster", RewardItem = 5110003 };
        DungeonReward d4 = new DungeonReward { RewardType = "Monster", RewardItem = 5110004 };
        DungeonReward d5 = new DungeonReward { RewardType = "Monster", RewardItem = 5110005 };
        DungeonReward d6 = new DungeonReward { RewardType = "Monster", RewardItem = 5110006 };
        DungeonReward d7 = new DungeonReward { RewardType = "Monster", RewardItem = 5110007 };
        DungeonReward d8 = new DungeonReward { RewardType = "Monster", RewardItem = 5110008 };
        DungeonReward d9 = new DungeonReward { RewardType = "Monster", RewardItem = 5110009 };
        DungeonReward d10 = new DungeonReward { RewardType = "Monster", RewardItem = 5110010 };
        DungeonReward d11 = new DungeonReward { RewardType = "Monster", RewardItem = 5110011 };
        DungeonReward d12 = new DungeonReward { RewardType = "Monster", RewardItem = 5110012 };
        DungeonReward d13 = new DungeonReward { RewardType = "Monster", RewardItem = 5110013 };
        DungeonReward d14 = new DungeonReward { RewardType = "Monster", RewardItem = 5110014 };

        DungeonReward g1 = new DungeonReward {RewardType = "Gold", RewardItem = 100};
        DungeonReward m1 = new DungeonReward { RewardType = "Mine", RewardItem = 100 };
        DungeonReward w1 = new DungeonReward { RewardType = "Wood", RewardItem = 100 };
        DungeonReward g2 = new DungeonReward { RewardType = "Gas", RewardItem = 100 };
        DungeonReward d1_1 = new DungeonReward { RewardType = "Diamond", RewardItem = 10 };
        DungeonReward s1 = new DungeonReward { RewardType = "SoulStone", RewardItem = 25 };
        DungeonReward a1 = new DungeonReward { RewardType = "ActionKey", RewardItem = 10 };
        // The serialized list holds exactly two entries in this order: monster 5110010, then 25
        // SoulStone.
        list.RewardList.Add(d10);
        list.RewardList.Add(s1);

        return jJSON.ToJSON<DungeonRewardList>(list);
    }

    /// <summary>
    /// 보물정보를 만들어주기 위한 함수
    /// </summary>
    /// <returns></returns>
    public string CreateTreasureData()
    {
        HaveTreasure treasure;
        // Every treasure level is 0, so the level formulas in jMngTreasureAbilityData yield 0 for
        // each treasure in this data.
        treasure = new HaveTreasure {KingsBladeLv = 0, KingsCrownLv = 0, GodsArrowLv = 0, HolyStaffLv = 0, RingOfSunLv = 0, HammerOfThunder = 0, LoveOfWidowSpiderLv = 0, FrozenHeartLv = 0, GoldCowLv = 0, JarOfSoulLv = 0};

        return jJSON.ToJSON<HaveTreasure>(treasure);
    }

    /// <summary>
    /// 던전정보 XML을 만드는 함수
    /// </summary>
    public void CreateDungeonWaveXML()
    {
        XmlDocument xmlDoc = new XmlDocument();
        // If the asset is missing, Resources.Load returns null and the ToString call below throws
        // NullReferenceException before anything is written.
        TextAsset WaveTableAsset = (TextAsset)Resources.Load("XMLTestData/DungeonWaveTable", typeof(TextAsset));
        xmlDoc.LoadXml(WaveTableAsset.ToString());

        XmlNode root = xmlDoc.DocumentElement;
        // Every child of the root element counts as a row, whatever its element name.
        XmlNodeList rows = root.ChildNodes;

        for (int i = 0; i < rows.Count; i++)
        {
            XmlNode row = rows[i];  
            // Cells are read by position, not by element name, so the column order in the file
            // must match these six keys. A row with fewer than six children gets a null cell, and
            // reading its InnerText throws.
            XmlNodeList cells = row.ChildNodes;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("DungeonWaveDeckCode", cells[0].InnerText);
            dic.Add("DungeonWaveDeckList", cells[1].InnerText);
            dic.Add("DungeonRewardList", cells[2].InnerText);
            dic.Add("DungeonTreasure", cells[3].InnerText);
            dic.Add("DungeonSearchRewardList", cells[4].InnerText);
            dic.Add("DungeonWaveBan", cells[5].InnerText);
            
            DungeonWaveXMLInfo.Add(dic);
        }

        foreach (Dictionary<string, string> d in DungeonWaveXMLInfo)
        {
            // Codes are compared as strings. With DugeonWaveNum = 1 the target is "9000001", and a
            // cell with spaces or leading zeros does not match. The break stops after the first
            // matching row.
            if(d["DungeonWaveDeckCode"] == ( (9000000 + DugeonWaveNum).ToString() ))
            {
                // Only the deck, reward and treasure cells are regenerated; the search reward and
                // ban cells keep the text read from the file.
                d["DungeonWaveDeckList"] = CreateEnemyWaveDeckData();
                d["DungeonRewardList"] = CreateDungeonRewardData();
                d["DungeonTreasure"] = CreateTreasureData();
                break;
            }
        }
        // The output document is built fresh from the dictionaries, so its element names are
        // always DungeonWaveList and DungeonWaveData, whatever names the source file used.
        XmlDocument saveDoc = new XmlDocument();
        XmlDeclaration xmlDecl = saveDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
        saveDoc.AppendChild(xmlDecl);
        XmlElement rootNode = saveDoc.CreateElement("DungeonWaveList");
        saveDoc.AppendChild(rootNode);

        foreach (Dictionary<string, string> d in DungeonWaveXMLInfo)
        {
            XmlElement childNode = (XmlElement)rootNode.AppendChild(saveDoc.CreateElement("DungeonWaveData"));
            // XmlDocument escapes characters such as < and & in InnerText, so the JSON text comes
            // back unchanged through a later LoadXml and InnerText read.
            childNode.AppendChild(saveDoc.CreateElement("DungeonWaveDeckCode")).InnerText = d["DungeonWaveDeckCode"];
            childNode.AppendChild(saveDoc.CreateElement("DungeonWaveDeckList")).InnerText = d["DungeonWaveDeckList"];
            childNode.AppendChild(saveDoc.CreateElement("DungeonRewardList")).InnerText = d["DungeonRewardList"];
            childNode.AppendChild(saveDoc.CreateElement("DungeonTreasure")).InnerText = d["DungeonTreasure"];
            childNode.AppendChild(saveDoc.CreateElement("DungeonSearchRewardList")).InnerText = d["DungeonSearchRewardList"];
            childNode.AppendChild(saveDoc.CreateElement("DungeonWaveBan")).InnerText = d["DungeonWaveBan"];
        }

        // The target is Resources/XMLTestData/DungeonWaveTable.xml under Application.dataPath, the
        // same folder and name that the Resources.Load path above refers to.
        string saveLocation = Application.dataPath.ToString() + "/Resources/XMLTestData/DungeonWaveTable.xml";
        // The write happens only after every row is read and rebuilt, so a failure earlier in the
        // method leaves the existing file as it was.
        System.IO.File.WriteAllText(saveLocation, saveDoc.OuterXml, System.Text.Encoding.UTF8);
    }

    /// <summary>
    /// 무한 대전  정보 XML을 만들어주는 함수이다.
    /// </summary>
    public void CreateInfinityWaveWaveMXL()
    {
        XmlDocument xmlDoc = new XmlDocument();
        TextAsset WaveTableAsset = (TextAsset)Resources.Load("XMLTestData/InfinityWaveTable", typeof(TextAsset));
        xmlDoc.LoadXml(WaveTableAsset.ToString());

        XmlNode root = xmlDoc.DocumentElement;
        XmlNodeList rows = root.ChildNodes;

        for (int i = 0; i < rows.Count; i++)
        {
            XmlNode row = rows[i];
            // Uses the same positional read as the dungeon table, with four columns: code, deck
            // list, treasure and ban.
            XmlNodeList cells = row.ChildNodes;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("InfinityWaveDeckCode", cells[0].InnerText);
            dic.Add("InfinityWaveDeckList", cells[1].InnerText);
            dic.Add("InfinityWaveTreasure", cells[2].InnerText);
            dic.Add("InfinityWaveBan", cells[3].InnerText);

            InfinityWaveXMLInfo.Add(dic);
        }

        foreach (Dictionary<string, string> d in InfinityWaveXMLInfo)
        {
            // The target code is 8000000 plus InfinityWaveNum, e.g. "8000001", which is the same
            // offset GetValue in jMngTreasureAbilityData adds for infinity waves. There is no
            // break here, so every row with that code is updated.
            if (d["InfinityWaveDeckCode"] == ((8000000 + InfinityWaveNum).ToString()))
            {
                // This table has no reward column, so only the deck and treasure cells are
                // regenerated.
                d["InfinityWaveDeckList"] = CreateEnemyWaveDeckData();
                d["InfinityWaveTreasure"] = CreateTreasureData();
            }
        }
        XmlDocument saveDoc = new XmlDocument();
        XmlDeclaration xmlDecl = saveDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
        saveDoc.AppendChild(xmlDecl);
        XmlElement rootNode = saveDoc.CreateElement("InfinityWaveList");
        saveDoc.AppendChild(rootNode);

        foreach (Dictionary<string, string> d in InfinityWaveXMLInfo)
        {
            XmlElement childNode = (XmlElement)rootNode.AppendChild(saveDoc.CreateElement("InfinityWaveData"));
            childNode.AppendChild(saveDoc.CreateElement("InfinityWaveDeckCode")).InnerText = d["InfinityWaveDeckCode"];
            childNode.AppendChild(saveDoc.CreateElement("InfinityWaveDeckList")).InnerText = d["InfinityWaveDeckList"];
            childNode.AppendChild(saveDoc.CreateElement("InfinityWaveTreasure")).InnerText = d["InfinityWaveTreasure"];
            childNode.AppendChild(saveDoc.CreateElement("InfinityWaveBan")).InnerText = d["InfinityWaveBan"];
        }

        // Overwrites InfinityWaveTable.xml under Application.dataPath, matching the resource path
        // loaded above.
        string saveLocation = Application.dataPath.ToString() + "/Resources/XMLTestData/InfinityWaveTable.xml";
        System.IO.File.WriteAllText(saveLocation, saveDoc.OuterXml, System.Text.Encoding.UTF8);
    }
}
