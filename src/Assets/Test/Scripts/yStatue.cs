using UnityEngine;

/// <summary>
/// Adds no behaviour. Its empty Start never calls Init as the hero and monster do.
/// </summary>
public class yStatue : yCharacterCtrl {

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
