using UnityEngine;

public class PopupNotice : MonoBehaviour
{
	public UILabel LabelContents;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ClickOKBtn()
	{
		this.gameObject.SetActive(false);
	}
}
