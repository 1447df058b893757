/*
 * Floating joystick panel. OnActive and OnPosition show it at the touch point. Until release,
 * Update feeds the stick the mouse offset from that point, and it fades the panel in or out at 2
 * alpha per second.
 */
using UnityEngine;

public class yVirtualJoystick : MonoBehaviour {

    public yJoystickball MyStick;

    public UIPanel MyPanel;

    bool bActive;
    bool bActived;

    Vector2 MyStartMousePos;
    void Start()
    {
        // Screen-to-panel scale factors used by OnPosition.
        fHeightModify = MyPanel.GetViewSize().y / Screen.height;
        fWidthModify = MyPanel.GetViewSize().x / Screen.width;
    }

    float fHeightModify = 1;
    float fWidthModify = 1;
	// Update is called once per frame
	void Update () 
    {
        // Releasing the button deactivates both the panel and the stick.
        if (Input.GetMouseButtonUp(0))
        {
            bActive = false;
            MyStick.OnActive(false);
        }

        if (bActive)
        {
            MyStick.OnDrag(new Vector2(Input.mousePosition.x - MyStartMousePos.x,Input.mousePosition.y - MyStartMousePos.y));
        }

        if (bActive && MyPanel.alpha < 1)
        {
            
            MyPanel.alpha += Time.deltaTime * 2.0f;
            if (MyPanel.alpha >= 1)
            {
                bActived = true;
            }

        }
        if (!bActive && MyPanel.alpha > 0)
        {
            MyPanel.alpha -= Time.deltaTime * 2.0f; 
            if (MyPanel.alpha <= 0)
            {
                bActived = false;
            }
        }
    
	}

    public bool GetActive()
    {
        return bActive;
    }

    public void OnActive()
    {
        if (bActive)
            return;

        bActive = true;
        
        MyStick.OnActive(true);
    }

    public void OnPosition(Vector3 vPos)
    {
        MyStartMousePos.x = vPos.x;
        MyStartMousePos.y = vPos.y;

        vPos.x *= fWidthModify;
        vPos.y *= fHeightModify;

        // E.g. on a 1920x1080 screen with a 1280x720 panel, mouse (960,540) scales to (640,360)
        // and then shifts to (-640,0).
        vPos.x -= MyPanel.GetViewSize().x;
        vPos.y -= MyPanel.GetViewSize().y/2;

        transform.localPosition = vPos;
    }

}
