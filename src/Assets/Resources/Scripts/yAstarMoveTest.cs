/*
 * Moves the object toward Target along an A* path requested with F1. Each frame it steps toward
 * the current waypoint at Movespeed and turns toward it. OnPathComplete resets the waypoint index
 * and plays "run", and when the index reaches the waypoint count ReachedPath plays "idle" once.
 */
using UnityEngine;
using Pathfinding;

[RequireComponent(typeof(Seeker))]
public class yAstarMoveTest : MonoBehaviour {

	private Seeker MySeeker;
	private Path MyPath;
	private int MyWayPoint;
	public Animator MyAni;

	public Transform Target;
	public float Movespeed = 3.0f;

    private float NextWayPointDistance = 0.5f;

    void Awake()
	{
		MySeeker = GetComponent<Seeker>();
	}

	// Use this for initialization
	void Start () {
	}

	void SearchPath()
	{
		MySeeker.StartPath(transform.position, Target.position, OnPathComplete);
	}
	void ReachedPath()
	{
		MyAni.Play("idle");
		Debug.Log("Reached path");
	}
	public void OnPathComplete (Path p) {
		if (!p.error) {
			MyPath = p;
			MyWayPoint = 0;
			MyAni.Play("run");
		}
	}
	
	// Update is called once per frame
	void Update () {

		if( Input.GetKeyDown(KeyCode.F1) )
		{
			SearchPath();
		}
		if( MyPath != null )
		{
			// After ReachedPath the index sits one past the count, so later frames do nothing
			// until a new path arrives.
			if( MyWayPoint > MyPath.vectorPath.Count )
			{
				return;
			}

			if( MyWayPoint == MyPath.vectorPath.Count )
			{
				MyWayPoint++;
				ReachedPath();
				return;
			}

			Vector3 dest = MyPath.vectorPath[MyWayPoint];
			Vector3 pos = transform.position;

			Vector3 Dir = (dest-pos).normalized;

			transform.position = pos + Dir * Movespeed * Time.deltaTime;

            Quaternion Rot = Quaternion.LookRotation(Dir);
            transform.rotation = Quaternion.Slerp(transform.rotation, Rot, 10 * Time.deltaTime);
            // The check uses the position from before this frame's step, and with the default 0.5
            // (0.25 squared) the next waypoint is taken.
            if ((dest - pos).sqrMagnitude < (NextWayPointDistance * NextWayPointDistance))
			{
				MyWayPoint++;
			}
		}


	}
}
