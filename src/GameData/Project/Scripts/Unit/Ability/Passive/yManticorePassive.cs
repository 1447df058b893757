/*
 * Awake hooks the range system's enter and out events. A unit entering range gets its attack speed
 * changed by 0.3 and its move speed by -0.3. A unit leaving recovers both.
 */
using UnityEngine;

public class yManticorePassive : yUnitPassive
{
	private yRangeSystem MyRange;
	private yUnitCtrl MyManager;

	private float ReduceAttackSpeed = 0.3f;
	private float ReduceMoveSpeed = -0.3f;

	void Start ()
	{
    }

	void Awake()
	{
		MyRange = gameObject.GetComponent<yRangeSystem>();
		MyManager = gameObject.GetComponent<yUnitCtrl>();
		MyRange.TargetEnter += new MyDelegateOneObj(TargetEnter);
		MyRange.TargetOut += new MyDelegateOneObj(TargetOut);
		gameObject.GetComponent<yUnitAttribute>().OnDead += new MyDelegate(OnDead);
	}

    void Update()
    {
	}
	void TargetEnter(GameObject obj)
	{
		// Changes are keyed by this unit's ID, which lets TargetOut undo exactly this unit's
		// entries.
		obj.GetComponent<yUnitCtrl>().ChangeAttackSpeed(MyManager.ID, ReduceAttackSpeed);
		obj.GetComponent<yUnitCtrl>().ChangeMoveSpeed(MyManager.ID, ReduceMoveSpeed);
	}
	void TargetOut(GameObject obj)
	{
		obj.GetComponent<yUnitCtrl>().RecoverAttackSpeed(MyManager.ID);
		obj.GetComponent<yUnitCtrl>().RecoverMoveSpeed(MyManager.ID);
	}

	public void OnDead()
	{
	}
}
