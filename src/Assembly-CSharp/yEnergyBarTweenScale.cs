/*
 * Pops an object's Y and Z scale to TargetScale on OnAction, then shrinks both each frame back to
 * its starting X scale at 3 units per game-time second. Going from 1.3 to 1.0 takes 0.1 seconds.
 */
using UnityEngine;

public class yEnergyBarTweenScale : MonoBehaviour
{
	bool bAction;
    public float TargetScale = 1.3f;
    float StartScale = 1f;

	void Awake()
	{
        StartScale = transform.localScale.x;
	}

	void Start()
	{
	}

	void Update()
	{
		if (bAction)
		{
			Vector3 s = transform.localScale;
			s.z -= 3f * yGametime.Instance.GameTimeDelta;

			if (s.z <= StartScale)
			{
                s.z = StartScale;
				bAction = false;
			}

            s.y = s.z;
			transform.localScale = s;
		}
	}

	public void OnAction()
	{
		Vector3 s = transform.localScale;
        s.y = s.z = TargetScale;

		transform.localScale = s;
		bAction = true;
	}
}
