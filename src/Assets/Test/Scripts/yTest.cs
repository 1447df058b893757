/*
 * Navmesh test mover: Awake gives the agent fast turning (3600 degrees per second), acceleration
 * 30 and speed 10, and GoPosition sends it to a point.
 */
using UnityEngine;

public class yTest : MonoBehaviour {

    public float Power;
    public Rigidbody MyRb;
    public NavMeshAgent MyNavi;

    void Awake()
    {
        MyRb = GetComponent<Rigidbody>();
        MyNavi = GetComponent<NavMeshAgent>();
        MyNavi.angularSpeed = 3600;
        MyNavi.acceleration = 30;
        MyNavi.speed = 10;
    }

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        

        Process();
	}

    void Process()
    {
    }

    public void GoPosition(Vector3 Pos)
    {
        MyNavi.destination = Pos;
    }
}
