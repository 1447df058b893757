/*
 * Shows one tutorial message. SetContents sets the localized key, height and delay, and the box
 * grows open on Y. After the delay, the next icon may appear. CloseContents shrinks the box, and
 * once it is closed MyManager.SetTutorial is called. States run from WAIT through SHOWING,
 * SHOWTIME, SHOWED, CLOSING and CLOSED, then back to WAIT.
 */
using UnityEngine;

public class yTutorialContents : MonoBehaviour {
	public enum STATE
	{
		WAIT,
		SHOWING,
		SHOWTIME,
		SHOWED,
		CLOSING,
		CLOSED
	}
	private STATE MyState;
	public UILocalize MyLabel;
	public UISprite MyBG;
	public yTutorialManager MyManager;
	public GameObject NextIcon;

	private float MyDelay;
	public AudioClip[] Soundlist;
	private bool ShowNext;
	// Use this for initialization
	void Start () {
		MyLabel.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if( MyState == STATE.SHOWING )
		{
			Vector3 pos = this.transform.localScale;			
			// Y grows at 5 per second, so opening from 0 takes 0.2 seconds.
			pos.y += Time.deltaTime*5;

			if(pos.y >= 1.0f)
			{
				pos.y = 1.0f;
				MyState = STATE.SHOWTIME;
			}
			
			this.transform.localScale = pos;

		}
		else if( MyState == STATE.SHOWTIME )
		{
			MyDelay -= Time.deltaTime;

			if(MyDelay <= 0)
			{
				MyDelay = 0;
				MyState = STATE.SHOWED;

				if(ShowNext)
				{
					NextIcon.SetActive(true);
				}
			}

		}
		else if( MyState == STATE.CLOSING )
		{
			Vector3 pos = this.transform.localScale;			
			pos.y -= Time.deltaTime*5;
			
			if(pos.y <= 0)
			{
				pos.y = 0;
				MyState = STATE.CLOSED;
				MyLabel.enabled = false;
			}
			
			this.transform.localScale = pos;
		}
		else if( MyState == STATE.CLOSED )			
		{
			// The state moves to WAIT before the call, so the manager is notified only once per
			// close.
			MyState = STATE.WAIT;
			MyManager.SetTutorial();
		}
	}

	public STATE GetState()
	{
		return MyState;
	}

	public void CloseContents()
	{
		MyState = STATE.CLOSING;

		// Soundlist needs at least two clips: index 0 plays on show and index 1 on close.
		SOUND.Instance.OneShotSound( Soundlist[1],1);
	}

	public void SetContents(string key, float height, float delay, bool bshownext)
	{
		ShowNext = bshownext;
		Vector3 pos = this.transform.localPosition;
		pos.y = height;
		this.transform.localPosition = pos;
		MyDelay = delay;
		this.MyLabel.key = key;
		MyLabel.enabled = true;
		NextIcon.SetActive(false);
		MyState = STATE.SHOWING;

		SOUND.Instance.OneShotSound( Soundlist[0],1);
	}
}
