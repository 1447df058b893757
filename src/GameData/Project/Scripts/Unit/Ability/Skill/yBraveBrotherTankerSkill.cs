/*
 * The tank half of the brother pair. It searches the same owner's friend list for an unpaired
 * yBraveBrotherDealerSkill and links both sides. While linked and alive, it heals itself by MAXHP
 * times Heal every Cooltime game seconds. When the partner is destroyed, the partner's OnDestroy
 * triggers a new search here.
 */
using UnityEngine;

public class yBraveBrotherTankerSkill : MonoBehaviour
{
	public float Heal;
	public float Cooltime;
	private float CurTime = 0.0f;
	private bool bActive = false;
	private yUnitAttribute MyAtt;

	public AudioClip SkillSound;
    public yBraveBrotherDealerSkill MyBrother;

    void Awake()
    {
		MyAtt = gameObject.GetComponent<yUnitAttribute>();
    }

    void Start()
	{
		FindBrother();
	}

	void OnDestroy()
	{
		if(MyBrother == null)
			return;

		MyBrother.FindBrother();
	}


    public void FindBrother ()
    {
        yPlayMain TempPM = UnityEngine.Object.FindObjectOfType<yPlayMain>();
        yUnitCtrl TempManager = gameObject.GetComponent<yUnitCtrl>();

        GameObject[] tempFriends;
        tempFriends = TempPM.GetFriendList(TempManager.MyOwner);
        for (int i = 0; i < tempFriends.Length; i++)
        {
            MyBrother = tempFriends[i].GetComponent<yBraveBrotherDealerSkill>();
            // Only a dealer with no partner of its own is taken, which keeps pairs one-to-one.
            if (MyBrother != null && MyBrother.MyBrother == null)
            {
                MyBrother.OnActive(true, this);
                OnActive(true);
                return;
            }
            MyBrother = null;
        }
        OnActive(false);
    }

	public void OnActive(bool act, yBraveBrotherDealerSkill bbd = null)
	{
		if (bbd != null)
			MyBrother = bbd;
		bActive = act;
		if (!bActive)
		{
			CurTime = 0.0f;
		}
	}
	
	void Update ()
	{
		if(bActive && yGameUtil.Instance.IsTargetLive(gameObject))
		{
			CurTime += yGametime.Instance.GameTimeDelta;
			if(CurTime >= Cooltime)
			{
				// Subtracting keeps the overshoot: with Cooltime 3 and CurTime 3.2, 0.2 carries
				// toward the next heal.
				CurTime -= Cooltime;
				OnAction();
			}
		}
	}

	void OnAction()
	{
        SOUND.Instance.OneShotSound(SkillSound, 1.0f);
        float Magnitude = MyAtt.MAXHP * Heal;
		MyAtt.UpDateHP(Magnitude);
	}
}
