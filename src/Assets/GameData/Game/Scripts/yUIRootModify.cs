/*
 * Sets the UIRoot's manual height to the screen's pixel height once, in Awake.
 */
using UnityEngine;

public class yUIRootModify : MonoBehaviour {

	public UIRoot RootUI;

	void Awake()
	{
		RootUI = gameObject.GetComponent<UIRoot>();

		RootUI.manualHeight = Screen.height;
	}

	void Start ()
	{
	}

	void Update ()
	{
	
	}
}
