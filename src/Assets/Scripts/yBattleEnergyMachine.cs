/*
 * Runs a ten-bar energy gauge for one side of a battle: Awake lays out the bars and counts those
 * already full, Update drives a state machine that drains, refills and spends them, and UseEnergy
 * starts the spending. CurrentEnergy counts full bars and is also the index of the bar being
 * filled, while UsedEnergy counts bars still to drain after a purchase. A one-second global
 * cooltime, shown on the matching icon manager, blocks spending in between.
 */
using UnityEngine;

public class yBattleEnergyMachine : MonoBehaviour {

    public PLAYOWNER MyOwner = PLAYOWNER.ME;

    public enum STATE
    {
        PREPARE = 0,
        RESET,
        WAIT,
        START,
        ING,
        MAX,
        USING,
        LEFTUSE,

        PAUSE,
    }

    private yBattleIconManager MyIconManager;

    public STATE MyState;

    public UIProgressBar[] Energylist;

    /// <summary>
    /// Per-second rates scaled by game time: draining a bar at 5 takes 0.2 seconds, filling one at
    /// 0.25 takes 4 seconds.
    /// </summary>
    private float ResetSpeed = 5.0f;
    private float ChargeSpeed = 0.25f;

    private static float GLOBALCOOLTIME = 1.0f;
    private int CurrentEnergy;
    private int UsedEnergy;
    private float GlobalCooltime;

    private yLeftEnergy LeftEnergy;

    private STATE MySaveState = STATE.ING;
    private bool bPause = false;

    /// <summary>
    /// Looked up lazily on first use; only the challenge-mode check in UseEnergy reads it.
    /// </summary>
    private yLeftEnergy LEFTENERGY
    {
        get
        {
            if( LeftEnergy == null )
            {
                LeftEnergy = FindObjectOfType<yLeftEnergy>();
            }

            return LeftEnergy;
        }
    }

    /// <summary>
    /// Spendable energy is zero while resetting or during the cooltime, otherwise full bars minus
    /// committed ones, so 7 full and 3 used gives 4.
    /// </summary>
    public int ENERGY
    {
        get
        {
            if( MyState == STATE.RESET )
            {
                return 0;
            }
            else if( GlobalCooltime > 0.0f )
            {
                return 0;
            }
            else
            {
                return CurrentEnergy - UsedEnergy;
            }
        }
    }
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Each bar gets a tenth of the window width, laid out left to right from (400 - width)/2; with
    /// width 800 that is 80 per bar at -200, -120, -40 and so on.
    /// </summary>
    void Awake()
    {
        int widht = (int)yGameUtil.Instance.WINDOW_WIDTH;
        int eachwidth = widht / 10;

        gameObject.SetActive(true);

        for( int i = 0; i < Energylist.Length; i++ )
        {
            Energylist[i].foregroundWidget.width = eachwidth;
            Energylist[i].foregroundWidget.height = 15;
            Energylist[i].backgroundWidget.width = eachwidth;
            Energylist[i].backgroundWidget.height = 15;

            Vector3 pos = Energylist[i].transform.localPosition;
            pos.x = (400 - widht)/2 + (i*eachwidth);
            Energylist[i].transform.localPosition = pos;
            if( Energylist[i].value >= 1.0f )
            {
                CurrentEnergy++;
            }
            
        }

        // Takes the first icon manager whose owner matches; UseEnergy calls it, so one must exist.
        yBattleIconManager[] list = FindObjectsOfType<yBattleIconManager>();
        for( int i = 0; i < list.Length; i++ )
        {
            if( list[i].MyOwner == MyOwner )
            {
                MyIconManager = list[i];
                break;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Clamped at zero so ENERGY and UseEnergy see exactly zero once the cooltime expires.
        if( GlobalCooltime > 0.0f )
        {
            GlobalCooltime -= yGametime.Instance.GameTimeDelta;
            if( GlobalCooltime < 0.0f )
                GlobalCooltime = 0.0f;
        }
        switch( MyState )
        {
            case STATE.PREPARE:
                Reset();
                break;

            // Drains the top full bar at ResetSpeed and counts it off until none remain; WAIT and
            // START then each last one frame before filling resumes.
            case STATE.RESET:
                {
                    if( CurrentEnergy > 0 )
                    {
                        Energylist[CurrentEnergy - 1].value -= yGametime.Instance.GameTimeDelta * ResetSpeed;
                        if( Energylist[CurrentEnergy - 1].value <= 0.0f )
                        {
                            Energylist[CurrentEnergy - 1].value = 0.0f;
                            CurrentEnergy--;
                        }
                    }
                    else
                    {
                        MyState = STATE.WAIT;
                    }
                    break;
                }
            case STATE.WAIT:
                MyState = STATE.START;
                break;
            case STATE.START:
                MyState = STATE.ING;
                break;
            case STATE.ING:
                {
                    if( bPause == false )
                    {
                        // The bar at index CurrentEnergy is the one filling; once full it plays
                        // its tween and the next starts. At 10 the gauge stops in MAX, so
                        // Energylist needs ten entries.
                        Energylist[CurrentEnergy].value += yGametime.Instance.GameTimeDelta * ChargeSpeed;

                        if( Energylist[CurrentEnergy].value >= 1.0f )
                        {
                            Energylist[CurrentEnergy].value = 1.0f;
                            Energylist[CurrentEnergy].gameObject.GetComponent<yEnergyBarTweenScale>().OnAction();
                            CurrentEnergy++;
                        }
                        if( CurrentEnergy == 10 )
                        {
                            MyState = STATE.MAX;
                        }
                    }
                    break;
                }
            case STATE.MAX:
                break;
            // Before spending, a partly filled bar above the full ones is emptied; a full gauge
            // has none and goes straight to USING.
            case STATE.LEFTUSE:
                {
                    if( CurrentEnergy == 10 )
                    {
                        MyState = STATE.USING;
                    }
                    else
                    {
                        Energylist[CurrentEnergy].value -= yGametime.Instance.GameTimeDelta * ResetSpeed;
                        if( Energylist[CurrentEnergy].value <= 0.0f )
                        {
                            Energylist[CurrentEnergy].value = 0.0f;
                            MyState = STATE.USING;
                        }
                    }
                    break;
                }
            // Drains full bars from the top, lowering CurrentEnergy and UsedEnergy together per
            // bar; with 7 full and cost 3 it empties bars 6, 5 and 4, then filling resumes at bar
            // 4.
            case STATE.USING:
                {
                    Energylist[CurrentEnergy - 1].value -= yGametime.Instance.GameTimeDelta * ResetSpeed;
                    if( Energylist[CurrentEnergy - 1].value <= 0.0f )
                    {
                        Energylist[CurrentEnergy - 1].value = 0.0f;
                        CurrentEnergy--;
                        UsedEnergy--;
                    }

                    if( UsedEnergy == 0 )
                    {
                        MyState = STATE.ING;

                        if( bPause )
                        {
                        }
                    }
                    break;
                }
        }
	}

    private void Reset()
    {
        MyState = STATE.RESET;
    }

    /// <summary>
    /// Only the filling in ING stops; draining and spending states keep running.
    /// </summary>
    public void Pause()
    {
        if( MyState == STATE.ING )
        {
        }

        bPause = true;
    }

    public void Resume()
    {
        bPause = false;
    }

    /// <summary>
    /// Fails during the cooltime, for a zero cost or one above ENERGY; for the local player in
    /// challenge mode the cost must also fit LEFTENERGY.LEFT, which is then deducted. On success
    /// the cost is queued in UsedEnergy for the USING drain and the cooltime starts here and on the
    /// icon manager.
    /// </summary>
    public bool UseEnergy(int cost)
    {
        if( GlobalCooltime > 0.0f )
        {
            return false;
        }

        if( cost != 0 && cost <= ENERGY )
        {
            if( (MyOwner == PLAYOWNER.ME) && (DB.Instance.MyPlayMode == PLAYMODE.CHALLENGE) )
            {
                if( cost > LEFTENERGY.LEFT )
                {
                    return false;
                }
                LEFTENERGY.UpdateEnergy(-cost);
            }

            MyState = STATE.LEFTUSE;
            UsedEnergy += cost;

            GlobalCooltime = GLOBALCOOLTIME;
            MyIconManager.StartCooltime(GlobalCooltime);
            return true;
        }
        else
        {
            return false;
        }
    }
}
