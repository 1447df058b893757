using UnityEngine;

public class yFixSizeForScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		MySprite.SetDimensions((int)MyPanel.GetViewSize().x,0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public UISprite MySprite;
	public UIPanel MyPanel;
}
