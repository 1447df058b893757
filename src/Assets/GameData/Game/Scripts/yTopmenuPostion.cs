/*
 * Drives the main menu's top tabs and the Escape key. OnSelected takes a tab index (0 shop, 1
 * wave, 2 battle, 3 dungeon, 4 treasure) and sets the user's current menu. It swaps the currency
 * and id/cost icons and labels, tells the wave and dungeon menus what to show, and moves the panel
 * to that tab. If the PlayerPrefs flag ChangeDeckExist is "OK", any tab other than the dungeon
 * first saves the user info. The move then happens in the MoveMenuPosition callback. The chosen
 * index is stored under GK_LAST_MENU_INDEX.
 */
using UnityEngine;

public class yTopmenuPostion : MonoBehaviour 
{
    public yPanelCtrl MyPanel;
    public UIPanel MainPanel;
	public GameObject PopupExitObj;
	public BtnMenu[] MyMenus;
	public UILabel LabelSAT;
	public UILabel LabelIAC;
	public yWaveSettingMenu WaveMenu;
	public UserInfo User;
	public UISprite SpriteIAC;
	public UISprite SpriteSAT;
    public GameObject ShopContentsToDragObj;
	public AudioClip MyBtnSND;
    public DungeonSettingMenu DungeonMenu;
    public int CurrentIndex = 0;
    public GameObject PopupTutorialObj;
	void Start ()
	{
		LabelIAC.text = User.UserNickName;
	}
	void Awake()
	{
		// Replaces the serialized User with the shared one in Awake, so Start can read the
		// nickname.
		User = DB.Instance.USER;
        MyPanel = this.MainPanel.GetComponent<yPanelCtrl>();
        SOUND.Instance.Init();
	}
    void Update()
    {
        // Each Escape press handles one thing, in priority order: destroy a popup, hide a nested
        // popup, hide a popup, then toggle the exit popup.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (User.CurrentOpenPopupDestroy != null)
            {
                Destroy(User.CurrentOpenPopupDestroy);
            }
            else if (User.CurrentOpenPopupInPopupActiveFalse != null)
            {
                User.CurrentOpenPopupInPopupActiveFalse.SetActive(false);
                User.CurrentOpenPopupInPopupActiveFalse = null;
            }
            else if (User.CurrentOpenPopupActiveFalse != null)
            {
                User.CurrentOpenPopupActiveFalse.SetActive(false);
                User.CurrentOpenPopupActiveFalse = null;
            }
            else if (PopupExitObj.GetActive())
            {
                PopupExitObj.SetActive(false);
            }
            else
            {
                PopupExitObj.SetActive(true);
            }
        }
    }
	public void OnSelected(int index)
	{
        // The first selection after entering the main menu plays no click sound; later ones do.
        if (!User.UserFirstInMainMenu)
        {
            User.UserFirstInMainMenu = true;
        }
        else
        {
            SOUND.Instance.OneShotSound(MyBtnSND, 1.0f);
        }
        // The treasure tab shows treasure points in the top currency; every other tab shows soul
        // stones.
        if (index == 4)
		{
            User.UserNowNemu = NOWMENU.TREASURE;
		    DungeonMenu.IsGetDungeonSearchKey = false;
			SpriteSAT.spriteName = "ui_icon_treasure";
			LabelSAT.text = User.UserHaveProperty.UserTreasurePoint.ToString();
			WaveMenu.ChangeWaveSetBtn(4);
		}
		else
        {
            SpriteSAT.spriteName = "ui_icon_soulstone";
            LabelSAT.text = User.UserHaveProperty.UserSoulStone.ToString();
        }
        if(index == 0)
        {
            User.UserNowNemu = NOWMENU.SHOP;
            DungeonMenu.IsGetDungeonSearchKey = false;
            // Resets the shop's scroll position and clip offset to the start.
            ShopContentsToDragObj.transform.localPosition = new Vector3(0, 0, 0);
            ShopContentsToDragObj.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
            WaveMenu.ChangeWaveSetBtn(4);
        }
		// Only the wave tab shows the cost icon and focuses the wave menu. Leaving it cancels any
		// open monster selection and restores the id icon and nickname.
		if(index == 1)
		{
            User.UserNowNemu = NOWMENU.WAVE;
            DungeonMenu.IsGetDungeonSearchKey = false;
			SpriteIAC.spriteName = "ui_txt_cost";
			SpriteIAC.width = 43;
			SpriteIAC.height = 20;
			WaveMenu.OnChangeCostViewer();
		    WaveMenu.ChangeWaveSetBtn(User.UserCurrentSettingWaveNum);
            WaveMenu.IsFocus = true;
            WaveMenu.LabelHeroCount.text = User.UserHaveMonsterList.MonsterList.Count.ToString();
		}
		else
        {
            if (WaveMenu.SelectUseMonsterObj.GetActive())
            {
                WaveMenu.SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectIcon.CancleSelectIcon();
            }
            SpriteIAC.spriteName = "ui_txt_id";
            SpriteIAC.width = 22;
            SpriteIAC.height = 22;
            LabelIAC.text = User.UserNickName;
            WaveMenu.IsFocus = false;
        }
        if(index == 2)
        {
            User.UserNowNemu = NOWMENU.BATTLE;
            DungeonMenu.IsGetDungeonSearchKey = false;
            WaveMenu.ChangeWaveSetBtn(4);
        }
        if(index == 3)
        {
            User.UserNowNemu = NOWMENU.DUNGEON;
            // Only the dungeon tab enables the dungeon search key and builds the dungeon boxes.
            DungeonMenu.IsGetDungeonSearchKey = true;
            DungeonMenu.CreateDungeonBox();
            WaveMenu.ChangeWaveSetBtn(2);
        }
        CurrentIndex = index;
        // With a pending deck change, entering the dungeon clears the flag and moves without
        // saving. Any other tab saves to the server and moves only in MoveMenuPosition on success.
        if (PlayerPrefs.GetString("ChangeDeckExist", "NO") == "OK")
        {
            if (index == 3)
            {
                PlayerPrefs.SetString("ChangeDeckExist", "NO");
                MyPanel.MenuSetPosition(CurrentIndex);
                PlayerPrefs.SetInt("GK_LAST_MENU_INDEX", CurrentIndex);
                DungeonMenu.FirstInMenuGetDungeonSearchKey();
            }
            else
            {
                DB.Instance.AWSDDB.DdbSaveUserInfo(this.MoveMenuPosition, DB.Instance.AWSDDB.DDbDefaultFail, true);
            }
        }
        else
        {
            if (index == 3)
            {
                MyPanel.MenuSetPosition(CurrentIndex);
                // GetInt returns 0 when the key is missing. FirstInMenuGetDungeonSearchKey runs
                // only when the last stored tab was not the dungeon, so reselecting the dungeon
                // does not repeat it.
                if (PlayerPrefs.GetInt("GK_LAST_MENU_INDEX") != 3)
                {
                    PlayerPrefs.SetInt("GK_LAST_MENU_INDEX", CurrentIndex);
                    DungeonMenu.FirstInMenuGetDungeonSearchKey();
                }
                else
                {
                    PlayerPrefs.SetInt("GK_LAST_MENU_INDEX", CurrentIndex);
                }
            }
            else
            {
                PlayerPrefs.SetInt("GK_LAST_MENU_INDEX", CurrentIndex);
                MyPanel.MenuSetPosition(CurrentIndex);
            }
        }
	}
    /// <summary>
    /// Success callback for the save in OnSelected. It clears the pending flag, marks the server
    /// state, then moves to CurrentIndex as it stands when the callback runs.
    /// </summary>
    public void MoveMenuPosition()
    {
        PlayerPrefs.SetString("ChangeDeckExist", "NO");
        User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);
        MyPanel.MenuSetPosition(CurrentIndex);
        PlayerPrefs.SetInt("GK_LAST_MENU_INDEX", CurrentIndex);
    }
}
