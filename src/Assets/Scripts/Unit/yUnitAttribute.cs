/*
 * Holds a unit's combat stats and timed status effects, and turns incoming damage and heals into
 * HP changes, HP-bar updates and floating numbers. Awake finds the cameras, the number container,
 * the effect list and the sibling yUnitCtrl, and can build an HP bar. SetAttribute relies on that
 * controller: it fills in the base stats and applies the owner's treasure bonuses. Each Update
 * counts buffs and debuffs down by game time and ticks poison damage through OnDamage. When a
 * debuff expires, ClearDebuff undoes its movement or speed change. OnDamage and ImmediateDead both
 * set HP to zero and invoke OnDead.
 */
using UnityEngine;
using System.Collections.Generic;

public class yUnitAttribute : MonoBehaviour
{
	/// <summary>
	/// Timed stat bonus whose keeptime is counted down in Update; the entry is dropped once
	/// keeptime reaches zero or below.
	/// </summary>
	private class BUFF {
		public yUnitAttribute.BUFF_TYPE bufftype;
		public float value;

		public float keeptime;
		public float TickTime;
		public float CurrentTickTime;
	}
	
	/// <summary>
	/// Timed status effect. For ADDICTED, value is flat damage per tick; for ADDICTEDPER it is a
	/// percent of max HP per tick. For other types, value only decides whether a reapplication
	/// replaces the entry. ctrlscript is the attached visual's timer, kept in step with keeptime.
	/// </summary>
	private class DEBUFF {
		public yUnitAttribute.DEBUFF_TYPE type;
		public float value;
		
		public float keeptime;
		
		public float TickTime;
		public float CurrentTickTime;
		
		public yAutoDestroy ctrlscript;
	}

    public int Level = 1;
    public int Cost = 1;
	public float HP;
	public int UnitCode;

    /// <summary>
    /// Max HP, set in Start and again in SetAttribute; it is the divisor for the bar fraction, the
    /// base for percent poison and the cap for heals.
    /// </summary>
    float TotalHP;
	
    float EqTotalHP;
	public float SP;
    public float EqSP;
	public float AP;
    public float EqAP;
	public float DP;
    public float EqDP;
	
	public float STR;
	public float EqSTR;

	public float DEX;
	public float EqDEX;

	public float INTEL;
	public float EqINTEL;
	
	public float SPD;
	public int Booty;
	public float Defense;
	
	public Camera MainCamera;
	public Camera UiCarmera;
	
	public float BarHeight = .11f;
	//체력바관련
	public bool bShowHP = false;
	public yUiPosition MyHP;

	public MyDelegate OnDead = null;

	public enum BUFF_TYPE {
		NONE,
		APUP, // 공격력 증가
	}

	public enum DEBUFF_TYPE {
		NONE,
		DETHMARK, // 즉사
		FROSTNOVA, // 기절 뎀지 입음
		ADDICTED, // 중독
		ADDICTEDPER, // 중독(%)
		STURN, // 기절
		FROST, // 빙결(공격속도, 이동속도 변경)
	}
	
	private enum EFFECTPOS {
		HIGH,
		MIDDLE,
		LOW,
		GROUND,
	}

	public bool ShowDamageNumber = true;
	
	public bool Show = false;

    public TreasureAbilty MyTreasure = new TreasureAbilty();
    List<DEBUFF> MyDebuffList = new List<DEBUFF>();
	List<BUFF> MyBufflist = new List<BUFF>();

    public Dictionary<TREASURE, int> Treasure = new Dictionary<TREASURE, int>();

    Transform NumbersTr;
    yUnitCtrl MyManager;

    yBattleEffectList MyEffectManager;

    /// <summary>
    /// One-shot attack bonus that SumInstanceAP builds up and the next GetDamage uses and resets.
    /// </summary>
    float InstantAP = 0f;

    /// <summary>
    /// Returns 0 at zero HP, so a unit whose TotalHP is also 0 reads 0 instead of dividing 0 by 0.
    /// Example: HP 30 with TotalHP 120 gives 0.25.
    /// </summary>
    public float PerHP
    {
        get
        {
            if (HP == 0) return 0;
            return HP / TotalHP;
        }
    }

    public float MAXHP
    {
        get
        {
            return TotalHP;
        }
    }

	/// <summary>
	/// Start runs after Awake and makes the current HP the cap for units that never call
	/// SetAttribute.
	/// </summary>
	void Start()
	{
        TotalHP = HP;
	}

	
	void Awake()
	{
        // Looks the cameras and number container up by exact object name; if one is missing, the
        // component access throws.
        MainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        UiCarmera = GameObject.Find("Camera").GetComponent<Camera>();

        NumbersTr = GameObject.Find("Numbers").transform;
		
		// bShowHP is read here in Awake, so it must already be set on the prefab. The bar stays
		// hidden until Show is true or the unit takes its first hit.
		if(bShowHP)
		{
            GameObject NewBar = Instantiate(Resources.Load("UI/HP_Bar")) as GameObject;
            NewBar.transform.parent = GameObject.Find("UIBars").transform;
            NewBar.transform.localScale = Vector3.one;
            MyHP = NewBar.GetComponent<yUiPosition>();
			MyHP.ModifyHeight = BarHeight;
			NewBar.SetActive(Show);
		}

        MyEffectManager = FindObjectOfType(typeof(yBattleEffectList)) as yBattleEffectList;
        MyManager = this.GetComponent<yUnitCtrl>();
	}

    /// <summary>
    /// Needs MyManager from Awake. Speeds are pushed to the controller, then AP is scaled by the
    /// treasure matching the attack type, and HP by KINGSCROWN. Example: melee AP 50 with a
    /// KINGBLADE bonus of 0.2 becomes 60.
    /// </summary>
    public void SetAttribute(int code, float attackspeed, float movespeed, float healthpoint, float attackpoint, int lv, int usecost)
    {
        UnitCode = code;

        if (MyHP != null) MyHP.SetOwner(MyManager.MyOwner);
        
		SP = attackspeed;
		SPD = movespeed;

        MyManager.SetAttackSpeed(attackspeed);
        MyManager.SetMoveSpeed(movespeed);

		HP = healthpoint;
		AP = attackpoint;
        Level = lv;
        Cost = usecost;

        Debug.Log(">>>>>>> " + MyManager.MyOwner + ", " + HP);

        // 유물보너스 패치
        MyTreasure.Set(MyManager.MyOwner);

        if (MyManager.MyAttackType == yUnitCtrl.ATTACKTYPE.MELEE)
        {
            AP += AP * MyTreasure.GetValue(TREASURE.KINGBLADE);
        }
        else if (MyManager.MyAttackType == yUnitCtrl.ATTACKTYPE.RANGE)
        {
            AP += AP * MyTreasure.GetValue(TREASURE.GODSARROW);
        }
        else if (MyManager.MyAttackType == yUnitCtrl.ATTACKTYPE.CANNON)
        {
            // Cannon units read the same treasure as ranged units.
            AP += AP * MyTreasure.GetValue(TREASURE.GODSARROW);
        }
        else if (MyManager.MyAttackType == yUnitCtrl.ATTACKTYPE.MAGIC)
        {
            AP += AP * MyTreasure.GetValue(TREASURE.HOLYSTAFF);
        }

        // The chained assignment gives HP the crown bonus and copies the result into TotalHP, so
        // the unit starts full. Example: HP 200 with a bonus of 0.1 gives 220 for both.
        TotalHP = HP += HP * MyTreasure.GetValue(TREASURE.KINGSCROWN);

        Debug.Log(">>>>>>> " + MyManager.MyOwner + ", " + HP);
    }
	

	/// <summary>
	/// The bar is parented under UIBars, not under this unit, so it has to be destroyed here.
	/// </summary>
	void OnDestroy()
	{
		if(MyHP != null) Destroy(MyHP.gameObject);
	}
	
	void Update()
	{
		if(bShowHP)
		{
			TransformUI();
		}

		// The index only advances when nothing is removed, because Remove shifts the later entries
		// down.
		for(int i = 0; i < MyBufflist.Count;)
		{
			MyBufflist[i].keeptime -= yGametime.Instance.GameTimeDelta;

			if(MyBufflist[i].keeptime <= 0)
			{
				MyBufflist.Remove(MyBufflist[i]);
			}
			else i++;
		}
		
		for(int i = 0; i < MyDebuffList.Count;)
		{
			// Game time piles up in CurrentTickTime; when it reaches TickTime it resets to 0 and
			// deals value, and any overshoot is dropped. Example: TickTime 1, value 5 and keeptime
			// 3 deal about three hits of 5.
			if(MyDebuffList[i].type == DEBUFF_TYPE.ADDICTED)
			{
				MyDebuffList[i].CurrentTickTime += yGametime.Instance.GameTimeDelta;

				if(MyDebuffList[i].CurrentTickTime >= MyDebuffList[i].TickTime)
				{
					MyDebuffList[i].CurrentTickTime = 0;
					OnDamage(MyDebuffList[i].value);
				}
			}
			else if(MyDebuffList[i].type == DEBUFF_TYPE.ADDICTEDPER)
			{
                MyDebuffList[i].CurrentTickTime += yGametime.Instance.GameTimeDelta;

                if (MyDebuffList[i].CurrentTickTime >= MyDebuffList[i].TickTime)
                {
                    MyDebuffList[i].CurrentTickTime = 0;
                    // Example: value 10 against a TotalHP of 500 deals 50 per tick.
                    OnDamage(TotalHP * (MyDebuffList[i].value / 100f));
                }
			}

            // keeptime drops after the tick check, so a last tick can land in the same frame the
            // debuff expires.
            MyDebuffList[i].keeptime -= yGametime.Instance.GameTimeDelta;
			
			if(MyDebuffList[i].keeptime <= 0)
			{
				// Side effects are undone and the visual removed before the entry leaves the list.
				ClearDebuff(MyDebuffList[i]);
				MyDebuffList.Remove(MyDebuffList[i]);
			}
			else i++;
		}
	}
	
	void TransformUI()
	{
		if(MainCamera != null)
		{
			if(MyHP != null) MyHP.SetPosition(MainCamera.WorldToScreenPoint(this.transform.position));
		}
	}

	/// <summary>
	/// AddBuff keeps at most one entry per type, so the first match is the only one; returns 0 when
	/// there is none.
	/// </summary>
	float GetBuffValue(BUFF_TYPE type)
	{
        for (int i = 0; i < MyBufflist.Count; i++)
		{
			if(MyBufflist[i].bufftype == type)
			{
				return MyBufflist[i].value;
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// APUP is a fraction of base AP. Example: AP 100, APUP 0.3, EqAP 10 and InstantAP 5 give 145.
	/// Because the call resets InstantAP, call it once per attack.
	/// </summary>
	public float GetDamage()
	{
		float buffap = AP * GetBuffValue(BUFF_TYPE.APUP);
		float Result = AP + EqAP + InstantAP + buffap;
		InstantAP = 0f;

		return Result;
	}
	
	/// <summary>
	/// Heals are capped at TotalHP. A heal number appears for any v, but the heal effect only when
	/// v is positive.
	/// </summary>
	public void UpDateHP(float v)
	{
		HP += v;
		
		if(HP > TotalHP) HP = TotalHP;
		
		if(MyHP != null) MyHP.ChangeValue(HP / TotalHP);
		
		CreateHealNumber((int)v);
		
		if(v > 0f)
		{
			MyManager.OnCreateEffect(MyEffectManager.GetEffectResource(yBattleEffectList.BATTLEEFFECT.HEAL));
		}
	}
	
	/// <summary>
	/// Exits early when yGameUtil reports the unit as not live. Otherwise the skill is told first,
	/// the bar shows on the first hit, then HP drops. At zero or below, HP is clamped, the bar
	/// destroyed and OnDead invoked. The damage number still appears on the killing blow.
	/// </summary>
	public void OnDamage(float Damage)
	{
		if(!yGameUtil.Instance.IsTargetLive(this.gameObject)) return;
		
		if(MyManager.MySkill != null) MyManager.MySkill.OnRecieveDamage(Damage);
		
		if(this.Show == false && MyHP != null)
		{
			this.Show = true;
			this.MyHP.gameObject.SetActive(Show);
		}
		
		HP -= Damage;
		
		if(HP <= 0)
		{
			if(MyHP != null) MyHP.ChangeValue(0f);
			HP = 0f;
			
			if(MyHP != null) Destroy(MyHP.gameObject);
			
			OnDead();
		}
		else
		{
			if(MyHP != null) MyHP.ChangeValue(HP / TotalHP);
		}
		
		if(ShowDamageNumber)
		{
			CreateDamageNumber((int)Damage);
		}
	}

	/// <summary>
	/// Same death path as OnDamage, but without the liveness check, the skill notice or a damage
	/// number.
	/// </summary>
	public void ImmediateDead()
	{
		if(MyHP != null) MyHP.ChangeValue(0f);
		HP = 0f;

		if(MyHP != null) Destroy(MyHP.gameObject);

		OnDead();
	}
	
	void CreateDamageNumber(int Damage)
	{
        GameObject ani = Instantiate(Resources.Load("UI/Number")) as GameObject;
		ani.name = "Number" + Damage.ToString();
		ani.transform.parent = NumbersTr;
		ani.transform.localScale = new Vector3(.5f, .5f, 1f);
		ani.GetComponent<yUINumber>().OnCreateNumber(Damage, Color.red);
		// Projects the unit through the main camera into the UI camera's space. z is zeroed to
		// stay on the UI plane, and y is raised .1 above where heal numbers appear.
		Vector3 s = UiCarmera.ScreenToWorldPoint(MainCamera.WorldToScreenPoint(this.transform.position));
		s.z = 0;
		s.y += .1f;
		ani.transform.position = s;

		yDamageNumberAction dn = ani.AddComponent<yDamageNumberAction>();
		dn.Init(1f);
	}

	void CreateHealNumber(int heal)
	{
        GameObject ani = Instantiate(Resources.Load("UI/Number")) as GameObject;
		ani.name = "Number" + heal.ToString();
		ani.transform.parent = NumbersTr;
		ani.transform.localScale = new Vector3(.5f, .5f, 1f);
		ani.GetComponent<yUINumber>().OnCreateNumber(heal, Color.green);
		Vector3 s = UiCarmera.ScreenToWorldPoint(MainCamera.WorldToScreenPoint(this.transform.position));
		s.z = 0;
		ani.transform.position = s;
		
		yHealNumberAction dn = ani.AddComponent<yHealNumberAction>();
		dn.Init(1f);
	}
	
	/// <summary>
	/// Bonuses add up until the next GetDamage.
	/// </summary>
	public void SumInstanceAP(float ia)
	{
		InstantAP += ia;
	}

	/// <summary>
	/// One entry per type: an equal or larger value replaces the old one and refreshes its
	/// duration, and a smaller value is ignored. The effect is only spawned for a new entry.
	/// Example: with APUP 0.2 active, adding 0.1 does nothing.
	/// </summary>
	public void AddBuff(BUFF_TYPE type, float value, float keeptime, GameObject effect = null)
	{
		for(int i = 0; i < MyBufflist.Count; i++)
		{
			if(MyBufflist[i].bufftype == type)
			{
				if(value >= MyBufflist[i].value)
				{
					MyBufflist[i].value = value;
					MyBufflist[i].keeptime = keeptime;
				}

				return;
			}
		}

		if(effect != null)
		{
			CreateEffect(EFFECTPOS.GROUND, effect, 3f);
		}

		BUFF Buff = new BUFF();
		Buff.bufftype = type;
		Buff.value = value;
		Buff.keeptime = keeptime;
		
		MyBufflist.Add(Buff);
	}
	
	/// <summary>
	/// Applies the debuff to this unit, then to every live unit in the controller's Friendlist
	/// within size distance.
	/// </summary>
	public void AddGlobalDeBuff(DEBUFF_TYPE type, float value, float keeptime, float ticktime, float size, GameObject effect = null)
	{
		AddDeBuff(type, value, keeptime, ticktime, effect);
		
		GameObject[] friends = MyManager.RANGESYSTEM.Friendlist.ToArray();
		for (int i = 0; i < friends.Length; i++)
		{
			if(!yGameUtil.Instance.IsTargetLive(friends[i])) continue;
			
			float d = Vector3.Distance(transform.position, friends[i].transform.position);
			
			if(d <= size)
			{
				friends[i].GetComponent<yUnitAttribute>().AddDeBuff(type, value, keeptime, ticktime, effect);
			}
		}
	}

	/// <summary>
	/// Returns true when the type was already present and false when a new entry is added. A second
	/// DETHMARK kills at once. Reapplied poison, stun or frost refreshes on an equal or larger
	/// value and creates a visual if none exists. A reapplied FROSTNOVA deals its damage again
	/// whatever the value.
	/// </summary>
	public bool AddDeBuff(DEBUFF_TYPE type, float value, float keeptime, float ticktime, GameObject effect = null)
	{
		for(int i = 0; i < MyDebuffList.Count; i++)
		{
			if(MyDebuffList[i].type == type)
			{
				if(type == DEBUFF_TYPE.DETHMARK)
				{
					if(MyDebuffList[i].ctrlscript != null) MyDebuffList[i].ctrlscript.DestroyTime = 0;
					ImmediateDead(); 
				}
				else if(type == DEBUFF_TYPE.ADDICTED ||
                    type == DEBUFF_TYPE.STURN ||
                    type == DEBUFF_TYPE.FROST ||
                    type == DEBUFF_TYPE.ADDICTEDPER)
				{
					if(value >= MyDebuffList[i].value)
					{
						MyDebuffList[i].value = value;
						MyDebuffList[i].keeptime = keeptime;
						
						if(MyDebuffList[i].ctrlscript != null) MyDebuffList[i].ctrlscript.DestroyTime = keeptime;
						else MyDebuffList[i].ctrlscript = CreateEffect(EFFECTPOS.HIGH, effect, keeptime);
					}
				}
				else
				{
					if(type == DEBUFF_TYPE.FROSTNOVA)
					{
						OnDamage(value);
					}

					if(value >= MyDebuffList[i].value)
					{
						MyDebuffList[i].value = value;
						MyDebuffList[i].keeptime = keeptime;
						
						if(MyDebuffList[i].ctrlscript != null) MyDebuffList[i].ctrlscript.DestroyTime = keeptime;
					}
				}

				return true;
			}
		}

		// For a new entry, the type's side effect and visual are applied before the entry is
		// stored.
		yAutoDestroy ad = null;
		
		if(type == DEBUFF_TYPE.FROSTNOVA)
		{
			ad = CreateEffect(EFFECTPOS.GROUND, effect, keeptime);
			MyManager.DontMove();
			OnDamage(value);
		}
		
		if(type == DEBUFF_TYPE.DETHMARK)
		{
			CreateEffect(EFFECTPOS.GROUND, effect, 3f);
            ad = CreateEffect(EFFECTPOS.HIGH, MyEffectManager.GetEffectResource(yBattleEffectList.BATTLEEFFECT.DETHMARK), keeptime);

            AudioClip clip = MyEffectManager.GetEffectSound(yBattleEffectList.BATTLEEFFECT.DETHMARK);

            if (clip != null)
            {
                SOUND.Instance.OneShotSound(clip, 1f);
            }
		}
		
		if(type == DEBUFF_TYPE.STURN)
		{
			ad = CreateEffect(EFFECTPOS.HIGH, effect, keeptime);
			MyManager.DontMove();
		}
		
		if(type == DEBUFF_TYPE.ADDICTED || type == DEBUFF_TYPE.ADDICTEDPER)
		{
			ad = CreateEffect(EFFECTPOS.HIGH, effect, keeptime);
		}

		if(type == DEBUFF_TYPE.FROST)
		{
			ad = CreateEffect(EFFECTPOS.HIGH, effect, keeptime);
			// The int cast of ticktime passed here is passed again to the Recover calls in
			// ClearDebuff when the frost ends.
			MyManager.ChangeAttackSpeed((int)ticktime, .7f);
			MyManager.ChangeMoveSpeed((int)ticktime, -.7f);
		}
		
		DEBUFF Debuff = new DEBUFF();
		Debuff.type = type;
		Debuff.value = value;
		Debuff.keeptime = keeptime;
		Debuff.TickTime = ticktime;
		Debuff.CurrentTickTime = 0;
		Debuff.ctrlscript = ad;
		
		MyDebuffList.Add(Debuff);

		return false;
	}
	
	/// <summary>
	/// Parents the instance to this unit at a local height of 0, 1, 2 or 5 for GROUND, LOW, MIDDLE
	/// or HIGH, and attaches a timer. A null effect returns null, so callers end up storing no
	/// ctrlscript.
	/// </summary>
	yAutoDestroy CreateEffect(EFFECTPOS pos, GameObject effect, float destroytime = 2f)
	{
		if(effect == null) return null;
		
		GameObject prev = Instantiate(effect);
		prev.transform.parent = transform;
		
		switch(pos)
		{
		case EFFECTPOS.GROUND : prev.transform.localPosition = new Vector3(0f, 0f, 0f); break;
		case EFFECTPOS.LOW : prev.transform.localPosition = new Vector3(0f, 1f, 0f); break;
		case EFFECTPOS.MIDDLE : prev.transform.localPosition = new Vector3(0f, 2f, 0f); break;
		case EFFECTPOS.HIGH : prev.transform.localPosition = new Vector3(0f, 5f, 0f); break;
		}
		
		prev.AddComponent<yAutoDestroy>().DestroyTime = destroytime;
		
		return prev.GetComponent<yAutoDestroy>();
	}
	
	/// <summary>
	/// Zeros only the equipment add-ons; the base stats are left as they are.
	/// </summary>
	public void ClearEquipEffect()
	{
		EqTotalHP = 0f;
		EqSP = 0f;
		EqAP = 0f;
		EqDP = 0f;
		
		EqSTR = 0;
		EqDEX = 0;
		EqINTEL = 0;
	}

	#region TEST
	/// <summary>
	/// True when any active debuff has this type.
	/// </summary>
	public bool CheckState(DEBUFF_TYPE db)
	{
		for(int i = 0; i < MyDebuffList.Count; i++)
		{
			if(MyDebuffList[i].type == db) return true;
		}

		return false;
	}
	
	public void ClearAllDebuff()
	{
		// The index never advances: each pass clears and removes index 0 until the list is empty.
		for(int i = 0; i < MyDebuffList.Count;)
		{
			ClearDebuff(MyDebuffList[i]);
			MyDebuffList.Remove(MyDebuffList[i]);
		}
	}
	
	/// <summary>
	/// Restores movement for FROSTNOVA and STURN, recovers speeds for FROST with the same int it
	/// changed them with, and destroys the visual.
	/// </summary>
	private void ClearDebuff(DEBUFF db)
	{
		if(db.type == DEBUFF_TYPE.FROSTNOVA || db.type == DEBUFF_TYPE.STURN)
		{
			MyManager.CanMove();
		}
		
		if(db.type == DEBUFF_TYPE.FROST)
		{
			MyManager.RecoverMoveSpeed((int)db.TickTime);
			MyManager.RecoverAttackSpeed((int)db.TickTime);
		}

		if(db.ctrlscript != null) Destroy(db.ctrlscript.gameObject);
	}
	#endregion

    /// <summary>
    /// Looks up monster data by UnitCode, so the code must have an entry there.
    /// </summary>
    public string Grade
    {
        get
        {
            MonsterData td = jAssetBundleMng.MngMonsterData.Get(UnitCode);
            return td.Grade;
        }
    }
};
