/*
 * Places a bar over a screen point. Awake finds the object named "Camera" and the child slider.
 * SetPosition converts a screen position into that camera's world space and lifts it by
 * ModifyHeight or a given height. SetOwner picks the bar sprite by owner, and ChangeValue sets the
 * slider.
 */
using UnityEngine;

public class yUiPosition : MonoBehaviour 
{
	public Camera     UiCarmera;
	public UISlider   MySlider;
	public UISprite   MyBar;
	public float ModifyHeight = 0.11f;

	void Start ()
	{
	
	}

	void Awake()
	{
		UiCarmera = GameObject.Find("Camera").GetComponent<Camera>();
		MySlider  = GetComponentInChildren<UISlider>();
	}
	void Update ()
	{
	
	}

	public void SetOwner(yUnitCtrl.UNITOWNER uo)
	{
		switch(uo)
		{
		case yUnitCtrl.UNITOWNER.ENEMY: MyBar.spriteName = "bar_red"; break;
		case yUnitCtrl.UNITOWNER.PLAYER:  MyBar.spriteName = "bar_blue";break;
		}
	}

	public void SetPosition(Vector3 pos)
	{
		// z is zeroed, so the point is taken at the camera's own plane.
		pos.z = 0.0f;
		Vector3 UiPos = UiCarmera.ScreenToWorldPoint(pos);
		UiPos.y += ModifyHeight;

		transform .position = UiPos;
	}

	public void SetPosition(Vector3 pos, float height)
	{
		pos.z = 0.0f;
		Vector3 UiPos = UiCarmera.ScreenToWorldPoint(pos);
		UiPos.y += height;
		
		transform .position = UiPos;
	}

	public void ChangeValue(float v)
	{
		MySlider .value = v;
	}
}
