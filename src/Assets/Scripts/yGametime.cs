/*
 * Provides one shared game-time controller. Instance returns a yGametime found in the scene or, if
 * none exists, instantiates the Database resource and takes its component. Pausing zeroes
 * GameTimeDelta and runs the registered pause or resume callbacks, while PlaySpeed remembers the
 * chosen speed so SetTimeScale can switch between it and a fixed fast rate.
 */
using UnityEngine;

public class yGametime : MonoBehaviour {

	private MyDelegate PauseAction;
	private MyDelegate ResumeAction;

	public enum TIMESCALE
	{
		NORMAL,
		FAST
	}

	public static yGametime Instance
	{
		get {
			if(null == instance)
			{
				instance = FindObjectOfType(typeof(yGametime)) as yGametime;
				
			}
			if ( null == instance ){
				GameObject go = GameObject.Instantiate(Resources.Load("Database")) as GameObject;
				go.name = "Database";
				instance = go.GetComponent<yGametime>();
			}
			
			return instance;
		}
	}

	private static yGametime instance;

	public float GameTimeDelta
	{
		get {
			// Pause leaves Time.timeScale alone, so only code reading GameTimeDelta stops.
			if(Pause)
			{
				return 0f;
			}
			else
			{
				return Time.deltaTime;
			}
		}
	}

	private bool Pause = false;
	private float PlaySpeed = 1.0f;

	public void AddPauseAction(MyDelegate d) { PauseAction += d; }
	public void AddResumeAction(MyDelegate d) { ResumeAction += d; }

	public void OnPause()
	{
		Pause = true;
		if(PauseAction != null) PauseAction();
	}

	public void OnResume()
	{
		Pause = false;
		if(ResumeAction != null) ResumeAction();
	}

	public void SetPlaySpeed(float sp)
	{
		PlaySpeed = sp;
		Time.timeScale = sp;
		
	}

	public void SetTimeScale(TIMESCALE ts)
	{

		switch(ts)
		{
		case TIMESCALE.NORMAL:
			// Restores the speed last given to SetPlaySpeed rather than 1; after SetPlaySpeed(2)
			// then FAST, NORMAL returns to 2.
			Time.timeScale = PlaySpeed;
			break;

		case TIMESCALE.FAST:
			Time.timeScale = 3.0f;
			break;
		}



	}

	public float GetTimeScale()
	{
		return PlaySpeed;
	}

	// Use this for initialization
	void Start () {



	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
