using UnityEngine;

public class yModifySpriteSize : MonoBehaviour {

	UISprite MySprite;
	public int Gap;

	public UISprite LeaderSprite;

	// Use this for initialization
	void Start () {
	
	}

	void Awake()
	{
		MySprite = GetComponent<UISprite>();
		// Fills the window width beside LeaderSprite, with Gap taken off twice.
		MySprite.width = (int)yGameUtil.Instance.WINDOW_WIDTH - LeaderSprite.width - (Gap * 2);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
