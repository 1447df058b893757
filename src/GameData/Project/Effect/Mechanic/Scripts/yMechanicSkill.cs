/*
 * Runs a unit's active skill that spawns reSkillEffect and hands it to the yChainLightning
 * component on that object. Update advances the cooldown unless the unit is stunned. While
 * bActiveSkill is set, Update calls OnAction every SkillCheckTime seconds, and OnAction enters the
 * SKILL state once the current target is alive. SkillAction picks a target from the range system,
 * and DamagedObjList records which transforms the effect has already reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class yMechanicSkill : yUnitSkill
{
	public GameObject reSkillEffect;
	private yUnitCtrl MyManager;
	private yUnitAttribute MyAtt;
	private yRangeSystem MyRange;
    public float SkillCheckTime = 0.5f;
	private float CurCheckTime;
	public float SkillDamage = 150.0f;

	public List<Transform> DamagedObjList = new List<Transform>();

	void Awake()
	{
		MyManager = GetComponent<yUnitCtrl>();
		MyManager.MySkill = this;
		MyAtt = gameObject.GetComponent<yUnitAttribute>();
		MyRange = gameObject.GetComponent<yRangeSystem>();
	}
	void Start ()
	{
    }

    void Update()
    {
		if(!MyAtt.CheckState(yUnitAttribute.DEBUFF_TYPE.STURN))
			UpdateCoolTime(yGametime.Instance.GameTimeDelta);

		if(bActiveSkill)
		{
			CurCheckTime += yGametime.Instance.GameTimeDelta;
			if(CurCheckTime >= SkillCheckTime)
			{
				CurCheckTime = 0.0f;
				OnAction();
			}
		}

    }

	public override void OnAction()
	{
		if (yGameUtil.Instance.IsTargetLive(MyManager.MyTarget))
		{
			bActiveSkill = false;
			MyManager.OnChangeState(yUnitCtrl.EnemyState.SKILL);
		}
	}

	public override void SkillAction()
	{
		GameObject target = MyRange.GetTarget();
		if (yGameUtil.Instance.IsTargetLive(target))
		{
			GameObject ChainObj = Instantiate(reSkillEffect);
			// The list is cleared before AddDamagedObj runs as an argument below, so a new cast
			// starts with only its first target recorded.
			DamagedObjList.Clear();
			ChainObj.GetComponent<yChainLightning>().Set(this, transform, AddDamagedObj(target.transform), SkillDamage, 3);
			OnResetCoolTime();
		}

	}

	public override void OnSkillEffect()
	{
	}
	public Transform AddDamagedObj(Transform t)
	{
		DamagedObjList.Add(t);
		return t;
	}
	/// <summary>
	/// Works as check-and-record: it returns false for a transform already in the list, otherwise
	/// appends it and returns true.
	/// </summary>
	public bool Addable(Transform t)
	{
		for(int i = 0; i < DamagedObjList.Count; i++)
		{
			if(t == DamagedObjList[i])
				return false;
		}

		AddDamagedObj(t);

		return true;
	}
}
