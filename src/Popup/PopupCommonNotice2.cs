/*
 * A yes/no confirmation popup: Start registers it on the shared user object, and each button runs
 * its own optional callback, YesFunc or NoFunc, before the popup destroys itself.
 */
using UnityEngine;

public class PopupCommonNotice2 : MonoBehaviour {
    public UILabel LabelName;
    public UILabel LabelDescript;
    public System.Action YesFunc;
    public System.Action NoFunc;

    // Use this for initialization
    void Start ()
    {
        DB.Instance.USER.CurrentOpenPopupDestroy = this.gameObject;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ClickBtnYes()
    {
        if (YesFunc != null)
        {
            // The callback runs before Destroy, so it can still read this popup's labels or state.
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
