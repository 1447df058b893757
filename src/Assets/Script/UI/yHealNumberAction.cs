/*
 * Animates a heal number. After Init it rises and grows with accelerating speed up to the given
 * scale for one second, then stays one more second and destroys its game object.
 */
using UnityEngine;

public class yHealNumberAction : MonoBehaviour {

	float CurrentScale;
	float MaxScale;
	float MinScale;
	float MyTime;

	float Accel = 100.0f;
	float Power = 1.0f;

	enum NUMBER_ACTION
	{
		WAIT,
		UPPING,
		UPPED
	};

	
	NUMBER_ACTION MyState;
	
	Vector3 MyScale;


	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		if (MyState == NUMBER_ACTION.UPPING) {
			// Rise, growth and the first timer use yGametime.Instance.GameTimeDelta, while Power's
			// acceleration and the UPPED wait use Time.deltaTime.
			ChangeHeight (yGametime.Instance.GameTimeDelta * 0.05f);

			if(CurrentScale < MaxScale)
			{
				CurrentScale += yGametime.Instance.GameTimeDelta * Power;
				Power += Time.deltaTime * Accel;

				if(CurrentScale >= MaxScale)
				{
					CurrentScale = MaxScale;
				}
				
				MyScale.x = CurrentScale;
				MyScale.y = CurrentScale;
				transform.localScale = MyScale;
			}

			MyTime += yGametime.Instance.GameTimeDelta;
			if(MyTime >= 1.0f)
			{
				MyTime = 0.0f;
				MyState = NUMBER_ACTION.UPPED;
			} 
		} else if(MyState == NUMBER_ACTION.UPPED) {
			MyTime += Time.deltaTime;
			if(MyTime >= 1.0f)
			{
				Destroy(gameObject);
			}

		} 
	}

	public void Init(float maxscale = 1.0f)
	{
		MyScale = transform.localScale;
		MinScale = CurrentScale = MyScale.x;
		MaxScale = maxscale;
		
		MyState = NUMBER_ACTION.UPPING;
	}

	void ChangeHeight(float value)
	{
		var pos = transform.position;
		pos.y += value;
		transform.position = pos;
	}
}
