/*
 * Slides a panel holding the next unit's icon along local X between 0 (closed) and -100 (opened),
 * speeding up as it moves. InsertIcon replaces the icon with a fresh UnitIcon set up for battle
 * and opens the panel. ClearIcon closes it. OnMove only starts a move from a resting state, so a
 * slide in progress is not interrupted.
 */
using UnityEngine;

public class yShowNextIcon: MonoBehaviour
{
	public PLAYOWNER MyOwner;
	public enum STATE
	{
		CLOSING,
		CLOSED,
		OPENNING,
		OPENED
	}
	GameObject CurrentIcon;	
	public STATE MyState = STATE.OPENED;
	
	private float MoveAccel = 0.1f;
	private const float MoveAccelInitvalue = 0.1f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if( MyState == STATE.CLOSING )
		{
			Vector3 pos = this.transform.localPosition;
			
			// MoveAccel grows by 1 per second and is capped just below pi/2, which keeps tan
			// finite. The per-frame step is tan(MoveAccel) units and is not scaled by frame time.
			// Starting at 0.1, the step is about 0.1; at the cap of about 1.496, it is about 13.
			MoveAccel += 1f*Time.deltaTime;
			
			if( MoveAccel > Mathf.PI/2.1f )
				MoveAccel = Mathf.PI/2.1f;
			
			pos.x += Mathf.Tan(MoveAccel);
			
			if(pos.x >= 0)
			{
				pos.x = 0;
				MyState = STATE.CLOSED;
				// Resetting MoveAccel makes the next slide start slowly again.
				MoveAccel = MoveAccelInitvalue; 
			}
			
			this.transform.localPosition = pos;
		}
		else if( MyState == STATE.OPENNING )
		{
			Vector3 pos = this.transform.localPosition;
			
			MoveAccel += 1f*Time.deltaTime;
			
			if( MoveAccel > Mathf.PI/2.1f )
				MoveAccel = Mathf.PI/2.1f;
			
			pos.x -= Mathf.Tan(MoveAccel);
			
			if(pos.x <= -100)
			{
				pos.x = -100;
				MyState = STATE.OPENED;
				MoveAccel = MoveAccelInitvalue; 
			}
			
			this.transform.localPosition = pos;
		}
		
	}
	
	
	public void OnMove()
	{
		if( MyState == STATE.OPENED )
			MyState = STATE.CLOSING;
		
		if( MyState == STATE.CLOSED )
			MyState = STATE.OPENNING;
	}
	
	
	void OnOpen()
	{
		if( MyState == STATE.CLOSED )			
			MyState = STATE.OPENNING;
	}
	
	void OnCloase()
	{
		if( MyState == STATE.OPENED )			
			MyState = STATE.CLOSING;
	}


	public void InsertIcon(HaveMonster data, float size=0.75f)
	{
		MonsterData monsterdata =  jAssetBundleMng.MngMonsterData.Get(data.MonsterCode);
		
		// Only one icon exists at a time, so the old one is destroyed before the new one is made.
		if( CurrentIcon != null )
			GameObject.Destroy(CurrentIcon);
		
		CurrentIcon = GameObject.Instantiate(Resources.Load("UI/UnitIcon")) as GameObject;
		CurrentIcon.name = monsterdata.MonsterName;
		CurrentIcon.transform.parent = this.transform;
		CurrentIcon.transform.localScale = new Vector3(size,size,1);
		CurrentIcon.transform.localPosition = Vector3.zero;
		
		// The collider is switched off so the icon does not receive touches.
		CurrentIcon.GetComponent<BoxCollider>().enabled = false;
		
		yUnitIcon unit_ui = CurrentIcon.GetComponent<yUnitIcon>();
		unit_ui.MyMode = yUnitIcon.MODE.BATTLE;
		
		// A "Timer" entry uses a special card sprite. It shows MonsterLv as a large centred green
		// number instead of the grade, rank and cost.
		if(monsterdata.MonsterName == "Timer")
		{
			unit_ui.MyIcon.spriteName = "Delaytime_card";
			unit_ui.MyGrade.enabled = false;
			unit_ui.MyRankLabel.enabled = false;
			unit_ui.MyCostLabel.enabled = false;
			unit_ui.MyLevelLabel.text =  data.MonsterLv.ToString();
			unit_ui.MyLevelLabel.color = new Color(0.03f,1.0f,0.0f);
			unit_ui.MyLevelLabel.pivot = UIWidget.Pivot.Center;
			unit_ui.MyLevelLabel.fontSize = 42;
			unit_ui.MyLevelLabel.transform.localPosition = new Vector3(68,-60,0);
			
		}
		else
		{
			unit_ui.MyIcon.spriteName = monsterdata.MonsterImgName + "_icon";
		}

		unit_ui.HaveMonsterData = data;
		unit_ui.MyData = monsterdata;
		unit_ui.MyNameLabel.enabled = false;
		unit_ui.ChangeGrayIcon();
		// OnOpen acts only when the panel is closed. Inserting while it is open or moving just
		// swaps the icon.
		OnOpen();
	}

	public void ClearIcon()
	{
		OnCloase();
	}
}
