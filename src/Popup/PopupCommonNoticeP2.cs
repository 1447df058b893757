/*
 * A yes/no popup whose callbacks each take a GameObject: YesFunc gets o1 and NoFunc gets o2, both
 * public fields to fill before a click. Start registers it on the shared user object, and each
 * click destroys it.
 */
using UnityEngine;

public class PopupCommonNoticeP2 : MonoBehaviour {
    public UILabel LabelName;
    public UILabel LabelDescript;
    public System.Action<GameObject> YesFunc;
    public System.Action<GameObject> NoFunc;
    public GameObject o1;
    public GameObject o2;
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
            // o1 is passed as it is, even when it is null.
            YesFunc(o1);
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
            NoFunc(o2);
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
