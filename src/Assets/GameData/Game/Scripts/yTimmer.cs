/*
 * Shows a countdown as MM:SS digit sprites on a panel that fades in. SetTimmer sets the time,
 * starts the count and draws it at once. While running, Update subtracts game time and raises the
 * panel alpha to 1 over about a second. It calls the manager's TimeOver when the time reaches
 * zero, and redraws only when the rounded second changes. Pause and Resume only toggle the running
 * flag.
 */
using UnityEngine;

public class yTimmer : MonoBehaviour {

	public UISprite[] Min;
	public UISprite[] Sec;
	public float StopTime = 0.0f;
	float CurrentTime = 0.0f;
	int OldTime = -1;
	bool StartTimmer = false;
	bool EndTimmer = false;
	public yPlayMain Manager = null;
	UIPanel Pannel;
	bool Show = false;

	private string SpriteName = "Number_";

	void Awake()
	{
		Pannel = GetComponent<UIPanel>();
		// Starts invisible; Update fades it in once the timer runs.
		Pannel.alpha = 0.0f;
	}

	void Start ()
	{
	}

	public void Pause()
	{
		StartTimmer = false;
	}
	public void Resume()
	{
		StartTimmer = true;
	}


	public void SetTimmer(float time)
	{
		StartTimmer = true;
		CurrentTime = time;
		DrawTime();

	}
	
	void Update ()
	{
		if(StartTimmer == true)
		{
			if(Show == false)
			{
				Pannel.alpha += Time.deltaTime;
				if(Pannel.alpha >= 1.0f)
				{
					Pannel.alpha = 1.0f;
					Show = true;
				}
			}
			CurrentTime -= yGametime.Instance.GameTimeDelta;

			if(CurrentTime <= 0)
			{
				EndTimmer = true;
				StartTimmer = false;
				Manager.TimeOver();
			}
			// Rounds to the nearest second: 59.4 gives 59, 59.6 gives 60.
			int intTime = (int) (CurrentTime + 0.5f);
			if(OldTime != intTime)
			{
				OldTime = intTime;
				DrawTime();
			}
		}
	}

	void DrawTime()
	{
		int intTime = (int) (CurrentTime + 0.5f);
		// Example: 125 seconds gives 2 minutes and 5 seconds, drawn as Number_0 Number_2 and
		// Number_0 Number_5; Min and Sec each need two sprites.
		int scode = intTime % 60;
		int mcode = intTime / 60;
		int tens = 0;
		int ones = 0;

		tens = mcode / 10;
		ones = mcode % 10;

		Min[0].spriteName = SpriteName + tens.ToString();
		Min[1].spriteName = SpriteName + ones.ToString();

		tens = scode / 10;
		ones = scode % 10;

		Sec[0].spriteName = SpriteName + tens.ToString();
		Sec[1].spriteName = SpriteName + ones.ToString();
	}
}
