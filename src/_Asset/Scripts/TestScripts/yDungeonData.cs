/*
 * Loads and saves test battle data for a dungeon stage or for an endless wave and level. The data
 * is kept in XML table files under the project's data folder, and each table cell holds a JSON
 * string. Awake takes the mode, stage and wave from PlayerPrefs. LoadData clears the public
 * fields, reads every row of the relevant tables into string dictionaries, and decodes the
 * selected row's JSON into Deck, Reward, Treasure, SearchReward, Ban and UseCost. SaveData encodes
 * those fields back into the selected row's dictionary, rewrites the whole table file from all
 * rows and then reloads, so it depends on an earlier LoadData in the same mode having filled the
 * dictionaries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.IO;
using System.Xml;

/// <summary>
/// Two layers of state live here: public fields with the selected row's decoded values, and raw
/// copies of every table row as dictionaries. The dictionaries are what the save methods write back
/// to disk.
/// </summary>
public class yDungeonData : MonoBehaviour
{
    //유저의 정보 -> 배틀모드, 배틀스테이지, 배틀웨이브
    public BATTLEMODE BattleMode;
    /// <summary>
    /// Zero-based row index into the dungeon table, so STAGE1 reads the first stage row.
    /// </summary>
    public DUNGEONSTAGE Stage;
    /// <summary>
    /// Wave position inside one level's block of rows. It is combined with Lv as Wave + Lv*10 to
    /// index the endless wave table.
    /// </summary>
    public ENDLESSBATTLEWAVE Wave;
    /// <summary>
    /// Not read from PlayerPrefs in Awake. It indexes the level table directly and selects which
    /// block of ten wave rows is used.
    /// </summary>
    public ENDLESSBATTLELEVEL Lv;
    /// <summary>
    /// Parsed from the level table on load. ClearData does not reset it, so it keeps its last value
    /// when the level row is out of range.
    /// </summary>
    public int UseCost;

    //그냥 XML 파일
    public List<Dictionary<string, string>> DungeonWaveXMLInfo = new List<Dictionary<string, string>>();
    /// <summary>
    /// One dictionary per wave row, in file order, so list position equals the Wave + Lv*10 index.
    /// </summary>
    public List<Dictionary<string, string>> InfinityWaveXMLInfo = new List<Dictionary<string, string>>();
    /// <summary>
    /// One dictionary per level row, in file order, indexed by Lv alone.
    /// </summary>
    public List<Dictionary<string, string>> InfinityLevelXMLInfo = new List<Dictionary<string, string>>();

    /// <summary>
    /// Replaced rather than appended on load: it becomes the first deck's WaveList list from the
    /// selected row.
    /// </summary>
    public List<DeckMonster> Deck = new List<DeckMonster>();
    public List<DungeonReward> Reward = new List<DungeonReward>();
    /// <summary>
    /// Replaced on load, but ClearData does not reset it, so a failed row lookup leaves the
    /// previous value in place.
    /// </summary>
    public HaveTreasure Treasure = new HaveTreasure();
    public List<DungeonReward> SearchReward = new List<DungeonReward>();
    public List<int> Ban = new List<int>();

    public DungeonReward AddReward = new DungeonReward();
    private REWARDTYPE AddRewardType;
    public DungeonReward AddSearchReward = new DungeonReward();
    private REWARDTYPE AddSearchRewardType;
    private UNITCODE AddBan;

    public REWARDTYPE GetAddRewardType
    {
        set { AddRewardType = value; }
        get { return AddRewardType; }
    }
    public REWARDTYPE GetAddSearchRewardType
    {
        set { AddSearchRewardType = value; }
        get { return AddSearchRewardType; }
    }

    public UNITCODE GetAddBan
    {
        set { AddBan = value; }
        get { return AddBan; }
    }

    private void Awake()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so absent settings give mode value 0,
        // STAGE1 and WAVE01.
        BattleMode = (BATTLEMODE)PlayerPrefs.GetInt("BATTLEKING_TEST_BATTLE_MODE");
        Stage = (DUNGEONSTAGE)PlayerPrefs.GetInt("BATTLEKING_TEST_BATTLE_STAGE");
        Wave = (ENDLESSBATTLEWAVE)PlayerPrefs.GetInt("BATTLEKING_TEST_BATTLE_WAVE");
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //이전 Data 삭제

    private void ClearData()
    {
        // Clearing before every load keeps the append loops from duplicating entries across
        // repeated loads. The dictionaries are cleared too because each load rebuilds them from
        // the file.
        Deck.Clear();
        Reward.Clear();
        SearchReward.Clear();
        Ban.Clear();
        DungeonWaveXMLInfo.Clear();
        InfinityWaveXMLInfo.Clear(); 
        InfinityLevelXMLInfo.Clear();
    }

    //Main Function

    //Data Load Func
    public void LoadData()
    {
        //이전 Data 삭제
        ClearData();

        //Mode 별 Data 불러오기
        if (BattleMode == BATTLEMODE.BATTLE)
        {
            // Any mode other than BATTLE or ENDLESS loads nothing, leaving the cleared, empty
            // lists.
            LoadDungeonData();
        }
        else if (BattleMode == BATTLEMODE.ENDLESS)
        {
            // The two endless loaders run independently. If the wave index is out of range, the
            // level table is still read, and Reward and UseCost still fill.
            LoadEndlessData();
            LoadEndlessLevelData();
        }
    }

    //Data Save Func
    public void SaveData()
    {
        //Mode 별 Data 저장
        if (BattleMode == BATTLEMODE.BATTLE)
        {
            // The save index checks run against dictionaries filled by the last load. If they are
            // empty, the check fails, the error is logged, no file is written, and the reload
            // below still runs.
            SaveDungeonData();
        }
        else if (BattleMode == BATTLEMODE.ENDLESS)
        {
            // The wave table is written first, then the level table.
            SaveEndlessData();
        }

        //Data Save 한뒤 Data Load로 저장된 XML파일에서 data불러오기,
        //테스트 편하게끔
        LoadData();
    }

    //Function for LoadData
    private void LoadDungeonData()
    {
        //Dungeon InfoLoad
        XmlDocument xmlDoc = new XmlDocument(); //XML Document생성
        // FileMode.Open throws if this file is missing, so no rows are parsed and the load stops
        // with an exception.
        string path = Application.dataPath.ToString() + "/Resources/XMLTestData/DungeonWaveTable.xml";
        using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
        using (XmlReader readerFile = XmlReader.Create(fs))
        {
            xmlDoc.Load(readerFile);
        }

        XmlNode rootElement = xmlDoc.DocumentElement;

        // Each child of the root is one stage row. Its own children are read below by position,
        // not by element name, so element order in the file decides which string lands under which
        // key.
        XmlNodeList waveStageList = rootElement.ChildNodes; //변화 노드에 StageList 불러오기

        for (int i = 0; i < waveStageList.Count; i++)
        {
            XmlNode waveStageNode = waveStageList[i];
            XmlNodeList waveStageChildList = waveStageNode.ChildNodes;
            Dictionary <string,string> waveDeckInfo = new Dictionary<string, string>();

            // Child indexes 0 to 5 must exist in every row. SaveDungeonData writes the elements in
            // this same order, which keeps a load, save, load round trip aligned.
            waveDeckInfo.Add("DungeonWaveDeckCode", waveStageChildList[0].InnerText);
            waveDeckInfo.Add("DungeonWaveDeckList", waveStageChildList[1].InnerText);
            waveDeckInfo.Add("DungeonRewardList", waveStageChildList[2].InnerText);
            waveDeckInfo.Add("DungeonTreasure", waveStageChildList[3].InnerText);
            waveDeckInfo.Add("DungeonSearchRewardList", waveStageChildList[4].InnerText);
            waveDeckInfo.Add("DungeonWaveBan", waveStageChildList[5].InnerText);

            // Row i of the file becomes list entry i, which is what the Stage cast below indexes.
            DungeonWaveXMLInfo.Add(waveDeckInfo);
        }

        // Only the upper bound is checked. With a 50-row table every DUNGEONSTAGE member has a
        // row; with 10 rows, STAGE11 and above take the error branch.
        if ((int)Stage < DungeonWaveXMLInfo.Count)
        {
            // The cell is decoded from JSON by jJSON. Only the first WaveDeckAll entry is used,
            // and its WaveList list becomes Deck itself.
            WaveDeckList waveDeckAllList = jJSON.FromJSON<WaveDeckList>(DungeonWaveXMLInfo[(int)Stage]["DungeonWaveDeckList"]);
            WaveDeck Decklist = waveDeckAllList.WaveDeckAll[0];
            Deck = Decklist.WaveList;

            DungeonRewardList dungeonRewardList = jJSON.FromJSON<DungeonRewardList>(DungeonWaveXMLInfo[(int)Stage]["DungeonRewardList"]);
            // Reward was emptied by ClearData, so afterwards it holds exactly the selected row's
            // rewards.
            for (int n = 0; n < dungeonRewardList.RewardList.Count; n++)
            {
                Reward.Add(dungeonRewardList.RewardList[n]);
            }

            Treasure = jJSON.FromJSON<HaveTreasure>(DungeonWaveXMLInfo[(int)Stage]["DungeonTreasure"]);

            DungeonRewardList searchRewardList = jJSON.FromJSON<DungeonRewardList>(DungeonWaveXMLInfo[(int)Stage]["DungeonSearchRewardList"]);
            for (int n = 0; n < searchRewardList.RewardList.Count; n++)
            {
                SearchReward.Add(searchRewardList.RewardList[n]);
            }

            BanList banList = jJSON.FromJSON<BanList>(DungeonWaveXMLInfo[(int)Stage]["DungeonWaveBan"]);
            for (int n = 0; n < banList.BanCodeList.Count; n++)
            {
                Ban.Add(banList.BanCodeList[n]);
            }
        }
        else
        {
            // No exception is thrown here. Deck, Reward, SearchReward and Ban stay empty from
            // ClearData, while Treasure keeps its previous value.
            UnityEngine.Debug.Log("Data Load Err : Over Stage");
            return;
        }
    }

    private void LoadEndlessData()
    {
        //Endless InfoLoad
        XmlDocument xmlDoc = new XmlDocument(); //XML Document생성
        // Same load pattern as the dungeon table: FileMode.Open throws if the file is missing.
        string path = Application.dataPath.ToString() + "/Resources/XMLTestData/InfinityWaveTable.xml";
        using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
        using (XmlReader readerFile = XmlReader.Create(fs))
        {
            xmlDoc.Load(readerFile);
        }

        XmlNode rootElement = xmlDoc.DocumentElement;

        XmlNodeList waveStageList = rootElement.ChildNodes; //변화 노드에 StageList 불러오기

        for (int i = 0; i < waveStageList.Count; i++)
        {
            XmlNode waveStageNode = waveStageList[i];
            XmlNodeList waveStageChildList = waveStageNode.ChildNodes;
            Dictionary<string, string> waveDeckInfo = new Dictionary<string, string>();

            // Wave rows carry four positional children. This order must match the order
            // SaveEndlessData writes.
            waveDeckInfo.Add("InfinityWaveDeckCode", waveStageChildList[0].InnerText);
            waveDeckInfo.Add("InfinityWaveDeckList", waveStageChildList[1].InnerText);
            waveDeckInfo.Add("InfinityWaveTreasure", waveStageChildList[2].InnerText);
            waveDeckInfo.Add("InfinityWaveBan", waveStageChildList[3].InnerText);

            InfinityWaveXMLInfo.Add(waveDeckInfo);
        }

        // Each level owns a block of ten consecutive rows, one per ENDLESSBATTLEWAVE member. For
        // example, Lv = LEVEL02 (1) and Wave = WAVE03 (2) select row 2 + 1*10 = 12.
        if ((int)Wave + ((int)Lv * 10) < InfinityWaveXMLInfo.Count)
        {
            WaveDeckList waveDeckAllList = jJSON.FromJSON<WaveDeckList>(InfinityWaveXMLInfo[(int)Wave + ((int)Lv * 10)]["InfinityWaveDeckList"]);
            WaveDeck Decklist = waveDeckAllList.WaveDeckAll[0];
            Deck = Decklist.WaveList;

            // This loader does not touch Reward, so in endless mode Reward comes only from the
            // level table.
            Treasure = jJSON.FromJSON<HaveTreasure>(InfinityWaveXMLInfo[(int)Wave + ((int)Lv * 10)]["InfinityWaveTreasure"]);

            BanList banList = jJSON.FromJSON<BanList>(InfinityWaveXMLInfo[(int)Wave + ((int)Lv * 10)]["InfinityWaveBan"]);
            for (int n = 0; n < banList.BanCodeList.Count; n++)
            {
                Ban.Add(banList.BanCodeList[n]);
            }
        }
        else
        {
            // Deck and Ban stay empty and Treasure keeps its old value. LoadData still goes on to
            // the level table.
            UnityEngine.Debug.Log("Data Load Err : Over Wave");
            return;
        }
    }

    private void LoadEndlessLevelData()
    {
        //Endless LevelLoad
        XmlDocument xmlDoc = new XmlDocument(); //XML Document생성
        // The level table uses the same positional-load pattern with four children per row.
        string path = Application.dataPath.ToString() + "/Resources/XMLTestData/InfinityLevelTable.xml";
        using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
        using (XmlReader readerFile = XmlReader.Create(fs))
        {
            xmlDoc.Load(readerFile);
        }

        XmlNode rootElement = xmlDoc.DocumentElement;

        XmlNodeList waveStageList = rootElement.ChildNodes; //변화 노드에 StageList 불러오기

        for (int i = 0; i < waveStageList.Count; i++)
        {
            XmlNode waveStageNode = waveStageList[i];
            XmlNodeList waveStageChildList = waveStageNode.ChildNodes;
            Dictionary<string, string> waveDeckInfo = new Dictionary<string, string>();

            waveDeckInfo.Add("InfinityLevelCode", waveStageChildList[0].InnerText);
            waveDeckInfo.Add("InfinityLevel", waveStageChildList[1].InnerText);
            waveDeckInfo.Add("InfinityLevelCost", waveStageChildList[2].InnerText);
            waveDeckInfo.Add("InfinityLevelReward", waveStageChildList[3].InnerText);

            InfinityLevelXMLInfo.Add(waveDeckInfo);
        }

        // One row per level, unlike the wave table's blocks of ten.
        if ((int)Lv < InfinityLevelXMLInfo.Count)
        {
            // int.Parse throws on a cost cell that is not a plain integer, and the reward lines
            // below are then never reached.
            UseCost = int.Parse(InfinityLevelXMLInfo[(int)Lv]["InfinityLevelCost"]);

            // The level's reward JSON is decoded and appended to the cleared Reward list.
            DungeonRewardList rewardList = jJSON.FromJSON<DungeonRewardList>(InfinityLevelXMLInfo[(int)Lv]["InfinityLevelReward"]);
            for (int n = 0; n < rewardList.RewardList.Count; n++)
            {
                Reward.Add(rewardList.RewardList[n]);
            }
        }
        else
        {
            UnityEngine.Debug.Log("Data Load Err : Over Wave");
            return;
        }
    }


    //Function for LoadEndlessDeckInPlay
    public List<DeckMonster> LoadEndlessDeckInPlay(int waveNum)
    {
        // There is no bounds check, so this needs an earlier endless LoadData to have filled the
        // list and a waveNum below its Count. GetTestWaveNum yields matching indexes for LEVEL01
        // to LEVEL10.
        WaveDeckList waveDeckAllList = jJSON.FromJSON<WaveDeckList>(InfinityWaveXMLInfo[waveNum]["InfinityWaveDeckList"]);
        WaveDeck Decklist = waveDeckAllList.WaveDeckAll[0];

        return Decklist.WaveList;
    }

    //Function for SaveData
    private void SaveDungeonData()
    {

        //값 변경

        if ((int)Stage < DungeonWaveXMLInfo.Count)
        {
            // Each cell is reparsed from its stored JSON and only the edited list is swapped in.
            // Any WaveDeckAll entries after the first are serialized back as they were loaded.
            WaveDeckList waveDeckAllList = jJSON.FromJSON<WaveDeckList>(DungeonWaveXMLInfo[(int)Stage]["DungeonWaveDeckList"]);
            waveDeckAllList.WaveDeckAll[0].WaveList = Deck;
            DungeonWaveXMLInfo[(int)Stage]["DungeonWaveDeckList"] = jJSON.ToJSON<WaveDeckList>(waveDeckAllList);

            DungeonRewardList rewardList = jJSON.FromJSON<DungeonRewardList>(DungeonWaveXMLInfo[(int)Stage]["DungeonRewardList"]);
            rewardList.RewardList = Reward;
            DungeonWaveXMLInfo[(int)Stage]["DungeonRewardList"] = jJSON.ToJSON<DungeonRewardList>(rewardList);

            // Treasure has no wrapper object, so it is serialized whole into its cell.
            DungeonWaveXMLInfo[(int)Stage]["DungeonTreasure"] = jJSON.ToJSON<HaveTreasure>(Treasure);

            DungeonRewardList searchRewardList = jJSON.FromJSON<DungeonRewardList>(DungeonWaveXMLInfo[(int)Stage]["DungeonSearchRewardList"]);
            searchRewardList.RewardList = SearchReward;
            DungeonWaveXMLInfo[(int)Stage]["DungeonSearchRewardList"] = jJSON.ToJSON<DungeonRewardList>(searchRewardList);

            // Ban replaces the parsed BanCodeList before re-encoding, mirroring how the load
            // appended it.
            BanList banList = jJSON.FromJSON<BanList>(DungeonWaveXMLInfo[(int)Stage]["DungeonWaveBan"]);
            banList.BanCodeList = Ban;
            DungeonWaveXMLInfo[(int)Stage]["DungeonWaveBan"] = jJSON.ToJSON<BanList>(banList);
        }
        else
        {
            // Returns before the file block, so nothing is written when the stage row does not
            // exist.
            UnityEngine.Debug.Log("Data Save Err : Over Stage");
            return;
        }

        //파일 저장
        {

            // The table is rebuilt from every dictionary, not just the edited row, so other
            // stages' rows are written back as loaded.
            XmlDocument xmlDoc = new XmlDocument(); //XML Document생성
            XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlDoc.AppendChild(xmldecl);

            // Loading ignores these names, but the child order written below must match load
            // indexes 0 to 5.
            XmlElement rootNode = xmlDoc.CreateElement("DungeonWaveList");
            xmlDoc.AppendChild(rootNode); //제일 최상위 루트 설정

            foreach (Dictionary<string, string> s in DungeonWaveXMLInfo)
            {
                XmlElement rootElement = (XmlElement)rootNode.AppendChild(xmlDoc.CreateElement("DungeonWaveData"));

                rootElement.AppendChild(xmlDoc.CreateElement("DungeonWaveDeckCode")).InnerText = s["DungeonWaveDeckCode"];
                rootElement.AppendChild(xmlDoc.CreateElement("DungeonWaveDeckList")).InnerText = s["DungeonWaveDeckList"];
                rootElement.AppendChild(xmlDoc.CreateElement("DungeonRewardList")).InnerText = s["DungeonRewardList"];
                rootElement.AppendChild(xmlDoc.CreateElement("DungeonTreasure")).InnerText = s["DungeonTreasure"];
                rootElement.AppendChild(xmlDoc.CreateElement("DungeonSearchRewardList")).InnerText = s["DungeonSearchRewardList"];
                rootElement.AppendChild(xmlDoc.CreateElement("DungeonWaveBan")).InnerText = s["DungeonWaveBan"];
            }

            String path = Application.dataPath.ToString() + "/Resources/XMLTestData/DungeonWaveTable.xml";
            // The file is overwritten only if it already exists. Otherwise the change stays only
            // in the dictionaries, which the reload in SaveData clears.
            if (File.Exists(path))
            {
                // The false argument opens the file for overwrite rather than append, and the
                // UTF-8 writer agrees with the declaration created above.
                using (TextWriter SW = new StreamWriter(path, false, System.Text.Encoding.UTF8))
                {
                    xmlDoc.Save(SW);
                    SW.Close();
                    UnityEngine.Debug.Log("Success DungeonData File Save");
                }
            }
        }
    }

    private void SaveEndlessData()
    {
        //값 변경
        if ((int)Wave + ((int)Lv * 10) < InfinityWaveXMLInfo.Count)
        {
            // This uses the same Wave + Lv*10 row as LoadEndlessData. If Wave or Lv changes
            // between load and save, the edited fields go into a different row.
            WaveDeckList waveDeckAllList = jJSON.FromJSON<WaveDeckList>(InfinityWaveXMLInfo[(int)Wave + ((int)Lv * 10)]["InfinityWaveDeckList"]);
            waveDeckAllList.WaveDeckAll[0].WaveList = Deck;

            BanList banList = jJSON.FromJSON<BanList>(InfinityWaveXMLInfo[(int)Wave + ((int)Lv * 10)]["InfinityWaveBan"]);
            banList.BanCodeList = Ban;

            InfinityWaveXMLInfo[(int)Wave + ((int)Lv * 10)]["InfinityWaveDeckList"] = jJSON.ToJSON<WaveDeckList>(waveDeckAllList);
            // Treasure is serialized whole, like in the dungeon save.
            InfinityWaveXMLInfo[(int)Wave + ((int)Lv * 10)]["InfinityWaveTreasure"] = jJSON.ToJSON<HaveTreasure>(Treasure);
            InfinityWaveXMLInfo[(int)Wave + ((int)Lv * 10)]["InfinityWaveBan"] = jJSON.ToJSON<BanList>(banList);
        }
        else
        {
            // This return also skips the level table below, so an out-of-range wave leaves both
            // files untouched.
            UnityEngine.Debug.Log("Data Save Err : Over Wave");
            return;
        }

        //파일 저장
        {
            // The whole wave table is rebuilt from all rows, in the four-child order that
            // LoadEndlessData reads.
            XmlDocument xmlDoc = new XmlDocument(); //XML Document생성
            XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlDoc.AppendChild(xmldecl);

            XmlElement rootNode = xmlDoc.CreateElement("InfinityWaveList");
            xmlDoc.AppendChild(rootNode); //제일 최상위 루트 설정

            foreach (Dictionary<string, string> s in InfinityWaveXMLInfo)
            {
                XmlElement rootElement = (XmlElement)rootNode.AppendChild(xmlDoc.CreateElement("InfinityWaveData"));

                rootElement.AppendChild(xmlDoc.CreateElement("InfinityWaveDeckCode")).InnerText = s["InfinityWaveDeckCode"];
                rootElement.AppendChild(xmlDoc.CreateElement("InfinityWaveDeckList")).InnerText = s["InfinityWaveDeckList"];
                rootElement.AppendChild(xmlDoc.CreateElement("InfinityWaveTreasure")).InnerText = s["InfinityWaveTreasure"];
                rootElement.AppendChild(xmlDoc.CreateElement("InfinityWaveBan")).InnerText = s["InfinityWaveBan"];
            }

            String path = Application.dataPath.ToString() + "/Resources/XMLTestData/InfinityWaveTable.xml";
            // Written only if the file already exists. The level section below still runs either
            // way.
            if (File.Exists(path))
            {
                using (TextWriter SW = new StreamWriter(path, false, System.Text.Encoding.UTF8))
                {
                    xmlDoc.Save(SW);
                    SW.Close();
                    UnityEngine.Debug.Log("Success EndlessData File Save");
                }
            }
        }

        //값 변경

        if ((int)Lv < InfinityLevelXMLInfo.Count)
        {
            // Cost and rewards go into the level row selected by Lv alone, after the wave file has
            // been handled.
            InfinityLevelXMLInfo[(int)Lv]["InfinityLevelCost"] = UseCost.ToString();

            DungeonRewardList rewardList = jJSON.FromJSON<DungeonRewardList>(InfinityLevelXMLInfo[(int)Lv]["InfinityLevelReward"]);
            // Reward is stored only in level rows, since wave rows have no reward cell.
            rewardList.RewardList = Reward;
            InfinityLevelXMLInfo[(int)Lv]["InfinityLevelReward"] = jJSON.ToJSON<DungeonRewardList>(rewardList);
            InfinityLevelXMLInfo[(int)Lv]["InfinityLevelCost"] = UseCost.ToString();
        }
        else
        {
            // Logging here leaves the wave file, possibly already rewritten, while the level file
            // is not written.
            UnityEngine.Debug.Log("Data Save Err : Over Wave");
            return;
        }

        //파일 저장
        {
            XmlDocument xmlDoc = new XmlDocument(); //XML Document생성
            XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlDoc.AppendChild(xmldecl);

            // The level table is rebuilt from all rows in the order LoadEndlessLevelData reads
            // them.
            XmlElement rootNode = xmlDoc.CreateElement("InfinityLevelList");
            xmlDoc.AppendChild(rootNode); //제일 최상위 루트 설정

            foreach (Dictionary<string, string> s in InfinityLevelXMLInfo)
            {
                XmlElement rootElement = (XmlElement)rootNode.AppendChild(xmlDoc.CreateElement("InfinityLevelData"));

                rootElement.AppendChild(xmlDoc.CreateElement("InfinityLevelCode")).InnerText = s["InfinityLevelCode"];
                rootElement.AppendChild(xmlDoc.CreateElement("InfinityLevel")).InnerText = s["InfinityLevel"];
                rootElement.AppendChild(xmlDoc.CreateElement("InfinityLevelCost")).InnerText = s["InfinityLevelCost"];
                rootElement.AppendChild(xmlDoc.CreateElement("InfinityLevelReward")).InnerText = s["InfinityLevelReward"];
            }

            // The file is overwritten only if it already exists.
            String path = Application.dataPath.ToString() + "/Resources/XMLTestData/InfinityLevelTable.xml";
            if (File.Exists(path))
            {
                using (TextWriter SW = new StreamWriter(path, false, System.Text.Encoding.UTF8))
                {
                    xmlDoc.Save(SW);
                    SW.Close();
                    UnityEngine.Debug.Log("Success EndlessLevelData File Save");
                }
            }
        }
    }

    /// <summary>
    /// Computes the flat wave-row index through explicit switches, matching Wave + Lv*10 for
    /// LEVEL01 to LEVEL10. For example, LEVEL03 and WAVE05 give 20 + 4 = 24. Levels past LEVEL10
    /// hit the default branch and add 0, so for them the result is the wave number alone.
    /// </summary>
    public int GetTestWaveNum()
    {
        int waveNum = 0;
        int levelNum = 0;

        switch (Lv)
        {
            case ENDLESSBATTLELEVEL.LEVEL01: levelNum = 0; break;
            case ENDLESSBATTLELEVEL.LEVEL02: levelNum = 10; break;
            case ENDLESSBATTLELEVEL.LEVEL03: levelNum = 20; break;
            case ENDLESSBATTLELEVEL.LEVEL04: levelNum = 30; break;
            case ENDLESSBATTLELEVEL.LEVEL05: levelNum = 40; break;
            case ENDLESSBATTLELEVEL.LEVEL06: levelNum = 50; break;
            case ENDLESSBATTLELEVEL.LEVEL07: levelNum = 60; break;
            case ENDLESSBATTLELEVEL.LEVEL08: levelNum = 70; break;
            case ENDLESSBATTLELEVEL.LEVEL09: levelNum = 80; break;
            case ENDLESSBATTLELEVEL.LEVEL10: levelNum = 90; break;
            default: break;
        }

        switch (Wave)
        {
            case ENDLESSBATTLEWAVE.WAVE01: waveNum = 0; break;
            case ENDLESSBATTLEWAVE.WAVE02: waveNum = 1; break;
            case ENDLESSBATTLEWAVE.WAVE03: waveNum = 2; break;
            case ENDLESSBATTLEWAVE.WAVE04: waveNum = 3; break;
            case ENDLESSBATTLEWAVE.WAVE05: waveNum = 4; break;
            case ENDLESSBATTLEWAVE.WAVE06: waveNum = 5; break;
            case ENDLESSBATTLEWAVE.WAVE07: waveNum = 6; break;
            case ENDLESSBATTLEWAVE.WAVE08: waveNum = 7; break;
            case ENDLESSBATTLEWAVE.WAVE09: waveNum = 8; break;
            case ENDLESSBATTLEWAVE.WAVE10: waveNum = 9; break;
            default: break;
        }

        return levelNum + waveNum;
    }

    /// <summary>
    /// Values start at 0, so a cast gives the row index directly. The fifty members address rows 0
    /// to 49 of the dungeon table.
    /// </summary>
    public enum DUNGEONSTAGE
    {
        STAGE1 = 0,
        STAGE2 = 1,
        STAGE3 = 2,
        STAGE4 = 3,
        STAGE5 = 4,
        STAGE6 = 5,
        STAGE7 = 6,
        STAGE8 = 7,
        STAGE9 = 8,
        STAGE10 = 9,
        STAGE11 = 10,
        STAGE12 = 11,
        STAGE13 = 12,
        STAGE14 = 13,
        STAGE15 = 14,
        STAGE16 = 15,
        STAGE17 = 16,
        STAGE18 = 17,
        STAGE19 = 18,
        STAGE20 = 19,
        STAGE21 = 20,
        STAGE22 = 21,
        STAGE23 = 22,
        STAGE24 = 23,
        STAGE25 = 24,
        STAGE26 = 25,
        STAGE27 = 26,
        STAGE28 = 27,
        STAGE29 = 28,
        STAGE30 = 29,
        STAGE31 = 30,
        STAGE32 = 31,
        STAGE33 = 32,
        STAGE34 = 33,
        STAGE35 = 34,
        STAGE36 = 35,
        STAGE37 = 36,
        STAGE38 = 37,
        STAGE39 = 38,
        STAGE40 = 39,
        STAGE41 = 40,
        STAGE42 = 41,
        STAGE43 = 42,
        STAGE44 = 43,
        STAGE45 = 44,
        STAGE46 = 45,
        STAGE47 = 46,
        STAGE48 = 47,
        STAGE49 = 48,
        STAGE50 = 49,
    }

    /// <summary>
    /// Fifty levels times ten waves address wave rows up to 49*10 + 9 = 499, and level rows 0 to
    /// 49.
    /// </summary>
    public enum ENDLESSBATTLELEVEL
    {
        LEVEL01 = 0,
        LEVEL02 = 1,
        LEVEL03 = 2,
        LEVEL04 = 3,
        LEVEL05 = 4,
        LEVEL06 = 5,
        LEVEL07 = 6,
        LEVEL08 = 7,
        LEVEL09 = 8,
        LEVEL10 = 9,
        LEVEL11 = 10,
        LEVEL12 = 11,
        LEVEL13 = 12,
        LEVEL14 = 13,
        LEVEL15 = 14,
        LEVEL16 = 15,
        LEVEL17 = 16,
        LEVEL18 = 17,
        LEVEL19 = 18,
        LEVEL20 = 19,
        LEVEL21 = 20,
        LEVEL22 = 21,
        LEVEL23 = 22,
        LEVEL24 = 23,
        LEVEL25 = 24,
        LEVEL26 = 25,
        LEVEL27 = 26,
        LEVEL28 = 27,
        LEVEL29 = 28,
        LEVEL30 = 29,
        LEVEL31 = 30,
        LEVEL32 = 31,
        LEVEL33 = 32,
        LEVEL34 = 33,
        LEVEL35 = 34,
        LEVEL36 = 35,
        LEVEL37 = 36,
        LEVEL38 = 37,
        LEVEL39 = 38,
        LEVEL40 = 39,
        LEVEL41 = 40,
        LEVEL42 = 41,
        LEVEL43 = 42,
        LEVEL44 = 43,
        LEVEL45 = 44,
        LEVEL46 = 45,
        LEVEL47 = 46,
        LEVEL48 = 47,
        LEVEL49 = 48,
        LEVEL50 = 49,
    }

    /// <summary>
    /// Ten members, matching the multiplier of 10 that gives each level its own block of wave rows.
    /// </summary>
    public enum ENDLESSBATTLEWAVE
    {
        WAVE01 = 0,
        WAVE02 = 1,
        WAVE03 = 2,
        WAVE04 = 3,
        WAVE05 = 4,
        WAVE06 = 5,
        WAVE07 = 6,
        WAVE08 = 7,
        WAVE09 = 8,
        WAVE10 = 9,
    }
}
