/*
 * Loads upgrade rows for each grade from the upgrade_data asset bundle into m_Data keyed by
 * upgrade code, and computes upgrade costs and level caps from a monster grade string.
 * GetConsumptionAmount and IsUnAbleUpgrade are plain formulas that do not read m_Data, so they
 * give results even before XMLload runs. Grade strings are matched by exact, case-sensitive
 * comparison.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// 강화 정보를 로드하는 매니져 
/// </summary>
public class jMngUpgradeData
{
    /// <summary>
    /// Keyed by UpgradeCode; only XMLload adds entries.
    /// </summary>
    public Dictionary<int, UpgradeData> m_Data = new Dictionary<int, UpgradeData>();
    /// <summary>
    /// Set only after every row is stored, so it stays false if any row fails to parse.
    /// </summary>
    public bool IsDone = false;

    /// <summary>
    /// 강화소모량을 반환하는 함수이다.
    /// </summary>
    /// <param name="lv">몬스터 강화 레벨</param>
    /// <returns></returns>
    public int GetConsumptionAmount(string grade, int lv)
    {
        int result = 0;

        // Level 1 returns the base cost. Any other level, including 0, gives base × 1.13^lv
        // truncated toward zero. So Normal level 2 is 30 × 1.2769 = 38.3 → 38, and Normal level 10
        // is 30 × 3.3946 = 101.8 → 101. Unknown grades return 0.
        switch (grade)
        {
            case "Normal":
                if (lv == 1)
                    result = 30;
                else
                    result = (int)(30 * System.Math.Pow(1.13, lv));
                break;
            case "Unique":
                if (lv == 1)
                    result = 100;
                else
                    result = (int)(100 * System.Math.Pow(1.13, lv));
                break;
            case "Artifact":
                if (lv == 1)
                    result = 300;
                else
                    result = (int)(300 * System.Math.Pow(1.13, lv));
                break;
            // The Gold bases are 100, 300 and 900, against 30, 100 and 300 for the plain grades,
            // with the same 1.13 growth. ArtifactGold at level 49 costs about 359,000, well inside
            // int range.
            case "NormalGold":
                if (lv == 1)
                    result = 100;
                else
                    result = (int)(100 * System.Math.Pow(1.13, lv));
                break;
            case "UniqueGold":
                if (lv == 1)
                    result = 300;
                else
                    result = (int)(300 * System.Math.Pow(1.13, lv));
                break;
            case "ArtifactGold":
                if (lv == 1)
                    result = 900;
                else
                    result = (int)(900 * System.Math.Pow(1.13, lv));
                break;
        }

        return result;
    }

    /// <summary>
    /// 해당 몬스터의 등급별 업그레이드 가능 레벨을 초과하였는지 리턴해주는 함수이다.
    /// </summary>
    /// <param name="lv">몬스터 강화 레벨</param>
    /// <returns></returns>
    public bool IsUnAbleUpgrade(string grade, int lv)
    {
        // Returns true once lv reaches the cap: 50 for Normal, 40 for Unique, and 30 for any other
        // string, including Artifact, the Gold grades and unknown grades. For example, ("Unique",
        // 39) is false and ("Unique", 40) is true.
        if (grade == "Normal")
        {
            if (lv >= 50)
                return true;
        }
        else if (grade == "Unique")
        {
            if (lv >= 40)
                return true;
        }
        else
        {
            if (lv >= 30)
                return true;
        }

        return false;
    }

    /// <summary>
    /// XMLTable을 읽어 들인다.
    /// </summary>
    public void XMLload()
    {
        TextAsset UpgradeTableAsset = new TextAsset();
        // 에셋번들에서 강화 정보를 로드해 온다.
        UpgradeTableAsset = jAssetBundleMng.LoadedAssetBundles["upgrade_data"].LoadAsset<TextAsset>("UpgradeTable");
       

        // 로드된 문자열 xml정보를 토대로 다시 XMLDocument으로 만든다.
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(UpgradeTableAsset.text);

        // 노드 리스트를 찾아낸다.
        XmlNodeList tables = xmlDoc.SelectNodes("UpgradeList/UpgradeData");
        
        foreach (XmlNode table in tables)
        {
            UpgradeData data = new UpgradeData();
            // Each row needs every element from UpgradeCode through Level49. A missing element
            // makes SelectSingleNode return null and InnerText throw, and non-integer text makes
            // int.Parse throw.
            data.UpgradeCode = int.Parse(table.SelectSingleNode("UpgradeCode").InnerText);
            data.MonsterGrade = table.SelectSingleNode("MonsterGrade").InnerText;
            // The 49 level columns cover levels 1 to 49, which are the levels below the Normal cap
            // of 50 in IsUnAbleUpgrade.
            data.Level1 = int.Parse(table.SelectSingleNode("Level1").InnerText);
            data.Level2 = int.Parse(table.SelectSingleNode("Level2").InnerText);
            data.Level3 = int.Parse(table.SelectSingleNode("Level3").InnerText);
            data.Level4 = int.Parse(table.SelectSingleNode("Level4").InnerText);
            data.Level5 = int.Parse(table.SelectSingleNode("Level5").InnerText);
            data.Level6 = int.Parse(table.SelectSingleNode("Level6").InnerText);
            data.Level7 = int.Parse(table.SelectSingleNode("Level7").InnerText);
            data.Level8 = int.Parse(table.SelectSingleNode("Level8").InnerText);
            data.Level9 = int.Parse(table.SelectSingleNode("Level9").InnerText);
            data.Level10 = int.Parse(table.SelectSingleNode("Level10").InnerText);
            data.Level11 = int.Parse(table.SelectSingleNode("Level11").InnerText);
            data.Level12 = int.Parse(table.SelectSingleNode("Level12").InnerText);
            data.Level13 = int.Parse(table.SelectSingleNode("Level13").InnerText);
            data.Level14 = int.Parse(table.SelectSingleNode("Level14").InnerText);
            data.Level15 = int.Parse(table.SelectSingleNode("Level15").InnerText);
            data.Level16 = int.Parse(table.SelectSingleNode("Level16").InnerText);
            data.Level17 = int.Parse(table.SelectSingleNode("Level17").InnerText);
            data.Level18 = int.Parse(table.SelectSingleNode("Level18").InnerText);
            data.Level19 = int.Parse(table.SelectSingleNode("Level19").InnerText);
            data.Level20 = int.Parse(table.SelectSingleNode("Level20").InnerText);
            data.Level21 = int.Parse(table.SelectSingleNode("Level21").InnerText);
            data.Level22 = int.Parse(table.SelectSingleNode("Level22").InnerText);
            data.Level23 = int.Parse(table.SelectSingleNode("Level23").InnerText);
            data.Level24 = int.Parse(table.SelectSingleNode("Level24").InnerText);
            data.Level25 = int.Parse(table.SelectSingleNode("Level25").InnerText);
            data.Level26 = int.Parse(table.SelectSingleNode("Level26").InnerText);
            data.Level27 = int.Parse(table.SelectSingleNode("Level27").InnerText);
            data.Level28 = int.Parse(table.SelectSingleNode("Level28").InnerText);
            data.Level29 = int.Parse(table.SelectSingleNode("Level29").InnerText);
            data.Level30 = int.Parse(table.SelectSingleNode("Level30").InnerText);
            data.Level31 = int.Parse(table.SelectSingleNode("Level31").InnerText);
            data.Level32 = int.Parse(table.SelectSingleNode("Level32").InnerText);
            data.Level33 = int.Parse(table.SelectSingleNode("Level33").InnerText);
            data.Level34 = int.Parse(table.SelectSingleNode("Level34").InnerText);
            data.Level35 = int.Parse(table.SelectSingleNode("Level35").InnerText);
            data.Level36 = int.Parse(table.SelectSingleNode("Level36").InnerText);
            data.Level37 = int.Parse(table.SelectSingleNode("Level37").InnerText);
            data.Level38 = int.Parse(table.SelectSingleNode("Level38").InnerText);
            data.Level39 = int.Parse(table.SelectSingleNode("Level39").InnerText);
            data.Level40 = int.Parse(table.SelectSingleNode("Level40").InnerText);
            data.Level41 = int.Parse(table.SelectSingleNode("Level41").InnerText);
            data.Level42 = int.Parse(table.SelectSingleNode("Level42").InnerText);
            data.Level43 = int.Parse(table.SelectSingleNode("Level43").InnerText);
            data.Level44 = int.Parse(table.SelectSingleNode("Level44").InnerText);
            data.Level45 = int.Parse(table.SelectSingleNode("Level45").InnerText);
            data.Level46 = int.Parse(table.SelectSingleNode("Level46").InnerText);
            data.Level47 = int.Parse(table.SelectSingleNode("Level47").InnerText);
            data.Level48 = int.Parse(table.SelectSingleNode("Level48").InnerText);
            data.Level49 = int.Parse(table.SelectSingleNode("Level49").InnerText);
            // A duplicate UpgradeCode, which includes any second run of XMLload, throws
            // ArgumentException before IsDone is set.
            m_Data.Add(data.UpgradeCode, data);
        }
       
        IsDone = true;
    }
}
