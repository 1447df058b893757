/*
 * Blinks a background's red channel while in input state. A click in that state adds to the wave
 * set's list, ends wave input and hides the icon sub menu.
 */
using UnityEngine;

public class ySettingWaveName : MonoBehaviour {

	enum WAVENAMESTATE
	{
		NORMAL,
		INPUT,
	};

	WAVENAMESTATE MyState;

	public UISprite MyBg;
	Color MyOrgColor;
	Color MyCurrentColor;

	float fDir = 3.5f;
	float fRed;

	public yWaveSet MyManager;
	
	public GameObject IconSubMenuObj;

	// Use this for initialization
	void Start () {
	
	}

	void Awake()
	{
		MyOrgColor = MyBg.color;
	}

	// Update is called once per frame
	void Update () {
		if(MyState == WAVENAMESTATE.INPUT)
		{
			MyCurrentColor.r += Time.deltaTime * fDir;
			if(MyCurrentColor.r >= 1.0f || MyCurrentColor.r <= 0.0f)
			{
				// Truncating pins red to exactly 1 or 0 at each end before the direction flips;
				// red moves at 3.5 per second.
				MyCurrentColor.r = (int)MyCurrentColor.r;
				fDir *= -1;
			}
			MyBg.color = MyCurrentColor;
		}
	}

	public void OnInputState(bool bState)
	{
		if(bState == true)
		{
			MyState = WAVENAMESTATE.INPUT;
			MyCurrentColor = MyBg.color;
		}
		else
		{
			MyBg.color = MyOrgColor;
			MyState = WAVENAMESTATE.NORMAL;
		}
	}

	void OnClick()
	{
		if(MyState == WAVENAMESTATE.INPUT)
		{
			MyManager.AddToList();
			MyManager.MyManager.OnWaveInputState(null, null, false, false);
			IconSubMenuObj.SetActive(false);
		}
	}
}
