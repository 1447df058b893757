/*
 * Builds two lookup tables of dungeon wave records, keyed by wave deck code. XMLload parses the
 * table in the loaded asset bundle into m_Data, then calls TestXMLload to parse a table of the
 * same shape from Resources into t_Data, and only then sets IsDone. Get and GetTest read these two
 * tables and return null for unknown codes. Each record's nested lists are JSON strings inside XML
 * elements, decoded by jJSON.FromJSON.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class jMngDungeonWaveData
{
	/// <summary>
	/// Set only after both tables have loaded; if parsing throws partway, it stays false and the
	/// tables may hold a partial set.
	/// </summary>
	public bool IsDone=false;

	public Dictionary<int,DungeonWaveData> m_Data = new Dictionary<int, DungeonWaveData>();
	
	public Dictionary<int,DungeonWaveData> t_Data = new Dictionary<int, DungeonWaveData>();

	public DungeonWaveData Get(int Code)
	{
		if(m_Data.ContainsKey(Code) == false)
			return null;
		return m_Data[Code];
	}
	/// <summary>
	/// Neither table is cleared first, so a second call throws ArgumentException from
	/// Dictionary.Add on the first repeated code.
	/// </summary>
	public void XMLload()
	{
		TextAsset m_resText = new TextAsset();
		// Throws KeyNotFoundException if the bundle is not yet in LoadedAssetBundles, so bundle
		// loading must come first.
		m_resText=jAssetBundleMng.LoadedAssetBundles["dungeonwave_data"].LoadAsset<TextAsset>("DungeonWaveTable");
		XmlDocument xmlDoc = new System.Xml.XmlDocument();
		// A null resolver keeps XmlDocument from fetching external DTDs or entities that the text
		// references.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (m_resText.text);
		XmlNodeList itemNodes = xmlDoc.SelectNodes("DungeonWaveList/DungeonWaveData");

		foreach( XmlNode itemNode in itemNodes )
		{
			DungeonWaveData tempData = new DungeonWaveData();
			// A missing element makes SelectSingleNode return null and InnerText throw;
			// non-numeric text makes int.Parse throw FormatException.
			tempData.DungeonWaveDeckCode=int.Parse(itemNode.SelectSingleNode("DungeonWaveDeckCode").InnerText);
			tempData.DungeonWaveDeckList=jJSON.FromJSON<WaveDeckList>(itemNode.SelectSingleNode("DungeonWaveDeckList").InnerText);
			tempData.DungeonRewardDataList=jJSON.FromJSON<DungeonRewardList>(itemNode.SelectSingleNode("DungeonRewardList").InnerText);
			tempData.DungeonTreasure=jJSON.FromJSON<HaveTreasure>(itemNode.SelectSingleNode("DungeonTreasure").InnerText);
			tempData.DungeonSearchRewardDataList=jJSON.FromJSON<DungeonRewardList>(itemNode.SelectSingleNode("DungeonSearchRewardList").InnerText);
			tempData.DungeonWaveBan=jJSON.FromJSON<BanList>(itemNode.SelectSingleNode("DungeonWaveBan").InnerText);
			m_Data.Add(tempData.DungeonWaveDeckCode,tempData);
		}

		TestXMLload();
		
		IsDone = true;
	}
	
	
	
	public DungeonWaveData GetTest(int Code)
	{
		if(t_Data.ContainsKey(Code) == false)
			return null;
		return t_Data[Code];
	}
	
	public void TestXMLload()
	{
		TextAsset m_resText = new TextAsset();
		m_resText=Resources.Load("XMLTestData/DungeonWaveTable", typeof(TextAsset)) as TextAsset;
		XmlDocument xmlDoc = new System.Xml.XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (m_resText.text);
		XmlNodeList itemNodes = xmlDoc.SelectNodes("DungeonWaveList/DungeonWaveData");
		
		foreach( XmlNode itemNode in itemNodes )
		{
			DungeonWaveData tempData = new DungeonWaveData();
			tempData.DungeonWaveDeckCode=int.Parse(itemNode.SelectSingleNode("DungeonWaveDeckCode").InnerText);
			tempData.DungeonWaveDeckList=jJSON.FromJSON<WaveDeckList>(itemNode.SelectSingleNode("DungeonWaveDeckList").InnerText);
			tempData.DungeonRewardDataList=jJSON.FromJSON<DungeonRewardList>(itemNode.SelectSingleNode("DungeonRewardList").InnerText);
			tempData.DungeonTreasure=jJSON.FromJSON<HaveTreasure>(itemNode.SelectSingleNode("DungeonTreasure").InnerText);
			tempData.DungeonSearchRewardDataList=jJSON.FromJSON<DungeonRewardList>(itemNode.SelectSingleNode("DungeonSearchRewardList").InnerText);
			tempData.DungeonWaveBan=jJSON.FromJSON<BanList>(itemNode.SelectSingleNode("DungeonWaveBan").InnerText);
			t_Data.Add(tempData.DungeonWaveDeckCode,tempData);
		}
		
	}
	
}
