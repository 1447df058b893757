using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Legend leaderboard popup. It builds at most 12 row objects and, while the panel is dragged,
/// recycles them for entries beyond the first 12.
/// </summary>
public class PopupPvpLegendRanking : MonoBehaviour {

	// 유저정보
	public UserInfo User;
	// AWS정보
	public AWSDynamoDB Awsddb;
	// 리더보드 리스트
	public UIGrid GridPvpRanker;
	public bool FirstStart = false;

	// 전설 유저 데이타
	private List<PvpTopRankerData> PlayerPvpTopRankerData = new List<PvpTopRankerData>();

	// 무한스크롤 리스트
	public List<GameObject> EndlessScrollList = new List<GameObject>();
	// 드래그 되는 패널
	public GameObject TopRankerToDragObj;
	// 마지막 Y좌표
	public float LastYpos = 0.0f;
	// 현재 리스트번호
	public int DownScrollRankingIdx = 0;
	// 무한스크롤에서 맨 위에 있는 유저 리스트의 번호
	public int FirstNum = 0;
	// 무한스크롤에서 두번째 유저 리스트의 번호
	public int SecondNum = 1;
	// 무한스크롤에서 맨 아래 있는 유저 리스트의 번호
	public int LastNum = 11;
	// 스크롤 좌표에서 위에서 아래로 한번이라도 내렸으면 true;
	public bool IsAbleDownScroll = false;


	void Start()
	{
		
	
	}
	
	void Update()
	{
		// 무한 스크롤
		PvpLegendRankingEndlessScroll();
	}

	// 내 유저정보를 불러옴
	public void GetLegendRankerData()
	{
		if( !FirstStart )
		{
			User = DB.Instance.USER;
			Awsddb = DB.Instance.AWSDDB;
			FirstStart = true;
		}
		// The rows are built only in the success callback, after the ranking fetch returns.
		// FirstStart makes the DB references get cached once.
		Awsddb.DdbGetPvpLegendRankingList( CreatePvpLegendRankingList , Awsddb.DDbDefaultFail );
	}

	// 전설 유저 리스트
	public void CreatePvpLegendRankingList()
	{
		// 초기화
		LastYpos = 0.0f;
		// These must match the initial row ring: row object 0 at the top and 11 at the bottom,
		// showing entries 0 to 11.
		DownScrollRankingIdx = 0;
		FirstNum = 0;
		SecondNum = 1;
		LastNum = 11;
		IsAbleDownScroll = false;
		Debug.Log( ">>> Offset : " + TopRankerToDragObj.GetComponent<UIPanel>().clipOffset );

		// 창이 연결되었을 때
		User.ChangeServerState(UserInfo.SERVERSTATE.GETINFOSUCCESS);

		PlayerPvpTopRankerData.Clear();
		// Clear acts on the old list; the reference is then replaced by a fresh copy.
		PlayerPvpTopRankerData = COMMON.CopyList<PvpTopRankerData>(User.UserPvpTopLegendRankerData );

		// 내림차순 정렬
		PlayerPvpTopRankerData.Sort( delegate(PvpTopRankerData x, PvpTopRankerData y)
		                            {
			// Comparing y to x sorts by descending score, so index 0 gets the label rank 1.
			return y.PvpScore.CompareTo(x.PvpScore);
		} );
	
		// 예외처리
		int ListCount = PlayerPvpTopRankerData.Count;
		// The scroll ring addresses EndlessScrollList with indices 0 to 11 and wraps 11 back to 0.
		if( ListCount >= 12 )
		{
			ListCount = 12;
		}
		
		for( int i = 0; i < ListCount; i++ )
		{
			GameObject RankerListObj = Instantiate(Resources.Load( "UI/PvpRankerItem" )) as GameObject;
			PvpRankerItem RankerListItem = RankerListObj.GetComponent<PvpRankerItem>();
			RankerListObj.transform.parent = GridPvpRanker.transform;
			RankerListObj.transform.localScale = Vector3.one;
			RankerListObj.transform.localPosition = new Vector3( 0.0f, 0.0f, -50.0f );
			
			RankerListItem.LabelRanking.text = ( i + 1 ).ToString();
			RankerListItem.LabelNickName.text = PlayerPvpTopRankerData[i].NickName;
			RankerListItem.LabelRankerScore.text = PlayerPvpTopRankerData[i].PvpScore.ToString();
			// Every row here gets the same class sprite.
			RankerListItem.SpriteClass.spriteName = "ui_class06";
			
			EndlessScrollList.Add( RankerListObj );
		}
		DownScrollRankingIdx = 0;
		GridPvpRanker.Reposition();
	}

	// 팝업에서 종료 버튼을 눌렀을 때
	public void ExitPvpLegendRankingList()
	{
		// The list is emptied so the next build adds rows from index 0 again.
		EndlessScrollList.Clear();

		// 그리드의 하위요소 전부 삭제
		// 0번째의 자식obj를 스택에서 지우고난 뒤 자식obj가 한 칸씩 당겨지니깐 반복문은 0을 항상 가리킨다.
		int TempTotalChildObjCount = GridPvpRanker.transform.childCount;
		for( int i = 0; i < TempTotalChildObjCount; i++ )
		{
			NGUITools.Destroy( GridPvpRanker.transform.GetChild(0).gameObject );
		}
		
		TopRankerToDragObj.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		// Resetting the panel position and clip offset together returns the view to the top,
		// matching LastYpos = 0 on the next build.
		TopRankerToDragObj.GetComponent<UIPanel>().clipOffset = new Vector2( 0.0f, 0.0f );

		gameObject.SetActive( false );
	}

	// 엔들리스 스크롤 리스트 동작
	public void PvpLegendRankingEndlessScroll()
	{
		// Rows are recycled only when there are more than 10 entries.
		if( PlayerPvpTopRankerData.Count > 10 )
		{
			// 스크롤을 아래로 내렸을 시
			if( TopRankerToDragObj.transform.localPosition.y < LastYpos && IsAbleDownScroll )
			{
				// 예외처리
				if( DownScrollRankingIdx <= 0 )
				{
					// At index 0 the top row already shows the first entry, so there is nothing
					// above to load.
					return;
				}
				// 리스트 번호 하나씩 줄어듬
				DownScrollRankingIdx--;
				
				// 맨 아래에 보이는 유저 리스트 오브젝트 ( 위로 올라갈거임 )
				PvpRankerItem TempBottomUserList = EndlessScrollList[LastNum].GetComponent<PvpRankerItem>();
				// 한 칸 위에는 보이지는 않지만 리스트의 데이터
				PvpTopRankerData TempListItem = PlayerPvpTopRankerData[DownScrollRankingIdx];
		
				// 아래에 있는 유저 라벨 정보 변경
				TempBottomUserList.LabelNickName.text = TempListItem.NickName;
				// Recycled rows take their rank from UserRanking, while rows built at creation
				// show i + 1. Rows are 68 units apart; the bottom row moves to one row above the
				// current top row.
				TempBottomUserList.LabelRanking.text = TempListItem.UserRanking.ToString();
				TempBottomUserList.LabelRankerScore.text = TempListItem.PvpScore.ToString();
				
				// 맨 아래있던 리스트를 맨 위로 올림
				EndlessScrollList[LastNum].transform.localPosition = new Vector3( 0.0f, EndlessScrollList[FirstNum].transform.localPosition.y + 68.0f, -50.0f );
				
				// 리스트 위치 바꾸기
				FirstNum = LastNum;

				// 리스트 번호 감소
				if( LastNum == 0 )
				{
					LastNum = 11;
				}
				else
				{
					LastNum--;
				}

				// 리스트 위치 바꾸기
				if( FirstNum == 11 )
				{
					SecondNum = 0;
				}
				else
				{
					SecondNum = FirstNum + 1;
				}
				
				// 한 칸 위로 올린것처럼 포지션 Y값을 바꿈
				LastYpos -= 68.0f;
			}
			// An upward drag of more than one 68-unit row past LastYpos shifts the window down by
			// one entry.
			if( TopRankerToDragObj.transform.localPosition.y > LastYpos + 68.0f )
			{

				// The bottom row shows entry DownScrollRankingIdx + 11. With 20 entries the index
				// stops at 8, so the bottom row shows entry 19.
				if( DownScrollRankingIdx > ( PlayerPvpTopRankerData.Count - 13 ) )
				{
					return;
				}
				DownScrollRankingIdx++;
				
				PvpRankerItem TempTopUserList = EndlessScrollList[FirstNum].GetComponent<PvpRankerItem>();
				PvpTopRankerData TempListItem = PlayerPvpTopRankerData[DownScrollRankingIdx + 11];
				
				// 위에 있는 유저 라벨 정보 변경
				TempTopUserList.LabelNickName.text = TempListItem.NickName;
				TempTopUserList.LabelRanking.text = TempListItem.UserRanking.ToString();
				TempTopUserList.LabelRankerScore.text = TempListItem.PvpScore.ToString();
				
				// 맨 위에 잇던 유저를 한 칸 아래에 둠
				EndlessScrollList[FirstNum].transform.localPosition = new Vector3( 0.0f, EndlessScrollList[LastNum].transform.localPosition.y - 68.0f, -50.0f );
				// The old top row becomes the bottom row, and FirstNum advances with a wrap from
				// 11 to 0.
				LastNum = FirstNum;
				
				if( FirstNum == 11 )
				{
					FirstNum = 0;
				}
				else
				{
					FirstNum++;
				}
				
				// 리스트 위치 지정
				if( FirstNum == 11 )
				{
					SecondNum = 0;
				}
				else
				{
					SecondNum = FirstNum + 1;
				}
				LastYpos += 68.0f;
				// Downward recycling is enabled only after the window has moved down at least
				// once.
				IsAbleDownScroll = true;
			}
		}
	}
}
