/*
 * Holds the reward box definitions and rolls the contents of a box. XMLload parses each box row,
 * including gold, soul stone, diamond and treasure ranges and three card-drop specs. While
 * loading, it records a per-grade maximum card count through SetRewardBoxCardMaxCnt.
 * GetUserRewardBox maps a grade to a fixed box code and draws each currency within its inclusive
 * range. It then rolls each card drop chance and picks card codes at random from the monster
 * table. Both the monster table and this table must be loaded before a box is opened.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class jMngRewardBoxData
{
    /// <summary>
    /// Per-grade card totals written by SetRewardBoxCardMaxCnt during XMLload. They stay 0 until a
    /// box of that grade is parsed.
    /// </summary>
    public int NormalBoxMaxNum = 0;
    public int RareBoxMaxNum = 0;
    public int UniqueBoxMaxNum = 0;
    public int ArtifactBoxMaxNum = 0;

    public Dictionary<int, RewardBoxData> m_Data = new Dictionary<int, RewardBoxData>();
    public bool IsDone = false;

    public jMngRewardBoxData()
    {

    }

    /// <summary>
    /// Returns the stored instance or null. GetUserRewardBox dereferences the result with no null
    /// check.
    /// </summary>
    public RewardBoxData Get(int Code)
    {
        if (!m_Data.ContainsKey(Code))
        {
            return null;
        }

        return m_Data[Code];
    }

    /// <summary>
    /// Returns a new result holding rolled currency amounts and card code lists. Every roll uses
    /// UnityEngine.Random, so the same grade gives different results on each call.
    /// </summary>
    public GetRewardBoxData GetUserRewardBox(string grade)
    {
        RewardBoxData tmpBox = new RewardBoxData();

        GetRewardBoxData rslt = new GetRewardBoxData();

        // Each grade maps to one fixed box code, from 1000001 for Normal to 1000004 for Artifact.
        // That box must exist in m_Data. A grade outside the four cases leaves tmpBox as a fresh
        // RewardBoxData.
        switch (grade)
        {
            case "Normal":
                tmpBox = Get(1000001);
                // The +1 makes the int range inclusive. With GoldMin 100 and GoldMax 200, the
                // result is any value from 100 through 200.
                rslt.GetGold = UnityEngine.Random.Range(tmpBox.GoldMin, tmpBox.GoldMax + 1);
                rslt.GetSoulStone = UnityEngine.Random.Range(tmpBox.SoulStoneMin, tmpBox.SoulStoneMax + 1);
                rslt.GetDiamond = UnityEngine.Random.Range(tmpBox.DiamondMin, tmpBox.DiamondMax + 1);
                rslt.GetTreasure = UnityEngine.Random.Range(tmpBox.TreasureMin, tmpBox.TreasureMax + 1);
                break;
            case "Rare":
                tmpBox = Get(1000002);
                rslt.GetGold = UnityEngine.Random.Range(tmpBox.GoldMin, tmpBox.GoldMax + 1);
                rslt.GetSoulStone = UnityEngine.Random.Range(tmpBox.SoulStoneMin, tmpBox.SoulStoneMax + 1);
                rslt.GetDiamond = UnityEngine.Random.Range(tmpBox.DiamondMin, tmpBox.DiamondMax + 1);
                rslt.GetTreasure = UnityEngine.Random.Range(tmpBox.TreasureMin, tmpBox.TreasureMax + 1);
                break;
            case "Unique":
                tmpBox = Get(1000003);
                rslt.GetGold = UnityEngine.Random.Range(tmpBox.GoldMin, tmpBox.GoldMax + 1);
                rslt.GetSoulStone = UnityEngine.Random.Range(tmpBox.SoulStoneMin, tmpBox.SoulStoneMax + 1);
                rslt.GetDiamond = UnityEngine.Random.Range(tmpBox.DiamondMin, tmpBox.DiamondMax + 1);
                rslt.GetTreasure = UnityEngine.Random.Range(tmpBox.TreasureMin, tmpBox.TreasureMax + 1);
                break;
            case "Artifact":
                tmpBox = Get(1000004);
                rslt.GetGold = UnityEngine.Random.Range(tmpBox.GoldMin, tmpBox.GoldMax + 1);
                rslt.GetSoulStone = UnityEngine.Random.Range(tmpBox.SoulStoneMin, tmpBox.SoulStoneMax + 1);
                rslt.GetDiamond = UnityEngine.Random.Range(tmpBox.DiamondMin, tmpBox.DiamondMax + 1);
                rslt.GetTreasure = UnityEngine.Random.Range(tmpBox.TreasureMin, tmpBox.TreasureMax + 1);
                break;
        }
        
        // Each entry in PercentList is a separate roll, and every success adds its own batch of
        // cards. Two entries can therefore give two batches.
        if(tmpBox.NormalCard.PercentList.Count > 0)
        {
            foreach(float percent in tmpBox.NormalCard.PercentList)
            {
                // The percent is multiplied by ten, truncated and passed with 1000. For example,
                // 12.5 becomes 125, and 12.55 also becomes 125.
                bool isGetNormalCard = yGameUtil.Instance.ProbCalculator((int)(percent*10), 1000);
                // A successful roll adds nothing when MaxNum is 0 or less.
                if(isGetNormalCard && tmpBox.NormalCard.MaxNum > 0)
                {
                    // The count is inclusive, from MinNum to MaxNum. If MinNum is 0, a successful
                    // roll can still add no cards.
                    int getNormalCardCount = UnityEngine.Random.Range(tmpBox.NormalCard.MinNum, tmpBox.NormalCard.MaxNum + 1);
                    if(getNormalCardCount > 0)
                    {
                        for(int i = 0; i < getNormalCardCount; ++i)
                        {
                            // Each card is an independent pick among Normal-grade monsters, so the
                            // same code can appear more than once.
                            rslt.NormalCardCodeList.Add(GetRandomRewardCardCode("Normal"));
                        }
                    }
                }
            }
        }

        if (tmpBox.UniqueCard.PercentList.Count > 0)
        {
            foreach (float percent in tmpBox.UniqueCard.PercentList)
            {
                // This is the same scaling and per-entry rolling as the Normal cards, but drawing
                // from Unique-grade monsters.
                bool isGetUniqueCard = yGameUtil.Instance.ProbCalculator((int)(percent*10), 1000);
                if (isGetUniqueCard && tmpBox.UniqueCard.MaxNum > 0)
                {
                    int getUniqueCardCount = UnityEngine.Random.Range(tmpBox.UniqueCard.MinNum, tmpBox.UniqueCard.MaxNum + 1);
                    if (getUniqueCardCount > 0)
                    {
                        for (int i = 0; i < getUniqueCardCount; ++i)
                        {
                            rslt.UniqueCardCodeList.Add(GetRandomRewardCardCode("Unique"));
                        }
                    }
                }
            }
        }

        if (tmpBox.ArtifactCard.PercentList.Count > 0)
        {
            foreach (float percent in tmpBox.ArtifactCard.PercentList)
            {
                // This is the same scaling and per-entry rolling, drawing from Artifact-grade
                // monsters.
                bool isGetArtifactCard = yGameUtil.Instance.ProbCalculator((int)(percent*10), 1000);
                if (isGetArtifactCard && tmpBox.ArtifactCard.MaxNum > 0)
                {
                    int getArtifactCardCount = UnityEngine.Random.Range(tmpBox.ArtifactCard.MinNum, tmpBox.ArtifactCard.MaxNum + 1);
                    if (getArtifactCardCount > 0)
                    {
                        for (int i = 0; i < getArtifactCardCount; ++i)
                        {
                            rslt.ArtifactCardCodeList.Add(GetRandomRewardCardCode("Artifact"));
                        }
                    }
                }
            }
        }        

        return rslt;
    }

    /// <summary>
    /// This delegates to the monster table's m_Data, which throws if no monster of that grade is
    /// eligible.
    /// </summary>
    public int GetRandomRewardCardCode(string grade)
    {
        return jAssetBundleMng.MngMonsterData.GetRandomMonsterCode(grade);
    }

    /// <summary>
    /// Requires the "rewardbox_data" bundle to be loaded. A duplicate RewardBoxCode makes Add throw
    /// and leaves IsDone false.
    /// </summary>
    public void XMLload()
    {
        TextAsset textAsset = new TextAsset();

        textAsset = jAssetBundleMng.LoadedAssetBundles["rewardbox_data"].LoadAsset<TextAsset>("RewardBoxTable");

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;

        xmlDoc.LoadXml(textAsset.text);


        XmlNodeList nodes = xmlDoc.SelectNodes("RewardBoxList/RewardBoxData");

        foreach (XmlNode node in nodes)
        {
            RewardBoxData tData = new RewardBoxData();

            tData.RewardBoxCode = int.Parse(node.SelectSingleNode("RewardBoxCode").InnerText);
            tData.RewardBoxName = node.SelectSingleNode("RewardBoxName").InnerText;
            tData.RewardBoxGrade = node.SelectSingleNode("RewardBoxGrade").InnerText;
            tData.RewardBoxPrice = int.Parse(node.SelectSingleNode("RewardBoxPrice").InnerText);
            // Each range is written as "min/max". For example, "100/200" gives min 100 and max
            // 200. Extra parts are ignored, and a value with no slash throws on index 1.
            string[] _Gold = node.SelectSingleNode("Gold").InnerText.Split('/');
            tData.GoldMin = int.Parse(_Gold[0]);
            tData.GoldMax = int.Parse(_Gold[1]);
            string[] _SoulStone = node.SelectSingleNode("SoulStone").InnerText.Split('/');
            tData.SoulStoneMin = int.Parse(_SoulStone[0]);
            tData.SoulStoneMax = int.Parse(_SoulStone[1]);
            string[] _Diamond = node.SelectSingleNode("Diamond").InnerText.Split('/');
            tData.DiamondMin = int.Parse(_Diamond[0]);
            tData.DiamondMax = int.Parse(_Diamond[1]);
            string[] _Treasure = node.SelectSingleNode("Treasure").InnerText.Split('/');
            tData.TreasureMin = int.Parse(_Treasure[0]);
            tData.TreasureMax = int.Parse(_Treasure[1]);
            // The card fields are JSON text inside the XML element, giving MinNum, MaxNum and
            // PercentList for each card tier.
            tData.NormalCard = jJSON.FromJSON<BoxMonsterInfo>(node.SelectSingleNode("NormalCard").InnerText);
            tData.UniqueCard = jJSON.FromJSON<BoxMonsterInfo>(node.SelectSingleNode("UniqueCard").InnerText);
            tData.ArtifactCard = jJSON.FromJSON<BoxMonsterInfo>(node.SelectSingleNode("ArtifactCard").InnerText);
            // Runs for each row, so when several boxes share a grade, the last one parsed sets
            // that grade's counter.
            SetRewardBoxCardMaxCnt(tData.RewardBoxGrade, tData.NormalCard, tData.UniqueCard, tData.ArtifactCard);

            m_Data.Add(tData.RewardBoxCode, tData);
        }

        IsDone = true;
    }

    /// <summary>
    /// Stores, for the given grade, the sum of MaxNum plus the number of percent entries across all
    /// three card tiers. An unknown grade changes nothing.
    /// </summary>
    public void SetRewardBoxCardMaxCnt(string grade, BoxMonsterInfo nCard, BoxMonsterInfo uCard, BoxMonsterInfo aCard)
    {
        switch (grade)
        {
            case "Normal":
                // For example, Normal with MaxNum 2 and 3 percents, Unique with MaxNum 1 and 1
                // percent, and Artifact with MaxNum 0 and no percents gives 2+3+1+1+0+0 = 7.
                NormalBoxMaxNum = nCard.MaxNum + nCard.PercentList.Count + uCard.MaxNum + uCard.PercentList.Count + aCard.MaxNum + aCard.PercentList.Count;
                break;
            case "Rare":
                RareBoxMaxNum = nCard.MaxNum + nCard.PercentList.Count + uCard.MaxNum + uCard.PercentList.Count + aCard.MaxNum + aCard.PercentList.Count;
                break;
            case "Unique":
                UniqueBoxMaxNum = nCard.MaxNum + nCard.PercentList.Count + uCard.MaxNum + uCard.PercentList.Count + aCard.MaxNum + aCard.PercentList.Count;
                break;
            case "Artifact":
                ArtifactBoxMaxNum = nCard.MaxNum + nCard.PercentList.Count + uCard.MaxNum + uCard.PercentList.Count + aCard.MaxNum + aCard.PercentList.Count;
                break;
        }
    }

    /// <summary>
    /// Returns the stored total for the grade. It returns 0 for an unknown grade or before XMLload
    /// has parsed a box of that grade.
    /// </summary>
    public int GetRewardBoxCardMaxCnt(string grade)
    {
        int resultCount = 0;
        switch (grade)
        {
            case "Normal":
                resultCount = NormalBoxMaxNum;
                break;
            case "Rare":
                resultCount = RareBoxMaxNum;
                break;
            case "Unique":
                resultCount = UniqueBoxMaxNum;
                break;
            case "Artifact":
                resultCount = ArtifactBoxMaxNum;
                break;
        }
        return resultCount;
    }

}
