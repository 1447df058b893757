/*
 * Loads PvP reward box records, each a code and a box type string, from the "pvprewardbox_data"
 * asset bundle into m_Data keyed by code; Get returns null for codes not loaded.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class jMngPvpRewardBoxData
{

    public Dictionary<int, PvpRewardBoxData> m_Data = new Dictionary<int, PvpRewardBoxData>();
    public bool IsDone = false;

    public jMngPvpRewardBoxData()
    {

    }

    public PvpRewardBoxData Get(int Code)
    {
        if (!m_Data.ContainsKey(Code))
        {
            return null;
        }

        return m_Data[Code];
    }

    public void XMLload()
    {
        TextAsset textAsset = new TextAsset();

        textAsset = jAssetBundleMng.LoadedAssetBundles["pvprewardbox_data"].LoadAsset<TextAsset>("PvpRewardBoxTable");

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;

        xmlDoc.LoadXml(textAsset.text);


        XmlNodeList nodes = xmlDoc.SelectNodes("PvpRewardBoxList/PvpRewardBoxData");

        foreach (XmlNode node in nodes)
        {
            PvpRewardBoxData tData = new PvpRewardBoxData();

            tData.PvpRewardBoxCode = int.Parse(node.SelectSingleNode("PvpRewardBoxCode").InnerText);
            tData.PvpRewardBoxType = node.SelectSingleNode("PvpRewardBoxType").InnerText;

            // A repeated box code throws and leaves IsDone false, so codes must be unique and
            // XMLload must run only once.
            m_Data.Add(tData.PvpRewardBoxCode, tData);
        }

        IsDone = true;
    }

}
