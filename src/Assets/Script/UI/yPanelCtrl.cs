/*
 * Eases a panel's local x toward a target each frame to page between menus. UpdatePosition sets
 * the target relative to the current x. MenuSetPosition and MenuUpdatePosition set it to minus the
 * window width times a page index, and StopUpdate halts the motion where it is.
 */
using UnityEngine;

public class yPanelCtrl : MonoBehaviour {



	public int CurrentMenuIndex;
	public int MaxMenuCount;

	float TargetX;
	
	UIPanel MyPanel;
	
	bool bUpdate;

	// Use this for initialization
	void Start () {
	
	}
	
	void Awake()
	{
		MyPanel = GetComponent<UIPanel>();
	}

	public void StopUpdate()
	{
		bUpdate = false;
	}

	// Update is called once per frame
	void Update () {
		if(bUpdate == true)
		{
			var pos = transform.localPosition;
			if(TargetX > pos.x)
			{
				var ValueGap = (-pos.x + TargetX);
				// Each step is five times the remaining gap per second, so motion slows near the
				// target. The overshoot check and the snap once magnitudes differ by under 1 end
				// the motion.
				pos.x += (ValueGap * 5) * Time.deltaTime;
				if(pos.x > TargetX)
				{
					pos.x = TargetX;
				}
			}
			else if(TargetX < pos.x)
			{
				var ValueGap = (-TargetX + pos.x);
				pos.x -= (ValueGap * 5) * Time.deltaTime;
				if(pos.x < TargetX)
				{
					pos.x = TargetX;
				}
			}
			else
			{
				bUpdate = false;
			}
			
			if(Mathf.Abs(Mathf.Abs(TargetX) - Mathf.Abs(pos.x)) < 1.0f)
			{
				pos.x = TargetX;
				bUpdate = false;
			}
			transform.localPosition = pos;
		}
	}

	public void UpdatePosition(float delta)
	{
		if(delta != 0)
		{
			bUpdate = true;
			var pos = transform.localPosition;

			TargetX = pos.x + (delta);
			Debug.Log(TargetX);
		}
	}

	public void MenuSetPosition(int index)
	{
		Debug.Log(index);
		if(index < 0)
		{
			index = 0;
		}
		if(index > (MaxMenuCount - 1))
		{
			index = (MaxMenuCount - 1);
		}

		CurrentMenuIndex = index;
		TargetX = -((MyPanel.GetWindowSize().x) * index);
		bUpdate = true;
	}

	public void MenuUpdatePosition(int v)
	{
		CurrentMenuIndex += v;
		TargetX = -((MyPanel.GetWindowSize().x) * CurrentMenuIndex);
		bUpdate = true;
	}
}
