/*
 * Holds infinity-wave records keyed by deck code, filled from two XML tables: XMLload parses the
 * table in the "infinitywave_data" asset bundle into m_Data, then calls TestXMLload, which parses
 * a copy under Resources into t_Data. Each record's deck list, treasure and ban entries are JSON
 * text inside XML elements and are decoded with jJSON. Get reads m_Data and GetTest reads t_Data,
 * and both return null for unknown codes. IsDone becomes true only after both tables have loaded,
 * so callers should check it before reading.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class jMngInfinityWaveData
{

    public Dictionary<int, InfinityWaveData> m_Data = new Dictionary<int, InfinityWaveData>();
    public Dictionary<int, InfinityWaveData> t_Data = new Dictionary<int, InfinityWaveData>();

    /// <summary>
    /// Stays false if either load throws, because it is set only as the last step of XMLload.
    /// </summary>
    public bool IsDone = false;

    public jMngInfinityWaveData()
    {

    }

    public InfinityWaveData Get(int Code)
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

        // The asset bundle must already be registered in LoadedAssetBundles under this name before
        // this method runs.
        textAsset = jAssetBundleMng.LoadedAssetBundles["infinitywave_data"].LoadAsset<TextAsset>("InfinityWaveTable");

        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, DTDs or external entities referenced by the table text are not fetched
        // while parsing.
        xmlDoc.XmlResolver = null;

        xmlDoc.LoadXml(textAsset.text);


        XmlNodeList nodes = xmlDoc.SelectNodes("InfinityWaveList/InfinityWaveData");

        foreach (XmlNode node in nodes)
        {
            InfinityWaveData tData = new InfinityWaveData();

            tData.InfinityWaveDeckCode = int.Parse(node.SelectSingleNode("InfinityWaveDeckCode").InnerText);
            tData.InfinityWaveDeckList = jJSON.FromJSON<WaveDeckList>(node.SelectSingleNode("InfinityWaveDeckList").InnerText);
            tData.InfinityWaveTreasure = jJSON.FromJSON<HaveTreasure>(node.SelectSingleNode("InfinityWaveTreasure").InnerText);
            tData.InfinityWaveBan = jJSON.FromJSON<BanList>(node.SelectSingleNode("InfinityWaveBan").InnerText);

            // Add throws on a repeated deck code, so the table must hold unique codes, and XMLload
            // must run only once because neither dictionary is ever cleared.
            m_Data.Add(tData.InfinityWaveDeckCode, tData);
        }
        TestXMLload();

        IsDone = true;
    }

    public InfinityWaveData GetTest(int Code)
    {
        if (!t_Data.ContainsKey(Code))
        {
            return null;
        }

        return t_Data[Code];
    }

    public void TestXMLload()
    {
        TextAsset textAsset = new TextAsset();

        textAsset = Resources.Load("XMLTestData/InfinityWaveTable", typeof(TextAsset)) as TextAsset;

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;

        xmlDoc.LoadXml(textAsset.text);


        XmlNodeList nodes = xmlDoc.SelectNodes("InfinityWaveList/InfinityWaveData");

        foreach (XmlNode node in nodes)
        {
            InfinityWaveData tData = new InfinityWaveData();

            tData.InfinityWaveDeckCode = int.Parse(node.SelectSingleNode("InfinityWaveDeckCode").InnerText);
            tData.InfinityWaveDeckList = jJSON.FromJSON<WaveDeckList>(node.SelectSingleNode("InfinityWaveDeckList").InnerText);
            tData.InfinityWaveTreasure = jJSON.FromJSON<HaveTreasure>(node.SelectSingleNode("InfinityWaveTreasure").InnerText);
            tData.InfinityWaveBan = jJSON.FromJSON<BanList>(node.SelectSingleNode("InfinityWaveBan").InnerText);

            t_Data.Add(tData.InfinityWaveDeckCode, tData);
        }
    }

}
