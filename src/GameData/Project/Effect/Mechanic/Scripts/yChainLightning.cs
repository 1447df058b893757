// The chain lightning of yMechanicSkill (on its reSkillEffect prefab): it strikes a target, then jumps on to the nearest enemy not struck yet, count times, and removes itself.
using UnityEngine;
using System.Collections.Generic;

public class yChainLightning : MonoBehaviour
{
	private const float ChainTime = 0.2f;	//time between two jumps
	private const float ChainRange = 10.0f;	//how far a jump reaches

	private yMechanicSkill MyOwner;
	private yUnitCtrl.UNITOWNER MyOwnerSide;
	private Transform LastTarget;
	private Vector3 LastPosition;
	private float Damage;
	private int RestCount;

	private float MyTime = 0;
	private bool IsSet = false;

	// Update is called once per frame
	void Update ()
	{
		if(IsSet == false)
			return;

		MyTime += yGametime.Instance.GameTimeDelta;
		if(MyTime < ChainTime)
			return;

		MyTime = 0;

		Transform next = null;
		if(RestCount > 0 && MyOwner != null)
		{
			next = GetNextTarget();
		}

		if(next == null)
		{
			IsSet = false;
			Destroy(gameObject);
			return;
		}

		RestCount--;
		Strike(LastTarget, next);
	}

	public void Set(yMechanicSkill owner, Transform from, Transform to, float damage, int count)
	{
		MyOwner = owner;
		MyOwnerSide = owner.GetComponent<yUnitCtrl>().MyOwner;
		Damage = damage;
		RestCount = count;
		MyTime = 0;
		IsSet = true;

		Strike(from, to);
	}

	void Strike(Transform from, Transform to)
	{
		LastTarget = to;
		LastPosition = to.position;

		transform.position = LastPosition;
		if(from != null && from.position != LastPosition)
		{
			transform.rotation = Quaternion.LookRotation(LastPosition - from.position);
		}

		yUnitCtrl target = to.GetComponent<yUnitCtrl>();
		if(target != null && yGameUtil.Instance.IsTargetLive(to.gameObject))
		{
			target.OnDamage(Damage, null, null, false);
		}
	}

	//the nearest live enemy within reach of the last strike that the owner has not struck yet
	Transform GetNextTarget()
	{
		yPlayMain playMain = FindObjectOfType<yPlayMain>();
		if(playMain == null)
			return null;

		List<GameObject> enemyList = (MyOwnerSide == yUnitCtrl.UNITOWNER.PLAYER) ? playMain.EnemyList : playMain.ArmyList;

		List<GameObject> candidates = new List<GameObject>();
		for(int i = 0; i < enemyList.Count; i++)
		{
			if(!yGameUtil.Instance.IsTargetLive(enemyList[i]))
				continue;

			if(Vector3.Distance(LastPosition, enemyList[i].transform.position) <= ChainRange)
			{
				candidates.Add(enemyList[i]);
			}
		}

		candidates.Sort((a, b) => Vector3.Distance(LastPosition, a.transform.position).CompareTo(Vector3.Distance(LastPosition, b.transform.position)));

		for(int i = 0; i < candidates.Count; i++)
		{
			if(MyOwner.Addable(candidates[i].transform))
			{
				return candidates[i].transform;
			}
		}

		return null;
	}
}
