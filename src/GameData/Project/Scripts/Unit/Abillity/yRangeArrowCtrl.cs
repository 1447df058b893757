/*
 * An arrow projectile that flies toward a target transform, damages it on arrival, and can attach
 * a poison or frost debuff. Set supplies the owner, layer, damage, target and added skill that
 * OnHit uses. Each Update turns the arrow to face the target at the arrow's own height,
 * accelerates, moves forward, and calls OnHit once the target is within reach. Without a target,
 * the arrow flies straight and is destroyed after travelling MaxDistance.
 */
using UnityEngine;

public class yRangeArrowCtrl : MonoBehaviour
{
	public enum ADDEDSKILL
	{
		NONE = 0,
		VENOM,
		FROZEN,
	}

	public Transform trTarget;
	public int TargetLayer;
	float CurrentDistance;
	public float Speed = 10.0f;
	public float MaxAccel = 100.0f;
	public float MaxDistance = 100.0f;

	float Accel = 1.0f;
	public float Damage;

	public yUnitCtrl MyOwner;

	private ADDEDSKILL Addedskill;

	private yBattleEffectList Effectlist;

	public AudioClip HitSound;

	void Awake()
	{
		Effectlist = UnityEngine.Object.FindObjectOfType<yBattleEffectList>();
	}

	void Start ()
	{
    }

	public void Set(yUnitCtrl owner, int layer, float damage, Transform target, ADDEDSKILL add)
	{
		MyOwner = owner;
		TargetLayer = layer;
		Damage = damage;
		trTarget = target;
		Addedskill = add;
	}
    void Update()
    {
		if(trTarget != null)
		{
			Vector3 targetpos = trTarget.position;
			targetpos.y = transform.position.y;
			transform.rotation = Quaternion.LookRotation(targetpos - transform.position);
		}
		Vector3 mypos = transform.position;

		Vector3 pos = this.transform.position;
		Vector3 destination = trTarget != null ? trTarget.transform.position : pos + transform.forward * MaxDistance;
		float TargetDist = Vector3.Distance(pos, destination);
		if (TargetDist < 1.0f)
		{
			OnHit();
			return;
		}

		// The step grows each frame because Accel rises by MaxAccel per second, capped at
		// MaxAccel. For example, Speed 10, Accel 1 and a 0.02 s frame move the arrow 0.2 units and
		// raise Accel to 3.
		float DeltaDist = Accel * Speed * yGametime.Instance.GameTimeDelta;
		if (Accel < MaxAccel)
		{
			Accel += MaxAccel * yGametime.Instance.GameTimeDelta;
			if (Accel > MaxAccel)
			{
				Accel = MaxAccel;
			}
		}
		// When this step would overshoot, it is shortened to the remaining distance and the hit is
		// applied in this frame.
		if (trTarget != null && TargetDist <= DeltaDist)
		{
			DeltaDist = TargetDist;
			OnHit();
		}
		mypos += transform.forward * DeltaDist;
		transform.position = mypos;
		CurrentDistance += DeltaDist;
		if (CurrentDistance >= MaxDistance)
		{
			Destroy(gameObject);
		}
    }

	void OnTriggerEnter(Collider Other)
	{
		if (Other.gameObject.layer != TargetLayer)
			return;
	}

	void OnHit()
	{
		trTarget.gameObject.GetComponent<yUnitCtrl>().OnDamage(Damage, MyOwner.DamageEffect, HitSound, false);
		if (Addedskill == ADDEDSKILL.VENOM)
		{
			trTarget.GetComponent<yUnitAttribute>().AddDeBuff(yUnitAttribute.DEBUFF_TYPE.ADDICTEDPER, 1.0f, 10.0f, 1.0f, Effectlist.GetEffectResource(yBattleEffectList.BATTLEEFFECT.POISON));
		}
		else if (Addedskill == ADDEDSKILL.FROZEN)
		{
			trTarget.GetComponent<yUnitAttribute>().AddDeBuff(yUnitAttribute.DEBUFF_TYPE.FROST, 0.0f, 3.0f, MyOwner.ID, Effectlist.GetEffectResource(yBattleEffectList.BATTLEEFFECT.FROZEN));
		}
		Destroy(gameObject);
	}
}
