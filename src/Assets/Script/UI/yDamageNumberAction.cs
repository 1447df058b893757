/*
 * Pops a damage number. After Init it grows from its starting scale toward the given maximum with
 * accelerating speed while rising. It then holds for 0.2 seconds, shrinks at 2 per second while
 * sinking, and destroys its game object once back at the starting size.
 */
using UnityEngine;

public class yDamageNumberAction : MonoBehaviour {

	float CurrentScale;
	float MaxScale;
	float MinScale;
	float MyTime;

	float Accel = 100.0f;
	float Power = 1.0f;


	enum DAMAGE_NUMBER_ACTION
	{
		WAIT,
		UPPING,
		UPPED,
		DOWNING,
		DOWNED,
	};
	
	DAMAGE_NUMBER_ACTION MyState;

	Vector3 MyScale;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (MyState == DAMAGE_NUMBER_ACTION.UPPING) {
			ChangeHeight (Time.deltaTime * 0.3f);
			CurrentScale += Time.deltaTime * Power;
			// Power grows by 100 per second, so each frame's growth step is larger than the last.
			Power += Time.deltaTime * Accel;

			if(CurrentScale >= MaxScale)
			{
				CurrentScale = MaxScale;
				MyState = DAMAGE_NUMBER_ACTION.UPPED;
			}

			MyScale.x = CurrentScale;
			MyScale.y = CurrentScale;
			transform.localScale = MyScale;
		} else if(MyState == DAMAGE_NUMBER_ACTION.UPPED) {
			MyTime += Time.deltaTime;
			if(MyTime >= 0.2f)
			{
				MyTime = 0.0f;
				MyState = DAMAGE_NUMBER_ACTION.DOWNING;
			} 
		} else if(MyState == DAMAGE_NUMBER_ACTION.DOWNING) {
			ChangeHeight (-Time.deltaTime * 0.3f);
			CurrentScale -= Time.deltaTime * 2.0f;
			
			if(CurrentScale <= MinScale)
			{
				CurrentScale = MinScale;
				MyState = DAMAGE_NUMBER_ACTION.DOWNED;
			}
			
			MyScale.x = CurrentScale;
			MyScale.y = CurrentScale;
			transform.localScale = MyScale;
		} else if(MyState == DAMAGE_NUMBER_ACTION.DOWNED) {
			Destroy(gameObject);
		}
	}

	public void Init(float maxscale = 1.0f)
	{
		MyScale = transform.localScale;
		// The starting x scale becomes both the current and the minimum scale, so shrinking
		// returns to the size the object had at Init.
		MinScale = CurrentScale = MyScale.x;
		MaxScale = maxscale;
		
		MyState = DAMAGE_NUMBER_ACTION.UPPING;
	}

	void ChangeHeight(float value)
	{
		var pos = transform.position;
		pos.y += value;
		transform.position = pos;
	}
}
