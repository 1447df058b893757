/*
 * A passive aura that, every five game-time seconds, heals each living friendly unit in range by
 * its MAXHP times Value, with a floor of 30 HP per unit.
 */
using UnityEngine;

public class yAngelPassive : yUnitPassive
{
	private const float Ticktime = 5.0f;
	private yUnitAttribute MyAtt;
	private yRangeSystem MyRange;
	private float Currenttime;
	public float Value = 30.0f;

	void Start ()
	{
    }

	void Awake()
	{
		MyRange = gameObject.GetComponent<yRangeSystem>();
		MyAtt = gameObject.GetComponent<yUnitAttribute>();
	}

    void Update()
    {
		Currenttime += yGametime.Instance.GameTimeDelta;
		if(Currenttime >= Ticktime)
		{
			// The timer is reset to zero rather than reduced, so time past the five-second mark is
			// dropped.
			Currenttime = 0.0f;
			OnAction();
		}
    }

	void OnAction()
	{
		GameObject[] FriendList = MyRange.Friendlist.ToArray();
		for(int i = 0; i < FriendList.Length; i++)
		{
			if(yGameUtil.Instance.IsTargetLive(FriendList[i]))
			{
				float heal = (FriendList[i].GetComponent<yUnitAttribute>().MAXHP * Value);
				if(heal < 30.0f)
					heal = 30.0f;
				FriendList[i].GetComponent<yUnitAttribute>().UpDateHP(heal);
			}
		}
	}
}
