/*
 * Every MyCheckTime of game time this passive checks that its own unit is alive, then calls
 * OnChangeAttackTarget with this unit on each object in MyRange's near-target list.
 */
using UnityEngine;

public class yBillPassive : yUnitPassive
{
	private yRangeSystem MyRange;
	public float MyCheckTime;
	private float CurrentCheckTime = 0.0f;
	private bool Dead = false;
	void Start ()
	{
    }

	void Awake()
	{
		MyRange = gameObject.GetComponent<yRangeSystem>();
	}
    void Update()
    {
		if (Dead)
			return;

		CurrentCheckTime += yGametime.Instance.GameTimeDelta;
		if(CurrentCheckTime >= MyCheckTime)
		{
			CurrentCheckTime = 0.0f;
			if(!yGameUtil.Instance.IsTargetLive(gameObject))
			{
				// Dead latches, so Update stops for good once the unit is found dead.
				Dead = true;
				return;
			}
			ActionPassive();
		}
    }

	private void ActionPassive()
	{
		GameObject[] EnemyList = MyRange.GetNearTargetList();
		for(int i = 0; i < EnemyList.Length; i++)
			EnemyList[i].GetComponent<yUnitCtrl>().OnChangeAttackTarget(gameObject);
	}
}
