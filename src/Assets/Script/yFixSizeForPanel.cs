using UnityEngine;

public class yFixSizeForPanel : MonoBehaviour {

	public UIPanel MyPanel;
	public int ExcludeHeight;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Awake()
	{
		Vector4 clip = MyPanel.baseClipRegion;
		clip.z = MyPanel.GetWindowSize().x;
		clip.w = MyPanel.GetWindowSize().y - ExcludeHeight;
		MyPanel.baseClipRegion = clip;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
