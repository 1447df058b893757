/*
 * A Warlock skill that puts the DETHMARK debuff on the current target. Update advances the
 * cooldown unless the unit is stunned. While bActiveSkill is set, Update calls OnAction every
 * SkillCheckTime seconds, and OnAction enters the SKILL state once the target is alive.
 * SkillAction applies DETHMARK for KeepTime with SkillEffects[1] as its effect, and OnSkillEffect
 * shows SkillEffects[0] on the caster for 2 seconds.
 */
using UnityEngine;

public class yWarlockSill : yUnitSkill
{
	public GameObject[] SkillEffects;

	private yUnitCtrl MyManager;
	private yUnitAttribute MyAtt;
	public float KeepTime = 30.0f;
    public float SkillCheckTime = 0.5f;
	private float CurCheckTime;
	void Start ()
	{
		
    }

	void Awake()
	{
		MyManager = GetComponent<yUnitCtrl>();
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
		if (yGameUtil.Instance.IsTargetLive(MyManager.MyTarget))
		{
			bActiveSkill = false;
			MyManager.OnChangeState(yUnitCtrl.EnemyState.SKILL);
		}
	}

	public override void SkillAction()
	{
		// Warlock 스킬 처럼 마법진이 활성화 있다면 마법 무효화
		yCrapPassive[] crapPassives = FindObjectsOfType<yCrapPassive>();
		for(int i = 0; i < crapPassives.Length; i++)
		{
			if(yGameUtil.Instance.IsTargetLive(crapPassives[i].gameObject) && MyManager.MyOwner != crapPassives[i].Manager.MyOwner)
			{
				// A block by an enemy yCrapPassive still spends the cooldown.
				if(crapPassives[i].SpellBreak())
				{
                    OnResetCoolTime();
					return;
				}
			}
		}

		// The cooldown restarts only when AddDeBuff reports success; a failed apply leaves it
		// unchanged.
		if(MyManager.MyTarget.GetComponent<yUnitAttribute>().AddDeBuff(yUnitAttribute.DEBUFF_TYPE.DETHMARK, 0.0f, KeepTime, 0.0f, SkillEffects[1]))
		{
			OnResetCoolTime();
		}
	}

	public override void OnSkillEffect()
	{
		GameObject tempHeart = Instantiate(SkillEffects[0]);
		tempHeart.transform.parent = transform;
		tempHeart.transform.localPosition = Vector3.zero;
		tempHeart.AddComponent<yAutoDestroy>().DestroyTime = 2.0f;
	}

}
