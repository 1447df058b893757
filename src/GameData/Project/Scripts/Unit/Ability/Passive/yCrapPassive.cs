/*
 * Each SpellBreak uses one of MagicEatCount charges and returns true. The last charge triggers
 * OnDeathEffect, and later calls return false.
 */
using UnityEngine;

public class yCrapPassive : yUnitPassive
{
	public yUnitCtrl Manager;
	public int MagicEatCount = 3;

	void Awake()
	{
		Manager = GetComponent<yUnitCtrl>();
	}
	void Start ()
	{
    }

    void Update()
    {
	}

	public bool SpellBreak()
	{
		if(MagicEatCount == 0)
		{
			return false;
		}
		MagicEatCount--;
		if(MagicEatCount == 0)
		{
			Manager.OnDeathEffect();
		}
		return true;
	}

}
