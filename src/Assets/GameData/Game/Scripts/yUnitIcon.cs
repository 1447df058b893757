/*
 * A monster icon used both in the wave/deck menu and in battle. In MENU mode, a click either
 * toggles the icon in the manager's decomposition list or, through MenuClick, passes the icon, its
 * data and its socket to yWaveSettingMenu. In BATTLE mode, a click checks grade limits and energy,
 * spends the cost, and asks yPlayMain to deploy the monster and remove the icon. Update drains the
 * cooldown fill started by SetCooltime, using game time.
 */
using UnityEngine;

public class yUnitIcon : MonoBehaviour 
{
	public enum MODE
	{
		MENU,
		BATTLE,
	}
	public UserInfo User;
    public MODE MyMode;//클릭이벤트를 설정
	public yWaveSettingMenu MyManager;
	public int Number;
	/// <summary>
	/// Socket number the icon sits in. It is used as the move source and passed to OnRemoveWave.
	/// </summary>
	public int Owner = -1; 
	public yIconSubMenu MyMenu;

    public UILabel MyNameLabel;
    public UILabel MyLevelLabel;
    public UILabel MyRankLabel;
    public UILabel MyCostLabel;
	public UISprite MyGrade;
    public UISprite MyIcon;
    public UISprite MyBg;
    public UISprite MyCooltime;
	/// <summary>
	/// Holds the sprite name as it was before ChangeGrayIcon replaced it.
	/// </summary>
	string MyIconName = string.Empty;
	public MonsterData MyData = null;
	public HaveMonster HaveMonsterData = null;
	public yIconSubMenu.SUBMENUTYPE MenuType;
	bool bHaveSubMenu = false;
	bool bCooltime = false;
	/// <summary>
	/// Game seconds for the cooldown fill to drain from 1 to 0.
	/// </summary>
	float CooltimeLength = 1.0f;
    public GameObject MyDecomp;
    public bool IsSelectDecomp;
    public bool IsCurrentInDeck;
    public GameObject IndeckTicker1;
    public GameObject IndeckTicker2;
    public GameObject NewTicker;
    public AudioClip MyBtnSND;

    private yLeftEnergy LeftEnergy = null;
    

	void Start()
	{
		User = DB.Instance.USER;
	}

	void Awake()
	{
	}

	void Update()
	{
		if(bCooltime == true)
		{
			// Example: with t = 2, the fill drops 0.5 per game second and reaches zero after 2
			// seconds.
			MyCooltime.fillAmount -= yGametime.Instance.GameTimeDelta / CooltimeLength;
			if(MyCooltime.fillAmount <= 0)
			{
				MyCooltime.fillAmount = 0.0f;
				bCooltime = false;
			}
		}
	}

	void OnClick()
	{
		if(this.MyMode == MODE.MENU)
		{
            SOUND.Instance.OneShotSound(MyBtnSND, 1.0f);
            if (MyManager != null && MyManager.IsDecomposition)
            {
                if (IsCurrentInDeck == false)
                {
                    // A monster placed in any of the first three wave decks cannot be picked for
                    // decomposition; the click returns without change.
                    for (int index = 0; index < 3; index++)
                    {
                        for (int i = 0; i < User.UserWaveDeckList.WaveDeckAll[index].WaveList.Count; i++)
                        {
                            if (User.UserWaveDeckList.WaveDeckAll[index].WaveList[i].Monster.MonsterUniqueNum == HaveMonsterData.MonsterUniqueNum)
                            {
                                return;
                            }
                        }
                    }
                    // A second click removes the icon from the list and hides the mark again.
                    if (IsSelectDecomp == true)
                    {
                        MyManager.DivideUnitIconList.Remove(this.gameObject);
                        IsSelectDecomp = false;
                        MyDecomp.SetActive(false);
                    }
                    else
                    {
                        MyManager.DivideUnitIconList.Add(this.gameObject);
                        IsSelectDecomp = true;
                        MyDecomp.SetActive(true);
                    }
                }
            }
            else
            {
			    MenuClick();
            }
		}
		else if(this.MyMode == MODE.BATTLE)
		{
			BattleClick();
		}
	}

    

	public void MenuClick()
	{
		// Without a manager, the icon destroys itself immediately.
		if(MyManager == null)
		{
			DestroyImmediate(this.gameObject);
			return;
		}

		if(MenuType == yIconSubMenu.SUBMENUTYPE.BATTLE)
		{
			MyManager.InputGameObj = this.gameObject;
		}
		else
		{

			MyManager.InputGameObj = this.gameObject;
			// REMOVE opens the submenu, stops wave scrolling and records the source socket. ADD
			// has no source socket (-1) and goes straight to OnUse.
			if(MenuType == yIconSubMenu.SUBMENUTYPE.REMOVE)
			{
				bHaveSubMenu = MyMenu.SetParentIcon(this);
				MyManager.WaveScrollObj.enabled = false;
				MyManager.InputMoveSocetNum = Owner;
				MyManager.MonsterInfoData = MyData;
                MyManager.InputHaveMonData = HaveMonsterData;
			}
			else if(MenuType == yIconSubMenu.SUBMENUTYPE.ADD)
			{
				MyManager.InputMoveSocetNum = -1;
				MyManager.MonsterInfoData = MyData;
                MyManager.InputHaveMonData = HaveMonsterData;
				bHaveSubMenu = false;
				MyMenu.MyIcon = this;
				OnUse();
			}

			MyManager.InputGameObj = this.gameObject;
		}

	}

	void OnDrag()
	{
		// Dragging a menu icon closes its submenu, except for BATTLE-type icons.
		if(MyMode == MODE.MENU)
		{
			if(MenuType != yIconSubMenu.SUBMENUTYPE.BATTLE)
			{
				MyMenu.OnUnable();
				bHaveSubMenu = false;
			}
		}
	}
	public void OnUse()
	{
		MyManager.OnWaveInputState(MyData, HaveMonsterData, false, true);
	}
	public void OnRemove()
	{
		MyManager.OnRemoveWave(0, Owner);
	}

	public void OnInfo()
	{
        bool inDeck = DB.Instance.USER.IsIndeckMonster(HaveMonsterData);        
		MyManager.OpenMonsterInfoPopup(MyData, HaveMonsterData, inDeck);
	}

	public void OnMove()
	{
		MyManager.InputMoveSocetNum = Owner;
		// Readies every socket to receive the move, then disables scrolling and the input object.
		for(int i=0;i<MyManager.UnitSocetList.Length;i++)
		{
			MyManager.UnitSocetList[i].GetComponent<UnitSocat>().OnInputReady(true);
		}
		MyManager.WaveScrollObj.enabled = false;
		MyManager.InputObj.SetActive(false);

	}

	public void ChangeGrayIcon()
	{
        // The Timer entry keeps its sprite and labels.
        if(MyData.MonsterName == "Timer")
        {
            return;
        }
		MyIconName = MyIcon.spriteName;
		// Keeps the text before the first underscore, so a name "X_Y" becomes "X_Gray".
		string[] strSplit = MyIconName.Split('_');
		MyIcon.spriteName = strSplit[0] + "_Gray";
        MyLevelLabel.text = "LV " + HaveMonsterData.MonsterLv.ToString();
        MyRankLabel.text = HaveMonsterData.MonsterRank;
        MyCostLabel.text = MyData.Cost.ToString();
	}

    /// <summary>
    /// Looks up yLeftEnergy on first use and caches it.
    /// </summary>
    yLeftEnergy LEFTENERGY
    {
        get {
            if (LeftEnergy == null)
            {
                LeftEnergy = FindObjectOfType<yLeftEnergy>();
            }
            return LeftEnergy;
        }
    }

	public void BattleClick()
	{
		yPlayMain Manager= FindObjectOfType<yPlayMain>();

        // An Artifact is refused if any player unit already has Artifact grade. A Unique is
        // refused if a player unit has the same monster code. Both show a red message for 5
        // seconds.
        if (MyData.Grade == "Artifact" || MyData.Grade == "Unique")
        {
            GameObject[] FriendList = Manager.GetFriendList(yUnitCtrl.UNITOWNER.PLAYER);

            if (MyData.Grade == "Artifact")
            {
                for (int i = 0; i < FriendList.Length; ++i)
                {
                    yUnitAttribute Attached = FriendList[i].GetComponent<yUnitAttribute>();
                    if (Attached.Grade == MyData.Grade)
                    {
                        Manager.MyMessage.OnMessage("Can use  Only one artifact", Color.red, 5.0f);
                        return;
                    }
                }
            }
            else if (MyData.Grade == "Unique")
            {
                for (int i = 0; i < FriendList.Length; ++i)
                {
                    yUnitAttribute Attached = FriendList[i].GetComponent<yUnitAttribute>();
                    if (Attached.UnitCode == MyData.MonsterCode)
                    {
                        Manager.MyMessage.OnMessage("Can not use same unique unit", Color.red, 5.0f);
                        return;
                    }
                }
            }
        }
        
		// Deploys only if energy covers the cost, the cost is within LEFTENERGY.LEFT, and
		// UseEnergy succeeds. The && order means energy is spent only after both checks pass.
		if( Manager.PlayerEnergy.ENERGY >= MyData.Cost && MyData.Cost <= LEFTENERGY.LEFT && Manager.PlayerEnergy.UseEnergy(MyData.Cost) == true)
		{
			Manager.SelectedIcon(HaveMonsterData);
			yBattleIconManager IconManager= Manager.ArmyIconManager;  
			IconManager.RemoveIcon(Number);
		}
	}

	/// <summary>
	/// Same deployment as BattleClick, without grade or energy checks.
	/// </summary>
	public void AutoBattleAction()
	{
		yPlayMain Manager= FindObjectOfType<yPlayMain>();  
		Manager.SelectedIcon(HaveMonsterData);
		yBattleIconManager IconManager= Manager.ArmyIconManager;  
		IconManager.RemoveIcon(Number);
	}
	public void SetCooltime(float t)
	{
		// The fill restarts at full, and Update drains it over t seconds.
		MyCooltime.fillAmount = 1.0f;
		CooltimeLength = t;
		bCooltime = true;
	}

}
