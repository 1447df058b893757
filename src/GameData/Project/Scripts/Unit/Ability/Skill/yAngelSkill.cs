/*
 * While the unit is not stunned, the cooldown runs; when it fills, OnAction puts the unit into
 * SKILL state. SkillAction then clears debuffs on this unit and on every live friend in range.
 */
using UnityEngine;

public class yAngelSkill : yUnitSkill
{
	public yRangeSystem MyRange;
	private yUnitCtrl MyManager;
	private yUnitAttribute MyAtt;
    public float SkillCheckTime = 0.5f;
	private float CurCheckTime;

	void Start ()
	{
    }

	void Awake()
	{
		MyRange = gameObject.GetComponent<yRangeSystem>();
		MyManager = gameObject.GetComponent<yUnitCtrl>();
		MyManager.MySkill = this;
		MyAtt = gameObject.GetComponent<yUnitAttribute>();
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
		// Because the flag is cleared at once, the SkillCheckTime retry loop in Update does not
		// run for this skill.
		bActiveSkill = false;
		MyManager.OnChangeState(yUnitCtrl.EnemyState.SKILL);
	}

	public override void SkillAction()
	{
		// The loop walks an array built from Friendlist with ToArray rather than the live list.
		GameObject[] FriendList = MyRange.Friendlist.ToArray();
		MyAtt.ClearAllDebuff();
		for(int i = 0; i < FriendList.Length; i++)
		{
			if (yGameUtil.Instance.IsTargetLive(FriendList[i]))
				FriendList[i].GetComponent<yUnitAttribute>().ClearAllDebuff();
		}
	}
}
