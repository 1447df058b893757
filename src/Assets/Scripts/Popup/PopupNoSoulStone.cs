using UnityEngine;

public class PopupNoSoulStone : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ClosePopup()
    {
        this.gameObject.SetActive(false);
    }
}
