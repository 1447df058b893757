using UnityEngine;

public class ySizingbypanel : MonoBehaviour {

	public UIPanel MyPanel;
	// Use this for initialization
	void Start () {
	
	}
	
	void Awake () {
		UISprite sprite = this.GetComponent<UISprite>();
		
		if( sprite != null )
		{
			Vector2 size = MyPanel.GetWindowSize();				
			sprite.height = (int)size.y;		
			sprite.width = (int)size.x;				
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
