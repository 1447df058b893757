/*
 * Holds a purchase setting object reference alongside an OnClick method with an empty body.
 */
using UnityEngine;

public class PurchaseBtn : MonoBehaviour {

	public GameObject PurchaseSettingObj;

	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
	
	public void OnClick()
	{
	}
}
