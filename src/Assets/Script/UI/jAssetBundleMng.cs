/*
 * Runs one persistent manager that downloads the game's data asset bundles and hands each finished
 * bundle to its XML data object. Init picks a base URL from the device language and asks the
 * DynamoDB wrapper for version info. FinishVersionDown, called back from that lookup, adds the
 * platform folder, starts one cached download per bundle with its version, and sets DownState to
 * START. From then on Update polls the shared static dictionaries each frame. Failed requests are
 * disposed and restarted with the version kept in DownloadingVersions, and finished ones move into
 * LoadedAssetBundles and trigger that bundle's XMLload. Callers watch the data objects' IsDone
 * flags for completion.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class jAssetBundleMng : MonoBehaviour {
	//에셋번들 불러오기용 매니저 객체
	
	public enum BUNDLEDOWNSTATE{
		VERSIONDOWN,
		START,
	};

	/// <summary>
	/// Backing field for Instance; Awake sets it to the first manager that wakes.
	/// </summary>
	public static jAssetBundleMng instance;

	public BUNDLEDOWNSTATE DownState;
	/// <summary>
	/// Every bundle URL is this base plus the platform folder plus the bundle name; Init overwrites
	/// it and SetURLByPlatform appends to it.
	/// </summary>
	public static string BaseDownLoadingURL = "https://bundles-sa.example/";    //저장소 URL, 이 URL을 환경에 맞게 바꿔주면 다운로드 받을 저장소도 바뀌는거임
	/// <summary>
	/// These names are the download keys and also the case labels of AssetBundleDataLoad, so a new
	/// bundle needs a constant, a download call in FinishVersionDown and a case there.
	/// </summary>
	public const string ItemInfoBundleName = "item_data";
	public const string MonsterInfoBundleName = "monster_data";
	public const string WaveInfoBundleName = "wave_data";
	public const string UpgradeInfoBundleName = "upgrade_data";
	public const string MonsterAbilityInfoBundleName = "monsterability_data";
	public const string DungeonWaveInfoBundleName = "dungeonwave_data";
	public const string InfinityWaveInfoBundleName = "infinitywave_data";
	public const string InfinityLevelInfoBundleName = "infinitylevel_data";
	public const string RewardBoxInfoBundleName = "rewardbox_data";
	public const string PvpRewardBoxInfoBundleName = "pvprewardbox_data";
	public const string PvpRankingRewardInfoBundleName = "pvprankingreward_data";
	public const string TreasureInfoBundleName = "treasure_data";
	public const string TreasureAbilityInfoBundleName = "treasureability_data";	//에셋번들 이름들

	/// <summary>
	/// Folder name that FinishVersionDown appends to the base URL.
	/// </summary>
	public static string UserPlatform = "Android";

	public static Dictionary<string, AssetBundle> LoadedAssetBundles = new Dictionary<string, AssetBundle>();  //불러온 에셋번들 목록
	/// <summary>
	/// Requests still in flight, keyed by bundle name; Update empties it as requests finish or
	/// fail.
	/// </summary>
	public static Dictionary<string, WWW> DownloadingWWWs = new Dictionary<string, WWW>();  //다운로드 중인 에셋번들 목록
	/// <summary>
	/// Lets Update restart a failed download with the same version it first asked for.
	/// </summary>
	public static Dictionary<string, int> DownloadingVersions = new Dictionary<string, int>();  //다시 받을 때 쓰는 에셋번들 버전
	
	/// <summary>
	/// Each object's XMLload runs once its bundle is loaded; the login scene waits on their IsDone
	/// flags.
	/// </summary>
	public static jMngItemData MngItemData = new jMngItemData();    //에셋번들에서 읽어드릴 XML 객체들
	public static jMngMonsterData MngMonsterData = new jMngMonsterData();
	public static jMngWaveData MngWaveData = new jMngWaveData();
	public static jMngUpgradeData MngUgradeData = new jMngUpgradeData();
	public static jMngMonsterAbilityData MngMonsterAbilityData = new jMngMonsterAbilityData();
	public static jMngDungeonWaveData MngDungeonWaveData = new jMngDungeonWaveData();
	public static jMngInfinityWaveData MngInfinityWaveData = new jMngInfinityWaveData();
	public static jMngInfinityLevelData MngInfinityLevelData = new jMngInfinityLevelData();
	public static jMngRewardBoxData MngRewardBoxData = new jMngRewardBoxData();
	public static jMngPvpRewardBoxData MngPvpRewardBoxData = new jMngPvpRewardBoxData();
	public static jMngPvpRankingRewardData MngPvpRankingReward = new jMngPvpRankingRewardData();
	public static jMngTreasureData MngTreasureData = new jMngTreasureData();
	public static jMngTreasureAbilityData MngTreasureAbilityData = new jMngTreasureAbilityData();

	/// <summary>
	/// Looks for a manager already in the scene first, and only if none exists instantiates the
	/// MngNetwork prefab from Resources and takes its component.
	/// </summary>
	public static jAssetBundleMng Instance
	{
		get
		{
			if(null == instance)
			{
				instance = GameObject.FindObjectOfType(typeof(jAssetBundleMng)) as jAssetBundleMng;
				
			}
			if(null == instance)
			{
				GameObject obj = Instantiate(Resources.Load("MngNetwork")) as GameObject;
				obj.name = "MngNetwork";
				
				instance = obj.GetComponent<jAssetBundleMng>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Callback for the version lookup in Init. The platform folder must be on the URL before any
	/// download starts, and DownState turns to START only after all downloads are registered, so
	/// Update finds them all to poll.
	/// </summary>
	public void FinishVersionDown(){

		SetURLByPlatform(UserPlatform);		// URL변경해주기

		// Item and wave bundles use fixed versions here, and the others use the versions fetched
		// from the database.
		AssetBundleDownInit(ItemInfoBundleName, 6);				// 아이템데이터
		AssetBundleDownInit(MonsterInfoBundleName, DB.Instance.USER.GameVersion.MonsterVersion);			// 몬스터데이터
		AssetBundleDownInit(WaveInfoBundleName, 2);				// 몬스터웨이브(스테이지) 데이터
		AssetBundleDownInit(UpgradeInfoBundleName, DB.Instance.USER.GameVersion.UpgradeMonsterVersion);		// 몬스터 업그레이드 데이터
		AssetBundleDownInit(MonsterAbilityInfoBundleName, DB.Instance.USER.GameVersion.MonsterAbilityVersion);		// 몬스터 능력치
		AssetBundleDownInit(DungeonWaveInfoBundleName, DB.Instance.USER.GameVersion.DungeonWaveVersion);	// 몬스터 던전 웨이브(라운드) 데이터
		AssetBundleDownInit(InfinityWaveInfoBundleName, DB.Instance.USER.GameVersion.InfinityWaveVersion);	// 몬스터 무한 웨이브(라운드) 데이터
		AssetBundleDownInit(InfinityLevelInfoBundleName, DB.Instance.USER.GameVersion.InfinityLevelVersion);

		AssetBundleDownInit(RewardBoxInfoBundleName, DB.Instance.USER.GameVersion.RewardBoxVersion);
		AssetBundleDownInit(PvpRewardBoxInfoBundleName, DB.Instance.USER.GameVersion.PvpRewardBoxVersion);
		AssetBundleDownInit(PvpRankingRewardInfoBundleName, DB.Instance.USER.GameVersion.PvpRankingRewardVersion);

		AssetBundleDownInit(TreasureInfoBundleName, DB.Instance.USER.GameVersion.TreasureVersion); 
		AssetBundleDownInit(TreasureAbilityInfoBundleName, DB.Instance.USER.GameVersion.TreasureAbilityVersion); 

		DownState = BUNDLEDOWNSTATE.START;
	}

	/// <summary>
	/// Keeps the first manager and destroys any later copy, so one object drives the static
	/// download state across scenes.
	/// </summary>
	void Awake(){
		if(instance == null){
			instance = GetComponent<jAssetBundleMng>();
		}else
		{
			Destroy(gameObject);
		}

		DontDestroyOnLoad(gameObject);
	}

	void Start () {

	}

	/// <summary>
	/// Nothing happens until FinishVersionDown sets START.
	/// </summary>
	void Update () {
		if(DownState == BUNDLEDOWNSTATE.START){
			// Keys are gathered first and removed afterwards, because a Dictionary cannot be
			// changed while it is being enumerated.
			List<string> keysToRemove = new List<string>();
			foreach (KeyValuePair<string, WWW> keyValue in DownloadingWWWs) {
				WWW download = keyValue.Value;
				
				// If downloading fails.
				if (download.error != null) {
					// An errored request is queued for removal; because its key is not in
					// LoadedAssetBundles, it is started again below.
					keysToRemove.Add(keyValue.Key);
					continue;
				}
				
				// If downloading succeeds.
				if(download.isDone) {
					AssetBundle assetBundle = download.assetBundle;
					// A finished request that yields no bundle is handled like a failure and
					// retried.
					if (assetBundle == null) {
						keysToRemove.Add(keyValue.Key);
						continue;
					}
					// Only the first completed bundle for a key is stored and parsed.
					if (LoadedAssetBundles.ContainsKey(keyValue.Key) == false) {
						LoadedAssetBundles.Add(keyValue.Key, download.assetBundle);
						keysToRemove.Add(keyValue.Key);

						AssetBundleDataLoad(keyValue.Key);
					}
				}
			}
			
			// Remove the finished WWWs; download the failed ones again.
			foreach (string key in keysToRemove) {
				// The old request is removed before AssetBundleDownInit runs again, because that
				// method adds the key with Dictionary.Add, which throws on a duplicate key. Any
				// key still not loaded is restarted with its recorded version, so a failing bundle
				// keeps retrying until it loads.
				WWW download = DownloadingWWWs[key];
				DownloadingWWWs.Remove(key);
				download.Dispose();
				if (LoadedAssetBundles.ContainsKey(key) == false)
					AssetBundleDownInit(key, DownloadingVersions[key]);
			}
		}
	}

	/// <summary>
	/// Chooses the base URL from the system language, then requests version info; FinishVersionDown
	/// runs when that lookup completes.
	/// </summary>
	public void Init(){
		if (Application.systemLanguage.Equals(SystemLanguage.Korean))
		{
			BaseDownLoadingURL = "https://bundles-test.example/";
		}else
		{
			BaseDownLoadingURL = "https://bundles-sa.example/";
		}

		DB.Instance.AWSDDB.DdbGetVersionInfo(FinishVersionDown);	// 버전체크하기위해 DB에서 가져오기
	}

	/// <summary>
	/// Appends rather than replaces: with "Android" the base gains "Android/".
	/// </summary>
	public static void SetURLByPlatform(string platformName){
		BaseDownLoadingURL += (platformName + "/");
	}

	/// <summary>
	/// LoadFromCacheOrDownload reuses a cached bundle only when its version matches the one given
	/// and downloads otherwise.
	/// </summary>
	public static void AssetBundleDownInit(string AssetBundleName, int version){
		string DataURL = BaseDownLoadingURL + (AssetBundleName);
		
		// 에셋번들 다운로드시작. 버전이 변경되면 기존의 번들은 무시하고 다운한다. (0일시 무조건 다운)
		WWW DataDownload = WWW.LoadFromCacheOrDownload(DataURL, version);
		
		// 해당 다운로드 진행사항 저장
		DownloadingWWWs.Add(AssetBundleName, DataDownload);
		// Indexer assignment, so a restart with the same key just overwrites the stored version.
		DownloadingVersions[AssetBundleName] = version;
	}

	/// <summary>
	/// Sends a loaded bundle's name to the matching data object's XMLload; an unknown name does
	/// nothing.
	/// </summary>
	public void AssetBundleDataLoad(string bundleName)	// 에셋번들 읽어드리기(XML데이터로 읽어드림)
	{
		switch(bundleName)
		{
		case ItemInfoBundleName:
			MngItemData.XMLload();
			break;
		case MonsterInfoBundleName:
			MngMonsterData.XMLload();
			break;
		case WaveInfoBundleName:
			MngWaveData.XMLload();
			break;
		case UpgradeInfoBundleName:
			MngUgradeData.XMLload();
			break;
		case MonsterAbilityInfoBundleName:
			MngMonsterAbilityData.XMLload();
			break;
		case DungeonWaveInfoBundleName:
			MngDungeonWaveData.XMLload();
			break;
		case InfinityWaveInfoBundleName:
			MngInfinityWaveData.XMLload();
			break;
		case InfinityLevelInfoBundleName:
			MngInfinityLevelData.XMLload();
			break;
		case RewardBoxInfoBundleName:
			MngRewardBoxData.XMLload();
			break;
		case PvpRewardBoxInfoBundleName:
			MngPvpRewardBoxData.XMLload();
			
			break;
		case PvpRankingRewardInfoBundleName:
			MngPvpRankingReward.XMLload();
			
			break;
		case TreasureInfoBundleName:
			MngTreasureData.XMLload();
			
			break;

		case TreasureAbilityInfoBundleName:
			MngTreasureAbilityData.XMLload();
			
			break;
		}
	}
}
