/*
 * Animates one life heart breaking. OnBreak swaps the whole sprite for two halves and plays a
 * sound. Update then moves the halves apart for MaxDist seconds of game time and fades them. The
 * object is destroyed once the first half is transparent.
 */
using UnityEngine;

public class yPlayHeart : MonoBehaviour {
	public AudioClip BreakeSound;
	private enum STATE
	{
		NORMAL,
		BREAKE,
		FADEOUT,
		DESTROY
	}
	private STATE MyState;
	private const float MaxDist = 0.15f;
	
	public UISprite[] SpriteList;
	private float BreakeDist;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( MyState == STATE.BREAKE )
		{
			float deltatime = yGametime.Instance.GameTimeDelta;
			
			if( BreakeDist + deltatime <= MaxDist )
			{
				BreakeDist += deltatime;
			}
			else
			{
				// The last step is trimmed so the total movement stops at exactly MaxDist. The
				// halves move in opposite directions at 0.1 units per second.
				deltatime = MaxDist - BreakeDist;
				MyState = STATE.FADEOUT;
			}
			
			SpriteList[1].transform.Translate( Vector3.left*deltatime*0.1f );
			SpriteList[2].transform.Translate( Vector3.left*-deltatime*0.1f );
		}
		else if( MyState == STATE.FADEOUT )
		{
			float deltatime =  yGametime.Instance.GameTimeDelta;
			
			SpriteList[1].alpha -= deltatime;
			SpriteList[2].alpha -= deltatime;
			
			// Only the first half is checked, since both halves fade at the same rate.
			if( SpriteList[1].alpha <= 0 )
			{
				MyState = STATE.DESTROY;
				Destroy(this.gameObject);
			}
		}
	}

	public void OnBreak()
	{
		SpriteList[0].gameObject.SetActive(false);
		SpriteList[1].gameObject.SetActive(true);	
		SpriteList[2].gameObject.SetActive(true);
		
		MyState = STATE.BREAKE;  

		if(BreakeSound != null)
		{
			SOUND.Instance.OneShotSound(BreakeSound,1);
		}
	}
}
