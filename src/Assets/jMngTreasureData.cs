using UnityEngine;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// 보물 정보를 로드하는 매니져 
/// </summary>
public class jMngTreasureData
{
    public Dictionary<int, TreasureData> m_Data = new Dictionary<int, TreasureData>();
    public bool IsDone = false;

    /// <summary>
    /// 지정된 보물 정보를 반환한다.
    /// </summary>
    /// <param name="code">보물 코드</param>
    /// <returns></returns>
    public TreasureData Get(int code)
    {
        if (!m_Data.ContainsKey(code))
            return null;

        return m_Data[code];
    }

    /// <summary>
    /// XMLTable을 읽어 들인다.
    /// </summary>
    public void XMLload()
    {
        TextAsset GoldTreasureAsset = new TextAsset();
        // 에셋번들에서 보물 정보를 로드해 온다.
        GoldTreasureAsset = jAssetBundleMng.LoadedAssetBundles["treasure_data"].LoadAsset<TextAsset>("TreasureTable");
       

        // 로드된 문자열 xml정보를 토대로 다시 XMLDocument으로 만든다.
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(GoldTreasureAsset.text);

        // 노드 리스트를 찾아낸다.
        XmlNodeList tables = xmlDoc.SelectNodes("TreasureList/TreasureData");
        
        foreach (XmlNode table in tables)
        {
            TreasureData data = new TreasureData();
            data.TreasureCode = int.Parse(table.SelectSingleNode("TreasureCode").InnerText);
            data.TreasureName = table.SelectSingleNode("TreasureName").InnerText;
            data.TreasureImgName = table.SelectSingleNode("TreasureImgName").InnerText;
            data.Description = table.SelectSingleNode("Description").InnerText;
            data.AbilityCode = int.Parse(table.SelectSingleNode("AbilityCode").InnerText);
            m_Data.Add(data.TreasureCode, data);
        }
       
        IsDone = true;
    }
}
