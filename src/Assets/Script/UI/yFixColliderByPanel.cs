using UnityEngine;

public class yFixColliderByPanel : MonoBehaviour {

	public UIPanel MyPanel;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// This runs in Awake, so the collider matches the panel window before any Start runs.
	/// </summary>
	void Awake()
	{
		var collider = GetComponent<BoxCollider>();
		var size = collider.size;
		size.x = MyPanel.GetWindowSize().x;
		size.y = MyPanel.GetWindowSize().y;
		collider.size = size;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
