/*
 * Each frame casts a ray from TargetB toward TargetA, up to 1000 units, against the Target layers.
 * If the first hit carries a yObstacle, it calls OnStartInvisible(0.3f) on it.
 */
using UnityEngine;

public class yVisibleTest : MonoBehaviour
{
    public Transform TargetA;
    public Transform TargetB;
    public LayerMask Target;  // 트레이스를 추적할 오브젝트 레이어
	
    void Start()
	{
	}

	void Update()
	{
		RaycastHit hit;

		if ( Physics.Raycast(TargetB.position, TargetA.position - TargetB.position, out hit, 1000, Target) )
		{
            yObstacle obstacle = hit.collider.gameObject.GetComponent<yObstacle>(); 
            if ( obstacle != null ) 
			{
                obstacle.OnStartInvisible(0.3f);
			}
		}
	}
}
