// A delayed spell hit on a battle unit (added to it at run time): after its delay in game time it deals its damage through the unit's own OnDamage, or runs its effect, then removes itself.
using UnityEngine;

public class yDelayDamage : MonoBehaviour
{
	private yUnitAttribute Target;
	private float Damage;
	private MyDelegate DelayEffect;

	private float DelayTime;
	private float MyTime = 0;
	private bool IsSet = false;

	// Update is called once per frame
	void Update ()
	{
		if(IsSet == false)
			return;

		// Game time is used, so pausing stalls the delay.
		MyTime += yGametime.Instance.GameTimeDelta;
		if(MyTime < DelayTime)
			return;

		// Cleared first so it fires only once.
		IsSet = false;

		if(Target != null)
		{
			Target.OnDamage(Damage);	//OnDamage itself skips a unit that no longer fights
		}

		// The effect runs only while the unit it is attached to is alive.
		if(DelayEffect != null && yGameUtil.Instance.IsTargetLive(gameObject))
		{
			DelayEffect();
		}

		// Removes only this component, not the unit.
		Destroy(this);
	}

	public void SetDelayDamage(yUnitAttribute target, float delay, float damage)
	{
		Target = target;
		Damage = damage;
		DelayTime = delay;
		MyTime = 0;
		IsSet = true;
	}

	public void SetDelayEffect(float delay, MyDelegate effect)
	{
		DelayEffect = effect;
		DelayTime = delay;
		MyTime = 0;
		IsSet = true;
	}
}
