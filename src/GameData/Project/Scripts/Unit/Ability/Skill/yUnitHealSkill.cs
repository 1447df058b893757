/*
 * A healer skill that targets the most injured friend in range. While bActiveSkill is set, Update
 * calls OnAction every SkillCheckTime seconds. OnAction stores the chosen unit in SelectedUnit and
 * enters the SKILL state, and SkillAction later heals that stored unit. If no unit qualifies, the
 * skill stays active and the check repeats.
 */
using UnityEngine;
using System.Collections.Generic;

public class yUnitHealSkill : yUnitSkill
{
	public yRangeSystem MyRange;
	public yUnitAttribute MyAtt;
	public float Heal;
    public float SkillCheckTime;
	private float CurCheckTime = 0.0f;
	private yUnitCtrl MyManager;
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
		CurCheckTime = 0.0f;

		List<GameObject> GetList = MyRange.Friendlist;
		List<yUnitAttribute> CheckList = new List<yUnitAttribute>();
		for(int i=0 ; i<GetList.Count ; i++)
		{
			if(GetList[i] != null)
			{
				CheckList.Add(GetList[i].GetComponent<yUnitAttribute>());
			}
		}
		
		SelectedUnit = null;
		// Starting at 1.0 means only units whose HP bar is shown and below full can be chosen. On
		// a tie, the first unit found is kept.
		float value = 1.0f;
		for(int i=0 ; i<CheckList.Count ; i++)
		{
			if(CheckList[i] != null && CheckList[i].MyHP != null && CheckList[i].MyHP.MySlider.gameObject.activeSelf)
			{
				if(CheckList[i].MyHP.MySlider.value < value)
				{
					value = CheckList[i].MyHP.MySlider.value;
					SelectedUnit = CheckList[i];
				}
			}
		}
		if(SelectedUnit != null)
		{
			bActiveSkill = false;
			MyManager.OnChangeState(yUnitCtrl.EnemyState.SKILL);
		}

	}
	private yUnitAttribute SelectedUnit;
	public override void SkillAction()
	{
        SOUND.Instance.OneShotSound(SkillSound, 1.0f);

        if ( SelectedUnit != null )
		{
			float Magnitude = SelectedUnit.MAXHP * Heal;
			// Sets a floor of 30 HP: MAXHP 200 with Heal 0.1 gives 20, which is raised to 30.
			if(Magnitude < 30.0f)
				Magnitude = 30.0f;
			SelectedUnit.UpDateHP(Magnitude);
		}
	}
}
