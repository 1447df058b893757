using UnityEngine;

/// <summary>
/// The prefab is filled by PopupSearchReward, and each reward uses either LabelRewardType or
/// SpriteRewardType.
/// </summary>
public class PropertyReward : MonoBehaviour {

	# region 클래스 변수

	// 보상 타입
	public UILabel LabelRewardType;
	// 보상 수치
	public UILabel LabelReward;

	// 보상 스프라이트
	public UISprite SpriteRewardType;
	# endregion

	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
}
