using UnityEngine;

public class PopupDefault : MonoBehaviour {
    public UILabel LabelPopupContent;
    public string TextContents;
	// Use this for initialization
	void Start () {
        LabelPopupContent.text = TextContents;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClick()
    {
        gameObject.SetActive(false);
    }
}
