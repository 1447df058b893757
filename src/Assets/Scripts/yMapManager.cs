/*
 * Awake instantiates the map prefab chosen by the user's battle kind and parents it under MapRoot
 * at the origin with unit scale.
 */
using UnityEngine;

public class yMapManager : MonoBehaviour {

    

    public GameObject[] MapList;
    public Transform MapRoot;
    public GameObject EnemyStartPoint;
    public GameObject[] EnemyPath;
    public GameObject ArmyStartPoint;
    public GameObject[] ArmyPath;

    public yPlayMain MyPlayManager;

    public GameObject AppearanceEffect;
    public GameObject GoalinEffect;
    
	// Use this for initialization
	void Start () {
	
	}

    void Awake()
    {
        GameObject map = null;
        // MapList order is fixed: DUNGEON uses slot 0, INFINITYBATTLE 1, PVP 2.
        switch( DB.Instance.USER.UserBattleKind )
        {
            case BATTLEKIND.DUNGEON:
                map = GameObject.Instantiate(MapList[0]);
                break;
            case BATTLEKIND.INFINITYBATTLE:
                map = GameObject.Instantiate(MapList[1]);
                break;
            case BATTLEKIND.PVP:
                map = GameObject.Instantiate(MapList[2]);
                break;
        }

        // Scale and position are set after parenting so the map sits exactly at MapRoot whatever
        // the prefab's own transform was.
        map.transform.parent = MapRoot;
        map.transform.localScale = Vector3.one;
        map.transform.localPosition = Vector3.zero;

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
