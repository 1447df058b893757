/*
 * Virtual stick knob. While pressed, it turns its offset from the rest position into a unit
 * direction and sends that direction, as world x and z, to the player's joystick movement each
 * frame. On release it snaps back to rest with zero direction.
 */
using UnityEngine;

public class yJoystickball : MonoBehaviour {

    public yPlayerCtrl MyPlayer;
    public yVirtualJoystick MyManager;
    bool MyActive = false;
    Vector3 MyOrgPosition;
    Vector3 MyStartPosition;

    Vector3 MyDirection;
    void Start()
    {
        MyOrgPosition = transform.localPosition;

        MyPlayer = FindObjectOfType<yPlayerCtrl>();
    }


    void Update()
    {
        if( MyActive && MyPlayer != null)
        {
            // The stick's screen y maps to world z.
            MyPlayer.OnMoveByJoystick(new Vector3(MyDirection.x,0,MyDirection.y));
        }
    }

    void OnPress(bool bPress)
    {
        if (MyActive && !bPress)
        {
            transform.localPosition = MyOrgPosition;
            MyDirection = new Vector3(0, 0, 0);
        }
    
        MyActive = bPress;
    }
    public void OnActive(bool bPress)
    {
        if (MyActive && !bPress)
        {
            transform.localPosition = MyOrgPosition;
            MyDirection = new Vector3(0, 0, 0);
        }

        MyActive = bPress;

        
    }

    public void OnDrag(Vector2 delta)
    {

        Vector3 Pos = transform.localPosition;

        Pos.x += delta.x;
        Pos.y += delta.y;

        transform.localPosition = Pos;
        // The direction is normalized before clamping, which keeps the knob within 40 units: an
        // offset of (30,40) has length 50 and is pulled back to (24,32).
        MyDirection = Pos - MyOrgPosition;
        MyDirection.Normalize();
        float limit = 40;

        float dist = Vector3.Distance(Pos, MyOrgPosition);
        if (dist > limit)
        {
            Pos = MyOrgPosition + MyDirection * limit;
            transform.localPosition = Pos;
        }

    }
    public bool GetActive()
    {
        return MyActive;
    }
}
