using UnityEngine;

/// <summary>
/// This class only holds references for one ranking row and sets none of them itself.
/// </summary>
public class PvpRankerItem : MonoBehaviour {

	// 유저 등수 라벨
	public UILabel LabelRanking;
	// 유저 닉네임 라벨
	public UILabel LabelNickName;
	// 유저 점수 라벨
	public UILabel LabelRankerScore;

	// 유저 PvP점수에 따른 클래스
	public UISprite SpriteClass;

	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
}
