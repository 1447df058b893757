/*
 * Drives one battlefield unit, either a character or a spell, through a state machine that Update
 * runs every frame. A character waits, looks for an enemy within range, walks the owner's path
 * toward the goal gate, chases and fights targets, and after death lies down, sinks and is
 * destroyed. Awake caches the sibling components and connects the animator's state behaviours to
 * the Enter and Exit handlers here; those handlers and OnChangeState keep MyState, MyBattleState
 * and the attached props in step. Attack and move speed modifiers are stored per id and recombined
 * against base values on each change.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class yUnitCtrl : MonoBehaviour
{
    /// <summary>
    /// CHARACTER runs the state machine in Update; SPELL returns from Update at once, is destroyed
    /// as soon as it dies, and passes its owner on to ySpell.
    /// </summary>
    public yUnitCtrl.UNITTYPE UnitType;
    public enum UNITTYPE
    {
        CHARACTER,
        SPELL
    }
    /// <summary>
    /// AI and MONSTER share ENEMY's underlying value, so every comparison against ENEMY in this
    /// class also matches them.
    /// </summary>
    public enum UNITOWNER
    {
        ENEMY,
        PLAYER,
        AI = ENEMY,
        MONSTER = ENEMY,
    }
    public yUnitCtrl.UNITOWNER MyOwner;

    /// <summary>
    /// Parent transform for the prop created from AttackAniLinkedObjectResource during an attack.
    /// </summary>
    public Transform TrLinkedObj;
    public GameObject AttackAniLinkedObjectResource;
    public GameObject AttackAniLinkedObject;
    public GameObject RunAniLinkedObject;
    public GameObject IdleAniLinkedObject;
    public GameObject AttackEffect;
    public GameObject DamageEffect;
    public GameObject DeathEffect;
    /// <summary>
    /// Picks which projectile OnAttack spawns for RANGE, MAGIC and CANNON attackers.
    /// </summary>
    public SHOOTTYPE MyShootType;
    /// <summary>
    /// For MELEE attackers: SINGLE hits MyTarget, DOUBLE hits the two nearest targets, WIDE hits
    /// everything within fMyAttackRange.
    /// </summary>
    public HITTYPE MyHitType;
    /// <summary>
    /// NORMAL units look for targets and fight; JUSTGO and DAMAGESTOP go straight to the path,
    /// ignore OnTargetAdd, and freeze in place while the damage animation plays.
    /// </summary>
    public MOVETYPE MyMoveType;

    public enum SHOOTTYPE
    {
        ARROW,
        MAGIC,
        SWORD,
        BOMB,
        ELEC
    }
    public enum HITTYPE
    {
        SINGLE,
        DOUBLE,
        WIDE
    }
    public enum MOVETYPE
    {
        NORMAL,//기본이동
        JUSTGO,
        DAMAGESTOP
    }

    /// <summary>
    /// The starting value matters: WAIT sets up the unit's ID and base move speed before moving on
    /// to SEEK, while SEEK starts looking for targets on the first frame.
    /// </summary>
    public EnemyState MyState = EnemyState.SEEK;
    /// <summary>
    /// Enters BATTLE when the target is within fMyBattleRange and goes back to MOVE only when it is
    /// farther than fMyAttackRange; with the defaults a unit closes to 1.0 and keeps fighting out
    /// to 3.0, so small movements do not flip it between states.
    /// </summary>
    public float fMyRange = 20.0f;
    public float fMyBattleRange = 1.0f;
    public float fMyAttackRange = 3.0f;
    /// <summary>
    /// Seconds between attacks while in BATTLE; ChangeAttackSpeed and RecoverAttackSpeed recompute
    /// it from MyOrgAttackSpeed.
    /// </summary>
    public float fMyAttackDelay = 1.0f;
    /// <summary>
    /// Order matters: OnChangeState refuses any change once MyState is DOWN or later, so DOWN, DEAD
    /// and DEADED must stay last.
    /// </summary>
    public enum EnemyState
    {
        WAIT,
        SEEK,
        MOVE,
        SKILL,
        BATTLE,
        TOGATE,
        SUCCESS,
        DOWN,
        DEAD,
        DEADED,
    }
    
    /// <summary>
    /// Only WAIT lets the attack timer run; the animation handlers set ATTACK and DAMAGE, which
    /// pause it.
    /// </summary>
    public enum EnemyBattleState
    {
        ATTACK,
        WAIT,
        DAMAGE
    }
    
    public EnemyBattleState MyBattleState = EnemyBattleState.WAIT;
    
    public enum ATTACKTYPE
    {
        MELEE,
        RANGE,
        MAGIC,
        CANNON
    }
    public ATTACKTYPE MyAttackType;

    private yAstarNavigation MyAstar;
    public Animator MyAni;
    
    public yRangeSystem RANGESYSTEM
    {
        get{ return MyRange; }
    }
    private yRangeSystem MyRange;
    
    /// <summary>
    /// A shared timer whose meaning depends on MyState: the start delay in WAIT, the attack
    /// cooldown in BATTLE, lying time in DOWN, and sink depth in DEAD. Awake sets it to
    /// fMyAttackDelay, so a unit that begins in SEEK attacks on its first BATTLE frame.
    /// </summary>
    public float fMyAttackTime = 0.0f;
    public GameObject MyTarget;
    private yUnitAttribute MyAtt;
    private yMapManager MyMap;
    /// <summary>
    /// Index of the next path point to head for; it survives detours into MOVE and BATTLE, so
    /// TOGATE resumes where it left off.
    /// </summary>
    private int MyGateIndex = 0;
    private GameObject[] MyPath;
    /// <summary>
    /// Loads the path on first use by calling SetOwner with the current owner, so it picks the
    /// enemy or army path from the map.
    /// </summary>
    private GameObject[] PATH
    {
        get
        {
            if( MyPath == null )
            {
                SetOwner(MyOwner);
            }
            return MyPath;
        }
    }

    private yUnitSoundList MySoundlist;
    public yUnitSkill MySkill;
    public GameObject[] HitEffectlist;
    
    public int ID
    {
        get
        {
            return Myid;
        }
        set
        {
            Myid = value;
        }
    }
    
    private int Myid = 0;
    
    
    private yBattleEffectList BattleEffect;
    /// <summary>
    /// Loads on first use from the play manager's effect manager and falls back to a scene search
    /// if that is null.
    /// </summary>
    private yBattleEffectList BATTLEEFFECT
    {
        get
        {
            if( BattleEffect == null )
            {
                BattleEffect = MyMap.MyPlayManager.MyEffectManager;
                if( BattleEffect == null )
                {
                    BattleEffect = FindObjectOfType<yBattleEffectList>();
                }
            }
            return BattleEffect;
        }
    }
    
    /// <summary>
    /// Stops repeated damage-animation entries from calling DontMove more than once before the
    /// matching CanMove.
    /// </summary>
    private bool PlayingDamageAni = false;

    private float SeekCheckTime;
    private float CalPathChecktime;

    
    /// <summary>
    /// Takes the unit off the play manager's enemy or army list; nothing is done if Awake never
    /// found a map.
    /// </summary>
    void OnDestroy()
    {
        if( MyMap == null )
        {
            return;
        }
        
        if( MyOwner == UNITOWNER.ENEMY )
        {
            MyMap.MyPlayManager.RemoveEnemy(transform);
        }
        else if( MyOwner == UNITOWNER.PLAYER )
        {
            MyMap.MyPlayManager.RemoveArmy(transform);
        }
    }
    
    /// <summary>
    /// Uses MyMap found in Awake. Shows an appearance effect at the owner's start point at twice
    /// normal scale, then destroys it after 3 seconds.
    /// </summary>
    void Start()
    {
        
        
        GameObject obj = Instantiate(MyMap.AppearanceEffect);
        if( MyOwner == UNITOWNER.ENEMY )
        {
            obj.transform.parent = MyMap.EnemyStartPoint.transform;
        }
        else if( MyOwner == UNITOWNER.PLAYER )
        {
            obj.transform.parent = MyMap.ArmyStartPoint.transform;
        }
        
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = new Quaternion( 0.0f, 0.0f, 0.0f, 1.0f );
        obj.transform.localScale = Vector3.one * 2.0f;

        yAutoDestroy destroyer = obj.AddComponent<yAutoDestroy>();
        destroyer.DestroyTime = 3.0f;
    }
    
    /// <summary>
    /// Called once, when WAIT ends. Records the navigator's current speed as the base that every
    /// move-speed modifier multiplies.
    /// </summary>
    void SetNavigation()
    {
        ID = DB.Instance.UPDATEUNITID;
        name = name + ID.ToString();
        MyOrgMoveSpeed = MyMoveSpeed = MyAstar.Movespeed;
    }
    
    /// <summary>
    /// Binds the animator's state behaviours to this unit's handlers, so entering and leaving the
    /// attack, damage, death and skill states updates the battle state, props and movement here.
    /// MyAtt is required, because its death event is subscribed to without a null check.
    /// </summary>
    void Awake()
    {
        MySoundlist = GetComponent<yUnitSoundList>();
        MyMap = FindObjectOfType<yMapManager>();
        MyAni = GetComponentInChildren< Animator >();
        MyAstar = GetComponent<yAstarNavigation>();
        MyRange = GetComponent<yRangeSystem>();
        fMyAttackTime = fMyAttackDelay;
        MyAtt = GetComponent< yUnitAttribute >();
        MyAtt.OnDead += OnDead;
        MyOrgAttackSpeed = fMyAttackDelay;
        
        if( MyAni != null )
        {
            yAttackAniState[] attackAniState = MyAni.GetBehaviours<yAttackAniState>();
            for( int i = 0; i < attackAniState.Length; i++ )
            {
                attackAniState[i].Enter = AttackAniEnter;
                attackAniState[i].Exit = AttackAniExit;
            }
            yDamageAniState[] damgeAniState = MyAni.GetBehaviours<yDamageAniState>();
            for( int i = 0; i < damgeAniState.Length; i++ )
            {
                damgeAniState[i].Enter = DamageAniEnter;
                damgeAniState[i].Exit = DamageAniExit;
            }
            yDeadAniState[] deadAniState = MyAni.GetBehaviours<yDeadAniState>();
            for( int i = 0; i < deadAniState.Length; i++ )
            {
                deadAniState[i].Enter = DeadAniEnter;
                deadAniState[i].Exit = DeadAniExit;
            }
            ySkillAniState[] skillAniState = MyAni.GetBehaviours<ySkillAniState>();
            for( int i = 0; i < skillAniState.Length; i++ )
            {
                skillAniState[i].Enter = SkillAniEnter;
                skillAniState[i].Exit = SkillAniExit;
            }
        }
    }
    
    /// <summary>
    /// Sets the physics layer, the layer the range system targets and the path. Enemies target
    /// "Player" and walk EnemyPath; players target "Enemy" and walk ArmyPath.
    /// </summary>
    public void SetOwner( UNITOWNER owner )
    {
        MyOwner = owner;
        if( MyOwner == UNITOWNER.ENEMY )
        {
            gameObject.layer = LayerMask.NameToLayer("Enemy");
            if( MyRange != null )
            {
                MyRange.Targetlayer = LayerMask.NameToLayer("Player");
            }
            MyPath = MyMap.EnemyPath;
        }
        else if( MyOwner == UNITOWNER.PLAYER )
        {
            gameObject.layer = LayerMask.NameToLayer("Player");
            if( MyRange != null )
            {
                MyRange.Targetlayer = LayerMask.NameToLayer("Enemy");
            }
            MyPath = MyMap.ArmyPath;
        }
        
        if( UnitType == UNITTYPE.SPELL )
        {
            ySpell spell = GetComponent<ySpell>();
            spell.SetOwner( owner );
        }
    }
    

    
    /// <summary>
    /// Spawns the death effect at the unit's position, hides the model and destroys the unit. If
    /// the unit still has HP, meaning it blew up instead of being killed, it deals its remaining HP
    /// as damage to every target within fMyAttackRange.
    /// </summary>
    void Explore()
    {

        GameObject go = Instantiate( DeathEffect );
        // Setting the parent, then local values, then moving to the unit's parent puts the effect
        // exactly where the unit is; Unity keeps the world pose when the parent changes, so the
        // effect then stays put instead of following the unit.
        go.transform.parent = transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.transform.parent = transform.parent;
        
        
        MyAni.gameObject.SetActive(false);
        
        if( MyAtt.HP > 0.0f )
        {
            GameObject[] targets = MyRange.GetWideTarget( fMyAttackRange );
            if( targets != null )
            {
                for( int i = 0;i < targets.Length; i++ )
                {
                    yUnitCtrl unit = targets[i].GetComponent< yUnitCtrl >();
                    unit.OnDamage( MyAtt.HP, DamageEffect, MySoundlist.Damage, false);
                }
            }
        }
        
        MyState = EnemyState.DEADED;
        // fMyAttackTime is reset here because DEAD also uses it as the sink depth.
        fMyAttackTime = 0.0f;
        Destroy( gameObject );
    }
    
    /// <summary>
    /// Raised by yUnitAttribute when the unit dies. A character starts a 10 second DOWN phase,
    /// stops moving, pays kill gold in challenge mode, moves to a corpse layer, turns off its skill
    /// and collider, and darkens its materials.
    /// </summary>
    void OnDead()
    {
        if( UnitType == UNITTYPE.SPELL )
        {
            Destroy( gameObject );
            return;
        }
        MyState = EnemyState.DOWN;
        fMyAttackTime = 0.0f;
        MyAni.CrossFadeInFixedTime( "die", 0.2f );
        // Giving its own transform as the destination holds the unit where it stands.
        MyAstar.SetDestination( transform, true );

        if( MyOwner == UNITOWNER.ENEMY )
        {
            if( DB.Instance.MyPlayMode == PLAYMODE.CHALLENGE )
            {
                MyMap.MyPlayManager.InfinityGold += gameObject.GetComponent< yUnitAttribute >().Cost;
                MyMap.MyPlayManager.InfinityGetKillCost += gameObject.GetComponent< yUnitAttribute >().Cost;
                MyMap.MyPlayManager.LabelGetGold.text = "Gold: " + MyMap.MyPlayManager.InfinityGold.ToString() + " Cost1: " + MyMap.MyPlayManager.InfinityGetGoalCost.ToString() + " Cost2: " + MyMap.MyPlayManager.InfinityGetKillCost.ToString();
            }
            
            // The range systems target only the "Player" and "Enemy" layers set in SetOwner, so
            // after this move the corpse no longer counts as a target.
            gameObject.layer = LayerMask.NameToLayer("EnemyCorpse");
        }else if( MyOwner == UNITOWNER.PLAYER )
        {
            gameObject.layer = LayerMask.NameToLayer("PlayerCorpse");
        }
        
        if( MySkill != null )
        {
            MySkill.enabled = false;
        }
        

        gameObject.GetComponent<CapsuleCollider>().isTrigger = true;
        gameObject.GetComponent<CapsuleCollider>().enabled = false;
        

        


        MyAstar.OnDead();
        MyMap.MyPlayManager.OnCheckDeadTarget( MyOwner );
        
        if( MySoundlist.Dead != null )
        {
            SOUND.Instance.OneShotSound( MySoundlist.Dead, 1.0f );
        }
        
        DeadEffect();

    }
    
    /// <summary>
    /// The BATTLE check keeps an attack animation that fires during another state from changing
    /// MyBattleState; ATTACK stops the cooldown in Update until the exit handler sets it back to
    /// WAIT.
    /// </summary>
    void AttackAniEnter()
    {
        if( MyState == EnemyState.BATTLE )
        {
            MyBattleState = EnemyBattleState.ATTACK;
        }
        
        if( HitEffectlist != null && HitEffectlist.Length > 0 )
        {
            for( int i = 0; i < HitEffectlist.Length; i++ )
            {
                HitEffectlist[i].SetActive(true);
            }
        }

    }
    
    void AttackAniExit() 
    {
        if( MyState == EnemyState.BATTLE )
        {
            MyBattleState = EnemyBattleState.WAIT;
        }

        if( HitEffectlist != null && HitEffectlist.Length > 0 )
        {
            for( int i = 0; i < HitEffectlist.Length; i++ )
            {
                HitEffectlist[i].SetActive(false);
            }
        }
        // Destroys the attack prop made in OnAttack and shows the idle prop again.
        AniLinkedObjectActive("idle");
    }
    
    /// <summary>
    /// JUSTGO and DAMAGESTOP units stop in place during the hit reaction; NORMAL units in BATTLE
    /// only pause their attack timer by switching to DAMAGE.
    /// </summary>
    void DamageAniEnter()
    {
        if( MyMoveType == MOVETYPE.JUSTGO || MyMoveType == MOVETYPE.DAMAGESTOP )
        {
            if( PlayingDamageAni == false )
            {
                DontMove();
                PlayingDamageAni = true;
            }
        }else if( MyMoveType == MOVETYPE.NORMAL )
        {
            if( MyState == EnemyState.BATTLE )
            {
                MyBattleState = EnemyBattleState.DAMAGE;
            }
        }
    }
    
    /// <summary>
    /// Brings back the run animation unless a skill is running, then releases the movement lock
    /// taken on entry. CanMove restores speed only when no other lock is left.
    /// </summary>
    void DamageAniExit() 
    {
        if( MyMoveType == MOVETYPE.JUSTGO || MyMoveType == MOVETYPE.DAMAGESTOP )
        {
            if( MyState != EnemyState.SKILL )
            {
                MyAni.CrossFadeInFixedTime( AniLinkedObjectActive("run"), 0.2f );
            }
            PlayingDamageAni = false;
            CanMove();
        }else if( MyMoveType == MOVETYPE.NORMAL )
        {
            if( MyState == EnemyState.BATTLE )
            {
                MyBattleState = EnemyBattleState.WAIT;
            }
        }

    }
    
    void DeadAniEnter()
    {
        
    }
    
    /// <summary>
    /// Runs only when a DeathEffect is assigned; without one the unit stays on the normal DOWN and
    /// DEAD sinking path.
    /// </summary>
    public void OnDeathEffect()
    {
        if( DeathEffect != null )
        {
            Explore();
        }
    }
    
    void DeadAniExit() 
    {

    }
    
    /// <summary>
    /// Sets red, green and blue to 0.3 and keeps alpha, on each skinned and regular mesh material
    /// that has a _Color property. Renderer.materials gives per-renderer instances, so other units
    /// that share the material keep their colours.
    /// </summary>
    void DeadEffect()
    {
        SkinnedMeshRenderer[] mrs = GetComponentsInChildren< SkinnedMeshRenderer >();
        for( int i = 0; i < mrs.Length; i++ )
        {
            Material[] ms = mrs[i].materials;
            for( int j = 0; j < ms.Length; j++ )
            {
                if( ms[j].HasProperty( "_Color" ) )
                {
                    Color c = ms[j].color;
                    c.r = c.g = c.b = 0.3f;
                    ms[j].color = c;
                }
            }
        }
        
        MeshRenderer[] mrs2 = GetComponentsInChildren< MeshRenderer >();
        for( int i = 0; i < mrs2.Length; i++ )
        {
            Material[] ms = mrs2[i].materials;
            for( int j = 0; j < ms.Length; j++ )
            {
                if( ms[j].HasProperty( "_Color" ) )
                {
                    Color c = ms[j].color;
                    c.r = c.g = c.b = 0.3f;
                    ms[j].color = c;
                }
            }
        }
    }
    
    
    void SkillAniEnter()
    {
       
    }
    

    
    /// <summary>
    /// When the skill animation ends, its cooldown restarts and the unit goes back to SEEK to look
    /// for a new target.
    /// </summary>
    void SkillAniExit()
    {
        if( MySkill != null )
        {
            MySkill.OnResetCoolTime();
            Debug.Log( "Skill cooltime reset" );
        }
        
        OnChangeState( EnemyState.SEEK );
    }
    
    void Update()
    {
        if( UnitType == UNITTYPE.SPELL )
        {
            return;
        }
        
        
        // With the timer at its Awake value this moves on in the first frame; the switch to SEEK
        // is direct and skips OnChangeState's entry actions.
        if( MyState == EnemyState.WAIT )
        {
            fMyAttackTime += yGametime.Instance.GameTimeDelta;
            if( fMyAttackTime >= 0.1f )
            {
                fMyAttackTime = 0.0f;
                MyState = EnemyState.SEEK;
                SetNavigation();
            }
        }else if( MyState == EnemyState.SEEK )
        {
            // A NORMAL unit without a target in range falls through to TOGATE; the other move
            // types go there at once.
            if( MyMoveType == MOVETYPE.NORMAL )
            {
                if( !OnSeekBattleTarget() )
                {
                    OnChangeState( EnemyState.TOGATE );
                }
            }else if( MyMoveType == MOVETYPE.DAMAGESTOP )
            {
                OnChangeState( EnemyState.TOGATE );
            }else if( MyMoveType == MOVETYPE.JUSTGO )
            {
                OnChangeState( EnemyState.TOGATE );
            }

        }else if( MyState == EnemyState.TOGATE )
        {
            // With no target the distance is to the navigator's destination. Within 1 unit, either
            // the whole path is used up and the unit scores, or the path point at MyGateIndex
            // becomes the target and the index moves forward.
            if( GetTargetDistance() < 1.0f )
            {
                if( MyGateIndex == PATH.Length )
                {
                    //score event
                    if( MyOwner == UNITOWNER.ENEMY )
                    {
                        MyMap.MyPlayManager.UpdateEnemyScore(1);
                    }else if( MyOwner == UNITOWNER.PLAYER )
                    {
                        if( DB.Instance.MyPlayMode == PLAYMODE.STORY )
                        {
                            MyMap.MyPlayManager.UpdatePlayerScore(1);
                        }else if( DB.Instance.MyPlayMode == PLAYMODE.CHALLENGE )
                        {
                            // Challenge mode also passes the unit's cost along with the score.
                            MyMap.MyPlayManager.UpdateInfinityPlayerScore(1, gameObject.GetComponent< yUnitAttribute >().Cost);
                        }
                    }
                    MyState = EnemyState.SUCCESS;
                    GameObject go = Instantiate( MyMap.GoalinEffect );
                    if( MyOwner == UNITOWNER.ENEMY )
                    {
                        go.transform.parent = MyMap.EnemyPath[ MyMap.EnemyPath.Length -1 ].transform;
                    }
                    else if( MyOwner == UNITOWNER.PLAYER )
                    {
                        go.transform.parent = MyMap.ArmyPath[ MyMap.ArmyPath.Length -1 ].transform;
                    }
                    
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localRotation = new Quaternion( 0.0f, 0.0f, 0.0f, 1.0f );
                    go.transform.localScale = Vector3.one;
                    
                    yAutoDestroy destroyer = go.AddComponent<yAutoDestroy>();
                    destroyer.DestroyTime = 3.0f;
                    // DestroyImmediate removes the unit within this frame, so nothing later in
                    // this Update or in other scripts this frame sees it at the goal.
                    DestroyImmediate( gameObject );
                }else
                {
                    OnChangeNaviState(true);
                    MyTarget = PATH[MyGateIndex];
                    MyAstar.SetDestination(MyTarget.transform, false);
                    MyAni.CrossFadeInFixedTime( AniLinkedObjectActive("run"), 0.2f );
                    MyGateIndex ++;
                }
            }
            
            // A NORMAL unit walking the path checks for targets every 0.5 seconds of game time and
            // breaks off into MOVE if it finds one.
            if( MyMoveType == MOVETYPE.NORMAL )
            {
                SeekCheckTime += yGametime.Instance.GameTimeDelta;
                if( SeekCheckTime >= 0.5f )
                {
                    SeekCheckTime = 0.0f;
                    OnSeekBattleTarget();
                }
            }
        }else if( MyState == EnemyState.MOVE )
        {
            if( MyMoveType == MOVETYPE.NORMAL )
            {
                if( MyTarget == null )
                {
                    OnChangeState( EnemyState.SEEK );
                }else
                {
                    // The destination is set again each frame so the unit follows a moving target.
                    MyAstar.SetDestination(MyTarget.transform, false);
                    
                    if( GetTargetDistance() <= fMyBattleRange )
                    {
                        OnChangeState( EnemyState.BATTLE );
                    }
                }
            }
        }else if( MyState == EnemyState.BATTLE )
        {
            if( GetTargetDistance() > fMyAttackRange )
            {
                OnChangeState( EnemyState.MOVE );
            }else
            {
                if( yGameUtil.Instance.IsTargetLive( MyTarget ) )
                {
                    Quaternion targetRotation = Quaternion.LookRotation( MyTarget.transform.position - transform.position );
                    // Turns toward the target; with a delta of 0.02 seconds each frame covers one
                    // tenth of the remaining angle.
                    transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 5.0f *  yGametime.Instance.GameTimeDelta  );

                    if( MyBattleState == EnemyBattleState.WAIT)
                    {
                        // A stunned unit's cooldown does not advance, which delays its next attack
                        // for as long as the stun lasts.
                        if( !MyAtt.CheckState(yUnitAttribute.DEBUFF_TYPE.STURN) )
                        {
                            fMyAttackTime += yGametime.Instance.GameTimeDelta;
                        }
                        if( fMyAttackTime >= fMyAttackDelay )
                        {
                            fMyAttackTime = 0.0f;
                            // This only starts the animation; the damage is dealt in OnAttack, and
                            // AttackAniEnter blocks another swing until the animation ends.
                            MyAni.CrossFadeInFixedTime( "attack01", 0.2f );
                            
                            if( MySoundlist.Hit != null )
                            {
                                SOUND.Instance.OneShotSound( MySoundlist.Hit, 1.0f );
                            }
                        }
                    }
                    
                    
                    
                    
                }else
                {
                    OnChangeState( EnemyState.SEEK );
                }
            }
        }else if( MyState == EnemyState.DOWN )
        {
            // The corpse lies for 10 seconds of game time before it starts to sink.
            fMyAttackTime += yGametime.Instance.GameTimeDelta;
            if( fMyAttackTime >= 10.0f )
            {
                MyState = EnemyState.DEAD;
                fMyAttackTime = 0.0f;
            }
        }else if( MyState == EnemyState.DEAD )
        {
            // The timer counts down from 0 and is used directly as local height, so the body sinks
            // from y = 0 down to y = -2 over 2 seconds and is then destroyed.
            fMyAttackTime -= yGametime.Instance.GameTimeDelta;
            Vector3 pos = transform.localPosition;
            pos.y = fMyAttackTime;
            transform.localPosition = pos;
            if( fMyAttackTime <= -2.0f )
            {
                MyState = EnemyState.DEADED;
                fMyAttackTime = 0.0f;
                Destroy( gameObject );
            }
        }
    }
    
    /// <summary>
    /// Only NORMAL units that are searching or walking the path react to a new target entering
    /// range.
    /// </summary>
    void OnTargetAdd()
    {
        if( MyMoveType == MOVETYPE.JUSTGO || MyMoveType == MOVETYPE.DAMAGESTOP )
        {
            return;
        }
        if( MyState == EnemyState.SEEK || MyState == EnemyState.TOGATE )
        {
            MyTarget = MyRange.GetTarget();
            if( MyTarget != null )
            {
                OnChangeState( EnemyState.MOVE );
            }
        }
    }

    void OnFriendAdd()
    {
        
    }

    /// <summary>
    /// Measures to MyTarget when there is one, otherwise to the navigator's destination; TOGATE and
    /// BATTLE both depend on this fallback.
    /// </summary>
    float GetTargetDistance()
    {
        if( MyTarget != null )
        {
            return Vector3.Distance( transform.position, MyTarget.transform.position );
        }else
        {
            return Vector3.Distance( transform.position, MyAstar.Destination );
        }
    }

    void OnTargetRemove( GameObject obj )
    {

    }

    void OnFriendRemove( GameObject obj )
    {

    }

    
    /// <summary>
    /// Ignores every request once the unit is DOWN or later, and ignores a request for the state it
    /// is already in. MyState is set before the liveness check, so a dead object gets the new state
    /// but none of the entry actions below.
    /// </summary>
    public void OnChangeState( EnemyState state )
    {
        if( MyState >= EnemyState.DOWN )
        {
            return;
        }
        
        if( MyState != state )
        {
            MyState = state;
            
    
            if( yGameUtil.Instance.IsTargetLive( gameObject ) == false )
            {
                return;
            }

            switch( state )
            {
            case EnemyState.TOGATE:
                OnChangeNaviState(true);
                // The index is not advanced here; Update advances it when the unit comes within 1
                // unit of the target.
                if( MyGateIndex < PATH.Length )
                {
                    MyTarget = PATH[MyGateIndex];
                    MyAstar.SetDestination(MyTarget.transform, false);
                }
                MyAni.CrossFadeInFixedTime(  AniLinkedObjectActive("run"), 0.2f );
                break;
            case EnemyState.SEEK:
                MyTarget = null;
                OnChangeNaviState(true);
                MyAstar.SetDestination(transform, true);
                MyAni.CrossFadeInFixedTime(  AniLinkedObjectActive("idle"), 0.2f );
                break;
            case EnemyState.MOVE:
                if( MyTarget == null )
                {
                    // A MOVE request with no target becomes SEEK; the recursive call passes the
                    // equality check because MyState is already MOVE.
                    OnChangeState(EnemyState.SEEK);
                }else
                {
                    OnChangeNaviState(true);
                    MyAstar.SetDestination(MyTarget.transform, false);
                    MyAni.CrossFadeInFixedTime(  AniLinkedObjectActive("run"), 0.2f );
                }
                break;
            case EnemyState.BATTLE:
                // Holds position and sets WAIT, so the cooldown starts running again from whatever
                // fMyAttackTime already holds.
                MyAstar.SetDestination(transform, true);
                OnChangeNaviState(false);
                MyBattleState = EnemyBattleState.WAIT;
                MyAni.CrossFadeInFixedTime(  AniLinkedObjectActive("idle"), 0.2f );
                break;
            case EnemyState.SKILL:
                MyAstar.SetDestination(transform, true);
                MyBattleState = EnemyBattleState.WAIT;
                MyAni.CrossFadeInFixedTime(  "skill", 0.2f );
                if( MySoundlist.Skill != null )
                {
                    SOUND.Instance.OneShotSound( MySoundlist.Skill, 1.0f );
                }
                break;
            }
        }
    }
    
    void OnChangeNaviState( bool bActive )
    {
    }
    
    void OnSkill01()
    {
        if( MySkill != null )
        {
            MySkill.SkillAction();
        }
    }
    
    /// <summary>
    /// Deals the actual hit for the current attack. It does nothing if there is no target, and
    /// drops a target that is no longer alive. Melee damages directly according to MyHitType;
    /// ranged and cannon attackers spawn a projectile that carries the damage, target layer and
    /// target.
    /// </summary>
    void OnAttack()
    {
        if( MyTarget == null )
        {
            return;
        }
        
        if(  yGameUtil.Instance.IsTargetLive( MyTarget ) == false )
        {
            MyTarget = null;
            return;
        }
        
        // Creates a new attack prop under TrLinkedObj; the run and idle branches of
        // AniLinkedObjectActive destroy it again.
        AniLinkedObjectActive("attack");
        
        if( MySoundlist.Fire != null )
        {
            SOUND.Instance.OneShotSound( MySoundlist.Fire, 1.0f );
        }
        if( MyAttackType == ATTACKTYPE.MELEE )
        {
            if( MyHitType == HITTYPE.WIDE )
            {
                GameObject[] targets = MyRange.GetWideTarget(fMyAttackRange);
                if( targets != null )
                {
                    for( int i = 0;i < targets.Length; i++ )
                    {
                        yUnitCtrl unit = targets[i].GetComponent< yUnitCtrl >();
                        unit.OnDamage( MyAtt.GetDamage(), DamageEffect, MySoundlist.Damage, false);



                        
                        // The HAMMEROFTHUNDER treasure adds a STURN debuff to each unit this
                        // attack hits.
                        if( MyAtt.MyTreasure.IsAbilty( TREASURE.HAMMEROFTHUNDER ) )
                        {
                            unit.MyAtt.AddDeBuff( yUnitAttribute.DEBUFF_TYPE.STURN, 0.0f, 2.0f, 0.0f, BATTLEEFFECT.GetEffectResource( yBattleEffectList.BATTLEEFFECT.STURN ) );
                        }

                    }
                }
            }else if( MyHitType == HITTYPE.SINGLE )
            {
                MyTarget.GetComponent< yUnitCtrl >().OnDamage( MyAtt.GetDamage(), DamageEffect, MySoundlist.Damage, false);
                
                if( MyAtt.MyTreasure.IsAbilty( TREASURE.HAMMEROFTHUNDER ) )
                {
                    MyTarget.GetComponent< yUnitCtrl >().MyAtt.AddDeBuff( yUnitAttribute.DEBUFF_TYPE.STURN, 0.0f, 2.0f, 0.0f, BATTLEEFFECT.GetEffectResource( yBattleEffectList.BATTLEEFFECT.STURN ) );
                }
            }else if( MyHitType == HITTYPE.DOUBLE )
            {
                GameObject[] targets = MyRange.GetNearTargetList();
                // Hits the two nearest targets only when at least two are in range; otherwise it
                // falls back to a single hit on MyTarget.
                if( targets.Length > 1 )
                {
                    targets[0].GetComponent< yUnitCtrl >().OnDamage( MyAtt.GetDamage(), DamageEffect, MySoundlist.Damage, false);
                    
                    if( MyAtt.MyTreasure.IsAbilty( TREASURE.HAMMEROFTHUNDER ) )
                    {
                        targets[0].GetComponent< yUnitCtrl >().MyAtt.AddDeBuff( yUnitAttribute.DEBUFF_TYPE.STURN, 0.0f, 2.0f, 0.0f, BATTLEEFFECT.GetEffectResource( yBattleEffectList.BATTLEEFFECT.STURN ) );
                    }

                    targets[1].GetComponent< yUnitCtrl >().OnDamage( MyAtt.GetDamage(), DamageEffect, MySoundlist.Damage, false);
                    
                    if( MyAtt.MyTreasure.IsAbilty( TREASURE.HAMMEROFTHUNDER ) )
                    {
                        targets[1].GetComponent< yUnitCtrl >().MyAtt.AddDeBuff( yUnitAttribute.DEBUFF_TYPE.STURN, 0.0f, 2.0f, 0.0f, BATTLEEFFECT.GetEffectResource( yBattleEffectList.BATTLEEFFECT.STURN ) );
                    }
                }else
                {
                    MyTarget.GetComponent< yUnitCtrl >().OnDamage( MyAtt.GetDamage(), DamageEffect, MySoundlist.Damage, false);
                    
                    if( MyAtt.MyTreasure.IsAbilty( TREASURE.HAMMEROFTHUNDER ) )
                    {
                        MyTarget.GetComponent< yUnitCtrl >().MyAtt.AddDeBuff( yUnitAttribute.DEBUFF_TYPE.STURN, 0.0f, 2.0f, 0.0f, BATTLEEFFECT.GetEffectResource( yBattleEffectList.BATTLEEFFECT.STURN ) );
                    }
                }


            }
        }else if( MyAttackType ==  ATTACKTYPE.RANGE  || MyAttackType ==  ATTACKTYPE.MAGIC)
        {
            if( MyShootType == SHOOTTYPE.ARROW )
            {
       
                GameObject obj = null;
                if( AttackEffect != null )
                {
                    obj = Instantiate( AttackEffect );
                }else
                {
                    // With no AttackEffect assigned, a default projectile is loaded from
                    // Resources; the ELEC, MAGIC and BOMB branches do the same with their own
                    // paths.
                    obj = (GameObject)( Instantiate( Resources.Load("Unit/Others/Arrow")) );
                }
                
                obj.transform.parent = transform;
                obj.transform.localScale = Vector3.one;
                // Starts the projectile 1.5 units above the unit's origin, facing the target, and
                // then detaches it so it moves on its own.
                obj.transform.localPosition = new Vector3( 0.0f, 1.5f, 0.0f );
                obj.transform.parent = transform.parent;
                obj.transform.rotation = Quaternion.LookRotation( MyTarget.transform.position - transform.position );
                yRangeArrowCtrl.ADDEDSKILL addedskill = yRangeArrowCtrl.ADDEDSKILL.NONE;
                // The LOVEOFWIDOWSPIDER treasure gives arrow and ELEC shots the VENOM extra
                // effect; FROZENHEART gives MAGIC shots FROZEN.
                if( MyAtt.MyTreasure.IsAbilty( TREASURE.LOVEOFWIDOWSPIDER ) )
                {
                    addedskill = yRangeArrowCtrl.ADDEDSKILL.VENOM;
                }
                obj.GetComponent< yRangeArrowCtrl >().Set( this, MyRange.Targetlayer, MyAtt.GetDamage(), MyTarget.transform, addedskill );
            }
            if( MyShootType == SHOOTTYPE.ELEC )
            {
                GameObject obj = null;
                if( AttackEffect != null )
                {
                    obj = Instantiate( AttackEffect );
                }else
                {
                    obj = (GameObject)( Instantiate( Resources.Load("Unit/Others/Elecball")) );
                }
                
                
                
                obj.transform.parent = transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = new Vector3( 0.0f, 1.5f, 0.0f );
                obj.transform.parent = transform.parent;
                obj.transform.rotation = Quaternion.LookRotation( MyTarget.transform.position - transform.position );
                yRangeArrowCtrl.ADDEDSKILL addedskill = yRangeArrowCtrl.ADDEDSKILL.NONE;
                if( MyAtt.MyTreasure.IsAbilty( TREASURE.LOVEOFWIDOWSPIDER ) )
                {
                    addedskill = yRangeArrowCtrl.ADDEDSKILL.VENOM;
                }
                obj.GetComponent< yRangeArrowCtrl >().Set( this, MyRange.Targetlayer, MyAtt.GetDamage(), MyTarget.transform, addedskill );
            }else if( MyShootType == SHOOTTYPE.MAGIC )
            {
                GameObject obj = null;
                if( AttackEffect != null )
                {
                    obj = Instantiate( AttackEffect );
                }else
                {
                    obj = (GameObject)( Instantiate( Resources.Load("Unit/Others/Magicball")) );
                }
                obj.transform.parent = transform;
                
                
                
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = new Vector3( 0.0f, 1.0f, 0.0f );
                obj.transform.parent = transform.parent;
                obj.transform.rotation = Quaternion.LookRotation( MyTarget.transform.position - transform.position );
                yRangeArrowCtrl.ADDEDSKILL addedskill = yRangeArrowCtrl.ADDEDSKILL.NONE;
                if( MyAtt.MyTreasure.IsAbilty( TREASURE.FROZENHEART ) )
                {
                    addedskill = yRangeArrowCtrl.ADDEDSKILL.FROZEN;
                }
                obj.GetComponent< yRangeArrowCtrl >().Set( this, MyRange.Targetlayer, MyAtt.GetDamage(), MyTarget.transform, addedskill );
            }
        }else if( MyAttackType == ATTACKTYPE.CANNON )
        {
            if( MyShootType == SHOOTTYPE.BOMB )
            {
                
                GameObject obj = null;
                if( AttackEffect != null )
                {
                    obj = Instantiate( AttackEffect );
                }else
                {
                    obj = (GameObject)( Instantiate( Resources.Load("Unit/Others/Bomb") ) );
                }
                obj.transform.parent = transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = new Vector3( 0.0f, 1.5f, 0.0f );
                obj.transform.parent = transform.parent;
                obj.transform.rotation = Quaternion.LookRotation( MyTarget.transform.position - transform.position );
                Vector3 objpos = obj.transform.position;
                // Moves the bomb 2.5 units forward along its facing, so it starts in front of the
                // unit.
                objpos += obj.transform.forward * 2.5f;
                obj.transform.position = objpos;
                obj.GetComponent< yShootedBombCtrl>().Init( MyTarget.transform.position, 10.0f, MyAtt.GetDamage(), MyRange.Targetlayer );
            }else if( MyShootType == SHOOTTYPE.MAGIC )
            {
                bool bFrozen = MyAtt.MyTreasure.IsAbilty( TREASURE.FROZENHEART );
                GameObject obj = null;
                if( AttackEffect != null )
                {
                    obj = Instantiate( AttackEffect );
                }else
                {
                    obj = (GameObject)( Instantiate( Resources.Load("Unit/Others/Magicball") ) );
                }
                obj.transform.parent = transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = new Vector3( 0.0f, 1.0f, 0.0f );
                obj.transform.parent = transform.parent;
                obj.transform.rotation = Quaternion.LookRotation( MyTarget.transform.position - transform.position );
                // This branch fills the projectile's fields one by one instead of calling Set, so
                // no extra skill is passed.
                obj.GetComponent< yRangeArrowCtrl >().MyOwner = this;
                obj.GetComponent< yRangeArrowCtrl >().TargetLayer = MyRange.Targetlayer; ;
                obj.GetComponent< yRangeArrowCtrl >().Damage = MyAtt.GetDamage();
                obj.GetComponent< yRangeArrowCtrl >().trTarget = MyTarget.transform;
            }
        }
    }

    
    /// <summary>
    /// Plays the hit sound, starts the damage animation for JUSTGO and DAMAGESTOP units (or for any
    /// unit when bAction is true) unless it is using a skill or already dead, lowers HP through
    /// yUnitAttribute, and shows a hit effect. If no effect is given, the effect manager's default
    /// damage effect is used.
    /// </summary>
    public void OnDamage( float Damage, GameObject Effect, AudioClip soundclip, bool bAction = false )
    {
        if( soundclip != null )
        {
            SOUND.Instance.OneShotSound( soundclip, 1.0f );
        }
        
        if( bAction == true || MyMoveType == MOVETYPE.JUSTGO || MyMoveType == MOVETYPE.DAMAGESTOP )
        {
            if( MyState != EnemyState.SKILL && MyState != EnemyState.DEAD && MyState != EnemyState.DEADED )
            {
                MyAni.CrossFadeInFixedTime(  "damage", 0.2f );
            }
        }
        
        MyAtt.OnDamage( Damage );
        if( Effect != null )
        {
            OnCreateEffect(Effect);
        }else
        {
            OnCreateEffect( MyMap.MyPlayManager.MyEffectManager.GetEffectResource( yBattleEffectList.BATTLEEFFECT.DAMAGE ) );
        }
    }
    
    /// <summary>
    /// The effect stays attached, 1 unit above the unit's origin, so it follows the unit until it
    /// is destroyed after 3 seconds.
    /// </summary>
    public void OnCreateEffect( GameObject source )
    {
        if( source != null )
        {
            GameObject obj = Instantiate( source );
            obj.transform.parent = transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3( 0.0f, 1.0f, 0.0f );
            obj.transform.parent = transform;
            yAutoDestroy destroyer = obj.AddComponent<yAutoDestroy>();
            destroyer.DestroyTime = 3.0f;
        }
    }
    
    /// <summary>
    /// Returns true and switches to MOVE when the range system reports a target; returns false with
    /// no change if there is no range system or no target.
    /// </summary>
    bool OnSeekBattleTarget()
    {
        if( MyRange != null)
        {
            if( MyRange.GetTarget() != null )
            {
                MyTarget = MyRange.GetTarget();
                OnChangeState( EnemyState.MOVE );
                return true;
            }
        }
        return false;
    }
    

    //스피드 관련 - 시작
    List<bool> Movable = new List<bool>();
    /// <summary>
    /// Each call adds one movement lock and sets the speed to 0; each CanMove removes one. Speed
    /// comes back only after every lock is gone.
    /// </summary>
    public void DontMove()
    {
        Movable.Add( true );
        MyAstar.Movespeed = 0.0f;
    }
    
    public void CanMove()
    {
        if( Movable.Count > 0 )
        {
            // Every entry is true, so this just removes one lock.
            Movable.Remove( Movable[ Movable.Count - 1 ] );
        }
        
        if( Movable.Count == 0 )
        {
            // Restores speed with the current modifiers applied, not the speed from before the
            // lock.
            MyAstar.Movespeed = MyOrgMoveSpeed * (1.0f + MaxIncreaseMoveSpeed + MaxReduceMoveSpeed);
        }
    }
    
    
    
    /// <summary>
    /// Keyed by modifier id. Positive values slow attacks by lengthening the delay and are stored
    /// in the Reduce dictionary; negative values speed them up and are stored in the Increase
    /// dictionary.
    /// </summary>
    Dictionary<int, float> MyReduceAttackSpeed = new Dictionary<int, float>();
    Dictionary<int, float> MyIncreaseAttackSpeed = new Dictionary<int, float>();
    
    /// <summary>
    /// The largest positive slow-down, capped at 0.99, or 0 when there is none.
    /// </summary>
    float MaxReduceAttackSpeed
    {
        get
        {
            float maxvalue = 0.0f;
            foreach( KeyValuePair<int, float> skill in MyReduceAttackSpeed )
            {
                if( maxvalue < skill.Value )
                {
                    maxvalue = skill.Value;
                }
            }
            
            if( maxvalue >= 1.0f )
            {
                maxvalue = 0.99f;
            }
            if( maxvalue < 0.0f )
            {
                maxvalue = 0.0f;
            }
            return maxvalue;
        }
    }
    
    /// <summary>
    /// The most negative speed-up, kept above -1 (at most -0.99), or 0 when there is none.
    /// </summary>
    float MaxIncreaseAttackSpeed
    {
        get
        {
            float maxvalue = 0.0f;
            foreach( KeyValuePair<int, float> skill in MyIncreaseAttackSpeed )
            {
                if( maxvalue > skill.Value )
                {
                    maxvalue = skill.Value;
                }
            }
            if( maxvalue <= -1.0f )
            {
                maxvalue = -0.99f;
            }
            if( maxvalue > 0.0f )
            {
                maxvalue = 0.0f;
            }
            return maxvalue;
        }
    }

    /// <summary>
    /// Adds a modifier and recomputes the delay as base × (1 + largest slow-down + largest
    /// speed-up). With a base of 1.0, +0.5 and -0.3 give 1.0 × 1.2 = 1.2 seconds. Only the
    /// strongest modifier of each sign counts, v = 0 records nothing, and an id that is already
    /// present throws from Dictionary.Add.
    /// </summary>
    public void ChangeAttackSpeed( int id, float v )
    {
        if( v > 0.0f )
        {
            MyReduceAttackSpeed.Add( id, v );
        }else if( v < 0.0f )
        {
            MyIncreaseAttackSpeed.Add( id, v );
        }
        
        fMyAttackDelay = MyOrgAttackSpeed * (1.0f + MaxReduceAttackSpeed + MaxIncreaseAttackSpeed );
    }
    
    /// <summary>
    /// Removes the id from both dictionaries, since it can be in only one, and recomputes the delay
    /// from what is left.
    /// </summary>
    public void RecoverAttackSpeed( int id )
    {
        MyReduceAttackSpeed.Remove( id );
        MyIncreaseAttackSpeed.Remove( id );
        fMyAttackDelay = MyOrgAttackSpeed * (1.0f + MaxReduceAttackSpeed + MaxIncreaseAttackSpeed );
    }
    
    
    //speed variables
    Dictionary<int, float> MyReduceMoveSpeed = new Dictionary<int, float>();
    Dictionary<int, float> MyIncreaseMoveSpeed = new Dictionary<int, float>();
    
    float MyMoveSpeed;
    float MyOrgAttackSpeed;
    float MyOrgMoveSpeed;

    /// <summary>
    /// The most negative move modifier, kept above -1 (at most -0.99), or 0 when there is none.
    /// </summary>
    float MaxReduceMoveSpeed
    {
        get
        {
            float maxvalue = 0.0f;
            foreach( KeyValuePair<int, float> skill in MyReduceMoveSpeed )
            {
                if( maxvalue > skill.Value )
                {
                    maxvalue = skill.Value;
                }
            }
            if( maxvalue <= -1.0f )
            {
                maxvalue = -0.99f;
            }
            if( maxvalue > 0.0f )
            {
                maxvalue = 0.0f;
            }
            return maxvalue;
        }
    }
    
    /// <summary>
    /// The largest positive move modifier, capped at 0.99, or 0 when there is none.
    /// </summary>
    float MaxIncreaseMoveSpeed
    {
        get
        {
            float maxvalue = 0.0f;
            foreach( KeyValuePair<int, float> skill in MyIncreaseMoveSpeed )
            {
                if( maxvalue < skill.Value )
                {
                    maxvalue = skill.Value;
                }
            }
            
            if( maxvalue >= 1.0f )
            {
                maxvalue = 0.99f;
            }
            if( maxvalue < 0.0f )
            {
                maxvalue = 0.0f;
            }
            return maxvalue;
        }
    }

    /// <summary>
    /// Positive v raises speed and negative v lowers it. Speed becomes base × (1 + largest increase
    /// + largest reduction); with a base of 4, +0.5 and -0.25 give 4 × 1.25 = 5. While a movement
    /// lock is held the new speed is only recorded, and CanMove applies it later.
    /// </summary>
    public void ChangeMoveSpeed( int id, float v )
    {
        
        if( v > 0.0f )
        {
            MyIncreaseMoveSpeed.Add( id, v );
        }else if( v < 0.0f )
        {
            MyReduceMoveSpeed.Add( id, v );
        }
        
        if( Movable.Count == 0 )
        {
            MyAstar.Movespeed = MyOrgMoveSpeed * (1.0f + MaxIncreaseMoveSpeed + MaxReduceMoveSpeed);
        }
    }
    
    public void RecoverMoveSpeed( int id )
    {
        MyReduceMoveSpeed.Remove( id );
        MyIncreaseMoveSpeed.Remove( id );
        
        if( Movable.Count == 0 )
        {
            MyAstar.Movespeed = MyOrgMoveSpeed * (1.0f + MaxIncreaseMoveSpeed + MaxReduceMoveSpeed);
        }
    }

    
    //스피드 관련-끝
    
    void OnSkillStart()
    {
        MySkill.OnSkillEffect();
    }
    
    /// <summary>
    /// Switches only when a NORMAL or DAMAGESTOP unit already has a target that is a different
    /// object; a unit with no target does not pick one up here.
    /// </summary>
    public void OnChangeAttackTarget( GameObject obj )
    {
        if( MyMoveType != MOVETYPE.JUSTGO &&  MyTarget != null && MyTarget.transform != obj.transform )
        {
            MyTarget = obj;
        }
    }
    
    /// <summary>
    /// Resets both the base and the current delay. Stored attack modifiers are not applied until
    /// the next ChangeAttackSpeed or RecoverAttackSpeed.
    /// </summary>
    public void SetAttackSpeed( float spd )
    {
        fMyAttackDelay = MyOrgAttackSpeed = spd;
    }
    
    /// <summary>
    /// A zero speed is ignored, so the base speed that the modifiers multiply never becomes 0
    /// through this call.
    /// </summary>
    public void SetMoveSpeed( float spd )
    {
        if( spd != 0.0f )
        {
            MyAstar.Movespeed = MyOrgMoveSpeed = spd;
        }
    }


    public Vector3 AttackAniLinkedObjectPos = Vector3.zero;
    /// <summary>
    /// Shows the prop that goes with the animation state, either run, idle or attack, and returns
    /// the state name so callers can pass it straight to CrossFadeInFixedTime as the animator
    /// state.
    /// </summary>
    string AniLinkedObjectActive( string state )
    {
        if( state == "run" )
        {
            if( AttackAniLinkedObject != null )
            {
                Destroy( AttackAniLinkedObject );
            }
            if( RunAniLinkedObject != null )
            {
                RunAniLinkedObject.SetActive( true );
            }
            if( IdleAniLinkedObject != null )
            {
                IdleAniLinkedObject.SetActive( false );
            }
        }else if( state == "idle" )
        {
            if( AttackAniLinkedObject != null )
            {
                Destroy( AttackAniLinkedObject );
            }
            if( RunAniLinkedObject != null )
            {
                RunAniLinkedObject.SetActive( false );
            }
            if( IdleAniLinkedObject != null )
            {
                IdleAniLinkedObject.SetActive( true );
            }
        }else if( state == "attack" )
        {
            if( AttackAniLinkedObjectResource != null )
            {
                AttackAniLinkedObject = Instantiate( AttackAniLinkedObjectResource );
                AttackAniLinkedObject.transform.parent = TrLinkedObj;
                AttackAniLinkedObject.transform.localPosition = AttackAniLinkedObjectPos;
                AttackAniLinkedObject.transform.localRotation = new Quaternion( 0.0f, 0.0f, 0.0f, 1.0f );
                AttackAniLinkedObject.transform.localScale = Vector3.one;
            }
            
            if( RunAniLinkedObject != null )
            {
                RunAniLinkedObject.SetActive( false );
            }
            if( IdleAniLinkedObject != null && AttackSameIdle == false)
            {
                IdleAniLinkedObject.SetActive( false );
            }
        }
        return state;
    }
    /// <summary>
    /// When true, the idle prop stays visible during attacks instead of being hidden.
    /// </summary>
    public bool AttackSameIdle = false;
}
