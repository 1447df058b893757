/*
 * Scales the object up to MaxScale while it is pressed and back to normal on release.
 */
using UnityEngine;

public class BtnEffect : MonoBehaviour {
	//버튼 이펙트 커졌다가 작아지기
	public float MaxScale = 1.2f;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void OnPress(bool IsDown){
		if(IsDown){
			gameObject.transform.localScale = new Vector3(MaxScale, MaxScale, 1f);
		}else{
			gameObject.transform.localScale = Vector3.one;
		}
	}
}
