/*
 * Stores treasure ability rows loaded from the treasureability_data asset bundle and turns
 * treasure levels into effect values and prices. XMLload fills m_Data keyed by ability code and
 * then sets IsDone, and Get reads from that map. GetTreasureEffect and GetTreasurePrice take a
 * string name and use the current DB user's HaveTreasure. GetValue takes an enum and picks a
 * HaveTreasure for the player or the AI by login state and battle kind, then applies the same
 * multipliers as GetTreasureEffect. None of the level formulas reads m_Data.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;


/// <summary>
/// 보물 능력 정보를 로드하는 매니져 
/// </summary>
public class jMngTreasureAbilityData
{
    /// <summary>
    /// Keyed by AbilityCode; only XMLload adds entries.
    /// </summary>
    public Dictionary<int, TreasureAbilityData> m_Data = new Dictionary<int, TreasureAbilityData>();
    /// <summary>
    /// Becomes true only after every row has been added. A parse error or a duplicate code leaves
    /// it false.
    /// </summary>
    public bool IsDone = false;

    /// <summary>
    /// 지정된 보물 능력 정보를 반환한다.
    /// </summary>
    /// <param name="code">몬스터 보물 코드</param>
    /// <returns></returns>
    public TreasureAbilityData Get(int code)
    {
        // A missing code returns null instead of throwing, so callers need to check the result.
        if (!m_Data.ContainsKey(code))
            return null;

        return m_Data[code];
    }



    /// <summary>
    /// UI에 표시하기 위해 현재 보물 레벨에 대한 Effect을 리턴한다.
    /// </summary>
    /// <param name="treasureName">보물 이름</param>
    /// <returns></returns>
    public float GetTreasureEffect(string treasureName)
    {
        // Reads DB.Instance.USER directly, without checking IsLoginUser as GetValue does.
        HaveTreasure data = DB.Instance.USER.UserHaveTreasure;
        float result = 0.0f;

        // Five treasures give 2.0 per level and three give 0.3 per level. For example,
        // KingsCrownLv 5 gives 10.0 and FrozenHeartLv 4 gives 1.2. Any other name, including
        // GoldCow and JarOfSoul, returns 0.
        switch (treasureName)
        {
            case "KingsCrown":
                if (data.KingsCrownLv != 0)
                    result = data.KingsCrownLv * 2.0f;
                break;

            case "KingsBlade":
                if (data.KingsBladeLv != 0)
                    result = data.KingsBladeLv * 2.0f;
                break;

            case "GodsArrow":
                if (data.GodsArrowLv != 0)
                    result = data.GodsArrowLv * 2.0f;
                break;

            case "HolyStaff":
                if (data.HolyStaffLv != 0)
                    result = data.HolyStaffLv * 2.0f;
                break;

            case "RingOfSun":
                if (data.RingOfSunLv != 0)
                    result = data.RingOfSunLv * 2.0f;
                break;

            case "HammerOfThunder":
                if (data.HammerOfThunder != 0)
                    result = data.HammerOfThunder * 0.3f;
                break;

            case "LoveOfWidowSpider":
                if (data.LoveOfWidowSpiderLv != 0)
                    result = data.LoveOfWidowSpiderLv * 0.3f;
                break;

            case "FrozenHeart":
                if (data.FrozenHeartLv != 0)
                    result = data.FrozenHeartLv * 0.3f;
                break;
        }
        return result;
    }

    /// <summary>
    /// 아이템 가격을 리턴한다.
    /// </summary>
    /// <param name="treasureName">보물 이름</param>
    /// <returns></returns>
    public int GetTreasurePrice(string treasureName)
    {
        HaveTreasure data = DB.Instance.USER.UserHaveTreasure;
        int result = 0;

        // Level 0 returns the base price, which is also what the formula gives at level 0. Any
        // other level gives base × 1.08^level truncated toward zero, e.g. KingsCrown level 10: 50
        // × 2.1589 = 107.9 → 107. Unlisted names return 0.
        switch (treasureName)
        {
            case "KingsCrown":
                if (data.KingsCrownLv == 0)
                    result = 50;
                else
                    result = (int)(50 * System.Math.Pow(1.08, data.KingsCrownLv));
                break;

            case "KingsBlade":
                if (data.KingsBladeLv == 0)
                    result = 50;
                else
                    result = (int)(50 * System.Math.Pow(1.08, data.KingsBladeLv));
                break;

            case "GodsArrow":
                if (data.GodsArrowLv == 0)
                    result = 30;
                else
                    result = (int)(30 * System.Math.Pow(1.08, data.GodsArrowLv));
                break;

            case "HolyStaff":
                if (data.HolyStaffLv == 0)
                    result = 30;
                else
                    result = (int)(30 * System.Math.Pow(1.08, data.HolyStaffLv));
                break;

            // RingOfSun doubles with each level, so level 3 costs 400 × 8 = 3200. From level 23
            // the product (400 × 2^23 ≈ 3.36 billion) exceeds int.MaxValue, and casting an
            // out-of-range double to int gives an unspecified value.
            case "RingOfSun":
                if (data.RingOfSunLv == 0)
                    result = 400;
                else
                    result = (int)(400* System.Math.Pow(2.0, data.RingOfSunLv));
                break;

            case "HammerOfThunder":
                if (data.HammerOfThunder == 0)
                    result = 100;
                else
                    result = (int)(100 * System.Math.Pow(1.08, data.HammerOfThunder));
                break;

            case "LoveOfWidowSpider":
                if (data.LoveOfWidowSpiderLv == 0)
                    result = 100;
                else
                    result = (int)(100 * System.Math.Pow(1.08, data.LoveOfWidowSpiderLv));
                break;

            case "FrozenHeart":
                if (data.FrozenHeartLv == 0)
                    result = 100;
                else
                    result = (int)(100 * System.Math.Pow(1.08, data.FrozenHeartLv));
                break;
        }
        return result;
    }

    /// <summary>
    /// 보물능력값을 리턴한다.
    /// </summary>
    /// <param name="treasureName">보물 종류</param>
    /// <returns></returns>
    public float GetValue(yUnitCtrl.UNITOWNER owner, TREASURE treasureName)
    {
        float result = 0.0f;
        // This freshly constructed HaveTreasure is kept when the owner is neither PLAYER nor AI,
        // or when the battle kind matches none of the cases below.
        HaveTreasure data = new HaveTreasure();

        if (owner == yUnitCtrl.UNITOWNER.PLAYER)
        {
            // Without a login, the levels come from a yTestUserData component in the scene. If
            // there is none, FindObjectOfType returns null and reading .Treasure throws.
            if (!DB.Instance.IsLoginUser)
                data = GameObject.FindObjectOfType<yTestUserData>().Treasure;
            else
                data = DB.Instance.USER.UserHaveTreasure;
        }
        else if (owner == yUnitCtrl.UNITOWNER.AI)
        {
            switch (DB.Instance.USER.UserBattleKind)
            {
                case BATTLEKIND.INFINITYBATTLE:
                    int WaveCode = 0;
                    if (!DB.Instance.IsLoginUser)
                    {
                        // Test mode maps the zero-based TestWaveNum to codes starting at 8000001
                        // and looks them up through GetTest instead of Get.
                        WaveCode = DB.Instance.USER.TestWaveNum + 1;
                        data = jAssetBundleMng.MngInfinityWaveData.GetTest(WaveCode + 8000000).InfinityWaveTreasure;
                    }
                    else
                    {
                        // The last digit of the challenge code selects one of ten waves, with 0
                        // standing for the tenth: 23 → 8000003 and 30 → 8000010.
                        WaveCode = DB.Instance.USER.UserEndlessInfoData.ChallengeEndlessCode % 10;
                        if (WaveCode == 0)
                            WaveCode = 10;
                        data = jAssetBundleMng.MngInfinityWaveData.Get(WaveCode + 8000000).InfinityWaveTreasure;
                    }
                    break;
                case BATTLEKIND.DUNGEON:
                    // Without a login, a yDungeonData component from the scene supplies the
                    // treasure, with the same null behavior as the yTestUserData lookup.
                    if (!DB.Instance.IsLoginUser)
                        data = GameObject.FindObjectOfType<yDungeonData>().Treasure;
                    else
                        data = DB.Instance.USER.UserDungeonInfo.DungeonTreasure;
                    break;
                case BATTLEKIND.PVP:
                    data = DB.Instance.USER.EnemyUserHaveTreasure;
                    break;
            }
        }
        
        // Uses the same per-treasure multipliers as GetTreasureEffect; enum values without a case
        // return 0.
        switch (treasureName)
        {
            case TREASURE.KINGBLADE:
                if (data.KingsBladeLv != 0)
                    result = data.KingsBladeLv * 2.0f;
                break;

            case TREASURE.KINGSCROWN:
                if (data.KingsCrownLv != 0)
                    result = data.KingsCrownLv * 2.0f;
                break;

            case TREASURE.GODSARROW:
                if (data.GodsArrowLv != 0)
                    result = data.GodsArrowLv * 2.0f;
                break;

            case TREASURE.HOLYSTAFF:
                if (data.HolyStaffLv != 0)
                    result = data.HolyStaffLv * 2.0f;
                break;

            case TREASURE.RINGOFSUN:
                if (data.RingOfSunLv != 0)
                    result = data.RingOfSunLv * 2.0f;
                break;

            case TREASURE.HAMMEROFTHUNDER:
                if (data.HammerOfThunder != 0)
                    result = data.HammerOfThunder * 0.3f;
                break;

            case TREASURE.LOVEOFWIDOWSPIDER:
                if (data.LoveOfWidowSpiderLv != 0)
                    result = data.LoveOfWidowSpiderLv * 0.3f;
                break;

            case TREASURE.FROZENHEART:
                if (data.FrozenHeartLv != 0)
                    result = data.FrozenHeartLv * 0.3f;
                break;
        }

        return result;
    }

    /// <summary>
    /// XMLTable을 읽어 들인다.
    /// </summary>
    public void XMLload()
    {
        TextAsset TreasureAbilityAsset = new TextAsset();
        // 에셋번들에서 보물 능력 정보를 로드해 온다.
        TreasureAbilityAsset = jAssetBundleMng.LoadedAssetBundles["treasureability_data"].LoadAsset<TextAsset>("TreasureAbilityTable");
       

        // 로드된 문자열 xml정보를 토대로 다시 XMLDocument으로 만든다.
        XmlDocument xmlDoc = new XmlDocument();
        // LoadXml throws XmlException on malformed text, before m_Data is touched.
        xmlDoc.LoadXml(TreasureAbilityAsset.text);

        // 노드 리스트를 찾아낸다.
        XmlNodeList tables = xmlDoc.SelectNodes("TreasureAbilityList/TreasureAbilityData");
        
        foreach (XmlNode table in tables)
        {
            TreasureAbilityData data = new TreasureAbilityData();
            // SelectSingleNode returns null for a missing child element, which makes InnerText
            // throw. int.Parse uses the current culture and throws on empty or non-numeric text,
            // so Effect must be a whole number here.
            data.AbilityCode = int.Parse(table.SelectSingleNode("AbilityCode").InnerText);
            data.TreasureCode = int.Parse(table.SelectSingleNode("TreasureCode").InnerText);
            data.Lv = int.Parse(table.SelectSingleNode("Lv").InnerText);
            data.Price = int.Parse(table.SelectSingleNode("Price").InnerText);
            data.Effect = int.Parse(table.SelectSingleNode("Effect").InnerText);
            // Add throws ArgumentException on a duplicate AbilityCode, which includes any second
            // run of XMLload. Rows added before the failure stay in m_Data, and IsDone stays
            // false.
            m_Data.Add(data.AbilityCode, data);
        }
       
        IsDone = true;
    }
}
