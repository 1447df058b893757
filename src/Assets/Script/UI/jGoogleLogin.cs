/*
 * Runs the login scene. It signs in to Google Play Games, logs in to PlayFab with the server auth
 * code, checks the title version and then loads the user record from DynamoDB. Start configures
 * Play Games, subscribes to the user-info events and begins the sign-in. Once OnPlayerConnected
 * sets IsLoading, Update moves CurrentLoadState from DOWNDDB through the bundle download to FINISH
 * while filling the loading bar. It then fetches the ranking lists and loads the main menu. If no
 * user record is found, the nickname popup opens, and its success path reuses DDBUserInfoSuccess.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using PlayFab.ClientModels;
using PlayFab;

public class jGoogleLogin : MonoBehaviour {
	//인게임 로그인 씬의 DB, AWS DDB (타이틀 업데이트) 다운로드 및 호출부

	public enum LOADSTATE{
		DOWNDDB,
		DDBDOWNED,
		DOWNBUNDLE,
		BUNDLEDOWNED,
		FINISH,
	};


	/// <summary>
	/// Starts at DOWNDDB, the enum's first value, and is advanced by DDBUserInfoSuccess and by
	/// Update.
	/// </summary>
	public LOADSTATE CurrentLoadState;
	public GameObject PopupNickNameObj;
	public GameObject BtnLoginObj;

	public DB DataBase;
	public UserInfo User;
	public AWSDynamoDB Awsddb;

	public GameObject AnchorCenterObj;
	public GameObject LoadingObj;
	public UILabel LabelID;
	public GameObject InputIDObj;
	public UISlider SliderLoadingBar;

	public GameObject BlockObj;

	/// <summary>
	/// When both flags are set, GoogleLoginBtnClick returns at once, so sign-in starts only once.
	/// </summary>
	public bool IsStart;
	public bool IsGoogleLoginSet;

	string StartCheck = string.Empty;
	GameObject PopupStartCheckObj;

	/// <summary>
	/// Set by OnPlayerConnected; until then Update does nothing.
	/// </summary>
	public bool IsLoading;

	void Awake()
	{
		DataBase = DB.Instance;
		User = DB.Instance.USER;
		Awsddb = DataBase.AWSDDB;
		
		SOUND.Instance.Init();
	}


	// Use this for initialization
	void Start () {

		InputIDObj.SetActive(false);
		BtnLoginObj.SetActive(false);
		
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.AddOauthScope("profile")
			.Build();
		
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();

		// Handlers are attached before sign-in starts, so they are in place before the login chain
		// asks for the user record.
		Awsddb.GetDBUserInfoSuccess += DDBUserInfoSuccess;
		Awsddb.GetDBUserInfoFail += DDBUserInfoFail;

		// Set before the call below, so this first attempt runs but any later click returns
		// immediately.
		IsGoogleLoginSet = true;
		
		GoogleLoginBtnClick();
		
		
	}
	
	// Update is called once per frame
	void Update () {

		if(IsLoading)
		{
			if(CurrentLoadState == LOADSTATE.DOWNDDB)
			{
				// While the user record loads, the bar rises at 0.5 per second and stops once it
				// reaches 0.5; at 60 fps each frame adds about 0.0083.
				if(SliderLoadingBar.value < 0.5f)
				{
					SliderLoadingBar.value += 0.5f * Time.deltaTime;
				}
			}
			else if(CurrentLoadState == LOADSTATE.DDBDOWNED)
			{
				// Users with a reset account skip the bundle download, yet the state still moves
				// to DOWNBUNDLE and waits on the data objects' IsDone flags.
				if(!User.IsResetAccountUser){
					jAssetBundleMng.Instance.Init();	// 에셋번들 다운로드 시작
				}
				CurrentLoadState = LOADSTATE.DOWNBUNDLE;
			}
			else if(CurrentLoadState == LOADSTATE.DOWNBUNDLE)
			{
				// All thirteen data objects must report IsDone before the state advances.
				if(jAssetBundleMng.MngWaveData.IsDone &&
				   jAssetBundleMng.MngMonsterData.IsDone &&
				   jAssetBundleMng.MngItemData.IsDone &&
				   jAssetBundleMng.MngUgradeData.IsDone &&
				   jAssetBundleMng.MngMonsterAbilityData.IsDone &&
				   jAssetBundleMng.MngDungeonWaveData.IsDone &&
				   jAssetBundleMng.MngInfinityWaveData.IsDone &&
				   jAssetBundleMng.MngInfinityLevelData.IsDone &&
				   jAssetBundleMng.MngRewardBoxData.IsDone &&
				   jAssetBundleMng.MngTreasureData.IsDone &&
				   jAssetBundleMng.MngTreasureAbilityData.IsDone &&	
				   jAssetBundleMng.MngPvpRewardBoxData.IsDone &&
				   jAssetBundleMng.MngPvpRankingReward.IsDone){
					// 에셋 번들 다운로드 완료 체크
					CurrentLoadState = LOADSTATE.BUNDLEDOWNED;
				}
			}
			else if(CurrentLoadState == LOADSTATE.BUNDLEDOWNED)
			{
				// The bar fills from where it stopped to 1 at 0.5 per second, so from 0.5 it takes
				// about one second, and only then does loading end.
				if(SliderLoadingBar.value < 1f)
				{
					SliderLoadingBar.value += 0.5f * Time.deltaTime;
				}else
				{
					IsLoading = false;
					CurrentLoadState = LOADSTATE.FINISH;
					
					// Ranking lists load in a chain: the legend list first, then
					// GetPvpRankingList, then GoMainMenu.
					Awsddb.DdbGetPvpLegendRankingList(GetPvpRankingList, Awsddb.DDbDefaultFail);
				}
					
			}
		}

	}

	public void GetPvpRankingList()
	{
		Awsddb.DdbGetPvpRankingList(GoMainMenu, Awsddb.DDbDefaultFail);
	}

	/// <summary>
	/// Alternative chain end that fetches leaderboard data before loading the main menu.
	/// </summary>
	public void GetEndlessRankingList()
	{
		Awsddb.BuildTestText += "/A1";
		Awsddb.TestGetLeaderBoardData(GoMainMenu, Awsddb.DDbDefaultFail);
	}

	public void GoMainMenu()
	{
		Application.LoadLevelAsync("Mainmenu");
	}

	/// <summary>
	/// Passed to the title-version check and run when loading may go on. It copies the signed-in
	/// profile into UserInfo, starts Update's loading, and requests the user record, whose events
	/// arrive at DDBUserInfoSuccess or DDBUserInfoFail.
	/// </summary>
	public void OnPlayerConnected()
    {
		User.UserGoogleId = Social.localUser.id;
		User.UserGoogleName = Social.localUser.userName;
		User.UserGoogleAccount = "GoogleTestAccount@gmail.com";

		IsLoading = true;

		Awsddb.GetDynamoDBUserInfoTest();
    }
	public void OnPlayerDisconnected()
	{
		
	}

	/// <summary>
	/// Also the success callback of account creation in PopupNickname; setting DDBDOWNED lets
	/// Update start the bundle download.
	/// </summary>
	public void DDBUserInfoSuccess()
	{

		DB.Instance.IsFirstMainMenu = true;
		DataBase.IsLoginUser = true;
		CurrentLoadState = LOADSTATE.DDBDOWNED;
	}

	/// <summary>
	/// With no user record it shows the nickname popup and hides the block overlay; the extra label
	/// appears only for Korean.
	/// </summary>
	public void DDBUserInfoFail()
	{
		PopupNickNameObj.SetActive(true);
		BlockObj.SetActive(false);

		int language = User.UserLenguage;

		switch(language)
		{
		case (int)USER_LENGUAGE.KOREA:
			PopupNickNameObj.GetComponent<PopupNickname>().LabelAbleUserIDObj.SetActive(true);
			break;
		default:
			PopupNickNameObj.GetComponent<PopupNickname>().LabelAbleUserIDObj.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// The chain runs Play Games authentication, then the server auth code, then a PlayFab login
	/// with CreateAccount set, then the title-version check. A failed sign-in or PlayFab login
	/// calls OnPlayerDisconnected, which has an empty body.
	/// </summary>
	public void GoogleLoginBtnClick(){
		if(IsStart && IsGoogleLoginSet){
			return;
		}

		IsStart = true;

		Debug.Log("HHHHHHHHHHHHHHHHHHHHHHHHHH Start LogIn");
		Social.localUser.Authenticate((bool success) => {
			if(success)
			{
				Debug.Log(">>> Google Login Ok");
							
				PlayGamesPlatform.Instance.GetServerAuthCode((CommonStatusCodes code, string authToken) =>
				                                             {
					var request = new LoginWithGoogleAccountRequest { TitleId = PlayFabSettings.TitleId, ServerAuthCode = authToken, CreateAccount = true };
					PlayFabClientAPI.LoginWithGoogleAccount(request,successLoginResurt =>
					                                        {
						Debug.Log(">>> Playfab Login Ok");
						
						// User PlayfabID
						User.UserPlayfabID = successLoginResurt.PlayFabId;

						// PopupServerCheckExit shows the notice popup and OnPlayerConnected
						// continues loading; which one runs is decided inside the version check.
						Awsddb.GetServerTitleVersion(PopupServerCheckExit, OnPlayerConnected);
						
						
					},errorResult =>
					                                        {
						Debug.Log(">>> Playfab Login Fail = " + errorResult.ErrorMessage + ", Detail = " + jJSON.ToJSON(errorResult.ErrorDetails));
						OnPlayerDisconnected();
					}
					);
				});
			}else
			{
				Debug.Log(">>> Google Login Fial");
				OnPlayerDisconnected();
			}
		});
		
	}

	/// <summary>
	/// Forwards to the DynamoDB wrapper's dummy account and ranking-list builders, as do the
	/// methods below.
	/// </summary>
	public void CreateDummyList()
	{
		Awsddb.DummyCreateAccountList();
	}

	public void CreateTestDummyList()
	{
		Awsddb.TestDummyCreateAccountList();
	}

	public void CreateDummyRookieRankList(){
		Awsddb.DummyCreatePvpRookieRankingList();
	}
	public void CreateDummyJuniorRankList(){
		Awsddb.DummyCreatePvpJuniorRankingList();
	}
	public void CreateDummySeniorRankList(){
		Awsddb.DummyCreatePvpSeniorRankingList();
	}
	public void CreateDummyVeteranList(){
		Awsddb.DummyCreatePvpVeteranRankingList();
	}
	public void CreateDummyChampionList(){
		Awsddb.DummyCreatePvpChampionRankingList();
	}
	public void CreateDummyLegendList(){
		Awsddb.DummyCreatePvpLegendRankingList();
	}

	public void TestGetAccountDisplayName()
	{
	}

	/// <summary>
	/// Builds the notice popup. When StartVersionCheck equals the marker string, it shows the
	/// maintenance text; any other value is handled as a required update.
	/// </summary>
	public void PopupServerCheckExit()
	{
		PopupStartCheckObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
		PopupCommonNotice CommonNotice = PopupStartCheckObj.GetComponent<PopupCommonNotice>();
		
		CommonNotice.LabelName.text = Localization.dictionary["NOTICE"][User.UserLenguage];
		
		if(User.StartVersionCheck == "SeverCheckTime")
		{
			if(User.UserLenguage == (int)USER_LENGUAGE.ENGLISH)
			{
				CommonNotice.LabelDescript.text = "Inspecting gameserver.";
			}else
			{
				CommonNotice.LabelDescript.text = "서버 점검 중입니다.";
			}
			// Confirming the notice quits the app.
			CommonNotice.DoneFunc = ServerCheckExit;
		}else
		{
			if(User.UserLenguage == (int)USER_LENGUAGE.ENGLISH)
			{
				CommonNotice.LabelDescript.text = "Exist new version update now.";
			}else
			{
				CommonNotice.LabelDescript.text = "업데이트가 되었습니다. 새로운 버전을 다운 받아 주세요.";
			}
			// Overwrites the text just set, sets the same quit callback and opens the update URL.
			NeedGameVersionUpdate();
		}
		
		// Parented under the center anchor at unit scale so the popup sits at the screen center,
		// at z -300.
		PopupStartCheckObj.transform.parent = AnchorCenterObj.transform;
		PopupStartCheckObj.transform.localScale = Vector3.one;
		PopupStartCheckObj.transform.localPosition = new Vector3(0f, 0f, -300f);
	}


	public void ServerCheckExit()
	{
		Application.Quit();
	}

	/// <summary>
	/// Uses PopupStartCheckObj, so it must run after PopupServerCheckExit has created the popup.
	/// </summary>
	public void NeedGameVersionUpdate()
	{

		if(User.UserLenguage == (int)USER_LENGUAGE.ENGLISH)
		{
			PopupStartCheckObj.GetComponent<PopupCommonNotice>().LabelDescript.text = "Quit game. Please restart game.";
			
		}else
		{
			PopupStartCheckObj.GetComponent<PopupCommonNotice>().LabelDescript.text = "게임을 종료하고 다시 시작해 주세요.";
		}
		PopupStartCheckObj.GetComponent<PopupCommonNotice>().DoneFunc = ServerCheckExit;
		
		Application.OpenURL(User.GameUpdateURL);
	}
}
