/*
 * Runs a timed meteor spell. SetOwner records the owner, spawns the first effect and starts a
 * state machine that Update advances by the game's time delta, two seconds per stage, from
 * APPEARANCE through INAPPEARANCE and ACTION to DISAPPEARANCE. Entering ACTION calls OnAction,
 * which splits the unit's AP across the opposing side's living units as delayed damage. Leaving
 * ACTION calls OnDead on the spell's own unit.
 */
using System.Collections.Generic;
using UnityEngine;

public class yMagicMeteo : ySpell {

    private const float AppearanceTime = 2f;
    private const float InAppearanceTime = 2f;
    private const float ActionTime = 2f;
    public enum STATE
    {
        WAIT,
        APPEARANCE,
        INAPPEARANCE,
        ACTION,
        DISAPPEARANCE
    }

    /// <summary>
    /// WAIT does nothing until SetOwner moves it to APPEARANCE.
    /// </summary>
    public STATE CurrentState = STATE.WAIT;

    private float MyTime = 0;

    private yUnitCtrl MyCtrl;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (CurrentState == STATE.APPEARANCE)
        {
            MyTime += yGametime.Instance.GameTimeDelta;
            if (MyTime >= AppearanceTime)
            {
                // Resetting MyTime at each switch gives every stage its own two seconds, so
                // OnAction runs four seconds after SetOwner.
                MyTime = 0;
                CurrentState = STATE.INAPPEARANCE;
            }
        }
        else if (CurrentState == STATE.INAPPEARANCE)
        {
            MyTime += yGametime.Instance.GameTimeDelta;
            if (MyTime >= InAppearanceTime)
            {
                MyTime = 0;
                CurrentState = STATE.ACTION;
                OnAction();
            }
        }
        else if (CurrentState == STATE.ACTION)
        {
            MyTime += yGametime.Instance.GameTimeDelta;
            if (MyTime >= ActionTime)
            {
                MyTime = 0;
                CurrentState = STATE.DISAPPEARANCE;

                GetComponent<yUnitAttribute>().OnDead();
            }
        }
        else if (CurrentState == STATE.DISAPPEARANCE)
        {
        }
	}

    public override void SetOwner(yUnitCtrl.UNITOWNER owner)
    {
        MyOwner = owner;

        CurrentState = STATE.APPEARANCE;

        MyCtrl = GetComponent<yUnitCtrl>();

        OnAppearance();

    }

    void OnAppearance()
    {
        GameObject Effect = Instantiate(resourceEffects[0]) as GameObject;

        Effect.transform.parent = transform;
        Effect.transform.localPosition = Vector3.zero;
        Effect.transform.localScale = Vector3.one;

        SOUND.Instance.OneShotSound(SoundList[0], 1.0f);
    }

    void OnAction()
    {
        yPlayMain PlayMain = FindObjectOfType(typeof(yPlayMain)) as yPlayMain;
        List<GameObject> pTarget = new List<GameObject>();
        if (MyOwner == yUnitCtrl.UNITOWNER.PLAYER)
        {
            pTarget = PlayMain.EnemyList;
        }
        else if (MyOwner == yUnitCtrl.UNITOWNER.ENEMY)
        {
            pTarget = PlayMain.ArmyList;
            
        }

        int n = 0;
        // The index only advances when nothing was removed, so the element shifted into slot n is
        // still checked.
        while (n < pTarget.Count)
        {
            if (!yGameUtil.Instance.IsTargetLive(pTarget[n]))
            {
                pTarget.Remove(pTarget[n]);
            }
            else
            {
                n++;
            }
        }

        yUnitAttribute MyAtt = GetComponent<yUnitAttribute>();

        float AddDamage = MyAtt.AP;

        // Damage is shared rather than applied per target: AP 90 over 3 living targets gives 30
        // each.
        AddDamage /= pTarget.Count;

        for (int i = 0; i < pTarget.Count; i++)
        {
            yDelayDamage DelayDamage = pTarget[i].AddComponent<yDelayDamage>();
            // Each target gets its own yDelayDamage carrying its attribute, 3 and the shared
            // amount.
            DelayDamage.SetDelayDamage(pTarget[i].GetComponent<yUnitAttribute>(), 3, AddDamage);
            GameObject Effect = Instantiate(resourceEffects[1]) as GameObject;
            Effect.transform.parent = pTarget[i].transform;
            Effect.transform.localScale = Vector3.one;
            Effect.transform.position = pTarget[i].transform.position;
            
            // One sound plays per target, with volume scaled by the game's time scale.
            SOUND.Instance.OneShotSound(SoundList[1], 0.5f * yGametime.Instance.GetTimeScale());
        }
    }
}
