/*
 * Holds a reward label and sprite; closing simply deactivates the popup object.
 */
using UnityEngine;

public class PopupPvpReward : MonoBehaviour {

	public UILabel LabelPvpReward;
	public UISprite SpritePvpRewardBox;


	void Start()
	{
	
	}
	
	void Update()
	{
	
	}

	// 팝업 닫기
	public void ClossPvpRewardPopup()
	{
		gameObject.SetActive( false );
	}
}
