/*
 * Drives the player hero each frame: it regenerates HP, runs a small state machine for normal
 * play, dying, death and three timed skills, and turns mouse picks into moves or attacks.
 * OnSkill01, OnSkill02 and OnSkill03 start a skill by setting MyState to PS_SKILL and setting
 * ActiveSkillID. Update then polls that skill until its animation or timer ends, and returns to
 * PS_NORMAL with an idle cross-fade and a camera zoom-out. OnAttack and OnDamage both mark the
 * hero as in battle, which pauses the out-of-combat regeneration in Update. Effectlist uses fixed
 * slots: 0 hit, 1–3 skill effects, 4 skill hit, 5 footstep, and 6 onward one per attack animation.
 */
using UnityEngine;

public class yHeroCtrl : yCharacterCtrl
{

    public float RefreshHPrate = 10;
    /// <summary>
    /// Seconds spent moving or waiting, with no attack and no hit, before the battle flag clears
    /// and full regeneration resumes.
    /// </summary>
    private float BattleKeepTime = 10;

    public GameObject MyTomb;

    public float AttackSpeed = 1;
    /// <summary>
    /// Percent chance per roll in IsCritical; 50 means 50 of the 100 possible rolls (0–99) succeed.
    /// </summary>
    public int Critical = 50;

    public Transform FieldEffectPos;
    public GameObject RetryBtn;

    public UIProgressBar MyHPUI;

    public yPlayerCamera MyCamera;

    public Transform DamagePoint;
    public GameObject[] Effectlist;
    public yPickingSystem MyPicker;
    /// <summary>
    /// Minimum and maximum damage of a normal attack, in x and y.
    /// </summary>
    public Vector2 MyDamage;

    public AudioClip WheelSound;
    public AudioClip Skill1Sound;
    public AudioClip Skill3Sound;

    enum PLATERSTATE
    {
        PS_NORMAL = 0,
        PS_DYING,
        PS_DIE,
        PS_SKILL
    }

    PLATERSTATE MyState;
    int ActiveSkillID;
    float SkillTickTime;
    float SkillKeepTime;
    float BaseSpeed;
    float MyTime;

    void Start()
    {
        MyNowHP = MyMaxHP;
        Init();

        // Stored so the speed halved by OnSkill02 can be restored when the whirl ends.
        BaseSpeed = MyNav.speed;

        for (int i = 0; i < AttackAnilist.Length; i++)
        {
            // Every attack clip plays at AttackSpeed, so a value of 2 halves the length of each
            // swing.
            MyAni[AttackAnilist[i]].speed = AttackSpeed;
        }

    }
    void UpdateHPUI()
    {
        // Clamps overheal from regeneration before the bar is set, so the bar never reads above
        // full.
        if (MyNowHP > MyMaxHP)
            MyNowHP = MyMaxHP;
        MyHPUI.value = MyNowHP / MyMaxHP;
    }
	/// <summary>
	/// HP per second added on top of normal regeneration; Skill 3 sets it to 500, and Update zeroes
	/// it when Skill03KeepTime runs out.
	/// </summary>
	public float BattleHPrate = 0;

	float Skill03KeepTime = 0;


   
    bool bBattle = false;
	float BattleNowTime = 0;
	void Update()
	{

		// Counts down the Skill 3 heal window; when it reaches 0 the bonus rate is removed.
		if (Skill03KeepTime > 0)
		{
			Skill03KeepTime -= Time.deltaTime;

			if( Skill03KeepTime <= 0 )
			{
				Skill03KeepTime = 0;

				BattleHPrate = 0;
			}
		}

        // There is no regeneration once dying or dead. In battle only BattleHPrate applies; out of
        // battle RefreshHPrate is added, e.g. 10 + 0 gives 10 HP per second, or 510 during the
        // Skill 3 window.
        if (MyState != PLATERSTATE.PS_DYING && MyState != PLATERSTATE.PS_DIE)
        {
            if (bBattle)
            {
                MyNowHP += Time.deltaTime * BattleHPrate;
                // The battle timer advances only while moving or waiting, so time spent in any
                // other state does not count toward leaving battle.
                if (State == UNIT_STATE.US_MOVE || State == UNIT_STATE.US_WAIT)
                {
                    BattleNowTime += Time.deltaTime;
                    if (BattleNowTime >= BattleKeepTime)
                    {
                        bBattle = false;
                    }
                }
            }
            else
                MyNowHP += Time.deltaTime * (RefreshHPrate + BattleHPrate);
            UpdateHPUI();
        }

       

        
        if (MyState == PLATERSTATE.PS_DYING)
        {
            MyTime += Time.deltaTime;
            // Dying lasts one second of accumulated time before the switch to the dead state.
            if (MyTime >= 1.0f)
            {
                MyState = PLATERSTATE.PS_DIE;
            }
        }
        else if (MyState == PLATERSTATE.PS_DIE)
        {
            // This branch repeats every frame while dead, keeping the unit marked dead and the
            // retry button shown.
            State = UNIT_STATE.US_DEAD;
            
            RetryBtn.SetActive(true);
        }
        else if (MyState == PLATERSTATE.PS_SKILL)
        {
            if (ActiveSkillID == 1)
            {
                if (!MyAni.IsPlaying("skill01"))
                {
                    MyState = PLATERSTATE.PS_NORMAL;
                    State = UNIT_STATE.US_WAIT;
                    MyAni.CrossFade("idle");
                    MyCamera.OnZoomOut();
                }
            }
            else if (ActiveSkillID == 2)
            {
                // Spins the model at 1200 degrees per second for the whirl.
                MyAni.transform.Rotate(Vector3.up * Time.deltaTime * 1200);
                SkillKeepTime -= Time.deltaTime;
                SkillTickTime -= Time.deltaTime;
                // Every 0.5 s the whirl hits all targets in MyRange for 20, or 40 on a critical,
                // with knockback; over its 3 s that is about six hits.
                if (SkillTickTime <= 0)
                {
                    GameObject[] tar = MyRange.GetAllTarget();

                    if( tar != null )
                    {


                        for (int a = 0; a < tar.Length; a++)
                        {
                            if (tar[a] != null)
                            {   
                                float dmg = 20;
    
                                    
                                bool critical = IsCritical();

                                if( critical )
                                    dmg *= 2.0f;

                                // Damage is sent as a negative number because OnDamage adds it to
                                // HP.
                                tar[a].GetComponent<yCharacterCtrl>().OnDamage((int)-dmg, Effectlist[4], critical, true);
                            }
                        }
                    }
                    SkillTickTime = 0.5f;

                    // The camera shakes only when something was in range.
                    if( tar != null && tar.Length > 0 )
                        MyCamera.OnShake(1);
                }
                // When the whirl ends, nav speed is restored and the spin effect spawned in
                // OnSkill02 is removed.
                if (SkillKeepTime <= 0)
                {
                    MyNav.speed = BaseSpeed;
                    MyState = PLATERSTATE.PS_NORMAL;
                    State = UNIT_STATE.US_WAIT;
                    MyAni.CrossFade("idle");
                    MyCamera.OnZoomOut();
                    Destroy(SkillEffect);
                }

                // The whirl is the only skill during which mouse movement still works.
                if (Input.GetMouseButton(0))
                {
                    PICKDATA data = MyPicker.GetPickPosition();

                    if (data.PickType == 1)
                    {
                        OnMove(data.vPos, true);
                    }
                }
            }
            else if (ActiveSkillID == 3)
            {
                if (!MyAni.IsPlaying("skill03"))
                {
                    MyState = PLATERSTATE.PS_NORMAL;
                    State = UNIT_STATE.US_WAIT;
                    MyAni.CrossFade("idle");
                    MyCamera.OnZoomOut();

					// Once the Skill 3 animation finishes, the hero gets a 500 HP per second bonus
					// for 10 seconds.
					BattleHPrate = 500;
					Skill03KeepTime = 10.0f;
                }
            }
        }
        else
        {
            // Holding the button re-picks every frame: ground (type 1) moves the hero and an enemy
            // (type 2) starts a fight. With the button up, the hero seeks on its own.
            if(Input.GetMouseButton(0))
            {
                PICKDATA data = MyPicker.GetPickPosition();

                if (data.PickType == 1)
                {
                    OnMove(data.vPos, true);
                }
                else if (data.PickType == 2)
                {
                    OnBattle(data.Target);
                }
            }
            else
            {
                OnSeek();
            }

            // Process runs only in the normal state, so skills and death suspend it.
            Process();
        }
    }
    /// <summary>
    /// Attacks are skipped when there is no target or once the target's HP is 0.
    /// </summary>
    bool AttackAbleCheck()
    {
        if (MyTargetEnemy == null)
            return false;
        if (MyTargetEnemy.GetComponent<yCharacterCtrl>().HP == 0)
            return false;

        return true;
    }
    public override void OnAttack()
    {
        if (AttackAbleCheck() == false)
            return;

        // The +0.5 makes the int cast round to nearest. E.g. MyDamage (10,20) rolling 14.6 gives
        // 15.1 and then 15; a critical doubles the value before the cast, so 30.2 becomes 30.
        float dmg = Random.Range(MyDamage.x, MyDamage.y) + 0.5f;

        bool critical = IsCritical();

        if (critical)
        {
            dmg *= 2.0f;
            MyCamera.OnShake(1);
        }

        // Critical hits both shake the camera and knock the target back.
        MyTargetEnemy.GetComponent<yCharacterCtrl>().OnDamage((int)-dmg,Effectlist[0],critical,critical);

        bBattle = true;
        BattleNowTime = 0;

        OnAttackEffect();
    }
    /// <summary>
    /// Deals a flat 70 with knockback to every non-null target in MyRange and places the Skill 1
    /// ground effect; there is no critical roll.
    /// </summary>
    public override void OnActiveSkill(int ID)
    {
        GameObject[] tar = MyRange.GetAllTarget();

        if (tar != null)
        {


            for (int a = 0; a < tar.Length; a++)
            {
                if (tar[a] != null)
                {
                    tar[a].GetComponent<yCharacterCtrl>().OnDamage(-70, Effectlist[4], false, true);
                }
            }
        }

        Skill01Effect();

        MyCamera.OnShake();
    }
    public override void OnDamage(int iDmg, GameObject Eff,bool bCri = false, bool bKnock = false)
    {

		SOUND.Instance.OneShotSound(DamageSound);

        // iDmg is negative for damage, so adding it subtracts HP; positive values heal.
        MyNowHP += iDmg;
        if (MyNowHP <= 0)
        {
            MyNowHP = 0;

            // The model is hidden and the tomb shown at once; Update finishes the dying phase a
            // second later.
            MyState = PLATERSTATE.PS_DYING;

            MyAni.gameObject.SetActive(false);
            MyTomb.SetActive(true);
        }
        UpdateHPUI();

        // The hit effect is attached to DamagePoint, so it follows the hero.
        GameObject obj = Instantiate(Eff) as GameObject;
        obj.transform.parent = DamagePoint;
        obj.transform.localPosition = new Vector3(0, 0, 0);

        // Being hit resets the battle timer, as attacking does.
        bBattle = true;
        BattleNowTime = 0;
    }
    void OnSkill01()
    {
        // Skill 1 and Skill 3 stop navigation and end when their animation clip stops playing.
        MyNav.Stop();
        State = UNIT_STATE.US_SKILL;
        MyAni.CrossFade("skill01");
        MyState = PLATERSTATE.PS_SKILL;
        ActiveSkillID = 1;
        MyCamera.OnZoomIn();

        SOUND.Instance.OneShotSound(Skill1Sound);
    }
    void OnSkill02()
    {
        State = UNIT_STATE.US_SKILL;
        MyAni.Play("skill02");
        MyState = PLATERSTATE.PS_SKILL;
        ActiveSkillID = 2;

        // The whirl lasts 3 s, its first hit comes after 0.5 s, and the hero moves at half speed.
        SkillKeepTime = 3.0f;
        SkillTickTime = 0.5f;

        MyNav.speed *= 0.5f;
        MyCamera.OnZoomIn();

        GameObject obj = Instantiate(Effectlist[2]) as GameObject;
        obj.transform.parent = transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(0, 0, 0);
        SkillEffect = obj;

        SOUND.Instance.OneShotSound(WheelSound);
    }
    void OnSkill03()
    {
        MyNav.Stop();
        State = UNIT_STATE.US_SKILL;
        MyAni.CrossFade("skill03");
        MyState = PLATERSTATE.PS_SKILL;
        ActiveSkillID = 3;
        MyCamera.OnZoomIn();

        GameObject obj = Instantiate(Effectlist[3]) as GameObject;
        obj.transform.parent = transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(0, 0, 0);
        SkillEffect = obj;

        SOUND.Instance.OneShotSound(Skill3Sound);
    }
    /// <summary>
    /// Skill buttons check this, so a new skill cannot start while one is running.
    /// </summary>
    public bool PossibleActiveSkill()
    {
        if (MyState == PLATERSTATE.PS_SKILL)
            return false;

        return true;
    }
    GameObject SkillEffect;

    public void OnMoveByJoystick(Vector3 Dir)
    {
        // Joystick movement is blocked during skills 1 and 3 but allowed during the whirl.
        if (MyState == PLATERSTATE.PS_SKILL && ActiveSkillID != 2)
            return;
        OnMove(transform.position + Dir, false);
    }

    /// <summary>
    /// The effect spawns at the hero and is then reparented to FieldEffectPos. Unity keeps the
    /// world position on reparent, so the effect stays where it was cast instead of following the
    /// hero.
    /// </summary>
    void Skill01Effect()
    {
        GameObject obj = Instantiate(Effectlist[1]) as GameObject;
        obj.transform.parent = transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(0, 0, 0);

        obj.transform.parent = FieldEffectPos;

        SkillEffect = obj;
    }
    public override void OnFootStepEffect()
    {
        GameObject obj = Instantiate(Effectlist[5]) as GameObject;
        obj.transform.parent = transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.parent = FieldEffectPos;

		SOUND.Instance.OneShotSound(FootStepSound);
    }
    void OnAttackEffect()
    {
        // The effect slot is 6 plus the current attack animation index, so Effectlist needs one
        // entry per attack animation from slot 6 on.
        GameObject obj = Instantiate(Effectlist[CurAttackAni + 6]) as GameObject;
        obj.transform.parent = DamagePoint;
        obj.transform.localScale = new Vector3(2, 2, 2);
        obj.transform.localPosition = new Vector3(0, 0, 0);

        obj.transform.parent = FieldEffectPos;
    
    }
    /// <summary>
    /// Makes four independent rolls and counts a critical when at least two succeed. With Critical
    /// 50 the chance is 1 - 1/16 - 4/16 = 11/16, about 69%.
    /// </summary>
    bool IsCritical()
    {
        int count = 0;
        for (int i = 0; i < 4; i++)
        {
            if (Random.Range(0, 100) < Critical)
                count++;
        }

        if (count >= 2)
        {
             return true;
        }

        return false;
    }
}
