using UnityEngine;

public class yTouchAction : MonoBehaviour {

	public EventDelegate Event; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		Event.Execute();
	}
}
