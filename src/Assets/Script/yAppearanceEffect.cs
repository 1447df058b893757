/*
 * Plays a damped wobble on this object's scale. Each enable starts a push on Y. Every time a push
 * runs out, a new push starts in the opposite direction with less strength. Once the strength is
 * no longer positive, the scale eases back to exactly 1. X and Z copy Y on every write.
 */
using UnityEngine;

public class yAppearanceEffect : MonoBehaviour {

	private float MyDir = 1;
	private float MyPower;
	private float MyRegist;
	public int Times;

	public float ReducePower = 0.2f;
	public float ResistPower = 100f;
	public float FirstPower = 7.0f;

	private bool bAction;
	private bool bRecovery;

	void OnEnable()
	{
		Times = 0;
		// Times is 0 here. With the defaults, the pushes get strengths 7, 5.6, 4.2, 2.8 and 1.4.
		// The next push would get 7*(1-5*0.2) = 0, which ends the wobble.
		OnPower(FirstPower*(1.0f-Times*ReducePower));
	}

	public void OnPower(float p)
	{
		if(p > 0.0f )
		{		
			// The direction flips on each push, so pushes alternate between growing and shrinking.
			MyDir *= -1;
			MyPower = p;
			MyRegist = 0;
			Times++;
			bAction = true;
		}
		else
		{
			bAction = false;
			bRecovery = true;
			Times = 0;
		}
	}

	// Update is called once per frame
	void Update () {
		if(bAction)
		{
			Vector3 pos = this.transform.localScale;
			
			float changepos = MyDir*MyPower*Time.deltaTime;
			
			if(MyDir > 0)
			{
				if(pos.y < 1)
				{
				}
				else
				{
					// Resistance builds only after the scale has crossed 1 in the current
					// direction. It accumulates, so the push decays faster on each later frame.
					MyRegist += ResistPower*Time.deltaTime;
				}
				
				
				MyPower -= MyRegist;
				if( MyPower <= 0 )
				{
					OnPower(FirstPower*(1.0f-Times*ReducePower));

					return;
				}
			}
			else
			{
				if(pos.y > 1)
				{
				}
				else
				{
					MyRegist += ResistPower*Time.deltaTime;
				}
				
				
				MyPower -= MyRegist;
				if(MyPower <= 0)
				{
					OnPower(FirstPower*(1.0f-Times*ReducePower));
					return;
				}
			}
			
			pos.y += changepos;
			pos.x = pos.z = pos.y;
			
			this.transform.localScale = pos;
		}
		
		if(bRecovery)
		{
			Vector3 pos = this.transform.localScale;
			
			if(pos.y < 1)
			{
				// Recovery moves at ResistPower per second and clamps to 1 once it crosses.
				pos.y += Time.deltaTime*ResistPower;
				
				if(pos.y >= 1)
				{
					bRecovery = false;
					pos.y = 1;
				}
			}
			else if(pos.y > 1)
			{
				pos.y -= Time.deltaTime*ResistPower;
				
				if(pos.y <= 1)
				{
					bRecovery = false;
					pos.y = 1;
				}
			}
			
			pos.x = pos.z = pos.y;
			
			this.transform.localScale = pos;
		}
	}
}
