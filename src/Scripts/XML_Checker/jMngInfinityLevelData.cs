/*
 * Holds infinity level records keyed by level code, in a main table filled from an asset bundle
 * and a second table filled from Resources. XMLload fills m_Data, then calls TestXMLload to fill
 * t_Data, then sets IsDone. GetLevelInfo turns a level number into a code and picks the table by
 * whether DB.Instance reports a logged-in user. Get and GetCount see only m_Data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class jMngInfinityLevelData
{
	public bool IsDone=false;
	public Dictionary<int,InfinityLevelData> m_Data = new Dictionary<int,InfinityLevelData>();
	public Dictionary<int,InfinityLevelData> t_Data = new Dictionary<int,InfinityLevelData>();
	
	public InfinityLevelData Get(int Code)
	{
		if(m_Data.ContainsKey(Code) == false)
			return null;
		return m_Data[Code];
	}
	
	/// <summary>
	/// Counts only the main table, not t_Data.
	/// </summary>
	public int GetCount()
	{
		return m_Data.Count;
	}
    /// <summary>
    /// Codes are 6000000 plus the level, so level 12 looks up 6000012. A user who is not logged in
    /// reads t_Data and a logged-in user reads m_Data; either way, a missing code gives null.
    /// </summary>
    public InfinityLevelData GetLevelInfo(int lv)
	{
        int code = 6000000 + lv;

        if (DB.Instance.IsLoginUser == false)
        {
            if (t_Data.ContainsKey(code) == false)
                return null;
            return t_Data[code];
        }
        else
        {
            if (m_Data.ContainsKey(code) == false)
                return null;
            return m_Data[code];
        }
	}
	
	public void XMLload()
	{
		TextAsset m_resText = new TextAsset();
		m_resText=jAssetBundleMng.LoadedAssetBundles["infinitylevel_data"].LoadAsset<TextAsset>("InfinityLevelTable");
		XmlDocument xmlDoc = new System.Xml.XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (m_resText.text);
		XmlNodeList itemNodes = xmlDoc.SelectNodes("InfinityLevelList/InfinityLevelData");
		
		foreach( XmlNode itemNode in itemNodes )
		{
			InfinityLevelData tempData = new InfinityLevelData();
			tempData.InfinityLevelCode=int.Parse(itemNode.SelectSingleNode("InfinityLevelCode").InnerText);
			tempData.InfinityLevel=int.Parse(itemNode.SelectSingleNode("InfinityLevel").InnerText);
			tempData.InfinityLevelCost=int.Parse(itemNode.SelectSingleNode("InfinityLevelCost").InnerText);
			tempData.InfinityLevelRewardList=jJSON.FromJSON<DungeonRewardList>(itemNode.SelectSingleNode("InfinityLevelReward").InnerText);
			// Dictionary.Add throws on a repeated InfinityLevelCode, including when XMLload runs a
			// second time without the table being cleared.
			m_Data.Add(tempData.InfinityLevelCode,tempData);
		}

		TestXMLload();
		
		IsDone = true;
	}
	
	
	public InfinityLevelData GetTest(int Code)
	{
		if(t_Data.ContainsKey(Code) == false)
			return null;
		return t_Data[Code];
	}
	
	public void TestXMLload()
	{
		TextAsset m_resText = new TextAsset();
		// Resources.Load returns null when the asset is absent, and the text read below then
		// throws NullReferenceException.
		m_resText=Resources.Load("XMLTestData/InfinityLevelTable", typeof(TextAsset)) as TextAsset;
		XmlDocument xmlDoc = new System.Xml.XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (m_resText.text);
		XmlNodeList itemNodes = xmlDoc.SelectNodes("InfinityLevelList/InfinityLevelData");
		
		foreach( XmlNode itemNode in itemNodes )
		{
			InfinityLevelData tempData = new InfinityLevelData();
			tempData.InfinityLevelCode=int.Parse(itemNode.SelectSingleNode("InfinityLevelCode").InnerText);
			tempData.InfinityLevel=int.Parse(itemNode.SelectSingleNode("InfinityLevel").InnerText);
			tempData.InfinityLevelCost=int.Parse(itemNode.SelectSingleNode("InfinityLevelCost").InnerText);
			tempData.InfinityLevelRewardList=jJSON.FromJSON<DungeonRewardList>(itemNode.SelectSingleNode("InfinityLevelReward").InnerText);
			t_Data.Add(tempData.InfinityLevelCode,tempData);
		}
		
	}
}
