/*
 * Opens the endless-battle popup from a menu: Start caches the user and DynamoDB objects from
 * DB.Instance, and OpenPopupEndlessBattle resets the wave menu, shows the popup and has it load
 * ranking info.
 */
using UnityEngine;

public class MenuInfinityBattle : MonoBehaviour {
    public UserInfo User;
    public AWSDynamoDB Awsddb;

    public GameObject PopupEndlessBattleObj;

    public UILabel LabelCurrentWave;
    public yWaveSettingMenu WaveMenu;
	// Use this for initialization
	void Start () {
        User = DB.Instance.USER;
        Awsddb = DB.Instance.AWSDDB;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OpenPopupEndlessBattle()
    {
        WaveMenu.ChangeWaveSetBtn(1);
        PopupEndlessBattleObj.SetActive(true);
        // Uses User, so Start must have run before this is called, or User is null here.
        User.CurrentOpenPopupActiveFalse = PopupEndlessBattleObj;
        PopupEndlessBattleObj.GetComponent<PopupEndlessBattle>().SetUserEndlessRankingInfo();
     }


}
