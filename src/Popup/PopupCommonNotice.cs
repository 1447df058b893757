/*
 * A one-button notice popup that registers itself on the shared user object at Start. ClickDone
 * runs the optional DoneFunc callback, then destroys the popup.
 */
using UnityEngine;

public class PopupCommonNotice : MonoBehaviour {
    public UILabel LabelName;
    public UILabel LabelDescript;
    public System.Action DoneFunc;
    
	
    // Use this for initialization
    void Start ()
    {
        DB.Instance.USER.CurrentOpenPopupDestroy = this.gameObject;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ClickDone()
    {
        if (DoneFunc != null)
        {
            DoneFunc();
            // Unity's Destroy takes effect at the end of the frame, after DoneFunc has already
            // run.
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
