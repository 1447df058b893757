/*
 * Wizard unit skill. While bActiveSkill is set, every SkillCheckTime it checks whether the
 * controller's target lives and, if so, puts the controller into SKILL state. SkillAction then
 * applies a FROSTNOVA debuff to that target unless an opposing passive breaks the spell.
 */
using UnityEngine;

public class yWizardSkill : yUnitSkill {

    public GameObject[] SkillEffects;
    private yUnitCtrl MyManager;
    private yUnitAttribute MyAtt;
    public float Damage;
    public float Size = 5;
    public float KeepTime = 3;
    public float SkillCheckTime = 0.5f;
    private float CurCheckTime = 0;
    
	// Use this for initialization
	void Start () {
	
	}
	
	void Awake()
	{
        MyManager = GetComponent<yUnitCtrl>();
        // Registers itself as the unit controller's skill.
        MyManager.MySkill = this;

        MyAtt = gameObject.GetComponent<yUnitAttribute>();
	}

	void Update () {
        // Cooldown does not run while the unit has the STURN debuff.
        if (!MyAtt.CheckState(yUnitAttribute.DEBUFF_TYPE.STURN))
        {
            UpdateCoolTime(yGametime.Instance.GameTimeDelta);
        }

        if (bActiveSkill)
        {
            CurCheckTime += yGametime.Instance.GameTimeDelta;
            if (CurCheckTime >= SkillCheckTime)
            {
                CurCheckTime = 0;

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

    public override void SkillAction() {
        yCrapPassive[] passive = FindObjectsOfType<yCrapPassive>();
        for (int i = 0; i < passive.Length; i++)
        { 			
		
            // SpellBreak is called only for living passives of another owner, and the first one
            // returning true cancels the whole skill.
            if (yGameUtil.Instance.IsTargetLive(passive[i].gameObject)
                 && MyManager.MyOwner != passive[i].Manager.MyOwner
                && passive[i].SpellBreak())
            {
                return;
            }
        }
        MyManager.MyTarget.GetComponent<yUnitAttribute>().AddGlobalDeBuff(yUnitAttribute.DEBUFF_TYPE.FROSTNOVA, Damage, KeepTime, 0, Size, SkillEffects[1]);
    }

    public override void OnSkillEffect()
    {
        GameObject Eff = Instantiate(SkillEffects[0]) as GameObject;
        Eff.transform.parent = transform;
        Eff.transform.localPosition = Vector3.zero;
        // The cast effect is removed through yAutoDestroy with a DestroyTime of 2.
        yAutoDestroy Des = Eff.AddComponent<yAutoDestroy>();
        Des.DestroyTime = 2;
    }
}
