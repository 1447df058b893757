/*
 * Runs a thunderbolt spell as a timed state machine that starts when SetOwner is called. Each
 * Update adds game time to MyTime and advances APPEARANCE, INAPPEARANCE, ACTION and DISAPPEARANCE
 * two seconds apart. Entering ACTION strikes every living unit on the opposing side. Entering
 * DISAPPEARANCE fires the unit's OnDead event.
 */
using UnityEngine;
using System.Collections.Generic;
public class yThunderbolt : ySpell
{
	private const float AppearanceTime = 2.0f; //등장시간
	private const float InAppearanceTime = 2.0f; // 잠시후에
	private const float ActionTime = 2.0f; // 잠시후에
	/// <summary>
	/// Stays WAIT, and Update does nothing, until SetOwner moves it to APPEARANCE.
	/// </summary>
	public STATE CurrentState = STATE.WAIT;

	private float MyTime = 0;
	/// <summary>
	/// Stun length in seconds given to each struck target; KeepTimeCalc adds a rank bonus to it.
	/// </summary>
	public float Keeptime = 10.0f; //지속시간

	private yUnitCtrl MyCtrl;

	public enum STATE
	{
		WAIT = 0,
		APPEARANCE,
		INAPPEARANCE,
		ACTION,
		DISAPPEARANCE,
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(CurrentState == STATE.APPEARANCE)
		{
			MyTime+=yGametime.Instance.GameTimeDelta;			
			if(MyTime>=AppearanceTime)
			{
				// MyTime is reset to zero rather than reduced, so time beyond the two seconds is
				// dropped at each step.
				MyTime = 0;
				CurrentState = STATE.INAPPEARANCE;
			}
		}
		else if(CurrentState == STATE.INAPPEARANCE)
		{
			MyTime += yGametime.Instance.GameTimeDelta;
			if(MyTime >= InAppearanceTime)
			{
				MyTime = 0;
				CurrentState = STATE.ACTION;
				// Called once, on the frame the state switches, so the strike happens only once.
				OnAction();
			}
		}
		else if(CurrentState == STATE.ACTION)
		{
			MyTime+=yGametime.Instance.GameTimeDelta;
			if(MyTime>=ActionTime)
			{
				MyTime = 0;
				CurrentState = STATE.DISAPPEARANCE;
				// Invoked once, because the state leaves ACTION first and DISAPPEARANCE has no
				// handler.
				GetComponent<yUnitAttribute>().OnDead.Invoke();
			}
		}
		else if(CurrentState == STATE.DISAPPEARANCE)
		{
		}
	}

	/// <summary>
	/// Starts the sequence; the side the spell belongs to decides which list OnAction strikes.
	/// </summary>
	public override void SetOwner(yUnitCtrl.UNITOWNER owner)
	{
		MyOwner = owner;
		CurrentState = STATE.APPEARANCE;

		MyCtrl = GetComponent<yUnitCtrl>();

		OnAppearance();
	}

	void OnAppearance()
	{
		// resourceEffects needs at least three entries (0 appear, 1 hit, 2 stun) and SoundList at
		// least two.
		GameObject Effect = Instantiate(resourceEffects[0]);
		Effect.transform.parent = transform;
		Effect.transform.localPosition = Vector3.zero;
		Effect.transform.localScale = Vector3.one;

		SOUND.Instance.OneShotSound(SoundList[0], 1.0f);
	}

	void OnAction()
	{
		yPlayMain playMain = FindObjectOfType<yPlayMain>();

		List<GameObject> TargetList = new List<GameObject>();
		// Player spells strike PlayMain's EnemyList, monster spells strike its ArmyList; any other
		// owner leaves the list empty.
		if(MyOwner == yUnitCtrl.UNITOWNER.PLAYER)
			TargetList = playMain.EnemyList;
		else if(MyOwner == yUnitCtrl.UNITOWNER.MONSTER)
			TargetList = playMain.ArmyList;
		
		int i = 0;
		// The index only advances when an entry stays, because Remove shifts the next entry into
		// the current slot.
		while (i < TargetList.Count)
		{
			if(yGameUtil.Instance.IsTargetLive(TargetList[i]) == false)
			{
				TargetList.Remove(TargetList[i]);
			}
			else
			{
				i++;
			}
		}
		
		for(i = 0; i < TargetList.Count; i++)
		{
			yUnitAttribute _targetattr = TargetList[i].GetComponent<yUnitAttribute>();
			
			yDelayDamage delay = TargetList[i].AddComponent<yDelayDamage>();
			// After the delay of 3, the stun debuff lasting Keeptime is applied and the hit sound
			// plays.
			delay.SetDelayEffect(3, delegate
			                     {
				                    _targetattr.AddDeBuff(yUnitAttribute.DEBUFF_TYPE.STURN, 0, Keeptime, 0, resourceEffects[2]);
									SOUND.Instance.OneShotSound(SoundList[1], 1.0f);
			});
			
			GameObject Effect = Instantiate(resourceEffects[1]);
			Effect.transform.parent = TargetList[i].transform;
			Effect.transform.localScale = Vector3.one;
			Effect.transform.position = TargetList[i].transform.position;
		}
	}

	public void KeepTimeCalc(string rank, int lv)
	{
        #region RANK BONUS
		// Adds level times a per-rank rate. For example, rank "A" at level 4 gives 10 + 4 × 0.225
		// = 10.9 seconds. Unknown ranks add nothing, and each call adds again to the current
		// value.
		switch(rank)
		{
            case "M": Keeptime += lv * 0.200f;  break;
            case "D": Keeptime += lv * 0.150f;  break;
            case "C": Keeptime += lv * 0.175f;  break;
            case "B": Keeptime += lv * 0.200f;  break;
            case "A": Keeptime += lv * 0.225f;  break;
            case "S": Keeptime += lv * 0.250f;  break;
            case "SS": Keeptime += lv * 0.275f; break;
            case "SSS": Keeptime += lv * 0.300f;break;
		}

        #endregion
	}
}
