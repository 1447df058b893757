/*
 * Shows a pop-up menu over a selected unit icon and forwards button presses to that icon.
 * SetParentIcon toggles it: null or the same icon number hides the menu, and any other icon moves
 * it there. Opening tells the icon's manager to enter wave input state and spawns a short-lived
 * selection effect. SetSubMenu switches the action button between use and remove.
 */
using UnityEngine;

public class yIconSubMenu : MonoBehaviour {

	public yUnitIcon MyIcon;
	public GameObject ActionBtn;
	public GameObject MoveBtn;
	public enum SUBMENUTYPE
	{
		USE,
		REMOVE,
		BATTLE,
		/// <summary>
		/// ADD has the same value as USE, so the two name one state.
		/// </summary>
		ADD = USE,
	}

	SUBMENUTYPE ActionBtnState;

	public UIPanel ParentPanel;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	public bool SetParentIcon(yUnitIcon icon)
	{
		if(icon == null)
		{
			OnUnable();
			return false;
		}
		if(MyIcon == null)
		{
			if(icon != null)
			{
				OnAble(icon);
			}
			else
			{
				OnUnable();
				return false;
			}
		}
		else
		{
			if(MyIcon.Number == icon.Number)
			{
				OnUnable();
				return false;
			}
			else
			{
				OnAble(icon);
			}
		}
		
		return true;
	}

	public GameObject UnitSelectEffect1;
	/// <summary>
	/// Counts effects replaced before their one-second timer fired, so a stale timer only
	/// decrements this instead of destroying a newer effect. For example, two quick opens give a
	/// count of 1: the first timer decrements it, and the second destroys the current effect.
	/// </summary>
	public int DeleteSelectEff1Cnt = 0;
	public void OnAble(yUnitIcon icon)
	{
		var iconPos = icon.transform.position;
		
		if(ActionBtnState == SUBMENUTYPE.REMOVE)
		{
			ParentPanel = icon.transform.parent.transform.parent.gameObject.GetComponent<UIPanel>();

			
			Debug.Log(icon.transform.localPosition.x + 50.0f);
		}
		
		MyIcon = icon;
		transform.position = iconPos;
		var pos = transform.localPosition;
		pos.z = -50;
		transform.localPosition = pos;
		
		MyIcon.MyManager.OnWaveInputState(MyIcon.MyData, MyIcon.HaveMonsterData, false, true);
		
		gameObject.SetActive(true);

		if(UnitSelectEffect1 != null)
		{
			DeleteSelectEff1Cnt++;
			DestroyImmediate(UnitSelectEffect1);
		}

		UnitSelectEffect1 = Instantiate(Resources.Load("UI/UnitSelectEffect1")) as GameObject;
		UnitSelectEffect1.transform.parent = gameObject.transform;
		UnitSelectEffect1.transform.localScale = Vector3.one;
		UnitSelectEffect1.transform.localPosition = new Vector3(75, -122, -80);

		Invoke("DeleteUnitSelectEffect1", 1.0f);
	}

	public void DeleteUnitSelectEffect1()
	{
		if(DeleteSelectEff1Cnt > 0)
		{
			DeleteSelectEff1Cnt--;
		}
		else
		{
			DestroyImmediate(UnitSelectEffect1);
		}
	}

	public void OnUnable()
	{
		if(MyIcon == null)
		{
			return;
		}
		MyIcon.MyManager.OnWaveInputState(null, null, false, false);
		MyIcon = null;
		gameObject.SetActive(false);
		
	}

	public void OnAction()
	{
		// Presses are ignored while the database is saving.
		if(DB.Instance.AWSDDB.isSaving)
		{
			return;
		}

		if(ActionBtnState == SUBMENUTYPE.REMOVE)
		{
			MyIcon.OnRemove();
			OnUnable();
			gameObject.SetActive(false);

		}
		else if (ActionBtnState == SUBMENUTYPE.USE)
		{
			MyIcon.OnUse();
		}
	}

	public void OnInfo()
	{
		MyIcon.OnInfo();
	}

	public void OnMove()
	{
		MyIcon.OnMove();
	}

	public void OnRemove()
	{
		MyIcon.OnRemove();
		OnUnable();
		gameObject.SetActive(false);
	}

	public void SetSubMenu(SUBMENUTYPE act)
	{
		// Returning when the state is unchanged means the label and color are rewritten only on a
		// real switch.
		if(ActionBtnState == act)
		{
			return;
		}
		
		ActionBtnState = act;
		
		var label = ActionBtn.GetComponentInChildren<UILabel>();
		var sprite = ActionBtn.GetComponentInChildren<UISprite>();
		if(act == SUBMENUTYPE.REMOVE)
		{
			label.text = "해제";
			sprite.color = Color.red;
		}
		else if(act == SUBMENUTYPE.USE)
		{
			label.text = "사용";
			sprite.color = Color.yellow;
		}
	}
}
