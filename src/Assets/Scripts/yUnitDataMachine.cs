/*
 * Loads the monster table and the monster ability table from XML files under Application.dataPath
 * into dictionaries, and gathers the ability rows of the selected Unit into UnitDataList. It then
 * picks per-level growth multipliers from that monster's Grade. CalculateUnitStatPerLevel can
 * rebuild the list's stats from its first row. SaveData writes the list back into the ability
 * dictionary and rewrites both XML files. LoadData must run before the other methods, since they
 * read the state it fills.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text;
using System.Globalization;

public class yUnitDataMachine : MonoBehaviour {
    /// <summary>
    /// Keyed by AbilityCode, while m_MonsterData is keyed by MonsterCode; both are filled by the
    /// loaders below.
    /// </summary>
    public Dictionary<int, MonsterAbilityData> m_AbilityData = new Dictionary<int, MonsterAbilityData>();
    public Dictionary<int, MonsterData> m_MonsterData = new Dictionary<int, MonsterData>();

    /// <summary>
    /// Cast to int and compared with each ability row's MonsterCode to choose which rows go into
    /// UnitDataList.
    /// </summary>
    public UNITCODE Unit = UNITCODE.ACHER;
    public int Level = 1;

    public List<MonsterAbilityData> UnitDataList = new List<MonsterAbilityData>();

    /// <summary>
    /// These hold the Normal-grade defaults until SetIncreaseValue overwrites them after a load.
    /// </summary>
    public float Hp_Increase_value = 1.02f;
    public float Ap_Increase_value = 1.02f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The monster table must load first, because LoadAbilityData ends in SetIncreaseValue, which
    /// looks up m_MonsterData.
    /// </summary>
    public void LoadData()
    {
        //MonsterTable Load
        LoadMonsterData();

        //MonsterAbilityTable Load
        LoadAbilityData();
    }

    /// <summary>
    /// Load Monster Table xml File
    /// </summary>
    private void LoadMonsterData()
    {
        // Clearing first lets a second load run without Add throwing on codes already present.
        m_MonsterData.Clear();

        XmlDocument xmlDoc = new XmlDocument();

        string XmlPath = Application.dataPath.ToString() + "/Resources/XMLTestData/MonsterTable.xml";
        // FileMode.Open throws if the file is missing, so the table must already exist at this
        // path.
        using (FileStream fileStream = new FileStream(XmlPath, FileMode.Open, FileAccess.ReadWrite))
        using (XmlReader reader = XmlReader.Create(fileStream))
        {
            xmlDoc.Load(reader);
        }

        // Matches only MonsterData elements directly under a MonsterList root; any other layout
        // yields an empty list and an empty dictionary.
        XmlNodeList Roots = xmlDoc.SelectNodes("MonsterList/MonsterData");

        foreach (XmlNode n in Roots)
        {
            MonsterData m = new MonsterData();
            // If a child element is missing, SelectSingleNode returns null and the read throws; a
            // non-numeric value makes int.Parse throw.
            m.MonsterCode = int.Parse(n.SelectSingleNode("MonsterCode").InnerText);
            m.MonsterName = n.SelectSingleNode("MonsterName").InnerText;
            m.MonsterImgName = n.SelectSingleNode("MonsterImgName").InnerText;
            m.Description = n.SelectSingleNode("Description").InnerText;
            m.Grade = n.SelectSingleNode("Grade").InnerText;
            m.Cost = int.Parse(n.SelectSingleNode("Cost").InnerText);
            // Invariant culture means a value such as 1.5 parses with a dot on every system
            // locale.
            m.RegenTime = float.Parse(n.SelectSingleNode("RegenTime").InnerText, CultureInfo.InvariantCulture);
            m.AbilityCode = int.Parse(n.SelectSingleNode("AbilityCode").InnerText);
            m.SkillCode = int.Parse(n.SelectSingleNode("SkillCode").InnerText);
            m.PassiveSkill = n.SelectSingleNode("PassiveSkill").InnerText;
            m.ActiveSkill = n.SelectSingleNode("ActiveSkill").InnerText;
            // Add throws on a repeated MonsterCode, so each code may appear only once in the file.
            m_MonsterData.Add(m.MonsterCode, m);
        }
    }

    /// <summary>
    /// Load Monster Ability Table xml File
    /// </summary>
    private void LoadAbilityData()
    {
        UnitDataList.Clear();
        m_AbilityData.Clear();

        XmlDocument xmlDoc = new XmlDocument();

        string XmlPath = Application.dataPath.ToString() + "/Resources/XMLTestData/MonsterAbilityTable.xml";
        using (FileStream fileStream = new FileStream(XmlPath, FileMode.Open, FileAccess.ReadWrite))
        using (XmlReader reader = XmlReader.Create(fileStream))
        {
            xmlDoc.Load(reader);
        }

        XmlNodeList Roots = xmlDoc.SelectNodes("MonsterAbilityList/MonsterAbilityData");

        foreach( XmlNode n in Roots )
        {
            MonsterAbilityData m = new MonsterAbilityData();
            m.AbilityCode = int.Parse(n.SelectSingleNode("AbilityCode").InnerText);
            m.MonsterCode = int.Parse(n.SelectSingleNode("MonsterCode").InnerText);
            m.Lv = int.Parse(n.SelectSingleNode("Lv").InnerText);
            m.HP = float.Parse(n.SelectSingleNode("HP").InnerText, CultureInfo.InvariantCulture);
            m.AP = float.Parse(n.SelectSingleNode("AP").InnerText, CultureInfo.InvariantCulture);
            m.SP = float.Parse(n.SelectSingleNode("SP").InnerText, CultureInfo.InvariantCulture);
            m.MoveSpeed = float.Parse(n.SelectSingleNode("MoveSpeed").InnerText, CultureInfo.InvariantCulture);

            // A repeated AbilityCode throws here, as in the monster loader.
            m_AbilityData.Add(m.AbilityCode,m);
        }

        // The list keeps the order in which the dictionary enumerates; CalculateUnitStatPerLevel
        // treats that order as level order.
        foreach( KeyValuePair<int, MonsterAbilityData> pair in m_AbilityData )
        {
            if( pair.Value.MonsterCode == (int)Unit )
            {
                UnitDataList.Add(pair.Value);
            }
        }

        SetIncreaseValue();
    }

    private void SetIncreaseValue()
    {
        // With no rows for Unit, the multipliers keep their previous values.
        if( UnitDataList.Count == 0 )
            return;

        // Only the first row's monster is checked; the lookup throws if its MonsterCode is not in
        // the monster table. A grade other than these three leaves the multipliers unchanged.
        if( m_MonsterData[UnitDataList[0].MonsterCode].Grade == "Normal" )
        {
            Hp_Increase_value = 1.02f;
            Ap_Increase_value = 1.02f;
        }
        if( m_MonsterData[UnitDataList[0].MonsterCode].Grade == "Unique" )
        {
            Hp_Increase_value = 1.025f;
            Ap_Increase_value = 1.025f;
        }
        if( m_MonsterData[UnitDataList[0].MonsterCode].Grade == "Artifact" )
        {
            Hp_Increase_value = 1.035f;
            Ap_Increase_value = 1.035f;
        }
    }

    /// <summary>
    /// Index 0 is the base and is never changed; each later row compounds from the one before.
    /// Example: base HP 100 with the Normal grade gives 102, then 104.04. SP and MoveSpeed are
    /// copied unchanged from the base.
    /// </summary>
    public void CalculateUnitStatPerLevel()
    {
        for( int i = 1; i < UnitDataList.Count; i++ )
        {
            UnitDataList[i].HP = UnitDataList[i-1].HP * Hp_Increase_value;
            UnitDataList[i].AP = UnitDataList[i - 1].AP * Ap_Increase_value;
            UnitDataList[i].SP = UnitDataList[i - 1].SP;
            UnitDataList[i].MoveSpeed = UnitDataList[i-1].MoveSpeed;
        }
    }

    /// <summary>
    /// Save Data to Both Xml File
    /// </summary>
    public void SaveData()
    {
        // Puts each edited row back under its own AbilityCode, so the rows of the selected unit
        // replace their loaded entries.
        for( int i = 0; i < UnitDataList.Count; i++ )
        {
            m_AbilityData[UnitDataList[i].AbilityCode] = UnitDataList[i];
        }

        XmlDocument xmlDoc = new XmlDocument();
        XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);

        xmlDoc.AppendChild(xmldecl);

        XmlElement root = xmlDoc.CreateElement("MonsterAbilityList");
        xmlDoc.AppendChild(root);

        // The whole ability table is rebuilt from the dictionary, so the rows of other units are
        // written back too.
        foreach( KeyValuePair<int, MonsterAbilityData> pair in m_AbilityData )
        {
            XmlElement abilityNode = (XmlElement)root.AppendChild(xmlDoc.CreateElement("MonsterAbilityData"));
            abilityNode.AppendChild(xmlDoc.CreateElement("AbilityCode")).InnerText = pair.Key.ToString();
            abilityNode.AppendChild(xmlDoc.CreateElement("MonsterCode")).InnerText = pair.Value.MonsterCode.ToString();
            abilityNode.AppendChild(xmlDoc.CreateElement("Lv")).InnerText = pair.Value.Lv.ToString();
            abilityNode.AppendChild(xmlDoc.CreateElement("HP")).InnerText = pair.Value.HP.ToString(CultureInfo.InvariantCulture);
            abilityNode.AppendChild(xmlDoc.CreateElement("AP")).InnerText = pair.Value.AP.ToString(CultureInfo.InvariantCulture);
            abilityNode.AppendChild(xmlDoc.CreateElement("SP")).InnerText = pair.Value.SP.ToString(CultureInfo.InvariantCulture);
            abilityNode.AppendChild(xmlDoc.CreateElement("MoveSpeed")).InnerText = pair.Value.MoveSpeed.ToString(CultureInfo.InvariantCulture);
        }

        string XmlPath = Application.dataPath.ToString() + "/Resources/XMLTestData/MonsterAbilityTable.xml";

        // The file is overwritten only if it already exists; otherwise nothing is written and no
        // message is logged.
        if( File.Exists(XmlPath) )
        {
            // Passing false truncates the file instead of appending to it.
            using( TextWriter txtWrite = new StreamWriter(XmlPath, false, UTF8Encoding.UTF8) )
            {
                xmlDoc.Save(txtWrite);
                txtWrite.Close();
                Debug.Log("Success MonsterAbility File Save");
            }
        }

        //save data to xml
        XmlDocument monsterDoc = new XmlDocument();
        XmlDeclaration monsterDecl = monsterDoc.CreateXmlDeclaration("1.0", "UTF-8", null);

        monsterDoc.AppendChild(monsterDecl);

        XmlElement monsterRoot = monsterDoc.CreateElement("MonsterList");
        monsterDoc.AppendChild(monsterRoot);

        // The monster table is written from m_MonsterData, which nothing here changes after
        // loading.
        foreach( KeyValuePair<int, MonsterData> pair in m_MonsterData )
        {
            XmlElement monsterNode = (XmlElement)monsterRoot.AppendChild(monsterDoc.CreateElement("MonsterData"));
            monsterNode.AppendChild(monsterDoc.CreateElement("MonsterCode")).InnerText = pair.Key.ToString();
            monsterNode.AppendChild(monsterDoc.CreateElement("MonsterName")).InnerText = pair.Value.MonsterName;
            monsterNode.AppendChild(monsterDoc.CreateElement("MonsterImgName")).InnerText = pair.Value.MonsterImgName;
            monsterNode.AppendChild(monsterDoc.CreateElement("Description")).InnerText = pair.Value.Description;
            monsterNode.AppendChild(monsterDoc.CreateElement("Grade")).InnerText = pair.Value.Grade;
            monsterNode.AppendChild(monsterDoc.CreateElement("Cost")).InnerText = pair.Value.Cost.ToString();
            monsterNode.AppendChild(monsterDoc.CreateElement("RegenTime")).InnerText = pair.Value.RegenTime.ToString(CultureInfo.InvariantCulture);
            monsterNode.AppendChild(monsterDoc.CreateElement("AbilityCode")).InnerText = pair.Value.AbilityCode.ToString();
            monsterNode.AppendChild(monsterDoc.CreateElement("SkillCode")).InnerText = pair.Value.SkillCode.ToString();
            monsterNode.AppendChild(monsterDoc.CreateElement("PassiveSkill")).InnerText = pair.Value.PassiveSkill;
            monsterNode.AppendChild(monsterDoc.CreateElement("ActiveSkill")).InnerText = pair.Value.ActiveSkill;
        }

        string MonsterXmlPath = Application.dataPath.ToString() + "/Resources/XMLTestData/MonsterTable.xml";

        // The same rule applies here: the monster file is only replaced when it already exists.
        if( File.Exists(MonsterXmlPath) )
        {
            using( TextWriter txtWrite = new StreamWriter(MonsterXmlPath, false, UTF8Encoding.UTF8) )
            {
                monsterDoc.Save(txtWrite);
                txtWrite.Close();
                Debug.Log("Success Monster File Save");
            }
        }
    }


}
