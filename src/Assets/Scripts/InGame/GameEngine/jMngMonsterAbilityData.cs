/*
 * Loads the monster ability tables from XML and returns stats for a given ability code. XMLload
 * reads the asset-bundle table into m_Data and then calls TestXMLload, which reads the Resources
 * table into t_Data. IsDone is set only after both tables have loaded. Get and GetBase read from
 * t_Data when DB.Instance.IsLoginUser is false and from m_Data otherwise, and each call builds a
 * new MonsterAbilityData. Get also scales HP and AP by the monster's level, using a growth rate
 * taken from the monster table.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class jMngMonsterAbilityData
{

    /// <summary>
    /// Rows from the asset-bundle table, keyed by AbilityCode, used when a user is logged in.
    /// </summary>
    public Dictionary<int, MonsterAbilityData> m_Data = new Dictionary<int, MonsterAbilityData>();
    /// <summary>
    /// Rows from the Resources test table, keyed by AbilityCode, used when no user is logged in.
    /// </summary>
    public Dictionary<int, MonsterAbilityData> t_Data = new Dictionary<int, MonsterAbilityData>();

    /// <summary>
    /// Stays false if any parse or Add in XMLload throws, because the flag is set last.
    /// </summary>
    public bool IsDone = false;

    public jMngMonsterAbilityData()
    {

    }

    /// <summary>
    /// Returns null for an unknown code. Otherwise it returns a new object whose fields are copied
    /// from the table row, so callers can change it without touching the table.
    /// </summary>
    public MonsterAbilityData Get(int monsterAbilitycode, HaveMonster haveMon)
    {
        MonsterAbilityData result = new MonsterAbilityData();

        string grade;
        float lvUp;

        if (!DB.Instance.IsLoginUser)
        {
            if (!t_Data.ContainsKey(monsterAbilitycode))
            {
                return null;
            }

            result.AbilityCode = t_Data[monsterAbilitycode].AbilityCode;
            result.MonsterCode = t_Data[monsterAbilitycode].MonsterCode;
            // The level comes from the owned monster, not from the Lv column in the table.
            result.Lv = haveMon.MonsterLv;

            // The grade lookup dereferences the MonsterData result, so haveMon.MonsterCode must
            // exist in the monster table or this line throws.
            grade = jAssetBundleMng.MngMonsterData.Get(haveMon.MonsterCode).Grade;
            // This path always uses rank "M", whatever rank the owned monster has.
            lvUp = COMMON.GetMonsterRankUpRate(grade, "M");

            if (haveMon.MonsterLv == 1)
            {
                result.HP = t_Data[monsterAbilitycode].HP;
                result.AP = t_Data[monsterAbilitycode].AP;
            }
            else
            {
                // HP and AP grow geometrically from the base. With HP 100, lvUp 1.1 and level 3,
                // the result is 100 * 1.1^2 = 121.
                result.HP = t_Data[monsterAbilitycode].HP * Mathf.Pow(lvUp, haveMon.MonsterLv - 1);
                result.AP = t_Data[monsterAbilitycode].AP * Mathf.Pow(lvUp, haveMon.MonsterLv - 1);
            }
            // SP and MoveSpeed are never scaled by level.
            result.SP = t_Data[monsterAbilitycode].SP;
            result.MoveSpeed = t_Data[monsterAbilitycode].MoveSpeed;

            return result;
        }

        if (!m_Data.ContainsKey(monsterAbilitycode))
        {
            return null;
        }

        result.AbilityCode = m_Data[monsterAbilitycode].AbilityCode;
        result.MonsterCode = m_Data[monsterAbilitycode].MonsterCode;
        result.Lv = haveMon.MonsterLv;

        grade = jAssetBundleMng.MngMonsterData.Get(haveMon.MonsterCode).Grade;
        // Unlike the guest path, the growth rate here depends on the owned monster's actual rank.
        lvUp = COMMON.GetMonsterRankUpRate(grade, haveMon.MonsterRank);

        if (haveMon.MonsterLv == 1)
        {
            result.HP = m_Data[monsterAbilitycode].HP;
            result.AP = m_Data[monsterAbilitycode].AP;
        }
        else
        {
            result.HP = m_Data[monsterAbilitycode].HP * Mathf.Pow(lvUp, haveMon.MonsterLv - 1);
            result.AP = m_Data[monsterAbilitycode].AP * Mathf.Pow(lvUp, haveMon.MonsterLv - 1);
        }
        result.SP = m_Data[monsterAbilitycode].SP;
        result.MoveSpeed = m_Data[monsterAbilitycode].MoveSpeed;

        return result;
    }

    /// <summary>
    /// Returns the unscaled table values as a new object, or null for an unknown code. Lv is left
    /// at its default.
    /// </summary>
    public MonsterAbilityData GetBase(int monsterAbilitycode)
    {
        MonsterAbilityData result = new MonsterAbilityData();
        if (!DB.Instance.IsLoginUser)
        {
            if (!t_Data.ContainsKey(monsterAbilitycode))
            {
                return null;
            }
            result.AbilityCode = t_Data[monsterAbilitycode].AbilityCode;
            result.MonsterCode = t_Data[monsterAbilitycode].MonsterCode;
            result.HP = t_Data[monsterAbilitycode].HP;
            result.AP = t_Data[monsterAbilitycode].AP;
            result.SP = t_Data[monsterAbilitycode].SP;
            result.MoveSpeed = t_Data[monsterAbilitycode].MoveSpeed;

            return result;
        }

        if (!m_Data.ContainsKey(monsterAbilitycode))
        {
            return null;
        }

        result.AbilityCode = m_Data[monsterAbilitycode].AbilityCode;
        result.MonsterCode = m_Data[monsterAbilitycode].MonsterCode;
        result.HP = m_Data[monsterAbilitycode].HP;
        result.AP = m_Data[monsterAbilitycode].AP;
        result.SP = m_Data[monsterAbilitycode].SP;
        result.MoveSpeed = m_Data[monsterAbilitycode].MoveSpeed;

        return result;
    }

    /// <summary>
    /// Requires the "monsterability_data" bundle to be in jAssetBundleMng.LoadedAssetBundles
    /// already, or the indexer throws.
    /// </summary>
    public void XMLload()
    {
        TextAsset textAsset = new TextAsset();

        textAsset = jAssetBundleMng.LoadedAssetBundles["monsterability_data"].LoadAsset<TextAsset>("MonsterAbilityTable");

        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, the document cannot fetch external entities or DTDs.
        xmlDoc.XmlResolver = null;

        xmlDoc.LoadXml(textAsset.text);


        XmlNodeList nodes = xmlDoc.SelectNodes("MonsterAbilityList/MonsterAbilityData");

        foreach (XmlNode node in nodes)
        {
            MonsterAbilityData tData = new MonsterAbilityData();

            tData.AbilityCode = int.Parse(node.SelectSingleNode("AbilityCode").InnerText);
            tData.MonsterCode = int.Parse(node.SelectSingleNode("MonsterCode").InnerText);
            tData.Lv = int.Parse(node.SelectSingleNode("Lv").InnerText);
            // The invariant culture makes "1.5" parse the same way on every device locale.
            tData.HP = float.Parse(node.SelectSingleNode("HP").InnerText, CultureInfo.InvariantCulture);
            tData.AP = float.Parse(node.SelectSingleNode("AP").InnerText, CultureInfo.InvariantCulture);
            tData.SP = float.Parse(node.SelectSingleNode("SP").InnerText, CultureInfo.InvariantCulture);
            tData.MoveSpeed = float.Parse(node.SelectSingleNode("MoveSpeed").InnerText, CultureInfo.InvariantCulture);

            // Dictionary.Add throws on a duplicate AbilityCode, which stops the load before IsDone
            // is set.
            m_Data.Add(tData.AbilityCode, tData);
        }
        // The test table is loaded inside XMLload, so both dictionaries are filled before IsDone
        // turns true.
        TestXMLload();

        IsDone = true;
    }


    /// <summary>
    /// Uses the same schema as XMLload but reads from Resources. It is called from XMLload, and it
    /// throws on a duplicate code or a missing asset.
    /// </summary>
    public void TestXMLload()
    {
        XmlDocument xmlDoc = new XmlDocument();

        TextAsset textAsset = Resources.Load("XMLTestData/MonsterAbilityTable", typeof(TextAsset)) as TextAsset;

        xmlDoc.LoadXml(textAsset.text);

        XmlNodeList nodes = xmlDoc.SelectNodes("MonsterAbilityList/MonsterAbilityData");

        foreach (XmlNode node in nodes)
        {
            MonsterAbilityData tData = new MonsterAbilityData();

            tData.AbilityCode = int.Parse(node.SelectSingleNode("AbilityCode").InnerText);
            tData.MonsterCode = int.Parse(node.SelectSingleNode("MonsterCode").InnerText);
            tData.Lv = int.Parse(node.SelectSingleNode("Lv").InnerText);
            tData.HP = float.Parse(node.SelectSingleNode("HP").InnerText, CultureInfo.InvariantCulture);
            tData.AP = float.Parse(node.SelectSingleNode("AP").InnerText, CultureInfo.InvariantCulture);
            tData.SP = float.Parse(node.SelectSingleNode("SP").InnerText, CultureInfo.InvariantCulture);
            tData.MoveSpeed = float.Parse(node.SelectSingleNode("MoveSpeed").InnerText, CultureInfo.InvariantCulture);

            t_Data.Add(tData.AbilityCode, tData);
        }
    }
}
