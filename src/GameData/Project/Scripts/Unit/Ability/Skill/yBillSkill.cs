/*
 * This skill charges the same way as the other unit skills. When it is armed, it only enters SKILL
 * state once the HP slider value is at most 0.5, and then SkillAction passes 100 to UpDateHP.
 */
using UnityEngine;

public class yBillSkill : yUnitSkill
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
		MyManager = GetComponent<yUnitCtrl>();
		MyAtt = gameObject.GetComponent<yUnitAttribute>();
		MyManager.MySkill = this;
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
		// While the slider is above 0.5, bActiveSkill stays true, so Update retries OnAction every
		// SkillCheckTime. For example, with a slider value of 0.6, the next check comes 0.5 later
		// by default.
		if(MyAtt.MyHP.MySlider.value <= 0.5f)
		{
			bActiveSkill = false;
			MyManager.OnChangeState(yUnitCtrl.EnemyState.SKILL);
		}
	}

	public override void SkillAction()
	{
		MyAtt.UpDateHP(100.0f);
		Debug.Log("Bill Skill");
	}

}
