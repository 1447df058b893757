/*
 * When the cooldown is full, the unit switches to SKILL state. SkillAction then adds an APUP buff
 * of Value lasting KeepTime to this unit and to each friend in range, using SkillEffects[0] as the
 * effect.
 */
using UnityEngine;

public class ySlayerSkill : yUnitSkill
{
	public GameObject[] SkillEffects;
	public yRangeSystem MyRange;
	public yUnitAttribute MyAtt;
	public float Value;
	public float KeepTime = 3.0f;
	private yUnitCtrl MyManager;
    public float SkillCheckTime = 0.5f;
	private float CurCheckTime;
	void Start ()
	{
    }

	void Awake()
	{
		MyRange = gameObject.GetComponent<yRangeSystem>();
		MyAtt = gameObject.GetComponent<yUnitAttribute>();
		MyManager = GetComponent<yUnitCtrl>();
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
		bActiveSkill = false;
		MyManager.OnChangeState(yUnitCtrl.EnemyState.SKILL);
	}

	public override void SkillAction()
	{
		Debug.Log("Slayer buf");
		// SkillEffects needs at least one element, or this line throws.
		MyAtt.AddBuff(yUnitAttribute.BUFF_TYPE.APUP, Value, KeepTime, SkillEffects[0]);

		for(int i=0 ; i<MyRange.Friendlist.Count ; i++)
		{
			// Null entries in Friendlist are skipped instead of having GetComponent called on
			// them.
			if(MyRange.Friendlist[i] != null)
				MyRange.Friendlist[i].GetComponent<yUnitAttribute>().AddBuff(yUnitAttribute.BUFF_TYPE.APUP, Value, KeepTime, SkillEffects[0]);
        }
	}
}
