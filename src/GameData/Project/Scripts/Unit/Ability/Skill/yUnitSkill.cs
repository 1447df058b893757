/*
 * Base for unit skills. Subclass Update calls UpdateCoolTime, which arms bActiveSkill and calls
 * OnAction when CurTime reaches CoolTime.
 */
using UnityEngine;

public class yUnitSkill : MonoBehaviour
{
	public AudioClip SkillSound;
	public float CoolTime;
	private float CurTime = 0.0f;

	public bool bActiveSkill = false;
	public virtual void OnAction()
	{
	}
	public virtual void SkillAction()
	{
	}
	public virtual void OnSkillEffect()
	{

	}
	public virtual void OnRecieveDamage(float damage)
	{
	}
	void Start ()
	{
    }
	void Awake()
	{
	}
    void Update()
    {
	}

	// Cooltime 채우기, Cooltime이 다 채워진 후 CurTime 리셋은, SkillAction()에서 자체 루틴으로, 
	public void UpdateCoolTime(float delta)
	{
		// While the skill is armed, time does not build up.
		if(bActiveSkill)
			return;
		CurTime += delta;
		// With CoolTime 5 and a delta of 0.02, the skill arms after 250 calls.
		if(CurTime >= CoolTime)
		{
			bActiveSkill = true;
			OnAction();
		}
	}
	
	// 초기화
	public void OnResetCoolTime()
	{
		CurTime = 0.0f;
	}
}
