using UnityEngine;

public class ySizingForUI : MonoBehaviour {

	public UILabel[] Labelist;
	public UISprite[] Spritelist;
	// Use this for initialization
	void Start () {
	
	}
	
	void Awake () {
		for(int i=0;i<Labelist.Length;i++)
		{
			Labelist[i].width = (int)yGameUtil.Instance.WINDOW_WIDTH;
		}
		
		for(int i=0;i<Spritelist.Length;i++)
		{
			Spritelist[i].width = (int)yGameUtil.Instance.WINDOW_WIDTH;		
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
