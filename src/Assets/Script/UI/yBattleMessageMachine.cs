/*
 * Slides a text banner in from the right edge of the panel, holds it, slides it further left and
 * fades the panel out, all driven by a per-frame state machine. OnMessage sets the text and enters
 * MOVETOMIDDLE. Update then steps through PAUSEFORSHOW, MOVETOOUT and OUT, and ends in WAIT after
 * putting the label back at the right edge for the next message.
 */
using UnityEngine;

public class yBattleMessageMachine : MonoBehaviour {
	public UILabel MyLabel;
	public UISprite MySprite;
	public UIPanel MyPanel;

	public float ShowTime = 1.0f;
	public float Speed = 200;

	public enum STATE
	{
		WAIT,
		MOVETOMIDDLE,
		PAUSEFORSHOW,
		MOVETOOUT,
		OUT,
	}

	public STATE MYState;


	/// <summary>
	/// Holds the remaining slide distance in the two move states; PAUSEFORSHOW reuses it as elapsed
	/// seconds, which works because MOVETOMIDDLE leaves it at 0.
	/// </summary>
	private float MoveDist;

	// Use this for initialization
	void Start () {
	
	}

	void Awake()
	{
		MySprite.width = 4 + (int)MyPanel.GetWindowSize().x;
		Vector3 pos = MyLabel.transform.localPosition;
		pos.x = MyPanel.GetWindowSize().x / 2;
		MyLabel.transform.localPosition = pos;
	}

	// Update is called once per frame
	void Update () {
		if(MYState == STATE.MOVETOMIDDLE)
		{
			if(MyPanel.alpha < 1.0f)
			{
				MyPanel.alpha += Time.deltaTime;
				if(MyPanel.alpha >= 1.0f)
				{
					MyPanel.alpha = 1.0f;
				}
			}
			var pos = MyLabel.transform.localPosition;
			var moveStep = Time.deltaTime * Speed;
			// The last step is clamped to what remains, so the label stops exactly on target; with
			// 3 units left and a step of 5, it moves only 3.
			if( (MoveDist - moveStep) >= 0)
			{
				MoveDist -= moveStep;
				pos.x -= moveStep;
			}
			else
			{
				pos.x -= MoveDist;
				MoveDist = 0.0f;
				MYState = STATE.PAUSEFORSHOW;
			}
			
			MyLabel.transform.localPosition = pos;
		}
		else if(MYState == STATE.PAUSEFORSHOW)
		{
			MoveDist += Time.deltaTime;
			if(MoveDist >= ShowTime)
			{
				MoveDist = ((MyPanel.GetWindowSize().x / 2) + (MyLabel.width / 2.0f));
				MYState = STATE.MOVETOOUT;
			}
		}
		else if(MYState == STATE.MOVETOOUT)
		{
			var pos = MyLabel.transform.localPosition;
			var moveStep = (Time.deltaTime * Speed);
			if( (MoveDist - moveStep) >= 0)
			{
				MoveDist -= moveStep;
				pos.x -= moveStep;
			}
			else
			{
				pos.x -= MoveDist;
				MoveDist = 0.0f;
				MYState = STATE.OUT;
			}
			
			MyLabel.transform.localPosition = pos;
		}
		else if(MYState == STATE.OUT)
		{
			if(MyPanel.alpha > 0.0f)
			{
				MyPanel.alpha -= Time.deltaTime;
				if(MyPanel.alpha <= 0.0f)
				{
					MyPanel.alpha = 0.0f;
					Vector3 pos = MyLabel.transform.localPosition;
					pos.x = MyPanel.GetWindowSize().x / 2;
					MyLabel.transform.localPosition = pos;

					MYState = STATE.WAIT;
				}
			}
		}
	}

	public void OnMessage(string msg, float showtime = 1.0f)
	{
		ShowTime = showtime;
		
		MyLabel.text = msg;
		MYState = STATE.MOVETOMIDDLE;
		var pos = MyLabel.transform.localPosition;
		// The distance is counted from the label's current x: a label at 400 with width 200 gives
		// 500 and ends at x = -100.
		MoveDist = pos.x + (MyLabel.width / 2.0f);
	}

	public void OnMessage(string msg, Color color, float showtime = 1.0f)
	{
		ShowTime = showtime;
		
		MyLabel.text = msg;
		MyLabel.color = color;
		MYState = STATE.MOVETOMIDDLE;
		var pos = MyLabel.transform.localPosition;
		MoveDist = pos.x + (MyLabel.width / 2.0f);
	}
}
