/*
 * Keeps a test deck and treasure set in PlayerPrefs as JSON: SetData loads them, or fills ten
 * blank slots when no deck is stored, and SaveData writes them back in the same wrapped form.
 */
using UnityEngine;
using System.Collections.Generic;

public class yTestUserData : MonoBehaviour {

    public int Totalcost = 0;
    public List<DeckMonster> Deck = new List<DeckMonster>();

    private string DeckKey = "BATTLEKING_TEST_USER_DECK_DATA";
    private string TreasureKey = "BATTLEKING_TEST_USER_TREASURE_DATA";
    public HaveTreasure Treasure = new HaveTreasure();

	// Use this for initialization
	void Start () {
	
	}

    public void SetData()
    {
        string str = PlayerPrefs.GetString(DeckKey);
        // PlayerPrefs.GetString returns an empty string for a missing key, so a first run gets ten
        // BLANK monsters numbered 0 to 9.
        if( str.Length == 0 )
        {
            Deck.Clear();
            for( int i=0; i<10; i++ )
            {
                
                Deck.Add( new DeckMonster { Monster = COMMON.UnitCodeToMonsterdata(UNITCODE.BLANK,"M","DungeonMonster"), DeckNum=i } );
            }
        }
        else
        {
            WaveDeckList getlist = jJSON.FromJSON<WaveDeckList>(str);
            // Only the first wave is read, matching SaveData, which always stores exactly one.
            Deck = getlist.WaveDeckAll[0].WaveList;
        }

        str = PlayerPrefs.GetString(TreasureKey);
        if( str.Length > 0 )
        {
            Treasure = jJSON.FromJSON<HaveTreasure>(str);
        }
    }

    /// <summary>
    /// Sums each deck monster's Cost from the monster data table into Totalcost.
    /// </summary>
    private void CalculateTotlaCost()
    {
        Totalcost = 0;
        for( int i=0; i<Deck.Count; i++ )
        {
            Totalcost += jAssetBundleMng.MngMonsterData.Get(Deck[i].Monster.MonsterCode).Cost;
        }
    }

    public void SaveData()
    {
        WaveDeckList wdl = new WaveDeckList();
        WaveDeck wd  = new WaveDeck();
        wd.WaveList = Deck;
        wdl.WaveDeckAll.Add(wd);

        string str = jJSON.ToJSON(wdl);
        PlayerPrefs.SetString(DeckKey,str);

        str = jJSON.ToJSON(Treasure);
        PlayerPrefs.SetString(TreasureKey,str);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
