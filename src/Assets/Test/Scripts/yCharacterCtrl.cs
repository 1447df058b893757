// Base of the old prototype's hero, monsters and statue: HP, nav agent, legacy animation and the wait/move/battle state machine.
using UnityEngine;

/// <summary>
/// A subclass calls Init once and then Process from its Update. OnSeek, OnMove and OnBattle switch
/// State, and OnDamage lowers HP until State becomes US_DEAD, after which these calls are ignored.
/// </summary>
public class yCharacterCtrl : MonoBehaviour
{
    public enum UNIT_STATE
    {
        US_WAIT = 0,
        US_MOVE,
        US_BATTLE,
        US_SKILL,
        US_DEAD
    }

    /// <summary>
    /// MyNowHP takes this value in Awake, so a later change to MyMaxHP only moves the cap on heals.
    /// </summary>
    public float MyMaxHP = 100;
    protected float MyNowHP;

    public string[] AttackAnilist;
    public AudioClip DamageSound;
    public AudioClip FootStepSound;

    protected Animation MyAni;
    protected NavMeshAgent MyNav;
    protected yRangeSystem MyRange;
    protected GameObject MyTargetEnemy;
    protected int CurAttackAni;

    public UNIT_STATE State { get; set; }

    public float HP
    {
        get { return MyNowHP; }
    }

    /// <summary>
    /// Init raises this to the nav agent's stoppingDistance when that is larger; for example, 2.5
    /// makes it 2.5. Otherwise the agent would halt beyond reach, and Process would keep chasing
    /// without ever attacking.
    /// </summary>
    float AttackDistance = 2.0f;
    float ArriveDistance = 0.3f;
    float KnockbackDistance = 1.0f;

    /// <summary>
    /// A picked destination: OnSeek leaves the unit moving until Process sees it arrive.
    /// </summary>
    bool bForceMove;
    Vector3 MyMovePos;
    /// <summary>
    /// This only grows, and its remainder by the clip count picks the next attack clip.
    /// </summary>
    int AttackCount;

    void Awake()
    {
        MyNowHP = MyMaxHP;
    }

    /// <summary>
    /// Init finds the Animation and yRangeSystem among the children and the agent on this object;
    /// if any is missing, the calls that need it do nothing.
    /// </summary>
    protected void Init()
    {
        MyAni = GetComponentInChildren<Animation>();
        MyNav = GetComponent<NavMeshAgent>();
        MyRange = GetComponentInChildren<yRangeSystem>();

        if (MyNav != null && MyNav.stoppingDistance > AttackDistance)
            AttackDistance = MyNav.stoppingDistance;

        State = UNIT_STATE.US_WAIT;
        PlayAni("idle");
    }

    // Picks the nearest live target in range when the unit is free to fight.
    protected void OnSeek()
    {
        // A unit that is dead, casting, walking to a picked point, or fighting a live target keeps
        // what it is doing.
        if (State == UNIT_STATE.US_DEAD || State == UNIT_STATE.US_SKILL)
            return;
        if (State == UNIT_STATE.US_MOVE && bForceMove)
            return;
        if (State == UNIT_STATE.US_BATTLE && IsLiveTarget(MyTargetEnemy))
            return;
        if (MyRange == null)
            return;

        GameObject[] tar = MyRange.GetAllTarget();
        GameObject near = null;
        float min = float.MaxValue;

        // The strict < keeps the first of two equally near targets.
        for (int i = 0; i < tar.Length; i++)
        {
            if (!IsLiveTarget(tar[i]))
                continue;

            float dist = Vector3.Distance(transform.position, tar[i].transform.position);
            if (dist < min)
            {
                min = dist;
                near = tar[i];
            }
        }

        if (near != null)
            OnBattle(near);
    }

    // bForce: a picked destination, kept until reached; otherwise (joystick) a seek may take over.
    protected void OnMove(Vector3 pos, bool bForce)
    {
        if (State == UNIT_STATE.US_DEAD || MyNav == null)
            return;

        MyMovePos = pos;
        MyNav.SetDestination(pos);

        // While casting, the destination changes but the state and animation do not, so the skill
        // is not cut off.
        if (State == UNIT_STATE.US_SKILL)
            return;

        bForceMove = bForce;
        MyTargetEnemy = null;
        // The run clip starts only on entering the move, so repeated joystick moves do not restart
        // its crossfade.
        if (State != UNIT_STATE.US_MOVE)
            PlayAni("run");
        State = UNIT_STATE.US_MOVE;
    }

    protected void OnBattle(GameObject target)
    {
        if (State == UNIT_STATE.US_DEAD || State == UNIT_STATE.US_SKILL)
            return;
        if (!IsLiveTarget(target))
            return;

        bForceMove = false;
        MyTargetEnemy = target;
        State = UNIT_STATE.US_BATTLE;
    }

    // One frame of the state machine, called from the subclass Update.
    protected void Process()
    {
        if (MyNav == null)
            return;

        if (State == UNIT_STATE.US_MOVE)
        {
            Vector3 dir = MyMovePos - transform.position;
            dir.y = 0;
            // Arrival is measured on the ground plane, within 0.3 of the point.
            if (dir.magnitude <= ArriveDistance)
            {
                bForceMove = false;
                State = UNIT_STATE.US_WAIT;
                PlayAni("idle");
            }
        }
        else if (State == UNIT_STATE.US_BATTLE)
        {
            if (!IsLiveTarget(MyTargetEnemy))
            {
                MyTargetEnemy = null;
                MyNav.SetDestination(transform.position);
                State = UNIT_STATE.US_WAIT;
                PlayAni("idle");
                return;
            }

            Vector3 dir = MyTargetEnemy.transform.position - transform.position;
            dir.y = 0;

            if (dir.magnitude > AttackDistance)
            {
                // The unit chases only when no attack clip is playing, so a swing already begun
                // finishes before it moves.
                if (!IsAttacking())
                {
                    MyMovePos = MyTargetEnemy.transform.position;
                    MyNav.SetDestination(MyMovePos);
                    PlayAni("run");
                }
            }
            else
            {
                // Setting the destination to its own position halts the agent inside attack range.
                MyNav.SetDestination(transform.position);

                // Each frame the unit turns a fraction of the way toward the target, about 10 ×
                // deltaTime, and skips this when standing on it.
                if (dir.sqrMagnitude > 0)
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), Time.deltaTime * 10);

                if (!IsAttacking() && AttackAnilist != null && AttackAnilist.Length > 0)
                {
                    // With three clips, AttackCount 0, 1, 2 and 3 plays clips 0, 1, 2 and then 0
                    // again.
                    CurAttackAni = AttackCount % AttackAnilist.Length;
                    AttackCount++;
                    if (MyAni != null)
                        MyAni.Play(AttackAnilist[CurAttackAni]);
                }
            }
        }
    }

    // Pushed back, away from the enemy it faces.
    protected void OnKnockback()
    {
        if (MyNav == null || State == UNIT_STATE.US_DEAD)
            return;

        // The push is away from the current target, or straight backward when the unit has no
        // target.
        Vector3 dir = -transform.forward;
        if (MyTargetEnemy != null)
            dir = transform.position - MyTargetEnemy.transform.position;
        dir.y = 0;
        // A zero direction, from standing on the target, gives no push.
        if (dir.sqrMagnitude == 0)
            return;

        // The position is moved directly rather than through the agent, and a move already under
        // way is sent back to its point.
        transform.position += dir.normalized * KnockbackDistance;
        if (State == UNIT_STATE.US_MOVE)
            MyNav.SetDestination(MyMovePos);
    }

    // Animation event: the hit of an attack clip.
    public virtual void OnAttack()
    {
    }

    public virtual void OnActiveSkill(int ID)
    {
    }

    // iDmg < 0 is damage, > 0 a heal.
    public virtual void OnDamage(int iDmg, GameObject Eff, bool bCri = false, bool bKnock = false)
    {
        if (State == UNIT_STATE.US_DEAD)
            return;

        SOUND.Instance.OneShotSound(DamageSound);

        // With a max of 100: -30 gives 70; +50 then gives 120, capped at 100; -110 gives -10, set
        // to 0, and the unit is dead. The sound plays for heals too.
        MyNowHP += iDmg;
        if (MyNowHP > MyMaxHP)
            MyNowHP = MyMaxHP;

        if (MyNowHP <= 0)
        {
            MyNowHP = 0;
            State = UNIT_STATE.US_DEAD;
            MyTargetEnemy = null;
        }

        if (Eff != null)
        {
            GameObject obj = Instantiate(Eff) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localPosition = new Vector3(0, 0, 0);
        }

        // A killing hit pushes nothing, because OnKnockback returns on US_DEAD.
        if (bKnock)
            OnKnockback();
    }

    public virtual void OnFootStepEffect()
    {
        SOUND.Instance.OneShotSound(FootStepSound);
    }

    bool IsLiveTarget(GameObject target)
    {
        if (target == null || !target.activeInHierarchy)
            return false;

        yCharacterCtrl ctrl = target.GetComponent<yCharacterCtrl>();
        // An active object with no yCharacterCtrl always counts as live.
        if (ctrl != null && ctrl.HP <= 0)
            return false;

        return true;
    }

    bool IsAttacking()
    {
        if (MyAni == null || AttackAnilist == null || AttackAnilist.Length == 0)
            return false;

        // Only the clip last picked is checked.
        return MyAni.IsPlaying(AttackAnilist[CurAttackAni]);
    }

    void PlayAni(string name)
    {
        if (MyAni != null)
            MyAni.CrossFade(name);
    }
}
