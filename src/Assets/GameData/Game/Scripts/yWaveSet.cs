/*
 * Holds one wave set's references for the wave settings menu: its number, name widget, grid and
 * list of objects. The User and Awsddb field values are replaced in Start by the shared instances
 * from DB.Instance. OnInputState forwards the input state to the name widget.
 */
using UnityEngine;
using System.Collections.Generic;

public class yWaveSet : MonoBehaviour 
{
	public int Wavenum = 0;
	public yWaveSettingMenu MyManager;
	public ySettingWaveName MyWaveName;
    public Transform MyGrid;
    public UIPanel ListPanel;
    public List<GameObject> MyList = new List<GameObject>();
    public UserInfo User = new UserInfo();
	public AWSDynamoDB Awsddb = new AWSDynamoDB();
	public yFreeSizingPanel MyModify;

	void Start ()
	{
		User = DB.Instance.USER;
		Awsddb = DB.Instance.AWSDDB;
	}

	void Awake()
	{
		// Takes the first yFreeSizingPanel found on this object or its children.
		MyModify = GetComponentInChildren<yFreeSizingPanel>();
	}

	void Update ()
	{

	}

	public void OnInputState(bool bState)
	{


		MyWaveName.OnInputState(bState);
	}

	public void AddToList()
	{
	}

	public bool CheckGradeUnique(MonsterData data)
	{
		return true;
	}

	public void RemoveList(int wave, int num)
	{

	}
}
