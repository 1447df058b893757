/*
 * Handles a main-menu button click: it swaps the button's sprite according to its Idx and the
 * user's language, then reports the index to the shared top-menu manager.
 */
using UnityEngine;

public class BtnMenu : MonoBehaviour {
	//메인메뉴 버튼 클릭 (selected 혹은 화면 이동)
	public int Idx;
	public string BtnName;

	public yTopmenuPostion MyManager;

	public UISprite SpriteMenuBtn;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick(){

		UserInfo User = DB.Instance.USER;

		// Idx 0 to 4 each pick one sprite pair: English users get the plain name and any other
		// language the name ending in _h. Any other Idx leaves the sprite unchanged but still
		// reaches OnSelected below.
		switch(Idx)
		{
		case 0:
			if(User.UserLenguage == (int)USER_LENGUAGE.ENGLISH){
				SpriteMenuBtn.spriteName = "ui_btn_M_shop";
			}else{
				SpriteMenuBtn.spriteName = "ui_btn_M_shop_h";
			}
			break;
		case 1:
			if(User.UserLenguage == (int)USER_LENGUAGE.ENGLISH){
				SpriteMenuBtn.spriteName = "ui_btn_M_heroes";
			}else
			{
				SpriteMenuBtn.spriteName = "ui_btn_M_heros_h";
			}
			break;
		case 2:
			if(User.UserLenguage == (int)USER_LENGUAGE.ENGLISH){
				SpriteMenuBtn.spriteName = "ui_btn_M_battle";
			}else
			{
				SpriteMenuBtn.spriteName = "ui_btn_M_battle_h";
			}
			break;
		case 3:
			if(User.UserLenguage == (int)USER_LENGUAGE.ENGLISH){
				SpriteMenuBtn.spriteName = "ui_btn_M_dungeon";
			}else
			{
				SpriteMenuBtn.spriteName = "ui_btn_M_dungeon_h";
			}
			break;
		case 4:
			if(User.UserLenguage == (int)USER_LENGUAGE.ENGLISH){
				SpriteMenuBtn.spriteName = "ui_btn_M_treasure";
			}else
			{
				SpriteMenuBtn.spriteName = "ui_btn_M_treasure_h";
			}
			break;
		}
		// Runs after the sprite swap whatever Idx is, so the manager always learns of the click.
		MyManager.OnSelected(Idx);

	}
}
