/*
 * Sizes this panel to the screen width left beside LeaderSprite, minus Gap and Boarder on both
 * sides. It also shifts the clip offset to half that width plus Boarder.
 */
using UnityEngine;

public class yFreeSizingPanel :  MonoBehaviour {

	public UISprite LeaderSprite;
	UIPanel MyPanel;
	
	public int Gap;
	public int Boarder;
	
	
	public float BaseOffset;
	// Use this for initialization
	void Start () {
	
	}
	
	void Awake () {
		MyPanel = this.GetComponent<UIPanel>();
		
		int width = (int)yGameUtil.Instance.WINDOW_WIDTH - LeaderSprite.width - Gap*2 - Boarder*2;
		
		Vector2 clipoffset = MyPanel.clipOffset;
		// This uses integer division, so a width of 301 gives 150 + Boarder.
		clipoffset.x = BaseOffset = width/2+Boarder;
		MyPanel.clipOffset = clipoffset;
		
		MyPanel.SetRect(0,0 ,width ,MyPanel.height);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
}
