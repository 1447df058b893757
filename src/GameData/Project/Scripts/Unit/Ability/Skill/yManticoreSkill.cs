/*
 * A Manticore active skill that poisons the living targets in range. Update advances the cooldown
 * unless the unit is stunned. While bActiveSkill is set, Update calls OnAction each SkillCheckTime
 * seconds, and OnAction enters the SKILL state without checking any target. SkillAction first lets
 * an enemy yCrapPassive cancel the cast, then adds an ADDICTEDPER debuff with Damage, Keeptime,
 * Ticktime and the poison effect to each live unit in Targetlist.
 */
using UnityEngine;

public class yManticoreSkill : yUnitSkill
{
	public yRangeSystem MyRange;
	private yUnitCtrl MyManager;
	private yUnitAttribute MyAtt;
    public float SkillCheckTime = 0.5f;
	private float CurCheckTime;
	public float Damage;
	public float Keeptime;
	public float Ticktime;
	public GameObject SkillEffect;

	private yBattleEffectList Effectlist;
	void Start ()
	{
	}

	void Awake()
	{
		MyRange = gameObject.GetComponent<yRangeSystem>();
		MyManager = GetComponent<yUnitCtrl>();
		MyManager.MySkill = this;
		MyAtt = gameObject.GetComponent<yUnitAttribute>();
		Effectlist = UnityEngine.Object.FindObjectOfType<yBattleEffectList>();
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
		yCrapPassive[] crapPassives = FindObjectsOfType<yCrapPassive>();
		for(int i = 0; i < crapPassives.Length; i++)
		{
			// Only living passives that belong to another owner can cancel. The first one whose
			// SpellBreak returns true ends the cast, with no debuff applied and no cooldown reset
			// in this method.
			if(yGameUtil.Instance.IsTargetLive(crapPassives[i].gameObject) && MyManager.MyOwner != crapPassives[i].Manager.MyOwner)
			{
				if(crapPassives[i].SpellBreak())
					return;
			}
		}

		GameObject[] TargetList = MyRange.Targetlist.ToArray();
		for(int i = 0; i < TargetList.Length; i++)
		{
			if (yGameUtil.Instance.IsTargetLive(TargetList[i]))
			{
				yUnitAttribute TempAtt = TargetList[i].GetComponent<yUnitAttribute>();
				TempAtt.AddDeBuff(yUnitAttribute.DEBUFF_TYPE.ADDICTEDPER, Damage, Keeptime, Ticktime, Effectlist.GetEffectResource(yBattleEffectList.BATTLEEFFECT.POISON));
			}
		}
	}
}
