/*
 * Pairs this unit with one unpaired yBraveBrotherTankerSkill unit owned by the same player, and
 * halves this unit's attack delay while the pair lasts. When either side is destroyed, it calls
 * the other's FindBrother. The survivor then either finds a new partner or falls back to its base
 * delay.
 */
using UnityEngine;

public class yBraveBrotherDealerSkill : MonoBehaviour
{
	bool bActive = false;
	public yBraveBrotherTankerSkill MyBrother;

	float OrgAttackSpeed = 0.0f;
	void Start ()
	{
		FindBrother();
	}

	void OnDestroy()
	{
		if (MyBrother == null)
			return;

		MyBrother.FindBrother();
	}

	public void FindBrother()
	{
		yPlayMain TempPM = UnityEngine.Object.FindObjectOfType<yPlayMain>();
		yUnitCtrl TempManager = gameObject.GetComponent<yUnitCtrl>();
		// The first recorded delay is kept as the base, so pairing again halves from the original
		// value instead of compounding: 1.0 becomes 0.5 each time.
		if (OrgAttackSpeed == 0.0f)
			OrgAttackSpeed = TempManager.fMyAttackDelay;

		GameObject[] tempFriends;
		tempFriends = TempPM.GetFriendList(TempManager.MyOwner);
		for(int i=0 ; i<tempFriends.Length ; i++)
		{
			MyBrother = tempFriends[i].GetComponent<yBraveBrotherTankerSkill>();
			if (MyBrother != null && MyBrother.MyBrother == null)
			{
				MyBrother.OnActive(true, this);
				OnActive(true);
				return;
			}
			MyBrother = null;
		}
		OnActive(false);
	}

	public void OnActive(bool act, yBraveBrotherTankerSkill bbt = null)
	{
		if(bbt != null)
			MyBrother = bbt;
		bActive = act;
		yUnitCtrl TempManager = gameObject.GetComponent<yUnitCtrl>();
		if(bActive)
		{
			if (OrgAttackSpeed == 0.0f)
				OrgAttackSpeed = TempManager.fMyAttackDelay;
			TempManager.fMyAttackDelay = (OrgAttackSpeed * 0.5f);
		}
		else
		{
			TempManager.fMyAttackDelay = OrgAttackSpeed;
			MyBrother = null;
		}
	}

	
	void Update ()
	{
	}
}
