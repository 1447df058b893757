/*
 * Runs an enemy. While alive it seeks and fights through the base class, and it takes damage with
 * an HP bar, a hit effect and a floating damage number. On death it waits one second, invokes the
 * registered destroy callback and removes itself. Effect slots 1 (attack) and 2 (death) are
 * optional; slot 0 is the hit effect passed to targets.
 */
using UnityEngine;

public class yMonsterCtrl : yCharacterCtrl
{


    enum MONSTERSTATE
    {
        MS_NORMAL = 0,
        MS_DYING,
        MS_DIE
    }
    /// <summary>
    /// Set by SetDestroyFuc and called once, just before the monster destroys itself after dying.
    /// </summary>
    MyDelegate	CallDestroy;
    MONSTERSTATE MyState;
    float MyTime;

    public Transform UIfor3D;
   
    public GameObject rDamageFont;
    public Transform DamagePoint;
    public GameObject[] Effectlist;
    public UISlider MyUI_HP;
    public Vector2 MyDamage;

    public AudioClip DeadSound;
    void Start()
    {
        // Damage numbers are moved under this panel, which is found by name at start.
        UIfor3D = GameObject.Find("UIfor3DPannel").transform;
        MyNowHP = MyMaxHP;

        MyUI_HP.value = MyNowHP / MyMaxHP;
        Init();
    }

    void Update()
    {

        if (MyState == MONSTERSTATE.MS_DYING)
        {
            MyTime += Time.deltaTime;
            if (MyTime >= 1.0f)
            {
                MyState = MONSTERSTATE.MS_DIE;
            }
        }
        else if (MyState == MONSTERSTATE.MS_DIE)
        {

            // DestroyImmediate removes the object this frame, so the callback runs only once.
            if (CallDestroy != null)
                CallDestroy();

            DestroyImmediate(gameObject);
        }
        else
        {
            OnSeek();
            Process();
        }

    }

    public override void OnAttack()
    {
        if (MyTargetEnemy == null)
            return;

        // Uses the same rounding as the hero's attack, but monsters never crit or knock back.
        float dmg = Random.Range(MyDamage.x, MyDamage.y) + 0.5f;
        
        MyTargetEnemy.GetComponent<yCharacterCtrl>().OnDamage((int)-dmg, Effectlist[0]);

        if (Effectlist.Length > 1 && Effectlist[1] != null)
        {
            GameObject obj = Instantiate(Effectlist[1]) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    public override void OnDamage(int iDmg, GameObject Eff, bool bCri = false, bool bKnock = false)
    {
		SOUND.Instance.OneShotSound(DamageSound);

        // Hits after death are ignored, though the hurt sound has already played.
        if (MyNowHP == 0) // attacked after die.
            return;

        MyNowHP += iDmg;

        if (MyNowHP <= 0)
        {
            MyNowHP = 0;

            MyState = MONSTERSTATE.MS_DYING;

            if (Effectlist.Length > 2 && Effectlist[2] != null)
            {
                GameObject obj = Instantiate(Effectlist[2]) as GameObject;
                obj.transform.parent = transform;
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.localPosition = new Vector3(0, 0, 0);
            }

            if( DeadSound != null )
                SOUND.Instance.OneShotSound(DeadSound);

            MyAni.gameObject.SetActive(false);
        }
        MyUI_HP.value = MyNowHP / MyMaxHP;

        // At zero HP the bar's foreground is hidden entirely.
        if (MyUI_HP.value == 0)
            MyUI_HP.foregroundWidget.gameObject.SetActive(false);

        if (Eff != null)
        {
            GameObject obj = Instantiate(Eff) as GameObject;
            obj.transform.parent = DamagePoint;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(0, 0, 0);
        }

        // Only real damage shows a number, as its magnitude: -15 displays 15.
        if (iDmg < 0)
        {
            GameObject obj = Instantiate(rDamageFont) as GameObject;
            obj.GetComponent<yDamagenumber>().OnCreateNumber(Mathf.Abs(iDmg), bCri);
            
			// The number is placed 6 units above the HP bar in the bar's local space, then
			// reparented to UIfor3D keeping its world position, so it no longer follows the
			// monster.
			obj.transform.parent = MyUI_HP.transform.parent;
            obj.transform.localPosition = new Vector3(0, 6, 0);
            obj.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
            obj.transform.parent = UIfor3D;

        }

        if (bKnock)
        {
			OnKnockback();        
        }
    }
    public void OnClear()
    {
        // Dying monsters are left to finish, so their destroy callback still fires.
        if (MyState == MONSTERSTATE.MS_DYING || MyState == MONSTERSTATE.MS_DIE)
            return;
        DestroyImmediate(gameObject);

    }
    public void SetDestroyFuc(MyDelegate ReFunc)
    {
        CallDestroy = ReFunc;
    }
}
