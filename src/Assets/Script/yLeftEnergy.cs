/*
 * Tracks a remaining count against a starting total and slides this panel horizontally between x =
 * 0 (closed) and TargetPos (opened). StartCount sets both numbers, shows them as "left/total" on
 * the label and as a fill ratio on the slider, then asks to open. UpdateEnergy adds a signed delta
 * and refreshes the label and slider the same way. Update moves the panel only while it is in the
 * CLOSING or OPENNING state.
 */
using UnityEngine;

public class yLeftEnergy: MonoBehaviour
{
	public enum STATE
	{
		CLOSING,
		CLOSED,
		OPENNING,
		OPENED
	}
	public UILabel Count;
	public STATE MyState = STATE.OPENED;
	
	private float MoveAccel = 0.1f;
	private const float MoveAccelInitvalue = 0.1f;
	private float TargetPos = -170;
	private int left;
	private int Total;
	public UISlider MySlider;
	public int LEFT
	{
		get{ return left;}
	}

	public void StartCount(int total)
	{
		Total = left = total;
		Count.text = left.ToString() + "/" + Total.ToString();
		MySlider.value = (float)left/(float)Total;
		OnOpen();
	}

	public void UpdateEnergy(int n)
	{
		left += n;
		Count.text = left.ToString() + "/" + Total.ToString();
		MySlider.value = (float)left/(float)Total;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if( MyState == STATE.CLOSING )
		{
			Vector3 pos = this.transform.localPosition;
		
			// The per-frame step is tan(MoveAccel), and MoveAccel grows by elapsed seconds, so the
			// slide speeds up: it starts near 0.1 units per frame. The cap of PI/2.1 keeps tan
			// below its pole, at roughly 13 units per frame.
			MoveAccel += 1f*Time.deltaTime;

			if( MoveAccel > Mathf.PI/2.1f )
				MoveAccel = Mathf.PI/2.1f;
			
			pos.x += Mathf.Tan(MoveAccel);
			
			if(pos.x >= 0)
			{
				pos.x = 0;
				MyState = STATE.CLOSED;
				MoveAccel = MoveAccelInitvalue; 
			}
			
			this.transform.localPosition = pos;
		}
		else if( MyState == STATE.OPENNING )
		{
			Vector3 pos = this.transform.localPosition;
			
			MoveAccel += 1f*Time.deltaTime;
			
			if( MoveAccel > Mathf.PI/2.1f )
				MoveAccel = Mathf.PI/2.1f;
			
			pos.x -= Mathf.Tan(MoveAccel);
			
			if(pos.x <= TargetPos)
			{
				pos.x = TargetPos;
				MyState = STATE.OPENED;
				MoveAccel = MoveAccelInitvalue; 
			}
			
			this.transform.localPosition = pos;
		}

	}


	/// <summary>
	/// A single call toggles only once, because CLOSING fails the second test; calls made while the
	/// panel is moving are ignored.
	/// </summary>
	public void OnMove()
	{
		if( MyState == STATE.OPENED )
			MyState = STATE.CLOSING;
		
		if( MyState == STATE.CLOSED )
			MyState = STATE.OPENNING;
	}


	void OnOpen()
	{
		if( MyState == STATE.CLOSED )			
			MyState = STATE.OPENNING;
	}
	
	void OnCloase()
	{
		if( MyState == STATE.OPENED )			
			MyState = STATE.CLOSING;
	}
}
