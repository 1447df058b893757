using UnityEngine;

public class yFixPosForScreen : MonoBehaviour {

	
	public UIPanel MyPanel;

	public float StaticWidth;

	// Use this for initialization
	void Start () {

		// Scales x by the view width over StaticWidth, so StaticWidth must not be zero.
		float ModifyPosX = MyPanel.GetViewSize().x / StaticWidth;

		var pos = transform.localPosition;
		pos.x *= ModifyPosX;
		transform.localPosition = pos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
