/*
 * A yes/no popup with an extra soul-stone count label; each button runs its optional callback,
 * YesFunc or NoFunc, then destroys the popup. Unlike the other notice popups, its Start does not
 * register it on the user object.
 */
using UnityEngine;

public class PopupDecomposition : MonoBehaviour {
    public UILabel LabelName;
    public UILabel LabelDescript;
    public System.Action YesFunc;
    public System.Action NoFunc;
    public UILabel LabelSoulStoneNum;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ClickBtnYes()
    {
        if (YesFunc != null)
        {
            YesFunc();
            PopupDestroy();
        }
        else
        {
            PopupDestroy();
        }
    }

    public void ClickBtnNo()
    {
        if (NoFunc != null)
        {
            // NoFunc runs before Destroy, so cancelling can still act on this popup.
            NoFunc();
            PopupDestroy();
        }
        else
        {
            PopupDestroy();
        }
    }

    public void PopupDestroy()
    {
        Destroy(gameObject);
    }
}
