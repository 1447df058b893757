/*
 * Toggle button for automatic battle. Awake loads the saved setting into yPlayMain.AutoBattle, and
 * each click flips it. SetAutoState saves it and swaps the sprite.
 */
using UnityEngine;

public class yAutoBattleButton : MonoBehaviour {

	public UISprite MySprite;
	private yPlayMain MyMain;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Awake () {
		MyMain = FindObjectOfType<yPlayMain>();

		// A missing key reads as 0, so auto battle starts off.
		if(PlayerPrefs.GetInt("Battleking_AutoBattle_State") == 0)
			MyMain.AutoBattle = false;
		else
			MyMain.AutoBattle = true;

		SetAutoState();
	}

	void OnClick()
	{
		MyMain.AutoBattle = !MyMain.AutoBattle;
		SetAutoState();
	}
	
	void SetAutoState()
	{
		if(MyMain.AutoBattle)
		{
			PlayerPrefs.SetInt("Battleking_AutoBattle_State", 1);
			MySprite.spriteName = "ui_btn_auto02";
		}
		else
		{
			PlayerPrefs.SetInt("Battleking_AutoBattle_State", 0);
			MySprite.spriteName = "ui_btn_auto01";
		}
	}
}
