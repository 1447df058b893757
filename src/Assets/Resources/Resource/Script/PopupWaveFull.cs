/*
 * A popup whose only action, closing, deactivates its own game object.
 */
using UnityEngine;

public class PopupWaveFull : MonoBehaviour {

	void Start()
	{
	
	}
	
	void Update()
	{
	
	}

	// 팝업 닫기
	public void ClossPopup()
	{
		gameObject.SetActive( false );
	}
}
