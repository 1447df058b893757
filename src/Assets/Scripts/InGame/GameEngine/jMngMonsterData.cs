/*
 * Keeps the monster definitions parsed from XML and serves lookups by monster code, the full table
 * and random picks by grade. XMLload fills m_Data from the asset bundle and then t_Data from
 * Resources, and sets IsDone at the end. Get chooses between the two tables based on
 * DB.Instance.IsLoginUser. GetRandomMonsterCode and GetMonsterTotalData always read m_Data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using UnityEngine;

public class jMngMonsterData
{

    /// <summary>
    /// Asset-bundle monster rows keyed by MonsterCode. Get and GetRandomMonsterCode use it, and
    /// GetMonsterTotalData returns it.
    /// </summary>
    public Dictionary<int, MonsterData> m_Data = new Dictionary<int, MonsterData>();
    /// <summary>
    /// Resources test rows keyed by MonsterCode, read by Get only when no user is logged in.
    /// </summary>
    public Dictionary<int, MonsterData> t_Data = new Dictionary<int, MonsterData>(); 

    public bool IsDone = false;

    public jMngMonsterData()
    {

    }

    /// <summary>
    /// Returns the stored instance itself, not a copy, so any change a caller makes alters the
    /// table. An unknown code gives null.
    /// </summary>
    public MonsterData Get(int MonsterCode)
    {
        if (!DB.Instance.IsLoginUser)
        {
            if (!t_Data.ContainsKey(MonsterCode))
            {
                return null;
            }

            return t_Data[MonsterCode];
        }

        if (!m_Data.ContainsKey(MonsterCode))
        {
            return null;
        }

        return m_Data[MonsterCode];
    }

    /// <summary>
    /// Gathers every m_Data code whose Grade equals the string exactly and picks one at uniform
    /// random.
    /// </summary>
    public int GetRandomMonsterCode(string grade)
    {
        List<int> codeList = new List<int>();

        foreach (KeyValuePair<int, MonsterData> keyvalue in m_Data)
        {
            // Rows named "Blank" or "Timer" can never be picked.
            if(keyvalue.Value.Grade == grade && keyvalue.Value.MonsterName != "Blank" && keyvalue.Value.MonsterName != "Timer")
            {
                codeList.Add(keyvalue.Value.MonsterCode);
            }
        }

        // The int overload of Random.Range excludes the maximum, so the index runs from 0 to
        // Count-1. If no row matches, Count is 0 and the next line throws.
        int rand = UnityEngine.Random.Range(0, codeList.Count);

        return codeList[rand];
    }

    /// <summary>
    /// Returns the live dictionary, so callers that change it change the table.
    /// </summary>
    public Dictionary<int, MonsterData> GetMonsterTotalData()
    {
        return m_Data;
    }

    /// <summary>
    /// Requires the "monster_data" bundle to be loaded. A duplicate MonsterCode makes Add throw and
    /// leaves IsDone false.
    /// </summary>
    public void XMLload()
    {
        TextAsset textAsset = new TextAsset();

        textAsset = jAssetBundleMng.LoadedAssetBundles["monster_data"].LoadAsset<TextAsset>("MonsterTable");


        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;

        xmlDoc.LoadXml(textAsset.text);


        XmlNodeList nodes = xmlDoc.SelectNodes("MonsterList/MonsterData");

        foreach (XmlNode node in nodes)
        {
            MonsterData tData = new MonsterData();

            tData.MonsterCode = int.Parse(node.SelectSingleNode("MonsterCode").InnerText);
            tData.MonsterName = node.SelectSingleNode("MonsterName").InnerText;
            tData.MonsterImgName = node.SelectSingleNode("MonsterImgName").InnerText;
            tData.Description = node.SelectSingleNode("Description").InnerText;
            tData.Grade = node.SelectSingleNode("Grade").InnerText;
            tData.Cost = int.Parse(node.SelectSingleNode("Cost").InnerText);
            // RegenTime is parsed with the invariant culture so a decimal point reads the same in
            // every locale.
            tData.RegenTime = float.Parse(node.SelectSingleNode("RegenTime").InnerText, CultureInfo.InvariantCulture);
            tData.AbilityCode = int.Parse(node.SelectSingleNode("AbilityCode").InnerText);
            tData.SkillCode = int.Parse(node.SelectSingleNode("SkillCode").InnerText);
            tData.PassiveSkill = node.SelectSingleNode("PassiveSkill").InnerText;
            tData.ActiveSkill = node.SelectSingleNode("ActiveSkill").InnerText;
            m_Data.Add(tData.MonsterCode, tData);
        }
        // The test table is loaded before IsDone is set, so Get works on both paths once the flag
        // is true.
        TestXMLload();

        IsDone = true;
    }

    public void TestXMLload()
    {
        XmlDocument xmlDoc = new XmlDocument();

        TextAsset textAsset = Resources.Load("XMLTestData/MonsterTable", typeof(TextAsset)) as TextAsset;

        xmlDoc.LoadXml(textAsset.text);

        XmlNodeList nodes = xmlDoc.SelectNodes("MonsterList/MonsterData");

        foreach (XmlNode node in nodes)
        {
            MonsterData tData = new MonsterData();

            tData.MonsterCode = int.Parse(node.SelectSingleNode("MonsterCode").InnerText);
            tData.MonsterName = node.SelectSingleNode("MonsterName").InnerText;
            tData.MonsterImgName = node.SelectSingleNode("MonsterImgName").InnerText;
            tData.Description = node.SelectSingleNode("Description").InnerText;
            tData.Grade = node.SelectSingleNode("Grade").InnerText;
            tData.Cost = int.Parse(node.SelectSingleNode("Cost").InnerText);
            tData.RegenTime = float.Parse(node.SelectSingleNode("RegenTime").InnerText, CultureInfo.InvariantCulture);
            tData.AbilityCode = int.Parse(node.SelectSingleNode("AbilityCode").InnerText);
            tData.SkillCode = int.Parse(node.SelectSingleNode("SkillCode").InnerText);
            tData.PassiveSkill = node.SelectSingleNode("PassiveSkill").InnerText;
            tData.ActiveSkill = node.SelectSingleNode("ActiveSkill").InnerText;

            t_Data.Add(tData.MonsterCode, tData);
        }
    }

}
