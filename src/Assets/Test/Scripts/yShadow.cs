using UnityEngine;

/// <summary>
/// Keeps the Follow transform; Start and Update have no effect.
/// </summary>
public class yShadow : MonoBehaviour {

	public Transform Follow;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
