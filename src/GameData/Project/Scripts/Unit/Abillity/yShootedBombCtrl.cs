/*
 * A lobbed bomb that travels to a point, explodes, and damages units on a chosen layer. Init
 * flattens the target to the bomb's height and sets distance, speed, damage and arc height. The
 * bomb must already face the target, because Update moves it along transform.forward. The state
 * then runs SHOOT, EXPLOSION, EXPLOSIONED and DELETE. After impact the sphere trigger is enabled
 * for 0.1 s, and OnTriggerEnter damages each unit that enters it during that time. The object is
 * destroyed about 2 s later.
 */
using UnityEngine;

public class yShootedBombCtrl : MonoBehaviour
{
	enum State
	{
		WAIT,
		SHOOT,
		EXPLOSION,
		EXPLOSIONED,
		DELETE,
		DELETED,
	}
	private State MyState;
	private float TotalDistance;
	private float LeftDistance;
	private float CurrentDist;
	private float StaticHeight;
	float MoveSpeed = 10.0f;
	float MaxHeight = 20.0f;
	private float MyDamage;
	private int TargetLayer;

	public GameObject ExplosionEffect;
	public GameObject Shell;
	public AudioClip ExplosionSound;

	float CurrentTime;
	void Start ()
	{
    }

	public void Init(Vector3 target, float speed, float damage, int targetlayer)
	{
		Vector3 mypos = transform.position;
		// Only horizontal distance counts, and the launch height becomes the base of the arc.
		StaticHeight = target.y = mypos.y;

		LeftDistance = TotalDistance = Vector3.Distance(mypos, target);
		CurrentDist = 0.0f;
		MyState = State.SHOOT;
		MoveSpeed = speed;
		MyDamage = damage;
		TargetLayer = targetlayer;
		// set max hieght
		if(TotalDistance > 10.0f)
			MaxHeight = 20.0f;
		else
		   MaxHeight = (TotalDistance / 10.0f) * 20.0f;
	}
    void Update()
    {
		if(MyState == State.SHOOT)
		{
			Vector3 mypos = transform.position;
			float DeltaDist = yGametime.Instance.GameTimeDelta * MoveSpeed;
			if(LeftDistance - DeltaDist > 0)
			{
				LeftDistance -= DeltaDist;
				CurrentDist += DeltaDist;
				mypos += transform.forward * DeltaDist;
			}
			else
			{
				mypos += transform.forward * LeftDistance;
				CurrentDist += LeftDistance;
				LeftDistance = 0.0f;
				MyState = State.EXPLOSION;

				if (ExplosionSound != null)
					SOUND.Instance.OneShotSound(ExplosionSound, 1.0f);
			}
			// The height follows a half sine of progress. At half the distance with MaxHeight 20,
			// the bomb sits 20 above its start, and it returns to the start height on arrival.
			mypos.y = StaticHeight + MaxHeight * Mathf.Sin((CurrentDist / TotalDistance) * Mathf.PI);
			transform.position = mypos;
		}
		else if(MyState == State.EXPLOSION)
		{
			gameObject.GetComponent<SphereCollider>().enabled = true;
			Shell.SetActive(false);
			GameObject explosion = Instantiate(ExplosionEffect);
			explosion.transform.parent = transform;
			explosion.transform.localPosition = Vector3.zero;
			explosion.transform.localScale = Vector3.one;
			MyState = State.EXPLOSIONED;
		}
		else if(MyState == State.EXPLOSIONED)
		{
			CurrentTime += yGametime.Instance.GameTimeDelta;
			if(CurrentTime >= 0.1f)
			{
				CurrentTime = 0.0f;
				MyState = State.DELETE;
				gameObject.GetComponent<SphereCollider>().enabled = false;
			}
		}
		else if(MyState == State.DELETE)
		{
			CurrentTime += yGametime.Instance.GameTimeDelta;
			if(CurrentTime >= 2.0f)
			{
				MyState = State.DELETED;
				Destroy(gameObject);
			}
		}

	}

	void OnTriggerEnter(Collider Other)
	{
		if(TargetLayer != Other.gameObject.layer)
			return;
		yUnitCtrl unit = Other.gameObject.GetComponent<yUnitCtrl>();
		if(unit != null)
		{
			unit.OnDamage(MyDamage, null, null, false);
		}
	}
}
