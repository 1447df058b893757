/*
 * Pages through a five-page tutorial: PrevTutorial and NextTutorial keep TutorialNum between 1 and
 * 5, and ShowCurrentTutorial loads that page's texture for the user's language and sets the page
 * label.
 */
using UnityEngine;

public class PopupTutorial : MonoBehaviour {
	
	public UITexture TextureTutorial;
	public UILabel LabelPage;
	public int TutorialNum = 1;
	
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}

	// 튜토리얼 닫기
	public void CloseTutorial()
	{
		gameObject.SetActive(false);
	}
	
	// 이전 책장
	public void PrevTutorial()
	{
		// On page 1, going back does nothing and nothing is reloaded.
		if( TutorialNum > 1 )
		{
			TutorialNum--;
			ShowCurrentTutorial( TutorialNum );
		}
	}
	
	// 다음 책장
	public void NextTutorial()
	{
		// The upper bound of 5 matches the five cases in ShowCurrentTutorial.
		if( TutorialNum < 5 )
		{
			TutorialNum++;
			ShowCurrentTutorial( TutorialNum );
		}
	}
	
	// 현재 보여줄 튜토리얼
	public void ShowCurrentTutorial( int page )
	{
		UserInfo User = DB.Instance.USER;
		// A page number outside 1 to 5 matches no case and leaves the texture and the label
		// unchanged.
		switch( page )
		{
		case 1:
			// English users get the plain texture name; any other language value loads the same
			// name with the _h suffix.
			if( User.UserLenguage == (int)USER_LENGUAGE.ENGLISH )
			{
				TextureTutorial.mainTexture = Resources.Load("UI/Tutorial01") as Texture2D;
			}
			else
			{
				TextureTutorial.mainTexture = Resources.Load("UI/Tutorial01_h") as Texture2D;
			}
			LabelPage.text = "1/5";
			break;
		case 2:
			if( User.UserLenguage == (int)USER_LENGUAGE.ENGLISH )
			{
				TextureTutorial.mainTexture = Resources.Load("UI/Tutorial02") as Texture2D;
			}
			else
			{
				TextureTutorial.mainTexture = Resources.Load("UI/Tutorial02_h") as Texture2D;
			}
			LabelPage.text = "2/5";
			break;
		case 3:
			if( User.UserLenguage == (int)USER_LENGUAGE.ENGLISH )
			{
				TextureTutorial.mainTexture = Resources.Load("UI/Tutorial03") as Texture2D;
			}
			else
			{
				TextureTutorial.mainTexture = Resources.Load("UI/Tutorial03_h") as Texture2D;
			}
			LabelPage.text = "3/5";
			break;
		case 4:
			if( User.UserLenguage == (int)USER_LENGUAGE.ENGLISH )
			{
				TextureTutorial.mainTexture = Resources.Load("UI/Tutorial04") as Texture2D;
			}
			else
			{
				TextureTutorial.mainTexture = Resources.Load("UI/Tutorial04_h") as Texture2D;
			}
			LabelPage.text = "4/5";
			break;
		case 5:
			if( User.UserLenguage == (int)USER_LENGUAGE.ENGLISH )
			{
				TextureTutorial.mainTexture = Resources.Load("UI/Tutorial05") as Texture2D;
			}
			else
			{
				TextureTutorial.mainTexture = Resources.Load("UI/Tutorial05_h") as Texture2D;
			}
			LabelPage.text = "5/5";
			break;
		}
	}
}
