using UnityEngine;

public class yFocusbox : MonoBehaviour {
	public UISprite MySprite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetFocusbox(Vector3 pos, Vector3 size)
	{
		Vector3 newpos = transform.localPosition;
		newpos.x = pos.x;
		newpos.y = pos.y;
		transform.localPosition = newpos;

		MySprite.width = (int)size.x;
		MySprite.height = (int)size.y;
	}
}
