/*
 * Registers itself as the unit's skill. Each OnRecieveDamage call adds damage × ReflectValue to
 * instance AP, so 40 damage at 0.5 adds 20.
 */
using UnityEngine;

public class yUnitRevengeSkill : yUnitSkill
{
	public yUnitAttribute Attribute;
	public float ReflectValue = 0.5f;
	public yUnitAttribute MyAtt;
	private yUnitCtrl MyManager;

	void Awake()
	{
		MyAtt = gameObject.GetComponent<yUnitAttribute>();
		MyManager = GetComponent<yUnitCtrl>();
		MyManager.MySkill = this;
	}
	void Start ()
	{
    }

    void Update()
    {
	}

	public override void OnRecieveDamage(float damage)
	{
		MyAtt.SumInstanceAP(damage * ReflectValue);
	}

}
