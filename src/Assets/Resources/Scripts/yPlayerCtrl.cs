/*
 * Moves a unit on the navmesh with a state machine that Update checks every frame. When idle it
 * looks for a target, in MOVE it chases that target, and in BATTLE it turns toward the target and
 * plays three attack animations in turn on a timer. ChangePlayerState is the one place where state
 * entry actions run, such as crossfades, navigation destinations and the battle reset, and it acts
 * only when the state really changes. Animator behaviours call the Enter and Exit handlers, which
 * set MyBattleState, so a new attack starts only after the previous animation has returned to
 * WAIT. Arrow keys, SetDestination and SetTarget can override the automatic targeting.
 */
using UnityEngine;

public class yPlayerCtrl : MonoBehaviour {

    public enum PLAYER_STATE
    {
        IDLE,
        RUN,
        FORCEMOVE,
        MOVE,
        BATTLE,
    }

    public enum BATTLE_STATE
    {
        MOVE,
        ATTACK,
        WAIT,
        DAMAGE,
    }

	private Rigidbody MyRb;
	private UnityEngine.NavMeshAgent MyNavi;
	private Animator MyAni;

    /// <summary>
    /// In MOVE, a target farther than fMyRange is dropped. MOVE switches to BATTLE at
    /// fMyBattleRange, and BATTLE switches back to MOVE at fMyAttackRange. For example, with ranges
    /// of 1 and 3 the unit closes to 1 and keeps fighting until the target is 3 away.
    /// </summary>
    public float fMyRange = 20f;
    public float fMyBattleRange = 1f;
    public float fMyAttackRange = 3f;
    public float fMyAttackDelay = 1f;

    /// <summary>
    /// Awake sets this to fMyAttackDelay, so the first WAIT frame in battle fires an attack at
    /// once.
    /// </summary>
    public float fMyAttackTime = 0;
	public GameObject MyTarget;

    public yPlayerCtrl.PLAYER_STATE MyState;
    public yPlayerCtrl.BATTLE_STATE MyBattleState;

    public Transform WeaponR;
    public Transform WeaponL;

    public yItemlist Itemlist;

    private yRangeSystem MyRange;
    private yUnitAttribute MyAtt;

    // Use this for initialization
	void Start () {
        SetNavigation();

        MyState = PLAYER_STATE.IDLE;
		if( MyAni != null )
		{
			MyAni.CrossFade ("IDLE", 0.2f);
		}

        // Assigning the delegates replaces any earlier handler, so these behaviours report only to
        // this controller.
        yAttackAniState[] AttackBehaviors = MyAni.GetBehaviours<yAttackAniState>();
        for (int i = 0; i < AttackBehaviors.Length; i++)
        {
            AttackBehaviors[i].Enter = AttackAniEnter;
            AttackBehaviors[i].Exit = AttackAniExit;
        }

        yDamageAniState[] DamageBehaviors = MyAni.GetBehaviours<yDamageAniState>();
        for (int i = 0; i < DamageBehaviors.Length; i++)
        {
            DamageBehaviors[i].Enter = DamageAniEnter;
            DamageBehaviors[i].Exit = DamageAniExit;
        }
	}
    void Awake()
    {
        MyAni = GetComponentInChildren<Animator>();
        MyRb = GetComponent<Rigidbody>();
        MyNavi = GetComponent<UnityEngine.NavMeshAgent>();
        MyRange = GetComponent<yRangeSystem>();

        fMyAttackTime = fMyAttackDelay;
        
        MyAtt = GetComponent<yUnitAttribute>();
        // When the attribute reports death, OnDead destroys this GameObject.
        MyAtt.OnDead += OnDead;

        // Itemlist must hold at least one weapon and one shield, and the first of each is
        // equipped.
        SetEquipItem();
        
		
    }

    void OnDead()
    {
        Debug.Log(this.gameObject.name + " is Dead");
        GameObject.Destroy(this.gameObject);
    }

	void AttackAniEnter()
    {
        if (MyState == PLAYER_STATE.BATTLE)
        {
            MyBattleState = BATTLE_STATE.ATTACK;
        }
    }

    void AttackAniExit()
    {
        if (MyState == PLAYER_STATE.BATTLE)
        {
            MyBattleState = BATTLE_STATE.WAIT;
        }
    }

    void DamageAniEnter()
    {
        if (MyState == PLAYER_STATE.BATTLE)
        {
            MyBattleState = BATTLE_STATE.DAMAGE;
        }
    }

    void DamageAniExit()
    {
        if (MyState == PLAYER_STATE.BATTLE)
        {
            MyBattleState = BATTLE_STATE.WAIT;
        }
    }

    void SetNavigation()
    {
        MyNavi.angularSpeed = 7200;
        MyNavi.acceleration = 30;
        MyNavi.speed = 10f;
    }

    void SetEquipItem()
    {
        GameObject Weapon = Instantiate(Itemlist.Weaponlist[0]) as GameObject;
        // After parenting, the local transform is reset so the item sits exactly on the hand
        // anchor with no offset, scale or rotation.
        Weapon.transform.parent = WeaponR;
        Weapon.transform.localPosition = Vector3.zero;
        Weapon.transform.localScale = Vector3.one;
        Weapon.transform.localRotation = Quaternion.identity;

        Weapon = Instantiate(Itemlist.Shieldlist[0]) as GameObject;
        Weapon.transform.parent = WeaponL;
        Weapon.transform.localPosition = Vector3.zero;
        Weapon.transform.localScale = Vector3.one;
        Weapon.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// A target from yRangeSystem is kept only if it lies within fMyAttackRange. Otherwise it is
    /// dropped so that IDLE searches again next frame.
    /// </summary>
    void SearchCloseTarget()
    {
        MyTarget = MyRange.GetTarget();

        if (MyTarget != null)
        {
            if (GetTargetDistance() <= (fMyAttackRange))
            {
                ChangePlayerState(PLAYER_STATE.BATTLE);
            }
            else
            {
                MyTarget = null;
            }
        }
    }
	// Update is called once per frame
	void Update () {
        if (MyState == PLAYER_STATE.IDLE)
        {
            SearchCloseTarget();
        }
        else if (MyState == PLAYER_STATE.RUN)
        {
			// When the agent arrives, the state goes back to IDLE. A FORCEMOVE that still has a
			// target then passes through IDLE straight into MOVE and resumes the chase.
			if( MyNavi.remainingDistance <= 0.01f )
			{
				ChangePlayerState(PLAYER_STATE.IDLE);
			}
        }
        else if (MyState == PLAYER_STATE.FORCEMOVE)
        {
            if (MyNavi.remainingDistance <= 0.01f)
            {
                ChangePlayerState(PLAYER_STATE.IDLE);
            }
        }
		else if( MyState == PLAYER_STATE.MOVE )
		{
            if (MyTarget != null)
            {
                MyNavi.destination = MyTarget.transform.position;
            }

            // With no target, GetTargetDistance returns 0, so this goes to BATTLE. BATTLE then
            // sets IDLE at once because there is no target.
            if (GetTargetDistance() > fMyRange)
            {
                MyTarget = null;
                ChangePlayerState(PLAYER_STATE.IDLE);
            }
            else if (GetTargetDistance() <= fMyBattleRange)
			{
				ChangePlayerState( PLAYER_STATE.BATTLE );
			}
		}
		else if( MyState == PLAYER_STATE.BATTLE )
		{
			// A null target also measures 0 here, so it reaches the final else and becomes IDLE
			// without the IDLE crossfade.
			if( GetTargetDistance() >= fMyAttackRange )
			{
				ChangePlayerState( PLAYER_STATE.MOVE );
			}
			else if( MyTarget != null )
			{
                var lookRotation = Quaternion.LookRotation(MyTarget.transform.position - transform.position);
                // A factor of 10 times delta turns the unit part of the remaining angle each
                // frame. At a delta of 0.02 that is 20%.
                transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, 10 * yGametime.Instance.GameTimeDelta);
                if (MyBattleState == BATTLE_STATE.WAIT)
                {
                    fMyAttackTime += yGametime.Instance.GameTimeDelta;
                    // For example, with a delay of 1 and a delta of 0.25, the attack fires on the
                    // fourth WAIT frame. The attack behaviour's Enter then sets ATTACK, which
                    // stops the timer until Exit sets WAIT again.
                    if (fMyAttackTime >= fMyAttackDelay)
                    {
                        fMyAttackTime = 0;
                        // MyAttTypenum cycles 0, 1, 2, so ATTACK01, ATTACK02 and ATTACK03 play in
                        // turn and then wrap around.
                        MyAni.CrossFadeInFixedTime("ATTACK0"+(MyAttTypenum+1).ToString(), 0.2f);
                        MyAttTypenum ++;
                        MyAttTypenum = MyAttTypenum % 3;
                    }
                }
			}
			else
			{
				MyState = PLAYER_STATE.IDLE;
			}
		}
        

        
        // Keys are read in every state, so pressing an arrow key interrupts battle or a chase.
        VirtualJoystick();
	}

	void VirtualJoystick()
	{
		Vector3 Dir = Vector3.zero;
		if( Input.GetKey( KeyCode.LeftArrow ) )
		{
			Dir.x-=1;				
		}
		if( Input.GetKey( KeyCode.RightArrow ) )
		{	
			Dir.x+=1;				
		}
		if( Input.GetKey( KeyCode.UpArrow ) )
		{
			Dir.z+=1;				
		}
		if( Input.GetKey( KeyCode.DownArrow ) )
		{
			Dir.z-=1;				
		}
        
		if(  Dir != Vector3.zero )
		{
			// Normalizing keeps diagonals at the same length: (1,0,1) becomes about
			// (0.707,0,0.707).
			Dir.Normalize();
			OnMoveByJoystick( Dir );
		}


	}

    public void OnMoveByJoystick(Vector3 Dir)
    {
		if( Dir != Vector3.zero )
		{
			ChangePlayerState( PLAYER_STATE.RUN );
			// The destination is set 2 units ahead on every frame a key is held. After release the
			// agent reaches it and RUN ends in IDLE.
			MyNavi.SetDestination( transform.position + (Dir*2f) );
		}
    }
    
	public void SetDestination( Vector3 pos )
	{
		MyNavi.destination = pos;

        // With a target, FORCEMOVE keeps it so the chase resumes on arrival. RUN clears the
        // target.
        if (MyTarget == null)
        {
            ChangePlayerState(PLAYER_STATE.RUN);
        }
        else
        {
            ChangePlayerState(PLAYER_STATE.FORCEMOVE);
        }
	}

	public void SetTarget( GameObject Obj )
	{
		MyTarget = Obj;

		// A null object leaves the current state as it is.
		if( MyTarget != null )
		{
			ChangePlayerState(PLAYER_STATE.BATTLE);
		}
	}


	/// <summary>
	/// Entry actions run only on a real change. MOVE dereferences MyTarget, so the caller must have
	/// set a target first.
	/// </summary>
	void ChangePlayerState(PLAYER_STATE state)
	{
		if( MyState != state )
		{
			MyState = state;
			switch(state)
			{
				case PLAYER_STATE.IDLE:
                    if (MyTarget != null)
                    {
                        ChangePlayerState(yPlayerCtrl.PLAYER_STATE.MOVE);
                    }
                    else if (MyAni != null)
                    {
                        MyAni.CrossFadeInFixedTime("IDLE", 0.2f);
                    }
				break;
				case PLAYER_STATE.RUN:
                    if (MyAni != null)
                    {
                        MyAni.CrossFadeInFixedTime("RUN", 0.2f);
                    }
                    MyTarget = null;
				break;
			    case PLAYER_STATE.MOVE:
					MyNavi.SetDestination( MyTarget.transform.position );
					MyAni.CrossFadeInFixedTime( "RUN", 0.2f );
				break;
                case PLAYER_STATE.FORCEMOVE:
                    MyAni.CrossFadeInFixedTime("RUN", 0.2f);
                break;
				case PLAYER_STATE.BATTLE:

					if( MyTarget == null )
					{
                        // This sets MyState directly and skips the IDLE entry actions.
                        MyState = PLAYER_STATE.IDLE;
					}
					else
					{
                        // The target must carry a yUnitCtrl. Setting the destination to the unit's
                        // own position stops the agent where it stands.
                        fMyBattleRange =  MyTarget.GetComponent<yUnitCtrl>().fMyBattleRange;
						MyNavi.destination = transform.position;
						MyBattleState = BATTLE_STATE.WAIT;
                        if (MyAni != null)
                        {
                            MyAni.CrossFadeInFixedTime("IDLE", 0.2f);
                        }

					}
				break;
			}
		}
	}

	void OnTargetAdd(  )
	{
        // This is ignored during player-directed running. Unlike SearchCloseTarget, it does not
        // check fMyAttackRange.
        if (MyState == PLAYER_STATE.RUN)
            return;

		if( MyTarget == null )
		{
			MyTarget = MyRange.GetTarget();
			if( MyTarget != null )
			{
				ChangePlayerState( PLAYER_STATE.BATTLE );
			}
		}
	}

	void OnTargetRemove( GameObject obj )
	{
		// The target is cleared whatever object is passed, and Update then falls back to IDLE.
		MyTarget = null;
	}

	float GetTargetDistance()
	{
		if( MyTarget == null )
		{
			return 0;
		}

		return  Vector3.Distance(transform.position, MyTarget.transform.position);
	}
    /// <summary>
    /// Selects the next attack animation and always stays between 0 and 2.
    /// </summary>
    int MyAttTypenum = 0;
    /// <summary>
    /// The name matches the message yAnimationEvent forwards. It applies this unit's damage to the
    /// target's yUnitAttribute and does nothing when there is no target.
    /// </summary>
    void OnAttack()
    {
        if (MyTarget != null)
        {
            MyTarget.GetComponent<yUnitAttribute>().OnDamage(MyAtt.GetDamage());
		}
     

    }
    /// <summary>
    /// Death caused by this damage reaches OnDead through the subscription set in Awake.
    /// </summary>
    public void OnDamage(float Damage) {
        MyAtt.OnDamage(Damage);
    }

}
