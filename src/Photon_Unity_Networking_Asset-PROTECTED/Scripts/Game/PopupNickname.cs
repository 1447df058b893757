/*
 * Checks the nickname typed in the first-login popup, asks the DynamoDB wrapper to create the
 * account, and reports failures in a localized notice popup. isDone blocks repeated clicks while a
 * request is pending, and FailCreateAccount clears it.
 */
using UnityEngine;

public class PopupNickname : MonoBehaviour {
	//인게임 로그인 씬의 닉네임 입력 팝업 (최초 로그인시에만 호출되도록 함
	public UILabel LabelNickName;
	
	public AWSDynamoDB Awsddb;
	
	public GameObject GoogleLoginObj;
	public GameObject BtnDoneObj;
	bool isDone;
	
	public GameObject LabelAbleUserIDObj;
	
	void Awake()
	{
		Awsddb = DB.Instance.AWSDDB;
	}
	
	// Use this for initialization
	void Start () {
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void CreateAccountBtnClick()
	{
		
		// Ignores the untouched placeholder text and any click made while a request is pending.
		if(LabelNickName.text == "Input NickName" || isDone)
		{
			return;
		}
		
		isDone = true;
		
		// Lengths 4 to 10 pass; "abc" gives code 2 and an 11-character name gives code 3.
		if(LabelNickName.text.Length < 4)
		{
			FailCreateAccount(2);
		}else if(LabelNickName.text.Length > 10)
		{
			FailCreateAccount(3);
		}else
		{
			Awsddb.TestCreateAccount(LabelNickName.text, GoogleLoginObj.GetComponent<jGoogleLogin>().DDBUserInfoSuccess, FailCreateAccount);
		}
	}
	
	/// <summary>
	/// Also the failure callback of TestCreateAccount. Codes 0 to 4 map to localization keys, and
	/// clearing isDone allows another try.
	/// </summary>
	public void FailCreateAccount(int failNum){
		
		isDone = false;
		
		
		string WindowDesc = string.Empty;
		
		switch(failNum)
		{
		case 0:
			WindowDesc = "IDFAIL";
			break;
		case 1:
			WindowDesc = "IDEXIST";
			break;
		case 2:
			WindowDesc = "IDSHORT";
			break;
		case 3:
			WindowDesc = "IDLONG";
			break;
		case 4:
			WindowDesc = "IDENGLISH";
			break;
		}
		
		
		
		GameObject PopupObj = Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
		PopupCommonNotice CommonNotice = PopupObj.GetComponent<PopupCommonNotice>();
		
		CommonNotice.LabelName.text = Localization.dictionary["NOTICE"][DB.Instance.USER.UserLenguage];
		CommonNotice.LabelDescript.text = Localization.dictionary[WindowDesc][DB.Instance.USER.UserLenguage];
		
		
		
		// Placed under this popup's parent rather than inside it, at z -700.
		PopupObj.transform.parent = transform.parent;
		PopupObj.transform.localScale = Vector3.one;
		PopupObj.transform.localPosition = new Vector3(0f, 0f, -700f);
	}
	
}
