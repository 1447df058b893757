using UnityEngine;

public class yItemlist : MonoBehaviour {

	/// <summary>
	/// Filled in the Inspector; holds weapon and shield objects.
	/// </summary>
	public GameObject[] Weaponlist;
	public GameObject[] Shieldlist;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
