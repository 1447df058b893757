/*
 * Runs a step-by-step tutorial built from the yTutorial components under this object. The starting
 * step comes from the user's saved Menu or Battle progress. On enable, the full-screen BG and its
 * collider are sized, and SetTutorial either picks the current step or hides the manager. Update
 * waits out the step's delay and then TutorialAction shows its content, pointer and focus box, and
 * may pause the game. OnNext advances only once the contents report SHOWED, then resumes play,
 * bumps the step, optionally saves progress and closes the contents.
 */
using UnityEngine;

public class yTutorialManager : MonoBehaviour {

	public string Type="Menu";
	public yTutorial[] Tutorials;
	private yTutorial MyTutorial;

	private bool Tutorialing;
	private float DelayTime;


	public GameObject BG;




	public int TutorialStep;
	public yTutorialContents Contents;
	public GameObject ShowTouchTarget;

	public yFocusbox FocusBox;

	public string GetTypeName()
	{
		return "BattleKingTutorialStep" + Type;
	}
	
	
	void Awake()
	{
		Tutorials = this.GetComponentsInChildren<yTutorial>();

		int n = 0;
		// Any Type other than "Menu" reads the battle progress.
		if(Type == "Menu")
		{
			n = DB.Instance.USER.UserTutorialStepMenu;
		}
		else
		{
			n =  DB.Instance.USER.UserTutorialStepBattle;
		}

		TutorialStep = n;
	}

	void OnEnable()
	{
		// The collider is resized to match the sprite so that a touch anywhere on the window lands
		// on BG.
		Vector3 size = BG.GetComponent<BoxCollider>().size;
		
		int windowWidth = (int)yGameUtil.Instance.WINDOW_WIDTH;
		BG.GetComponent<UISprite>().width = windowWidth;
		size.x = windowWidth;
		
		int windowHeight = (int)yGameUtil.Instance.WINDOW_HEIGHT;
		BG.GetComponent<UISprite>().height = windowHeight;
		size.y = windowHeight;
		
		
		BG.GetComponent<BoxCollider>().size = size;
		SetTutorial();
	}

	public void OnSkip()
	{
		GameObject popupObject = Instantiate(Resources.Load("UI/PopupCommonNotice2")) as GameObject;
		PopupCommonNotice2 pop = popupObject.GetComponent<PopupCommonNotice2>();
		
		pop.LabelName.text = Localization.dictionary["NOTICE"][DB.Instance.USER.UserLenguage];
		pop.LabelDescript.text = Localization.dictionary["Tutorial_Skip_Popup"][DB.Instance.USER.UserLenguage];
		pop.YesFunc = TutorialSkip;
		
		popupObject.transform.parent = this.gameObject.transform;
		popupObject.transform.localScale = Vector3.one;
		popupObject.transform.localPosition = new Vector3(0.0f, 0.0f,-300);
	}

	void TutorialSkip()
	{
		this.gameObject.SetActive(false);

		if(MyTutorial.BattlePause)
		{
			yGametime.Instance.OnResume();
		}

		DB.Instance.USER.UserTutorialStepMenu = 100;
		DB.Instance.USER.UserTutorialStepBattle = 100;

		DB.Instance.AWSDDB.DdbSaveUserInfo(
			DB.Instance.AWSDDB.DDbDefaultSuccess,
			DB.Instance.AWSDDB.DDbDefaultFail,
			false);
	}

	public void SetTutorial()
	{
		// Past the last step, or with the user's tutorial flag off, the manager is hidden.
		// Tutorialing stays false, so Update does nothing.
		if(TutorialStep >= Tutorials.Length || !DB.Instance.USER.UserIsTutorail)
		{			

			this.gameObject.SetActive(false);			
			return;
		}

		Tutorialing = true;
		MyTutorial = Tutorials[TutorialStep];		
	}

	void TutorialAction()
	{
		bool show = true;

		// An empty TargetName keeps whatever Target is already assigned. Otherwise the target is
		// looked up by name each time the step runs.
		if(MyTutorial.TargetName.Length > 0)
		{
			MyTutorial.Target = GameObject.Find(MyTutorial.TargetName);
		}

		if(MyTutorial.Target != null)
		{
			ShowTouchTarget.SetActive(true);
			
			Vector3 pos = ShowTouchTarget.transform.position;
			
			// A moving pointer takes the target's world x and y and then adds TargetOffset in
			// local space. A static pointer uses StaticOffset plus TargetOffset.
			if(!MyTutorial.StaticPositon)			
			{	
				pos.x = MyTutorial.Target.transform.position.x;
				pos.y = MyTutorial.Target.transform.position.y;
				ShowTouchTarget.transform.position = pos;	
				
				pos = ShowTouchTarget.transform.localPosition;
				pos.x += MyTutorial.TargetOffset.x;
				pos.y += MyTutorial.TargetOffset.y;
				ShowTouchTarget.transform.localPosition = pos;
			}
			else
			{
				pos = ShowTouchTarget.transform.localPosition;
				pos.x = MyTutorial.StaticOffset.x;
				pos.y = MyTutorial.StaticOffset.y;
				
				pos.x += MyTutorial.TargetOffset.x;
				pos.y += MyTutorial.TargetOffset.y;
				
				ShowTouchTarget.transform.localPosition = pos;
			}


			// When a target exists, false is passed to the contents as their show flag.
			show = false;
		}

		
		Contents.SetContents(MyTutorial.Content, MyTutorial.MessageHeight, MyTutorial.ShowTimes, show);
		
		if(MyTutorial.FocusBox)
		{
			FocusBox.SetFocusbox(MyTutorial.PositionFB, MyTutorial.SizeFB);
			FocusBox.gameObject.SetActive(true);
		}

		if(MyTutorial.BattlePause)
		{
			yGametime.Instance.OnPause();
		}
	}

	public void OnBGTouch()
	{
		Debug.Log("Touch BG");
		if(!Tutorialing)
		{
			// Steps with a target are not advanced by a background touch.
			if(MyTutorial.Target == null)
				OnNext();
		}
	}
	
	public void OnNext()
	{		
		if(Contents.GetState() != yTutorialContents.STATE.SHOWED)
			return;


		
		if(MyTutorial.Target != null)
		{
			// Forwards the click so the real control reacts as if it had been tapped.
			MyTutorial.Target.SendMessage("OnClick");
			ShowTouchTarget.SetActive(false);
		}
		
		FocusBox.gameObject.SetActive(false);
		
		if(MyTutorial.BattlePause)
		{
			yGametime.Instance.OnResume();
		}
		
		// The step is raised before saving, so the stored value is the step to resume on;
		// finishing step 2 stores 3.
		TutorialStep++;
		
		if(MyTutorial.Save)
		{
			if(Type == "Menu")
			{
				DB.Instance.USER.UserTutorialStepMenu = TutorialStep;
			}
			else
			{
				DB.Instance.USER.UserTutorialStepBattle = TutorialStep;
			}

			DB.Instance.AWSDDB.DdbSaveUserInfo(
				DB.Instance.AWSDDB.DDbDefaultSuccess,
				DB.Instance.AWSDDB.DDbDefaultFail,
				false);
		}
		
		// BattleSave marks the battle tutorial as finished (100), whatever Type is.
		if(MyTutorial.BattleSave)
		{
			DB.Instance.USER.UserTutorialStepBattle = 100;
			
			DB.Instance.AWSDDB.DdbSaveUserInfo(
				DB.Instance.AWSDDB.DDbDefaultSuccess,
				DB.Instance.AWSDDB.DDbDefaultFail,
				false);
		}
		
		Contents.CloseContents();
		
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	 	if(Tutorialing)
		{
			DelayTime += Time.deltaTime;
			// With DelayTimes of 1.5, the action runs once after about 1.5 s of frames, and the
			// timer resets for the next step.
			if(DelayTime >= MyTutorial.DelayTimes)
			{
				Tutorialing = false;
				DelayTime = 0;

				TutorialAction();
			}
		}
	}
}
