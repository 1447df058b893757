/*
 * One top-menu button: Selected reports its index to yTopmenuPostion, and OnSelect and UnSelect
 * tint the first child sprite green or white.
 */
using UnityEngine;

public class yTopmenuCtrl : MonoBehaviour 
{
	public yTopmenuPostion MyManager;
	public int index = 0;
	UISprite bg ;

	void Start ()
	{
	
	}
	void Awake()
	{
		bg = GetComponentInChildren<UISprite>();
	}
	void Update ()
	{
	
	}
	public void Selected()
	{
		MyManager.OnSelected(index);
	}


	public void UnSelect()
	{
		bg.color = Color.white;
	}

	public void OnSelect()
	{
		bg.color = Color.green;
	}
}
