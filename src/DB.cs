/*
 * A persistent singleton component that holds play settings, hands out sequential unit IDs and
 * builds WaveData lists from the user's wave decks and from asset-bundle tables. Instance returns
 * the cached object, else one found in the scene, else a new copy of the "Database" prefab from
 * Resources. USER and AWSDDB lazily fetch and cache sibling components on the same GameObject, so
 * the wave and deck getters need a UserInfo component beside this one. Each wave getter copies the
 * Monster of every entry in one deck into a new WaveData and sets its NextTime.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DB : MonoBehaviour
{
    public TESTMODE MyTestMode;
    public PLAYMODE MyPlayMode = PLAYMODE.CHALLENGE;

    public bool IsFirstMainMenu = false;

    public bool IsLoginUser = false;

    private int UnitCount;
    /// <summary>
    /// Sets the counter back to zero, so the next UPDATEUNITID read yields 0.
    /// </summary>
    public void ResetUnitID()
    {
        UnitCount = 0;
    }
    public int UPDATEUNITID
    {
        get
        {
            // Post-increment: each read returns the current count and then advances it, so after a
            // reset successive reads give 0, 1, 2, and any read consumes an ID.
            return UnitCount++;
        }
    }

    MonsterData[] testuserdeck = new MonsterData[10];

    public static DB Instance
    {
        get
        {
            ///전역변수의 인스턴스 널을 체크하여
            if (null == instance)
            {
                ////이 클래스 형식의 오브젝트를 찾아오거나 할당해온다
                instance = (DB)FindObjectOfType(typeof(DB));
            }
            ////오브젝트가 널이면 
            if (null == instance)
            {
                ////이 형식의 게임오브젝트를 생성하여 
                var go = Instantiate(Resources.Load("Database")) as GameObject;
                // Renamed because Unity gives instantiated objects a "(Clone)" suffix.
                go.name = "Database";
                ////인스턴스에 할당한다.
                instance = go.GetComponent<DB>();
            }

            return instance;
        }
    }
    private static DB instance;

    public UserInfo USER
    {
        get
        {
            // Cached after the first successful lookup; while no UserInfo is attached,
            // GetComponent yields null and the lookup repeats on every access.
            if (null == m_User)
            {
                m_User = this.gameObject.GetComponent<UserInfo>();
            }

            return m_User;
        }
    }
    private UserInfo m_User;

    public AWSDynamoDB AWSDDB
    {
        get
        {
            if (null == m_AWSDDB)
            {
                m_AWSDDB = this.gameObject.GetComponent<AWSDynamoDB>();
            }

            return m_AWSDDB;
        }
    }
    private AWSDynamoDB m_AWSDDB;
    void Awake()
    {
        if (instance == null)
        {
            // The first DB to wake registers itself as the shared instance; any later one destroys
            // its own GameObject.
            instance = GetComponent<DB>();

        }
        else
        {
            Destroy(gameObject);
        }
        // Keeps the surviving database object alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {

    }

    void Update()
    {

    }
    /// <summary>
    /// Always reads deck 0 of the enemy deck list and schedules the next wave 3 units of time
    /// later.
    /// </summary>
    public WaveData GetEnemyWaveData()
    {
        WaveData waveData = new WaveData();

        for (int userwaveindex = 0; userwaveindex < USER.EnemyWaveDeckList.WaveDeckAll[0].WaveList.Count; ++userwaveindex)
        {
            if (null == USER.EnemyWaveDeckList.WaveDeckAll[0])
                return null;

            HaveMonster m = new HaveMonster();

            // The freshly created HaveMonster is replaced by the entry's Monster value, so that is
            // what goes into the list.
            m = USER.EnemyWaveDeckList.WaveDeckAll[0].WaveList[userwaveindex].Monster;

            waveData.Monsterlist.Add(m);

        }

        waveData.NextTime = 3;

        return waveData;
    }

    /// <summary>
    /// waveDeckNum selects which of the user's wave decks is read and must be a valid index into
    /// WaveDeckAll.
    /// </summary>
    public WaveData GetPlayerWaveData(int waveDeckNum)
    {
        WaveData waveData = new WaveData();

        for (int userwaveindex = 0; userwaveindex < USER.UserWaveDeckList.WaveDeckAll[waveDeckNum].WaveList.Count; ++userwaveindex)
        {
            if (null == USER.UserWaveDeckList.WaveDeckAll[waveDeckNum])
                return null;

            HaveMonster m = new HaveMonster();

            m = USER.UserWaveDeckList.WaveDeckAll[waveDeckNum].WaveList[userwaveindex].Monster;

            waveData.Monsterlist.Add(m);

        }

        waveData.NextTime = 3;

        return waveData;
    }

    /// <summary>
    /// Same as the enemy version but reads deck 0 of the dungeon deck list.
    /// </summary>
    public WaveData GetDungeonWaveData()
    {
        WaveData waveData = new WaveData();

        for (int userwaveindex = 0; userwaveindex < USER.DungeonWaveDeckList.WaveDeckAll[0].WaveList.Count; ++userwaveindex)
        {
            if (null == USER.DungeonWaveDeckList.WaveDeckAll[0])
                return null;

            HaveMonster m = new HaveMonster();

            m = USER.DungeonWaveDeckList.WaveDeckAll[0].WaveList[userwaveindex].Monster;

            waveData.Monsterlist.Add(m);

        }

        waveData.NextTime = 3;

        return waveData;
    }

    public WaveData GetInfinityWaveData(int code)
    {
        WaveData waveData = new WaveData();

        InfinityWaveData infWaveData = new InfinityWaveData();
        // In test mode the wave table comes from the test set; otherwise from the normal table,
        // both keyed by code.
        if (MyTestMode == TESTMODE.TESTON)
        {
            infWaveData = jAssetBundleMng.MngInfinityWaveData.GetTest(code);   
        }
        else
        {
            infWaveData = jAssetBundleMng.MngInfinityWaveData.Get(code);
            
        }
        
        for (int userwaveindex = 0; userwaveindex < infWaveData.InfinityWaveDeckList.WaveDeckAll[0].WaveList.Count; ++userwaveindex)
        {
            HaveMonster m = new HaveMonster();

            m = infWaveData.InfinityWaveDeckList.WaveDeckAll[0].WaveList[userwaveindex].Monster;

            waveData.Monsterlist.Add(m);

        }

        // Infinity waves use a 12 interval instead of the 3 used by the other wave getters.
        waveData.NextTime = 12;

        return waveData;
    }

    public List<ItemData> GetWeaponStoreItemData()
    {
        // Delegates directly to the item table held by the asset bundle manager.
        return jAssetBundleMng.MngItemData.GetWeaponList();
    }
    ItemData GetItemData(string name, string expalnation, string icon, int price, ITEM_GRADE grade, ITEM_TYPE type, List<STAT_ATTRIBUTE> attrlist)
    {
        return new ItemData()
        {
            Name = name,
            Explanation = expalnation,
            Icon = icon,
            Price = price,
            Grade = grade,
            Type = type,
            Attrlist = attrlist
        };
    }
    STAT_ATTRIBUTE GetStatAttribute(ATTRIBUTE attr, ATTRIBUTE_TYPE Type, float data)
    {
        return new STAT_ATTRIBUTE() { Attr = attr, ValueType = Type, data = data };
    }


    public HaveMonsterList GetUserUnitAssetList()
    {
        return USER.UserHaveMonsterList;
    }

    /// <summary>
    /// Builds the test deck from user wave deck index 1, not deck 0.
    /// </summary>
    public HaveMonster[] GetTestUserDeck()
    {
        List<HaveMonster> monLiist = new List<HaveMonster>();
        for (int i = 0; i < USER.UserWaveDeckList.WaveDeckAll[1].WaveList.Count; i++)
        {
            HaveMonster mon = new HaveMonster();
            mon = USER.UserWaveDeckList.WaveDeckAll[1].WaveList[i].Monster;
            MonsterData monData = jAssetBundleMng.MngMonsterData.Get(mon.MonsterCode);

            // Entries whose monster data is named "Blank" are skipped, so a deck of 5 entries with
            // 2 blanks returns an array of 3.
            if (monData.MonsterName == "Blank")
                continue;

            monLiist.Add(mon);
        }
        return monLiist.ToArray();
    }
}
