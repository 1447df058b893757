/*
 * Loads PvP ranking reward records from the "pvprankingreward_data" asset bundle into m_Data,
 * keyed by reward code, and decodes each record's reward list from JSON text in the XML.
 * GetRewardList turns a league name and a rank into one of these codes through a fixed table and
 * returns that record's reward list. Get returns the whole record. Both lookups return null until
 * XMLload has run and set IsDone, and also for codes the table does not contain.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class jMngPvpRankingRewardData
{

    public Dictionary<int, PvpRankingRewardData> m_Data = new Dictionary<int, PvpRankingRewardData>();
    public bool IsDone = false;

    public jMngPvpRankingRewardData()
    {

    }

    public PvpRankingRewardData Get(int Code)
    {
        if (!m_Data.ContainsKey(Code))
        {
            return null;
        }

        return m_Data[Code];
    }

    /// <summary>
    /// League names are matched exactly, case included. In every league, rank 1 and ranks 2 to 10
    /// each map to their own code. Rookie puts every other rank in its third code, while the other
    /// leagues give ranks 11 to 30 a third code and every other rank a fourth. Ranks of zero or
    /// below fall into that last tier: ("Junior", 15) gives 7200003, ("Rookie", 15) gives 7100003
    /// and ("Senior", 0) gives 7300004.
    /// </summary>
    public DungeonRewardList GetRewardList(string league, int rank)
    {
        // Stays 0 for a league not listed below, so the lookup then finds no entry and the method
        // returns null, unless the table has a code 0.
        int code = 0;
        #region Switch문

        switch (league)
        {
            case "Rookie":
                if (rank == 1)
                {
                    code = 7100001;
                }
                else if (rank >= 2 && rank <= 10)
                {
                    code = 7100002;
                }
                else
                {
                    code = 7100003;
                }
                break;
            case "Junior":
                if (rank == 1)
                {
                    code = 7200001;
                }
                else if (rank >= 2 && rank <= 10)
                {
                    code = 7200002;
                }
                else if (rank >= 11 && rank <= 30)
                {
                    code = 7200003;
                }
                else
                {
                    code = 7200004;
                }
                break;
            case "Senior":
                if (rank == 1)
                {
                    code = 7300001;
                }
                else if (rank >= 2 && rank <= 10)
                {
                    code = 7300002;
                }
                else if (rank >= 11 && rank <= 30)
                {
                    code = 7300003;
                }
                else
                {
                    code = 7300004;
                }
                break;
            case "Veteran":
                if (rank == 1)
                {
                    code = 7400001;
                }
                else if (rank >= 2 && rank <= 10)
                {
                    code = 7400002;
                }
                else if (rank >= 11 && rank <= 30)
                {
                    code = 7400003;
                }
                else
                {
                    code = 7400004;
                }
                break;
            case "Champion":
                if (rank == 1)
                {
                    code = 7500001;
                }
                else if (rank >= 2 && rank <= 10)
                {
                    code = 7500002;
                }
                else if (rank >= 11 && rank <= 30)
                {
                    code = 7500003;
                }
                else
                {
                    code = 7500004;
                }
                break;
            case "Legend":
                if (rank == 1)
                {
                    code = 7600001;
                }
                else if (rank >= 2 && rank <= 10)
                {
                    code = 7600002;
                }
                else if (rank >= 11 && rank <= 30)
                {
                    code = 7600003;
                }
                else
                {
                    code = 7600004;
                }
                break;
        }
        #endregion

        if (!m_Data.ContainsKey(code))
        {
            return null;
        }

        // Returns only the reward list, not the record that holds it.
        return m_Data[code].PvpRankingReward;
    }

    public void XMLload()
    {
        TextAsset textAsset = new TextAsset();

        textAsset = jAssetBundleMng.LoadedAssetBundles["pvprankingreward_data"].LoadAsset<TextAsset>("PvpRankingRewardTable");

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;

        xmlDoc.LoadXml(textAsset.text);


        XmlNodeList nodes = xmlDoc.SelectNodes("PvpRankingRewardList/PvpRankingRewardData");

        foreach (XmlNode node in nodes)
        {
            PvpRankingRewardData tData = new PvpRankingRewardData();

            tData.PvpRankingRewardCode = int.Parse(node.SelectSingleNode("PvpRankingRewardCode").InnerText);
            tData.PvpRankingReward = jJSON.FromJSON<DungeonRewardList>(node.SelectSingleNode("PvpRankingReward").InnerText);

            // Add throws on a repeated reward code, so each code may appear only once and loading
            // may run only once.
            m_Data.Add(tData.PvpRankingRewardCode, tData);
        }
        IsDone = true;
    }
}
