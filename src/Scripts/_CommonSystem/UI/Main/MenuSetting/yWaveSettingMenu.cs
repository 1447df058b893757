/*
 * Runs a deck-editing screen where owned monsters are placed into the sockets of one of three wave
 * decks, chosen by User.UserCurrentSettingWaveNum. Update waits until each listed asset-bundle
 * table reports IsDone, then one second of game time, and then calls CreateWave. CreateWave builds
 * socket icons from the current deck and inventory ("rest") icons from the owned monsters that are
 * not in it. Placing, swapping, removing and timer-card actions change both the icons and
 * User.UserWaveDeckList, keep CurrentCost within TotalCost, and write the whole deck list as JSON
 * to PlayerPrefs "ChangeDeck". Decomposition and upgrades change the owned monsters and save
 * through Awsddb; the selection passed between calls is kept in InputData, InputHaveMonData,
 * InputGameObj and InputMoveSocetNum.
 */
using UnityEngine;
using System.Collections.Generic;

public class yWaveSettingMenu : MonoBehaviour
{
	/// <summary>
	/// Update moves through DATALOAD, WAIT, START and PlAY in that order and never goes back. PlAY
	/// has no branch, so CreateWave runs from Update only once, and later rebuilds go through
	/// SetWave.
	/// </summary>
	public enum WAVESETTINGSTATE
	{
		DATALOAD = 0,
		WAIT,
		START,
		PlAY
	}
	
	/// <summary>
	/// Every icon created here gets this sub menu. Its MyIcon is cleared after remove, swap,
	/// decomposition and wave switches.
	/// </summary>
	public yIconSubMenu IconSubMenu;
	public UIGrid UnitInventoryGrid;
	/// <summary>
	/// Socket index, deck slot index and socetNum are treated as the same number: AddToList,
	/// OnRemoveWave and ChangeToList index both this array and WaveList with one value.
	/// </summary>
	public GameObject[] UnitSocetList;
	//다른 메뉴에서 웨이브 덱 셋팅 메뉴로 넘어올때 넘어오는 정보 
	public MonsterData InputData;
	/// <summary>
	/// The owned-monster record for the current selection. RemoveRestUnits, AddToList,
	/// DivideMonster, UpradeMonster and ReleaseAll all read it.
	/// </summary>
	public HaveMonster InputHaveMonData;
	/// <summary>
	/// The selected icon object. RemoveRestUnits and WaveClear destroy this object directly,
	/// whatever data they are given.
	/// </summary>
	public GameObject InputGameObj;
	/// <summary>
	/// -1 means no socket-to-socket move is pending. ChangeToList reads this as the source socket
	/// and resets it to -1 afterwards.
	/// </summary>
	public int InputMoveSocetNum = -1;
	//소켓에 할당된 레스트 몬스터 정보
	public List<HaveMonster> RestMonsterList = new List<HaveMonster>();
	/// <summary>
	/// Set false while CreateWave runs and at the start of each wave button handler. CreateWave
	/// sets it back to true at its end, so a wave button press during a rebuild is ignored.
	/// </summary>
	public bool IsAbleWaveDeckChange = true;
	
	public UISprite SpriteIAC;
	public UILabel CostViewer;
	/// <summary>
	/// TotalCost is the deck cost limit and CurrentCost is the sum of Cost over the current deck's
	/// slots. UpdateAddCost keeps CurrentCost at or below TotalCost, and UpdateSubCost keeps it at
	/// or above zero.
	/// </summary>
	public int TotalCost;
	public int CurrentCost;
	
	public yTopmenuPostion TopMenu;
	public UISprite SpriteMenuBtn;
	
	private int IconUniqueNumber;
	/// <summary>
	/// Each read returns the current value and then increments it, so two reads give 0 and then 1.
	/// Read it once per icon. WaveClear does not reset it, so numbers keep rising across wave
	/// switches.
	/// </summary>
	public int ICONNUMBER
	{
		get { return IconUniqueNumber++; }
	}
	public WAVESETTINGSTATE MyState = WAVESETTINGSTATE.DATALOAD;
	/// <summary>
	/// Game time accumulated in the WAIT state. It is never reset, so the one-second wait happens
	/// only once.
	/// </summary>
	private float MyStackTime;
	
	public UserInfo User;
	public AWSDynamoDB Awsddb;
	/// <summary>
	/// When true, Start fills placeholder account fields and initializes the asset bundle manager
	/// itself.
	/// </summary>
	public bool isTest;

	public GameObject RestIconScrollObj;
	public UIDragScrollView WaveScrollObj;
	public GameObject InputObj;
	
	public GameObject SelectUseMonsterObj;
	public GameObject SelectTimerObj;
	
	//상단 메뉴 항목들
	public UILabel LabelGold;
	public UILabel LabelDiamond;
	public UILabel LabelSoulStone;

	//몬스터 정보 팝업 오브젝트
	public GameObject PopupMonsterInfoObj;
	public MonsterData MonsterInfoData;

	//인벤토리 메뉴
	public InventorySettingMenu InventoryMenu;
	/// <summary>
	/// SetTotalCost refreshes CostViewer only while this is true. The wave buttons call
	/// OnChangeCostViewer directly.
	/// </summary>
	public bool IsFocus = false;

	/// <summary>
	/// Toggled by DivideReady. DivideUnitIconList holds the rest icons chosen for decomposition
	/// while it is true.
	/// </summary>
	public bool IsDecomposition = false;
	public UISprite SpriteBtnDecomp;
	public GameObject DecompBackObj;
	public List<GameObject> DivideUnitIconList = new List<GameObject>();

	public UILabel LabelSortUnit;
	/// <summary>
	/// Cycled 1→2→3→1 by SortRestUnits and kept in PlayerPrefs "LAST_SET_SORT".
	/// </summary>
	public int CurrentUnitSort = 1;//1: 등급, 2: 자원, 3:레벨

	public UILabel LabelHeroCount;


	//유닛 업그레이드 효과
	public GameObject UnitUpgradeEff;
	/// <summary>
	/// Counts upgrade effects destroyed before their two-second Invoke fired. Each pending
	/// DeleteUnitUpgradeEffect call then uses up one count instead of destroying the newer effect.
	/// </summary>
	public int DeleteUpEffCnt = 0;


	public GameObject DeckInputEffObj;
	public GameObject DecompBtnEffObj;
	public GameObject DecompBackEffObj;

	//전체 장비 해제
	private bool IsReleaseAll;

	public AudioClip MenuBGM;
	public AudioClip UpgradeSound;

	/// <summary>
	/// The soul stone total computed when the decomposition popup opens. DivideSelectMonster adds
	/// this stored value and does not recompute it.
	/// </summary>
	public int FinallyDivideSoulStone;

	//숲으르 3가지 메뉴 관리 
	public UISprite SpritePVPWaveBtn;
	public GameObject PVPWaveBtnEff;
	public UISprite SpriteEndlessWaveBtn;
	public GameObject EndlessWaveBtnEff;
	public UISprite SpriteDungeonWaveBtn;
	public GameObject DungeonWaveBtnEff;
	
	/// <summary>
	/// Restores the last wave index and the last sort mode from PlayerPrefs, using 0 and 1 when a
	/// key is absent. It installs the matching comparer on the grid before any icons exist, so the
	/// first Reposition already sorts.
	/// </summary>
	void Start ()
	{
		User = DB.Instance.USER;
		Awsddb = DB.Instance.AWSDDB;
		//0: pvp 1: 무한던전 2 스토리던전
		User.UserCurrentSettingWaveNum = PlayerPrefs.GetInt("LAST_SET_WAVE");

		// Any stored value other than 1 or 2 falls into the LEVEL branch.
		CurrentUnitSort = PlayerPrefs.GetInt("LAST_SET_SORT",1);
		if(CurrentUnitSort == 1)
		{
			LabelSortUnit.text = "GRADE";
			UnitInventoryGrid.onCustomSort = SortRestUnitsByGrade;
		}
		else if(CurrentUnitSort == 2)
		{
			LabelSortUnit.text = "COST";
			UnitInventoryGrid.onCustomSort = SortRestUnitsByCost;
		}
		else
		{
			LabelSortUnit.text = "LEVEL";
			UnitInventoryGrid.onCustomSort = SortRestUnitsByLevel;
		}

		if(true == isTest)
		{
			User.UserGoogleId = "GoodMan";
			User.UserGoogleName = "TestUserName";
			User.UserGoogleAccount = "test.account@mail.example";	
			jAssetBundleMng.Instance.Init();
		}

		// BGM starts here regardless of the load state; icons appear later, once Update reaches
		// START.
		SOUND.Instance.PlayBGM(MenuBGM, true);

		Debug.Log(yGameUtil.Instance.WINDOW_SIZE);
	}

	//유저의 레스트 유닛 배치 웨이브 설정이 시작되면 첫 호출. 초기화 한다.
	private void CreateRestUnits()
	{
		for(int i = 0; i < RestMonsterList.Count; i++)
		{
			HaveMonster haveMon = RestMonsterList[i];
			Debug.Log(">>> Rest Monster Unique Key = " + haveMon.MonsterUniqueNum);
			MonsterData data = jAssetBundleMng.MngMonsterData.Get(haveMon.MonsterCode);

			// Instantiates the shared UnitIcon prefab from Resources. Every icon in this class,
			// socketed or in the inventory, comes from this one prefab.
			GameObject unitObj = Instantiate(Resources.Load("UI/UnitIcon")) as GameObject;
			yUnitIcon uniIcon = unitObj.GetComponent<yUnitIcon>();
			uniIcon.MyMenu = IconSubMenu;
			uniIcon.Number = ICONNUMBER;
			uniIcon.Owner = -1;
			uniIcon.MyManager = this;
			uniIcon.MyData = data;
			uniIcon.HaveMonsterData = haveMon;
			uniIcon.MenuType = yIconSubMenu.SUBMENUTYPE.USE;
			
			unitObj.transform.parent = UnitInventoryGrid.transform;
			unitObj.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
			uniIcon.MyIcon.spriteName = data.MonsterImgName + "_icon"; 
			unitObj.name = COMMON.UnitCodeToName((UNITCODE)haveMon.MonsterCode);
			uniIcon.MyNameLabel.gameObject
				.GetComponent<UILocalize>().key
					= COMMON.UnitCodeToNameKey((UNITCODE)haveMon.MonsterCode);
			uniIcon.MyLevelLabel.text = ("LV " + (haveMon.MonsterLv.ToString()));
			uniIcon.MyRankLabel.text = haveMon.MonsterRank;
			
			// Only the ranks S, SS and SSS get the green label; any other rank keeps the prefab's
			// colour.
			if(haveMon.MonsterRank == "S" || haveMon.MonsterRank == "SS" || haveMon.MonsterRank == "SSS")
			{
				uniIcon.MyRankLabel.color = new Color(0.38f, 1f, 0f);
			}
			
			uniIcon.MyCostLabel.text = data.Cost.ToString();
			// Adds badges when the same unique monster also sits in one of the other two wave
			// decks.
			ShowInOtherDeck(uniIcon);
		}

		// Reposition orders the children with whatever onCustomSort comparer is installed.
		UnitInventoryGrid.Reposition();
	}

	//레스트에 유닛을 추가 시킨다.
	public void AddRestUnits(HaveMonster data)
	{
		MonsterData mondata = jAssetBundleMng.MngMonsterData.Get(data.MonsterCode);
		
		GameObject unitObj = Instantiate(Resources.Load("UI/UnitIcon")) as GameObject;
		yUnitIcon uniIcon = unitObj.GetComponent<yUnitIcon>();
		uniIcon.MyMenu = IconSubMenu;
		uniIcon.Number = ICONNUMBER;
		uniIcon.Owner = -1;
		uniIcon.MyManager = this;
		uniIcon.MyData = mondata;
		uniIcon.HaveMonsterData = data;
		uniIcon.MenuType = yIconSubMenu.SUBMENUTYPE.USE;
		
		unitObj.transform.parent = UnitInventoryGrid.transform;
		unitObj.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
		uniIcon.MyIcon.spriteName = mondata.MonsterImgName + "_icon"; 
		unitObj.name = COMMON.UnitCodeToName((UNITCODE)data.MonsterCode);
		
		uniIcon.MyNameLabel.gameObject
			.GetComponent<UILocalize>().key
				= COMMON.UnitCodeToNameKey((UNITCODE)data.MonsterCode);

		uniIcon.MyLevelLabel.text = ("LV " + (data.MonsterLv.ToString()));
		uniIcon.MyRankLabel.text = data.MonsterRank;
		
		if(data.MonsterRank == "S" || data.MonsterRank == "SS" || data.MonsterRank == "SSS")
		{
			uniIcon.MyRankLabel.color = new Color(0.38f, 1f, 0f);
		}
		
		uniIcon.MyCostLabel.text = mondata.Cost.ToString();
		
		// Inventory icons are flagged as not in the deck. The socket builders set this flag to
		// true.
		uniIcon.IsCurrentInDeck = false;

		ShowInOtherDeck(uniIcon);
		
		// The list is updated after the icon exists, so RestMonsterList and the grid children stay
		// the same length.
		RestMonsterList.Add(data);
		UnitInventoryGrid.Reposition();
	}

	//리스트에서 제거
	public void RemoveRestUnits(HaveMonster data)
	{
		// DestroyImmediate is used instead of Destroy so the icon has left the grid before
		// Reposition lays out the children below; a deferred destroy would still be counted until
		// the end of the frame.
		DestroyImmediate(InputGameObj);
		RestMonsterList.Remove(data);
		UnitInventoryGrid.Reposition();
	}

	//레스트 유닛 정렬 
	public void SortRestUnits()
	{
		switch(CurrentUnitSort)
		{
		case 1:
			LabelSortUnit.text = "COST";
			CurrentUnitSort = 2;
			PlayerPrefs.SetInt("LAST_SET_SORT",2);
			UnitInventoryGrid.onCustomSort = SortRestUnitsByCost;
			break;
		case 2:
			LabelSortUnit.text = "LEVEL";
			CurrentUnitSort = 3;
			PlayerPrefs.SetInt("LAST_SET_SORT",3);
			UnitInventoryGrid.onCustomSort = SortRestUnitsByLevel;
			break;
		case 3:
			LabelSortUnit.text = "GRADE";
			CurrentUnitSort = 1;
			PlayerPrefs.SetInt("LAST_SET_SORT",1);
			UnitInventoryGrid.onCustomSort = SortRestUnitsByGrade;
			break;
		}

		UnitInventoryGrid.Reposition();
	}

	/// <summary>
	/// A negative result puts a first. Grades are compared through COMMON.ParseGradeToNumber, with
	/// higher numbers first, then names ascending by string.Compare, then higher level first. For
	/// example, grade numbers 3 and 1 return -1, so the grade-3 icon comes first.
	/// </summary>
	public static int SortRestUnitsByGrade(Transform a, Transform b)
	{
		yUnitIcon ic = a.GetComponent<yUnitIcon>();
		yUnitIcon oc = b.GetComponent<yUnitIcon>();

		if(COMMON.ParseGradeToNumber(ic.MyData.Grade) < COMMON.ParseGradeToNumber(oc.MyData.Grade)) return 1;
		else if(COMMON.ParseGradeToNumber(ic.MyData.Grade) > COMMON.ParseGradeToNumber(oc.MyData.Grade)) return -1;

		// Name ties within a grade fall through to the level comparison, so copies of the same
		// monster list the highest level first.
		int nameComp = string.Compare(ic.MyData.MonsterName,oc.MyData.MonsterName);

		if(nameComp == 0)
		{
			if(ic.HaveMonsterData.MonsterLv < oc.HaveMonsterData.MonsterLv) return 1;
			else if(ic.HaveMonsterData.MonsterLv == oc.HaveMonsterData.MonsterLv) return 0;
			else return -1;
		}

		return nameComp;
	}

	/// <summary>
	/// Same ordering shape as the grade comparer, but keyed on MonsterData.Cost, highest cost
	/// first. Example: costs 5 and 3 return -1, so the cost-5 icon leads.
	/// </summary>
	public static int SortRestUnitsByCost(Transform a, Transform b)
	{
		yUnitIcon ic = a.GetComponent<yUnitIcon>();
		yUnitIcon oc = b.GetComponent<yUnitIcon>();

		if(ic.MyData.Cost < oc.MyData.Cost) return 1;
		else if(ic.MyData.Cost > oc.MyData.Cost) return -1;

		int nameComp = string.Compare(ic.MyData.MonsterName,oc.MyData.MonsterName);
		
		if(nameComp == 0)
		{
			if(ic.HaveMonsterData.MonsterLv < oc.HaveMonsterData.MonsterLv) return 1;
			else if(ic.HaveMonsterData.MonsterLv == oc.HaveMonsterData.MonsterLv) return 0;
			else return -1;
		}
		
		return nameComp;
	}

	/// <summary>
	/// Higher level first, then names ascending. When the names tie, the levels are already known
	/// to be equal, so the inner check gives 0.
	/// </summary>
	public static int SortRestUnitsByLevel(Transform a, Transform b)
	{
		yUnitIcon ic = a.GetComponent<yUnitIcon>();
		yUnitIcon oc = b.GetComponent<yUnitIcon>();
		
		if(ic.HaveMonsterData.MonsterLv < oc.HaveMonsterData.MonsterLv) return 1;
		else if(ic.HaveMonsterData.MonsterLv > oc.HaveMonsterData.MonsterLv) return -1;
		
		int nameComp = string.Compare(ic.MyData.MonsterName,oc.MyData.MonsterName);
		
		if(nameComp == 0)
		{
			if(ic.HaveMonsterData.MonsterLv < oc.HaveMonsterData.MonsterLv) return 1;
			else if(ic.HaveMonsterData.MonsterLv == oc.HaveMonsterData.MonsterLv) return 0;
			else return -1;
		}
		
		return nameComp;
	}

	
	/// <summary>
	/// Polled every frame, but it does work only in the first three states. START calls CreateWave
	/// once and then moves to PlAY.
	/// </summary>
	void Update ()
	{
		if(MyState == WAVESETTINGSTATE.DATALOAD)
		{
			// Stays in DATALOAD until all thirteen listed data managers report IsDone. CreateWave
			// looks up monster data, so it must not run earlier.
			if(jAssetBundleMng.MngWaveData.IsDone && jAssetBundleMng.MngMonsterData.IsDone &&
			   jAssetBundleMng.MngItemData.IsDone && jAssetBundleMng.MngUgradeData.IsDone &&
			   jAssetBundleMng.MngMonsterAbilityData.IsDone && jAssetBundleMng.MngDungeonWaveData.IsDone &&
			   jAssetBundleMng.MngInfinityWaveData.IsDone && jAssetBundleMng.MngInfinityLevelData.IsDone &&
			   jAssetBundleMng.MngRewardBoxData.IsDone && jAssetBundleMng.MngTreasureData.IsDone &&
			   jAssetBundleMng.MngTreasureAbilityData.IsDone && jAssetBundleMng.MngPvpRewardBoxData.IsDone &&
			   jAssetBundleMng.MngPvpRankingReward.IsDone
			   )
			{
				MyState = WAVESETTINGSTATE.WAIT;
			}
		}
		else if(MyState == WAVESETTINGSTATE.WAIT)
		{
			// Uses yGametime's delta instead of Unity's. The state moves on once the accumulated
			// time reaches 1 second.
			MyStackTime += yGametime.Instance.GameTimeDelta;
			
			if(MyStackTime >= 1f)
			{
				MyState = WAVESETTINGSTATE.START;
			}
		}
		else if(MyState == WAVESETTINGSTATE.START)
		{
			//그려주기시작
			CreateWave();

			MyState = WAVESETTINGSTATE.PlAY;
		}
	}

	public void FailDownloadUserInfo()
	{
		Debug.Log(">>> UserInfo Download Fail");
	}

	//Wave 애들 비용 구하기 
	private void InitWaveCost()
	{
		SetTotalCost(User.UserPossibleCost);
	}

	//전체 비용과 현재 덱 비용 설정
	public void SetTotalCost(int cost)
	{
		TotalCost = cost;
		int deckCost = 0;
		for(int i = 0; i < User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList.Count; i++)
		{
			deckCost += jAssetBundleMng.MngMonsterData.Get(User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i].Monster.MonsterCode).Cost;
		}
		CurrentCost = deckCost;

		if(IsFocus)
		{
			OnChangeCostViewer();
		}
	}

	public void OnChangeCostViewer()
	{
		CostViewer.text = CurrentCost.ToString() + " / " + TotalCost.ToString();
	}

	/// <summary>
	/// Accepts only if the total stays within the limit. With TotalCost 20 and CurrentCost 17, a
	/// cost of 3 gives 20 and is accepted; a cost of 4 is refused and nothing changes.
	/// </summary>
	public bool UpdateAddCost(int cost)
	{
		if(cost + CurrentCost <= TotalCost)
		{
			CurrentCost += cost;
			OnChangeCostViewer();
			return true;
		}

		return false;
	}

	/// <summary>
	/// Refuses any subtraction that would take CurrentCost below zero, leaving the value and the
	/// label unchanged.
	/// </summary>
	public bool UpdateSubCost(int cost)
	{
		if(CurrentCost - cost >= 0)
		{
			CurrentCost -= cost;
			OnChangeCostViewer();
			return true;
		}

		return false;
	}

	//몬스터 아이콘이 눌렸을때 세팅
	public void OnWaveInputState(MonsterData data, HaveMonster haveMon, bool isInput, bool bState)
	{
		InputData = data;
		InputHaveMonData = haveMon;
		
		MonsterInfoData = data;
		
		//소켓들의 애니매이션을 제어한다.
		OnInputSocet(isInput);
		
		if(true == bState)
		{
			RestIconScrollObj.SetActive(false);
			WaveScrollObj.enabled = false;
			InputObj.SetActive(false);
			
			if(data.MonsterName == "Timer")
			{
				SelectTimerObj.SetActive(true);
				// InputData was just set from data, so this check repeats the one data already
				// passed when MonsterName was read.
				if(InputData != null)
				{
					if(SelectUseMonsterObj.GetActive())
					{
						SelectUseMonsterObj.SetActive(false); 
					}
					
					SelectTimerObj.GetComponent<SelectTimer>().SelectTimerSet(InputData, haveMon);
				}
			}
			else
			{
				SelectUseMonsterObj.SetActive(true);
				// Only the monster popup is registered with User.CurrentOpenPopupActiveFalse; the
				// timer popup is not.
				User.CurrentOpenPopupActiveFalse = SelectUseMonsterObj;
				if(InputData != null)
				{
					if(SelectTimerObj.GetActive())
					{
						SelectTimerObj.SetActive(false); 
					}
					
					SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectMonsterIconSet(InputData, haveMon);
				}
			}
		}
		else
		{
			SelectUseMonsterObj.SetActive(false);
			SelectTimerObj.SetActive(false);
			
			RestIconScrollObj.SetActive(true);
			WaveScrollObj.enabled = true;
			InputObj.SetActive(false);
		}
	}
	
	//소켓들 터치시 세팅
	public void OnInputSocet(bool isOn)
	{
		for(int i = 0; i < UnitSocetList.Length; i++)
		{
			UnitSocetList[i].GetComponent<UnitSocat>().OnInputReady(isOn);
		}
		if(isOn)
		{
			DeckInputEffObj.SetActive(true);
		}
		else
		{
			DeckInputEffObj.SetActive(false);
		}
	}

	//장착되어있는 대상을 삭제
	public void OnRemoveWave(int wave, int socetNum)
	{
		UnitSocat currentSocet = UnitSocetList[socetNum].GetComponent<UnitSocat>();
		UpdateSubCost(currentSocet.UnitIcon.GetComponent<yUnitIcon>().MyData.Cost);
		
		if(currentSocet.UnitIcon.GetComponent<yUnitIcon>().MyData.MonsterName != "Timer")
		{
			AddRestUnits(currentSocet.UnitIcon.GetComponent<yUnitIcon>().HaveMonsterData);
		}
		
		// Destroy is deferred to the end of the frame, so the reference is also cleared right
		// away; later code reads UnitIcon as null.
		Destroy(currentSocet.UnitIcon);
		currentSocet.UnitIcon = null;
		currentSocet.IsBlank = true;
		currentSocet.BtnSocet.SetActive(true);
		
		IconSubMenu.MyIcon = null;
		
		InputMoveSocetNum = -1; 
		OnWaveInputState(null, null, false, false);

		DeckMonster deck = User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum];

		// The placeholder has BLANK code, level 0, rank "M" and unique number "NoNumber".
		// ChangeToList and ReleaseAll write the same shape for an emptied slot.
		HaveMonster special = new HaveMonster();
		special.MonsterCode = (int)UNITCODE.BLANK;
		special.MonsterLv = 0;
		special.MonsterRank = "M";
		special.MonsterUniqueNum = "NoNumber";
		deck.Monster = special;
		
		User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].DeckNum = socetNum;

		// During ReleaseAll this save is skipped, because ReleaseAll saves once after it has also
		// blanked the other decks.
		if(IsReleaseAll == false)
		{
			PlayerPrefs.SetString("ChangeDeck", jJSON.ToJSON(User.UserWaveDeckList));
			PlayerPrefs.SetString("ChangeDeckExist","OK");
		}
	}
	
	//웨이브 덱에 정보 넣기
	public void CreateWave()
	{
		IsAbleWaveDeckChange = false;

		LabelGold.text = User.UserHaveProperty.UserGold.ToString();
		LabelDiamond.text = User.UserHaveProperty.UserDiamond.ToString();
		LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();

		// Starts from every owned monster; the loop takes deck members out again.
		RestMonsterList = COMMON.CopyList<HaveMonster>(User.UserHaveMonsterList.MonsterList);

		for(int i = 0; i < User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList.Count; i++)
		{
			DeckMonster inputData = User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i];
			MonsterData data = jAssetBundleMng.MngMonsterData.Get(inputData.Monster.MonsterCode);
			
			//전체에서 몬스터 유니크 넘버를 찾아 멤버 데이터에서 제거해야한다.
			Debug.Log(">>> Unique Key of Monster in WaveDeck = " + inputData.Monster.MonsterUniqueNum);
			// Blank slots are detected by the looked-up MonsterName "Blank". They show the
			// socket's add button and create no icon.
			if(data.MonsterName == "Blank")
			{
				UnitSocetList[inputData.DeckNum].GetComponent<UnitSocat>().IsBlank = true;
				UnitSocetList[inputData.DeckNum].GetComponent<UnitSocat>().BtnSocet.SetActive(true);
				Debug.Log(">>> This is Blank !!");
				continue;			
			}
			
			GameObject unitObj = Instantiate(Resources.Load("UI/UnitIcon")) as GameObject;
			yUnitIcon uniIcon = unitObj.GetComponent<yUnitIcon>();
			uniIcon.MyMenu = IconSubMenu;
			uniIcon.Number = ICONNUMBER;
			// Owner is the loop index while the parent socket is DeckNum; the two agree only when
			// each slot's DeckNum equals its position in WaveList.
			uniIcon.Owner = i;
			uniIcon.MyManager = gameObject.GetComponent<yWaveSettingMenu>();
			uniIcon.MyData = data;
			uniIcon.HaveMonsterData = inputData.Monster;
			uniIcon.MenuType = yIconSubMenu.SUBMENUTYPE.REMOVE;
			
			unitObj.transform.parent = UnitSocetList[inputData.DeckNum].transform;
			unitObj.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
			// The same local offset is used for every socketed icon: here, in SetTimerCard, in
			// AddToList and in ChangeToList.
			unitObj.transform.localPosition = new Vector3(-76f, 124f, 0f);
			
			// Timer cards reuse the level field as a number shown in seconds and hide the rank and
			// grade widgets.
			if(data.MonsterName == "Timer")
			{
				uniIcon.MyIcon.spriteName = "Delaytime_card";
				unitObj.name = data.MonsterName;
				
				uniIcon.MyNameLabel.text = "DelayTime";
				uniIcon.MyRankLabel.enabled = false;
				uniIcon.MyCostLabel.text = "sec.";
				uniIcon.MyCostLabel.color = new Color(0.03f, 1f, 0f);
				uniIcon.MyCostLabel.fontSize = 18;
				uniIcon.MyCostLabel.transform.localPosition = new Vector3(71f, -92f, 0f);
				uniIcon.MyLevelLabel.text = inputData.Monster.MonsterLv.ToString();
				uniIcon.MyLevelLabel.color = new Color(0.03f, 1f, 0f);
				uniIcon.MyLevelLabel.pivot = UIWidget.Pivot.Center;
				uniIcon.MyLevelLabel.fontSize = 42;
				uniIcon.MyLevelLabel.transform.localPosition = new Vector3(68f, -60f, 0f);
				uniIcon.MyGrade.enabled = false;
			}
			else
			{
				uniIcon.MyIcon.spriteName = data.MonsterImgName + "_icon"; 
				unitObj.name = COMMON.UnitCodeToName((UNITCODE)inputData.Monster.MonsterCode);
				uniIcon.MyNameLabel.gameObject
					.GetComponent<UILocalize>().key
						= COMMON.UnitCodeToNameKey((UNITCODE)inputData.Monster.MonsterCode);

				uniIcon.MyLevelLabel.text = ("LV " + (inputData.Monster.MonsterLv.ToString()));
				uniIcon.MyRankLabel.text = inputData.Monster.MonsterRank;
				
				if(inputData.Monster.MonsterRank == "S" || inputData.Monster.MonsterRank == "SS" || inputData.Monster.MonsterRank == "SSS")
				{
					uniIcon.MyRankLabel.color = new Color(0.38f, 1f, 0f);
				}
				
				uniIcon.MyCostLabel.text = data.Cost.ToString();	
			}

			uniIcon.IsCurrentInDeck = true;
			UnitSocetList[inputData.DeckNum].GetComponent<UnitSocat>().UnitIcon = unitObj;
			if(data.MonsterName != "Timer")
			{
				// Needs a matching owned entry on code, level, rank and unique number, because the
				// index from FindRestMonster is used directly. Timer cards are skipped because
				// they are not owned monsters.
				RestMonsterList.Remove(RestMonsterList[FindRestMonster(User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i].Monster)]);
			}
		}
		InitWaveCost();
		CreateRestUnits();
		
		// Re-enables the wave buttons only after the whole rebuild, including the inventory icons,
		// has finished.
		IsAbleWaveDeckChange = true; 
	}

	//타이머 카드 넣기
	public void SetTimerCard(int socetNum)
	{
		UnitSocat currentSocet = UnitSocetList[socetNum].GetComponent<UnitSocat>();
			
		GameObject unitObj = Instantiate(Resources.Load("UI/UnitIcon")) as GameObject;
		yUnitIcon uniIcon = unitObj.GetComponent<yUnitIcon>();
		uniIcon.MyMenu = IconSubMenu;
		uniIcon.Number = ICONNUMBER;
		uniIcon.Owner = socetNum;
		uniIcon.MyManager = GetComponent<yWaveSettingMenu>();
		uniIcon.MyData = jAssetBundleMng.MngMonsterData.Get((int)UNITCODE.TIMER);
		uniIcon.HaveMonsterData = COMMON.UnitCodeToMonsterdata(UNITCODE.TIMER,"M","DungeonMonster");
		uniIcon.MenuType = yIconSubMenu.SUBMENUTYPE.REMOVE;

		unitObj.transform.parent = UnitSocetList[socetNum].transform;
		unitObj.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
		unitObj.transform.localPosition = new Vector3(-76f, 124f, 0f);
		
		uniIcon.MyIcon.spriteName = "Delaytime_card";
		unitObj.name = uniIcon.MyData.MonsterName;
		uniIcon.MyNameLabel.text = "DelayTime";
		uniIcon.MyRankLabel.enabled = false;
		uniIcon.MyCostLabel.text = "sec.";
		uniIcon.MyCostLabel.color = new Color(0.03f, 1f, 0f);
		uniIcon.MyCostLabel.fontSize = 18;
		uniIcon.MyCostLabel.transform.localPosition = new Vector3(71f, -92f, 0f);
		uniIcon.MyLevelLabel.text = "1";
		uniIcon.MyLevelLabel.color = new Color(0.03f, 1f, 0f);
		uniIcon.MyLevelLabel.pivot = UIWidget.Pivot.Center;
		uniIcon.MyLevelLabel.fontSize = 42;
		uniIcon.MyLevelLabel.transform.localPosition = new Vector3(68f, -60f, 0f);
		uniIcon.MyGrade.enabled = false;

		uniIcon.IsCurrentInDeck = true;
		UnitSocetList[socetNum].GetComponent<UnitSocat>().UnitIcon = unitObj;
		currentSocet.IsBlank = false;
		currentSocet.BtnSocet.SetActive(false);
		
		// MenuClick runs after the socket and icon fields are set, so whatever it opens sees a
		// complete icon.
		uniIcon.MenuClick();
		
		User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].Monster = uniIcon.HaveMonsterData;
		User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].DeckNum = socetNum;

		PlayerPrefs.SetString("ChangeDeck", jJSON.ToJSON(User.UserWaveDeckList));
		PlayerPrefs.SetString("ChangeDeckExist","OK");
	}

	//인벤토리에서 소켓으로 드래그 & Add 할때 체크해야할게 있다!
	//1. 가격이 Max안에 존재하는가?
	//2. 아티팩트와 유일은 단 한개만 존재하는지, 아니면 갯수만큼 존재하는지(웨이브당 한개 공통이다.)
	public void AddToList(int socetNum)
	{
		UnitSocat currentSocet = UnitSocetList[socetNum].GetComponent<UnitSocat>();

		string restMonState = string.Empty;
		if(currentSocet.IsBlank == false)
		{
			if(CurrentCost + InputData.Cost - currentSocet.UnitIcon.GetComponent<yUnitIcon>().MyData.Cost > TotalCost)
			{
				GameObject noticeObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
				PopupCommonNotice notice = noticeObj.GetComponent<PopupCommonNotice>();
				notice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
				notice.LabelDescript.text = Localization.dictionary["OverCost"][User.UserLenguage];
				noticeObj.transform.parent = gameObject.transform;
				noticeObj.transform.localScale = Vector3.one;
				noticeObj.transform.localPosition = new Vector3(0f,0f,-300f); 
				return;
			}
			
			//체인지가 된 대상에 대한 에러를 함 보자.
			restMonState = CheckIsUseChangeMonster(InputData, currentSocet.UnitIcon.GetComponent<yUnitIcon>().MyData);
			// On failure the old icon and cost are left untouched, and the message is shown by the
			// popup below.
			if(restMonState == "AbleOK")
			{
				UpdateSubCost(currentSocet.UnitIcon.GetComponent<yUnitIcon>().MyData.Cost);
				
				if(currentSocet.UnitIcon.GetComponent<yUnitIcon>().MyData.MonsterName != "Timer")
				{
					AddRestUnits(currentSocet.UnitIcon.GetComponent<yUnitIcon>().HaveMonsterData);
				}
				
				Destroy(currentSocet.UnitIcon);
			}
		}
		else
		{
			//체인지 검사...
			restMonState = CheckIsUseMonster(InputData);
		}
		
		//체인지 에러 팝업...
		if(restMonState != "AbleOK")
		{		
			GameObject noticeObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
			PopupCommonNotice notice = noticeObj.GetComponent<PopupCommonNotice>();
			notice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
			notice.LabelDescript.text = restMonState;
			noticeObj.transform.parent = gameObject.transform;
			noticeObj.transform.localScale = Vector3.one;
			noticeObj.transform.localPosition = new Vector3(0f,0f,-300f); 
			return;
		}
		
		// In the occupied case the old cost was already subtracted above, so after the pre-check
		// this add succeeds; in the 20/18/5/4 example it goes 14 → 19.
		if(UpdateAddCost(InputData.Cost) == true)
		{
			GameObject unitObj = Instantiate(Resources.Load("UI/UnitIcon")) as GameObject;
			yUnitIcon uniIcon = unitObj.GetComponent<yUnitIcon>();
			uniIcon.MyMenu = IconSubMenu;
			uniIcon.Number = ICONNUMBER;
			uniIcon.Owner = socetNum;
			uniIcon.MyManager = GetComponent<yWaveSettingMenu>();
			uniIcon.MyData = InputData;
			uniIcon.HaveMonsterData = InputHaveMonData;
			uniIcon.MenuType = yIconSubMenu.SUBMENUTYPE.REMOVE;
			
			unitObj.transform.parent = UnitSocetList[socetNum].transform;
			unitObj.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
			unitObj.transform.localPosition = new Vector3(-76f, 124f, 0f);
			
			uniIcon.MyIcon.spriteName = InputData.MonsterImgName + "_icon"; 
			unitObj.name = COMMON.UnitCodeToName((UNITCODE)InputData.MonsterCode);
			uniIcon.MyNameLabel.gameObject
				.GetComponent<UILocalize>().key
				= COMMON.UnitCodeToNameKey((UNITCODE)InputData.MonsterCode);
			uniIcon.MyLevelLabel.text = ("LV " + (InputHaveMonData.MonsterLv.ToString()));
			uniIcon.MyRankLabel.text = InputHaveMonData.MonsterRank;

			if(InputHaveMonData.MonsterRank == "S" || InputHaveMonData.MonsterRank == "SS" || InputHaveMonData.MonsterRank == "SSS")
			{
				uniIcon.MyRankLabel.color = new Color(0.38f, 1f, 0f);
			}

			uniIcon.MyCostLabel.text = InputData.Cost.ToString();

			uniIcon.IsCurrentInDeck = true;
			UnitSocetList[socetNum].GetComponent<UnitSocat>().UnitIcon = unitObj;
			currentSocet.IsBlank = false;
			currentSocet.BtnSocet.SetActive(false);
			
			HaveMonster targetHavemonster = InputHaveMonData;
			
			if(targetHavemonster != null)
			{
				// Destroys InputGameObj, the inventory icon that was selected. The inventory entry
				// and icon disappear once the monster is in the socket.
				RemoveRestUnits(targetHavemonster);
				
				User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].Monster = targetHavemonster;

				User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].DeckNum = socetNum;

				PlayerPrefs.SetString("ChangeDeck", jJSON.ToJSON(User.UserWaveDeckList));
				PlayerPrefs.SetString("ChangeDeckExist","OK");
			}
			else
			{
				// A null source record only logs: the deck slot and PlayerPrefs are not written in
				// this case.
				Debug.Log(">>> Error");
			}
		}
		else
		{
			Debug.Log("Over wave cost");
			
			GameObject noticeObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
			PopupCommonNotice notice = noticeObj.GetComponent<PopupCommonNotice>();
			notice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
			notice.LabelDescript.text = Localization.dictionary["OverCost"][User.UserLenguage];
			noticeObj.transform.parent = gameObject.transform;
			noticeObj.transform.localScale = Vector3.one;
			noticeObj.transform.localPosition = new Vector3(0f,0f,-300f); 
		}
	}
	
	//교체 기능
	public void ChangeToList(int socetNum)
	{
		GameObject inputScoceObj = UnitSocetList[socetNum];
		GameObject currect = UnitSocetList[InputMoveSocetNum];
		
		GameObject inputObj = inputScoceObj.GetComponent<UnitSocat>().UnitIcon;
		GameObject currectObj = currect.GetComponent<UnitSocat>().UnitIcon;
		
		//밀어낸 애가 몬스터 유니크값이 같으면 무시한다.
		if(socetNum == InputMoveSocetNum)
		{
			inputObj.GetComponent<yUnitIcon>().MenuType = yIconSubMenu.SUBMENUTYPE.REMOVE;
			IconSubMenu.MyIcon = null;
			
			InputMoveSocetNum = -1; 
			return;
		}
		
		if(inputScoceObj.GetComponent<UnitSocat>().IsBlank == false)
		{
			currectObj.transform.parent = inputScoceObj.transform;
			currectObj.transform.localPosition = new Vector3(-76f, 124f, 0f);
			inputScoceObj.GetComponent<UnitSocat>().UnitIcon = currectObj;
			// Owner comes from the socket's own SocetNum, so after a swap each icon points at the
			// socket that now holds it.
			currectObj.GetComponent<yUnitIcon>().Owner = inputScoceObj.GetComponent<UnitSocat>().SocetNum;
			currectObj.GetComponent<yUnitIcon>().MenuType = yIconSubMenu.SUBMENUTYPE.REMOVE;
			
			inputObj.transform.parent = currect.transform;
			inputObj.transform.localPosition = new Vector3(-76f, 124f, 0f);
			currect.GetComponent<UnitSocat>().UnitIcon = inputObj;
			inputObj.GetComponent<yUnitIcon>().Owner = currect.GetComponent<UnitSocat>().SocetNum;
			inputObj.GetComponent<yUnitIcon>().MenuType = yIconSubMenu.SUBMENUTYPE.REMOVE;
			
			// Both deck slots are written from the icons' records after the icons have moved; the
			// two assignments cross over.
			User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].Monster
				= currectObj.GetComponent<yUnitIcon>().HaveMonsterData;
			User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[currect.GetComponent<UnitSocat>().SocetNum].Monster
				= inputObj.GetComponent<yUnitIcon>().HaveMonsterData;
		}
		else
		{
			currectObj.transform.parent = inputScoceObj.transform;
			currectObj.transform.localPosition = new Vector3(-76f, 124f, 0f);
			inputScoceObj.GetComponent<UnitSocat>().UnitIcon = currectObj;
			inputScoceObj.GetComponent<UnitSocat>().IsBlank = false;
			inputScoceObj.GetComponent<UnitSocat>().BtnSocet.SetActive(false);
			currectObj.GetComponent<yUnitIcon>().Owner = inputScoceObj.GetComponent<UnitSocat>().SocetNum;
			currectObj.GetComponent<yUnitIcon>().MenuType = yIconSubMenu.SUBMENUTYPE.REMOVE;
			
			currect.GetComponent<UnitSocat>().UnitIcon = null;
			currect.GetComponent<UnitSocat>().IsBlank = true;
			currect.GetComponent<UnitSocat>().BtnSocet.SetActive(true);
			
			User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[socetNum].Monster
				= currectObj.GetComponent<yUnitIcon>().HaveMonsterData;

			DeckMonster deck = User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[currect.GetComponent<UnitSocat>().SocetNum];
			HaveMonster special = new HaveMonster();
			special.MonsterCode = (int)UNITCODE.BLANK;
			special.MonsterLv = 0;
			special.MonsterRank = "M";
			special.MonsterUniqueNum = "NoNumber";
			deck.Monster = special;
		}
		
		IconSubMenu.MyIcon = null;
		
		InputMoveSocetNum = -1; 

		// Every successful move persists the whole deck list, not just the two slots.
		PlayerPrefs.SetString("ChangeDeck", jJSON.ToJSON(User.UserWaveDeckList));
		PlayerPrefs.SetString("ChangeDeckExist","OK");
	}

	//현재 웨이브 덱에 너의 이름이 몬스터 네임으로 등록되어 있는지 검사한다.
	// 0 가능 , 1 유일, 2 아티팩트 = 각각의 문자방식...
	public string CheckIsUseMonster(MonsterData data)
	{
		if(data.Grade == "Artifact") //설마 스페셜이나 타이머가 이곳에 들어오겠냐고....
		{
			for(int i = 0; i < User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList.Count; i++)
			{
				MonsterData waveInfo = jAssetBundleMng.MngMonsterData.Get(User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i].Monster.MonsterCode);
				
				if(waveInfo.Grade == "Artifact")
				{
					return Localization.dictionary["OnlyArtifact"][User.UserLenguage]; //"아티팩트는 덱당 한장만 사용 가능합니다.";
				}
			}
			
			return "AbleOK";
		}
		else if(data.Grade == "Unique")
		{
			for(int i = 0; i < User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList.Count; i++)
			{
				if(User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i].Monster.MonsterCode == data.MonsterCode)
				{
					return Localization.dictionary["OnlyUnique"][User.UserLenguage]; //"유일 몬스터는 같은 것이 한장만 사용 가능합니다.";
				}
			}
			
			return "AbleOK";
		}
		
		return "AbleOK";
	}

	//현재 웨이브 덱에 너의 이름이 몬스터 네임으로 등록되어 있는지 검사한다.
	public string CheckIsUseChangeMonster(MonsterData data, MonsterData oldData)
	{
		if(data.Grade == "Artifact")
		{
			if(oldData.Grade == "Artifact")
			{
				return "AbleOK";
			}
			else
			{
				for(int i = 0; i < User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList.Count; i++)
				{
					MonsterData waveInfo = jAssetBundleMng.MngMonsterData.Get(User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i].Monster.MonsterCode);
					if(waveInfo.Grade == "Artifact")
					{
						return Localization.dictionary["OnlyArtifact"][User.UserLenguage]; //"아티팩트는 덱당 한장만 사용 가능합니다.";
					}
				}
				
				return "AbleOK";
			}
		}
		else if(data.Grade == "Unique")
		{
			if(data.MonsterCode == oldData.MonsterCode)
			{
				return "AbleOK";
			}
			else
			{
				for(int i = 0; i < User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList.Count; i++)
				{
					if(User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i].Monster.MonsterCode == data.MonsterCode)
					{
						return Localization.dictionary["OnlyUnique"][User.UserLenguage]; //"유일 몬스터는 같은 것이 한장만 사용 가능합니다.";
					}
				}
				
				return "AbleOK";
			}
		}
		
		return "AbleOK";
	}

	//레스트 리스트에서 몬스터 위치 찾기
	public int FindRestMonster(HaveMonster data)
	{
		for(int i = 0; i < RestMonsterList.Count; i++)
		{
			if(RestMonsterList[i].MonsterCode == data.MonsterCode && RestMonsterList[i].MonsterLv == data.MonsterLv &&
			   RestMonsterList[i].MonsterRank == data.MonsterRank && RestMonsterList[i].MonsterUniqueNum == data.MonsterUniqueNum)
			{
				return i;
			}
		}

		return -1;
	}

	//Use Monster팝업에서 Info 선택시 몬스터 정보 팝업 팝업
	public void OpenMonsterInfoPopup(MonsterData data, HaveMonster haveMon, bool isInDeck)
	{
		MonsterInfoData = data;
		InputHaveMonData = haveMon;
		PopupMonsterInfoObj.SetActive(true);
		if(isInDeck)
		{
			PopupMonsterInfoObj.GetComponent<PopupMonsterInfo>().DividBtnObj.SetActive(false);
		}
		else
		{
			PopupMonsterInfoObj.GetComponent<PopupMonsterInfo>().DividBtnObj.SetActive(true);
		}

		if(jAssetBundleMng.MngUgradeData.GetConsumptionAmount(data.Grade, haveMon.MonsterLv) > User.UserHaveProperty.UserSoulStone ||
		   jAssetBundleMng.MngUgradeData.IsUnAbleUpgrade(data.Grade, haveMon.MonsterLv) ||
		   jAssetBundleMng.MngUgradeData.GetConsumptionAmount(data.Grade + "Gold", haveMon.MonsterLv) > User.UserHaveProperty.UserGold)
		{
			PopupMonsterInfoObj.GetComponent<PopupMonsterInfo>().UpgradeBtnObj.SetActive(false);
			PopupMonsterInfoObj.GetComponent<PopupMonsterInfo>().LabelUseSoulStone.text = "자원이 부족 합니다.";
			
		}
		else
		{
			PopupMonsterInfoObj.GetComponent<PopupMonsterInfo>().UpgradeBtnObj.SetActive(true);
			PopupMonsterInfoObj.GetComponent<PopupMonsterInfo>().LabelUseSoulStone.text = "Use SoulStone : " + jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade, InputHaveMonData.MonsterLv).ToString()
				+"\n Use Gold : "+ jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade + "Gold", InputHaveMonData.MonsterLv).ToString();
		}
	}

	//분해하기 버튼
	public void DivideReady()
	{
		if(SelectUseMonsterObj.GetActive())
		{
			return;
		}
		if(RestMonsterList.Count == 0)
		{
			return;
		}
		
		//분해하기 눌렀을때
		if(IsDecomposition == false)
		{
			IsDecomposition = true;
			SpriteBtnDecomp.spriteName = "ui_btn_baceD04";
			DecompBtnEffObj.SetActive(true);
			DecompBackObj.SetActive(true);
			DecompBackEffObj.SetActive(true);
		}
		else
		{
			//전체 체크 하지 않았을 때
			if(DivideUnitIconList.Count == 0)
			{
				IsDecomposition = false;
				SpriteBtnDecomp.spriteName = "ui_btn_baceD01";
				DecompBtnEffObj.SetActive(false);
				DecompBackObj.SetActive(false);
				DecompBackEffObj.SetActive(false);
				return;
			}

			//분해 준비가 되었을때
			bool IsCheckLevel = false;
			bool IsCheckUnique = false;	
			int divideSoulStone = 0;
			foreach(GameObject divObj in DivideUnitIconList)
			{
				// Unique or Artifact grades add a warning line; so does any unit at level 30 or
				// above.
				if(divObj.GetComponent<yUnitIcon>().MyData.Grade == "Unique" || divObj.GetComponent<yUnitIcon>().MyData.Grade == "Artifact")
				{
					IsCheckUnique = true;
				}

				if(divObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv >= 30)
				{
					IsCheckLevel = true;
				}

				divideSoulStone += User.GetSoulStone(divObj.GetComponent<yUnitIcon>().MyData.Grade);	
			}
			string strCon = string.Empty;
			if(IsCheckUnique) strCon += "Include High Grade Unit. \n";
			if(IsCheckLevel) strCon += "Include 30 Over Level Unit. \n";
			strCon += Localization.dictionary["DecompositionHeroes"][User.UserLenguage]; //"Would you like to decompose this hero?";

			FinallyDivideSoulStone = divideSoulStone;

			GameObject noticeObj = Instantiate(Resources.Load("UI/PopupDecomposition")) as GameObject;
			
			PopupDecomposition notice = noticeObj.GetComponent<PopupDecomposition>();
			notice.LabelName.text = "Notice Decomposition"; 
			notice.LabelDescript.text = strCon;
			notice.LabelSoulStoneNum.text = divideSoulStone.ToString();
			notice.YesFunc = DivideSelectMonster;
			notice.NoFunc = DivideCancle;
			
			noticeObj.transform.parent = gameObject.transform;
			noticeObj.transform.localScale = Vector3.one;
			noticeObj.transform.localPosition = new Vector3(0f,0f,-300f); 
		}
	}

	//분해 선택 동의 팝업에서 Yes 눌렀을때 콜백
	public void DivideMonster(GameObject popupObj)
	{
		HaveMonster monFocusTarget = InputHaveMonData;

		//팝업이 뜨기 전에 분해를 해버리면 만약에 Tip으로 분해제한 수치값이 변경된다면? 웨이브 검사를 여기서도 해야한다...
		for(int i = 0; i < 3; i++)
		{
			for(int k = 0; k < User.UserWaveDeckList.WaveDeckAll[i].WaveList.Count; k++)
			{
				if(User.UserWaveDeckList.WaveDeckAll[i].WaveList[k].Monster.MonsterUniqueNum
				   == monFocusTarget.MonsterUniqueNum)
				{
					GameObject noticeObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
					PopupCommonNotice notice = noticeObj.GetComponent<PopupCommonNotice>();
					notice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
					notice.LabelDescript.text = Localization.dictionary["NotDecomposition"][User.UserLenguage];
					noticeObj.transform.parent = gameObject.transform;
					noticeObj.transform.localScale = Vector3.one;
					noticeObj.transform.localPosition = new Vector3(0f,0f,-300f); 
					return;
				}
			}
		}
		
		User.UserHaveProperty.UserSoulStone += User.GetSoulStone(MonsterInfoData.Grade);
		
		RemoveRestUnits(monFocusTarget);
		
		User.RemoveHaveMonster(monFocusTarget.MonsterUniqueNum);
		
		// Saves with the default callbacks; the local balance and lists are already updated before
		// the save result is known.
		Awsddb.DdbSaveUserInfo(Awsddb.DDbDefaultSuccess, Awsddb.DDbDefaultFail, true);
		
		
		//상단 메뉴 항목들
		LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();

		// IconSubMenu.MyIcon must still be set here, because its manager is used to clear the
		// selection before the field is nulled.
		IconSubMenu.MyIcon.MyManager.OnWaveInputState(null,null,false,false);
		IconSubMenu.MyIcon = null;
		IconSubMenu.gameObject.SetActive(false);

		popupObj.SetActive(false);
	}

	/// <summary>
	/// Yes-callback of the decomposition popup. It adds FinallyDivideSoulStone once, removes each
	/// selected unit from RestMonsterList and the owned list, destroys the icons, updates the
	/// labels and saves with DivideComplete as the success callback. An empty selection goes
	/// straight to DivideComplete.
	/// </summary>
	public void DivideSelectMonster()
	{
		Debug.Log("<<<< Start Divide Count = " + DivideUnitIconList.Count);

		if(DivideUnitIconList.Count == 0)
		{
			DivideComplete();
			return;
		}

		User.UserHaveProperty.UserSoulStone += FinallyDivideSoulStone;
		for(int i = 0; i < DivideUnitIconList.Count; i++)
		{
			RestMonsterList.Remove(DivideUnitIconList[i].GetComponent<yUnitIcon>().HaveMonsterData);
			User.RemoveHaveMonster(DivideUnitIconList[i].GetComponent<yUnitIcon>().HaveMonsterData.MonsterUniqueNum);
		}

		// Always takes element 0 until the list is empty. DestroyImmediate makes the icons leave
		// the grid before DivideComplete repositions it.
		while(DivideUnitIconList.Count > 0)
		{
			DestroyImmediate(DivideUnitIconList[0]);
			DivideUnitIconList.Remove(DivideUnitIconList[0]);
		}

		LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();
		LabelHeroCount.text = User.UserHaveMonsterList.MonsterList.Count.ToString();
		Awsddb.DdbSaveUserInfo(DivideComplete, Awsddb.DDbDefaultFail, true);
	}

	/// <summary>
	/// Clears the decomposition mark on each selected icon and leaves decomposition mode without
	/// changing any data.
	/// </summary>
	public void DivideCancle()
	{
		//독립적으로 체크하고 분할 체크하고 독립체크한놈 해제하고, 분할체크하고 있었던 놈 체크
		foreach(GameObject divObj in DivideUnitIconList)
		{
			divObj.GetComponent<yUnitIcon>().IsSelectDecomp = false;
			divObj.GetComponent<yUnitIcon>().MyDecomp.SetActive(false);
		}
		DivideUnitIconList.Clear();

		IsDecomposition = false;
		SpriteBtnDecomp.spriteName = "ui_btn_baceD01";
		DecompBtnEffObj.SetActive(false);
		DecompBackObj.SetActive(false);
		DecompBackEffObj.SetActive(false);
	}

	/// <summary>
	/// Runs directly or as the save callback. It sets the server state, leaves decomposition mode
	/// and re-lays out the inventory grid so the removed icons leave no gaps.
	/// </summary>
	public void DivideComplete()
	{
		Debug.Log("<<<< End Divide Count = " + DivideUnitIconList.Count);

		User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);
		IsDecomposition = false;
		SpriteBtnDecomp.spriteName = "ui_btn_baceD01";
		DecompBtnEffObj.SetActive(false);
		DecompBackObj.SetActive(false);
		DecompBackEffObj.SetActive(false);
		
		//레스트 놈들 재배치
		UnitInventoryGrid.Reposition();
	}


	//유닛 강화 확인 메시지에서 확인을 눌렀을 경우 참조자 정보를 갱신해서 하이라키를 갱신해준다.
	public void UpradeMonster(GameObject obj)
	{
		//강화비용이 부족할 때
		if(User.UserHaveProperty.UserSoulStone <
		   jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade, InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv)
		   || User.UserHaveProperty.UserGold <
		   jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade + "Gold", InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv))
		{
			GameObject noticeObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
			PopupCommonNotice notice = noticeObj.GetComponent<PopupCommonNotice>();
			notice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
			notice.LabelDescript.text = Localization.dictionary["NotEnough"][User.UserLenguage];
			noticeObj.transform.parent = gameObject.transform;
			noticeObj.transform.localScale = Vector3.one;
			noticeObj.transform.localPosition = new Vector3(0f,0f,-300f); 
			return;
		}

		//강화 레벨 최대치일 때
		if(InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv >=
		   COMMON.GetGradeMaxLevel(InputGameObj.GetComponent<yUnitIcon>().MyData.Grade))
		{
			GameObject noticeObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
			PopupCommonNotice notice = noticeObj.GetComponent<PopupCommonNotice>();
			notice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
			notice.LabelDescript.text = Localization.dictionary["MaxLevel"][User.UserLenguage];
			noticeObj.transform.parent = gameObject.transform;
			noticeObj.transform.localScale = Vector3.one;
			noticeObj.transform.localPosition = new Vector3(0f,0f,-300f); 
			return;
		}
		
		SOUND.Instance.OneShotSound(UpgradeSound, 1f);
		
		for (int i = 0; i < User.UserHaveMonsterList.MonsterList.Count; i++)
		{
			if (User.UserHaveMonsterList.MonsterList[i].MonsterUniqueNum == InputHaveMonData.MonsterUniqueNum)
			{
				// Only the first owned entry with a matching unique number is raised, and the
				// method returns after handling it.
				User.UserHaveMonsterList.MonsterList[i].MonsterLv++;
				
				for(int waveNum = 0; waveNum < 3; waveNum++)
				{
					for(int k = 0; k < User.UserWaveDeckList.WaveDeckAll[waveNum].WaveList.Count; k++)
					{
						if(User.UserWaveDeckList.WaveDeckAll[waveNum].WaveList[k].Monster.MonsterUniqueNum
						   == InputHaveMonData.MonsterUniqueNum)
						{
							User.UserWaveDeckList.WaveDeckAll[waveNum].WaveList[k].Monster.MonsterLv = User.UserHaveMonsterList.MonsterList[i].MonsterLv;
						}
					}
				}
				
				//레스트 리스트 값 수정
				if(InputHaveMonData != null)
				{ 
					InputHaveMonData.MonsterLv = User.UserHaveMonsterList.MonsterList[i].MonsterLv;
				}
				
				// Costs are read at the icon's level minus one. When the icon's record is the one
				// just raised, for example from 5 to 6, this is the pre-upgrade level 5, the same
				// level checked above.
				User.UserHaveProperty.UserSoulStone
					-= jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade, InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv - 1);
				User.UserHaveProperty.UserGold
					-= jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade  + "Gold", InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv - 1);
				
				// Only the level sort depends on MonsterLv, so the other modes skip the re-layout.
				if(CurrentUnitSort == 3)
				{
					UnitInventoryGrid.Reposition();
				}
				
				Awsddb.DdbSaveUserInfo(Awsddb.DDbDefaultSuccess, Awsddb.DDbDefaultFail, true);
				
				//상단 메뉴 항목들
				LabelGold.text = User.UserHaveProperty.UserGold.ToString();
				LabelSoulStone.text = User.UserHaveProperty.UserSoulStone.ToString();
				
				
				InputGameObj.GetComponent<yUnitIcon>().MyLevelLabel.text =
					("LV " + (InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv.ToString()));
				
				SelectUseIcon orderMonIcon = SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectIcon;
				
				orderMonIcon.MyLevelLabel.text =
					("LV " + (InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv.ToString()));
				
				MonsterAbilityData monAbility =
					jAssetBundleMng.MngMonsterAbilityData.Get(MonsterInfoData.AbilityCode + 1, InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData);
				
				orderMonIcon.LabelHP.text = ((int)monAbility.HP).ToString();
				orderMonIcon.LabelAP.text = ((int)monAbility.AP).ToString();
				orderMonIcon.LabelSP.text = (monAbility.SP).ToString();
				orderMonIcon.LabelMoveSpeed.text = (monAbility.MoveSpeed).ToString();
				orderMonIcon.LabelUpGold.text = jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade  + "Gold", InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv).ToString();
				orderMonIcon.LabelUpSoulStone.text = jAssetBundleMng.MngUgradeData.GetConsumptionAmount(MonsterInfoData.Grade, InputGameObj.GetComponent<yUnitIcon>().HaveMonsterData.MonsterLv).ToString();


				// If an earlier effect still exists, it is destroyed now and the counter rises so
				// that the earlier Invoke is used up. Example: two upgrades within 2 s. The first
				// effect is destroyed and the count becomes 1. The first Invoke then drops the
				// count to 0, and the second Invoke destroys the second effect.
				if(UnitUpgradeEff != null)
				{
					DeleteUpEffCnt++;
					DestroyImmediate(UnitUpgradeEff);
				}
				UnitUpgradeEff = Instantiate(Resources.Load("UI/UnitUpgradeEffect")) as GameObject;
				UnitUpgradeEff.transform.parent = SelectUseMonsterObj.GetComponent<SelectUseMonster>().SelectIcon.transform;
				UnitUpgradeEff.transform.localScale = Vector3.one;
				UnitUpgradeEff.transform.localPosition = new Vector3(-202, -232, -80);
				// Invoke finds the method by its name string, so renaming DeleteUnitUpgradeEffect
				// breaks the delayed removal silently.
				Invoke("DeleteUnitUpgradeEffect",2f);
				
				return;
			}
		}
	}

	/// <summary>
	/// Either uses up one count left by an effect destroyed early, or destroys the current effect.
	/// </summary>
	public void DeleteUnitUpgradeEffect()
	{
		if(DeleteUpEffCnt > 0)
		{
			DeleteUpEffCnt --;
			return;
		}
		else
		{
			DestroyImmediate(UnitUpgradeEff);
		}
	}
	
	//Wave 버튼 위글 누르면 유닛매니저부터 재정리 하자...
	public void SetWavePVP()
	{
		if(IsAbleWaveDeckChange == false)
		{
			return;
		}
		IsAbleWaveDeckChange = false;

		if(User.UserNowNemu != NOWMENU.WAVE)
		{
			SpriteIAC.spriteName = "ui_txt_cost";
			SpriteIAC.width = 43;
			SpriteIAC.height = 20;

			TopMenu.MyPanel.MenuSetPosition(1);

			// Stores menu index 1 so the wave layout is recorded as the last menu.
			PlayerPrefs.SetInt("GK_LAST_MENU_INDEX",1);

			if(User.UserLenguage == (int)USER_LENGUAGE.ENGLISH)
			{
				SpriteMenuBtn.spriteName = "ui_btn_M_heroes";
			}
			else
			{
				SpriteMenuBtn.spriteName = "ui_btn_M_heros_h";
			}
		}
		
		SetWave(0);

		LabelHeroCount.text = User.UserHaveMonsterList.MonsterList.Count.ToString();
		OnChangeCostViewer();
	}
	
	/// <summary>
	/// Endless deck button; same flow as SetWavePVP, with deck 1.
	/// </summary>
	public void SetWaveEndless()
	{
		if(IsAbleWaveDeckChange == false)
		{
			return;
		}
		IsAbleWaveDeckChange = false;
		
		if(User.UserNowNemu != NOWMENU.WAVE)
		{
			SpriteIAC.spriteName = "ui_txt_cost";
			SpriteIAC.width = 43;
			SpriteIAC.height = 20;
			
			TopMenu.MyPanel.MenuSetPosition(1);
			
			PlayerPrefs.SetInt("GK_LAST_MENU_INDEX",1);
			
			if(User.UserLenguage == (int)USER_LENGUAGE.ENGLISH)
			{
				SpriteMenuBtn.spriteName = "ui_btn_M_heroes";
			}
			else
			{
				SpriteMenuBtn.spriteName = "ui_btn_M_heros_h";
			}
		}
		
		SetWave(1);
		
		LabelHeroCount.text = User.UserHaveMonsterList.MonsterList.Count.ToString();
		OnChangeCostViewer();
	}
	
	/// <summary>
	/// Dungeon deck button; same flow as SetWavePVP, with deck 2.
	/// </summary>
	public void SetWaveDungeon()
	{
		if(IsAbleWaveDeckChange == false)
		{
			return;
		}
		IsAbleWaveDeckChange = false;
		
		if(User.UserNowNemu != NOWMENU.WAVE)
		{
			SpriteIAC.spriteName = "ui_txt_cost";
			SpriteIAC.width = 43;
			SpriteIAC.height = 20;
			
			TopMenu.MyPanel.MenuSetPosition(1);
			
			PlayerPrefs.SetInt("GK_LAST_MENU_INDEX",1);
			
			if(User.UserLenguage == (int)USER_LENGUAGE.ENGLISH)
			{
				SpriteMenuBtn.spriteName = "ui_btn_M_heroes";
			}
			else
			{
				SpriteMenuBtn.spriteName = "ui_btn_M_heros_h";
			}

		}
		
		SetWave(2);
		
		LabelHeroCount.text = User.UserHaveMonsterList.MonsterList.Count.ToString();
		OnChangeCostViewer();
	}

	/// <summary>
	/// Clears any open selection, highlights the button, stores deckNum in User and in PlayerPrefs
	/// "LAST_SET_WAVE", then clears and rebuilds. The index must be stored before CreateWave, which
	/// reads User.UserCurrentSettingWaveNum, and WaveClear must run first so the old icons are
	/// gone.
	/// </summary>
	public void SetWave(int deckNum)
	{
		TopMenu.SpriteSAT.spriteName = "ui_icon_soulstone";
		TopMenu.LabelSAT.text = User.UserHaveProperty.UserSoulStone.ToString();
		if(InputObj.GetComponent<yIconSubMenu>().MyIcon != null)
		{
			InputObj.GetComponent<yIconSubMenu>().MyIcon.MyManager.OnWaveInputState(null, null, false, false);
			
			InputObj.GetComponent<yIconSubMenu>().MyIcon = null;
		}
		InputObj.GetComponent<yIconSubMenu>().gameObject.SetActive(false);

		ChangeWaveSetBtn(deckNum);
		
		//destroy all object. which is icons
		User.UserCurrentSettingWaveNum = deckNum;
		
		PlayerPrefs.SetInt("LAST_SET_WAVE",deckNum);
		
		WaveClear();
		CreateWave();
	}
	
	//소켓과 레스트 아이콘 제거
	public void WaveClear()
	{
		DestroyImmediate(InputGameObj);

		for(int i = 0; i < UnitSocetList.Length; i++)
		{
			UnitSocetList[i].GetComponent<UnitSocat>().IsBlank = false;
			UnitSocetList[i].GetComponent<UnitSocat>().BtnSocet.SetActive(false);
			UnitSocetList[i].GetComponent<UnitSocat>().IsInputReady = false;
			// Destroy is deferred and UnitIcon is not nulled. CreateWave reassigns UnitIcon for
			// occupied sockets.
			Destroy(UnitSocetList[i].GetComponent<UnitSocat>().UnitIcon);
		}

		//레스트몬스커리 
		int childNum = UnitInventoryGrid.transform.childCount;
		for ( int childIter = 0; childIter < childNum; childIter++ )
		{
			NGUITools.Destroy( UnitInventoryGrid.transform.GetChild( 0 ).gameObject );
		}
	}
	
	/// <summary>
	/// Values 0–2 highlight one deck button, 3 highlights all of them, and 4 none. Any other value
	/// changes nothing.
	/// </summary>
	public void ChangeWaveSetBtn(int currentNum)
	{
		if(currentNum == 0)
		{
			SpritePVPWaveBtn.spriteName = "ui_btn_dec_pvp01";
			SpriteEndlessWaveBtn.spriteName = "ui_btn_dec_EB02";
			SpriteDungeonWaveBtn.spriteName = "ui_btn_dec_dungeon02";
			PVPWaveBtnEff.SetActive(true);
			EndlessWaveBtnEff.SetActive(false);
			DungeonWaveBtnEff.SetActive(false);
		}
		if(currentNum == 1)
		{
			SpriteEndlessWaveBtn.spriteName = "ui_btn_dec_EB01";
			SpriteDungeonWaveBtn.spriteName = "ui_btn_dec_dungeon02";
			SpritePVPWaveBtn.spriteName = "ui_btn_dec_pvp02";
			EndlessWaveBtnEff.SetActive(true);
			DungeonWaveBtnEff.SetActive(false);
			PVPWaveBtnEff.SetActive(false);
		}
		if(currentNum == 2)
		{
			SpriteDungeonWaveBtn.spriteName = "ui_btn_dec_dungeon01";
			SpritePVPWaveBtn.spriteName = "ui_btn_dec_pvp02";
			SpriteEndlessWaveBtn.spriteName = "ui_btn_dec_EB02";
			DungeonWaveBtnEff.SetActive(true);
			PVPWaveBtnEff.SetActive(false);
			EndlessWaveBtnEff.SetActive(false);
		}
		if(currentNum == 3)
		{
			SpriteDungeonWaveBtn.spriteName = "ui_btn_dec_dungeon01";
			SpritePVPWaveBtn.spriteName = "ui_btn_dec_pvp01";
			SpriteEndlessWaveBtn.spriteName = "ui_btn_dec_EB01";
			DungeonWaveBtnEff.SetActive(true);
			PVPWaveBtnEff.SetActive(true);
			EndlessWaveBtnEff.SetActive(true);
		}
		if(currentNum == 4)
		{
			SpriteDungeonWaveBtn.spriteName = "ui_btn_dec_dungeon02";
			SpritePVPWaveBtn.spriteName = "ui_btn_dec_pvp02";
			SpriteEndlessWaveBtn.spriteName = "ui_btn_dec_EB02";
			DungeonWaveBtnEff.SetActive(false);
			PVPWaveBtnEff.SetActive(false);
			EndlessWaveBtnEff.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns true at the first slot of deck deckNum whose unique number matches. Blank
	/// placeholders all carry "NoNumber", so that value matches any deck that has a blank slot.
	/// </summary>
	public bool FindUnitInWaveDeck(int deckNum, string uniqueNum)
	{
		bool IsFind = false;
		for(int i = 0; i < User.UserWaveDeckList.WaveDeckAll[deckNum].WaveList.Count; i++)
		{
			if(User.UserWaveDeckList.WaveDeckAll[deckNum].WaveList[i].Monster.MonsterUniqueNum == uniqueNum)
			{
				IsFind = true;
				break;
			}
		}
		
		return IsFind;
	}
	
	/// <summary>
	/// Adds badges for the two decks other than the current one. The first deck found uses
	/// IndeckTicker1, and a second one uses IndeckTicker2. Example: current deck 0 and the unit
	/// only in deck 2 gives IndeckTicker1 with the dungeon sprite. Badges are only switched on
	/// here, except during ReleaseAll, which hides both.
	/// </summary>
	public void ShowInOtherDeck(yUnitIcon unitIcon)
	{
		bool IsTicker1 = false;
		
		switch(User.UserCurrentSettingWaveNum)
		{
		case 0://pvp
			if(FindUnitInWaveDeck(1,unitIcon.HaveMonsterData.MonsterUniqueNum)) //무한
			{
				//눈에 보여지게
				unitIcon.IndeckTicker1.SetActive(true);
				unitIcon.IndeckTicker1.GetComponent<UISprite>().spriteName = "ui_icon_eb";
				IsTicker1 = true;
			}
			if(FindUnitInWaveDeck(2,unitIcon.HaveMonsterData.MonsterUniqueNum))
			{
				if(IsTicker1 == true)
				{
					unitIcon.IndeckTicker2.SetActive(true);
					unitIcon.IndeckTicker2.GetComponent<UISprite>().spriteName = "ui_icon_dungeon"; //스토리
				}
				else
				{
					unitIcon.IndeckTicker1.SetActive(true);
					unitIcon.IndeckTicker1.GetComponent<UISprite>().spriteName = "ui_icon_dungeon";//스토리
				}
			}
			break;
			
		case 1://무한
			if(FindUnitInWaveDeck(0,unitIcon.HaveMonsterData.MonsterUniqueNum)) //pvp
			{
				//눈에 보여지게
				unitIcon.IndeckTicker1.SetActive(true);
				unitIcon.IndeckTicker1.GetComponent<UISprite>().spriteName = "ui_icon_pvp";
				IsTicker1 = true;
			}
			if(FindUnitInWaveDeck(2,unitIcon.HaveMonsterData.MonsterUniqueNum)) //스토리
			{
				if(IsTicker1 == true)
				{
					unitIcon.IndeckTicker2.SetActive(true);
					unitIcon.IndeckTicker2.GetComponent<UISprite>().spriteName = "ui_icon_dungeon";
				}
				else
				{
					unitIcon.IndeckTicker1.SetActive(true);
					unitIcon.IndeckTicker1.GetComponent<UISprite>().spriteName = "ui_icon_dungeon";
				}
			}
			
			break;
			
		case 2://스토리
			if(FindUnitInWaveDeck(0,unitIcon.HaveMonsterData.MonsterUniqueNum)) //pvp
			{
				//눈에 보여지게
				unitIcon.IndeckTicker1.SetActive(true);
				unitIcon.IndeckTicker1.GetComponent<UISprite>().spriteName = "ui_icon_pvp";
				IsTicker1 = true;
			}
			if(FindUnitInWaveDeck(1,unitIcon.HaveMonsterData.MonsterUniqueNum)) //무한
			{
				if(IsTicker1 == true)
				{
					unitIcon.IndeckTicker2.SetActive(true);
					unitIcon.IndeckTicker2.GetComponent<UISprite>().spriteName = "ui_icon_eb";
				}
				else
				{
					unitIcon.IndeckTicker1.SetActive(true);
					unitIcon.IndeckTicker1.GetComponent<UISprite>().spriteName = "ui_icon_eb";
				}
			}
			break;
		}
		
		if(IsReleaseAll)
		{
			unitIcon.IndeckTicker1.SetActive(false);
			unitIcon.IndeckTicker2.SetActive(false);
		}
	}
	
	/// <summary>
	/// Takes the unit in InputHaveMonData out of all three decks. IsReleaseAll is set first, so
	/// ShowInOtherDeck hides the badges on the matching inventory icons and OnRemoveWave skips its
	/// own save. The current deck's socket is handled through IconSubMenu.OnRemove. Slots in the
	/// other two decks receive the BLANK placeholder, then the list is saved once and the flag is
	/// cleared.
	/// </summary>
	public void ReleaseAll()
	{
		//전체 해제 처리
		IsReleaseAll = true;

		// The unique number is captured before the current deck's removal runs, and the loops over
		// the other decks use this copy.
		string targetunique  = InputHaveMonData.MonsterUniqueNum;

		yUnitIcon[] restIcons = UnitInventoryGrid.GetComponentsInChildren<yUnitIcon>();
		foreach(yUnitIcon component in restIcons)
		{
			if(component.HaveMonsterData.MonsterUniqueNum == targetunique)
			{
				ShowInOtherDeck(component);
			}
		}

		for(int i = 0; i < User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList.Count; i++)
		{
			if(User.UserWaveDeckList.WaveDeckAll[User.UserCurrentSettingWaveNum].WaveList[i].Monster.MonsterUniqueNum == InputHaveMonData.MonsterUniqueNum)
			{
				IconSubMenu.OnRemove();
				break;
			}
		}
		for(int k = 0; k < 3; k++)
		{
			if(k == User.UserCurrentSettingWaveNum)
				continue;
			
			for(int i = 0; i < User.UserWaveDeckList.WaveDeckAll[k].WaveList.Count; i++)
			{
				if(User.UserWaveDeckList.WaveDeckAll[k].WaveList[i].Monster.MonsterUniqueNum == targetunique)
				{	
					DeckMonster deck = User.UserWaveDeckList.WaveDeckAll[k].WaveList[i];

					HaveMonster special = new HaveMonster();
					special.MonsterCode = (int)UNITCODE.BLANK;
					special.MonsterLv = 0;
					special.MonsterRank = "M";
					special.MonsterUniqueNum = "NoNumber";
					deck.Monster = special;
				}
			}
		}
		SelectUseMonsterObj.GetComponent<SelectUseMonster>().SpriteBtnReleaseAll.spriteName = "ui_btn_baceD01";
		PlayerPrefs.SetString("ChangeDeck", jJSON.ToJSON(User.UserWaveDeckList));
		PlayerPrefs.SetString("ChangeDeckExist","OK");
		DoneReleaseAll();
	}

	/// <summary>
	/// Ends a release-all: sets the server state and clears IsReleaseAll, so later single removals
	/// save again.
	/// </summary>
	public void DoneReleaseAll()
	{
		User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);
		IsReleaseAll = false;
	}
}
