/*
 * Game speed button. Awake restores the saved speed, and SetLabel applies it to the sprite and to
 * yGametime. Each click switches between normal and double speed and saves the choice.
 */
using UnityEngine;

public class yPlaySpeedButton : MonoBehaviour {
	public enum SPEED
	{
		NORMAL,
		DOUBLE,
		TRIPLE
	}
	private UISprite MySprite;
	public SPEED MySpeed;
	// Use this for initialization
	void Awake () {
		MySprite = this.GetComponentInChildren<UISprite>();
		// A missing key reads as 0, which is NORMAL. Stored values outside the enum match no case
		// in SetLabel, so the sprite and speed are left unchanged.
		MySpeed = (SPEED)UnityEngine.PlayerPrefs.GetInt("GK_PLAY_SPEED");

		SetLabel();
	}
	
	void SetLabel()
	{
		switch (MySpeed) 
		{
		case SPEED.NORMAL:
			MySprite.spriteName = "ui_btn_2x01";
			yGametime.Instance.SetPlaySpeed(1);
			break;
		case SPEED.DOUBLE:
			MySprite.spriteName = "ui_btn_2x02";
			yGametime.Instance.SetPlaySpeed(2);
			break;
		case SPEED.TRIPLE:
			MySprite.spriteName = "ui_btn_2x03";
			yGametime.Instance.SetPlaySpeed(3);
			break;
		}
	}

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{	
		switch (MySpeed) 
		{
		case SPEED.NORMAL:
			MySpeed = SPEED.DOUBLE;
			break;
		case SPEED.DOUBLE:
			MySpeed = SPEED.NORMAL;		
			break;
		case SPEED.TRIPLE:
			// A click leaves TRIPLE as it is, so once stored it stays.
			break;
		}

		UnityEngine.PlayerPrefs.SetInt("GK_PLAY_SPEED", (int)MySpeed);
		SetLabel();
	}
}
