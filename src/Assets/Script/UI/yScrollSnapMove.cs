/*
 * Snaps a dragged main panel to a page. On press it stops the panel's easing. On release and drag
 * end it turns the panel's negative x into a page index, taking the next page when more than half
 * a width past a boundary.
 */
using UnityEngine;

public class yScrollSnapMove : MonoBehaviour {

	public UIPanel MyMainPanel;

	yPanelCtrl mainpanel;

	public yTopmenuPostion TopMenu;
	// Use this for initialization
	void Start () {
	
	}

	void Awake()
	{
		mainpanel = MyMainPanel.gameObject.GetComponent<yPanelCtrl>();
	}

	// Update is called once per frame
	void Update () {
	
	}


	void DragStart(GameObject obj)
	{

	}

	void OnPress(bool v)
	{
		if(v == true)
		{
			Debug.Log("Press");
			mainpanel.StopUpdate();
		}
		else
		{
			Debug.Log("UnPress");
			var panelwidth = MyMainPanel.GetWindowSize().x;
			var modifypos = MyMainPanel.transform.localPosition.x;
			if(modifypos < 0)
			{
				// With width 800 and x = -1300, mod is 1 and gap is 500, which exceeds 400, so
				// page 2 is chosen. Any x at or above 0 picks page 0.
				var gap = modifypos % panelwidth;
				var mod = (int)(-modifypos / panelwidth);

				gap = -gap;

				if(gap > (panelwidth / 2))
				{
					mod++;
					if(mod > (mainpanel.MaxMenuCount - 1))
					{
						mod = mainpanel.MaxMenuCount - 1;
					}

					TopMenu.OnSelected(mod);
				}
				else
				{
					TopMenu.OnSelected(mod);
				}
			}
			else
			{
				TopMenu.OnSelected(0);
			}
		}
	}

	void DragEnd(GameObject obj)
	{
		var panelwidth = MyMainPanel.GetWindowSize().x;
		var modifypos = MyMainPanel.transform.localPosition.x;
		if(modifypos < 0)
		{
			var gap = modifypos % panelwidth;
			var mod = (int)(-modifypos / panelwidth);

			gap = -gap;

			if(gap > (panelwidth / 2))
			{
				mainpanel.MenuSetPosition(mod + 1);
			}
			else
			{
				mainpanel.MenuSetPosition(mod);
			}
		}
		else
		{
			mainpanel.MenuSetPosition(0);
		}
	}

	void ModifyPanelpos(float delta)
	{
		mainpanel.UpdatePosition(delta);
	}
}
