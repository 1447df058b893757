using UnityEngine;

/// <summary>
/// Holds the MyResponser transforms; Start and Update have no effect.
/// </summary>
public class yMonsterManager : MonoBehaviour {
    public Transform[] MyResponser;

	// Use this for initialization
	void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {
    
	}
}
