using UnityEngine;

public class yStaue : yCharacterCtrl {

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
