/*
 * Loads wave rows from the wave_data asset bundle into m_Data keyed by wave code and serves
 * lookups by single code or by range. IsDone turns true only after every row is stored.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;


public class jMngWaveData
{

    public Dictionary<int, WaveFullData> m_Data = new Dictionary<int, WaveFullData>();
    public bool IsDone = false;

    /// <summary>
    /// 코드에 해당하는 웨이브 데이터를 리턴한다.
    /// </summary>
    /// <param name="MonsterCode">웨이브 코드</param>
    /// <returns></returns>
    public WaveFullData Get(int MonsterCode)
    {
        // The key is the WaveCode stored in XMLload, whatever the parameter name says; unknown
        // codes return null.
        if (!m_Data.ContainsKey(MonsterCode))
            return null;

        return m_Data[MonsterCode];
    }

    public List<WaveFullData> GetList(int start, int last)
    {
        List<WaveFullData> WaveList = new List<WaveFullData>();

        // Both ends are inclusive and missing codes add null entries, so GetList(3, 5) returns
        // three items. A start greater than last returns an empty list.
        for (int i = start; i <= last; ++i)
        {
            WaveList.Add(Get(i));
        }

        return WaveList;
    }

    /// <summary>
    /// XMLTable을 읽어 들이는 함수이다.
    /// </summary>
    public void XMLload()
    {
        TextAsset WaveTableAsset = new TextAsset();
        // 에셋번들에서 웨이브 정보를 로드해 온다.
        WaveTableAsset = jAssetBundleMng.LoadedAssetBundles["wave_data"].LoadAsset<TextAsset>("WaveTable");

        // 로드된 문자열 xml정보를 토대로 다시 XMLDocument으로 만든다.
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(WaveTableAsset.text);

        // 노드 리스트를 찾아낸다.
        XmlNodeList tables = xmlDoc.SelectNodes("WaveList/WaveData");

        foreach (XmlNode table in tables)
        {
            WaveFullData data = new WaveFullData();
            data.WaveCode = int.Parse(table.SelectSingleNode("WaveCode").InnerText);
            data.WaveName = table.SelectSingleNode("WaveName").InnerText;
            data.MonsterCode = int.Parse(table.SelectSingleNode("MonsterCode").InnerText);
            data.MonsterLevel = int.Parse(table.SelectSingleNode("MonsterLevel").InnerText);
            data.MonsterCount = int.Parse(table.SelectSingleNode("MonsterCount").InnerText);
            // NextTime is parsed with the invariant culture so that a dot decimal works under any
            // locale, while the int.Parse calls use the current culture.
            data.NextTime = float.Parse(table.SelectSingleNode("NextTime").InnerText, CultureInfo.InvariantCulture);
            m_Data.Add(data.WaveCode, data);
        }

        IsDone = true;
    }
}
